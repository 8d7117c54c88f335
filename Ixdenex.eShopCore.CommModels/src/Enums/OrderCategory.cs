/*
 * Byte-backed order categories (general, wholesale customer and e-coupon purchase), each labelled
 * through a Description attribute.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel;

    public enum OrderCategory : byte
    {
        [Description("普通订单")]
        General = 0,

        [Description("批发客户订单")]
        Wholesale = 1,

        /// <summary>
        /// 购买电子券订单
        /// </summary>
        [Description("购买电子券订单")]
        DzqOrder = 2
    }
}
