using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 平台商品批量创建门店商品请求实体
    /// </summary>
    public class BatchShopItemCreateEntity
    {
        /// <summary>
        /// 批量创建门店商品
        /// </summary>
        public string[] shopNos { get; set; } = new string[0];

        /// <summary>
        /// 批量商品信息
        /// </summary>
        public List<BatchShopItemCreateRequest> batchItemList { get; set; } = new List<BatchShopItemCreateRequest>();       
    }
}
