using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// 支付宝基础配置: the Alipay link's record (AlipayHelper._AlipayInfo: app id, partner id,
    /// keys and tokens) shown field by field; 保存 keeps it for the shop screens and writes it
    /// (AlipayHelper.SaveAlipaySetting). The panel UAlipayTab opens; missing from the first commit.
    /// </summary>
    public class UBaseSet : UserControl
    {
        private PropertyGrid pg_setting;
        private Button btn_enter;

        /// <summary>Where the tab leads on after a save (store lookup).</summary>
        public EventHandler NextAction;

        public UBaseSet()
        {
            InitializeComponent();
            AlipayHelper helper = AlipayHelper.Instance();
            pg_setting.SelectedObject = helper._AlipayInfo ?? new Alipay();
        }

        private void btn_enter_Click(object sender, EventArgs e)
        {
            AlipayHelper helper = AlipayHelper.Instance();
            helper._AlipayInfo = (Alipay)pg_setting.SelectedObject;
            string message = "";
            if (helper.SaveAlipaySetting(ref message))
            {
                message = string.IsNullOrEmpty(message) ? "保存成功" : message;
                MessageBox.Show(message);
                NextAction?.Invoke(null, null);
                return;
            }
            MessageBox.Show(message);
        }

        private void InitializeComponent()
        {
            pg_setting = new PropertyGrid() { Name = "pg_setting", Location = new Point(30, 20), Size = new Size(600, 420), ToolbarVisible = false };
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(30, 455), Size = new Size(139, 36) };
            btn_enter.Click += btn_enter_Click;
            Controls.AddRange(new Control[] { pg_setting, btn_enter });
            Name = "UBaseSet";
            Size = new Size(750, 533);
        }
    }
}
