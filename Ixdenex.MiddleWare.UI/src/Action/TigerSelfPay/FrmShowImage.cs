/*
 * Loads image bytes into a picture box inside the scrolling panel; the designer layout is built
 * first, then the image is decoded from a memory stream.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    /// <summary>
    /// Window with a scrollable panel holding a picture box; panel1 scrolls once content exceeds
    /// its 624x250 area.
    /// </summary>
    public class FrmShowImage : FrmNewBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Shows one stored banner image (UBanner's preview); the picture box takes the image's
        /// size, so the panel scrolls over a large one.
        /// </summary>
        public FrmShowImage(byte[] img)
        {
            InitializeComponent();
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            // The stream stays open, which Image.FromStream needs for the image's lifetime; null
            // bytes throw from the MemoryStream constructor, and unreadable image data throws
            // ArgumentException.
            pictureBox1.Image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(img));
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new System.Windows.Forms.Panel();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            panel1.AutoScroll = true;
            panel1.AutoScrollMinSize = new System.Drawing.Size(100, 200);
            panel1.Controls.Add(pictureBox1);
            panel1.Location = new System.Drawing.Point(1, 30);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(624, 250);
            panel1.TabIndex = 1;
            pictureBox1.Location = new System.Drawing.Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(591, 217);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BtnCloseVisible = true;
            BtnHelpVisible = true;
            BtnMinVisible = true;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(panel1);
            Name = "FrmShowImage";
            Text = "FrmShowImage";
            TsbVisible = true;
            Controls.SetChildIndex(panel1, 0);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
