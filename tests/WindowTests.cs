using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.Service;
using Ixdenex.MiddleWare.UI;
using Ixdenex.MiddleWare.UI.Action;
using Ixdenex.MiddleWare.UI.Action.Alipay;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The middleware window under Xvfb: each test runs its form on an STA thread with a
    /// message loop, and a timer looks at the forms and ends the loop, so no test waits unbounded.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Starts a message loop on an STA thread with the form that create returns; every
        /// 250 ms poll gets the tick number and returns true when the test has seen what it waits
        /// for. Then, or after maxTicks, every open form is closed and the loop ends.
        /// </summary>
        private static void RunWindow(Func<Form> create, Func<Form, int, bool> poll, int maxTicks, Action<Form> shown = null)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    Form form = create();
                    var timer = new System.Windows.Forms.Timer { Interval = 250 };
                    int ticks = 0;
                    timer.Tick += (s, e) =>
                    {
                        ticks++;
                        bool done;
                        try { done = poll(form, ticks); }
                        catch (Exception ex) { error = ex; done = true; }
                        if (!done && ticks < maxTicks) return;
                        timer.Stop();
                        foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                            if (open != form) open.Close();
                        Application.ExitThread();
                    };
                    // A modal screen is opened from the loop itself (not from inside a tick), as a
                    // click would; the ticks then run inside its modal loop.
                    if (shown != null)
                        form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
                        {
                            try { shown(form); }
                            catch (Exception ex) { error = ex; }
                        }));
                    timer.Start();
                    Application.Run(form);
                    timer.Dispose();
                }
                catch (Exception ex) { error = error ?? ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMilliseconds(maxTicks * 250 + 60000)), "the window's message loop did not end");
            if (error != null) throw new Exception("window test failed", error);
        }

        [Fact]
        public void MainWindowOpensTheMiddlewareAndShowsItsState()
        {
            string state = null;
            try
            {
                RunWindow(() => new FrmMain(), (form, ticks) =>
                {
                    // FrmMain_Load has opened MiddleWareController (on the window's thread, so the
                    // first tick comes once the database attempt has given up) and written its state;
                    // without a SQL Server on this machine the middleware cannot come up.
                    state = form.Controls["lb_state"].Text;
                    return state.StartsWith("中间件状态: ");
                }, 600);
            }
            finally
            {
                // The middleware's database retry thread must not outlive the test.
                MiddleWareController.Instance.Close();
            }

            Assert.StartsWith("中间件状态: ", state);
            Assert.NotEqual("中间件状态: 已启动", state);
        }

        /// <summary>
        /// The window's settings with the database at server (a copy of the window's settings file,
        /// its endpoints on a free port); the caller deletes the folder.
        /// </summary>
        private static string WindowConfig(string dir, string server)
        {
            string config = Path.Combine(dir, "Ixdenex.MiddleWare.UI.exe.config");
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdenex.MiddleWare.UI.exe.config"));
            text = text.Replace("key=\"SqlConnection\" value=\"localhost,1433\"", "key=\"SqlConnection\" value=\"" + server + "\"")
                .Replace("2331", TestSupport.FreePort().ToString());
            File.WriteAllText(config, text);
            return config;
        }

        /// <summary>
        /// The settings form in a domain of its own, whose settings file is a temporary copy of
        /// the window's (Ixdenex.MiddleWare.UI.exe.config), so the save writes there and the
        /// window's statics are this domain's alone.
        /// </summary>
        public class SettingsRunner : MarshalByRefObject
        {
            private readonly System.Collections.Generic.List<string> loadErrors = new System.Collections.Generic.List<string>();

            private static T Field<T>(Form form, string name)
            {
                return (T)typeof(FrmSvrSetting).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            }

            /// <summary>
            /// The settings form as the window opens it; without a SQL Server the end of its load
            /// (the cloud-pay settings, read from the database) fails, and the failure reaches
            /// the thread's exception handler as it would the window's (Program.Main).
            /// </summary>
            private Form Open()
            {
                Application.ThreadException += (s, e) => loadErrors.Add(e.Exception.GetType().Name);
                return new FrmSvrSetting();
            }

            private static void Run(Action action)
            {
                try { action(); }
                // xunit's and the forms' exceptions do not cross the domain.
                catch (Exception ex) { throw new Exception(ex.ToString()); }
            }

            /// <summary>
            /// 保存 on the base page, as a user would after typing; returns once the result box
            /// has been answered.
            /// </summary>
            public bool Save(string server, int dbPort, string uid, int port)
            {
                bool answered = false;
                Run(() =>
                {
                    Exception clickError = null;
                    RunWindow(Open, (form, ticks) =>
                    {
                        if (ticks == 1)
                        {
                            // Posted to the loop, so the modal result box runs as after a click.
                            form.BeginInvoke(new MethodInvoker(() =>
                            {
                                try
                                {
                                    Field<TextBox>(form, "tb_DatabaseServer").Text = server;
                                    Field<NumericUpDown>(form, "num_DatabasePort").Value = dbPort;
                                    Field<TextBox>(form, "tb_database_uid").Text = uid;
                                    Field<NumericUpDown>(form, "num_middlewarePort").Value = port;
                                    Field<Button>(form, "bt_save").PerformClick();
                                }
                                catch (Exception ex) { clickError = ex; }
                            }));
                            return false;
                        }
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.StartsWith("System.Windows.Forms.MessageBox"));
                        if (box != null)
                        {
                            answered = true;
                            box.Close();
                            return false;
                        }
                        return answered || clickError != null;
                    }, 400);
                    if (clickError != null)
                        throw clickError;
                });
                return answered;
            }

            /// <summary>The form opened: what its base page shows, and the load's failures.</summary>
            public string[] Shown()
            {
                string[] seen = new string[4];
                Run(() => RunWindow(Open, (form, ticks) =>
                {
                    seen[0] = Field<TextBox>(form, "tb_DatabaseServer").Text;
                    seen[1] = Field<NumericUpDown>(form, "num_DatabasePort").Value + "|" + Field<NumericUpDown>(form, "num_middlewarePort").Value;
                    seen[2] = Field<TextBox>(form, "tb_database_uid").Text;
                    return true;
                }, 400));
                seen[3] = string.Join(",", loadErrors.Distinct());
                return seen;
            }
        }

        private static T InDomain<T>(string config, Func<SettingsRunner, T> job)
        {
            return TestSupport.InDomain(config, job);
        }

        /// <summary>
        /// The settings form saves its base page into the window's settings file, and the window
        /// started again (a new domain on the same file) shows the saved values. (On Mono,
        /// ConfigurationManager.RefreshSection does not re-read appSettings, so the window's own
        /// reload at FormClosed still sees the values it started with; .NET Framework re-reads.)
        /// </summary>
        [Fact]
        public void SettingsFormSavesAndAReloadShowsIt()
        {
            string dir = TestSupport.TempDir("settings_");
            try
            {
                // No SQL Server (a loopback port that refuses), whatever listens on localhost:1433.
                string config = WindowConfig(dir, "127.0.0.1,1");
                // A stored super password (its one-way form), which the form does not change.
                const string stored = "key=\"superPassword\" value=\"9f86d081884c7d659a2feaa0c55ad015\"";
                File.WriteAllText(config, File.ReadAllText(config).Replace("key=\"superPassword\" value=\"\"", stored));

                Assert.True(InDomain(config, r => r.Save("127.0.0.1", 14330, "store_uid", 2345)));
                string saved = File.ReadAllText(config);
                Assert.Contains("key=\"SqlConnection\" value=\"127.0.0.1,14330\"", saved);
                Assert.Contains("key=\"ServicePort\" value=\"2345\"", saved);
                Assert.Contains(stored, saved);

                string[] seen = InDomain(config, r => r.Shown());
                Assert.Equal("127.0.0.1", seen[0]);
                Assert.Equal("14330|2345", seen[1]);
                Assert.Equal("store_uid", seen[2]);
                // The only failure: the database read at the end of the load (no SQL Server here).
                Assert.Contains(seen[3], new[] { "", "InvalidOperationException" });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FunctionButtonOpensItsScreen()
        {
            Form screen = null;
            string views = null;
            RunWindow(() =>
            {
                var host = new Form();
                // The tile maps its type to the function's handler and asks it for its state
                // (OMC: never switched on by itself, so the tile shows it closed).
                var button = new UFuncationButton { Name = "tile", FunctionType = OpenToolType.OMC };
                host.Controls.Add(button);
                return host;
            }, (host, ticks) =>
            {
                // The settings view reads the middleware's port, which this test did not open: its
                // message is answered.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.StartsWith("System.Windows.Forms.MessageBox"));
                if (box != null)
                {
                    box.Close();
                    return false;
                }
                if (screen == null)
                {
                    screen = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FrmOpenOption);
                    return false;
                }
                if (views == null)
                {
                    // The tab shows its first view in the panel its buttons look up on the form.
                    Control panel = screen.Controls["PanelParent"];
                    views = panel == null ? "" : string.Join(",", panel.Controls.Cast<Control>().Select(c => c.GetType().Name));
                    screen.Close();
                    return false;
                }
                // The screen is closed: the click has returned.
                return !screen.Visible;
            }, 80, host =>
            {
                var tile = (UFuncationButton)host.Controls["tile"];
                Assert.Equal("已关闭", tile.Controls.Find("lb_state", true).Single().Text);
                // 开启: the handler shows its screen modally.
                tile.Controls.Find("btn_open", true).Cast<Button>().Single().PerformClick();
            });

            Assert.NotNull(screen);
            Assert.Equal(OpenToolType.OMC.ToString(), screen.Text);
            Assert.Equal("OMCSet", views);
        }

        /// <summary>
        /// A chooser on FrmNewBase shown modally (Alipay's 开启功能 asks for the payment type): its
        /// OK closes it and ShowDialog hands back OK, though FrmNewBase sends other windows to the tray.
        /// </summary>
        [Fact]
        public void ChooserOkClosesTheDialogWithOk()
        {
            DialogResult result = DialogResult.None;
            bool clicked = false;
            RunWindow(() => new Form(), (host, ticks) =>
            {
                // The load's version read has no database here; a message it shows is answered.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.StartsWith("System.Windows.Forms.MessageBox"));
                if (box != null)
                    box.Close();
                Form chooser = Application.OpenForms.OfType<FrmCheckAlipayType>().FirstOrDefault(f => f.Visible);
                if (box == null && chooser != null && !clicked)
                {
                    clicked = true;
                    chooser.Controls.Find("btn_enter", true).Cast<Button>().Single().PerformClick();
                }
                return result != DialogResult.None;
            }, 80, host => result = new FrmCheckAlipayType().ShowDialog());

            Assert.Equal(DialogResult.OK, result);
        }

        /// <summary>
        /// 美团's screen (MeituanConfig, as its tab opens it) lays the unmatched-items box into the
        /// item-management panel, not into the settings panel (panel3), which it would cover.
        /// </summary>
        [Fact]
        public void MeituanScreenKeepsTheUnmatchedItemsInTheItemPanel()
        {
            string parent = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var screen = new Ixdenex.MiddleWare.UI.Action.MeiTuan.MeituanConfig())
                        parent = screen.Controls.Find("dgvUnMatchedItems", true).Single().Parent.Parent.Name;
                }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the screen was not built");
            Assert.Null(error);
            Assert.Equal("panelItemManager", parent);
        }

        /// <summary>
        /// 海博系统's settings (HiboosConfigEditor) opened on the SQL Server stand-in with no Hiboos log
        /// folder beside the program, as at first activation: the screen loads with an empty log list
        /// and its load raises nothing (the window's handler in Program.Main would end the window).
        /// </summary>
        [Fact]
        public void HiboosSettingsOpenWithoutALogFolder()
        {
            Assert.False(Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hiboos")));
            string dir = TestSupport.TempDir("hiboos_");
            var sql = new SqlServer.TdsServer(0, TextWriter.Null);
            sql.Start();
            try
            {
                string config = WindowConfig(dir, "127.0.0.1," + sql.Port);
                string[] seen = TestSupport.InDomain(config, (HiboosRunner r) => r.Open());
                Assert.Equal(new[] { "", "0" }, seen);
            }
            finally
            {
                sql.Dispose();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Alipay's shop query (UQueryShop) on 下页, with a gateway that answers each page with one
        /// shop named after it: the list shows page 2's shop and the page box moves on to 2, so a
        /// second click asks for page 3.
        /// </summary>
        [Fact]
        public void ShopQueryNextPageShowsThatPage()
        {
            var seen = new System.Collections.Generic.List<string>();
            Exception error = null;
            Type helperType = typeof(UQueryShop).Assembly.GetType("Ixdenex.MiddleWare.UI.Action.Alipay.AlipayHelper");
            var thread = new Thread(() =>
            {
                try
                {
                    helperType.GetMethod("Reload").Invoke(null, null);
                    object helper = helperType.GetProperty("_AlipayHelper").GetValue(null);
                    // PID and token set, so the screen builds without its warning box.
                    helperType.GetField("_AlipayInfo").SetValue(helper, new Alipay { AlipayPID = "2088", Token = "t" });
                    helperType.GetField("AlipayClient", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, new PagedShops());
                    using (var screen = new UQueryShop())
                    {
                        MethodInfo next = typeof(UQueryShop).GetMethod("btn_nextPage_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                        var list = (ListView)screen.Controls.Find("listView1", true).Single();
                        for (int i = 0; i < 2; i++)
                        {
                            next.Invoke(screen, new object[] { null, EventArgs.Empty });
                            seen.Add(string.Join(",", list.Items.Cast<ListViewItem>().Select(item => item.Text)) + "|" + screen.Controls.Find("tb_page", true).Single().Text);
                        }
                    }
                }
                catch (Exception ex) { error = ex; }
                finally { helperType.GetMethod("Reload").Invoke(null, null); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the screen was not built");
            Assert.Null(error);
            Assert.Equal(new[] { "shop2|2", "shop3|3" }, seen);
        }

        /// <summary>An Alipay gateway whose shop list holds one shop a page, named after the page asked for.</summary>
        private class PagedShops : Aop.Api.IAopClient
        {
            public T Execute<T>(Aop.Api.IAopRequest<T> request) where T : Aop.Api.AopResponse { return Execute(request, null, null); }

            public T Execute<T>(Aop.Api.IAopRequest<T> request, string accessToken) where T : Aop.Api.AopResponse { return Execute(request, accessToken, null); }

            public T Execute<T>(Aop.Api.IAopRequest<T> request, string accessToken, string appAuthToken) where T : Aop.Api.AopResponse
            {
                // biz_content is {"page":"N"}.
                string page = request.GetParameters()["biz_content"].Split('"')[3];
                return (T)(object)new Aop.Api.Response.AlipayOfflineMarketShopBatchqueryResponse
                {
                    Code = "10000", ShopIds = new System.Collections.Generic.List<string> { "shop" + page }, CurrentPage = page, SumPage = "5"
                };
            }
        }

        /// <summary>The Hiboos screen in a domain whose settings file reaches the stand-in.</summary>
        public class HiboosRunner : MarshalByRefObject
        {
            /// <summary>The load's exceptions, then the number of logs the screen lists.</summary>
            public string[] Open()
            {
                bool state = true;
                var msg = new Ixdenex.MiddleWare.Business.Message();
                new Ixdenex.MiddleWare.Business.GlobalHelper("Store.Tests", ref state, ref msg);
                var errors = new System.Collections.Generic.List<string>();
                string logs = null;
                Application.ThreadException += (s, e) => errors.Add(e.Exception.GetType().Name);
                try
                {
                    RunWindow(() =>
                    {
                        var host = new Form();
                        host.Controls.Add(new Ixdenex.MiddleWare.UI.Action.Hiboos.HiboosConfigEditor { Dock = DockStyle.Fill });
                        return host;
                    }, (host, ticks) =>
                    {
                        logs = ((ComboBox)host.Controls.Find("cbxLogs", true).Single()).Items.Count.ToString();
                        return true;
                    }, 40);
                }
                // xunit's and the forms' exceptions do not cross the domain.
                catch (Exception ex) { errors.Add(ex.InnerException?.GetType().Name ?? ex.GetType().Name); }
                return new[] { string.Join(",", errors), logs };
            }
        }

        /// <summary>
        /// The coupon plan screen (CouponItemPlansManager, as the Douyin tab opens it) on the SQL
        /// Server stand-in and a plan service with one plan, of the mixed type: its editor's type
        /// box shows the plan's type.
        /// </summary>
        [Fact]
        public void CouponPlanEditorShowsThePlansType()
        {
            string dir = TestSupport.TempDir("couponplan_");
            var sql = new SqlServer.TdsServer(0, TextWriter.Null);
            sql.Start();
            var plans = new LoopbackHttpServer((req, body, resp) => System.Text.Encoding.UTF8.GetBytes(req.Url.AbsolutePath.EndsWith("/GetAllItemPlans")
                ? "{\"Succed\":true,\"Data\":{\"headquarter_serial_no\":\"\",\"plans\":[{\"code\":\"P1\"}]}}"
                : "{\"Succed\":true,\"Data\":[{\"code\":\"P1\",\"type\":2,\"status\":true}]}"));
            try
            {
                string config = WindowConfig(dir, "127.0.0.1," + sql.Port);
                File.WriteAllText(config, File.ReadAllText(config).Replace("<appSettings>", "<appSettings><add key=\"APIConnectionBaseString\" value=\"" + plans.Url + "api/\" />"));
                Assert.Equal(CouponItemPlanType.Mixed, TestSupport.InDomain(config, (CouponPlanRunner r) => r.ShownType()));
            }
            finally
            {
                plans.Dispose();
                sql.Dispose();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The coupon plan screen in a domain whose settings file reaches the stand-ins.</summary>
        public class CouponPlanRunner : MarshalByRefObject
        {
            /// <summary>The plan type the editor's type box shows once the screen has loaded.</summary>
            public CouponItemPlanType? ShownType()
            {
                bool state = true;
                var msg = new Ixdenex.MiddleWare.Business.Message();
                new Ixdenex.MiddleWare.Business.GlobalHelper("Store.Tests", ref state, ref msg);
                CouponItemPlanType? type = null;
                // The load's failures would end the window (Program.Main); here they are kept off the loop and fail the read.
                Exception failed = null;
                Application.ThreadException += (s, e) => failed = e.Exception;
                RunWindow(() =>
                {
                    var host = new Form();
                    host.Controls.Add(new Ixdenex.MiddleWare.UI.Action.DouyinCoupon.CouponItemPlansManager(TOBPCouponType.Douyin) { Dock = DockStyle.Fill });
                    return host;
                }, (host, ticks) =>
                {
                    Control manager = host.Controls[0];
                    var box = (ComboBox)manager.GetType().GetField("cbxPlanType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
                    type = box.SelectedValue as CouponItemPlanType?;
                    return true;
                }, 40);
                return failed == null ? type : null;
            }
        }

        /// <summary>
        /// 前台随机中奖's save in branch mode (PrizeHelper.SavePrizeSetting) on the SQL Server stand-in
        /// stores the branch address as well as the prize switch: two settings are written.
        /// </summary>
        [Fact]
        public void PrizeSaveInBranchModeStoresTheBranchAddress()
        {
            string dir = TestSupport.TempDir("prize_");
            var log = new StringWriter();
            var sql = new SqlServer.TdsServer(0, log);
            sql.Start();
            try
            {
                string config = WindowConfig(dir, "127.0.0.1," + sql.Port);
                Assert.Equal("保存成功", TestSupport.InDomain(config, (PrizeRunner r) => r.Save("http://127.0.0.1/main/", "http://127.0.0.1/branch/")));
                string text;
                lock (log)
                    text = log.ToString();
                // Each setting is one upsert (UPDATE ... IF ( @@ROWCOUNT = 0 ) INSERT).
                Assert.Equal(2, TestSupport.Count(text, "@@ROWCOUNT = 0"));
            }
            finally
            {
                sql.Dispose();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The prize settings' save in a domain whose settings file reaches the stand-in.</summary>
        public class PrizeRunner : MarshalByRefObject
        {
            /// <summary>Saves in branch mode; the save's message, or its failure.</summary>
            public string Save(string url, string branchUrl)
            {
                bool state = true;
                var msg = new Ixdenex.MiddleWare.Business.Message();
                new Ixdenex.MiddleWare.Business.GlobalHelper("Store.Tests", ref state, ref msg);
                Type helperType = typeof(FrmMain).Assembly.GetType("Ixdenex.MiddleWare.UI.Action.Prize.PrizeHelper");
                object[] args = { url, true, branchUrl, null };
                bool saved = (bool)helperType.GetMethod("SavePrizeSetting").Invoke(helperType.GetProperty("_prizeHelper").GetValue(null), args);
                return saved ? (string)args[3] : "failed: " + args[3];
            }
        }

        /// <summary>
        /// A message shown for some seconds (ShowMessageHelper.Show with a close time) answers its
        /// window's messages while it is shown, and closes when the time is up.
        /// </summary>
        [Fact]
        public void TimedMessageAnswersWhileShownAndCloses()
        {
            new ShowMessageHelper().Show("标题", "内容", 2);
            FrmShowMessage shown = null;
            Assert.True(TestSupport.WaitFor(() => (shown = Application.OpenForms.OfType<FrmShowMessage>().FirstOrDefault(f => f.Visible)) != null, 10));
            Assert.True(shown.BeginInvoke(new MethodInvoker(() => { })).AsyncWaitHandle.WaitOne(1000), "the message window does not answer");
            Assert.True(TestSupport.WaitFor(() => !Application.OpenForms.OfType<FrmShowMessage>().Any(), 10));
        }
    }
}
