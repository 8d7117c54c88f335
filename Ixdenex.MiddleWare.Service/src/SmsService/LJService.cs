// The membership platform's addresses as LJServiceHelper reads them from syspara (Link_URL_*);
// ManUrl is the base address, the others
// are appended to it; all start empty.
namespace Ixdenex.MiddleWare.Service.SmsService
{
    public class LJService
    {
        public string ManUrl { get; set; } = "";
        public string LoginUrl { get; set; } = "";
        public string RegisterUrl { get; set; } = "";
        public string GetUserUrl { get; set; } = "";
        public string GetCheckIDUrl { get; set; } = "";
        public string CheckIDUrl { get; set; } = "";
        public string CheckDKey { get; set; } = "";
        public string SubmitOrderUrl { get; set; } = "";
    }
}
