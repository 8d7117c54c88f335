namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    partial class UUpLoadImage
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.btn_image6 = new System.Windows.Forms.Button();
            this.btn_image5 = new System.Windows.Forms.Button();
            this.btn_role = new System.Windows.Forms.Button();
            this.btn_image4 = new System.Windows.Forms.Button();
            this.btn_image3 = new System.Windows.Forms.Button();
            this.btn_image2 = new System.Windows.Forms.Button();
            this.btn_image1 = new System.Windows.Forms.Button();
            this.btn_mainImage = new System.Windows.Forms.Button();
            this.btn_business_certificate = new System.Windows.Forms.Button();
            this.btn_licence = new System.Windows.Forms.Button();
            this.lb_image6 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lb_image5 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lb_role = new System.Windows.Forms.Label();
            this.lb_image4 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.lb_image3 = new System.Windows.Forms.Label();
            this.lb_image2 = new System.Windows.Forms.Label();
            this.lb_image1 = new System.Windows.Forms.Label();
            this.lb_mainImage = new System.Windows.Forms.Label();
            this.lb_business_certificate = new System.Windows.Forms.Label();
            this.lb_licence = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btn_onload = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // label2
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(3, 232);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(541, 33);
            this.label2.TabIndex = 58;
            // btn_image6
            this.btn_image6.ForeColor = System.Drawing.Color.Black;
            this.btn_image6.Location = new System.Drawing.Point(568, 470);
            this.btn_image6.Name = "btn_image6";
            this.btn_image6.Size = new System.Drawing.Size(87, 23);
            this.btn_image6.TabIndex = 90;
            this.btn_image6.Text = "";
            this.btn_image6.UseVisualStyleBackColor = true;
            this.btn_image6.Click += new System.EventHandler(this.btn_image6_Click);
            // btn_image5
            this.btn_image5.ForeColor = System.Drawing.Color.Black;
            this.btn_image5.Location = new System.Drawing.Point(568, 446);
            this.btn_image5.Name = "btn_image5";
            this.btn_image5.Size = new System.Drawing.Size(87, 23);
            this.btn_image5.TabIndex = 87;
            this.btn_image5.Text = "";
            this.btn_image5.UseVisualStyleBackColor = true;
            this.btn_image5.Click += new System.EventHandler(this.btn_image5_Click);
            // btn_role
            this.btn_role.ForeColor = System.Drawing.Color.Black;
            this.btn_role.Location = new System.Drawing.Point(568, 495);
            this.btn_role.Name = "btn_role";
            this.btn_role.Size = new System.Drawing.Size(87, 23);
            this.btn_role.TabIndex = 77;
            this.btn_role.Text = "";
            this.btn_role.UseVisualStyleBackColor = true;
            this.btn_role.Click += new System.EventHandler(this.btn_role_Click);
            // btn_image4
            this.btn_image4.ForeColor = System.Drawing.Color.Black;
            this.btn_image4.Location = new System.Drawing.Point(568, 421);
            this.btn_image4.Name = "btn_image4";
            this.btn_image4.Size = new System.Drawing.Size(87, 23);
            this.btn_image4.TabIndex = 76;
            this.btn_image4.Text = "";
            this.btn_image4.UseVisualStyleBackColor = true;
            this.btn_image4.Click += new System.EventHandler(this.btn_image4_Click);
            // btn_image3
            this.btn_image3.ForeColor = System.Drawing.Color.Black;
            this.btn_image3.Location = new System.Drawing.Point(568, 395);
            this.btn_image3.Name = "btn_image3";
            this.btn_image3.Size = new System.Drawing.Size(87, 23);
            this.btn_image3.TabIndex = 67;
            this.btn_image3.Text = "";
            this.btn_image3.UseVisualStyleBackColor = true;
            this.btn_image3.Click += new System.EventHandler(this.btn_image3_Click);
            // btn_image2
            this.btn_image2.ForeColor = System.Drawing.Color.Black;
            this.btn_image2.Location = new System.Drawing.Point(568, 369);
            this.btn_image2.Name = "btn_image2";
            this.btn_image2.Size = new System.Drawing.Size(87, 23);
            this.btn_image2.TabIndex = 66;
            this.btn_image2.Text = "";
            this.btn_image2.UseVisualStyleBackColor = true;
            this.btn_image2.Click += new System.EventHandler(this.btn_image2_Click);
            // btn_image1
            this.btn_image1.ForeColor = System.Drawing.Color.Black;
            this.btn_image1.Location = new System.Drawing.Point(568, 342);
            this.btn_image1.Name = "btn_image1";
            this.btn_image1.Size = new System.Drawing.Size(87, 23);
            this.btn_image1.TabIndex = 65;
            this.btn_image1.Text = "";
            this.btn_image1.UseVisualStyleBackColor = true;
            this.btn_image1.Click += new System.EventHandler(this.btn_image1_Click);
            // btn_mainImage
            this.btn_mainImage.ForeColor = System.Drawing.Color.Black;
            this.btn_mainImage.Location = new System.Drawing.Point(568, 316);
            this.btn_mainImage.Name = "btn_mainImage";
            this.btn_mainImage.Size = new System.Drawing.Size(87, 23);
            this.btn_mainImage.TabIndex = 63;
            this.btn_mainImage.Text = "";
            this.btn_mainImage.UseVisualStyleBackColor = true;
            this.btn_mainImage.Click += new System.EventHandler(this.btn_mainImage_Click);
            // btn_business_certificate
            this.btn_business_certificate.ForeColor = System.Drawing.Color.Black;
            this.btn_business_certificate.Location = new System.Drawing.Point(568, 289);
            this.btn_business_certificate.Name = "btn_business_certificate";
            this.btn_business_certificate.Size = new System.Drawing.Size(87, 23);
            this.btn_business_certificate.TabIndex = 61;
            this.btn_business_certificate.Text = "";
            this.btn_business_certificate.UseVisualStyleBackColor = true;
            this.btn_business_certificate.Click += new System.EventHandler(this.btn_business_certificate_Click);
            // btn_licence
            this.btn_licence.ForeColor = System.Drawing.Color.Black;
            this.btn_licence.Location = new System.Drawing.Point(568, 262);
            this.btn_licence.Name = "btn_licence";
            this.btn_licence.Size = new System.Drawing.Size(87, 23);
            this.btn_licence.TabIndex = 54;
            this.btn_licence.Text = "";
            this.btn_licence.UseVisualStyleBackColor = true;
            this.btn_licence.Click += new System.EventHandler(this.btn_licence_Click);
            // lb_image6
            this.lb_image6.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_image6.ForeColor = System.Drawing.Color.Black;
            this.lb_image6.Location = new System.Drawing.Point(115, 481);
            this.lb_image6.Name = "lb_image6";
            this.lb_image6.Size = new System.Drawing.Size(458, 12);
            this.lb_image6.TabIndex = 92;
            this.lb_image6.Text = "请选择";
            // label20
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(38, 481);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 12);
            this.label20.TabIndex = 91;
            this.label20.Text = "";
            // lb_image5
            this.lb_image5.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_image5.ForeColor = System.Drawing.Color.Black;
            this.lb_image5.Location = new System.Drawing.Point(115, 457);
            this.lb_image5.Name = "lb_image5";
            this.lb_image5.Size = new System.Drawing.Size(458, 12);
            this.lb_image5.TabIndex = 89;
            this.lb_image5.Text = "请选择";
            // label16
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(38, 457);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(77, 12);
            this.label16.TabIndex = 88;
            this.label16.Text = "";
            // label13
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(661, 400);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 12);
            this.label13.TabIndex = 86;
            this.label13.Text = "";
            // label12
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(661, 374);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(35, 12);
            this.label12.TabIndex = 85;
            this.label12.Text = "";
            // label11
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(661, 347);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(137, 12);
            this.label11.TabIndex = 84;
            this.label11.Text = "";
            // label10
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(661, 321);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(35, 12);
            this.label10.TabIndex = 83;
            this.label10.Text = "";
            // label9
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(661, 267);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 12);
            this.label9.TabIndex = 82;
            this.label9.Text = "";
            // lb_role
            this.lb_role.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_role.ForeColor = System.Drawing.Color.Black;
            this.lb_role.Location = new System.Drawing.Point(115, 506);
            this.lb_role.Name = "lb_role";
            this.lb_role.Size = new System.Drawing.Size(458, 12);
            this.lb_role.TabIndex = 81;
            this.lb_role.Text = "请选择";
            // lb_image4
            this.lb_image4.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_image4.ForeColor = System.Drawing.Color.Black;
            this.lb_image4.Location = new System.Drawing.Point(115, 432);
            this.lb_image4.Name = "lb_image4";
            this.lb_image4.Size = new System.Drawing.Size(458, 12);
            this.lb_image4.TabIndex = 80;
            this.lb_image4.Text = "请选择";
            // label18
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(44, 506);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(71, 12);
            this.label18.TabIndex = 79;
            this.label18.Text = "";
            // label19
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Location = new System.Drawing.Point(38, 432);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(77, 12);
            this.label19.TabIndex = 78;
            this.label19.Text = "";
            // lb_image3
            this.lb_image3.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_image3.ForeColor = System.Drawing.Color.Black;
            this.lb_image3.Location = new System.Drawing.Point(115, 406);
            this.lb_image3.Name = "lb_image3";
            this.lb_image3.Size = new System.Drawing.Size(458, 12);
            this.lb_image3.TabIndex = 75;
            this.lb_image3.Text = "请选择";
            // lb_image2
            this.lb_image2.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_image2.ForeColor = System.Drawing.Color.Black;
            this.lb_image2.Location = new System.Drawing.Point(115, 380);
            this.lb_image2.Name = "lb_image2";
            this.lb_image2.Size = new System.Drawing.Size(458, 12);
            this.lb_image2.TabIndex = 74;
            this.lb_image2.Text = "请选择";
            // lb_image1
            this.lb_image1.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_image1.ForeColor = System.Drawing.Color.Black;
            this.lb_image1.Location = new System.Drawing.Point(115, 353);
            this.lb_image1.Name = "lb_image1";
            this.lb_image1.Size = new System.Drawing.Size(458, 12);
            this.lb_image1.TabIndex = 73;
            this.lb_image1.Text = "请选择";
            // lb_mainImage
            this.lb_mainImage.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_mainImage.ForeColor = System.Drawing.Color.Black;
            this.lb_mainImage.Location = new System.Drawing.Point(115, 327);
            this.lb_mainImage.Name = "lb_mainImage";
            this.lb_mainImage.Size = new System.Drawing.Size(458, 12);
            this.lb_mainImage.TabIndex = 72;
            this.lb_mainImage.Text = "请选择";
            // lb_business_certificate
            this.lb_business_certificate.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_business_certificate.ForeColor = System.Drawing.Color.Black;
            this.lb_business_certificate.Location = new System.Drawing.Point(115, 300);
            this.lb_business_certificate.Name = "lb_business_certificate";
            this.lb_business_certificate.Size = new System.Drawing.Size(458, 12);
            this.lb_business_certificate.TabIndex = 71;
            this.lb_business_certificate.Text = "请选择";
            // lb_licence
            this.lb_licence.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_licence.ForeColor = System.Drawing.Color.Black;
            this.lb_licence.Location = new System.Drawing.Point(115, 273);
            this.lb_licence.Name = "lb_licence";
            this.lb_licence.Size = new System.Drawing.Size(458, 12);
            this.lb_licence.TabIndex = 70;
            this.lb_licence.Text = "请选择";
            // label7
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(38, 406);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 69;
            this.label7.Text = "";
            // label6
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(38, 380);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 68;
            this.label6.Text = "";
            // label8
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(38, 353);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 64;
            this.label8.Text = "";
            // label5
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(56, 327);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 12);
            this.label5.TabIndex = 62;
            this.label5.Text = "";
            // label4
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(68, 300);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 60;
            this.label4.Text = "";
            // label3
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(0, 213);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(554, 19);
            this.label3.TabIndex = 59;
            this.label3.Text = "";
            // label1
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 193);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(554, 16);
            this.label1.TabIndex = 57;
            this.label1.Text = "";
            // dataGridView1
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(2, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(844, 187);
            this.dataGridView1.TabIndex = 56;
            // btn_onload
            this.btn_onload.ForeColor = System.Drawing.Color.Black;
            this.btn_onload.Location = new System.Drawing.Point(297, 519);
            this.btn_onload.Name = "btn_onload";
            this.btn_onload.Size = new System.Drawing.Size(117, 41);
            this.btn_onload.TabIndex = 55;
            this.btn_onload.Text = "";
            this.btn_onload.UseVisualStyleBackColor = true;
            this.btn_onload.Click += new System.EventHandler(this.btn_onload_Click);
            // label15
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(56, 273);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(59, 12);
            this.label15.TabIndex = 53;
            this.label15.Text = "";
            // openFileDialog1
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.Filter = "";
            // UUpLoadImage
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_image6);
            this.Controls.Add(this.btn_image5);
            this.Controls.Add(this.btn_role);
            this.Controls.Add(this.btn_image4);
            this.Controls.Add(this.btn_image3);
            this.Controls.Add(this.btn_image2);
            this.Controls.Add(this.btn_image1);
            this.Controls.Add(this.btn_mainImage);
            this.Controls.Add(this.btn_business_certificate);
            this.Controls.Add(this.btn_licence);
            this.Controls.Add(this.lb_image6);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.lb_image5);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lb_role);
            this.Controls.Add(this.lb_image4);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.lb_image3);
            this.Controls.Add(this.lb_image2);
            this.Controls.Add(this.lb_image1);
            this.Controls.Add(this.lb_mainImage);
            this.Controls.Add(this.lb_business_certificate);
            this.Controls.Add(this.lb_licence);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.btn_onload);
            this.Controls.Add(this.label15);
            this.Name = "UUpLoadImage";
            this.Size = new System.Drawing.Size(846, 561);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_image6;
        private System.Windows.Forms.Button btn_image5;
        private System.Windows.Forms.Button btn_role;
        private System.Windows.Forms.Button btn_image4;
        private System.Windows.Forms.Button btn_image3;
        private System.Windows.Forms.Button btn_image2;
        private System.Windows.Forms.Button btn_image1;
        private System.Windows.Forms.Button btn_mainImage;
        private System.Windows.Forms.Button btn_business_certificate;
        private System.Windows.Forms.Button btn_licence;
        private System.Windows.Forms.Label lb_image6;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lb_image5;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lb_role;
        private System.Windows.Forms.Label lb_image4;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lb_image3;
        private System.Windows.Forms.Label lb_image2;
        private System.Windows.Forms.Label lb_image1;
        private System.Windows.Forms.Label lb_mainImage;
        private System.Windows.Forms.Label lb_business_certificate;
        private System.Windows.Forms.Label lb_licence;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btn_onload;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
