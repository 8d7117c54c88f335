/*
 * Saves the plan being edited in the coupon item plan editor. It first checks the bound plan
 * against its type and empties any item list that type does not use. It then adds a new plan or
 * sends a change request, and refreshes the plan list and editor with the service's result.
 * editorMode picks insert or update, and an update is compared against the cached entry that is
 * current in bsAllItems. Item ids are checked through GetItemName, which fills itemNameMaps lazily
 * from the database. The rest of the file keeps plan codes prefixed, switches item panels by type
 * and deletes grid rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using Ixdenex.Global;

using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.MiddleWare.Service;
using Ixdenex.TOBPService.Client.Abstracts;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    public partial class CouponItemPlansManager : UserControl
    {
        private void btnSavePlan_Click(object sender, EventArgs e)
        {
            // Committing pending cell edits first makes values still being typed part of the
            // plan's item lists before they are validated.
            dgvXOfNItems.EndEdit();
            dgvCombineItems.EndEdit();
            coupon_items_plan plan = (coupon_items_plan)bsPlan.Current;
            if (plan == null)
            {
                return;
            }
            //非空验证
            if (plan.type != CouponItemPlanType.CombineItem && plan.x_qty <= 0)
            {
                // Every type except CombineItem uses the X-of-N rule, so x_qty must be at least 1;
                // an XOfNItem plan with x_qty 0 stops here.
                WriteMessage(lblResultMessage, false, "操作失败", "当前方案为组合项必选项验证方式，必选项数量必须大于0");
                return;
            }
            if (plan.CombineItems != null && plan.CombineItems.Count > 0)
            {
                if (plan.type == CouponItemPlanType.XOfNItem)
                {
                    // An XOfNItem plan keeps no combine items, so leftover rows are dropped rather
                    // than saved.
                    plan.CombineItems.Clear();
                }
                else
                {
                    // Each id goes through GetItemName, which may query the database once per
                    // uncached id; a null name means no row was found for that id.
                    string[] missingIds = plan.CombineItems.Where(t => GetItemName(t.id) == null).Select(t => t.id).ToArray();
                    if (missingIds.Length > 0)
                    {
                        WriteMessage(lblResultMessage, false, "操作失败", "以下项目编码不存在：" + string.Join(",", missingIds));
                        return;
                    }
                    // Combine rows also need their own ItemName filled, while X-of-N rows are
                    // checked only for a known id.
                    string[] emptyNameIds = plan.CombineItems.Where(t => string.IsNullOrEmpty(t.ItemName)).Select(t => t.id).ToArray();
                    if (emptyNameIds.Length > 0)
                    {
                        WriteMessage(lblResultMessage, false, "操作失败", "以下项目名称为空：" + string.Join(",", emptyNameIds));
                        return;
                    }
                }
            }
            else if (plan.type != CouponItemPlanType.XOfNItem)
            {
                // Reached when the combine list is null or empty and the type is CombineItem or
                // CombineAndXOfNItem.
                WriteMessage(lblResultMessage, false, "操作失败", "当前方案为组合项必选项验证方式，组合项不能为空");
                return;
            }

            if (plan.XOfNItems != null && plan.XOfNItems.Count > 0)
            {
                if (plan.type == CouponItemPlanType.CombineItem)
                {
                    plan.XOfNItems.Clear();
                }
                else
                {
                    string[] missingIds = plan.XOfNItems.Where(t => GetItemName(t.id) == null).Select(t => t.id).ToArray();
                    if (missingIds.Length > 0)
                    {
                        WriteMessage(lblResultMessage, false, "操作失败", "以下项目编码不存在：" + string.Join(",", missingIds));
                        return;
                    }
                }
            }
            else if (plan.type != CouponItemPlanType.CombineItem)
            {
                // Reached when the X-of-N list is null or empty and the type is XOfNItem or
                // CombineAndXOfNItem.
                WriteMessage(lblResultMessage, false, "操作失败", "当前方案为N取X验证方式，N取X项不能为空");
                return;
            }

            #region 保存方案主体

            if (editorMode == EditorMode.Insert)
            {
                // The result of ApplyItemsToJson gates the add, and a failure shows its message
                // without calling the service.
                var validateResult = plan.ApplyItemsToJson();
                if (!validateResult.Succed)
                {
                    WriteMessage(lblResultMessage, validateResult.Succed, "新增方案", validateResult.Message);
                    return;
                }
                var result = planUtility.AddPlan(plan);
                WriteMessage(lblResultMessage, result.Succed, "新增方案", result.Message);
                if (result.Succed)
                {
                    // The list entry is built from the plan the service returns, so code, type and
                    // ID carry the service's values.
                    var newItem = new CouponItemsPlanInfo();
                    newItem.code = result.Data.code;
                    newItem.ItemsPlanType = result.Data.type;
                    newItem.ID = result.Data.ID;
                    newItem.obj = result.Data;
                    var items = (List<CouponItemsPlanInfo>)bsAllItems.List;
                    items.Add(newItem);
                    // Sorting by code builds a new list, so the source is rebound and the new
                    // entry's index is looked up afterwards; the row with that index is selected
                    // after all others are cleared.
                    items = items.OrderBy(t => t.code).ToList();
                    bsAllItems.DataSource = items;
                    dgvAllPlans.Refresh();
                    int index = bsAllItems.IndexOf(newItem);
                    foreach (DataGridViewRow row in dgvAllPlans.Rows)
                    {
                        row.Selected = false;
                    }
                    dgvAllPlans.Rows[index].Selected = true;
                }
            }
            else
            {
                var validateResult = plan.ApplyItemsToJson();
                if (!validateResult.Succed)
                {
                    WriteMessage(lblResultMessage, validateResult.Succed, "保存方案", validateResult.Message);
                    return;
                }
                // The current list entry is the plan being edited, and its obj is the baseline
                // that the edited copy is diffed against.
                var selectedPlanInfo = (CouponItemsPlanInfo)bsAllItems.Current;
                var request = planUtility.BuildUpdateReqeust(selectedPlanInfo.obj, plan);
                if (request == null)
                {
                    // A null request means no field differs, so the editor is reset to a fresh
                    // copy of the baseline in view mode, discarding the edit state.
                    WriteMessage(lblResultMessage, false, "保存方案", "方案没有任何修改");
                    SetEditMode((coupon_items_plan)selectedPlanInfo.obj.DeepClone(), EditorMode.View);
                    return;
                }
                // serialNo is set on every update request just before it is sent.
                request.serial_no = serialNo;
                var result = planUtility.UpdatePlan(request);
                WriteMessage(lblResultMessage, result.Succed, "保存方案", result.Message);
                if (result.Succed)
                {
                    // Replace the cached plan with the one the service returns. ParseItemsJson
                    // makes it the new baseline for the next BuildUpdateReqeust comparison.
                    selectedPlanInfo.obj = result.Data;
                    selectedPlanInfo.code = result.Data.code;
                    selectedPlanInfo.ItemsPlanType = result.Data.type;
                    selectedPlanInfo.obj.ParseItemsJson();
                    // The editor gets a deep clone, so later edits do not change the cached
                    // baseline until the next successful save.
                    SetEditMode((coupon_items_plan)selectedPlanInfo.obj.DeepClone(), EditorMode.View);
                }
            }
            #endregion
        }

        private void txtCode_TextChanged(object sender, EventArgs e)
        {
            // Setting Text fires this handler again, but the new text already has the prefix, so
            // the second pass changes nothing. The caret is moved to the end because replacing the
            // text would otherwise move it.
            string correctCode = GetCorrectCode(txtCode.Text);
            if (correctCode != txtCode.Text)
            {
                txtCode.Text = correctCode;
                txtCode.SelectionStart = correctCode.Length;
            }
        }

        private string GetCorrectCode(string code)
        {
            // The prefix check is case-sensitive: "123" becomes "PL.123", and "pl.5" becomes
            // "PL.pl.5".
            if (!code.StartsWith("PL."))
            {
                code = "PL." + code;
            }
            return code;
        }

        private void OnPlanTypeChanged()
        {
            if (cbxPlanType.SelectedItem == null)
            {
                return;
            }
            // The cast requires the combo box's values to be CouponItemPlanType members; an
            // unlisted value leaves the panels as they are.
            CouponItemPlanType selectedType = (CouponItemPlanType)cbxPlanType.SelectedValue;
            switch (selectedType)
            {
                case CouponItemPlanType.XOfNItem:
                    panelCombinedItems.Visible = false;
                    panelXOfNItems.Visible = true;
                    panelXOfNItems.Dock = DockStyle.Fill;
                    break;

                case CouponItemPlanType.CombineItem:
                    panelXOfNItems.Visible = false;
                    panelCombinedItems.Visible = true;
                    panelCombinedItems.Dock = DockStyle.Fill;
                    break;

                case CouponItemPlanType.CombineAndXOfNItem:
                    panelCombinedItems.Visible = true;
                    panelXOfNItems.Visible = true;
                    panelCombinedItems.Width = (panelPlan.Width - 20) / 2;
                    panelCombinedItems.Dock = DockStyle.Top;
                    // Docking follows z-order from back to front, so bringing the X-of-N panel to
                    // the front docks it last and lets Fill take the space under the top-docked
                    // combine panel.
                    panelXOfNItems.BringToFront();
                    panelXOfNItems.Dock = DockStyle.Fill;
                    break;

                default:
                    return;
            }
        }

        private string GetItemName(string id)
        {
            string name;
            // Lookup order is cache, then a single-id query, then the cache again. A miss is not
            // cached, so an unknown id is queried again on every call.
            if (itemNameMaps.TryGetValue(id, out name))
            {
                return name;
            }
            QueryItemName(new string[] { id });
            if (itemNameMaps.TryGetValue(id, out name))
            {
                return name;
            }
            return null;
        }

        private void QueryItemName(string[] ids)
        {
            string sql = @"
                SELECT ID,NAME FROM dbo.coupon_item_define
                WHERE ID IN @ids ";
            try
            {
                using (var conn = new SqlConnection(GlobalHelper._Global.GetConnectionString()))
                {
                    foreach (var item in conn.Query<KeyValuePair<string, string>>(sql, new { ids }))
                    {
                        // Each returned ID is stored with its NAME, and a later row for the same
                        // ID overwrites the earlier one.
                        itemNameMaps[item.Key] = item.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed query is passed to HandleException and adds nothing to the cache, so
                // GetItemName returns null for those ids.
                HandleException(ex);
            }
        }

        private void btnDeleteXOfNItem_Click(object sender, EventArgs e)
        {
            if (bsXOfNItems.Current == null)
            {
                return;
            }
            // RemoveCurrent deletes the selected row from the list bound to the X-of-N grid, and
            // ResetBindings(false) redraws the grid.
            bsXOfNItems.RemoveCurrent();
            bsXOfNItems.ResetBindings(false);
        }

        private void btnDeleteCombineItem_Click(object sender, EventArgs e)
        {
            if (bsCombineItems.Current == null)
            {
                return;
            }
            // Works the same way as the X-of-N delete, but on the combine item list.
            bsCombineItems.RemoveCurrent();
            bsCombineItems.ResetBindings(false);
        }
    }
}
