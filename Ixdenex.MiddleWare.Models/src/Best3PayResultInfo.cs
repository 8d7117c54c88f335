namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// Every field is a string, including the numeric trade_state, so callers compare its result
    /// codes as text rather than parse them.
    /// </summary>
    public class Best3PayResultInfo
	{
        /// <summary>
        ///  (返回的值是此交易在 YeepayCommon 的单号，保存好以便发生交易纠纷时联系 YeepayCommon 查询原因)
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 成功获取交易信息，result=1；
        /// 获取交易信息失败，result=2； 
        /// 此交易不存在，result=3 
        /// </summary>
        public string trade_state { get; set; }

        /// <summary>
        /// 国付宝交易单号
        /// </summary>
        public string trade_id { get; set; }

        /// <summary>
        /// 获取交易失败或此交易单号不存在，此节点会返回失败原因。
        /// </summary>
        public string err_msg { get; set; }
    }
}
