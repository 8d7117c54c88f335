/*
 * Request and row contracts for uploading affiliate data. Each of the four requests pairs an
 * AuthInfo with one array of rows, and the row classes carry items, stock movements, unapproved
 * movements and branch stock. They hold no logic: the data contract serializer moves only members
 * marked DataMember. With no Name or Order set, each member travels under its property name, in
 * alphabetical rather than declaration order.
 */
using System;
using System.Runtime.Serialization;

// The affiliate data-upload requests of the middleware's SOAP service (IMiddleWare UploadItems,
// UploadJxcflows, UploadUnapprovedJxcflows, UploadStock) and their rows, beside
// Ixdenex.MiddleWare.Models' ClassRequest and SupplierRequest, as BLL/JMDUploadDataHelper uses
// them. AffiliateItem and JxcFlow take their members from the window's service reference
// (Ixdenex.MiddleWare.UI ServiceReference1), the client copy of the same contracts.
namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public class ItemRequest
    {
        /// <summary>
        /// Auth and the row array are separate members, so a message can arrive with either one
        /// absent; the serializer then leaves that property null, and readers must check both
        /// before use.
        /// </summary>
        [DataMember]
        public AuthInfo Auth { get; set; }

        /// <summary>
        /// An empty array and an absent one differ here: the first deserializes to a zero-length
        /// array, the second to null.
        /// </summary>
        [DataMember]
        public AffiliateItem[] Items { get; set; }
    }

    [DataContract]
    public class JxcflowRequest
    {
        [DataMember]
        public AuthInfo Auth { get; set; }

        [DataMember]
        public JxcFlow[] JxcFlows { get; set; }
    }

    [DataContract]
    public class JxcflowUnapproveRequest
    {
        [DataMember]
        public AuthInfo Auth { get; set; }

        [DataMember]
        public UnapprovedJxcFlow[] UnapprovedJxcFlows { get; set; }
    }

    [DataContract]
    public class StockRequest
    {
        [DataMember]
        public AuthInfo Auth { get; set; }

        [DataMember]
        public pt_affiliate_stock[] Stocks { get; set; }
    }

    [DataContract]
    public class AffiliateItem
    {
        /// <summary>
        /// The lower-case property names are the wire element names, so renaming a property breaks
        /// clients built against the same contract.
        /// </summary>
        [DataMember] public string affiliate_no { get; set; }
        [DataMember] public string item_no { get; set; }
        [DataMember] public string item_name { get; set; }
        [DataMember] public string barcode_no { get; set; }
        [DataMember] public string class_no { get; set; }
        [DataMember] public string unit_no { get; set; }
        [DataMember] public string sup_no { get; set; }
        /// <summary>
        /// Prices are non-nullable decimals and no member is marked required, so a price missing
        /// from the message reads as 0 rather than as unknown.
        /// </summary>
        [DataMember] public decimal in_price { get; set; }
        [DataMember] public decimal sale_price { get; set; }
        [DataMember] public decimal vip_price { get; set; }
    }

    /// <summary>One stock movement of an affiliate's item.</summary>
    [DataContract]
    public class JxcFlow
    {
        [DataMember] public string affiliate_no { get; set; }
        [DataMember] public string branch_no { get; set; }
        [DataMember] public decimal com_no { get; set; }
        /// <summary>
        /// An omitted date deserializes to DateTime.MinValue, not null, since the property cannot
        /// hold null.
        /// </summary>
        [DataMember] public DateTime com_date { get; set; }
        [DataMember] public decimal original_com_no { get; set; }
        [DataMember] public string item_no { get; set; }
        [DataMember] public string supcust_no { get; set; }
        [DataMember] public string trans_type { get; set; }
        [DataMember] public DateTime trans_date { get; set; }
        /// <summary>
        /// No code here checks that trans_amt equals trans_qty times trans_price; each of the three
        /// values is carried exactly as given.
        /// </summary>
        [DataMember] public decimal trans_qty { get; set; }
        [DataMember] public decimal trans_price { get; set; }
        [DataMember] public decimal trans_amt { get; set; }
        [DataMember] public decimal current_stockqty { get; set; }
        [DataMember] public decimal current_inpx { get; set; }
        [DataMember] public decimal current_salepx { get; set; }
        [DataMember] public decimal current_costpx { get; set; }
    }

    /// <summary>A stock movement not yet approved: the members of <see cref="JxcFlow"/> but its affiliate, com_no and com_date.</summary>
    [DataContract]
    public class UnapprovedJxcFlow
    {
        [DataMember] public string branch_no { get; set; }
        [DataMember] public decimal original_com_no { get; set; }
        [DataMember] public string item_no { get; set; }
        [DataMember] public string supcust_no { get; set; }
        [DataMember] public string trans_type { get; set; }
        [DataMember] public DateTime trans_date { get; set; }
        [DataMember] public decimal trans_qty { get; set; }
        [DataMember] public decimal trans_price { get; set; }
        [DataMember] public decimal trans_amt { get; set; }
        [DataMember] public decimal current_stockqty { get; set; }
        [DataMember] public decimal current_inpx { get; set; }
        [DataMember] public decimal current_salepx { get; set; }
        [DataMember] public decimal current_costpx { get; set; }
    }

    /// <summary>The stock of one item in an affiliate's branch.</summary>
    [DataContract]
    public class pt_affiliate_stock
    {
        [DataMember] public string branch_no { get; set; }
        [DataMember] public string item_no { get; set; }
        /// <summary>
        /// stock_qty is a decimal, so a fractional quantity such as 2.5 travels unchanged.
        /// </summary>
        [DataMember] public decimal stock_qty { get; set; }
    }
}
