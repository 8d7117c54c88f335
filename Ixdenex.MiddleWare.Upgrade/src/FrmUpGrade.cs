/*
 * Replaces the application's files in its own directory from an update archive, showing progress
 * in a borderless window. On load, a worker thread runs Updates. It kills a fixed list of
 * processes whose executable path contains the application directory, then extracts ZtUpdate.zip
 * into the Update folder. Next it deletes old files and folders that share a name with extracted
 * ones, moves the extracted entries into place, starts Controller.exe and ends its own process.
 * The worker sets the shared progress fields and Message, then calls Invoke with setvalue so
 * SetControlValue copies them to the controls on the UI thread. On failure it shows the error and
 * a retry button, and a fifteen-second countdown restarts the run unless the user retries first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using System.Diagnostics;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.IO;

namespace Ixdenex.MiddleWare.Upgrade
{
    public class FrmUpGrade : Form
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// 设置在其上托管对话框控件的对话框拖拽（注：因为窗口去掉了边框，窗口就不能被拖动，可以在其上托管的签控件的 MouseDown 事件中添加如下代码：）
        /// </summary>
        [DllImport("user32.dll")]
        extern public static bool ReleaseCapture();

        [DllImport("user32.dll")]
        public extern static bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        void toolStrip2_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            // Releasing mouse capture and sending WM_SYSCOMMAND with SC_MOVE + HTCAPTION (0xF010 +
            // 0x0002 = 0xF012) starts the system move loop, so the borderless window can be
            // dragged by its tool strip.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        private static readonly string execFolder = AppDomain.CurrentDomain.BaseDirectory;//程序执行目录
        private string updateFile;//压缩文件
        /// <summary>
        /// Started with no arguments once the new files are in place.
        /// </summary>
        private string mainExeFile;//主exe文件路径
        /// <summary>
        /// Destination root for moved entries and the source of the old entries compared against
        /// the extracted ones.
        /// </summary>
        private string currentFile;//升级文件目录
        /// <summary>
        /// Set when a run fails; it makes SetControlValue show the retry button and keeps
        /// RetryCountdown going, and clearing it stops that countdown.
        /// </summary>
        private bool isError = false;//服务是否安装，更新中途是否出现异常
        /// <summary>
        /// Directory text matched against each process's executable path in KillProcess.
        /// </summary>
        private string path = AppDomain.CurrentDomain.BaseDirectory;//程序执行目录
        /// <summary>
        /// 执行设置控件值
        /// </summary>
        private DeSetControlValue setvalue;

        /// <summary>
        /// Progress bar Maximum; each phase resets it to ten per entry it handles, e.g. 2 folders
        /// and 3 files give 50.
        /// </summary>
        private int progMaxnum = 100;//总文件数量
        private int progMinnum = 0;//已处理文件数量
        private int progVal = 0;
        /// <summary>
        /// Status text set by the worker thread just before each Invoke of setvalue and copied to
        /// lb_Message on the UI thread.
        /// </summary>
        private string Message;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel tsb_title;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lb_Message;
        private System.Windows.Forms.Button btn_reUpgrade;
        private System.Windows.Forms.ToolStripButton tsb_close;
        private System.Windows.Forms.Label lb_reStart_msg;

        public  FrmUpGrade()
        {
            currentFile = AppDomain.CurrentDomain.BaseDirectory;
            // Despite its .zip ending this is a directory: Updates extracts the archive from the
            // application root into it, and DelOldApp and CreateNewApp read its contents.
            updateFile = AppDomain.CurrentDomain.BaseDirectory + "Update//ZtUpdate.zip";
            mainExeFile = AppDomain.CurrentDomain.BaseDirectory + "Controller.exe";
            InitializeComponent();
        }

        /// <summary>
        /// 服务是否安装
        /// </summary>
        /// <param name="NameService">服务名称</param>
        /// <returns>安装：true，未安装：false</returns>
        public bool isServiceIsExisted(string NameService)
        {
            ServiceController[] services = ServiceController.GetServices();
            for (int i = 0; i < services.Length; i++)
            {
                // Names are compared ignoring case, and the method returns at the first match.
                if (services[i].ServiceName.ToLower() == NameService.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 安装中间件服务
        /// </summary>
        private void InstallMiddleWareService()
        {
            string winServicePath = string.Empty;
            try
            {
                if (!isServiceIsExisted("IxdenexMDService"))//服务处于未安装状态
                {
                    winServicePath = AppDomain.CurrentDomain.BaseDirectory + "IxdenexMiddleService.exe";
                    AssemblyInstaller MyInstall = new AssemblyInstaller();
                    MyInstall.UseNewContext = true;
                    MyInstall.Path = winServicePath;
                    MyInstall.Install(null);
                    MyInstall.Commit(null);
                    MyInstall.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 卸载并删除中间件服务
        /// </summary>
        private void UnInstallMiddleWareService()
        {
            ServiceController vServiceCtrl = null;
            try
            {
                if (isServiceIsExisted("IxdenexMDService"))//中间件服务是否存在
                {
                    vServiceCtrl = new ServiceController("IxdenexMDService");

                    ServiceControllerStatus threadStatus = vServiceCtrl.Status;
                    if (!threadStatus.Equals(ServiceControllerStatus.Stopped))
                    {
                        vServiceCtrl.Stop();
                        vServiceCtrl.Dispose();
                    }
                    Process p = new Process();
                    p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "IxdenexMiddleService.exe";
                    p.StartInfo.Arguments = "-u -c IxdenexMiddleService.exe";
                    p.Start();
                    p.WaitForExit();

                    //结束服务进程
                    Process[] processCollection = Process.GetProcessesByName("IxdenexMiddleService");
                    for (int i = 0; i < processCollection.Length; i++)
                    {
                        processCollection[i].Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 结束某些进程
        /// </summary>
        /// <param name="name"></param>
        private void KillProcess(string name)
        {
            Process[] processCollection = Process.GetProcessesByName(name);
            for (int i = 0; i < processCollection.Length; i++)
            {
                try
                {
                    Process p = processCollection[i];
                    // Only processes whose main module path contains the application directory are
                    // killed, so same-named processes elsewhere keep running; reading MainModule
                    // can throw for some processes, and the empty catch skips those.
                    if (p.MainModule.FileName.Contains(path))
                    {
                        p.Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 升级操作
        /// </summary>
        private  void Updates()
        {
            try
            {
                Message = "结束相关进程";
                // Invoke blocks the worker until the UI thread has applied the current fields, so
                // each step's message is shown before the next step runs.
                this.Invoke(setvalue);

                 KillProcess("MySDK.Service");
                 KillProcess("LanvaVia.EquipmentManage");
                 KillProcess("ViewSDK");
                 KillProcess("ChromeMid");
                KillProcess("IxdenexMiddleService");
                KillProcess("MySDK.Service");
                 KillProcess("LanvaVia.PACS.Service.231123a");
                 KillProcess("MainForm");
                KillProcess("Controller");
                KillProcess("IxdenexMiddleService");
                // Waits two seconds after the kills before extracting and deleting files.
                Thread.Sleep(2000);
                progVal += 10;

                Message = "启动解压缩";
                this.Invoke(setvalue);
                Thread.Sleep(2000);

                FastZip fastZip = new FastZip();
                // Creates the extraction directory if missing; the archive itself is read from the
                // application root, not from the Update folder.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Update//ZtUpdate.zip"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Update//ZtUpdate.zip");
                }
                // A null filter extracts every entry into the directory that updateFile names.
                fastZip.ExtractZip(AppDomain.CurrentDomain.BaseDirectory + "ZtUpdate.zip", AppDomain.CurrentDomain.BaseDirectory + "Update//ZtUpdate.zip", null);

                // An exception from DelOldApp or CreateNewApp goes to the catch below before any
                // File.Delete, so the archive stays in the root for a retry.
                if (DelOldApp())
                {
                    CreateNewApp();
                    progVal = progMaxnum;

                    Message = "启动主程序：" + mainExeFile;
                    this.Invoke(setvalue);

                    // Resets the bar to a 0..20 range at full value for the completion message.
                    progMaxnum = 20;
                    progMinnum = 0;
                    progVal = 0;
                    progVal += 20;
                    Message = "升级完成";
                    this.Invoke(setvalue);

                    Process.Start(mainExeFile, "");
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "ZtUpdate.zip");//解压成功  直接删掉zip
                }
                else
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "ZtUpdate.zip");//删除已解压的zip
                }
                // Ends the updater in both branches without closing the form normally.
                Process.GetCurrentProcess().Kill();//退出更新程序
            }
            catch (Exception ex)
            {
                // Any failure marks isError so SetControlValue shows the retry button, fills the
                // bar and shows the exception text, then the countdown starts on its own thread.
                isError = true;
                progVal = progMaxnum;
                Message = "更新错误，请检查网络及文件完整性" + ex.ToString();
                this.Invoke(setvalue);
                new Thread(RetryCountdown).Start();//用于题示操作
            }
        }
        /// <summary>
        /// 删除旧应用程序
        /// 1、删除与升级目录中同名的文件夹
        /// 2、删除与升级目录中同名的文件
        /// </summary>
        /// <returns>是否成功</returns>
        private bool DelOldApp()
        {
            bool IsExit = true;
            try
            {
                // Does nothing when the extraction directory is absent.
                if (Directory.Exists(updateFile))
                {
                    string[] oldFolders = Directory.GetDirectories(currentFile);
                    string[] newFolders = Directory.GetDirectories(updateFile);
                    string[] oldFiles = Directory.GetFiles(currentFile);
                    string[] newFiles = Directory.GetFiles(updateFile);
                    progMaxnum = newFolders.Length * 10 + newFiles.Length * 10;//进度条总数量
                    progMinnum = 0;
                    progVal = 0;

                    //删除同名文件夹
                    foreach (string newFolder in newFolders)
                    {
                        // Progress advances once per new entry, whether or not an old one matched.
                        progVal += 10;
                        foreach (string oldFolder in oldFolders)
                        {
                            FileInfo newInfo = new FileInfo(newFolder);
                            FileInfo oldInfo = new FileInfo(oldFolder);
                            // Folders match by exact trimmed name, case-sensitive, and the
                            // matching old folder is removed with all its contents.
                            if (newInfo.Name.Trim() == oldInfo.Name.Trim())
                            {
                                Message = "删除文件夹:" + oldInfo.Name.Trim();
                                this.Invoke(setvalue);
                                DeleteDirectory(oldFolder);
                            }
                        }
                    }

                    //删除同名文件
                    foreach (string newFile in newFiles)
                    {
                        progVal += 10;
                        foreach (string oldFile in oldFiles)
                        {
                            FileInfo newInfo = new FileInfo(newFile);
                            FileInfo oldInfo = new FileInfo(oldFile);
                            bool sameName;
                            // Files match when their names before the last dot are equal,
                            // case-sensitive, and their extensions are equal ignoring case: new
                            // App.DLL replaces old App.dll, but app.dll does not. When either name
                            // has no dot, the whole names are compared.
                            if (newInfo.Name.LastIndexOf(".") > -1 && oldInfo.Name.LastIndexOf(".") > -1)
                            {
                                sameName = newInfo.Name.Substring(0, newInfo.Name.LastIndexOf(".")) == oldInfo.Name.Substring(0, oldInfo.Name.LastIndexOf("."));
                            }
                            else
                            {
                                sameName = newInfo.Name == oldInfo.Name;
                            }
                            if (!sameName || newInfo.Extension.ToLower() != oldInfo.Extension.ToLower())
                            {
                                this.Invoke(setvalue);
                                continue;
                            }
                            // The updater itself and the service executable and its log are kept
                            // even when the update contains them.
                            if (oldInfo.Name == "Update.exe" || oldInfo.Name == "IxdenexMiddleService.exe.log"
                                || oldInfo.Name == "IxdenexMiddleService.exe")
                            {
                                continue;
                            }
                            Message = "删除文件:" + oldInfo.Name.Trim();
                            this.Invoke(setvalue);
                            // Clearing the attributes first lets read-only files be deleted.
                            oldInfo.Attributes = FileAttributes.Normal;
                            oldInfo.Delete();
                            this.Invoke(setvalue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("5.DelOldApp" + ex.ToString());
            }
            return IsExit;
        }
        /// <summary>
        /// 创建新的应用程序
        /// </summary>
        private  void CreateNewApp()
        {
            try
            {
                // Runs after DelOldApp has removed same-named targets; MoveTo throws if a
                // destination still exists, and the catch wraps that error.
                if (Directory.Exists(updateFile))
                {
                    DirectoryInfo diray = new DirectoryInfo(updateFile);
                    DirectoryInfo[] rootDir = diray.GetDirectories();
                    progMaxnum = (rootDir.Length) * 10 + (diray.GetFiles()).Length * 10;//进度条总数量
                    progMinnum = 0;
                    progVal = 0;

                    //处理根目录下的所有文件夹,各文件夹下的文件不做处理
                    foreach (DirectoryInfo dir in rootDir)
                    {
                        progVal += 10;
                        Message = "移动文件" + dir.Name.Trim();
                        this.Invoke(setvalue);
                        // Moves each top-level folder whole, so nested files need no separate
                        // handling.
                        dir.MoveTo(currentFile + "\\" + dir.Name);
                    }

                    //处理根目录下的文件
                    FileInfo[] file = diray.GetFiles();
                    foreach (FileInfo fiaa in file)
                    {
                        // These three names are not moved and are removed with the update
                        // directory; they get no progress step, so the bar can stop short of
                        // Maximum.
                        if (fiaa.Name == "Update.exe" || fiaa.Name == "IxdenexMiddleService.exe.log"
                            || fiaa.Name == "IxdenexMiddleService.exe")
                        {
                            continue;
                        }
                        progVal += 10;
                        Message = "移动文件" + fiaa.Name.Trim();
                        this.Invoke(setvalue);
                        fiaa.MoveTo(currentFile + "\\" + fiaa.Name);
                    }

                    // Recursive delete of the extraction directory and anything left in it.
                    diray.Delete(true);//移除升级目录
                }
            }
            catch (Exception ex)
            {
                throw new Exception("8.CreateNewApp" + ex.ToString());
            }
        }
        /// <summary>
        /// 根目录文件删除
        /// </summary>
        /// <param name="target_dir"></param>
        private static void DeleteDirectory(object target_dir)
        {
            // Deletes files first, then recurses into subfolders, so the final non-recursive
            // Directory.Delete meets an empty folder; the argument must be a string path, as the
            // casts require.
            string[] files = Directory.GetFiles((string)target_dir);
            string[] dirs = Directory.GetDirectories((string)target_dir);

            foreach (string file in files)
            {
                File.Delete(file);
            }
            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }
            Directory.Delete((string)target_dir, false);
        }

        /// <summary>
        /// 设置控件值
        /// </summary>
        private void SetControlValue() 
        {
            if (progVal < progressBar1.Value)
            {
                progressBar1.Update();
            }
            // The retry button is only ever shown here, never hidden; the click handler hides it.
            if (isError)
            {
                btn_reUpgrade.Visible = true;
            }
            // Runs on the UI thread through Invoke; ProgressBar throws if Value lies outside
            // Minimum..Maximum, so the range is set before the value.
            progressBar1.Maximum = progMaxnum;
            progressBar1.Minimum = progMinnum;
            progressBar1.Value = progVal;
            lb_Message.Text = Message;
        }
        private void btn_reUpgrade_Click(object sender, EventArgs e)
        {
            // Clearing isError first stops a running countdown from starting a second retry; the
            // run restarts on a new worker thread with the bar at 0 of 1000.
            isError = false;
            progMaxnum = 1000;
            progVal = 0;
            btn_reUpgrade.Visible = false;
            // A new delegate for the same SetControlValue method.
            setvalue = new DeSetControlValue(this.SetControlValue);
            new Thread(Updates).Start();//多线程处理升级
        }
        private void FrmUpGrade_Load(object sender, EventArgs e)
        {
            setvalue = new DeSetControlValue(this.SetControlValue);
            // The two-second pause runs on the UI thread before the worker starts.
            Thread.Sleep(2000);

            new Thread(Updates).Start();//多线程处理升级
        }

        private void tsb_close_Click(object sender, EventArgs e)
        {
            // Environment.Exit ends the whole process, including a running worker thread.
            Environment.Exit(0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpGrade));
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsb_title = new System.Windows.Forms.ToolStripLabel();
            this.tsb_close = new System.Windows.Forms.ToolStripButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lb_Message = new System.Windows.Forms.Label();
            this.btn_reUpgrade = new System.Windows.Forms.Button();
            this.lb_reStart_msg = new System.Windows.Forms.Label();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(174)))), ((int)(((byte)(242)))));
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_title,
            this.tsb_close});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Padding = new System.Windows.Forms.Padding(3);
            this.toolStrip2.Size = new System.Drawing.Size(548, 30);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            this.toolStrip2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseDown);
            // 
            // tsb_title
            // 
            this.tsb_title.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold);
            this.tsb_title.ForeColor = System.Drawing.Color.White;
            this.tsb_title.Image = ((System.Drawing.Image)(resources.GetObject("tsb_title.Image")));
            this.tsb_title.Name = "tsb_title";
            this.tsb_title.Size = new System.Drawing.Size(188, 21);
            this.tsb_title.Text = "中立模式启动中...";
            // 
            // tsb_close
            // 
            this.tsb_close.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsb_close.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsb_close.ForeColor = System.Drawing.Color.White;
            this.tsb_close.Image = ((System.Drawing.Image)(resources.GetObject("tsb_close.Image")));
            this.tsb_close.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_close.Name = "tsb_close";
            this.tsb_close.Size = new System.Drawing.Size(23, 17);
            this.tsb_close.Text = "X";
            this.tsb_close.ToolTipText = "关闭程序";
            this.tsb_close.Click += new System.EventHandler(this.tsb_close_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBar1.Location = new System.Drawing.Point(0, 30);
            this.progressBar1.Maximum = 1000;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(548, 35);
            this.progressBar1.TabIndex = 3;
            // 
            // lb_Message
            // 
            this.lb_Message.ForeColor = System.Drawing.Color.Blue;
            this.lb_Message.Location = new System.Drawing.Point(3, 67);
            this.lb_Message.Name = "lb_Message";
            this.lb_Message.Size = new System.Drawing.Size(545, 152);
            this.lb_Message.TabIndex = 4;
            this.lb_Message.Text = "lb_Message";
            // 
            // btn_reUpgrade
            // 
            this.btn_reUpgrade.Location = new System.Drawing.Point(209, 221);
            this.btn_reUpgrade.Name = "btn_reUpgrade";
            this.btn_reUpgrade.Size = new System.Drawing.Size(75, 30);
            this.btn_reUpgrade.TabIndex = 5;
            this.btn_reUpgrade.Text = "重试升级";
            this.btn_reUpgrade.UseVisualStyleBackColor = true;
            this.btn_reUpgrade.Visible = false;
            this.btn_reUpgrade.Click += new System.EventHandler(this.btn_reUpgrade_Click);
            // 
            // lb_reStart_msg
            // 
            this.lb_reStart_msg.Location = new System.Drawing.Point(291, 225);
            this.lb_reStart_msg.Name = "lb_reStart_msg";
            this.lb_reStart_msg.Size = new System.Drawing.Size(245, 23);
            this.lb_reStart_msg.TabIndex = 6;
            this.lb_reStart_msg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmUpGrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(548, 257);
            this.Controls.Add(this.lb_reStart_msg);
            this.Controls.Add(this.btn_reUpgrade);
            this.Controls.Add(this.lb_Message);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.toolStrip2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmUpGrade";
            this.Text = "升级程序";
            this.Load += new System.EventHandler(this.FrmUpGrade_Load);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        private void RetryCountdown()
        {
            // Counts down from 15 to 1, showing one value per second while isError holds; Invoke
            // is synchronous, so the delegate reads i before the loop decrements it. Once a retry
            // clears isError, the remaining passes do nothing.
            for (int i = 15; i > 0; i--)
            {
                if (isError)
                {
                    this.Invoke(new MethodInvoker(delegate ()
                    {
                        lb_reStart_msg.Text = "程序启动完成!(" + i + "秒)";
                    }));
                    Thread.Sleep(1000);
                }
            }
            // Still failing after the countdown: restarts the update on the UI thread as if the
            // button had been clicked.
            if (isError)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    btn_reUpgrade_Click(null, null);
                }));
            }
        }

        /// <summary>
        /// Parameterless delegate type used to marshal SetControlValue onto the UI thread.
        /// </summary>
        private delegate void DeSetControlValue();
    }
}
