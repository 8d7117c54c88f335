namespace Ixdenex.eShopCore.Model.Condition
{
    /// <summary>
    /// @desc              :   配送人信息
    /// @createTime         :   2012-10-19 11:20:24
    /// @version            :   V1
    /// </summary>
    public class TransporterConditionParameter : Ixdenex.eShopCore.CommModels.Domain.Conditions.ConditionParameterBase
    {
       

        /// <summary>
        /// 配送人
        /// </summary>
        public string DeliveryMan { get; set; }

        /// <summary>
        /// 配送人电话
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 配送员所属门店
        /// </summary>
        public string ShopNo { get; set; }
    }
}
