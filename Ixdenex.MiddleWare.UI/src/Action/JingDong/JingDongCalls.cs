using System.Windows.Forms;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    /// <summary>
    /// Calls of the JD (京东到家) screens to the running middleware: each is the middleware's SOAP
    /// action TigerActionBackJson (http://localhost:{Port}/TigerWMSMiddleWareService) with the
    /// action's name and its parameters.
    /// </summary>
    internal static class TOBPCall
    {
        public static string jd_general_call(MiddleWareArgs args, string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            return WCFClient.GetClient(string.Format("http://localhost:{0}/TigerWMSMiddleWareService", args.Port))
                .TigerActionBackJson(type, par1, par2, par3, par4, par5, par6, par7, par8, par9);
        }
    }

    /// <summary>The JD screens' message boxes.</summary>
    internal static class MessageDxUtil
    {
        public static void ShowTips(string message)
        {
            MessageBox.Show(message, Global.MessageCaption);
        }

        public static DialogResult ShowYesNoAndTips(string message)
        {
            return MessageBox.Show(message, Global.MessageCaption, MessageBoxButtons.YesNo);
        }
    }

    /// <summary>The caption of the JD screens' message boxes.</summary>
    internal static class Global
    {
        public const string MessageCaption = "提示";
    }
}
