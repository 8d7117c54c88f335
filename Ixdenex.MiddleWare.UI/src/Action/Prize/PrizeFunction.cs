namespace Ixdenex.MiddleWare.UI.Action.Prize
{
    /// <summary>
    /// Handler of a function button (UFuncationButton): opens on its tab (UPrizeTab), closes through its helper.
    /// </summary>
    public class PrizeFunction : ConfirmCloseFunction
    {
        public PrizeFunction(string title) : base(new UPrizeTab(), title, (ref string msg) => PrizeHelper._prizeHelper.ClosePrize(ref msg))
        {
        }

        public override bool CheckFunctionState()
        {
            return GlobalHelper._Global.GetSysOptionValue("数据库奖池总开关", "") == "开";
        }
    }
}
