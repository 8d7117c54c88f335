/*
 * Holds one sheet's header with its detail lines; every header value is a string except the
 * enum-typed sheet_type.
 */
namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class SheetInfo
    {
        /// <summary>
        /// Stays null until it is assigned; nothing here creates an empty array.
        /// </summary>
        public SheetDetail[] Details { get; set; }

        public string approve_flag { get; set; }

        public string branch_no { get; set; }

        public string cust_no { get; set; }

        public string d_branch_no { get; set; }

        public string oper_date { get; set; }

        public string oper_id { get; set; }

        public string remark { get; set; }

        public string sale_man { get; set; }

        public string sheet_no { get; set; }

        /// <summary>
        /// An unset SheetType holds its zero value, PO, so a missing type reads as a PO sheet.
        /// </summary>
        public SheetType sheet_type { get; set; }

        public string sup_no { get; set; }

        public string supcust_no { get; set; }

        public string terminal { get; set; }

        public string valid_date { get; set; }

        public string voucher_no { get; set; }

        public string work_date { get; set; }
    }
}
