using System.Runtime.Serialization;

// The replies of the 168 health-pay service (_168shlPayHelper reads them from its JSON and the
// SOAP service hands them to the till). _168_vip_info takes its members from the window's service
// reference (Ixdenex.MiddleWare.UI ServiceReference1), the client copy of the same contract.
namespace Ixdenex.MiddleWare.Service.BLL
{
    [DataContract]
    public class _168Result_auth_info
    {
        [DataMember]
        public int state { get; set; }

        [DataMember]
        public string msg { get; set; }

        /// <summary>The authorisation code.</summary>
        [DataMember]
        public string data { get; set; }
    }

    [DataContract]
    public class _168Result_getvip_info
    {
        [DataMember]
        public int state { get; set; }

        [DataMember]
        public string msg { get; set; }

        [DataMember]
        public _168_vip_info data { get; set; }
    }

    [DataContract]
    public class _168Result_vippay_info
    {
        [DataMember]
        public int state { get; set; }

        [DataMember]
        public string msg { get; set; }
    }

    [DataContract]
    public class _168_vip_info
    {
        [DataMember] public string Account_No { get; set; }
        [DataMember] public string Account_Name { get; set; }
        [DataMember] public string Account_Mobile { get; set; }
        [DataMember] public string Account_Title { get; set; }
        [DataMember] public string Create_Date { get; set; }
        [DataMember] public string State_Mark { get; set; }
        [DataMember] public decimal Current_Balance { get; set; }
        [DataMember] public decimal Ticket_Cash { get; set; }
        [DataMember] public decimal Ticket_Face { get; set; }
    }
}
