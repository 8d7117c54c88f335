using System;
using System.Runtime.Serialization;

// The unattended-store (NoCashierStore) results of the middleware's SOAP service and the pay flow
// the helper builds, as IMiddleWare and BLL/NoCashierStoreHelper use them. Where the window's
// service reference (Ixdenex.MiddleWare.UI ServiceReference1) holds the client copy, its members
// are taken from there.
namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public class NoCashierStoreLoginOutResultInfo
    {
        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Guid { get; set; }
    }

    [DataContract]
    public class NoCashierStoreBindItemNoResultInfo
    {
        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string Message { get; set; }
    }

    [DataContract]
    public class NoCashierStoreResultInfo
    {
        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string FlowNo { get; set; }

        [DataMember]
        public string Items { get; set; }

        [DataMember]
        public byte[] TradeImage { get; set; }

        [DataMember]
        public string TradeImageContent { get; set; }
    }

    [DataContract]
    public class NoCashierStorePayResultInfo
    {
        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int Code { get; set; }

        [DataMember]
        public string CodeMessage { get; set; }
    }

    /// <summary>The pay flow of one unattended-store purchase, written to the sale tables.</summary>
    public class NoCashierStorePayFlowInfo
    {
        public string BranchNo { get; set; }
        public string FlowNo { get; set; }
        public string PayFlowNo { get; set; }
        public string CashierNo { get; set; }
        public string PayWay { get; set; }
        public decimal Amount { get; set; }
        public string ItemInfo { get; set; }
        public string Subject { get; set; }
        public DateTime PayDate { get; set; }
        public string Buyer { get; set; }
        public string TradeNo { get; set; }
    }
}
