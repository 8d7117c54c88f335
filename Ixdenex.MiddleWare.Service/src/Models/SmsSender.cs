namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The SMS platform settings kept as key/value rows of the SmsSender table (SendSmsHelper reads
    /// and saves them).
    /// </summary>
    public class SmsSender
    {
        public SmsTerrace SmsTerrace { get; set; }
        public string SenderAccount { get; set; }
        public string SenderPassWord { get; set; }
        public string ExtendCode { get; set; }
        public string ServiceUrl { get; set; }
        public bool IsSendVoiceMessage { get; set; }
    }
}
