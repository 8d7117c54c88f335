using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Asks before the merchant authorisation starts (UBaseSet2 获取授权).
    /// </summary>
    public class FrmAuthConfirm : Form
    {
        public FrmAuthConfirm()
        {
            Label lbl = new Label() { Text = "授权前请确认已完成进件，并使用商户的支付宝账号登录。是否继续授权？", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            Button ok = new Button() { Text = "继续", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button() { Text = "取消", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(lbl);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = "授权确认";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(380, 180);
        }
    }

    /// <summary>
    /// The page where the merchant authorises the application (the setting Alipay.AUTH_URL); the
    /// merchant opens it in a browser, then adds the PID on the settings panel.
    /// </summary>
    public class FrmAuth : Form
    {
        public FrmAuth()
        {
            Label lbl = new Label() { Text = "请在浏览器中打开以下地址完成授权：", Dock = DockStyle.Top, AutoSize = true };
            TextBox url = new TextBox() { Text = Config.AUTH_URL, ReadOnly = true, Dock = DockStyle.Top };
            Button close = new Button() { Text = "关闭", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(url);
            Controls.Add(lbl);
            Controls.Add(close);
            AcceptButton = close;
            Text = "支付宝授权";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(480, 150);
        }
    }
}
