/*
 * Shows each branch's Douyin coupon settings in an editable grid and writes the edits back as one
 * batch of stored procedure calls. On load, a query left-joins branches to the config table; the
 * live row objects are bound to the grid, and cloned copies keyed by branch_no are kept as a
 * snapshot. On save, each bound row is validated and compared with its snapshot to choose add,
 * update or delete. The matching exec statements, with numbered parameters, are run in one Execute
 * call, then two system options are stored and the host form gets DialogResult OK.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using System.Collections.Generic;
using System.Text;
using Tiger.Utility.Product;
using System.Data.OleDb;
using RalriTix.Client;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    public partial class DouyinCouponConfigEditor : UserControl
    {
        /// <summary>
        /// Read from the IsOpend option on load; it picks the save button text, and a successful
        /// save sets the option to "1" when it is still false.
        /// </summary>
        private bool isOpend = false;
        /// <summary>
        /// Rows as loaded, keyed by branch_no; these are clones, so grid edits to the bound objects
        /// leave them unchanged for the comparison on save.
        /// </summary>
        private Dictionary<string, BranchInfo> sourceBranches = null;
        private enum ModifyType { None, Add, Update, Delete }

        private class BranchInfo
        {
            public string branch_no { get; set; }
            public string branch_name { get; set; }
            public string account_id { get; set; } //抖音授权账号
            public string app_poi_code { get; set; }//抖音门店ID
            public bool coupon_role { get; set; }
            public bool eshop_role { get; set; }
            public bool needCreate { get; set; }
            public bool is_agent_mode { get; set; }

            /// <summary>
            /// Copies field by field, so the copy shares nothing mutable with the instance the grid
            /// edits.
            /// </summary>
            public BranchInfo Clone()
            {
                BranchInfo _newBranchInfo = new BranchInfo();
                _newBranchInfo.branch_no = this.branch_no;
                _newBranchInfo.branch_name = this.branch_name;
                _newBranchInfo.app_poi_code = this.app_poi_code;
                _newBranchInfo.account_id = this.account_id;
                _newBranchInfo.coupon_role = this.coupon_role;
                _newBranchInfo.eshop_role = this.eshop_role;
                _newBranchInfo.needCreate = this.needCreate;
                _newBranchInfo.is_agent_mode = this.is_agent_mode;
                return _newBranchInfo;
            }

            

            /// <summary>
            /// 是否变化
            /// </summary>
            /// <param name="newVer"></param>
            /// <returns></returns>
            public ModifyType CheckModifyType(BranchInfo newVer)
            {
                // needCreate is selected by the load query and is true for branches without a
                // config row; rows reach the Add branch only
                // when it is set.
                if (this.needCreate)
                {
                    // For example, a new branch with only account_id typed and every box unchecked
                    // returns None, so no config row is created.
                    if (newVer.coupon_role || newVer.eshop_role || newVer.is_agent_mode ||
                        !string.IsNullOrEmpty(newVer.app_poi_code))
                        return ModifyType.Add;
                    return ModifyType.None;
                }

                // An existing row with all three flags cleared and both text fields emptied is
                // removed rather than updated.
                if (!newVer.coupon_role && !newVer.eshop_role && !newVer.is_agent_mode &&
                    string.IsNullOrEmpty(newVer.app_poi_code) &&
                    string.IsNullOrEmpty(newVer.account_id))
                    return ModifyType.Delete;
                // Any single difference in the five editable fields is enough for an Update;
                // branch_no and branch_name are not compared.
                if (this.coupon_role != newVer.coupon_role ||
                    this.eshop_role != newVer.eshop_role ||
                    this.is_agent_mode != newVer.is_agent_mode ||
                    this.app_poi_code != newVer.app_poi_code ||
                    this.account_id != newVer.account_id)
                    return ModifyType.Update;

                return ModifyType.None;
            }

            /// <summary>
            /// The only rule is that coupon_role or eshop_role needs app_poi_code; account_id and
            /// is_agent_mode are not checked.
            /// </summary>
            public bool IsValid(out string errMsg)
            {
                if ((this.coupon_role || this.eshop_role) &&
                    string.IsNullOrEmpty(app_poi_code))
                {
                    errMsg = "请填写营销账号";
                    return false;
                }
                errMsg = null;
                return true;
            }

        }
        public DouyinCouponConfigEditor()
        {
            this.InitializeComponent();
        }

        private void DouyinCouponConfigEditor_Load(object sender, EventArgs e)
        {
            // Stops the designer from reaching the database.
            if (DesignMode)
            {
                return;
            }
            // Only the designer's columns are shown, matched by DataPropertyName, so needCreate
            // stays hidden.
            this.dataGridView1.AutoGenerateColumns = false;
            this.LoadBranches();
            this.isOpend = GlobalHelper._Global.GetSysOptionValue("IsOpend", "0") == "1";
            this.btnSave.Text = isOpend ? "加入优惠券" : "开通优惠券";
            this.chkIsVerifyAll.Checked = GlobalHelper._Global.GetSysOptionValue("IsVerifyAll", "1") == "1";
        }

        private void LoadBranches()
        {
            ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
            // coupon_role comes from a print-type column chosen by product type: Slow uses
            // CK_PrintTypes, Fast uses K_PrintTypes, and any other product uses WU_PrintTypes.
            string branch_joinsql = "MAX(ISNULL(cfg.WU_PrintTypes,''))";
            if (productType == ProductType.Slow)
            {
                branch_joinsql = "MAX(ISNULL(cfg.CK_PrintTypes,''))";
            }
            else if (productType == ProductType.Fast)
            {
                branch_joinsql = "MAX(ISNULL(cfg.K_PrintTypes,''))";
            }
            // needCreate is 1 when no config row matched the branch, and eshop_role is always 0
            // here; only rows with Is_intraday_data=0 are listed.
            string sql = string.Format(@"select pl.branch_no,pl.branch_name,ISNULL(cfg.account_id,'') as account_id,
                            ISNULL(cfg.app_poi_code,'') as app_poi_code,{0} as coupon_role,0 AS eshop_role, ISNULL(cfg.is_agent_mode,0) as is_agent_mode,
                            CAST(MAX(CASE WHEN cfg.branch_no IS NULL THEN 1 ELSE 0 END) AS bit) as needCreate
                                from printinfo_list pl left join aop_douyincoupon_shop_config cfg 
                                    on pl.branch_no=cfg.branch_no 
										where Is_intraday_data=0 GROUP BY pl.branch_no,pl.branch_name, cfg.account_id,cfg.app_poi_code, cfg.is_agent_mode 
											ORDER BY pl.branch_name", branch_joinsql);
            using (var conn = GlobalHelper._Global.GetDBHelper().GetConnection())
            {
                var infoes = conn.Query<BranchInfo>(sql);
                // ToDictionary throws if the query returns the same branch_no twice.
                this.sourceBranches = infoes.ToDictionary(m => m.branch_no, m => m.Clone());
                // The grid edits these same objects, with coupon-enabled rows sorted first, while
                // the snapshot keeps the clones.
                this.bindingSource1.DataSource = infoes.OrderByDescending(m => m.coupon_role).ThenByDescending(m=>m.eshop_role).ToArray();
            }
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.Refresh();
            this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        private string AddParameter(DynamicParameters p, ref int pIndex, object val, DbType? dbType = default(DbType?), int? size = default(int?))
        {
            string param_name = "p" + (pIndex++);
            p.Add(param_name, val, dbType, ParameterDirection.Input, size);
            return "@" + param_name;
        }


        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited into its bound object before the rows are read.
            this.dataGridView1.EndEdit();
            BranchInfo[] source = this.bindingSource1.DataSource as BranchInfo[];
            StringBuilder sbQueries = new StringBuilder();
            var param = new Dapper.DynamicParameters();
            int paramIndex = 1;
            foreach (BranchInfo item in source)
            {
                string errMsg;
                // The first invalid row stops the save before any SQL runs, and that row is
                // selected for the user.
                if (!item.IsValid(out errMsg))
                {
                    // The grid is bound to bindingSource1, so this index is also the grid row
                    // index.
                    int rowIndex = this.bindingSource1.IndexOf(item);
                    foreach (var bi in this.dataGridView1.SelectedRows)
                    {
                        ((DataGridViewRow)bi).Selected = false;
                    }
                    this.dataGridView1.Rows[rowIndex].Selected = true;
                    MessageBox.Show(errMsg, "提示");
                    return;
                }
                // The snapshot decides the action; the bound object supplies the new values.
                var action = this.sourceBranches[item.branch_no].CheckModifyType(item);
                switch (action)
                {
                    case ModifyType.Add:
                        // Each Add takes six parameters; if it is the first change, it uses @p1 to
                        // @p6 and the next statement starts at @p7.
                        sbQueries.Append($@" exec p_douyincoupon_newshop {AddParameter(param, ref paramIndex, item.branch_no, DbType.AnsiString, 20)}, 
                                {AddParameter(param, ref paramIndex, item.account_id, DbType.AnsiString, 32)}, 
                                {AddParameter(param, ref paramIndex, item.app_poi_code, DbType.AnsiString, 36)}, 
                                {AddParameter(param, ref paramIndex, item.coupon_role, DbType.Boolean)}, {AddParameter(param, ref paramIndex, item.eshop_role, DbType.Boolean)},
                                {AddParameter(param, ref paramIndex, item.is_agent_mode, DbType.Boolean)} ");
                        break;
                    case ModifyType.Update:
                        // The order differs from the insert: app_poi_code comes first and
                        // branch_no last, to match this procedure's parameter list.
                        sbQueries.Append($@" exec p_douyincoupon_branch_update {AddParameter(param, ref paramIndex, item.app_poi_code, DbType.AnsiString, 36)}, 
                                {AddParameter(param, ref paramIndex, item.account_id, DbType.AnsiString, 32)}, 
                                {AddParameter(param, ref paramIndex, item.coupon_role, DbType.Boolean)}, {AddParameter(param, ref paramIndex, item.eshop_role, DbType.Boolean)},
                                {AddParameter(param, ref paramIndex, item.is_agent_mode, DbType.Boolean)},
                                {AddParameter(param, ref paramIndex, item.branch_no, DbType.AnsiString)} ");
                        break;
                    case ModifyType.Delete:
                        sbQueries.Append($@" exec p_douyincoupon_delshop {AddParameter(param, ref paramIndex, item.branch_no, DbType.AnsiString)}"); 
                        break;
                    default:
                        break;
                }
            }
            // With no changes, no database call is made, but the options are still saved and the
            // dialog still closes with OK.
            if (sbQueries.Length > 0)
            {
                try
                {
                    using (var conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        // All statements go to the server as one command text, sharing one
                        // parameter set.
                        conn.Execute(sbQueries.ToString(), param);
                    }
                }
                catch(Exception ex)
                { 
                    // On failure the options are not written and the form stays open for another
                    // try.
                    MessageBox.Show(ex.Message, "保存失败");
                    return;
                }
            }
            // Set only after the batch succeeds or was empty, so the button text changes on the
            // next open.
            if (!this.isOpend)
            {
                GlobalHelper._Global.SetSysOptionValue("IsOpend", "1");
            }
            GlobalHelper._Global.SetSysOptionValue("IsVerifyAll", this.chkIsVerifyAll.Checked ? "1" : "0");
            // Setting DialogResult closes a form shown with ShowDialog and reports OK to its
            // caller.
            this.FindForm().DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything; the edited objects are dropped with the control.
            this.FindForm().Close();
        }
    }
}
