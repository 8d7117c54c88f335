using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 领取方式
    /// </summary>
    public enum ReceiveType
    {
        /// <summary>
        /// 每日
        /// </summary>
        [Description("每日")]
        Everyday,
        /// <summary>
        /// 每周
        /// </summary>
        [Description("每周")]
        Weekly,
        /// <summary>
        /// 每月
        /// </summary>
        [Description("每月")]
        Monthly
    }
}
