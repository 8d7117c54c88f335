using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The shop's position as "longitude,latitude" (Point). The map the maker showed here is a web
    /// map service, which is not rebuilt: the position is typed in, starting from the one given.
    /// </summary>
    public class FrmMap : FrmOkCancel
    {
        private readonly TextBox txtPoint = new TextBox();

        public FrmMap(string point)
        {
            txtPoint.Text = point;
            txtPoint.Dock = DockStyle.Top;
            PlaceContent(txtPoint, "经纬度", 140);
        }

        /// <summary>The position, "longitude,latitude".</summary>
        public string Point
        {
            get { return txtPoint.Text.Trim(); }
        }
    }
}
