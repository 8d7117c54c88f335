using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.TOBP;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    public partial class CouponItemPlansManager : UserControl
    {
        /// <summary>
        /// The plan manager of one coupon platform (Douyin, Kuaishou, Alipay coupons): its plans
        /// are read and written through that platform's CouponPlansUtility.
        /// </summary>
        public CouponItemPlansManager(TOBPCouponType couponType) : this()
        {
            planUtility = new CouponPlansUtility(couponType);
        }

        // Layout of the fields the class declares:
        // the top bar (headquarters serial, share, plan buttons, result), the plan list at the
        // left and the plan editor with its two item grids.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new Panel();
            this.panelSetHeadquaterSerialNo = new Panel();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.panel5 = new Panel();
            this.panelPlan = new Panel();
            this.panelXOfNItems = new Panel();
            this.panelCombinedItems = new Panel();
            this.dgvAllPlans = new DataGridView();
            this.dgvCombineItems = new DataGridView();
            this.dgvXOfNItems = new DataGridView();
            this.txtHqSerialNo = new TextBox();
            this.txtCreateTime = new TextBox();
            this.txtUpdateTime = new TextBox();
            this.txtName = new TextBox();
            this.txtCode = new TextBox();
            this.txtXQty = new TextBox();
            this.btnSharePlans = new Button();
            this.btnCreatePlan = new Button();
            this.btnSavePlan = new Button();
            this.btnDeleteXOfNItem = new Button();
            this.btnDeleteCombineItem = new Button();
            this.btnCancelEdit = new Button();
            this.btnEditPlan = new Button();
            this.btnDeletePlan = new Button();
            this.btnImportXOfNItemNo = new Button();
            this.btnImportCombineItemNo = new Button();
            this.cbxUseHqPlans = new CheckBox();
            this.chxStatus = new CheckBox();
            this.cbxPlanType = new ComboBox();
            this.lblResultMessage = new Label();
            this.lblShareMessage = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.colItemName2 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.colItemName1 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewCheckBoxColumn();
            this.SuspendLayout();
            // panelTop: headquarters serial (shown only where it may be set), plan buttons, result
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Height = 90;
            this.panelSetHeadquaterSerialNo.Dock = DockStyle.Bottom;
            this.panelSetHeadquaterSerialNo.Height = 30;
            this.label1.Text = "总店编号";
            this.label1.Location = new Point(3, 8);
            this.label1.AutoSize = true;
            this.txtHqSerialNo.Location = new Point(70, 4);
            this.txtHqSerialNo.Width = 160;
            this.txtHqSerialNo.ReadOnly = true;
            this.cbxUseHqPlans.Text = "使用总店方案";
            this.cbxUseHqPlans.Location = new Point(240, 5);
            this.cbxUseHqPlans.AutoSize = true;
            this.cbxUseHqPlans.CheckedChanged += new System.EventHandler(this.cbxUseHqPlans_CheckedChanged);
            this.btnSharePlans.Text = "共享方案";
            this.btnSharePlans.Location = new Point(350, 3);
            this.btnSharePlans.Click += new System.EventHandler(this.btnSharePlans_Click);
            this.lblShareMessage.Location = new Point(440, 8);
            this.lblShareMessage.AutoSize = true;
            this.panelSetHeadquaterSerialNo.Controls.AddRange(new Control[] { this.label1, this.txtHqSerialNo, this.cbxUseHqPlans, this.btnSharePlans, this.lblShareMessage });
            this.btnCreatePlan.Text = "新建方案";
            this.btnCreatePlan.Location = new Point(3, 5);
            this.btnCreatePlan.Click += new System.EventHandler(this.btnCreatePlan_Click);
            this.btnEditPlan.Text = "编辑方案";
            this.btnEditPlan.Location = new Point(88, 5);
            this.btnEditPlan.Click += new System.EventHandler(this.btnEditPlan_Click);
            this.btnSavePlan.Text = "保存方案";
            this.btnSavePlan.Location = new Point(173, 5);
            this.btnSavePlan.Click += new System.EventHandler(this.btnSavePlan_Click);
            this.btnCancelEdit.Text = "取消编辑";
            this.btnCancelEdit.Location = new Point(258, 5);
            this.btnCancelEdit.Click += new System.EventHandler(this.btnCancelEdit_Click);
            this.btnDeletePlan.Text = "删除方案";
            this.btnDeletePlan.Location = new Point(343, 5);
            this.btnDeletePlan.Click += new System.EventHandler(this.btnDeletePlan_Click);
            this.lblResultMessage.Location = new Point(428, 10);
            this.lblResultMessage.AutoSize = true;
            this.panelTop.Controls.AddRange(new Control[] { this.panelSetHeadquaterSerialNo, this.btnCreatePlan, this.btnEditPlan, this.btnSavePlan, this.btnCancelEdit, this.btnDeletePlan, this.lblResultMessage });
            // panel1: the plan list
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Width = 420;
            this.label3.Text = "券包方案";
            this.label3.Dock = DockStyle.Top;
            this.Column1.DataPropertyName = "code";
            this.Column1.HeaderText = "方案编码";
            this.Column1.Width = 120;
            this.Column2.DataPropertyName = "name";
            this.Column2.HeaderText = "方案名称";
            this.Column2.Width = 180;
            this.Column3.DataPropertyName = "status";
            this.Column3.HeaderText = "启用";
            this.Column3.Width = 60;
            this.dgvAllPlans.Dock = DockStyle.Fill;
            this.dgvAllPlans.AllowUserToAddRows = false;
            this.dgvAllPlans.ReadOnly = true;
            this.dgvAllPlans.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvAllPlans.MultiSelect = false;
            this.dgvAllPlans.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3 });
            this.panel1.Controls.AddRange(new Control[] { this.dgvAllPlans, this.label3 });
            // panelPlan: the plan being viewed or edited
            this.panelPlan.Dock = DockStyle.Fill;
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Height = 120;
            this.label2.Text = "方案编码";
            this.label2.Location = new Point(3, 12);
            this.label2.AutoSize = true;
            this.txtCode.Location = new Point(73, 8);
            this.txtCode.Width = 200;
            this.label4.Text = "方案名称";
            this.label4.Location = new Point(3, 42);
            this.label4.AutoSize = true;
            this.txtName.Location = new Point(73, 38);
            this.txtName.Width = 200;
            this.label5.Text = "方案类型";
            this.label5.Location = new Point(3, 72);
            this.label5.AutoSize = true;
            this.cbxPlanType.Location = new Point(73, 68);
            this.cbxPlanType.Width = 200;
            this.label7.Text = "创建时间";
            this.label7.Location = new Point(300, 12);
            this.label7.AutoSize = true;
            this.txtCreateTime.Location = new Point(370, 8);
            this.txtCreateTime.Width = 200;
            this.label8.Text = "更新时间";
            this.label8.Location = new Point(300, 42);
            this.label8.AutoSize = true;
            this.txtUpdateTime.Location = new Point(370, 38);
            this.txtUpdateTime.Width = 200;
            this.label11.Text = "X数量";
            this.label11.Location = new Point(300, 72);
            this.label11.AutoSize = true;
            this.txtXQty.Location = new Point(370, 68);
            this.txtXQty.Width = 200;
            this.txtCreateTime.ReadOnly = true;
            this.txtUpdateTime.ReadOnly = true;
            this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
            this.chxStatus.Text = "启用";
            this.chxStatus.Location = new Point(73, 96);
            this.chxStatus.AutoSize = true;
            this.label6.Text = "状态";
            this.label6.Location = new Point(3, 98);
            this.label6.AutoSize = true;
            this.label12.Text = "(N选X)";
            this.label12.Location = new Point(575, 72);
            this.label12.AutoSize = true;
            this.panel2.Controls.AddRange(new Control[] { this.label2, this.txtCode, this.label4, this.txtName, this.label5, this.cbxPlanType, this.label6, this.chxStatus, this.label7, this.txtCreateTime, this.label8, this.txtUpdateTime, this.label11, this.txtXQty, this.label12 });
            this.panel3.Dock = DockStyle.Fill;
            this.panelCombinedItems.Dock = DockStyle.Left;
            this.panelCombinedItems.Width = 320;
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Height = 32;
            this.label9.Text = "组合商品";
            this.label9.Location = new Point(3, 9);
            this.label9.AutoSize = true;
            this.btnDeleteCombineItem.Text = "删除商品";
            this.btnDeleteCombineItem.Location = new Point(80, 4);
            this.btnDeleteCombineItem.Click += new System.EventHandler(this.btnDeleteCombineItem_Click);
            this.btnImportCombineItemNo.Text = "导入货号";
            this.btnImportCombineItemNo.Location = new Point(165, 4);
            this.panel4.Controls.AddRange(new Control[] { this.label9, this.btnDeleteCombineItem, this.btnImportCombineItemNo });
            this.colItemName1.DataPropertyName = "code";
            this.colItemName1.HeaderText = "商品";
            this.colItemName1.Width = 180;
            this.Column4.DataPropertyName = "num";
            this.Column4.HeaderText = "数量";
            this.dgvCombineItems.Dock = DockStyle.Fill;
            this.dgvCombineItems.AutoGenerateColumns = false;
            this.dgvCombineItems.Columns.AddRange(new DataGridViewColumn[] { this.colItemName1, this.Column4 });
            this.panelCombinedItems.Controls.AddRange(new Control[] { this.dgvCombineItems, this.panel4 });
            this.panelXOfNItems.Dock = DockStyle.Fill;
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Height = 32;
            this.label10.Text = "N选X商品";
            this.label10.Location = new Point(3, 9);
            this.label10.AutoSize = true;
            this.btnDeleteXOfNItem.Text = "删除商品";
            this.btnDeleteXOfNItem.Location = new Point(80, 4);
            this.btnDeleteXOfNItem.Click += new System.EventHandler(this.btnDeleteXOfNItem_Click);
            this.btnImportXOfNItemNo.Text = "导入货号";
            this.btnImportXOfNItemNo.Location = new Point(165, 4);
            this.panel5.Controls.AddRange(new Control[] { this.label10, this.btnDeleteXOfNItem, this.btnImportXOfNItemNo });
            this.dataGridViewTextBoxColumn1.DataPropertyName = "id";
            this.dataGridViewTextBoxColumn1.HeaderText = "编号";
            this.colItemName2.DataPropertyName = "code";
            this.colItemName2.HeaderText = "商品";
            this.colItemName2.Width = 180;
            this.Column6.DataPropertyName = "num";
            this.Column6.HeaderText = "数量";
            this.dgvXOfNItems.Dock = DockStyle.Fill;
            this.dgvXOfNItems.AutoGenerateColumns = false;
            this.dgvXOfNItems.Columns.AddRange(new DataGridViewColumn[] { this.dataGridViewTextBoxColumn1, this.colItemName2, this.Column6 });
            this.panelXOfNItems.Controls.AddRange(new Control[] { this.dgvXOfNItems, this.panel5 });
            this.panel3.Controls.AddRange(new Control[] { this.panelXOfNItems, this.panelCombinedItems });
            this.panelPlan.Controls.AddRange(new Control[] { this.panel3, this.panel2 });
            // CouponItemPlansManager
            this.Controls.Add(this.panelPlan);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelTop);
            this.Name = "CouponItemPlansManager";
            this.Size = new Size(1200, 620);
            this.Load += new System.EventHandler(this.DouyinItemPlansManager_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A failed item-name lookup is shown in the result line of the top bar.
        /// </summary>
        private void HandleException(Exception ex)
        {
            WriteMessage(lblResultMessage, false, nameof(QueryItemName), ex.Message);
        }
    }
}
