/*
 * A WinForms user control that lists coupon-package item plans for the current store and holds an
 * editing area bound to one plan. On Load it binds the editor controls to bsPlan and reads the
 * serial number, store id and `_SerialNo` option from global config. It then calls
 * RefreshAllItems, which fetches the plans through planUtility and fills bsAllItems, the source of
 * the plan grid. A headquarters serial number in that response turns enableEdit off. The two item
 * grids show item names in place of codes through their CellFormatting handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.TOBP;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{

    /// <summary>
    /// 券包商品方案管理：查看、编辑与共享商品方案
    /// </summary>
    public partial class CouponItemPlansManager : UserControl
    {
        #region 构造方法：系统生成的代码

        /// <summary>
        /// The binding sources and name cache are created here so that Load and BindPlanControls
        /// can bind to them straight away.
        /// </summary>
        public CouponItemPlansManager()
        {
            bsAllItems = new BindingSource();
            bsPlan = new BindingSource();
            bsCombineItems = new BindingSource();
            bsXOfNItems = new BindingSource();
            itemNameMaps = new Dictionary<string, string>();
            InitializeComponent();
        }

        #endregion

        #region 自定义成员

        /// <summary>
        /// Read once in Load from the app config; together with shopId it is the key passed to
        /// GetAllItemPlans.
        /// </summary>
        private string serialNo;
        private string shopId;

        /// <summary>
        /// 数据源 - 所有的商品方案
        /// </summary>
        private BindingSource bsAllItems;
        /// <summary>
        /// 数据源 - 当前编辑 加载的方案数据
        /// </summary>
        private BindingSource bsPlan;
        /// <summary>
        /// 数据源 - 当前编辑 的组合商品的列表
        /// </summary>
        private BindingSource bsCombineItems;
        /// <summary>
        /// 数据源 - 当前编辑 的N元组的列表
        /// </summary>
        private BindingSource bsXOfNItems;

        /// <summary>
        /// 可以设置总店SerialNo
        /// </summary>
        private bool enableSetHqSerial;
        
        /// <summary>
        /// 当前编辑模式
        /// </summary>
        private EditorMode editorMode;

        /// <summary>
        /// 缓存所有的商品对应的名称
        /// </summary>
        private Dictionary<string, string> itemNameMaps;

        /// <summary>
        /// 是否可以编辑
        /// </summary>
        private bool enableEdit;

        /// <summary>
        /// Its GetAllItemPlans result is read through Succed, Message and Data; only that call is
        /// made in this code.
        /// </summary>
        private CouponPlansUtility planUtility;

        private static coupon_items_plan Empty;

        #endregion

        #region 设计器成员

        /// <summary>
        /// Designer-created controls; each edit field below is bound to a property of bsPlan in
        /// BindPlanControls.
        /// </summary>
        private IContainer components;
        private DataGridView dgvAllPlans;
        private TextBox txtHqSerialNo;
        private Panel panelTop;
        private Button btnSharePlans;
        private CheckBox cbxUseHqPlans;
        private Panel panel2;
        private Panel panel3;
        private Button btnCreatePlan;
        private Button btnSavePlan;
        private Label lblResultMessage;
        private Panel panelSetHeadquaterSerialNo;
        private Label label1;
        private Label label4;
        private Label label2;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Panel panel1;
        private Panel panelPlan;
        private Panel panelXOfNItems;
        private Panel panelCombinedItems;
        private Panel panel5;
        private Panel panel4;
        private CheckBox chxStatus;
        private ComboBox cbxPlanType;
        private TextBox txtCreateTime;
        private TextBox txtUpdateTime;
        private TextBox txtName;
        private TextBox txtCode;
        private Label label9;
        private Label label10;
        private Button btnDeleteXOfNItem;
        private Button btnDeleteCombineItem;
        private Button btnCancelEdit;
        private DataGridView dgvCombineItems;
        private DataGridView dgvXOfNItems;
        private Button btnEditPlan;
        private Label label12;
        private TextBox txtXQty;
        private Label label11;
        private Button btnDeletePlan;
        private Label label3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn colItemName2;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn colItemName1;
        private DataGridViewTextBoxColumn Column6;
        private Label lblShareMessage;
        private Button btnImportXOfNItemNo;
        private Button btnImportCombineItemNo;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewCheckBoxColumn Column3;

        #endregion


        #region 初始化

        /// <summary>
        /// 加载界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DouyinItemPlansManager_Load(object sender, EventArgs e)
        {
            // Bindings are set up first, so the editor already has an empty plan object behind it
            // before any data arrives.
            BindPlanControls();

            // Only the columns made in the designer are shown; the plan objects' other properties
            // get no columns.
            dgvAllPlans.AutoGenerateColumns = false;
            lblResultMessage.Text = lblShareMessage.Text = "";
            cbxPlanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

            // These handlers are attached before RefreshAllItems so that the first fill of the
            // grids and sources already goes through them.
            dgvCombineItems.CellFormatting += DgvCombineItems_CellFormatting;
            dgvXOfNItems.CellFormatting += DgvXOfNItems_CellFormatting;
            bsAllItems.CurrentItemChanged += BsAllItems_CurrentItemChanged;

            serialNo = GlobalHelper._Global._MiddleWareArgs.getAppConfigArgs().getSerialNoAsync();
            var serialNoCfg = GlobalHelper._Global.GetSysOptionValue("_SerialNo", "");
            // Setting the headquarters serial number is allowed only when the configured
            // `_SerialNo` equals this literal exactly.
            enableSetHqSerial = serialNoCfg == "000000000000";
            shopId = GlobalHelper._Global.GetSysOptionValue("_ShopID", "");

            //如果不能设置总店编号，隐藏设置区域
            this.panelSetHeadquaterSerialNo.Visible = enableSetHqSerial;
            // The top panel grows or shrinks by 30 pixels from its designer height, so a hidden
            // settings row leaves no gap; for example, a hidden row takes 30 off the height.
            this.panelTop.Height += enableSetHqSerial ? 30 : -30;

            btnCancelEdit.Enabled = false;
            if (enableSetHqSerial)
            {
                // When the headquarters serial can be set, every plan-editing button starts
                // disabled.
                btnSavePlan.Enabled = btnCreatePlan.Enabled = btnDeletePlan.Enabled = btnCancelEdit.Enabled
                    = btnEditPlan.Enabled = btnDeleteCombineItem.Enabled = btnDeleteXOfNItem.Enabled = false;
            }

            RefreshAllItems();
        }

        /// <summary>
        /// 绑定编辑区控件
        /// </summary>
        private void BindPlanControls()
        {
            // Each enum entry becomes an anonymous object whose "type" is the value and whose
            // "desc" is its description, matching the ValueMember and DisplayMember set below.
            var statusCols = DescriptionEnumConverter.GetDic(typeof(CouponItemPlanType)).Select(pair => new { type = (CouponItemPlanType)pair.Key, desc = pair.Value.Description }).ToArray();
            cbxPlanType.DisplayMember = "desc";
            cbxPlanType.ValueMember = "type";
            cbxPlanType.DataSource = statusCols;
            cbxPlanType.Refresh();
            // The combo box binds SelectedValue to the plan's "type"; chxStatus binds to "status".
            cbxPlanType.DataBindings.Add("SelectedValue", bsPlan, "type", false, DataSourceUpdateMode.OnPropertyChanged, "");
            // The handler is subscribed after DataSource is set, so the selection made while the
            // list is filled does not reach OnPlanTypeChanged.
            cbxPlanType.SelectedIndexChanged += OnPlanTypeChanged;

            txtCode.DataBindings.Add("Text", bsPlan, "code", false, DataSourceUpdateMode.OnPropertyChanged, "");
            txtCreateTime.DataBindings.Add("Text", bsPlan, "create_time", false, DataSourceUpdateMode.OnPropertyChanged, "");
            txtUpdateTime.DataBindings.Add("Text", bsPlan, "oper_time", false, DataSourceUpdateMode.OnPropertyChanged, "");
            chxStatus.DataBindings.Add("Checked", bsPlan, "status", false, DataSourceUpdateMode.OnPropertyChanged, "");
            txtName.DataBindings.Add("Text", bsPlan, "name", false, DataSourceUpdateMode.OnPropertyChanged, "");
            // A null x_qty is shown as "0" rather than an empty box.
            txtXQty.DataBindings.Add("Text", bsPlan, "x_qty", false, DataSourceUpdateMode.OnPropertyChanged, "0");

            // A blank plan is given to bsPlan so that every binding above has an object to read
            // from before a real plan is loaded.
            bsPlan.DataSource = new coupon_items_plan();
        }

        #endregion

        #region 数据格式化

        private void DgvXOfNItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only non-empty string values are looked up; null or empty cells keep their original
            // value.
            if (e.Value is string code && !string.IsNullOrEmpty(code))
            {
                var name = GetItemName(code);
                var col = dgvXOfNItems.Columns[e.ColumnIndex];
                // Only the column bound to "code" is rewritten. For example, a code with no cached
                // name shows as an empty red cell, and a known code shows its name in SHOW_COLOR.
                if (col.DataPropertyName == "code")
                {
                    e.Value = name ?? "";
                    e.CellStyle.ForeColor = name != null ? DouyinCouponConstants.SHOW_COLOR : Color.Red;
                }
            }
        }

        private void DgvCombineItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is string code && !string.IsNullOrEmpty(code))
            {
                var name = GetItemName(code);
                var col = dgvCombineItems.Columns[e.ColumnIndex];
                // Same rule as the N-of grid: the code is replaced by its name, and the text turns
                // red when GetItemName returns null.
                if (col.DataPropertyName == "code")
                {
                    e.Value = name ?? "";
                    e.CellStyle.ForeColor = name != null ? DouyinCouponConstants.SHOW_COLOR : Color.Red;
                }
            }
        }
        #endregion

        #region 界面 显示/更新


        private void WriteMessage(Label label, bool succed, string method, string msg)
        {
            // On failure the message is shown in red exactly as given, even if it is empty.
            if (!succed)
            {
                label.ForeColor = Color.Red;
                label.Text = msg;
                return;
            }
            // For example, a successful call to RefreshAllItems with an empty message shows
            // "RefreshAllItems 执行成功".
            if (string.IsNullOrEmpty(msg))
            {
                msg = method + " 执行成功";
            }
            label.ForeColor = Color.Green;
            label.Text = msg;
        }
        #endregion

        #region 刷新数据

        private void RefreshAllItems()
        {
            // The store's serial number and shop id decide which plans come back.
            var result = planUtility.GetAllItemPlans(serialNo, shopId);
            WriteMessage(lblResultMessage, result.Succed, nameof(RefreshAllItems), result.Message);

            // If the fetch fails, a dialog with the message is shown and the hosting form is
            // closed, so the control is never left with no plans loaded.
            if (!result.Succed)
            {
                MessageBox.Show(string.Format("获取券包方案失败：{0}{1}", Environment.NewLine, result.Message));
                this.ParentForm.Close();
                return;
            }

            var resp = result.Data;
            // With no headquarters serial number the store keeps its own plans and may edit them.
            // If a serial is present, the checkbox is ticked and enableEdit is cleared.
            if (string.IsNullOrEmpty(resp.headquarter_serial_no))
            {
                txtHqSerialNo.Text = "";
                cbxUseHqPlans.Checked = false;
                enableEdit = true;
            }
            else
            {
                txtHqSerialNo.Text = resp.headquarter_serial_no;
                cbxUseHqPlans.Checked = true;
                enableEdit = false;
            }

            // The data source is assigned before the grid is bound to bsAllItems, so the grid
            // shows the new list in one step.
            bsAllItems.DataSource = resp.plans;
            dgvAllPlans.DataSource = bsAllItems;
            dgvAllPlans.Refresh();

            // With an empty plan list there is no current row to edit, so the editor returns to
            // view mode with no plan.
            if (bsAllItems.Count == 0)
            {
                //没有方案时回到查看状态
                SetEditMode(null, EditorMode.View);
            }
        }
        #endregion
    }
}
