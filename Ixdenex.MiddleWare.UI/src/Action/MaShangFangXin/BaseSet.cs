/*
 * Defines a base user control that carries a parent form ID and references to other controls, and
 * a borderless loading form that shows a single label. The loading form sits at the center of the
 * screen and is 90% opaque. SetText updates the label from any thread by going through Invoke when
 * the caller is not on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    public partial class UBaseSet : UserControl
    {

        /// <summary>
        /// 窗体的父级窗体ID
        /// </summary>
        public int FormID { get; set; }

        /// <summary>
        /// 窗体的上一个窗口
        /// </summary>
        protected UserControl lastCC;
        /// <summary>
        /// 窗体出去之前分配置数据
        /// </summary>
        protected UserControl whoCC { get; set; }
    }

    /// <summary>
    /// 用于提示性窗口 简单的label
    /// </summary>
    public partial class LoadingForm : Form
    {
        public LoadingForm()
        {
            this.InitializeComponent();

            //窗体属性
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = System.Drawing.Color.White;
            this.Opacity = 0.90;
            this.Size = new System.Drawing.Size(380, 100);

            // The label is built after InitializeComponent, so SetText does nothing until this
            // point has run.
            this.label = new Label
            {
                Text = "label",
                AutoSize = true,
                Location = new System.Drawing.Point(40, 40),
                Font = new System.Drawing.Font("微软雅黑", 12F)
            };
            this.Controls.Add(label);
        }

        private Label label;
        /// <summary>
        /// 设置提示内容
        /// </summary>
        public void SetText(string text)
        {
            if (label == null) return;
            if (this.InvokeRequired)//如果调用控件是在不同的线程中
            {
                // Invoke blocks the calling thread until the UI thread has set the text.
                this.Invoke(new MethodInvoker(
                    delegate()
                    {
                        this.label.Text = text;
                    }
                    ));
                return;
            }
            try
            {
                this.label.Text = text;
            }
            catch (Exception)
            {
                // The retry runs only if the call is now cross-thread. Otherwise the exception is
                // dropped and the label keeps its previous text.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        delegate()
                        {
                            this.label.Text = text;
                        }
                        ));
                }
            }
        }
    }
}
