using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (MoblieAppTab), closes through its helper.
    /// </summary>
    public class MoblieAppFunction : FunctionBase
    {
        public MoblieAppFunction(string title) : base(new MoblieAppTab(), "", title)
        {
        }

        public override bool CloseFunction(ref string msg)
        {
            return MessageBox.Show("是否关闭当前功能模块？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes
                && MoblieAppHelper._MoblieAppHelper.Close(ref msg);
        }
    }
}
