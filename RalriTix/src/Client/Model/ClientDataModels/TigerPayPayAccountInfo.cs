using System;
using RalriTix.ClientModels;

namespace RalriTix.Client.Model.ClientDataModels
{
    /// <summary>
    /// The key column is ComNo, a string unlike the int in
    /// TigerPayAccountInfo.
    /// </summary>
    [Serializable]
    [DataDescribe(true, DataClickType.属性详情, "ComNo", true, false, false, false, true, false, true, true)]
    public class TigerPayPayAccountInfo
    {
        [DataColumnDescribe(1, "ComNo", "进件资料编号", true, true, 50, 50, "left")]
        /// <summary>
        /// 进件资料编号
        /// </summary>
        public string ComNo { get; set; }
        [DataColumnDescribe(1, "SerialNo", "客户软件序列号", true, true, 50, 50, "left")]
        /// <summary>
        /// 客户软件序列号
        /// </summary>
        public string SerialNo { get; set; }
        /// <summary>
        /// Ports are strings, so numeric checks need parsing.
        /// </summary>
        [DataColumnDescribe(1, "RealPort", "中间件端口", true, true, 50, 50, "left")]
        /// <summary>
        /// 中间件端口
        /// </summary>
        public string RealPort { get; set; }
        [DataColumnDescribe(1, "UsePort", "是用端口", true, true, 50, 50, "left")]
        /// <summary>
        /// 是用端口
        /// </summary>
        public string UsePort { get; set; }
        [DataColumnDescribe(1, "PID", "支付宝PID", true, true, 50, 50, "left")]
        /// <summary>
        /// 支付宝PID
        /// </summary>
        public string PID { get; set; }
        [DataColumnDescribe(1, "WechatMchID", "微信商户号", true, true, 50, 50, "left")]
        /// <summary>
        /// 微信商户号
        /// </summary>
        public string WechatMchID { get; set; }
        [DataColumnDescribe(1, "FuYouMchID", "富友商户号", true, true, 50, 50, "left")]
        /// <summary>
        /// 富友商户号
        /// </summary>
        public string FuYouMchID { get; set; }
        [DataColumnDescribe(1, "LeShuaMchID", "乐刷商户号", true, true, 50, 50, "left")]
        /// <summary>
        /// 乐刷商户号
        /// </summary>
        public string LeShuaMchID { get; set; }
        [DataColumnDescribe(1, "OperTime", "修改日期", true, true, 50, 50, "left")]
        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime OperTime { get; set; }
    }
}
