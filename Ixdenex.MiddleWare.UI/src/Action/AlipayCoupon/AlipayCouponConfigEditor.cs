/*
 * Lets a user map each store to an Alipay shop code and two on/off roles, save the changes, and
 * start authorization for a chosen store. On load, LoadBranches joins the product's store table
 * with downer_ali_shop_role, binds the rows to the grid and keeps cloned copies keyed by store
 * number. Saving validates each bound row, compares it with its copy to pick insert, update,
 * delete or nothing, and runs all resulting statements in one batch. Clicking or editing a row
 * builds an authorization URL from the product serial number, store number and shop code. The two
 * auth buttons then open that URL or show a QR code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Dapper;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon
{
    /// <summary>
    /// 支付宝神券配置编辑
    /// </summary>
    public partial class AlipayCouponConfigEditor : UserControl
    {
        /// <summary>
        /// Whether the split_pager system option reads "y". It is set on load and used both for the
        /// save button caption and to decide whether saving turns the option on.
        /// </summary>
        bool isOpend = false;

        /// <summary>
        /// Copies of the rows as loaded, keyed by store number. The grid edits the original
        /// objects, so these clones are the baseline that CheckModifyType compares against when
        /// saving.
        /// </summary>
        private Dictionary<string, BranchInfo> sourceBranches = null;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlipayCouponConfigEditor()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlipayCouponConfigEditor_Load(object sender, EventArgs e)
        {


            isOpend = GlobalHelper._Global.GetSysOptionValue("split_pager", "open") == "y";

            if (this.DesignMode)
            {
                return;
            }

            // Columns come from the designer with DataPropertyName set; auto-generation would add
            // a column for every BranchInfo property, including needCreate.
            this.dataGridView1.AutoGenerateColumns = false;

            LoadBranches();

            btnSave.Text = isOpend ? "保存" : "开启分单";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadBranches()
        {
            ProductType productCode = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

            string branchTable = "";

            // Each product type keeps stores in a different table. The Lite query renames tuhao_no
            // to branch_no so the join and the BranchInfo mapping see the same column names.
            if (productCode == ProductType.Lite)
            {
                branchTable = "(select [tuhao_no] as [branch_no], [branch_nm] from [dbo].[downerpbuildertb])";
            }
            else if (productCode == ProductType.Boss)
            {
                branchTable = "[dbo].[branch]";
            }
            else
            {
                branchTable = "[dbo].[branch_info]";
            }

            // The left join keeps stores that have no role row: their roles default to 0 through
            // isnull and needCreate is 1, which later decides between insert and update.
            string sql = string.Format(@"select u.[branch_no], u.[branch_nm] as [branch_name], r.[ali_shop_id], isnull(r.[coupon_role], 0) as [coupon_role], isnull(r.[eshop_role], 0) as [eshop_role], case when r.[branch_no] is null then 1 else 0 end as [needCreate]
from {0} as u
left join [dbo].[downer_ali_shop_role] as r on u.[branch_no] = r.[branch_no]", branchTable);

            List<BranchInfo> lst = new List<BranchInfo>();

            using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection()) {
                lst = conn.Query<BranchInfo>(sql).ToList();
                // ToDictionary throws if two rows share a branch_no, so store numbers must be
                // unique in the source table.
                this.sourceBranches = lst.ToDictionary(a => a.branch_no, a => a.Clone());
                // Rows with the coupon role come first, then those with the online-shop role. The
                // array stays the data source, so btnSave_Click can cast it back to BranchInfo[].
                this.bindingSource1.DataSource = lst.OrderByDescending(a => a.coupon_role).ThenByDescending(a => a.eshop_role).ToArray();
            }

            dataGridView1.DataSource = bindingSource1;
            dataGridView1.Refresh();
            // EditOnEnter puts a cell into edit mode as soon as it gets focus.
            dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string AddParameter(DynamicParameters p, ref int pIndex, object val, DbType? dbType = null, int? size = null)
        {
            string paramName = "@p" + (pIndex++);
            p.Add(paramName, val, dbType, ParameterDirection.Input, size);
            return " " + paramName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited into its bound object; without this the last
            // typed value would be missing from the validation and comparison.
            this.dataGridView1.EndEdit();

            BranchInfo[] branches = this.bindingSource1.DataSource as BranchInfo[];

            StringBuilder sbSql = new StringBuilder();
            DynamicParameters parameters = new DynamicParameters();
            int pIndex = 1;

            for (int i = 0; i < branches.Length; i++)
            {
                var newVer = branches[i];

                string errMsg;
                // The first invalid row stops the save before any SQL runs: its row is selected,
                // the message is shown, and nothing is written.
                if (newVer.IsValid(out errMsg) == false)
                {
                    int rowIndex = this.bindingSource1.IndexOf(newVer);

                    foreach (DataGridViewRow row in this.dataGridView1.SelectedRows)
                    {
                        row.Selected = false;
                    }

                    this.dataGridView1.Rows[rowIndex].Selected = true;

                    MessageBox.Show(errMsg, "数据校验");
                    return;
                }

                // The loaded copy decides the statement kind. Add and Update each take four
                // parameters and Delete one, all appended to a single batch.
                ModifyType modifyType = sourceBranches[newVer.branch_no].CheckModifyType(newVer);

                switch (modifyType)
                {
                    case ModifyType.Add:
                        // Uses insert ... select and ends the statement with a line break rather
                        // than a semicolon.
                        sbSql.Append("insert into [dbo].[downer_ali_shop_role]([branch_no], [ali_shop_id], [coupon_role], [eshop_role]) select")
                             .Append(AddParameter(parameters, ref pIndex, newVer.branch_no, DbType.AnsiString, 20)).Append(",")
                             .Append(AddParameter(parameters, ref pIndex, newVer.ali_shop_id, DbType.AnsiString, 36)).Append(",")
                             .Append(AddParameter(parameters, ref pIndex, newVer.coupon_role, DbType.Boolean)).Append(",")
                             .Append(AddParameter(parameters, ref pIndex, newVer.eshop_role, DbType.Boolean))
                             .AppendLine();
                        break;
                    case ModifyType.Update:
                        sbSql.Append(string.Format("update [dbo].[downer_ali_shop_role] set [ali_shop_id]={0}", AddParameter(parameters, ref pIndex, newVer.ali_shop_id, DbType.AnsiString, 36)));
                        sbSql.Append(string.Format(",[coupon_role]={0}", AddParameter(parameters, ref pIndex, newVer.coupon_role, DbType.Boolean)));
                        sbSql.Append(string.Format(",[eshop_role]={0} where [branch_no] ={1};", AddParameter(parameters, ref pIndex, newVer.eshop_role, DbType.Boolean), AddParameter(parameters, ref pIndex, newVer.branch_no, DbType.AnsiString)));
                        break;
                    case ModifyType.Delete:
                        sbSql.Append(string.Format("delete from [dbo].[downer_ali_shop_role] where [branch_no] ={0};", AddParameter(parameters, ref pIndex, newVer.branch_no, DbType.AnsiString)));

                        break;
                    default:
                        // None adds nothing for this row.
                        continue;
                }
            }

            // With no changes no SQL runs, but the option and dialog result below are still
            // applied.
            if (sbSql.Length > 0)
            {

                try
                {
                    using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        conn.Execute(sbSql.ToString(), parameters);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the control stays open and the split_pager option is left
                    // unchanged.
                    MessageBox.Show(ex.Message, "更新失败");
                    return;
                }


            }

            // When the option was off the button reads as opening the split, and saving sets it to
            // "y".
            if (!isOpend)
            {
                GlobalHelper._Global.SetSysOptionValue("split_pager", "y");
            }

            // Setting DialogResult on the hosting form closes it when that form is shown modally.
            this.FindForm().DialogResult = System.Windows.Forms.DialogResult.OK;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.FindForm().Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            // Cells 0 and 2 are the store number and shop code, by the column order in the grid.
            string branchNo = Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[0].Value);
            string aliShopId = Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[2].Value);

            // If either value is empty, the previous URL is left in the text box.
            if (string.IsNullOrEmpty(aliShopId) || string.IsNullOrEmpty(branchNo))
            {
                return;
            }

            txtAuthUrl.Text = AliCouponBizHelper.GetGodCouponAuthUrl(Tiger.Utility.Product.ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(),
                GlobalHelper._Global._MiddleWareArgs.Product.ProductType), branchNo, aliShopId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            // Same as the click handler, so the URL follows a shop code as soon as its edit is
            // committed.
            string branchNo = Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[0].Value);
            string aliShopId = Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[2].Value);

            if (string.IsNullOrEmpty(aliShopId) || string.IsNullOrEmpty(branchNo))
            {
                return;
            }

            txtAuthUrl.Text = AliCouponBizHelper.GetGodCouponAuthUrl(Tiger.Utility.Product.ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(),
                GlobalHelper._Global._MiddleWareArgs.Product.ProductType), branchNo, aliShopId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnPCAuth_Click(object sender, EventArgs e)
        {
            // The URL is only filled by the grid handlers, so an empty box means no row with both
            // values has been chosen.
            if (string.IsNullOrEmpty(this.txtAuthUrl.Text))
            {
                MessageBox.Show("请选择需要授权的门店");
                return;
            }

            // Process.Start hands the URL to the system's default handler for it.
            Process.Start(this.txtAuthUrl.Text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAlipayAppAuth_Click(object sender, EventArgs e)
        {
            // Reads the current row directly instead of txtAuthUrl, and returns without a message
            // if there is no row or it lacks a store number or shop code.
            var row = this.dataGridView1.CurrentRow;

            if (row == null)
            {
                return;
            }

            string branchNo = Convert.ToString(row.Cells[0].Value);
            string aliShopId = Convert.ToString(row.Cells[2].Value);

            if (string.IsNullOrEmpty(aliShopId) || string.IsNullOrEmpty(branchNo))
            {
                return;
            }

            // The helper's result is cast with as, so a result that is not a Bitmap is treated
            // like a failure.
            Bitmap qrCode = AliCouponBizHelper.GetGodCouponAuthQrCode(Tiger.Utility.Product.ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(),
                GlobalHelper._Global._MiddleWareArgs.Product.ProductType), branchNo, aliShopId) as Bitmap;

            if (qrCode == null)
            {
                MessageBox.Show("生成授权二维码失败，请确认已经配置支付宝参数");
                return;
            }

            // The QR window is modal, so this handler waits until it closes.
            new FrmAliCouponAuthQR(qrCode).ShowDialog();
        }
    }
}
