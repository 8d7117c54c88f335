/*
 * The members run from not started, through order placed, courier grab, arrival, pickup and
 * reaching the destination, to the recipient receiving the goods. Each member's Chinese name
 * equals its Display description. Values skip 2 and 7 to 9, and cancellation is -1, so stored
 * codes are neither contiguous nor non-negative.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 第三方物流订单状态
    /// </summary>
    public enum OrderThirdState
    {
        [Display(Description = "未开始")]
        None = 0,

        [Display(Description = "下单成功")]
        下单成功 = 1,

        [Display(Description = "跑男抢单")]
        跑男抢单 = 3,

        [Display(Description = "已到达")]
        已到达 = 4,

        [Display(Description = "已取件")]
        已取件 = 5,

        [Display(Description = "到达目的地")]
        到达目的地 = 6,

        [Display(Description = "收件人已收货")]
        收件人已收货 = 10,

        [Display(Description = "订单取消")]
        订单取消 = -1
    }
}
