using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.UI.ServiceReference1
{
    /// <summary>
    /// Client copy of the middleware's reply to a card or integral call (IMiddleWare
    /// VipIntegralPay): whether it succeeded, and the message.
    /// </summary>
    [DataContract(Name = "W82RetMsg", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    public class W82RetMsg
    {
        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string Msg { get; set; }
    }
}
