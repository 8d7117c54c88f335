/*
 * Coupon order line: an item number with decimal quantity and price.
 */
namespace Ixdenex.MiddleWare.Models
{
    public class CouponOrderItem
    {
        public string itemNo { get; set; }
        public decimal qty { get; set; }
        public decimal price { get; set; }
    }
}
