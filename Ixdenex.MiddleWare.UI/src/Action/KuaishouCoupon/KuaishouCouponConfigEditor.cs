/*
 * Lists every branch from gdmbranchgroup beside its active row in channel.kuaishou_identity, lets
 * the user edit the Kuaishou account, POI id and role checkboxes in a grid, and writes the changes
 * back. On load it picks a branch filter by product type, stores a cloned snapshot of each row
 * keyed by branch_no, and binds the sorted live objects to the grid. On save each row is
 * validated, then compared with its snapshot to choose an insert, update or soft delete. All
 * statements go into one parameterized SQL batch run on a single connection. The poi_Bind_Type
 * system option sets the save button's label on load and is set to "1" after a successful save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dapper;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.KuaishouCoupon
{
    public class KuaishouCouponConfigEditor : UserControl
    {
        /// <summary>
        /// True when poi_Bind_Type equals "1"; when false, a successful save writes "1" to the
        /// option.
        /// </summary>
        bool isOpend = false;
        /// <summary>
        /// Snapshot of the rows as loaded, held as clones so grid edits to the bound objects leave
        /// it unchanged; save compares against it. ToDictionary throws if a branch_no occurs twice.
        /// </summary>
        Dictionary<string, BranchInfo> sourceBranches;

        private IContainer components;
        private DataGridView dataGridView1;
        private BindingSource bindingSource1;
        private Button btnCancel;
        private Button btnSave;
        private Label label1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewCheckBoxColumn 抖音券;
        private DataGridViewCheckBoxColumn Column5;

        public KuaishouCouponConfigEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns early in the designer so that no global settings or database are touched there.
        /// </summary>
        private void DouyinCouponConfigEditor_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;

            // Off so that only the designer columns, bound through DataPropertyName, appear.
            dataGridView1.AutoGenerateColumns = false;
            LoadBranches();

            // Falls back to "0" when the option is absent, which gives the 查看 label.
            isOpend = GlobalHelper._Global.GetSysOptionValue("poi_Bind_Type", "0") == "1";
            btnSave.Text = isOpend ? "保存" : "查看";
        }

        void LoadBranches()
        {
            // Chain shows only status '1', Basic also shows rows with a null status, and any other
            // product type shows all branches.
            var pt = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
            string branchFilter;
            if (pt == Tiger.Utility.Product.ProductType.Chain)
                branchFilter = "t.status='1'";
            else if (pt == Tiger.Utility.Product.ProductType.Basic)
                branchFilter = "t.status is null or t.status='1'";
            else
                branchFilter = "1=1";

            // The left join keeps every branch, and needCreate is 1 when no undeleted identity row
            // matches. A soft-deleted branch therefore counts as new and gets a fresh insert. The
            // filter spliced in comes only from the fixed literals above.
            var sqlFormat = @"
select t.branch_no,t.branch_name,t1.ks_uid,t1.poi_id,t1.coupon_role,t1.eshop_role,
	cast(case when t1.branch_no is null then 1 else 0 end as bit) needCreate
from gdmbranchgroup t
left join
(
	select * from channel.kuaishou_identity
	where (delmark is null or delmark=0)
)t1 on t.branch_no=t1.branch_no
where ({0:s})
order by t.branch_no;
";

            var dynSql = string.Format(sqlFormat, branchFilter);
            using (var connection = GlobalHelper._Global.GetDBHelper().GetConnection())
            {
                var branches = connection.Query<BranchInfo>(dynSql, null);
                // The grid edits the queried objects in place, so the snapshot must hold separate
                // copies.
                sourceBranches = branches.ToDictionary(itm => itm.branch_no, itm => itm.Clone());
                // Descending on bools puts ticked rows first: coupon role, then eshop role.
                bindingSource1.DataSource = branches.OrderByDescending(itm => itm.coupon_role).ThenByDescending(itm => itm.eshop_role).ToArray();
            }
            dataGridView1.DataSource = bindingSource1;
            dataGridView1.Refresh();
            // EditOnEnter lets one click toggle a checkbox or start typing.
            dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        string AddParameter(DynamicParameters p, ref int pIndex, object val, DbType? dbType = null, int? size = null)
        {
            var pName = $"f{pIndex++}";
            p.Add(pName, val, dbType, ParameterDirection.Input, size);
            return "@" + pName;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited to its bound object; otherwise the last change
            // would be missed.
            dataGridView1.EndEdit();

            // Relies on DataSource still being the array set in LoadBranches.
            var branches = bindingSource1.DataSource as BranchInfo[];
            var sql = new StringBuilder();
            var p = new DynamicParameters();
            int pIdx = 1;
            for (int i = 0; i < branches.Length; i++)
            {
                var branch = branches[i];
                // The first invalid row is selected and reported, and nothing is written because
                // SQL runs only after the loop.
                if (!branch.IsValid(out var errMsg))
                {
                    var rowIndex = bindingSource1.IndexOf(branch);
                    foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                    {
                        row.Selected = false;
                    }
                    dataGridView1.Rows[rowIndex].Selected = true;
                    MessageBox.Show(errMsg, "编辑器");
                    return;
                }

                // The snapshot decides the action. For example, a branch loaded without an
                // identity row, now ticked for coupons and given both ids, yields Add.
                var action = sourceBranches[branch.branch_no].CheckModifyType(branch);
                switch (action)
                {
                    case ModifyType.Add:
                        sql.Append("Insert into channel.kuaishou_identity(branch_no,ks_uid,poi_id,coupon_role,eshop_role)");
                        // Size 20 for branch_no and 36 for each id.
                        sql.Append(string.Format("values({0:s},{1:s},{2:s},{3:s},{4:s});",
                                AddParameter(p, ref pIdx, branch.branch_no, DbType.AnsiString, 20)
                                , AddParameter(p, ref pIdx, branch.ks_uid, DbType.AnsiString, 36)
                                , AddParameter(p, ref pIdx, branch.poi_id, DbType.AnsiString, 36)
                                , AddParameter(p, ref pIdx, branch.coupon_role, DbType.Boolean)
                                , AddParameter(p, ref pIdx, branch.eshop_role, DbType.Boolean)));
                        sql.AppendLine();
                        break;
                    case ModifyType.Update:
                        sql.Append(string.Format("update channel.kuaishou_identity set ks_uid={0:s},poi_id={1:s},coupon_role={2:s},eshop_role={3:s} where branch_no = {4:s};",
                                     AddParameter(p, ref pIdx, branch.ks_uid, DbType.AnsiString, 36)
                                     , AddParameter(p, ref pIdx, branch.poi_id, DbType.AnsiString, 36)
                                     , AddParameter(p, ref pIdx, branch.coupon_role, DbType.Boolean)
                                     , AddParameter(p, ref pIdx, branch.eshop_role, DbType.Boolean)
                                     , AddParameter(p, ref pIdx, branch.branch_no, DbType.AnsiString)));
                        break;
                    case ModifyType.Delete:
                        // This is a soft delete: delmark=1 drops the row from the next load's
                        // join.
                        sql.Append($@"Update channel.kuaishou_identity set delmark=1 where branch_no={AddParameter(p, ref pIdx, branch.branch_no, DbType.AnsiString)};");
                        break;
                }
            }

            // With no changes nothing executes, but the option is still set and the dialog still
            // closes.
            if (sql.Length > 0)
            {
                try
                {
                    using (var connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        connection.Execute(sql.ToString(), p);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the dialog stays open and the grid keeps the user's edits.
                    MessageBox.Show(ex.Message, "编辑器");
                    return;
                }
            }
            if (!isOpend)
            {
                GlobalHelper._Global.SetSysOptionValue("poi_Bind_Type", "1");
            }

            // Setting DialogResult on a modal form closes it and reports OK to the caller.
            this.FindForm().DialogResult = DialogResult.OK;//指定返回值
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult.
            this.FindForm().Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KuaishouCouponConfigEditor));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.抖音券 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.抖音券,
            this.Column5});
            this.dataGridView1.Location = new System.Drawing.Point(36, 23);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(610, 210);
            this.dataGridView1.TabIndex = 1;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "branch_no";
            this.Column1.HeaderText = "门店编号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "branch_name";
            this.Column2.HeaderText = "门店名称";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "ks_uid";
            this.Column3.HeaderText = "快手号";
            this.Column3.Name = "Column3";
            this.Column3.Width = 140;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "poi_id";
            this.Column4.HeaderText = "门店ID";
            this.Column4.Name = "Column4";
            this.Column4.Width = 140;
            // 
            // 抖音券
            // 
            this.抖音券.DataPropertyName = "coupon_role";
            this.抖音券.HeaderText = "快手券";
            this.抖音券.Name = "抖音券";
            this.抖音券.Width = 80;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "eshop_role";
            this.Column5.HeaderText = "快手门店";
            this.Column5.Name = "Column5";
            this.Column5.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(571, 422);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(463, 422);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Maroon;
            this.label1.Location = new System.Drawing.Point(36, 252);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(610, 170);
            this.label1.TabIndex = 6;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // KuaishouCouponConfigEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.dataGridView1);
            this.Name = "KuaishouCouponConfigEditor";
            this.Size = new System.Drawing.Size(670, 485);
            this.Load += new System.EventHandler(this.DouyinCouponConfigEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        #region 自定义类
        /// <summary>
        /// One grid row; property names match the query's column aliases so Dapper maps them and
        /// the columns bind to them.
        /// </summary>
        class BranchInfo
        {
            public string branch_no { get; set; }
            public string branch_name { get; set; }
            public string ks_uid { get; set; }
            public string poi_id { get; set; }
            public bool coupon_role { get; set; }
            public bool eshop_role { get; set; }
            public bool needCreate { get; set; }

            /// <summary>
            /// Copies all seven properties into a new instance.
            /// </summary>
            public BranchInfo Clone()
            {
                var newObj = new BranchInfo();
                newObj.branch_no = this.branch_no;
                newObj.branch_name = this.branch_name;
                newObj.ks_uid = this.ks_uid;
                newObj.poi_id = this.poi_id;
                newObj.coupon_role = this.coupon_role;
                newObj.eshop_role = this.eshop_role;
                newObj.needCreate = this.needCreate;
                return newObj;
            }

            /// <summary>
            /// Called on the snapshot with the edited row. With no existing record it returns Add
            /// if anything was entered, else None. With a record it returns Delete when everything
            /// is cleared, Update when any editable field differs, else None. Plain != on strings
            /// treats null and "" as different, which gives Update.
            /// </summary>
            public ModifyType CheckModifyType(BranchInfo newVer)
            {
                if (needCreate)
                {
                    if (newVer.coupon_role || newVer.eshop_role
                        || !string.IsNullOrEmpty(newVer.poi_id)
                        || !string.IsNullOrEmpty(newVer.ks_uid))
                        return ModifyType.Add;

                    return ModifyType.None;
                }

                if (!newVer.coupon_role && !newVer.eshop_role
                    && string.IsNullOrEmpty(newVer.poi_id)
                    && string.IsNullOrEmpty(newVer.ks_uid))
                    return ModifyType.Delete;

                if (this.coupon_role != newVer.coupon_role
                    || this.eshop_role != newVer.eshop_role
                    || this.poi_id != newVer.poi_id
                    || this.ks_uid != newVer.ks_uid)
                    return ModifyType.Update;

                return ModifyType.None;
            }

            /// <summary>
            /// Both ids are required only when a role is ticked; ids entered with no role still
            /// pass.
            /// </summary>
            public bool IsValid(out string errMsg)
            {
                errMsg = null;
                if (this.coupon_role || this.eshop_role)
                {
                    if (string.IsNullOrEmpty(this.poi_id) || string.IsNullOrEmpty(this.ks_uid))
                    {
                        errMsg = "快手券或快手门店勾选之后门店ID和快手号不能为空";
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// None makes save emit no statement for that row.
        /// </summary>
        private enum ModifyType
        {
            None,
            Add,
            Update,
            Delete,
        }
        #endregion
    }
}
