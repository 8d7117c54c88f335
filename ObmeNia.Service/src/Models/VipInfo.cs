namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class VipInfo
    {
        public string vip_no { get; set; }

        public string vip_name { get; set; }
    }
}
