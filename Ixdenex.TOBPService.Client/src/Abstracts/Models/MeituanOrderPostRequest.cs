namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    /// <summary>
    /// 获取订单接口的返回对象
    /// </summary>
    public class MeituanOrderDetailResponse
    {
        /// <summary>
        /// Result code of the order detail call; success_map holds the order when it succeeded.
        /// </summary>
        public int result_code { get; set; }
        public Abstracts.ApiModels.MeituanOrder success_map { get; set; }
    }

    /// <summary>
    /// Outcome of parsing one order; a struct, so it is copied on assignment and defaults to Succed
    /// false with null fields.
    /// </summary>
    public struct OrderParseResult
    {
        /// <summary>
        /// 是否成功解析了订单
        /// </summary>
        public bool Succed { get; set; }
        /// <summary>
        /// 成功解析的订单
        /// </summary>
        public Abstracts.ApiModels.MeituanOrder MeituanOrder { get; set; }
        /// <summary>
        /// 错误时的错误消息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 表示存在问题的SPU
        /// </summary>
        public string[] ErrorSpus { get; set; }
        /// <summary>
        /// 表示存在问题的SKU
        /// </summary>
        public string[] ErrorSkus { get; set; }
    }
}
