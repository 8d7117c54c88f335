/*
 * Row binding a tenant's edition to a machine or user, keyed by a Guid id, and keeping the raw
 * license body bytes and the bind time.
 */
using System;

using Ixdenex.ZenbeRia.SystemModels;


namespace Ixdenex.ZenbeRia.DbModels
{
    public class mbc_lsebind
    {
        public Guid  id { get; set; }
        public string tenant_key { get; set; }
        public ZenbeRiaEdition mbc_edition { get; set; }
        /// <summary>
        /// An unset value reads as LseBindType.Machine, the zero member.
        /// </summary>
        public LseBindType bind_type { get; set; }
        public string machine_id { get; set; }
        public string machine_name { get; set; }

        public string user_id { get; set; }
        public byte[] lse_body { get; set; }
        public DateTime bind_time { get; set; }
        public string remark { get; set; }
    }
}
