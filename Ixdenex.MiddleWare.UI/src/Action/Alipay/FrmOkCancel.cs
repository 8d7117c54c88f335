using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The small dialogs of the shop screens (FrmImageChoose, FrmMap): one control above 确定 and 取消.
    /// </summary>
    public class FrmOkCancel : Form
    {
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        /// <summary>Puts the content above the two buttons, titles and sizes the dialog.</summary>
        protected void PlaceContent(Control content, string title, int height)
        {
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Dock = DockStyle.Bottom;
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Bottom;
            Controls.Add(content);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(360, height);
        }
    }
}
