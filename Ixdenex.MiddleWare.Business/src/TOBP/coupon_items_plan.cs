/*
 * A coupon item plan keeps its item lists in two forms: as JSON text in combined_items and
 * xofn_items, and as typed lists in CombineItems and XOfNItems, which JsonIgnore leaves out of the
 * plan's own serialization. ParseItemsJson fills the lists from the text, and ApplyItemsToJson
 * writes the lists back to the text. ApplyItemsToJson also checks that the plan's type has the
 * lists it needs. The two forms stay in step only through these two calls, so edits to the lists
 * reach the text only after ApplyItemsToJson. DeepClone copies both forms.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.TOBPService.Client.Abstracts;

namespace Ixdenex.MiddleWare.Business.TOBP
{
    public partial class coupon_items_plan
    {
        /// <summary>
        /// 代码：方案流水号
        /// </summary>
        public String serial_no { get; set; }

        public String code { get; set; }

        public String name { get; set; }

        public CouponItemPlanType type { get; set; }
        public decimal x_qty { get; set; }

        public string combined_items { get; set; }

        public string xofn_items { get; set; }

        public Boolean status { get; set; }

        public DateTime create_time { get; set; }

        public DateTime oper_time { get; set; }

        /// <summary>
        /// 组合品项
        /// </summary>
        [JsonIgnore]
        public List<coupon_combine_item> CombineItems { get; set; }
        /// <summary>
        /// 任X品项
        /// </summary>
        [JsonIgnore]
        public List<coupon_xofn_item> XOfNItems { get; set; }

        /// <summary>
        /// 反序列化单项，组合项
        /// </summary>
        /// <returns></returns>
        public AjaxResult ParseItemsJson()
        {
            // Parsing runs only while at least one list is still null. If just one list is null,
            // each non-empty string is parsed again, and the list that was already set is
            // replaced.
            if (CombineItems == null || XOfNItems == null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(combined_items))
                    {
                        CombineItems = JsonConvert.DeserializeObject<List<coupon_combine_item>>(combined_items);
                    }

                    if (!string.IsNullOrEmpty(xofn_items))
                    {
                        XOfNItems = JsonConvert.DeserializeObject<List<coupon_xofn_item>>(xofn_items);
                    }
                }
                catch (Exception ex)
                {
                    // On a parse failure, the exception message is returned. A list assigned
                    // before the failure stays set, and the null-to-empty step below is skipped.
                    return AjaxResult.CreateFaild(ex.Message);
                }

                // Missing or empty text, or the JSON literal null, leaves a list null, so it is
                // replaced by an empty list. After a successful parse, neither list is null.
                if (CombineItems == null)
                {
                    CombineItems = new List<coupon_combine_item>();
                }
                if (XOfNItems == null)
                {
                    XOfNItems = new List<coupon_xofn_item>();
                }

            }

            return AjaxResult.CreateSucced();
        }

        public AjaxResult ApplyItemsToJson()
        {
            // A null or empty list becomes an empty string rather than "[]", and that empty string
            // is what the type checks below test for.
            xofn_items = ((XOfNItems == null || XOfNItems.Count == 0) ? "" : JsonConvert.SerializeObject(XOfNItems));
            combined_items = ((CombineItems == null || CombineItems.Count == 0) ? "" : JsonConvert.SerializeObject(CombineItems));

            // The strings are already overwritten even when a check fails. For example, a Mixed
            // plan with x-of-n items but no combined items gets a new xofn_items and then fails
            // the second check.
            switch (type)
            {
                case CouponItemPlanType.XOfN:
                case CouponItemPlanType.Mixed:
                    if (string.IsNullOrEmpty(xofn_items))
                    {
                        return AjaxResult.CreateFaild("未检查到任x品项");
                    }
                    break;
                default:
                    break;
            }

            switch (type)
            {
                case CouponItemPlanType.CombinedItems:
                case CouponItemPlanType.Mixed:
                    {

                        if (string.IsNullOrEmpty(combined_items))
                        {
                            return AjaxResult.CreateFaild("组合品项为空（没有检查到品项）");
                        }
                    }
                    break;
                default:
                    break;
            }

            return AjaxResult.CreateSucced();
        }

        /// <summary>
        /// 深拷贝对象
        /// </summary>
        /// <returns></returns>
        public coupon_items_plan DeepClone()
        {
            coupon_items_plan item = new coupon_items_plan();
            item.serial_no = serial_no;
            item.code = code;
            item.name = name;
            item.type = type;
            item.x_qty = x_qty;
            item.status = status;
            item.create_time = create_time;
            item.oper_time = oper_time;

            item.combined_items = combined_items;
            item.xofn_items = xofn_items;

            // The copy gets new list instances built from each element's DeepClone. A null list
            // stays null rather than becoming empty.
            item.CombineItems = CombineItems == null ? null : CombineItems.Select(s => s.DeepClone()).ToList();
            item.XOfNItems = XOfNItems == null ? null : XOfNItems.Select(s => s.DeepClone()).ToList();

            return item;
        }
    }
}
