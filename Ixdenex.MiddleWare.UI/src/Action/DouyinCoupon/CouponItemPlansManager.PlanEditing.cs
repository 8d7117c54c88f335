/*
 * Drives the plan editor beside a coupon item list. Selecting an item in bsAllItems fetches its
 * plan from planUtility if needed and shows it read-only. The create, edit, cancel and delete
 * buttons move the panel between view, insert and edit modes. SetEditMode is the shared step: it
 * binds the plan and its combine and x-of-n lists to bsPlan, bsCombineItems and bsXOfNItems, then
 * sets the buttons' Enabled and the fields' ReadOnly from the mode and enableEdit. Sharing and
 * deleting call the service first and change the list only when the call succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    using System.Runtime.CompilerServices;
    using Ixdenex.MiddleWare.Business.TOBP;
    using TOBPService.Client.Abstracts;

    public partial class CouponItemPlansManager : UserControl
    {
        /// <summary>
        /// 刷新未加载的商品
	/// </summary>
	/// <param name="code">加载优先的项次</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshUnloadItems(string code)
        {
            // bsAllItems.DataSource must be a List<CouponItemsPlanInfo>, because the as cast gives
            // null for any other type.
            List<CouponItemsPlanInfo> items = this.bsAllItems.DataSource as List<CouponItemsPlanInfo>;
            List<string> codes;
            AjaxResult<coupon_items_plan[]> ajaxResult;
            // Loads plans in one batch: the first 10 items in list order whose CornerMarker is
            // non-empty.
            codes = (from x in items
                     where !string.IsNullOrEmpty(x.CornerMarker)
                     select x.code).Take(10).ToList<string>();
            // The requested code is added when it is not in the batch, so at most 11 codes are
            // sent. For example, 10 marked items plus an unmarked selection "A" gives 11 codes.
            if (!codes.Contains(code))
            {
                codes.Add(code);
            }
            // One remote call covers the whole batch of codes.
            ajaxResult = this.planUtility.GetItemPlans(this.serialNo, this.shopId, codes.ToArray());
            if (!ajaxResult.Succed)
            {
                // On failure no obj is filled in, so the caller's SetEditMode gets null and shows
                // Empty.
                MessageBox.Show("无法获取商品计划信息：" + ajaxResult.Message);
                return;
            }
            // Indexes the list entries by code; ToDictionary throws if two items share a code.
            Dictionary<string, CouponItemsPlanInfo> dictionary = items.ToDictionary((CouponItemsPlanInfo k) => k.code, (CouponItemsPlanInfo v) => v);
            coupon_items_plan[] data = ajaxResult.Data;
            for (int i = 0; i < data.Length; i++)
            {
                coupon_items_plan plan = data[i];
                // Each returned plan's code must exist in the list, or the indexer throws. Setting
                // obj on the list entry itself means later selections of any item in this batch
                // skip the fetch.
                dictionary[plan.code].obj = plan;
            }
        }

        /// <summary>
        /// 加载券信息
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void BsAllItems_CurrentItemChanged(object sender, EventArgs e)
        {
            CouponItemsPlanInfo couponItemsPlanInfo = (CouponItemsPlanInfo)this.bsAllItems.Current;
            if (couponItemsPlanInfo != null)
            {
                // Plans load lazily. obj can still be null after the refresh if the service
                // returned no plan for this code.
                if (couponItemsPlanInfo.obj == null)
                {
                    this.RefreshUnloadItems(couponItemsPlanInfo.code);
                }
                this.SetEditMode(couponItemsPlanInfo.obj, CouponItemPlansManager.EditorMode.View);
            }
            else
            {
                // With no current item, the editor is unbound rather than showing Empty.
                this.bsPlan.DataSource = null;
            }
        }

        /// <summary>
        /// 设置显示模式
	/// </summary>
	/// <param name="item">显示的项次</param>
	/// <param name="mode">编辑模式</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void SetEditMode(coupon_items_plan item, CouponItemPlansManager.EditorMode mode)
        {
            if (item == null)
            {
                // Empty stands in for a missing plan, so the bindings below never get a null item.
                item = CouponItemPlansManager.Empty;
            }
            this.editorMode = mode;
            // The item-delete buttons start disabled and are re-enabled only by the Insert/Edit
            // branch.
            this.btnDeleteCombineItem.Enabled = false;
            this.btnDeleteXOfNItem.Enabled = false;
            this.bsPlan.DataSource = item;
            this.btnCreatePlan.Enabled = false;
            // These defaults are overwritten in each listed mode; any other mode keeps them.
            this.btnSavePlan.Enabled = this.enableEdit;
            this.btnCancelEdit.Enabled = this.enableEdit;
            this.bsCombineItems.DataSource = item.CombineItems;
            this.bsXOfNItems.DataSource = item.XOfNItems;
            this.dgvCombineItems.DataSource = this.bsCombineItems;
            this.dgvXOfNItems.DataSource = this.bsXOfNItems;
            switch (mode)
            {
                case CouponItemPlansManager.EditorMode.Insert:
                case CouponItemPlansManager.EditorMode.Edit:
                    this.btnDeletePlan.Enabled = false;
                    this.btnEditPlan.Enabled = false;
                    this.btnCreatePlan.Enabled = false;
                    this.btnSavePlan.Enabled = this.enableEdit;
                    this.btnCancelEdit.Enabled = this.enableEdit;
                    this.btnDeleteCombineItem.Enabled = this.enableEdit;
                    this.btnDeleteXOfNItem.Enabled = this.enableEdit;
                    this.btnImportCombineItemNo.Enabled = this.enableEdit;
                    this.btnImportXOfNItemNo.Enabled = this.enableEdit;
                    break;
                case CouponItemPlansManager.EditorMode.View:
                    this.btnDeletePlan.Enabled = this.enableEdit;
                    this.btnEditPlan.Enabled = this.enableEdit;
                    this.btnCreatePlan.Enabled = this.enableEdit;
                    this.btnCancelEdit.Enabled = false;
                    this.btnSavePlan.Enabled = false;
                    this.btnImportCombineItemNo.Enabled = false;
                    this.btnImportXOfNItemNo.Enabled = false;
                    break;
            }
            // Status and plan type are editable only outside View and only when enableEdit is set.
            this.chxStatus.Enabled = (mode != CouponItemPlansManager.EditorMode.View && this.enableEdit);
            this.cbxPlanType.Enabled = (mode != CouponItemPlansManager.EditorMode.View && this.enableEdit);
            this.dgvXOfNItems.ReadOnly = (mode == CouponItemPlansManager.EditorMode.View || !this.enableEdit);
            this.dgvCombineItems.ReadOnly = (mode == CouponItemPlansManager.EditorMode.View || !this.enableEdit);
            this.txtName.ReadOnly = (mode == CouponItemPlansManager.EditorMode.View || !this.enableEdit);
            // The code is editable only in Insert mode, so editing an existing plan cannot change
            // its code.
            this.txtCode.ReadOnly = (mode != CouponItemPlansManager.EditorMode.Insert || !this.enableEdit);
            this.txtXQty.ReadOnly = (mode == CouponItemPlansManager.EditorMode.View || !this.enableEdit);
            if (item != null)
            {
                // Runs after the new plan is bound, so the plan-type handling sees this item.
                this.OnPlanTypeChanged();
            }
        }

        /// <summary>
        /// 使用总公司方案
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void cbxUseHqPlans_CheckedChanged(object sender, EventArgs e)
        {
            // The serial number box is editable only while using headquarters plans. Unchecking
            // the box also clears it.
            this.txtHqSerialNo.ReadOnly = !this.cbxUseHqPlans.Checked;
            if (!this.cbxUseHqPlans.Checked)
            {
                this.txtHqSerialNo.Clear();
            }
        }

        /// <summary>
        /// 发布方案按钮
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSharePlans_Click(object sender, EventArgs e)
        {
            CouponSharePlanRequest couponSharePlanRequest;
            // Unchecked shares this shop's plans (enable false); checked adopts headquarters
            // plans and requires the headquarters serial number.
            if (!this.cbxUseHqPlans.Checked)
            {
                couponSharePlanRequest = new CouponSharePlanRequest
                {
                    serial_no = this.serialNo,
                    enable = false,
                    shop_id = this.shopId
                };
            }
            else
            {
                // A blank or whitespace-only serial number stops the share before any request is
                // sent.
                if (string.IsNullOrWhiteSpace(this.txtHqSerialNo.Text))
                {
                    this.WriteMessage(this.lblShareMessage, false, "未输入总公司编号，无法识别到关联的门店", "失败");
                    return;
                }
                couponSharePlanRequest = new CouponSharePlanRequest
                {
                    serial_no = this.serialNo,
                    enable = true,
                    shop_id = this.shopId,
                    planSerialNo = this.txtHqSerialNo.Text
                };
            }
            // Both branches use the same service call; the enable flag and planSerialNo tell them
            // apart.
            AjaxResult ajaxResult = this.planUtility.SharePlansFromHeadquater(couponSharePlanRequest);
            this.WriteMessage(this.lblShareMessage, ajaxResult.Succed, "分享完成，请重新加载优惠券信息后查看相关计划", ajaxResult.Message);
            if (ajaxResult.Succed)
            {
                // A successful share reloads the whole list so the shared plans show up.
                this.RefreshAllItems();
            }
        }

        /// <summary>
        /// 创建计划
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCreatePlan_Click(object sender, EventArgs e)
        {
            // A new plan defaults to Combine type, empty item lists, both timestamps set to now,
            // status on and x_qty 1. It is bound only to the editor and is not added to bsAllItems
            // here.
            coupon_items_plan coupon_items_plan = new coupon_items_plan
            {
                serial_no = this.serialNo
            };
            coupon_items_plan.type = CouponItemPlanType.Combine;
            coupon_items_plan.CombineItems = new List<coupon_combine_item>();
            coupon_items_plan.XOfNItems = new List<coupon_xofn_item>();
            coupon_items_plan.create_time = DateTime.Now;
            coupon_items_plan.oper_time = DateTime.Now;
            coupon_items_plan.status = true;
            coupon_items_plan.x_qty = 1.0m;
            coupon_items_plan item = coupon_items_plan;
            // Insert mode is the only mode that unlocks txtCode for the new plan.
            this.SetEditMode(item, CouponItemPlansManager.EditorMode.Insert);
        }

        /// <summary>
        /// 编辑计划
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void btnEditPlan_Click(object sender, EventArgs e)
        {
            CouponItemsPlanInfo couponItemsPlanInfo = (CouponItemsPlanInfo)this.bsAllItems.Current;
            if (couponItemsPlanInfo != null)
            {
                // If the plan was never loaded, obj is null and the editor edits Empty instead.
                this.SetEditMode(couponItemsPlanInfo.obj, CouponItemPlansManager.EditorMode.Edit);
                return;
            }
            // With nothing selected, the panel falls back to viewing Empty.
            this.SetEditMode(null, CouponItemPlansManager.EditorMode.View);
        }

        /// <summary>
        /// 删除方案
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDeletePlan_Click(object sender, EventArgs e)
        {
            AjaxResult ajaxResult;
            CouponItemsPlanInfo couponItemsPlanInfo = (CouponItemsPlanInfo)this.bsAllItems.Current;
            if (couponItemsPlanInfo == null)
            {
                this.SetEditMode(null, CouponItemPlansManager.EditorMode.View);
                return;
            }
            // The default button is No, so pressing Enter does not delete.
            if (MessageBox.Show("确认需要删除" + couponItemsPlanInfo.code, "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The plan is deleted on the server by serial number and item code.
                ajaxResult = this.planUtility.DeletePlan(this.serialNo, couponItemsPlanInfo.code);
                this.WriteMessage(this.lblResultMessage, ajaxResult.Succed, "删除成功。", ajaxResult.Message);
                if (ajaxResult.Succed)
                {
                    // The row is removed locally only after the server confirms the delete.
                    this.bsAllItems.Remove(couponItemsPlanInfo);
                }
            }
        }

        /// <summary>
        /// 取消编辑计划
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancelEdit_Click(object sender, EventArgs e)
        {
            if (this.bsAllItems.Current != null)
            {
                CouponItemsPlanInfo couponItemsPlanInfo = (CouponItemsPlanInfo)this.bsAllItems.Current;
                // Cancel rebinds the current item's stored plan in View mode, so the insert or
                // edit buttons are locked again.
                this.SetEditMode(couponItemsPlanInfo.obj, CouponItemPlansManager.EditorMode.View);
                return;
            }
            this.SetEditMode(null, CouponItemPlansManager.EditorMode.View);
        }
    }
}
