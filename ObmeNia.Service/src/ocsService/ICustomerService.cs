using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ObmeNia.Service.ocsService
{
    // Client side of the licence (OCS) customer service that Utility.UpdateOCSInfo and
    // GetConnectionConfig call: only the operations and fields they use. The service is the
    // maker's licence server, which this machine lacks; its address is the one the code names.

    [ServiceContract]
    public interface ICustomerService
    {
        [OperationContract]
        CmdResult<CustomerRegisterRecord[]> GetCustomerRegisterRecords(CustomerRegisterFilter filter);

        [OperationContract]
        CmdResult<DataTable> GetDynamicDataTable(string sql, string token);
    }

    public enum ResponseCode
    {
        RES_SUCCESS,
        RES_FAILED
    }

    public enum CheckStatus
    {
        UnCheck,
        Checked
    }

    [DataContract]
    public class CmdResult<T>
    {
        [DataMember]
        public ResponseCode RespCode { get; set; }

        [DataMember]
        public T Object { get; set; }
    }

    [DataContract]
    public class CustomerRegisterFilter
    {
        [DataMember]
        public string serial_no { get; set; }
    }

    [DataContract]
    public class CustomerRegisterRecord
    {
        [DataMember]
        public product_edtion_info CurrEdtion { get; set; }

        [DataMember]
        public current_purchased_product current_purchased_product { get; set; }
    }
}
