/*
 * Serializable record of an agent's and customer's payment accounts, keyed by ComNo in its
 * DataDescribe attribute. It groups providers in parallel sets: Alipay, WeChat, CCB, FuYou and
 * LeShua each have a merchant identifier, a bool state and a state message, and Alipay adds PID, a
 * quick-pay flag and a token. Every property except CCBMchKey carries DataColumnDescribe, so the
 * CCB signing key travels with the object but is not declared as a column. All members are plain
 * auto-properties with no checks between them.
 */
using System;
using RalriTix.ClientModels;

namespace RalriTix.Client.Model.ClientDataModels
{
    /// <summary>
    /// DataDescribe names ComNo as key.
    /// </summary>
    [Serializable]
    [DataDescribe(true, DataClickType.属性详情, "ComNo", true, false, false, false, true, false, true, true)]
    public class TigerPayAccountInfo
    {
        /// <summary>
        /// ComNo is an int here and is the key named in the class attribute; a rename must also
        /// change that attribute string.
        /// </summary>
        [DataColumnDescribe(1, "ComNo", "编号", true, true, 50, 50, "left")]       
        public int ComNo { get; set; }
        /// <summary>
        /// Agent name is a free string; nothing here links it to AgentMobile or SerialNo.
        /// </summary>
        [DataColumnDescribe(1, "AgentName", "代理商名称", true, true, 50, 50, "left")]       
        public string AgentName { get; set; }
        /// <summary>
        /// 代理商手机
        /// </summary>
        [DataColumnDescribe(1, "AgentMobile", "代理商手机", true, true, 50, 50, "left")]       
        public string AgentMobile { get; set; }
        /// <summary>
        /// 客户软件序列号
        /// </summary>
        [DataColumnDescribe(1, "SerialNo", "客户软件序列号", true, true, 50, 50, "left")]       
        public string SerialNo { get; set; }
        /// <summary>
        /// 客户详细信息
        /// </summary>
        [DataColumnDescribe(1, "Custinfo", "客户详细信息", true, true, 50, 50, "left")]       
        public string Custinfo { get; set; }
        /// <summary>
        /// 支付宝PID
        /// </summary>
        [DataColumnDescribe(1, "AlipayPID", "支付宝PID", true, true, 50, 50, "left")]       
        public string AlipayPID { get; set; }
        /// <summary>
        /// 快捷当面付
        /// </summary>
        [DataColumnDescribe(1, "AlipayMini", "快捷当面付", true, true, 50, 50, "left")]       
        public bool AlipayMini { get; set; }
        /// <summary>
        /// 支付宝授权码
        /// </summary>
        [DataColumnDescribe(1, "AlipayToken", "支付宝授权码", true, true, 50, 50, "left")]       
        public string AlipayToken { get; set; }
        /// <summary>
        /// 支付宝状态
        /// </summary>
        [DataColumnDescribe(1, "AlipayState", "支付宝状态", true, true, 50, 50, "left")]       
        public bool AlipayState { get; set; }
        /// <summary>
        /// 支付宝状态描述
        /// </summary>
        [DataColumnDescribe(1, "AlipayStateMessage", "支付宝状态描述", true, true, 50, 50, "left")]       
        public string AlipayStateMessage { get; set; }
        /// <summary>
        /// 微信商户号
        /// </summary>
        [DataColumnDescribe(1, "WechatMchID", "微信商户号", true, true, 50, 50, "left")]       
        public string WechatMchID { get; set; }
        /// <summary>
        /// 微信状态
        /// </summary>
        [DataColumnDescribe(1, "WechatState", "微信状态", true, true, 50, 50, "left")]       
        public bool WechatState { get; set; }
        /// <summary>
        /// 微信状态描述
        /// </summary>
        [DataColumnDescribe(1, "WechatStateMessage", "微信状态描述", true, true, 50, 50, "left")]       
        public string WechatStateMessage { get; set; }
        /// <summary>
        /// 建行商户号
        /// </summary>
        [DataColumnDescribe(1, "CCBMchID", "建行商户号", true, true, 50, 50, "left")]       
        public string CCBMchID { get; set; }
        /// <summary>
        /// 建行商户签名KEY
        /// </summary>
        public string CCBMchKey { get; set; }
        /// <summary>
        /// 建行商户状态
        /// </summary>
        [DataColumnDescribe(1, "CCBState", "建行商户状态", true, true, 50, 50, "left")]       
        public bool CCBState { get; set; }
        /// <summary>
        /// 建行状态描述
        /// </summary>
        [DataColumnDescribe(1, "CCBStateMessage", "建行状态描述", true, true, 50, 50, "left")]       
        public string CCBStateMessage { get; set; }
        /// <summary>
        /// 富友商户号
        /// </summary>
        [DataColumnDescribe(1, "FuYouMchID", "富友商户号", true, true, 50, 50, "left")]       
        public string FuYouMchID { get; set; }
        /// <summary>
        /// 富友商户状态
        /// </summary>
        [DataColumnDescribe(1, "FuYouState", "富友商户状态", true, true, 50, 50, "left")]       
        public bool FuYouState { get; set; }
        /// <summary>
        /// 富友商户状态描述
        /// </summary>
        [DataColumnDescribe(1, "FuYouStateMessage", "富友商户状态描述", true, true, 50, 50, "left")]       
        public string FuYouStateMessage { get; set; }
        /// <summary>
        /// OperTime is a string here, not a DateTime, so no date format is enforced and it is kept
        /// exactly as given.
        /// </summary>
        [DataColumnDescribe(1, "OperTime", "修改时间", true, true, 50, 50, "left")]       
        public string OperTime { get; set; }
        /// <summary>
        /// 乐刷商户号
        /// </summary>
        [DataColumnDescribe(1, "LeShuaMchID", "乐刷商户号", true, true, 50, 50, "left")]       
        public string LeShuaMchID { get; set; }
        /// <summary>
        /// 乐刷商户状态
        /// </summary>
        [DataColumnDescribe(1, "LeShuaState", "乐刷商户状态", true, true, 50, 50, "left")]       
        public bool LeShuaState { get; set; }
        /// <summary>
        /// 乐刷商户状态描述
        /// </summary>
        [DataColumnDescribe(1, "LeShuaStateMessage", "乐刷商户状态描述", true, true, 50, 50, "left")]       
        public string LeShuaStateMessage { get; set; }
    }
}
