/*
 * Byte-backed item kinds; Combination and Other take the implicit values 1 and 2.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System;

    public enum ItemType : byte
    {
        Single = 0,
        Combination,
        /// <summary>
        /// 其他类型，比如餐具
        /// </summary>
        Other
    }
}
