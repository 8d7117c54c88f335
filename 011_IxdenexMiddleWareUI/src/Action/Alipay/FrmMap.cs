using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The shop's position as "longitude,latitude" (Point). The map the maker showed here is a web
    /// map service, which is not rebuilt: the position is typed in, starting from the one given.
    /// </summary>
    public class FrmMap : Form
    {
        private readonly TextBox txtPoint = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public FrmMap(string point)
        {
            txtPoint.Text = point;
            txtPoint.Dock = DockStyle.Top;
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Dock = DockStyle.Bottom;
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Bottom;
            Controls.Add(txtPoint);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "经纬度";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(360, 140);
        }

        /// <summary>The position, "longitude,latitude".</summary>
        public string Point
        {
            get { return txtPoint.Text.Trim(); }
        }
    }
}
