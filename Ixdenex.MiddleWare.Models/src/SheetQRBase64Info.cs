/*
 * Value-type reply holding a numeric code, a message and a string payload; a default instance
 * leaves both strings null.
 */
namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 验证图形验证码返回
    /// </summary>
    public struct SheetQRBase64Info
    {
        public int code { get; set; }

        public string msg { get; set; }

        public string data { get; set; }
    }
}
