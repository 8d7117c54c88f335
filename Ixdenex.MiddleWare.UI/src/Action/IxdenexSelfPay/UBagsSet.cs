/*
 * Lets a user view, add, remove and save a list of code strings held in one ListView, with
 * IxdenexSelfPayHelper._scbHelper doing the loading and saving. The constructor builds the
 * controls and then fills the list, keying each item by its own text. The add button and the list
 * double-click change only the on-screen list. The save button sends the current texts to the
 * helper and, on success, marks the host form's DialogResult as OK. Load or save failures and
 * exceptions are reported through MessageBox, and the constructor catches its exceptions, so the
 * control is still created with an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay
{
    /// <summary>
    /// Settings panel listing the business codes that may be paid by self-service; the list is
    /// loaded once at construction and written back only on save.
    /// </summary>
    public class UBagsSet : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UBagsSet()
        {
            // This must run before the load below, because list_Bags is created here and would be
            // null otherwise.
            InitializeComponent();
            try
            {
                string message = "";
                List<string> bags = new List<string>();
                // Each code is added with itself as the item key, so later lookups by key match
                // the text shown.
                if (IxdenexSelfPayHelper._scbHelper.GetDatabaseIxdenexSelfPayBagsInfo(ref bags, ref message))
                {
                    foreach (string bag in bags)
                    {
                        list_Bags.Items.Add(bag, bag, -1);
                    }
                }
                else
                {
                    // When the helper returns false, its message is shown and the list stays
                    // empty.
                    MessageBox.Show(message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("数据库无网点信息，请联系维护人员配置" + ex.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_addWechats_Click(object sender, EventArgs e)
        {
            // The trimmed text is the key; an existing code is overwritten with the same value
            // rather than duplicated. Empty input is not rejected, so a blank code can be added.
            if (list_Bags.Items.ContainsKey(tb_item_no.Text.Trim()))
            {
                // Setting the text to the same trimmed value leaves the key and the display
                // unchanged, so a repeated code has no visible effect.
                list_Bags.Items[tb_item_no.Text.Trim()].Text = tb_item_no.Text.Trim();
            }
            else
            {
                list_Bags.Items.Add(tb_item_no.Text.Trim(), tb_item_no.Text.Trim(), -1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void list_Bags_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click with nothing selected does nothing, so RemoveAt is never called with
            // an empty selection.
            if (list_Bags.SelectedIndices.Count > 0)
            {
                // Only the first selected item is removed per double-click.
                list_Bags.Items.RemoveAt(list_Bags.SelectedIndices[0]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_savegwd_Click(object sender, EventArgs e)
        {
            try
            {
                string message = "";
                List<string> list = new List<string>();
                // The whole list is sent on save, in display order; an empty list is passed
                // through as is.
                foreach (object item in list_Bags.Items)
                {
                    // Every entry comes from Items.Add with text and key, so this cast holds for
                    // all items.
                    ListViewItem listViewItem = (ListViewItem)item;
                    list.Add(listViewItem.Text);
                }
                if (IxdenexSelfPayHelper._scbHelper.SaveIxdenexSelfPayBags(list, ref message))
                {
                    // DialogResult is set only on success, and the message is shown either way.
                    base.FindForm().DialogResult = DialogResult.OK;
                }
                MessageBox.Show(message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("数据库无网点信息，请联系维护人员" + ex.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // does any work.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout uses fixed positions. Three handlers are wired here: the add click, the list
        /// double-click and the save click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            btn_addWechats = new Button();
            tb_item_no = new TextBox();
            label35 = new Label();
            list_Bags = new ListView();
            columnHeader1 = new ColumnHeader();
            btn_savegwd = new Button();
            label1 = new Label();
            label9 = new Label();
            label2 = new Label();
            SuspendLayout();
            btn_addWechats.ForeColor = Color.Black;
            btn_addWechats.Location = new Point(347, 248);
            btn_addWechats.Name = "btn_addWechats";
            btn_addWechats.Size = new Size(127, 23);
            btn_addWechats.TabIndex = 154;
            btn_addWechats.Text = "添加业务";
            btn_addWechats.UseVisualStyleBackColor = true;
            btn_addWechats.Click += btn_addWechats_Click;
            tb_item_no.ForeColor = Color.Black;
            tb_item_no.Location = new Point(195, 250);
            tb_item_no.Name = "tb_item_no";
            tb_item_no.Size = new Size(146, 21);
            tb_item_no.TabIndex = 153;
            label35.AutoSize = true;
            label35.ForeColor = Color.Black;
            label35.Location = new Point(104, 254);
            label35.Name = "label35";
            label35.Size = new Size(89, 12);
            label35.TabIndex = 152;
            label35.Text = "业务代号:";
            list_Bags.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
            list_Bags.ForeColor = Color.Black;
            list_Bags.Location = new Point(195, 100);
            list_Bags.Name = "list_Bags";
            list_Bags.Size = new Size(279, 136);
            list_Bags.TabIndex = 151;
            list_Bags.UseCompatibleStateImageBehavior = false;
            list_Bags.View = View.Details;
            list_Bags.MouseDoubleClick += list_Bags_MouseDoubleClick;
            columnHeader1.Text = "业务代号";
            columnHeader1.Width = 275;
            btn_savegwd.ForeColor = Color.Black;
            btn_savegwd.Location = new Point(274, 312);
            btn_savegwd.Name = "btn_savegwd";
            btn_savegwd.Size = new Size(150, 52);
            btn_savegwd.TabIndex = 150;
            btn_savegwd.Text = "保存";
            btn_savegwd.UseVisualStyleBackColor = true;
            btn_savegwd.Click += btn_savegwd_Click;
            label1.AutoSize = true;
            label1.ForeColor = Color.Black;
            label1.Location = new Point(193, 57);
            label1.Name = "label1";
            label1.Size = new Size(449, 12);
            label1.TabIndex = 155;
            label1.Text = "列表中显示的业务代号为可自助缴费的业务代号，请联系医院信息部管理人员维护";
            label9.AutoSize = true;
            label9.ForeColor = Color.Black;
            label9.Location = new Point(146, 25);
            label9.Name = "label9";
            label9.Size = new Size(65, 12);
            label9.TabIndex = 156;
            label9.Text = "";
            label2.AutoSize = true;
            label2.ForeColor = Color.Black;
            label2.Location = new Point(193, 282);
            label2.Name = "label2";
            label2.Size = new Size(185, 12);
            label2.TabIndex = 155;
            label2.Text = "btn_savegwd";
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(label9);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(btn_addWechats);
            Controls.Add(tb_item_no);
            Controls.Add(label35);
            Controls.Add(list_Bags);
            Controls.Add(btn_savegwd);
            Name = "UBagsSet";
            Size = new Size(711, 463);
            ResumeLayout(false);
            PerformLayout();
        }

        private IContainer components;

        private Button btn_addWechats;

        private TextBox tb_item_no;

        private Label label35;

        private ListView list_Bags;

        private ColumnHeader columnHeader1;

        private Button btn_savegwd;

        private Label label1;

        private Label label9;

        private Label label2;
    }
}
