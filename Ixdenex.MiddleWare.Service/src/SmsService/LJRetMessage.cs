using System.Collections.Generic;

// The membership platform's reply as LJServiceHelper reads it: code "0000" is success, msg the
// platform's text, data its named fields.
namespace Ixdenex.MiddleWare.Service.SmsService
{
    public class LJRetMessage
    {
        public string code { get; set; }
        public string msg { get; set; }
        public Dictionary<string, string> data { get; set; }
    }
}
