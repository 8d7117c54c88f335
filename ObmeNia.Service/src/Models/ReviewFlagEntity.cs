namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class ReviewFlagEntity
    {
        public string audit_flag { get; set; }

        public string edit_flag { get; set; }

        public string print_flag { get; set; }

        public string review_flag { get; set; }

        public string statu_flag { get; set; }

        public string the_audit_flag { get; set; }
    }
}
