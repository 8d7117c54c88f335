/*
 * A borderless WinForms base window that draws its own blue title bar with help, minimize, a
 * hidden maximize and close buttons, moves the window when that bar is dragged, and paints a
 * one-pixel frame around itself. Closing a visible, non-modal window hides it behind a tray icon
 * unless canExit has been set by BtnCloseIsExit, a session-end query or the tray's quit item,
 * which ends the process. CreateThreadByBusiness runs a business callback on a new thread while an
 * embedded progress form sits over the window. The display callback and the removal of the
 * progress form are then marshalled back to the UI thread with Invoke. The constructor that takes
 * a flag also builds the title from the assembly file version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using System.Threading;
using Tiger.Utility;
using System.Diagnostics;

namespace Ixdenex.MiddleWare.UI
{
    public class FrmNewBase : Form
    {
        #region 常量定义

        /// <summary>
        /// Win32 values used by pan_frm_tab_MouseDown: SC_MOVE plus HTCAPTION gives 0xF012 as the
        /// WM_SYSCOMMAND wParam, which starts a system move of the window from the custom title
        /// bar.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        #endregion

        #region 变量定义
        //关闭时是否直接退出系统标记

        private bool canExit;
        /// <summary>
        /// Name of the progress form that OpenProcessBar last added to Controls; CloseProcessBar
        /// and CreateThreadByBusiness look it up under this key.
        /// </summary>
        string ProcessBarName = "";
        public string CurrentVersionNoInfo;
        public string CurrentMainVersionNo;
        public string CurrentLineVersionNo;
        public string CurrentBuildNumber;
        /// <summary>
        /// Default title text; the constructor that takes a flag replaces it with the version
        /// string when the assembly carries a file version attribute.
        /// </summary>
        public string title = "配药交互系统";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pan_frm_main_tab;
        private System.Windows.Forms.Panel pan_frm_pan_right;
        private System.Windows.Forms.PictureBox pic_frm_close;
        private System.Windows.Forms.PictureBox pic_frm_max;
        private System.Windows.Forms.PictureBox pic_frm_min;
        private System.Windows.Forms.PictureBox pic_frm_help;
        private System.Windows.Forms.Label lb_frm_title;
        private System.Windows.Forms.Panel pan_frm_pan_left;
        private System.Windows.Forms.ContextMenuStrip cmsNotify;
        private System.Windows.Forms.ToolStripMenuItem miOpenFrm;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem miQuit;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip help_menu;
        private System.Windows.Forms.ToolStripMenuItem tsb_current_version_info;
        private System.Windows.Forms.ToolStripMenuItem tsb_newVersion;
        private System.Windows.Forms.ToolStripMenuItem tsp_download_file;

        #endregion

        #region Api

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        #endregion

        #region 属性

        /// <summary>
        /// 窗体菜单区域显示与否
        /// </summary>
        public bool TsbVisible
        {
            // Hides or shows the whole title bar, taking the drag area and all the buttons with
            // it.
            get { return pan_frm_main_tab.Visible; }
            set { pan_frm_main_tab.Visible = value; }
        }
        [Description("关闭按钮是否直接退出")]
        public bool BtnCloseIsExit
        {
            // When true, the close button and FormClosing let the window really close instead of
            // hiding it to the tray.
            get { return canExit; }
            set { canExit = value; }
        }
        /// <summary>
        /// 是否显示关闭按钮
        /// </summary>
        [Description("是否显示关闭按钮")]
        public bool BtnCloseVisible
        {
            get { return pic_frm_close.Visible; }
            set { pic_frm_close.Visible = value; }
        }

        /// <summary>
        /// 是否显示最小化按钮
        /// </summary>
        [Description("是否显示最小化按钮")]
        public bool BtnMinVisible
        {
            get { return pic_frm_min.Visible; }
            set { pic_frm_min.Visible = value; }
        }

        /// <summary>
        /// 是否显示帮助按钮
        /// </summary>
        [Description("是否显示帮助按钮")]
        public bool BtnHelpVisible
        {
            get { return pic_frm_help.Visible; }
            set { pic_frm_help.Visible = value; }
        }

        /// <summary>
        /// 窗体title
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The border style is None, so no native caption is drawn; the label is the
                // visible title and must be kept in step with Text.
                this.lb_frm_title.Text = value;
                base.Text = value;
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmNewBase(bool isShowNotifyIcon)
        {
            InitializeComponent();

            //设计模式下不获取数据
            if (this.DesignMode)
            {
                // In the designer the version lookup and its message boxes are skipped.
                return;
            }

            #region 加载菜单项

            try
            {
                // Reads the file version of the executing assembly, which is the assembly
                // containing this class.
                var vart = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                if (vart.Length > 0)
                {
                    System.Reflection.AssemblyFileVersionAttribute attr = (AssemblyFileVersionAttribute)vart[0];
                    this.CurrentVersionNoInfo = attr.Version;
                    // Main part runs up to the second dot. For "1.2.34567.89": the first dot is at
                    // 1, the next at 3, so main is "1.2"; line is Substring(4, 5) = "34567"; build
                    // is Substring(3 + 7 = 10) = "89". A version with fewer than two dots, or too
                    // few characters after them, throws and is reported by the catch below.
                    this.CurrentMainVersionNo = CurrentVersionNoInfo.Substring(0, CurrentVersionNoInfo.IndexOf(".", CurrentVersionNoInfo.IndexOf(".") + 1));
                    this.CurrentLineVersionNo = CurrentVersionNoInfo.Substring(CurrentMainVersionNo.Length + 1, 5);
                    CurrentBuildNumber = CurrentVersionNoInfo.Substring(CurrentMainVersionNo.Length + 5 + 2);
                    // With the example above, the title becomes "版本号:1.2 34567_89".
                    title = "版本号:" + CurrentMainVersionNo + " " + CurrentLineVersionNo+"_" + CurrentBuildNumber;
                }
                else
                {
                    // Without the attribute, the default title is kept and is still applied below.
                    MessageBox.Show(@"文件结构不正确,或程序版本被修改,请重新获取新版程序!");
                }
                // The designer makes the tray icon visible, so this argument decides whether it
                // stays shown.
                this.notifyIcon1.Visible = isShowNotifyIcon;
                notifyIcon1.Text = title;
                lb_frm_title.Text = title;
                this.TopMost = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("菜单栏数据加载错误:\t" + ex.ToString());
            }
            #endregion
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public FrmNewBase()
        {
            // Here the title label and tray tooltip keep their designer text, and the tray icon
            // stays visible as InitializeComponent set it.
            InitializeComponent();
        }
        #endregion

        #region 窗体 button,事件响应函数

        /// <summary>
        /// 最小化button 响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void pic_frm_min_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// 关闭button 响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_frm_close_Click(object sender, EventArgs e)
        {
            // With canExit false a visible window that is not a modal dialog goes to the tray
            // instead of closing; a dialog closes and hands back its DialogResult.
            if (!canExit && !this.Modal)
            {
                if (this.Visible)
                {
                    this.ShowNotify(null);
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }


        /// <summary>
        /// 窗体拖动 鼠标按下判断
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pan_frm_tab_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse capture taken by the label or panel on mouse down is released so the system
            // move loop started by SendMessage can follow the mouse.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// 窗体Paint 事件，绘制窗体边框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmLineBase_Paint(object sender, PaintEventArgs e)
        {
            #region 画线
            // Draws the frame in the same blue as the title bar; the form's padding of 1 on the
            // left, right and bottom keeps child controls off those pixels. The right and bottom
            // lines use Width - 1 and Height - 1 because those are the last pixel positions.
            Pen pen = new Pen(new SolidBrush(Color.FromArgb(43, 174, 242)));
            //设置笔样式 为实线
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            //顶部横线
            e.Graphics.DrawLine(pen, 0, 0, this.Width, 0);
            //左侧竖线
            e.Graphics.DrawLine(pen, 0, 0, 0, this.Height);
            //底部横线
            e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
            //右侧竖线
            e.Graphics.DrawLine(pen, this.Width - 1, 0, this.Width - 1, this.Height - 1);
            #endregion
        }

        /// <summary>
        /// 系统注销或关机时允许退出
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x0011)//如果m.Msg的值为0x0011（WM_QUERYENDSESSION）则允许关闭当前窗体
            {
                // Setting canExit before base processing means the close button and
                // FrmMain_FormClosing no longer turn a close into a tray hide.
                this.canExit = true;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 关闭按钮，是显示还是退出
        /// </summary>
        /// <param name="tooltip"></param>
        public void ShowNotify(string tooltip)
        {
            // The tooltip argument is not read; the tray text always comes from title. When
            // Program.IsDoubleRun is true, the window is only hidden, or the process ends if the
            // tray icon is visible. Otherwise the icon is shown so the window can be brought back.
            this.Hide();
            if (Program.IsDoubleRun)
            {
                if (this.notifyIcon1.Visible)
                {
                    // Ends the whole process, not just this window.
                    Environment.Exit(0);
                }
            }
            else
            {
                this.notifyIcon1.Text = this.title;
                this.Hide();
                this.notifyIcon1.Visible = true;
            }
        }

        public void HideNotify()
        {
            // The window is shown again, but the tray icon is only hidden when Program.IsDoubleRun
            // is false.
            this.Show();
            if (!Program.IsDoubleRun)
            {
                this.notifyIcon1.Visible = false;
            }

        }

        /// <summary>
        /// Both Click and MouseClick are wired, so one click runs ShowNotify from each handler;
        /// double-click handlers bring the window back through HideNotify.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            this.ShowNotify(null);
        }
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            this.ShowNotify(null);
        }
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.HideNotify();
        }
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.HideNotify();
        }

        /// <summary>
        /// canExit is set and the icon hidden before the process exit, so nothing is left in the
        /// tray.
        /// </summary>
        private void QuitApp()
        {
            this.canExit = true;
            this.notifyIcon1.Visible = false;
            Environment.Exit(0);
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a visible window is turned into a tray hide; a close on a hidden window, on a
            // modal dialog (its DialogResult goes back to ShowDialog), or with canExit set, goes ahead.
            if (this.Visible)
            {
                if (this.canExit || this.Modal)
                {
                    return;
                }
                // Cancelling here keeps the main window alive, so the only ways out are QuitApp, a
                // shutdown, or BtnCloseIsExit.
                e.Cancel = true;
                this.ShowNotify(null);
            }
        }
        private void miOpenFrm_Click(object sender, EventArgs e)
        {
            this.HideNotify();
        }
        private void miQuit_Click(object sender, EventArgs e)
        {
            // Quitting needs confirmation; Button2 makes "No" the default answer.
            if (MessageBox.Show("关闭本窗体将退出应用程序,是否关闭本窗体?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                this.QuitApp();
            }
        }
        #endregion

        #region 进度条方法

        /// <summary>
        /// 打开进度条方法
        /// </summary>
        private void OpenProcessBar()
        {
            // The progress form is embedded as a child control: with TopLevel false it can be
            // added to Controls and moves with this window.
            var pb = new ProcessBar();

            pb.TopLevel = false;
            pb.TopMost = true;
            // The name is recorded before the form is added, because later lookups in Controls use
            // it as the key.
            ProcessBarName = pb.Name;

            // Centered in the window: a 516-wide window and a 300-wide bar give x = (516 - 300) /
            // 2 = 108.
            pb.Location = new System.Drawing.Point((this.Size.Width - pb.Width) / 2,
                (this.Size.Height - pb.Height) / 2);
            this.Controls.Add(pb);
            pb.Show();
            pb.Focus();
            pb.BringToFront();
        }

        /// <summary>
        /// 关闭进度条方法
        /// </summary>
        private void CloseProcessBar()
        {
            // Closing the child form disposes it, which takes it out of Controls, so the guard in
            // CreateThreadByBusiness lets the next run start.
            if (this.Controls.ContainsKey(ProcessBarName))
            {
                (Controls[ProcessBarName] as Form).Close();
            }
        }

        #endregion

        #region 调用业务 + 数据回显方法开启一个线程

        public void CreateThreadByBusiness(EventHandler businessEvent, EventHandler uiEvent)
        {
            // A progress form still in Controls means a run is in progress; a second request is
            // refused with a message.
            if (this.Controls.ContainsKey(ProcessBarName))
            {
                MessageBox.Show("正在执行该业务,请稍候!");
                return;
            }
            this.OpenProcessBar();
            // The progress form is opened on the UI thread first; the business and display work
            // then runs on a separate thread, so the UI stays responsive.
            Thread thread = new Thread(() => this.DelegateOfGetData(businessEvent, uiEvent));
            thread.Start();
        }

        /// <summary>
        /// 开启线程执行调用业务+数据回显方法
        /// </summary>
        /// <param name="businessEvent">业务数据</param>
        /// <param name="uiEvent">回显方法</param>
        private void DelegateOfGetData(EventHandler businessEvent, EventHandler uiEvent)
        {
            try
            {
                //执行要开线程的业务方法
                GlobalHelper._GlobalState = true;
                // Success is read from GlobalHelper._GlobalState. It is set true just before the
                // call, so the display callback runs unless the business call leaves it false, in
                // which case _GlobalMsg is shown instead. Both callbacks get null sender and
                // arguments.
                if (businessEvent != null) businessEvent(null, null);
                //数据获取成功,进行数据回显
                if (GlobalHelper._GlobalState)
                {
                    //回显方法不为空,执行回显方法
                    if ((uiEvent != null) && this.IsHandleCreated)
                        this.Invoke(new MethodInvoker(() => { uiEvent(null, null); }));
                }
                else
                {
                    //数据获取失败
                    MessageBox.Show(@"线程执行业务出错,原始业务错误信息:" + GlobalHelper._GlobalMsg);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(@"线程执行业务出错,原始业务错误信息:" + ex.ToString());
            }
            finally
            {
                // Runs after success, failure or exception. CloseProcessBar touches Controls, so
                // it is invoked on the UI thread, and only when the window handle still exists.
                if (this.IsHandleCreated)
                    this.Invoke(new MethodInvoker(() => { CloseProcessBar(); }));
            }
        }


        #endregion

        #region 版本号

        /// <summary>
        /// 菜单项  CurrentVersion 响应
        /// </summary>
        private void tsb_CurrentVersion_Click(object sender, EventArgs e)
        {
            // The dialog gets the menu item's text and is centered over this window: a window at
            // top 100, height 300 and a dialog of height 200 give top 100 + 50 = 150.
            FrmCurrentVersionInfo frm = new FrmCurrentVersionInfo(tsb_current_version_info.Text);
            frm.Top = this.Top + (this.Height - frm.Height) / 2;
            frm.Left = this.Left + (this.Width - frm.Width) / 2;
            frm.ShowDialog();
        }

        /// <summary>
        /// 菜单项  NewVersion 响应
        /// </summary>
        private void tsb_newVersion_Click(object sender, EventArgs e)
        {
            FrmNewVersionInfo frm = new FrmNewVersionInfo(tsb_newVersion.Text);
            frm.Top = this.Top + (this.Height - frm.Height) / 2;
            frm.Left = this.Left + (this.Width - frm.Width) / 2;
            frm.ShowDialog();
        }

        #endregion

        #region 帮助

        private void pic_frm_help_Click(object sender, EventArgs e)
        {
            // The menu opens 27 pixels lower, below the title bar, and moves 27 pixels left for
            // each hidden minimize or maximize button. With the designer default of maximize
            // hidden that is 27, or 54 if minimize is hidden too.
            Point xy = pic_frm_help.PointToScreen(pic_frm_help.Location);
            xy.Y = xy.Y + 27;
            if (!pic_frm_min.Visible)
            {
                xy.X = xy.X - 27;
            }
            if (!pic_frm_max.Visible)
            {
                xy.X = xy.X - 27;
            }
            help_menu.Show(xy);
        }

        /// <summary>
        /// 下载地址链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsp_download_file_Click(object sender, EventArgs e)
        {
            try
            {
                // Hands the download address to the system's default handler; any failure to start
                // it is shown as a message rather than thrown.
                Process.Start("http://download.example/");
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"打开文件失败,失败原因是:" + ex.Message);
            }
        }

        #endregion

        #region 窗体设计器生成的代码

        /// <summary>
        /// components owns the tray icon and both context menus, so disposing it also removes the
        /// tray icon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the title label and both side panels start a window drag on MouseDown,
        /// maximize starts hidden, the tray icon starts visible, and the FormClosing and Paint
        /// handlers that drive tray hiding and the frame are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewBase));
            this.pan_frm_main_tab = new System.Windows.Forms.Panel();
            this.lb_frm_title = new System.Windows.Forms.Label();
            this.pan_frm_pan_left = new System.Windows.Forms.Panel();
            this.pan_frm_pan_right = new System.Windows.Forms.Panel();
            this.pic_frm_help = new System.Windows.Forms.PictureBox();
            this.help_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsb_current_version_info = new System.Windows.Forms.ToolStripMenuItem();
            this.tsb_newVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.pic_frm_min = new System.Windows.Forms.PictureBox();
            this.pic_frm_max = new System.Windows.Forms.PictureBox();
            this.pic_frm_close = new System.Windows.Forms.PictureBox();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsNotify = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miOpenFrm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsp_download_file = new System.Windows.Forms.ToolStripMenuItem();
            this.pan_frm_main_tab.SuspendLayout();
            this.pan_frm_pan_right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_help)).BeginInit();
            this.help_menu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_max)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_close)).BeginInit();
            this.cmsNotify.SuspendLayout();
            this.SuspendLayout();
            // 
            // pan_frm_main_tab
            // 
            this.pan_frm_main_tab.BackColor = System.Drawing.Color.FromArgb(43, 174, 242);
            this.pan_frm_main_tab.Controls.Add(this.lb_frm_title);
            this.pan_frm_main_tab.Controls.Add(this.pan_frm_pan_left);
            this.pan_frm_main_tab.Controls.Add(this.pan_frm_pan_right);
            this.pan_frm_main_tab.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan_frm_main_tab.ForeColor = System.Drawing.Color.FromArgb(43, 174, 242);
            this.pan_frm_main_tab.Location = new System.Drawing.Point(1, 0);
            this.pan_frm_main_tab.Name = "pan_frm_main_tab";
            this.pan_frm_main_tab.Padding = new System.Windows.Forms.Padding(2);
            this.pan_frm_main_tab.Size = new System.Drawing.Size(514, 30);
            this.pan_frm_main_tab.TabIndex = 0;
            // 
            // lb_frm_title
            // 
            this.lb_frm_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_frm_title.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            this.lb_frm_title.ForeColor = System.Drawing.Color.White;
            this.lb_frm_title.Location = new System.Drawing.Point(27, 2);
            this.lb_frm_title.Name = "lb_frm_title";
            this.lb_frm_title.Size = new System.Drawing.Size(374, 26);
            this.lb_frm_title.TabIndex = 3;
            this.lb_frm_title.Text = "配药交互系统";
            this.lb_frm_title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_frm_title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pan_frm_tab_MouseDown);
            // 
            // pan_frm_pan_left
            // 
            this.pan_frm_pan_left.BackgroundImage = global::Ixdenex.MiddleWare.UI.Properties.Resources.IxdenexSvr;
            this.pan_frm_pan_left.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pan_frm_pan_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.pan_frm_pan_left.Location = new System.Drawing.Point(2, 2);
            this.pan_frm_pan_left.Margin = new System.Windows.Forms.Padding(5);
            this.pan_frm_pan_left.Name = "pan_frm_pan_left";
            this.pan_frm_pan_left.Padding = new System.Windows.Forms.Padding(5);
            this.pan_frm_pan_left.Size = new System.Drawing.Size(25, 26);
            this.pan_frm_pan_left.TabIndex = 2;
            this.pan_frm_pan_left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pan_frm_tab_MouseDown);
            // 
            // pan_frm_pan_right
            // 
            this.pan_frm_pan_right.Controls.Add(this.pic_frm_help);
            this.pan_frm_pan_right.Controls.Add(this.pic_frm_min);
            this.pan_frm_pan_right.Controls.Add(this.pic_frm_max);
            this.pan_frm_pan_right.Controls.Add(this.pic_frm_close);
            this.pan_frm_pan_right.Dock = System.Windows.Forms.DockStyle.Right;
            this.pan_frm_pan_right.Location = new System.Drawing.Point(401, 2);
            this.pan_frm_pan_right.Name = "pan_frm_pan_right";
            this.pan_frm_pan_right.Size = new System.Drawing.Size(111, 26);
            this.pan_frm_pan_right.TabIndex = 1;
            this.pan_frm_pan_right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pan_frm_tab_MouseDown);
            // 
            // pic_frm_help
            // 
            this.pic_frm_help.ContextMenuStrip = this.help_menu;
            this.pic_frm_help.Dock = System.Windows.Forms.DockStyle.Right;
            this.pic_frm_help.ErrorImage = ((System.Drawing.Image)(resources.GetObject("pic_frm_help.ErrorImage")));
            this.pic_frm_help.Image = global::Ixdenex.MiddleWare.UI.Properties.Resources.帮_助;
            this.pic_frm_help.Location = new System.Drawing.Point(3, 0);
            this.pic_frm_help.Name = "pic_frm_help";
            this.pic_frm_help.Size = new System.Drawing.Size(27, 26);
            this.pic_frm_help.TabIndex = 2;
            this.pic_frm_help.TabStop = false;
            this.pic_frm_help.Click += new System.EventHandler(this.pic_frm_help_Click);
            // 
            // help_menu
            // 
            this.help_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_current_version_info,
            this.tsb_newVersion,
            this.tsp_download_file});
            this.help_menu.Name = "help_menu";
            this.help_menu.Size = new System.Drawing.Size(181, 92);
            // 
            // tsb_current_version_info
            // 
            this.tsb_current_version_info.Name = "tsb_current_version_info";
            this.tsb_current_version_info.Size = new System.Drawing.Size(180, 22);
            this.tsb_current_version_info.Text = "当前版本";
            this.tsb_current_version_info.Click += new System.EventHandler(this.tsb_CurrentVersion_Click);
            // 
            // tsb_newVersion
            // 
            this.tsb_newVersion.Name = "tsb_newVersion";
            this.tsb_newVersion.Size = new System.Drawing.Size(180, 22);
            this.tsb_newVersion.Text = "最新版本";
            this.tsb_newVersion.Click += new System.EventHandler(this.tsb_newVersion_Click);
            // 
            // pic_frm_min
            // 
            this.pic_frm_min.Dock = System.Windows.Forms.DockStyle.Right;
            this.pic_frm_min.ErrorImage = global::Ixdenex.MiddleWare.UI.Properties.Resources.最小化;
            this.pic_frm_min.Image = global::Ixdenex.MiddleWare.UI.Properties.Resources.最小化;
            this.pic_frm_min.Location = new System.Drawing.Point(30, 0);
            this.pic_frm_min.Name = "pic_frm_min";
            this.pic_frm_min.Size = new System.Drawing.Size(27, 26);
            this.pic_frm_min.TabIndex = 1;
            this.pic_frm_min.TabStop = false;
            this.pic_frm_min.Click += new System.EventHandler(this.pic_frm_min_Click);
            // 
            // pic_frm_max
            // 
            this.pic_frm_max.Dock = System.Windows.Forms.DockStyle.Right;
            this.pic_frm_max.ErrorImage = global::Ixdenex.MiddleWare.UI.Properties.Resources.最大化;
            this.pic_frm_max.Image = ((System.Drawing.Image)(resources.GetObject("pic_frm_max.Image")));
            this.pic_frm_max.Location = new System.Drawing.Point(57, 0);
            this.pic_frm_max.Name = "pic_frm_max";
            this.pic_frm_max.Size = new System.Drawing.Size(27, 26);
            this.pic_frm_max.TabIndex = 1;
            this.pic_frm_max.TabStop = false;
            this.pic_frm_max.Visible = false;
            // 
            // pic_frm_close
            // 
            this.pic_frm_close.Dock = System.Windows.Forms.DockStyle.Right;
            this.pic_frm_close.ErrorImage = ((System.Drawing.Image)(resources.GetObject("pic_frm_close.ErrorImage")));
            this.pic_frm_close.Image = ((System.Drawing.Image)(resources.GetObject("pic_frm_close.Image")));
            this.pic_frm_close.Location = new System.Drawing.Point(84, 0);
            this.pic_frm_close.Name = "pic_frm_close";
            this.pic_frm_close.Size = new System.Drawing.Size(27, 26);
            this.pic_frm_close.TabIndex = 0;
            this.pic_frm_close.TabStop = false;
            this.pic_frm_close.Click += new System.EventHandler(this.pic_frm_close_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.cmsNotify;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "配药中间件";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // cmsNotify
            // 
            this.cmsNotify.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpenFrm,
            this.toolStripMenuItem2,
            this.miQuit});
            this.cmsNotify.Name = "cmsNotify";
            this.cmsNotify.Size = new System.Drawing.Size(155, 54);
            // 
            // miOpenFrm
            // 
            this.miOpenFrm.Name = "miOpenFrm";
            this.miOpenFrm.Size = new System.Drawing.Size(154, 22);
            this.miOpenFrm.Text = "打开主窗体";
            this.miOpenFrm.Click += new System.EventHandler(this.miOpenFrm_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(151, 6);
            // 
            // miQuit
            // 
            this.miQuit.Name = "miQuit";
            this.miQuit.Size = new System.Drawing.Size(154, 22);
            this.miQuit.Text = "退出系统";
            this.miQuit.Click += new System.EventHandler(this.miQuit_Click);
            // 
            // tsp_download_file
            // 
            this.tsp_download_file.Name = "tsp_download_file";
            this.tsp_download_file.Size = new System.Drawing.Size(180, 22);
            this.tsp_download_file.Text = "下载地址";
            this.tsp_download_file.Click += new System.EventHandler(this.tsp_download_file_Click);
            // 
            // FrmNewBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(516, 287);
            this.Controls.Add(this.pan_frm_main_tab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmNewBase";
            this.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "配药中间件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmLineBase_Paint);
            this.pan_frm_main_tab.ResumeLayout(false);
            this.pan_frm_pan_right.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_help)).EndInit();
            this.help_menu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_max)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frm_close)).EndInit();
            this.cmsNotify.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
