/*
 * Marks a stored-value recharge as default (0) or first (1), each carrying a Chinese Description
 * label.
 */
using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 储值充值类型
    /// </summary>
    public enum StoredRechargeType
    {
        [Description("默认")]
        Default = 0,
        [Description("优先")]
        First = 1
    }
}
