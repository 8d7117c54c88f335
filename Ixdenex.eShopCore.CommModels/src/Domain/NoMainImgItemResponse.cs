namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 查询没有主图或静态图路径请求对象
    /// </summary>
    public class QueryNoMainImgItemRequest
    {
        /// <summary>
        /// Nullable bool, so a request can leave the choice unset as well as sending true or false.
        /// </summary>
        public bool? CoverOld { get; set; }
    }

    /// <summary>
    /// 没有没有主图或静态图或头像响应对象
    /// </summary>
    public class NoMainImgItemResponse
    {
        /// <summary>
        /// Every field here is nullable. A row may lack any of them.
        /// </summary>
        public string? TenantId { get; set; }

        /// <summary>
        /// 商品号
        /// </summary>
        public string? ItemNo { get; set; }

        /// <summary>
        /// 子商品编号
        /// </summary>
        public string? SubItemNo { get; set; }

        /// <summary>
        /// 线下商品编号
        /// </summary>
        public string? OfflineItemNo { get; set; }

        /// <summary>
        /// 路径
        /// </summary>
        public string? Path { get; set; }
    }
}
