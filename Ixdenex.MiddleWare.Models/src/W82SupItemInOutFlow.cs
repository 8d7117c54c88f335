/*
 * Holds one row of a supplier's item in/out movement listing, the kind returned by the
 * Proc_GetSupItemInOutFlows procedure, as DataContract members.
 */
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The procedure name is a const, so it belongs to the type itself and never travels inside a
    /// serialized row.
    /// </summary>
    [DataContract]
    public struct W82SupItemInOutFlow
    {
        /// <summary>
        /// The stored procedure that lists a supplier's item movements between two dates.
        /// </summary>
        public const string Proc_GetSupItemInOutFlows = "Proc_GetSupItemInOutFlows";

        [DataMember]
        public string ItemNo { get; set; }
        [DataMember]
        public string ItemName { get; set; }
        [DataMember]
        public string ItemSize { get; set; }
        [DataMember]
        public string BatchNo { get; set; }
        [DataMember]
        public string TransNo { get; set; }
        /// <summary>
        /// RealQty, RealPrice and Amount are independent decimals: the struct stores Amount as
        /// given and computes nothing from the other two.
        /// </summary>
        [DataMember]
        public decimal RealQty { get; set; }
        [DataMember]
        public decimal RealPrice { get; set; }
        [DataMember]
        public string UnitNo { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public string CustomName { get; set; }
        [DataMember]
        public string CustomAddress { get; set; }
    }
}
