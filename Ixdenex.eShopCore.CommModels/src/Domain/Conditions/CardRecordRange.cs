namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 收支记录类型
    /// </summary>
    public enum CardRecordRange
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,

        /// <summary>
        /// 收入
        /// </summary>
        Income = 1,

        /// <summary>
        /// 支出
        /// </summary>
        Expensed = 2
    }
}
