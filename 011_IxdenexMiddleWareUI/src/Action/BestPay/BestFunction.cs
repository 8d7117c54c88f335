using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UBestPayTab), closes through its helper.
    /// </summary>
    public class BestFunction : FunctionBase
    {
        public BestFunction(string title) : base(new UBestPayTab(), "", title)
        {
        }

        public override bool CloseFunction(ref string msg)
        {
            return MessageBox.Show("是否关闭当前功能模块？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes
                && BestPayHelper._BestPayHelper.Close(ref msg);
        }
    }
}
