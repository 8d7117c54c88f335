namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// POS机客户端用户绑定信息实体类(POS_CustBindShop)
    /// </summary>
    public partial class CustBindShopResponse : CustBindShop
    {

        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 创建人姓名
        /// </summary>
        public string CreatorName { get; set; }

        /// <summary>
        /// 修改人姓名
        /// </summary>
        public string ModifierName { get; set; }
    }
}
