using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Prize
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UPrizeTab), closes through its helper.
    /// </summary>
    public class PrizeFunction : FunctionBase
    {
        public PrizeFunction(string title) : base(new UPrizeTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return GlobalHelper._Global.GetSysOptionValue("数据库奖池总开关", "") == "开";
        }

        public override bool CloseFunction(ref string msg)
        {
            return MessageBox.Show("是否关闭当前功能模块？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes
                && PrizeHelper._prizeHelper.ClosePrize(ref msg);
        }
    }
}
