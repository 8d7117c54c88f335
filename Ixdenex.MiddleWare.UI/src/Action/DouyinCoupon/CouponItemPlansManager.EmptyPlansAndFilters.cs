/*
 * Sets up the coupon plan control's shared state and helpers: a static constructor builds a shared
 * Empty plan, an event handler forwards plan-type changes to the parameterless OnPlanTypeChanged,
 * and two predicates pick out combine and x-of-n items whose id has no entry in itemNameMaps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.TOBPService.Client;
using Tiger.Utility;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    /// <summary>
    /// 卡券方案管理
    /// </summary>
    public partial class CouponItemPlansManager : UserControl
    {
        static CouponItemPlansManager()
        {
            // Both lists are created, so Empty holds zero items rather than null lists.
            Empty = new coupon_items_plan()
            {
                XOfNItems = new List<coupon_xofn_item>(),
                CombineItems = new List<coupon_combine_item>()
            };
        }

        //项目改变事件
        private void OnPlanTypeChanged(object o, EventArgs args)
        {
            OnPlanTypeChanged();
        }

        //过滤合并的项目
        private bool FilterCombineItem(coupon_combine_item a)
        {
            // Returns true when the id is missing from itemNameMaps; for example, an item with id
            // 7 and no key 7 yields true.
            return !itemNameMaps.ContainsKey(a.id);
        }

        //过滤加量加价项目
        private bool FilterXofnItem(coupon_xofn_item a)
        {
            // Same rule as FilterCombineItem, applied to x-of-n items.
            return !itemNameMaps.ContainsKey(a.id);
        }
    }
}
