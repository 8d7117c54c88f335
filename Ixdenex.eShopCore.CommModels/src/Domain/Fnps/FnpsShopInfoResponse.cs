/*
 * Flat model of one Fnps shop record. Several numeric codes come with a matching *_desc text
 * field: status, modify_status, chainstore_type, settlement_mode and position_source. Every
 * value-type field is nullable, so a key missing from the payload stays null instead of becoming
 * zero.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsShopInfoResponse
    {
        public int? modify_status { get; set; }
        public string address { get; set; }
        public string owner_name { get; set; }
        public string status_desc { get; set; }
        public string contact_phone { get; set; }
        public string chainstore_type_desc { get; set; }
        public double? latitude { get; set; }
        public string modify_status_desc { get; set; }
        public long? settlement_account_id { get; set; }
        public long? merchant_id { get; set; }
        public int? settlement_mode { get; set; }
        public string out_shop_code { get; set; }
        public long? category_id { get; set; }
        public string position_source_desc { get; set; }
        public string branch_name { get; set;}
        public string credit_code { get; set; }
        public int? chainstore_type { get; set; }
        public string name { get; set; }
        public string owner_id_num { get; set; }
        public long? chain_store_id { get; set; }
        public int? position_source { get; set; }
        public string settlement_mode_desc { get; set; }
        /// <summary>
        /// Declared as List&lt;object&gt;, so entries carry no typed shape and must be converted by
        /// whoever reads them.
        /// </summary>
        public List<object> business_time_list { get; set; }
        public double? longitude { get; set; }
        public int? status { get; set; }
    }
}
