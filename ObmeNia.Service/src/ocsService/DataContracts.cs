using System;
using System.Runtime.Serialization;

namespace ObmeNia.Service.ocsService
{
    // Data contracts of the licence (OCS) service that the proxies beside this file name:
    // only the members the callers read.

    public enum AppInstanceStatus
    {
        Stopped,
        Running
    }

    [DataContract]
    public class product_edtion_info
    {
        [DataMember]
        public object edition_flag { get; set; }
    }

    [DataContract]
    public class product_component
    {
    }

    [DataContract]
    public class product_package
    {
    }

    [DataContract]
    public class current_purchased_product
    {
        [DataMember]
        public DateTime? end_date { get; set; }

        [DataMember]
        public int? user_num { get; set; }

        [DataMember]
        public CheckStatus? CheckStatus { get; set; }
    }

    [DataContract]
    public class cus_db_address
    {
    }

    [DataContract]
    public class server_info
    {
    }
}
