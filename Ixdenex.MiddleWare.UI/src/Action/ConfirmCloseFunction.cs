using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// A function whose close asks first and then closes through its helper, as WechatFunction's
    /// does (the 支付宝, 翼支付, 移动APP, 和包 and 奖池 buttons).
    /// </summary>
    public class ConfirmCloseFunction : FunctionBase
    {
        public delegate bool CloseHelper(ref string msg);

        private readonly CloseHelper closeHelper;

        public ConfirmCloseFunction(Control openTab, string title, CloseHelper closeHelper) : base(openTab, "", title)
        {
            this.closeHelper = closeHelper;
        }

        public override bool CloseFunction(ref string msg)
        {
            return MessageBox.Show("是否关闭当前功能模块？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes
                && closeHelper(ref msg);
        }
    }
}
