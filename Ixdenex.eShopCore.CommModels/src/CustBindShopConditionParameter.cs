namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// POS机客户端用户绑定信息实体类(POS_CustBindShop)条件类
    /// </summary>
    public class CustBindShopConditionParameter : Ixdenex.eShopCore.CommModels.Domain.Conditions.ConditionParameterBase
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public string ShopNo { get; set; }

        /// <summary>
        /// 门店客户编码
        /// </summary>
        public string CustNo { get; set; }=string.Empty;
    }
}
