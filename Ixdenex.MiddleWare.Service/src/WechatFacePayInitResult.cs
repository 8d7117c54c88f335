/*
 * Shape of the JSON that ToW82WxFacePayInitResult parses out of result.
 */
namespace Ixdenex.MiddleWare.Service
{
    internal struct WechatFacePayInitResult
    {
        public string authinfo { get; set; }
        public string sub_appid { get; set; }
    }
}
