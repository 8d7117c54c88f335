namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class WhInOutDetail
    {
        public string sheet_no { get; set; }

        public decimal sub_amt { get; set; }

        public string car_weight { get; set; }

        public string gross_weight { get; set; }

        public string total_weight { get; set; }

        public string remark3 { get; set; }
    }
}
