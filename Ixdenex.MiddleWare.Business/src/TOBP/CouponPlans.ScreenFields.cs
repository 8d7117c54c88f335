using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Business.TOBP
{
    // Values the window's coupon plan screens (CouponItemPlansManager) keep beside a plan and its
    // items; the plan's own fields are read and set under their own names.

    public partial class coupon_items_plan
    {
        /// <summary>
        /// The plan's id as the service returns it with an added plan.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore), Browsable(false)]
        public string ID { get; set; }
    }

    public partial class CouponItemsPlanInfo
    {
        /// <summary>
        /// The plan's type, kept beside its code when the window adds or saves a plan.
        /// </summary>
        [JsonIgnore, Browsable(false)]
        public CouponItemPlanType ItemsPlanType { get; set; }
        /// <summary>
        /// The plan's id, kept beside its code when the window adds a plan.
        /// </summary>
        [JsonIgnore, Browsable(false)]
        public string ID { get; set; }
        /// <summary>
        /// The mark the service's plan list puts on a plan; the window fetches the marked plans'
        /// details first.
        /// </summary>
        [Browsable(false)]
        public string CornerMarker { get; set; }
    }

    public partial class coupon_combine_item
    {
        /// <summary>
        /// The item's name, as the window's plan screen looks it up for the code; not sent.
        /// </summary>
        [JsonIgnore, Browsable(false)]
        public string ItemName { get; set; }
    }
}
