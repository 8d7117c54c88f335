/*
 * Names the tables and columns of the item selection. GlobalValue reads three table names from
 * appSettings through SqlTexts.Get under keys "GlobalValue.<member>", and each reads as empty when
 * unset. The other classes are constants whose values equal their names and are compiled into
 * their callers.
 */
namespace ObmeNia.Service.Tool
{
    /// <summary>Tables of the item selection (select_item_request).</summary>
    public static class GlobalValue
    {
        /// <summary>
        /// Each read looks the setting up again; an unset key gives an empty table name, not an
        /// exception.
        /// </summary>
        public static string SAC_TABLE_1 => Utility.SqlTexts.Get("GlobalValue.SAC_TABLE_1");
        public static string TEMP_TABLE_1 => Utility.SqlTexts.Get("GlobalValue.TEMP_TABLE_1");
        public static string TEMP_TABLE_2 => Utility.SqlTexts.Get("GlobalValue.TEMP_TABLE_2");
    }

    // Table and column names of the item selection (select_item_request), each as the store
    // database names it.

    public static class table
    {
        public const string sac_sys_posplu = "sac_sys_posplu";
        public const string tAIEItem = "tAIEItem";
        public const string tBaGrpDtl = "tBaGrpDtl";
    }

    public static class d_p_a_dt
    {
        public const string item_no = "item_no";
        public const string item_plu = "item_plu";
        public const string item_full_name = "item_full_name";
        public const string item_spec = "item_spec";
        public const string buy_barcode = "buy_barcode";
        public const string sup_no = "sup_no";
        public const string status = "status";
    }

    public static class sac_sys_posplu
    {
        public const string item_plu = "item_plu";
        public const string branch_no = "branch_no";
    }

    public static class tAIEITEM
    {
        /// <summary>
        /// Casing differs from d_p_a_dt.item_no and table.tAIEItem, so these strings are not
        /// interchangeable in case-sensitive comparisons.
        /// </summary>
        public const string Item_no = "Item_no";
    }

    public static class tBaGrpDtl
    {
        public const string item_Code = "item_Code";
        public const string grp_id = "grp_id";
        public const string status = "status";
    }
}
