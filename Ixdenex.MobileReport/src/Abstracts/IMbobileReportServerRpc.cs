/*
 * Asynchronous server plugin contract for client sign-in, and for sending sheet WeChat messages
 * built from JSON recipient and content text.
 */
using System.Threading.Tasks;
using GalriDex.PluginSupport;

namespace Ixdenex.MobileReport.Abstracts
{
    public interface IMbobileReportServerRpc : IPluginServer
    {
        Task<ClientSignInResponse> SignIn (ClientSignInRequest request);

        Task<bool> SendSheetWechatMessage(string msg_type, string openIdJson, string contentJson);

    }

}
