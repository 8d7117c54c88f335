using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.OMC
{
    /// <summary>
    /// 运营监控中心基础设置 (the panel OMCTab opens). The OMC pages
    /// are served by the middleware's own web server on its port (OMCWebServer, started by
    /// MiddleWareController), so the panel has nothing to save: it shows that address.
    /// </summary>
    public class OMCSet : UserControl
    {
        private TextBox tb_OmcUrl;

        public OMCSet()
        {
            Label label = new Label() { Text = "运营监控中心地址", AutoSize = true, Location = new Point(30, 33) };
            tb_OmcUrl = new TextBox() { Name = "tb_OmcUrl", ReadOnly = true, Location = new Point(150, 30), Size = new Size(400, 21) };
            Controls.AddRange(new Control[] { label, tb_OmcUrl });
            Name = "OMCSet";
            Size = new Size(750, 533);
            try
            {
                tb_OmcUrl.Text = string.Format("http://localhost:{0}/", GlobalHelper._Global._MiddleWareArgs.Port);
            }
            catch (Exception ex)
            {
                MessageBox.Show("初始化数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }
    }
}
