/*
 * Coupon verification line: item number, decimal quantity, a srcPrice beside price, and a flag for
 * reducing order quantity.
 */
namespace Ixdenex.MiddleWare.Models
{
    public class CouponVerifyItem
    {
        public string itemNo { get; set; }
        public decimal qty { get; set; }
        public decimal srcPrice { get; set; }
        public decimal price { get; set; }
        public bool reduceOrderQty { get; set; }
    }
}
