/*
 * Sends a function name and XML body to a gateway client at a caller-given URL, logs the call
 * together with its reply, and returns the reply string unchanged.
 */
using System;
using Ixdenex.MiddleWare.Business.LogService;
namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class MHCHelper
    {
        public static string InvokeService(string url, string funName, string xmlBody)
        {
            try
            {
                gateway getwaywebservice = new gateway();
                // A new client is created on every call, so calls to different URLs share no
                // client state.
                getwaywebservice.Url = url;
                string Res = getwaywebservice.invokeService("YOUR_GATEWAY_KEY", funName, xmlBody);

                // This log line runs only once a reply has come back; a thrown call goes to the
                // catch block instead.
                Logger.WriteTOBPLog("星河调用方法", "timelog", "WebServiceUrl:" + url + "    功能名称:" + funName + "   传入参数:" + xmlBody + "   返回值:" + Res);
                return Res;
            }
            catch (Exception ex)
            {
                // Uses the same message layout as the success log, with the exception text in
                // place of the reply.
                Logger.WriteTOBPLog("星河调用方法", "timelog", "WebServiceUrl:" + url + "    功能名称:" + funName + "   传入参数:" + xmlBody + "   抛出异常:" + ex.ToString());
                // The failure is logged and then passed on to the caller.
                throw;
            }
        }
    }
}
