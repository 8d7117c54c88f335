using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.UI.Action.JingDong;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// 京东秒送接口's settings screen (JingDongConfig) on the SQL Server stand-in, in a domain of
    /// its own whose settings file is the window's pointed at the stand-in.
    /// </summary>
    public class JingDongTests
    {
        public class Runner : MarshalByRefObject
        {
            /// <summary>The screen opened as its tab adds it: the other open forms, then its two option combos.</summary>
            public string[] Open()
            {
                bool state = true;
                var msg = new Ixdenex.MiddleWare.Business.Message();
                new GlobalHelper("Store.Tests", ref state, ref msg);
                string[] seen = { msg.ToString() };
                var thread = new Thread(() =>
                {
                    var host = new Form();
                    var screen = new JingDongConfig { Dock = DockStyle.Fill };
                    host.Controls.Add(screen);
                    var timer = new System.Windows.Forms.Timer { Interval = 500 };
                    timer.Tick += (s, e) =>
                    {
                        // After the load (or inside the box of a failed one, which closes the screen).
                        timer.Stop();
                        var combos = new[] { "cmb_price_type", "cbxOrderAutoWriteOff" }.Select(n => (ComboBox)screen.Controls.Find(n, true).Single());
                        seen = new[] { string.Join(",", Application.OpenForms.Cast<Form>().Where(f => f != host).Select(f => f.Text)) }
                            .Concat(combos.Select(c => c.SelectedValue + "|" + c.Text)).ToArray();
                        foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                            open.Close();
                        Application.ExitThread();
                    };
                    timer.Start();
                    Application.Run(host);
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join(60000);
                return seen;
            }
        }

        /// <summary>
        /// With no option stored the provider reads the price type "baseprice" (what it stores when
        /// the screen saves 未设置, key "") and write-off off: the screen loads them back as 未设置 and 不自动.
        /// </summary>
        [Fact]
        public void Screen_loads_the_options_as_its_save_writes_them()
        {
            string dir = TestSupport.TempDir("jingdong_");
            var sql = new SqlServer.TdsServer(0, TextWriter.Null);
            sql.Start();
            try
            {
                string config = Path.Combine(dir, "Ixdenex.MiddleWare.UI.exe.config");
                File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdenex.MiddleWare.UI.exe.config"))
                    .Replace("localhost,1433", "127.0.0.1," + sql.Port));
                string[] seen = TestSupport.InDomain(config, (Runner r) => r.Open());
                Assert.Equal(new[] { "", "|未设置", "|不自动" }, seen);
            }
            finally
            {
                sql.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
