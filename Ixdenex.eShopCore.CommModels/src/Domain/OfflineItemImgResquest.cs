namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 查看线下商品等抓图结果是否成功请求对象
    /// </summary>
    public class OfflineItemImgResquest
    {
        /// <summary>
        /// 线下商品号
        /// </summary>
        public string[]? OfflineItemNo { get; set; }
    }


    /// <summary>
    /// 查看线下商品等抓图结果是否成功响应对象
    /// </summary>
    public class OfflineItemImgResponse
    {
        /// <summary>
        /// 线下商品号
        /// </summary>
        public string? OfflineItemNo { get; set; }

        /// <summary>
        /// 抓图图片
        /// </summary>
        public string? PicBase64 { get; set; }
    }
}
