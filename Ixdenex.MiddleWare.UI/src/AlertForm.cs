/*
 * Shows a small non-modal notice window and animates it from worker threads: it either slides up
 * into the bottom-right corner of the primary screen's working area or fades in near the centre.
 * Show sets the text, size and timings and places the form at its start point. It then starts an
 * opening thread and, if auto-close is requested, a closing thread. Every change to the form is
 * marshalled to the UI thread through SafeInvoke. The two threads share the local nowYPoint and
 * the volatile _isOpened flag, so closing begins only after opening has finished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// 弹出小窗口类
    /// </summary>
    public class AlertForm : FrmNewBase
    {
        /// <summary>
        /// 窗口显示效果。
        /// </summary>
        public enum ShowWindowType
        {
            /// <summary>
            /// 右下角弹出，在右下角上下滑动
            /// </summary>
            RightBottomUpDown = 1,

            /// <summary>
            /// 屏幕中央弹出，逐渐淡出消失
            /// </summary>
            CenterFade = 2
        }

        #region 所有字段。

        /// <summary>
        /// 是否已经打开。
        /// </summary>
        private volatile bool _isOpened;
        /// <summary>
        /// 窗口展示的纵向坐标点
        /// </summary>
        private int _showYPoint;

        /// <summary>
        /// 窗口展示的横向坐标点
        /// </summary>
        private int _showXPoint;

        /// <summary>
        /// 窗口消失，停留时间
        /// </summary>
        private int _showKeepTime;

        /// <summary>
        /// 窗口打开动画时间
        /// </summary>
        private int _showOpenTime;

        /// <summary>
        /// 窗口关闭动画时间
        /// </summary>
        private int _showCloseTime;

        /// <summary>
        /// 窗口消失，每次纵向停留时间
        /// </summary>
        private int _showKeepCloseTimeUnit;

        /// <summary>
        /// 窗口消失，每次纵向改变坐标量
        /// </summary>
        private int _showKeepClosePointUnit;

        /// <summary>
        /// Set by Show and read by both animation threads to pick the slide or fade path.
        /// </summary>
        private ShowWindowType _showType;

        #endregion

        /// <summary>
        /// 显示实例。
        /// </summary>
        /// <param name="title">提示窗口标题</param>
        /// <param name="content">提示窗口正文</param>
        /// <param name="isAutoClose">是否自动关闭提示框</param>
        /// <param name="show_type">提示框展示效果 </param>
        /// <param name="width">窗口宽度</param>
        /// <param name="height">窗口高度</param>
        /// <param name="showOpenTime">窗口打开动画时间</param>
        /// <param name="showKeepTime">窗口停留时间</param>
        /// <param name="showCloseTime">窗口关闭动画时间</param>
        public void Show(string title, string content, bool isAutoClose,int show_type, int width, int height,int showOpenTime, int showKeepTime, int showCloseTime)
        {
            // Any exception raised while setting up or starting the threads is caught and ignored,
            // so the caller gets no error.
            try
            {
                // Enum.ToObject does not check the value, so an int other than 1 or 2 is kept as
                // is and matches neither branch below.
                this._showType = (ShowWindowType) Enum.ToObject(typeof(ShowWindowType),show_type);
                //不让窗口在任务栏显示
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.Manual;
                if (content != null)
                {
                    this.tb_content.Text = content.ToString();
                }
                if (title != null)
                {
                    // The caption is always the fixed text, while the caller's title goes into the
                    // label.
                    this.Text = "提示";
                    this.lb_title.Text = title;
                }
                this.Width = width;
                this.Height = height;
                this._showOpenTime = showOpenTime;
                this._showKeepTime = showKeepTime;
                this._showCloseTime = showCloseTime;
                //计算窗口展示的纵向坐标点
                this._showYPoint = Screen.PrimaryScreen.WorkingArea.Height - this.Height;
                //计算窗口展示的横向坐标点
                this._showXPoint = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
                //需要移动的起始纵向坐标点
                int nowYPoint = Screen.PrimaryScreen.WorkingArea.Height;
                // The slide starts at the working area's bottom-right corner, just outside the
                // visible area, and the opening thread moves it up from there.
                if (this._showType == ShowWindowType.RightBottomUpDown)
                {
                    this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                }
                else if (this._showType == ShowWindowType.CenterFade)
                {
                    // Half of the free width and height puts the form in the middle when the
                    // working area starts at the origin; opacity 0 keeps it hidden until the fade
                    // begins.
                    this.Location = new System.Drawing.Point(this._showXPoint / 2, this._showYPoint / 2);
                    this.Opacity = 0;
                }
                // This non-modal Show returns at once, so the form gets a handle before the
                // threads below check IsHandleCreated.
                this.Show();

                //开启线程体验动画效果
                new System.Threading.Thread(() =>
                {
                    // Opening thread; it sleeps one time unit per step, and Invoke blocks until
                    // the UI thread has run the step, so the shared loop variable i read inside
                    // the delegate is the current value.
                    ShowWindowType typeTemp = this._showType;
                    //展示，打开
                    if (typeTemp == ShowWindowType.RightBottomUpDown)
                    {
                        // Uses the height argument, not this.Height; each of the height_unit + 1
                        // steps raises the form by one point unit, so height 200 with unit 10
                        // gives 21 steps.
                        int height_unit = height / this._showKeepClosePointUnit;
                        for (int i = height_unit; i >= 0; i--)
                        {
                            Thread.Sleep(this._showKeepCloseTimeUnit);
                            if (this.IsHandleCreated)
                                this.SafeInvoke(new MethodInvoker(() =>
                                    {
                                        if (i == 0)
                                        {
                                            // The last step (i == 0) marks the form as opened,
                                            // which releases the waiting close thread.
                                            this._isOpened = true;
                                        }
                                        // nowYPoint is shared with the close thread, which
                                        // continues from wherever the slide-in stopped.
                                        nowYPoint = nowYPoint - this._showKeepClosePointUnit;
                                        this.Location = new System.Drawing.Point(this._showXPoint, nowYPoint);
                                        this.Refresh();
                                    }));
                        }
                    }
                    else if (typeTemp == ShowWindowType.CenterFade)
                    {
                        // Example: showOpenTime 500 and a time unit of 50 give 10, so i runs 0..10
                        // and opacity rises 0, 0.1, ... 1.0.
                        int sleepOpenNumber = showOpenTime / this._showKeepCloseTimeUnit;
                        double changeOpcation = 0;
                        for (int i = 0; i <= sleepOpenNumber; i++)
                        {
                            Thread.Sleep(this._showKeepCloseTimeUnit);
                            if (this.IsHandleCreated)
                                this.SafeInvoke(new MethodInvoker(() =>
                                    {
                                        // 随着时间的增加逐渐减少透明度显示出来
                                        changeOpcation = (float)i / (float)sleepOpenNumber;
                                        //当到下降的次数时候。表示窗口已经打开了。
                                        if (changeOpcation >= 1)
                                        {
                                            changeOpcation = 1;
                                            this._isOpened = true;
                                        }
                                        this.Opacity = changeOpcation;
                                        this.Refresh();
                                    }));
                        }
                    }
                }).Start();

                #region 执行关闭
                // Without auto-close the form stays open until it is closed or disposed in some
                // other way.
                if (isAutoClose)
                {
                    new System.Threading.Thread(() =>
                    {
                        // Closing waits until the open animation sets the opened flag on its final
                        // step, or until the form is disposed. Only then does the keep time start counting.
                        while (!this._isOpened && !this.IsDisposed)
                        {
                            Thread.Sleep(this._showKeepCloseTimeUnit);
                        }
                        // The keep time is measured from the moment the open animation finished,
                        // not from the call to Show.
                        Thread.Sleep(this._showKeepTime);
                        ShowWindowType typeTemp = this._showType;
                        if (typeTemp == ShowWindowType.RightBottomUpDown)
                        {
                            // Slides back down with the same step count as the opening; on the
                            // final step i == reduceHeight the form is disposed.
                            int reduceHeight = height / this._showKeepClosePointUnit;
                            for (int i = 0; i <= reduceHeight; i++)
                            {
                                Thread.Sleep(this._showKeepCloseTimeUnit);
                                if (this.IsHandleCreated)
                                    this.SafeInvoke(new MethodInvoker(() =>
                                        {
                                            if (i == reduceHeight)
                                            {
                                                this.Location = new System.Drawing.Point(this._showXPoint, nowYPoint);
                                                this.Dispose();
                                            }
                                            nowYPoint = nowYPoint + this._showKeepClosePointUnit;
                                            this.Location = new System.Drawing.Point(this._showXPoint, nowYPoint);
                                            this.Refresh();
                                        }));
                            }
                        }
                        else if (typeTemp == ShowWindowType.CenterFade)
                        {
                            //关闭计算，显示完成后执行关闭
                            int sleepCloseNumber = showCloseTime / this._showKeepCloseTimeUnit;
                            double changeOpcation = 1;
                            for (int i = sleepCloseNumber; i >= 0; i--)
                            {
                                Thread.Sleep(this._showKeepCloseTimeUnit);
                                if (this.IsHandleCreated)
                                    this.SafeInvoke(new MethodInvoker(() =>
                                        {
                                            // The zero check means a close time shorter than one
                                            // unit fades straight to 0 instead of dividing by
                                            // zero.
                                            changeOpcation = sleepCloseNumber == 0 ? 0 : (float) i/(float) sleepCloseNumber;
                                            if (changeOpcation <= 0)
                                            {
                                                changeOpcation = 0;
                                                this._isOpened = false;
                                                this.Dispose();
                                            }
                                            this.Opacity = changeOpcation;
                                            this.Refresh();
                                        }));
                            }
                        }
                    }).Start();
                }
                #endregion
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs the delegate synchronously on the UI thread. Invoke throws ObjectDisposedException
        /// or InvalidOperationException once the form is disposed or has no handle; both are
        /// swallowed, so a step that races with disposal is silently dropped.
        /// </summary>
        private void SafeInvoke(MethodInvoker action)
        {
            try
            {
                this.Invoke(action);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        #region 系统控件实现

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; it is disposed only on an explicit
            // dispose, and the base form then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertForm));
            this.lb_title = new System.Windows.Forms.Label();
            this.tb_content = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // lb_title
            // 
            this.lb_title.BackColor = System.Drawing.Color.White;
            this.lb_title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb_title.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_title.Location = new System.Drawing.Point(1, 28);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(297, 34);
            this.lb_title.TabIndex = 0;
            this.lb_title.Text = "提示信息";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tb_content
            // 
            this.tb_content.BackColor = System.Drawing.Color.White;
            this.tb_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_content.Location = new System.Drawing.Point(1, 62);
            this.tb_content.Name = "tb_content";
            this.tb_content.ReadOnly = true;
            this.tb_content.Size = new System.Drawing.Size(297, 154);
            this.tb_content.TabIndex = 2;
            this.tb_content.Text = "";
            // 
            // AlertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BtnCloseVisible = true;
            this.BtnHelpVisible = true;
            this.BtnMinVisible = true;
            this.ClientSize = new System.Drawing.Size(299, 217);
            this.Controls.Add(this.tb_content);
            this.Controls.Add(this.lb_title);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AlertForm";
            this.Text = "AlertForm";
            this.TsbVisible = true;
            this.Controls.SetChildIndex(this.lb_title, 0);
            this.Controls.SetChildIndex(this.tb_content, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region 所有控件的定义

        /// <summary>
        /// 所有控件
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Title label, docked at the top; Show fills it from the title argument.
        /// </summary>
        private System.Windows.Forms.Label lb_title;
        /// <summary>
        /// Read-only rich text box that fills the rest of the client area and shows the content
        /// text.
        /// </summary>
        private System.Windows.Forms.RichTextBox tb_content;
        #endregion

        #endregion
    }
}
