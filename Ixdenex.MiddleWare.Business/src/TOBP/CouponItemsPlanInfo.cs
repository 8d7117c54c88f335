/*
 * Carries a code, name and status together with a coupon_items_plan instance held in obj.
 */
namespace Ixdenex.MiddleWare.Business.TOBP
{
    public partial class CouponItemsPlanInfo
    {
        public string code { get; set; }
        public string name { get; set; }
        public bool status { get; set; }

        public coupon_items_plan obj { get; set; } 
    }
}
