/*
 * Swaps settings views inside the hosting form's panel1 from a row of tab buttons. Each visible
 * button builds a named user control and hands it to CheckControl, which shows the panel child
 * with that name and hides the rest. On load the base settings view is shown first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Invoice
{
    public class UBaseTab : UserControl
    {
        private IContainer components;
        private Button btn_desc;
        internal Button btn_base;
        private Button btn_item_tax_no;

        public UBaseTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            var name = "UBaseSet";
            UBaseSet uControl = new UBaseSet();
            uControl.Name = "UBaseSet";
            uControl.Dock = DockStyle.Fill;
            CheckControl(name, uControl);
        }

        /// <summary>
        /// The panel child whose Name equals name is docked Fill and shown, and every other child
        /// is undocked and hidden. uControl is added only when no child has that name, so a freshly
        /// built control is dropped on repeat clicks. Nothing happens unless panel1 is a direct
        /// child of the form.
        /// </summary>
        private void CheckControl(string name, Control uControl)
        {
            Panel panel;
            if (this.FindForm().Controls.ContainsKey("panel1"))
            {
                panel = (Panel)this.FindForm().Controls.Find("panel1", true).First();
                foreach (Control item in panel.Controls)
                {
                    if (item.Name == name)
                    {
                        item.Dock = DockStyle.Fill;
                        item.Visible = true;
                        continue;
                    }
                    //关闭其它控件的Dock
                    item.Dock = DockStyle.None;
                    item.Visible = false;
                }


                // The loop runs before the add, so a new control keeps the Fill dock its caller
                // set.
                if (panel.Controls.ContainsKey(name))
                {
                    return;
                }
                panel.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            CheckControl("UBaseSet", null);
        }

        /// <summary>
        /// Shows the base settings view as soon as the tab loads.
        /// </summary>
        private void UUMpayTab_Load(object sender, EventArgs e)
        {
            btn_base_Click(null, null);
        }

        private void btn_item_tax_no_Click(object sender, EventArgs e)
        {
            var name = "UItemTaxSet";
            UItemTaxSet uControl = new UItemTaxSet();
            uControl.Name = "UItemTaxSet";
            uControl.Dock = DockStyle.Fill;
            CheckControl(name, uControl);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_base = new Button();
            this.btn_desc = new Button();
            this.btn_item_tax_no = new Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = SystemColors.WindowText;
            this.btn_base.Location = new Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "btn_base";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new EventHandler(this.btn_base_Click);
            // 
            // btn_desc
            // 
            this.btn_desc.ForeColor = SystemColors.WindowText;
            this.btn_desc.Location = new Point(346, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "btn_desc";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Visible = false;
            this.btn_desc.Click += new EventHandler(this.btn_desc_Click);
            // 
            // btn_item_tax_no
            // 
            this.btn_item_tax_no.ForeColor = SystemColors.WindowText;
            this.btn_item_tax_no.Location = new Point(173, 0);
            this.btn_item_tax_no.Name = "btn_item_tax_no";
            this.btn_item_tax_no.Size = new Size(174, 34);
            this.btn_item_tax_no.TabIndex = 26;
            this.btn_item_tax_no.Text = "btn_item_tax_no";
            this.btn_item_tax_no.UseVisualStyleBackColor = true;
            this.btn_item_tax_no.Click += new EventHandler(this.btn_item_tax_no_Click);
            // 
            // UBaseTab
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_item_tax_no);
            this.Controls.Add(this.btn_desc);
            this.Name = "UBaseTab";
            this.Size = new Size(598, 34);
            this.Load += new EventHandler(this.UUMpayTab_Load);
            this.ResumeLayout(false);
        }
    }
}
