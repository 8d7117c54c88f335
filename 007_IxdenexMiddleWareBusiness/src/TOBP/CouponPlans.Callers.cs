using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Business.TOBP
{
    // The names the window's coupon plan screens (CouponItemPlansManager) give the plan's fields.
    // Each hands on to the field the plan is saved and sent by; none is serialized or shown as a
    // grid column of its own.

    public partial class coupon_items_plan
    {
        [JsonIgnore, Browsable(false)]
        public string SerialNo { get { return serial_no; } set { serial_no = value; } }
        [JsonIgnore, Browsable(false)]
        public string Code { get { return code; } set { code = value; } }
        [JsonIgnore, Browsable(false)]
        public CouponItemPlanType ItemsPlanType { get { return type; } set { type = value; } }
        [JsonIgnore, Browsable(false)]
        public CouponItemPlanType PlanType { get { return type; } set { type = value; } }
        [JsonIgnore, Browsable(false)]
        public decimal XQty { get { return x_qty; } set { x_qty = value; } }
        [JsonIgnore, Browsable(false)]
        public bool Status { get { return status; } set { status = value; } }
        [JsonIgnore, Browsable(false)]
        public DateTime CreateTime { get { return create_time; } set { create_time = value; } }
        [JsonIgnore, Browsable(false)]
        public DateTime UpdateTime { get { return oper_time; } set { oper_time = value; } }

        public coupon_items_plan Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// The plan's id as the service returns it with an added plan.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore), Browsable(false)]
        public string ID { get; set; }

        /// <summary>任X数量 (x_qty)</summary>
        [JsonIgnore, Browsable(false)]
        public decimal Limit { get { return x_qty; } set { x_qty = value; } }

        /// <summary>
        /// Checks the plan's item lists for its type and writes them to the JSON texts the plan is
        /// sent by (ApplyItemsToJson).
        /// </summary>
        public Ixdenex.TOBPService.Client.Abstracts.AjaxResult Validate()
        {
            return ApplyItemsToJson();
        }

        /// <summary>
        /// Takes the plan as the service returned it: its item lists from the JSON texts it came
        /// with (ParseItemsJson), the baseline the next GetUpdateRequest compares against.
        /// </summary>
        public void AcceptChanges()
        {
            ParseItemsJson();
        }
    }

    public partial class CouponItemsPlanUpdateRequest
    {
        [JsonIgnore]
        public string Serial { get { return serial_no; } set { serial_no = value; } }
    }

    public partial class CouponItemsPlanInfo
    {
        [JsonIgnore, Browsable(false)]
        public string Code { get { return code; } set { code = value; } }
        [JsonIgnore, Browsable(false)]
        public coupon_items_plan Plan { get { return obj; } set { obj = value; } }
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

    public partial class CouponSharePlanRequest
    {
        [JsonIgnore]
        public string SerialNo { get { return serial_no; } set { serial_no = value; } }
        [JsonIgnore]
        public string ShopID { get { return shop_id; } set { shop_id = value; } }
        [JsonIgnore]
        public string HqSerialNo { get { return planSerialNo; } set { planSerialNo = value; } }
        /// <summary>
        /// True when the store takes the headquarters' plans (enable), false when it shares its own.
        /// </summary>
        [JsonIgnore]
        public bool IsMother { get { return enable; } set { enable = value; } }
    }

    public partial class CouponPlansUtility
    {
        public CouponItemsPlanUpdateRequest GetUpdateRequest(coupon_items_plan source, coupon_items_plan updated)
        {
            return BuildUpdateReqeust(source, updated);
        }

        public Ixdenex.TOBPService.Client.Abstracts.AjaxResult ShareCouponPlan(CouponSharePlanRequest request)
        {
            return SharePlansFromHeadquater(request);
        }
    }

    public partial class coupon_combine_item
    {
        [JsonIgnore, Browsable(false)]
        public string ItemID { get { return id; } set { id = value; } }
        [JsonIgnore, Browsable(false)]
        public string item_code { get { return id; } set { id = value; } }
        /// <summary>
        /// The item's name, as the window's plan screen looks it up for the code; not sent.
        /// </summary>
        [JsonIgnore, Browsable(false)]
        public string ItemName { get; set; }
    }

    public partial class coupon_xofn_item
    {
        [JsonIgnore, Browsable(false)]
        public string ItemID { get { return id; } set { id = value; } }
        [JsonIgnore, Browsable(false)]
        public string item_code { get { return id; } set { id = value; } }
    }
}
