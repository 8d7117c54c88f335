using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 批量创建门店商品实体
    /// </summary>
    public class BatchItemCreateEntity
    {

        /// <summary>
        /// 默认价格策略
        /// </summary>
        public Ixdenex.eShopCore.CommModels.Enums.PricePolicy PricePolicyDef { get; set; }

        /// <summary>
        /// 默认商品分类编号
        /// </summary>
        public string ClassNoDef { get; set; }=string.Empty;

        /// <summary>
        /// 是否退换货
        /// </summary>
        public bool FreeRefundIn7daysFlag { get; set; }

        /// <summary>
        /// 是否批发
        /// </summary>
        public bool WholesaleFlag { get; set; }
        
        /// <summary>
        /// 是否零售
        /// </summary>
        public bool RetailFlag { get; set; }
        
        /// <summary>
        /// 是否禁止销售
        /// </summary>
        public bool UnsaleableFlag { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 选中的门店
        /// </summary>
        public string[] ShopNos { get; set; }


        /// <summary>
        /// 批量商品信息
        /// </summary>
        public List<BatchItemCreateRequest> batchItemList { get; set; } = new List<BatchItemCreateRequest>();

        
    }
}
