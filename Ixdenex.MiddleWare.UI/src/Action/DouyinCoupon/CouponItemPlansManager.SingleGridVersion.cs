/*
 * Manages a grid of coupon item plans for the page's PlanType. On load, the type filter is filled
 * with every CouponItemPlanType value, and the xofn and combine plans whose coupontype_plan
 * matches PlanType are wrapped as CouponItemsPlanInfo. These are shown through
 * bindingSource_plans, which normally points at the same list as bindingSource_allItemsPlans. The
 * name, flag and type filters swap bindingSource_plans onto a filtered copy, or back to the full
 * list when no filter is set. Deleting removes rows from both binding sources, and plans that have
 * a code are also deleted through CouponPlansUtility.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    public partial class CouponItemPlansManager : UserControl
    {
        /// <summary>
        /// Builds the grid's five read-only, unsortable columns, bound by DataPropertyName to code,
        /// name, RuleType, Rule and flag, and wires the control's events. The BeginInit and
        /// SuspendLayout calls at the top pair with the EndInit and ResumeLayout calls at the end,
        /// so the grid and layout are not refreshed after every property set.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(DataGridView_main)).BeginInit();
            panel_header.SuspendLayout();
            this.SuspendLayout();
            DataGridView_main.AllowUserToAddRows = false;
            DataGridView_main.AllowUserToDeleteRows = false;
            DataGridView_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            DataGridView_main.Columns.AddRange(new DataGridViewColumn[] { dataGridViewTextBoxColumn1, dataGridViewTextBoxColumn2, dataGridViewTextBoxColumn3, dataGridViewTextBoxColumn4, dataGridViewTextBoxColumn5 });
            DataGridView_main.Location = new System.Drawing.Point(0, 0);
            DataGridView_main.Name = "DataGridView_main";
            DataGridView_main.RowTemplate.Height = 23;
            DataGridView_main.Size = new System.Drawing.Size(1292, 589);
            DataGridView_main.TabIndex = 0;
            dataGridViewTextBoxColumn1.DataPropertyName = "code";
            dataGridViewTextBoxColumn1.HeaderText = "券码";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn2.DataPropertyName = "name";
            dataGridViewTextBoxColumn2.HeaderText = "券名";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn3.DataPropertyName = "RuleType";
            dataGridViewTextBoxColumn3.HeaderText = "规则类型";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn4.DataPropertyName = "Rule";
            dataGridViewTextBoxColumn4.HeaderText = "规则";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.ReadOnly = true;
            dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn5.DataPropertyName = "flag";
            dataGridViewTextBoxColumn5.HeaderText = "标记";
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.ReadOnly = true;
            dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Controls.Add(DataGridView_main);
            checkBox_selectOrInvert.AutoSize = false;
            checkBox_selectOrInvert.UseVisualStyleBackColor = true;
            // Only the name and flag text boxes are wired to the search here. The type combo box
            // handler is attached in CouponItemPlansManager_Load, once the grid is bound.
            checkBox_selectOrInvert.CheckedChanged += checkBox_selectOrInvert_CheckedChanged;
            button_del.Click += button_del_Click;
            button_del.Padding = new System.Windows.Forms.Padding(5);
            button_del.Anchor = AnchorStyles.Right;
            button_del.AutoSize = false;
            switch_combineCouponCodeDes.AutoSize = false;
            switch_combineCouponCodeDes.UseVisualStyleBackColor = true;
            switch_combineCouponCodeDes.CheckedChanged += switch_combineCouponCodeDes_CheckedChanged_1;
            switch_combineCouponCodeDes.Padding = new System.Windows.Forms.Padding(5);
            switch_combineCouponCodeDes.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            comboBox_coupontype_plan_search.FormattingEnabled = true;
            comboBox_coupontype_plan_search.AutoSize = false;
            textBox_flag_search.TextChanged += textBox_flag_search_TextChanged;
            textBox_name_search.TextChanged += textBox_name_search_TextChanged;
            panel_header.Padding = new System.Windows.Forms.Padding(5);
            panel_header.BorderStyle = BorderStyle.FixedSingle;
            panel_header.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(panel_container);
            this.Name = "Tiger.MiddleWare.UI.Action.DouyinOperation.CouponItemPlansManager";
            this.Size = new System.Drawing.Size(1310, 623);
            this.Load += CouponItemPlansManager_Load;
            ((System.ComponentModel.ISupportInitialize)(DataGridView_main)).EndInit();
            panel_header.ResumeLayout(false);
            panel_header.PerformLayout();
            this.ResumeLayout(false);
        }

        #region 基础属性
        /// <summary>
        /// 当前页面的优惠券ERP类型
        /// </summary>
        public CouponItemPlanType PlanType { get; set; }
        #endregion

        #region  事件逻辑
        /// <summary>
        /// 删除券项方案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_del_Click(object sender, EventArgs e)
        {
            // The confirmation is shown only when at least one row is selected; answering No
            // cancels the whole deletion.
            if (DataGridView_main.SelectedRows.Count > 0 && MessageBox.Show("确定要删除该券项方案吗?", "慎重操作", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            foreach (DataGridViewRow row in DataGridView_main.SelectedRows)
            {
                // The plan is looked up in the bound BindingSource by the row's index, so it is
                // taken from whatever list is currently shown, filtered or not.
                BindingSource bindingSource_plans = (BindingSource)DataGridView_main.DataSource;
                CouponItemsPlanInfo plan = (CouponItemsPlanInfo)bindingSource_plans[row.Index];
                // A plan without a code exists only in the bound list, so it is dropped locally.
                // Plans with a code are also deleted through CouponPlansUtility by that code.
                if (string.IsNullOrWhiteSpace(plan.code))
                {
                    bindingSource_plans.RemoveAt(row.Index);
                    bindingSource_allItemsPlans.Remove(plan);
                }
                else
                {
                    // The code-based delete runs before the local removal, so if it throws, the
                    // row stays in both binding sources.
                    CouponPlansUtility.DeleteItemPlan(plan.code);
                    bindingSource_plans.RemoveAt(row.Index);
                    bindingSource_allItemsPlans.Remove(plan);
                }
            }
            ((BindingSource)DataGridView_main.DataSource).ResetBindings(false);
        }

        /// <summary>
        /// 查询类型改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_coupontype_plan_search_TextChanged(object sender, EventArgs e)
        {
            // Runs the same search as the name and flag boxes, so changing any one filter
            // re-applies all three together.
            couponItemPlansSearch();
        }

        /// <summary>
        /// 查询名称改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_name_search_TextChanged(object sender, EventArgs e)
        {
            couponItemPlansSearch();
        }

        /// <summary>
        /// 查询标记改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_flag_search_TextChanged(object sender, EventArgs e)
        {
            couponItemPlansSearch();
        }

        /// <summary>
        /// 优惠券编码说明开关点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void switch_combineCouponCodeDes_CheckedChanged_1(object sender, EventArgs e)
        {
            // Only one of the two description switches can be on: turning this one on switches off
            // switch_xofn_des.
            if (switch_combineCouponCodeDes.Checked)
            {
                switch_xofn_des.Checked = false;
                // Only the current row is changed, and only when the grid has one; it gets
                // GlobalDefine.CouponCodeDesTestData when the switch is on, or an empty string
                // when it is off.
                if (DataGridView_main.CurrentRow != null)
                    DataGridView_main.CurrentRow.Cells[GlobalDefine.CouponCodeDesColumnName].Value = GlobalDefine.CouponCodeDesTestData;
            }
            else
            {
                if (DataGridView_main.CurrentRow != null)
                    DataGridView_main.CurrentRow.Cells[GlobalDefine.CouponCodeDesColumnName].Value = string.Empty;
            }
            switch_combineCouponCodeDesCheckedActionChange(false);
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CouponItemPlansManager_Load(object sender, EventArgs e)
        {
            // The combo box is filled before its TextChanged handler is attached. Setting its
            // DataSource can change its text, and the search casts the grid's DataSource to
            // BindingSource, which PlansBindSourceAsync sets only afterwards.
            ComboBoxSearchPlansBindsourceAysnc();
            PlansBindSourceAsync();
            comboBox_coupontype_plan_search.TextChanged += comboBox_coupontype_plan_search_TextChanged;
        }
        #endregion

        #region 通用方法

        /// <summary>
        /// 券项方案通用搜索方法
        /// </summary>
        private void couponItemPlansSearch()
        {
            // Layout is suspended while the data source is swapped, and the finally block resumes
            // it even if the search throws.
            DataGridView_main.SuspendLayout();
            try
            {
                BindingSource bindingSource_plans = (BindingSource)DataGridView_main.DataSource;
                // Filtering happens only when a text box is non-empty or the type is not
                // GlobalDefine.SearchComboBoxAllPoint; otherwise the full list is restored.
                if (textBox_flag_search.Text != string.Empty
                || textBox_name_search.Text != string.Empty
                || comboBox_coupontype_plan_search.Text != GlobalDefine.SearchComboBoxAllPoint)
                {
                    List<CouponItemsPlanInfo> searchPlans = new List<CouponItemsPlanInfo>();
                    foreach (CouponItemsPlanInfo plan in Plans)
                    {
                        bool flag = false;
                        if (!string.IsNullOrWhiteSpace(comboBox_coupontype_plan_search.Text))
                        {
                            // The combo text is parsed back into a CouponItemPlanType and compared
                            // with the plan's stored number. It is cast to int? for combine plans
                            // and to int for xofn plans.
                            flag = plan.obj is coupon_combine_items_plan
                                    ?
                            ((coupon_combine_items_plan)plan.obj).coupontype_plan == (int?)Enum.Parse(typeof(CouponItemPlanType), comboBox_coupontype_plan_search.Text)
                                    :
                            ((coupon_xofn_items_plan)plan.obj).coupontype_plan == (int)Enum.Parse(typeof(CouponItemPlanType), comboBox_coupontype_plan_search.Text);
                        }

                        // An empty search box matches every plan, because Contains("") is true.
                        // For example, with the name box set to "A", an empty flag box and the
                        // all-types entry chosen, every plan whose name contains "A" is kept.
                        if (plan.name.Contains(textBox_name_search.Text)
                        && plan.flag.Contains(textBox_flag_search.Text)
                        && ((comboBox_coupontype_plan_search.Text == GlobalDefine.SearchComboBoxAllPoint) ? true : flag)
                            )
                        {
                            searchPlans.Add(plan);
                        }
                    }
                    if (searchPlans.Count == 0)
                    {
                        // When nothing matches, the grid is given a null source rather than an
                        // empty list.
                        bindingSource_plans.DataSource = null;
                    }
                    else
                    {
                        bindingSource_plans.DataSource = searchPlans;
                    }

                    bindingSource_plans.ResetBindings(false);
                }
                else
                {
                    bindingSource_plans.DataSource = bindingSource_allItemsPlans.DataSource;
                    bindingSource_plans.ResetBindings(false);
                }
            }
            finally
            {
                DataGridView_main.ResumeLayout();
            }
        }

        /// <summary>
        /// 优惠券类型查询加载
        /// </summary>
        private void ComboBoxSearchPlansBindsourceAysnc()
        {
            // The combo lists every CouponItemPlanType value, and its text is the enum name that
            // the search later parses.
            comboBox_coupontype_plan_search.DataSource = Enum.GetValues(typeof(CouponItemPlanType)).Cast<CouponItemPlanType>().ToList();
        }

        /// <summary>
        /// 权益计划和组合券计划绑定
        /// </summary>
        private void PlansBindSourceAsync()
        {
            List<CouponItemsPlanInfo> itemsPlanInfos = new List<CouponItemsPlanInfo>();
            // Xofn plans are added first and combine plans after them, each kept only when its
            // coupontype_plan equals PlanType, so the grid's default order follows that.
            foreach (coupon_xofn_items_plan plan in CouponXofnItemsPlanResponse.coupon_xofn_items_plan_list)
            {
                if (PlanType == (CouponItemPlanType)plan.coupontype_plan)
                {
                    itemsPlanInfos.Add(new CouponItemsPlanInfo(plan));
                }
            }
            foreach (coupon_combine_items_plan plan in CouponCombineItemsPlanResponse.coupon_combine_items_plan_list)
            {
                if (PlanType == (CouponItemPlanType)plan.coupontype_plan)
                {
                    itemsPlanInfos.Add(new CouponItemsPlanInfo(plan));
                }
            }
            bindingSource_allItemsPlans.DataSource = itemsPlanInfos;
            //初始化界面时，为null
            if (bindingSource_plans == null)
            {
                bindingSource_plans = new BindingSource();
            }

            // Both binding sources share the same list object at this point. Later, searches swap
            // only bindingSource_plans.
            bindingSource_plans.DataSource = bindingSource_allItemsPlans.DataSource;
            DataGridView_main.DataSource = bindingSource_plans;
        }

        private void fileDialog_openJsonTemp_FileOk(object sender, CancelEventArgs e)
        {

        }
        #endregion

        private void panel_plandetail_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void switch_xofn_des_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void button_plandetail_search_Click(object sender, EventArgs e)
        {

        }
    }
}
