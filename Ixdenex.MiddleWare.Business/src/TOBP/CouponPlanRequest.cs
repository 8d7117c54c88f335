/*
 * Holds the data shapes for coupon item plans. There are item records for combined and N-of-M
 * selections, each able to copy itself and compare by value. There is also an update request with
 * optional fields, a per-shop share toggle, and a response that lists plans.
 */
namespace Ixdenex.MiddleWare.Business.TOBP
{
    using System.Collections.Generic;
    using System.Data.SqlClient;

    using Ixdenex.Global;
    using Tiger.Utility;

    using RalriTix.Client.Model;

    public partial class coupon_combine_item
    {
        private string idValue;
        private decimal numValue;

        public string id
        {
            get => this.idValue;
            set => this.idValue = value;
        }

        public decimal num
        {
            get => this.numValue;
            set => this.numValue = value;
        }

        /// <summary>
        /// Copies id and num into a new item. Both are a string and a decimal, so the copy holds no
        /// mutable state shared with this one.
        /// </summary>
        public coupon_combine_item DeepClone()
        {
            coupon_combine_item info = new coupon_combine_item();
            info.id = this.id;
            info.num = this.num;
            return info;
        }

        /// <summary>
        /// Equal only when obj is a coupon_combine_item whose id matches by ordinal string
        /// comparison and whose num matches as a decimal. Decimal equality ignores scale, so num 2
        /// and num 2.00 with the same id are equal. Null or another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            coupon_combine_item iteminfo = obj as coupon_combine_item;
            if (null == iteminfo)
            {
                return false;
            }
            if (this.id != iteminfo.id)
            {
                return false;
            }
            if (this.num != iteminfo.num)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// N选M数据
    /// </summary>
    public class coupon_xofn_item
    {
        public string id { get; set; }

        public coupon_xofn_item DeepClone()
        {
            coupon_xofn_item info = new coupon_xofn_item();
            info.id = this.id;
            return info;
        }

        public override bool Equals(object obj)
        {
            // Unlike coupon_combine_item, there is no quantity here, so equality rests on id
            // alone.
            coupon_xofn_item iteminfo = obj as coupon_xofn_item;
            if (null == iteminfo)
            {
                return false;
            }
            if (this.id != iteminfo.id)
            {
                return false;
            }
            return true;
        }
    }

    public class CouponItemsPlanUpdateRequest
    {
        public string serial_no { get; set; }

        public string code { get; set; }

        public string name { get; set; }

        /// <summary>
        /// Nullable, so a request can leave status, type and x_qty unset, which is distinct from
        /// false or zero.
        /// </summary>
        public bool? status { get; set; }

        public CouponItemPlanType? type { get; set; }

        public decimal? x_qty { get; set; }

        public string combined_items { get; set; }

        public string xofn_items { get; set; }
    }

    public class CouponSharePlanRequest
    {
        public string serial_no { get; set; }
        public string shop_id { get; set; }
        public string planSerialNo { get; set; }
        public bool enable { get; set; }
    }

    public class CouponItemsPlanResponse
    {
        public string item_plan_serial_no { get; set; }

        /// <summary>
        /// The headquarters' serial number when the store takes the headquarters' plans; empty
        /// when it keeps its own.
        /// </summary>
        public string headquarter_serial_no { get; set; }

        public List<CouponItemsPlanInfo> plans { get; set; }
    }
}
