using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UAlipayTab), closes through its helper.
    /// </summary>
    public class AlipayFunction : FunctionBase
    {
        public AlipayFunction(string title) : base(new UAlipayTab(), "", title)
        {
        }

        public override bool CloseFunction(ref string msg)
        {
            return MessageBox.Show("是否关闭当前功能模块？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes
                && AlipayHelper._AlipayHelper.CloseAlipay(ref msg);
        }
    }
}
