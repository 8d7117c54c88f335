namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    partial class MoblieAppSet
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btn_enter = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(198, 138);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(139, 36);
            this.btn_enter.TabIndex = 137;
            this.btn_enter.Text = "";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(90, 40);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(395, 60);
            this.label24.TabIndex = 165;
            this.label24.Text = "";
            // 
            // MoblieAppSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label24);
            this.Controls.Add(this.btn_enter);
            this.Name = "MoblieAppSet";
            this.Size = new System.Drawing.Size(750, 533);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.Label label24;
    }
}
