namespace Ixdenex.MiddleWare.UI.Action
{
    partial class UFuncationButton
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
            this.lb_title = new System.Windows.Forms.Label();
            this.lb_state = new System.Windows.Forms.Label();
            this.btn_open = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_test = new System.Windows.Forms.Button();
            this.lb_remark = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lb_title
            // 
            this.lb_title.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_title.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lb_title.Location = new System.Drawing.Point(1, 11);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(125, 21);
            this.lb_title.TabIndex = 0;
            this.lb_title.Text = "功能名称";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb_state
            // 
            this.lb_state.ForeColor = System.Drawing.Color.Black;
            this.lb_state.Location = new System.Drawing.Point(19, 49);
            this.lb_state.Name = "lb_state";
            this.lb_state.Size = new System.Drawing.Size(87, 20);
            this.lb_state.TabIndex = 1;
            this.lb_state.Text = "lb_state";
            this.lb_state.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_open
            // 
            this.btn_open.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_open.Location = new System.Drawing.Point(21, 68);
            this.btn_open.Name = "btn_open";
            this.btn_open.Size = new System.Drawing.Size(85, 23);
            this.btn_open.TabIndex = 2;
            this.btn_open.Text = "开启功能";
            this.btn_open.UseVisualStyleBackColor = true;
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            // 
            // btn_close
            // 
            this.btn_close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_close.Location = new System.Drawing.Point(21, 91);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(85, 23);
            this.btn_close.TabIndex = 3;
            this.btn_close.Text = "关闭功能";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_test
            // 
            this.btn_test.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_test.Location = new System.Drawing.Point(21, 114);
            this.btn_test.Name = "btn_test";
            this.btn_test.Size = new System.Drawing.Size(85, 23);
            this.btn_test.TabIndex = 4;
            this.btn_test.Text = "功能测试";
            this.btn_test.UseVisualStyleBackColor = true;
            this.btn_test.Click += new System.EventHandler(this.btn_test_Click);
            // 
            // lb_remark
            // 
            this.lb_remark.ForeColor = System.Drawing.Color.Black;
            this.lb_remark.Location = new System.Drawing.Point(19, 32);
            this.lb_remark.Name = "lb_remark";
            this.lb_remark.Size = new System.Drawing.Size(105, 18);
            this.lb_remark.TabIndex = 1;
            this.lb_remark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UFuncationButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_test);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_open);
            this.Controls.Add(this.lb_remark);
            this.Controls.Add(this.lb_state);
            this.Controls.Add(this.lb_title);
            this.Name = "UFuncationButton";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(126, 150);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UFuncationButton_Paint);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lb_title;
        private System.Windows.Forms.Label lb_state;
        private System.Windows.Forms.Button btn_open;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Button btn_test;
        private System.Windows.Forms.Label lb_remark;
    }
}
