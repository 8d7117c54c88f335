/*
 * A stored platform order row. Tenant, platform, branch and order id identify it, json holds the
 * order as text, saved_flag marks it as saved, and the failed SPU and SKU codes are kept as single
 * strings.
 */
using System;

namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    public class TOBPOrder
    {
        public string tenant_id { get; set; }
        public string platformId { get; set; }
        public string branch_no { get; set; }
        public string order_id { get; set; }
        public string order_status { get; set; }
        public string json { get; set; }
        public bool saved_flag { get; set; }
        public string remark1 { get; set; }
        public string remark2 { get; set; }
        public string err_spus { get; set; }
        public string err_skus { get; set; }
        /// <summary>
        /// Non-nullable, so a row that was never set holds DateTime.MinValue.
        /// </summary>
        public DateTime create_time { get; set; }
        public DateTime order_time { get; set; }
    }
}
