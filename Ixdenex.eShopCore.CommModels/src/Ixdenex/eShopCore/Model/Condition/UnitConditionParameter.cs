namespace Ixdenex.eShopCore.Model.Condition
{
    /// <summary>
    /// @desc              :   商品单位信息条件类
    /// @createTime         :   2012-10-10 11:04:58
    /// @version            :   V1
    /// </summary>
    public class UnitConditionParameter : Ixdenex.eShopCore.CommModels.Domain.Conditions.ConditionParameterBase
    {


        /// <summary>
        /// 单位编号
        /// </summary>
        public string UnitNo { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 启用标志
        /// </summary>
        public bool? Enabled { get; set; }
    }
}
