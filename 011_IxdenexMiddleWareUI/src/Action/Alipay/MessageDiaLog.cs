using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>The shop screens' message box.</summary>
    internal static class MessageDiaLog
    {
        public static void ShowMsg(string message)
        {
            MessageBox.Show(message, "提示");
        }
    }

    /// <summary>The shop screens' error log: each entry goes to the program's error log file.</summary>
    internal static class TigerMiddleWare
    {
        public static void WriteError(string message)
        {
            Tiger.Utility.LogHelper.WriteErrorLog("TigerMiddleWare", message);
        }
    }
}
