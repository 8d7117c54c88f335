/*
 * Row describing one tenant: its key, customer number, name, main product type and SaaS server
 * assignment.
 */
namespace Ixdenex.ZenbeRia.DbModels
{
    public class mbc_tenant
    {
        public string tenant_key { get; set; }
        public int ocs_cusno { get; set; }
        public string tenant_name { get; set; }

        public DomainModels.MainSystemType main_prodtype { get; set; }
        public bool saas_flag { get; set; }
        public string saas_server_id { get; set; }
    }
}
