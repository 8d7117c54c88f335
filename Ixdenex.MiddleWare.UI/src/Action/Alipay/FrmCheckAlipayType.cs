/*
 * A modal dialog asks the user to choose between two payment types and reports the choice through
 * isCheckKouBeiPay. On load it asks Alipay2Helper for a version and may preselect the Alipay
 * option. Pressing OK copies the radio state into the field and closes the dialog with an OK
 * result. Callers show it with ShowDialog and read the field once the result is OK.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.Action.Alipay;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public class FrmCheckAlipayType : FrmNewBase
    {
        public FrmCheckAlipayType()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Read by the caller after ShowDialog returns OK; true means rbtn_checkkoubei was chosen.
        /// </summary>
        public bool isCheckKouBeiPay = false;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton rbtn_checkkoubei;
        private System.Windows.Forms.RadioButton rbn_alipay;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.Label label3;

        private void btn_enter_Click(object sender, EventArgs e)
        {
            // Both radio buttons sit directly on the form, so they exclude each other; unchecked
            // koubei therefore means the Alipay option is selected.
            if (this.rbtn_checkkoubei.Checked)
            {
                isCheckKouBeiPay = true;
            }
            else
            {
                isCheckKouBeiPay = false;
            }
            // Setting DialogResult closes the modal dialog, so the caller must read
            // isCheckKouBeiPay only after this.
            this.DialogResult = DialogResult.OK;
        }

        private void rbn_alipay_CheckedChanged(object sender, EventArgs e)
        {

        }


        private void FrmCheckAlipayType_Load(object sender, EventArgs e)
        {
            try
            {
                // The cast throws if GetVersion returns a non-string; the catch below shows the
                // message and the designer default stays selected.
                var alipayVersion = (string)Alipay2Helper.GetVersion();
                // A null or empty version skips the comparison without throwing.
                if (null != alipayVersion && alipayVersion.Length!=0)
                {
                    // Only an exact match checks rbn_alipay, which the designer already checks;
                    // any other version leaves the selection unchanged.
                    if (alipayVersion == "|6.2.6")
                    {
                        rbn_alipay.Checked = true;
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure, including one thrown inside GetVersion, only shows its message; the
                // form still opens.
                MessageBox.Show(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbn_alipay starts checked, so pressing OK without changing anything sets
        /// isCheckKouBeiPay to false.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCheckAlipayType));
            this.rbtn_checkkoubei = new System.Windows.Forms.RadioButton();
            this.rbn_alipay = new System.Windows.Forms.RadioButton();
            this.btn_enter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbtn_checkkoubei
            // 
            this.rbtn_checkkoubei.AutoSize = true;
            this.rbtn_checkkoubei.Location = new System.Drawing.Point(123, 109);
            this.rbtn_checkkoubei.Name = "rbtn_checkkoubei";
            this.rbtn_checkkoubei.Size = new System.Drawing.Size(191, 16);
            this.rbtn_checkkoubei.TabIndex = 2;
            this.rbtn_checkkoubei.Text = "Koubei payment";
            this.rbtn_checkkoubei.UseVisualStyleBackColor = true;
            // 
            // rbn_alipay
            // 
            this.rbn_alipay.AutoSize = true;
            this.rbn_alipay.Checked = true;
            this.rbn_alipay.Location = new System.Drawing.Point(123, 76);
            this.rbn_alipay.Name = "rbn_alipay";
            this.rbn_alipay.Size = new System.Drawing.Size(137, 16);
            this.rbn_alipay.TabIndex = 3;
            this.rbn_alipay.TabStop = true;
            this.rbn_alipay.Text = "Alipay payment";
            this.rbn_alipay.UseVisualStyleBackColor = true;
            this.rbn_alipay.CheckedChanged += new System.EventHandler(this.rbn_alipay_CheckedChanged);
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(246, 144);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(117, 41);
            this.btn_enter.TabIndex = 46;
            this.btn_enter.Text = "OK";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(29, 213);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(566, 42);
            this.label3.TabIndex = 48;
            this.label3.Text = "Please select the payment type and press OK.";
            // 
            // FrmCheckAlipayType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BtnCloseVisible = true;
            this.BtnHelpVisible = true;
            this.BtnMinVisible = true;
            this.ClientSize = new System.Drawing.Size(607, 304);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btn_enter);
            this.Controls.Add(this.rbn_alipay);
            this.Controls.Add(this.rbtn_checkkoubei);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmCheckAlipayType";
            this.Text = "FrmCheckAlipayType";
            this.TsbVisible = true;
            this.Load += new System.EventHandler(this.FrmCheckAlipayType_Load);
            this.Controls.SetChildIndex(this.rbtn_checkkoubei, 0);
            this.Controls.SetChildIndex(this.rbn_alipay, 0);
            this.Controls.SetChildIndex(this.btn_enter, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
