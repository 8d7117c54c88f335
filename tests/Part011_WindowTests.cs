using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.UI;
using Ixdenex.MiddleWare.UI.Action;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The middleware window (011) under Xvfb: each test runs its form on an STA thread with a
    /// message loop, and a timer looks at the forms and ends the loop, so no test waits unbounded.
    /// </summary>
    public class Part011_WindowTests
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
            RunWindow(() => new FrmMain(), (form, ticks) =>
            {
                // FrmMain_Load has opened MiddleWareController (on the window's thread, so the
                // first tick comes once the database attempt has given up) and written its state;
                // without a SQL Server on this machine the middleware cannot come up.
                state = form.Controls["lb_state"].Text;
                return state.StartsWith("中间件状态: ");
            }, 600);

            Assert.StartsWith("中间件状态: ", state);
            Assert.NotEqual("中间件状态: 已启动", state);
        }

        [Fact]
        public void FunctionButtonOpensItsScreen()
        {
            Form screen = null;
            string tab = null;
            RunWindow(() =>
            {
                var host = new Form();
                // The tile maps its type to the function's handler and asks it for its state
                // (DaysumBak: never switched on by itself, so the tile shows it closed).
                var button = new UFuncationButton { Name = "tile", FunctionType = OpenToolType.DaysumBak };
                host.Controls.Add(button);
                return host;
            }, (host, ticks) =>
            {
                if (screen == null)
                {
                    screen = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FrmOpenOption);
                    if (screen != null)
                    {
                        tab = screen.Controls.Cast<Control>().Select(c => c.GetType().Name).FirstOrDefault(n => n.EndsWith("Tab"));
                        screen.Close();
                    }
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
            Assert.Equal(OpenToolType.DaysumBak.ToString(), screen.Text);
            Assert.Equal("UDaysumBakTab", tab);
        }
    }
}
