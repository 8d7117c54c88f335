namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class TaPickMaster
    {
        public string sheet_no { get; set; }

        public string voucher_no { get; set; }

        public string branch_no_list { get; set; }

        public string branch_name_list { get; set; }

        public TaPickItem[] items { get; set; }
    }
}
