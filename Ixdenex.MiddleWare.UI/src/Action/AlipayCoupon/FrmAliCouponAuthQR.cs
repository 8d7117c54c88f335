/*
 * Shows a bitmap supplied by the caller in a picture box that fills the window. The constructor
 * must run InitializeComponent first, because only then does the picture box exist to receive the
 * image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Tiger.Utility;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon
{
    public class FrmAliCouponAuthQR : FrmNewBase
    {
        /// <summary>
        /// Holds the caller's bitmap, which the form displays but does not create.
        /// </summary>
        private Bitmap _bitmap;

        /// <summary>
        /// Shows the signing QR code the editor generated for the branch.
        /// </summary>
        public FrmAliCouponAuthQR(Bitmap bitmap)
        {
            InitializeComponent();
            _bitmap = bitmap;
            // Zoom scales the image to fit the docked picture box and keeps its aspect ratio, so
            // resizing the window never distorts it.
            imgAliCouponQR.SizeMode = PictureBoxSizeMode.Zoom;
            imgAliCouponQR.Image = _bitmap;
        }
        
        /// <summary>
        /// Left empty because the image is already assigned in the constructor.
        /// </summary>
        private void FrmAliCouponAuthQR_Load(object sender, EventArgs e)
        {
          
        }


        #region 组件生成代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and this check skips
            // the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox imgAliCouponQR;
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgAliCouponQR = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgAliCouponQR)).BeginInit();
            this.SuspendLayout();
            // 
            // imgAliCouponQR
            // 
            this.imgAliCouponQR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgAliCouponQR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgAliCouponQR.Location = new System.Drawing.Point(1, 30);
            this.imgAliCouponQR.Name = "imgAliCouponQR";
            this.imgAliCouponQR.Padding = new System.Windows.Forms.Padding(3);
            this.imgAliCouponQR.Size = new System.Drawing.Size(306, 283);
            this.imgAliCouponQR.TabIndex = 1;
            this.imgAliCouponQR.TabStop = false;
            // 
            // FrmAliCouponAuthQR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BtnCloseVisible = true;
            this.BtnHelpVisible = true;
            this.BtnMinVisible = true;
            this.ClientSize = new System.Drawing.Size(308, 314);
            this.Controls.Add(this.imgAliCouponQR);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAliCouponAuthQR";
            this.Text = "请线下渠道门店打开支付宝-口碑的收银台首页，点击右上角扫一扫，对准下方二维码完成签约，签约后即可使用支付宝关联功能。";
            this.TsbVisible = true;
            this.Load += new System.EventHandler(this.FrmAliCouponAuthQR_Load);
            this.Controls.SetChildIndex(this.imgAliCouponQR, 0);
            ((System.ComponentModel.ISupportInitialize)(this.imgAliCouponQR)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
