namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class TaAllotPlanDetail
    {
        public string item_no { get; set; }

        public string class_no { get; set; }

        public string branch_count { get; set; }

        public string pick_gp { get; set; }

        public string pick_name { get; set; }

        public TaAllotPlanPick[] picks { get; set; }

        public decimal speed_prog { get; set; }
    }
}
