namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 查询储值卡流水记录的条件参数
    /// </summary>
    public class SavingCardRecordConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 记录类型
        /// </summary>
        public CardRecordType RecordType { get; set; }

        /// <summary>
        /// 记录范围
        /// </summary>
        public CardRecordRange RecordRange { get; set; }
    }
}
