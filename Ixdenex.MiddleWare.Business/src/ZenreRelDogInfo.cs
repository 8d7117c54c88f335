/*
 * Holds a new and an old GUID where each assignment to OldGuid lasts only five minutes, after
 * which a separate thread overwrites it with whatever NewGuid holds then. Constructing an instance
 * starts the global message controller and publishes the instance through a global field.
 */
using System;
using System.Threading;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// 加密狗的数据信息助手类
    /// </summary>
    public class ZenreRelDogInfo
    {
        /// <summary>
        /// 获取或设置 新的 GUID
        /// </summary>
        public string NewGuid { get; set; }
        private string _OldGuid;
        /// <summary>
        /// 获取或设置 旧的 GUID
        /// </summary>
        public string OldGuid
        {
            get { return this._OldGuid; }
            set
            {
                this._OldGuid = value;
                try
                {
                    new Thread(AfterFiveMinute).Start();
                }
                catch (Exception)
                {
                    // If the thread cannot be started, the old GUID is replaced at once instead of
                    // after the delay.
                    this._OldGuid = this.NewGuid;
                }
            }
        }
        /// <summary>
        /// 加密狗信息助手类的实体实例构造方法
        /// </summary>
        public ZenreRelDogInfo()
        {
            Global.Tiger_Global_ZXMessageController.StartZXMessageController();
            Global.Tiger_GloBal_DogInfo = this;
        }
        /// <summary>
        /// GUID属性保护，5分钟后
        /// </summary>
        void AfterFiveMinute()
        {
            // 300000 ms is five minutes; NewGuid is read only after the sleep, so a value set in
            // the meantime is the one copied.
            Thread.Sleep(300000);
            this._OldGuid = this.NewGuid;
        }
    }
}
