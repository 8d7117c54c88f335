using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.UMpay
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UUMpayTab), closes through its helper.
    /// </summary>
    public class UMpayFunction : FunctionBase
    {
        public UMpayFunction(string title) : base(new UUMpayTab(), "", title)
        {
        }

        public override bool CloseFunction(ref string msg)
        {
            return MessageBox.Show("是否关闭当前功能模块？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes
                && UMpayHelper._UMPayHelper.Close(ref msg);
        }
    }
}
