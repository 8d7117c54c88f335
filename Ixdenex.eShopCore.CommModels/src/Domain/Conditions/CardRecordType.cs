namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 账单记录类型
    /// </summary>
    public enum CardRecordType
    {
        /// <summary>
        /// 积分
        /// </summary>
        Integral = 0,

        /// <summary>
        /// 储值
        /// </summary>
        StoredValue = 1
    }
}
