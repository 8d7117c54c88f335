namespace TelroVo.Service.Models
{
    /// <summary>
    /// 购买商品 价格
    /// </summary>
     public class BuyItemsPrices
    {
        /// <summary>
        /// This is the only constructor and it takes no default, so every caller has to pass this
        /// flag. The type has no parameterless constructor.
        /// </summary>
        public BuyItemsPrices(bool IsSettleAccounts)
        {
           
        }
        /// <summary>
        /// 是否合并条码
        /// </summary>
        public bool BarCodeIsMultipleItem { get; set; }

        /// <summary>
        /// 总使用积分成本
        /// </summary>
        public decimal? SumIntegralCost { get; set; }
        /// <summary>
        /// 判断购买 是否超过会员可以购买数量
        /// 限时特惠 会员可以多买何种
        /// </summary>
        public decimal? ItemAllBuyCount { get; set; }

        /// <summary>
        /// 是否修改了
        /// 选中的所有商品
        /// </summary>
        public bool IsUpdateAllItems { get; set; }
       
        /// <summary>
        /// 是否删除
        /// 商品行 是否为删除状态
        /// </summary>
        public bool IsDeleteItems { get; set; }

    }
}
