/*
 * Per-day row storing a per-transaction limit for one SaaS server.
 */
using System;

namespace Ixdenex.ZenbeRia.DbModels
{
    public class saas_server_paysum_record
    {
        public string saas_server_id { get; set; }
        public DateTime date { get; set; }
        public int limit_per_trans { get; set; }
    }
}
