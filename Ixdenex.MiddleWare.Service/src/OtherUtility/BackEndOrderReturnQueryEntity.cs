using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 服务器端的接口传输对象
    /// </summary>
    public class BackEndOrderReturnQueryEntity
    {
        /// <summary>
        /// 订单退回情况
        /// </summary>
        public List<BackEndOrderReturn> OrderReturns { get; set; }

        /// <summary>
        /// 上次获取时间
        /// </summary>
        public System.DateTime LastGetTime { get; set; }
    }
}
