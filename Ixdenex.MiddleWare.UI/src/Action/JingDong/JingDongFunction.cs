using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public class JingDongFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UTab).
        /// </summary>
        public JingDongFunction(string title) : base(new UTab(), "", title)
        {
        }

    	public override bool CheckFunctionState()
		{
            // Any non-empty "JDWmApi" option counts as configured.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("JDWmApi", ""));
		}
		public override bool CloseFunction(ref string msg)
		{
			// Close runs only after the user answers Yes; No returns false with msg untouched.
			return MessageBox.Show("是否确定要关闭京东外卖功能?", "询问", MessageBoxButtons.YesNo) == DialogResult.Yes && JingDongHelper._JingDongHelper.Close(ref msg);
		}
    }
}
