/*
 * Carries bytes received from a network endpoint to event handlers. The constructor stores the
 * given array reference in the public Data field.
 */
using System;

namespace Communication.Core.Net.Events
{
    /// <summary>
    /// 网络端点收到数据事件的自变量
    /// </summary>
    public class NetworkSockDataArrivalEventArgs : EventArgs
    {
        public byte[] Data;

        /// <summary>
        /// 初始化新的数据到达事件自变量的执行个体
        /// </summary>
        /// <param name="data">接收到的数据</param>
        public NetworkSockDataArrivalEventArgs(byte[] data)
        {
            this.Data = data;
        }
    }
}
