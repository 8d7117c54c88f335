using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    // The handlers UItems.Designer.cs wires. Each one that
    // the names and the existing request builders (UItems.RequestHandlers.cs) explain goes through them; the
    // others keep their wiring and say that the operation has no handler, as UFuncationButton does.
    public partial class UItems : UserControl
    {
        private void UItems_Load(object sender, EventArgs e)
        {
            loadData();
        }

        /// <summary>平台菜品全量获取: the full download of the platform dishes (6233448).</summary>
        private void btn_remove_Click(object sender, EventArgs e)
        {
            CreateGetListHandler(cmb_branchs.SelectedValue?.ToString() ?? "")(sender, e);
        }

        /// <summary>平台菜品满足本地档案: sends the upload request (6233400).</summary>
        private void btn_upload_stock_Click(object sender, EventArgs e)
        {
            CreateSubmitHandler(cmb_branchs.SelectedValue?.ToString() ?? "")(sender, e);
        }

        private void btn_refreash_item_Click(object sender, EventArgs e)
        {
            MessageBox.Show("未找到该功能的处理程序");
        }

        private void btn_repare_teim_Click(object sender, EventArgs e)
        {
            MessageBox.Show("未找到该功能的处理程序");
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            MessageBox.Show("未找到该功能的处理程序");
        }

        /// <summary>A row of the platform dish list fills the detail boxes (same-named columns).</summary>
        private void dg_items_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            DataGridViewRow row = dg_items.Rows[e.RowIndex];
            tb_terrace_item_no.Text = Convert.ToString(row.Cells[terrace_item_no.Index].Value);
            tb_terrace_item_name.Text = Convert.ToString(row.Cells[terrace_item_name.Index].Value);
            tb_terrace_sku.Text = Convert.ToString(row.Cells[terrace_sku.Index].Value);
            tb_itme_no.Text = Convert.ToString(row.Cells[item_no.Index].Value);
        }

        /// <summary>A row of the repair list fills the detail boxes (平台货号, 平台货名, 平台SKU columns).</summary>
        private void db_err_item_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            DataGridViewRow row = dg_err_item.Rows[e.RowIndex];
            tb_terrace_item_no.Text = Convert.ToString(row.Cells[dataGridViewTextBoxColumn3.Index].Value);
            tb_terrace_item_name.Text = Convert.ToString(row.Cells[dataGridViewTextBoxColumn4.Index].Value);
            tb_terrace_sku.Text = Convert.ToString(row.Cells[dataGridViewTextBoxColumn5.Index].Value);
        }
    }
}
