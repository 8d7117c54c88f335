/*
 * A user control for editing a table of tax rules, where each rule has a type, a match value, a
 * rule code and a tax rate. The constructor fills the grid from the dictionaries returned by
 * BaseHelper._BaseHelper.GetTaxData, using keys 0 to 3. Clicking a row copies it into the editor
 * fields, the add button updates or appends a row, the button column deletes a row, and the save
 * button sends every row to SaveTaxData. The grid is the only shared state. Column 0 holds
 * "display text:code", which lets loading, editing, adding and saving convert between the two
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;


namespace Ixdenex.MiddleWare.UI.Action.Invoice
{
    public partial class UItemTaxSet : UserControl
    {
        public UItemTaxSet()
        {
            try
            {
                InitializeComponent();
                // Each item pairs the display text with its code. The designer binds Text as the
                // display member and Value as the value member, so cmb_data_type.Text gives the
                // label and SelectedValue gives the code.
                cmb_data_type.DataSource = new ComboItem<string, string>[]
                {
                    new ComboItem<string, string>("收银机号", "JH"),
                    new ComboItem<string, string>("SPBM-编码", "SPBM"),
                    new ComboItem<string, string>("SPMC-商品名称", "SPMC"),
                    new ComboItem<string, string>("免退订单号", "DH"),
                };
                // This column is added after the four designer columns, so it sits at index 4. Its
                // Name "Click" is what Dg_mchs_CellClick looks up.
                DataGridViewButtonColumn click = new DataGridViewButtonColumn()
                {
                    HeaderText = "操作",
                    Name = "Click",
                    Text = "选中",
                    UseColumnTextForButtonValue = true
                };
                dg_mchs.Columns.Add(click);
                dg_mchs.CellClick += Dg_mchs_CellClick;
                // Each dictionary must have keys 0 to 3; a missing key throws. The catch below
                // then stops loading, but rows already added stay in the grid.
                foreach (Dictionary<int, string> item in BaseHelper._BaseHelper.GetTaxData())
                {
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = GetDataType(item[0]);
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item[1];
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item[2];
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item[3];
                    row.Cells.Add(cell);
                    dg_mchs.Rows.Add(row);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Acts only on the button column; RowIndex -1 is the header row. The removal changes only
        /// the grid until btn_save_Click persists it.
        /// </summary>
        private void Dg_mchs_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == this.dg_mchs.Columns["Click"].Index && e.RowIndex >= 0)
            {
                if (MessageBox.Show("是否真的删除该行记录", "友情提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //e.RowIndex为选中行，remove方法是datagridview方法，移出该行。
                    this.dg_mchs.Rows.RemoveAt(e.RowIndex);
                }
            }
        }

        /// <summary>
        /// Turns a stored code into the column-0 form. For example, "JH" becomes "收银机号:JH". The
        /// prefixes equal the combo's display texts, so loaded rows match the key btn_add_Click
        /// builds. An unrecognised code is returned unchanged with no colon, while the
        /// Split(':')[1] calls elsewhere depend on one.
        /// </summary>
        private string GetDataType(string val)
        {
            if (val == "SPBM")
            {
                return "SPBM-编码:" + val;
            }

            if (val == "SPMC")
            {
                return "SPMC-商品名称:" + val;
            }

            if (val == "JH")
            {
                return "收银机号:" + val;
            }

            if (val == "DH")
            {
                return "免退订单号:" + val;
            }
            return val;
        }

        /// <summary>
        /// Uses the row of the first selected cell. For "SPBM-编码:SPBM", the part after the colon,
        /// "SPBM", selects the matching combo item by value. The rate is assigned through Text, not
        /// Value.
        /// </summary>
        private void dg_mchs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dg_mchs.SelectedCells != null && dg_mchs.SelectedCells.Count > 0)
            {
                DataGridViewRow row = dg_mchs.Rows[dg_mchs.SelectedCells[0].RowIndex];
                cmb_data_type.SelectedValue = row.Cells[0].Value.ToString().Split(':')[1];
                tb_data_value.Text = row.Cells[1].Value.ToString();
                tb_tax_no.Text = row.Cells[2].Value.ToString();
                num_item_tax_rate.Text = row.Cells[3].Value.ToString();
            }

        }

        /// <summary>
        /// The fields are checked in order, and only the first failure is reported. The rate is
        /// parsed only to validate it; the trimmed text is what gets stored.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            decimal rate;
            if (tb_data_value.Text.Trim() == "")
            {
                MessageBox.Show("数值未填写为空，如为指定数值填写*");
            }
            else if (tb_tax_no.Text.Trim() == "")
            {
                MessageBox.Show("分区编码未填写");
            }
            else if (num_item_tax_rate.Text.Trim() == "")
            {
                MessageBox.Show("税率未填写");
            }
            else if (!decimal.TryParse(num_item_tax_rate.Text, out rate))
            {
                MessageBox.Show("税率格式不正确");
            }
            else
            {
                // A row counts as the same rule when both its type key and its value match. A
                // match keeps its value and gets the new code and rate. If the value was edited,
                // nothing matches and a new row is appended instead.
                bool blIsHave = false;
                foreach (DataGridViewRow item in dg_mchs.Rows)
                {
                    if (item.Cells[0].Value.ToString() == cmb_data_type.Text + ":" + cmb_data_type.SelectedValue.ToString()
                        && item.Cells[1].Value.ToString() == tb_data_value.Text.Trim())
                    {
                        item.Cells[1].Value = tb_data_value.Text.Trim();
                        item.Cells[2].Value = tb_tax_no.Text.Trim();
                        item.Cells[3].Value = num_item_tax_rate.Text.Trim();
                        blIsHave = true;
                        break;
                    }
                }
                if (blIsHave == false)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = cmb_data_type.Text + ":" + cmb_data_type.SelectedValue.ToString();
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = tb_data_value.Text.Trim();
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = tb_tax_no.Text.Trim();
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = num_item_tax_rate.Text.Trim();
                    row.Cells.Add(cell);
                    dg_mchs.Rows.Add(row);
                }


            }

        }

        /// <summary>
        /// Rebuilds the stored form from every row, putting the code after the colon into key 0.
        /// Any failure, such as a cell without a colon, goes to the catch before SaveTaxData is
        /// called, so nothing is saved.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                List<Dictionary<int, string>> list_a = new List<Dictionary<int, string>>();
                for (int i = 0; i < dg_mchs.RowCount; i++)
                {
                    list_a.Add(new Dictionary<int, string>());
                    list_a.Last().Add(0, dg_mchs.Rows[i].Cells[0].Value.ToString().Split(':')[1]);
                    list_a.Last().Add(1, dg_mchs.Rows[i].Cells[1].Value.ToString());
                    list_a.Last().Add(2, dg_mchs.Rows[i].Cells[2].Value.ToString());
                    list_a.Last().Add(3, dg_mchs.Rows[i].Cells[3].Value.ToString());
                }

                BaseHelper._BaseHelper.SaveTaxData(list_a);
                MessageBox.Show("保存成功");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Matches on the display text. The first three types share the comma-list hint, order
        /// numbers get the pattern hint, and any other text leaves the label unchanged.
        /// </summary>
        private void cmb_data_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            var val = cmb_data_type.Text;
            if (val == "收银机号")
            {
                this.lb_text_message.Text = "提示:数值用于比较，用英文逗号";
                return;
            }
            if (val == "SPBM-编码")
            {
                this.lb_text_message.Text = "提示:数值用于比较，用英文逗号";
                return;
            }
            if (val == "SPMC-商品名称")
            {
                this.lb_text_message.Text = "提示:数值用于比较，用英文逗号";
                return;
            }
            if (val == "免退订单号")
            {
                this.lb_text_message.Text = "提示:单号对比暂时只支持包含(%%)、前半部分(char%)和后半部分(%char)";
                return;
            }
        }
    }
}
