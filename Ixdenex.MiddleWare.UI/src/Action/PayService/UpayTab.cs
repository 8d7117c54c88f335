/*
 * A WinForms tab that shows a payment web portal in an embedded IE browser and logs into it
 * automatically. At startup the process is registered for IE11 emulation in the current user's
 * registry. On load, the tab reads or creates a stored code, reads the product serial, and
 * navigates to the portal's User.aspx page. When that page finishes loading, the form is filled
 * and submitted once per navigation. The tab's buttons switch which control is shown in the host
 * form's "panel_Scene" panel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.PayService
{
    public class UpayTab : UserControl
    {
        /// <summary>
        /// The browser is not added to this control's own Controls. CheckControl places it into the
        /// host form's scene panel instead.
        /// </summary>
        private WebBrowser web;
        /// <summary>
        /// Filled into the page's "code" field. It is loaded from, or saved to, the middleware
        /// option store in UUMpayTab_Load.
        /// </summary>
        private string guid;
        private string serial_no;
        private IContainer components;
        private Button btn_desc;
        internal Button btn_base;
        private Button btn_sync;
        /// <summary>
        /// Tracks whether the login form was already submitted for the current User.aspx visit, so
        /// later DocumentCompleted events do not submit it again.
        /// </summary>
        private bool loginSubmitted;

        public UpayTab()
        {
            web = new WebBrowser();
            web.Name = "web";
            web.Dock = DockStyle.Fill;
            guid = "";
            serial_no = "";
            // Runs before any page is loaded, so the emulation registry value is in place when the
            // browser first renders.
            SetWebBrowserFeatures(11);//设置IE版本
            InitializeComponent();
            
        }
        /// <summary>
        /// 设置内核
        /// </summary>
        /// <param name="ieVersion"></param>
        private static void SetWebBrowserFeatures(int ieVersion)
        {
            // For example, ieVersion 11 becomes 11000 through GeoEmulationModee and is written as
            // a DWORD under the executable's file name.
            uint BrowserEmulationVersion;
            try
            {
                // don't change the registry if running in-proc inside Visual Studio
                if (LicenseManager.UsageMode != LicenseUsageMode.Runtime)
                    return;
                // Registry FeatureControl values are keyed by executable file name, so the setting
                // applies only to this process.
                var appName = System.IO.Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                var featureControlRegKey = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\";
                BrowserEmulationVersion = GeoEmulationModee(ieVersion); ; 
                Microsoft.Win32.Registry.SetValue(featureControlRegKey + "FEATURE_BROWSER_EMULATION",
                                                        appName, BrowserEmulationVersion,
                                                        Microsoft.Win32.RegistryValueKind.DWord);
                Microsoft.Win32.Registry.SetValue(featureControlRegKey + "FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION",
                                                        appName, 1,
                                                        Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                // A registry failure is logged and the browser keeps its default emulation mode.
                Business.GlobalHelper.WriterErrorLogToDataBase("消费机接口设置IE模式[SetWebBrowserFeatures]", ex.ToString());
            }
        }

        /// <summary>
        /// 得到目前IE浏览器版本
        /// </summary>
        /// <returns></returns>
        private static int GetBrowserVersion()
        {
            RegistryKey Regkey = null;
            int BrowserVersion = 0;

            try
            {
                //更改键值需要管理员权限  注册表的前面一部分代表权限，比如 HKEY_CLASS_ROOT这些是只读的，不允许修改
                Regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.QueryValues);

                //获取浏览器内核主版本号
                object VersionValue = Regkey.GetValue("svcVersion");

                //如果为空，取浏览器主版本
                if (VersionValue == null)
                    VersionValue = Regkey.GetValue("Version");

                //仍为空则无法判断版本
                if (VersionValue == null)
                    throw new System.ApplicationException("无法获取IE浏览器版本");

                //转换   只获取主版本号
                int.TryParse(VersionValue.ToString().Split('.')[0], out BrowserVersion);
            }
            finally
            {
                if (Regkey != null)
                    Regkey.Dispose();
            }

            //版本低于7抛出异常
            if (BrowserVersion < 7)
                throw new System.ApplicationException("不支持IE7版本以下的浏览器");

            return BrowserVersion;
        }

        /// <summary>
        /// 得到内核所对应的版本值
        /// </summary>
        /// <param name="browserVersion"></param>
        /// <returns></returns>
        private static uint GeoEmulationModee(int browserVersion)
        {
            // Versions 7 to 11 map to version × 1000. Any other value, including 0 or 12, falls to
            // the default of 11000.
            uint ieMode = 0;
            switch (browserVersion)
            {
                //IE11 模拟
                case 11:
                    ieMode = 11000;
                    break;
                case 10:
                    ieMode = 10000;
                    break;
                case 9:
                    ieMode = 9000;
                    break;
                case 8:
                    ieMode = 8000;
                    break;
                case 7:
                    ieMode = 7000;
                    break;
                default:
                    ieMode = 11000;
                    break;
            }
            return ieMode;
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            Control uControl = CheckControl("web", web);
            if (uControl != null)
            {
                // Clearing the flag lets the next User.aspx load submit the login again.
                loginSubmitted = false;
                (uControl as WebBrowser).Url = new Uri(string.Format(@"http://pay-portal.example/web/User.aspx?ct={0}", "channel"));
            }
        }

           
        private void Web_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // DocumentCompleted can fire several times for one navigation. Leaving User.aspx
                // re-arms the flag, and on User.aspx only the first completion fills the form.
                if (!web.Url.AbsoluteUri.Contains("User.aspx"))
                {
                    loginSubmitted = false;
                }
                else if (!loginSubmitted)
                {
                    loginSubmitted = true;
                    // guid and serial_no must already be set. UUMpayTab_Load assigns both before
                    // it triggers the first navigation.
                    web.Document.GetElementById("code").SetAttribute("value", guid);
                    web.Document.GetElementById("signId").SetAttribute("value", serial_no);
                    web.Document.GetElementById("optLogin").InvokeMember("click");
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Shows the scene child named name and hides the other children it passes before that one.
        /// Children after the match are left unchanged. If no child has that name, every child is
        /// hidden and uControl is added, so the browser is inserted on the first call and reused
        /// afterwards.
        /// </summary>
        private Control CheckControl(string name, Control uControl)
        {
            // ContainsKey checks only the form's direct children. The Find below searches
            // recursively, but it is reached only when a direct child exists.
            if (!this.FindForm().Controls.ContainsKey("panel_Scene"))
            {
                return null;
            }
            Panel scene_panel = (Panel)this.FindForm().Controls.Find("panel_Scene", true).First();
            foreach (Control pss in scene_panel.Controls)
            {
                if (pss.Name == name)
                {
                    pss.Dock = DockStyle.Fill;
                    pss.Visible = true;
                    return pss;
                }
                pss.Dock = DockStyle.None;
                pss.Visible = false;
            }
            if (scene_panel.Controls.ContainsKey(name))
            {
                return null;
            }
            scene_panel.Controls.Add(uControl);
            return uControl;
        }
        //帮助页面
        private void btn_desc_Click(object sender, EventArgs e)
        {
            // Passing null means nothing new is added. Only an existing child named "help" can be
            // shown.
            CheckControl("help", null);
        }
        private void UUMpayTab_Load(object sender, EventArgs e)
        {
            try
            {
                // The handler is attached here, on load, so the constructor's browser gets it once
                // per control instance.
                web.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(Web_DocumentCompleted);
                guid = GlobalHelper._Global.GetMiddleSysOptionValue("guid", "");
                if (string.IsNullOrEmpty(guid))
                {
                    // Dashes are removed, giving 32 hex digits, and the value is persisted so
                    // later runs reuse the same code.
                    guid = Guid.NewGuid().ToString().Replace("-", "");
                    GlobalHelper._Global.SetMiddleSysOptionValue("消费机设置", "guid", "guid", guid);
                }
                serial_no = Tiger.Utility.Product.ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
                // Opens the portal immediately, as if the basic-info button had been clicked.
                btn_base_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 在系统浏览器中打开当前页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_sync_Click(object sender, EventArgs e)
        {
            if (web.Url == null)
                return;
            var url = web.Url.ToString();
            // The page is refused while on User.aspx, so the login page is never handed to the
            // system browser.
            if (url.Contains("User.aspx"))
            {
                MessageBox.Show("请先退出当前登录");
                return;
            }
            // Hands the URL to the shell, which opens it with the default system browser.
            Process.Start(url);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Only the components container is disposed here, followed by the base class.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three 174-pixel buttons in a row at x = 0, 173 and 346. The 598×34 control
        /// holds just this button bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_sync = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "基本信息";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // btn_desc
            // 
            this.btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_desc.Location = new System.Drawing.Point(173, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "使用说明";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // btn_sync
            // 
            this.btn_sync.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_sync.Location = new System.Drawing.Point(346, 0);
            this.btn_sync.Name = "btn_sync";
            this.btn_sync.Size = new System.Drawing.Size(174, 34);
            this.btn_sync.TabIndex = 26;
            this.btn_sync.Text = "同步";
            this.btn_sync.UseVisualStyleBackColor = true;
            this.btn_sync.Click += new System.EventHandler(this.btn_sync_Click);
            // 
            // UpayTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_sync);
            this.Controls.Add(this.btn_desc);
            this.Name = "UpayTab";
            this.Size = new System.Drawing.Size(598, 34);
            this.Load += new System.EventHandler(this.UUMpayTab_Load);
            this.ResumeLayout(false);
        }
    }
}
