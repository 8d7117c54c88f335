using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 收钱客
    /// </summary>
    [PayChannel(PayId = "smkp")]
    public class SMKPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 终端号
        /// </summary>
        public string terminal_id { get; set; }

        /// <summary>
        /// 设备号
        /// </summary>
        public string sn { get; set; }

        /// <summary>
        /// 系统的机器编号
        /// </summary>
        public string tiger_no { get; set; }
        /// <summary>
        /// 数据密匙
        /// </summary>
        public string data_key { get; set; }

        /// <summary>
        /// Reports mchid; tiger_no is the system's own machine number, not the provider's.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
