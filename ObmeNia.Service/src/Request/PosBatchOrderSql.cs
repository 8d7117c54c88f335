/*
 * Exposes named pieces of SQL text for the batch-sale order query, grouped into three static
 * classes. Each property looks up its text through Utility.SqlTexts.Get with a key of the form
 * Class.Property. The lookup runs again on every read, and callers put the pieces together.
 */
namespace ObmeNia.Service.Request
{
    /// <summary>Parts of the batch-sale order query (pos_batch_order_query_request).</summary>
    public static class Name
    {
        public static string PosBatchSale => Utility.SqlTexts.Get("Name.PosBatchSale");
        public static string PosBatchSaleJoin => Utility.SqlTexts.Get("Name.PosBatchSaleJoin");
        public static string PosBatchSaleSufWhere => Utility.SqlTexts.Get("Name.PosBatchSaleSufWhere");
        public static string PosBatchSaleDetail => Utility.SqlTexts.Get("Name.PosBatchSaleDetail");
    }

    /// <summary>Filter parts of the batch-sale order query ({0} is the value).</summary>
    public static class FuzzyKeyword
    {
        public static string PosBatchBranch => Utility.SqlTexts.Get("FuzzyKeyword.PosBatchBranch");
        public static string Approve => Utility.SqlTexts.Get("FuzzyKeyword.Approve");
        public static string PosBatchSheet => Utility.SqlTexts.Get("FuzzyKeyword.PosBatchSheet");
        public static string CmKeyword => Utility.SqlTexts.Get("FuzzyKeyword.CmKeyword");
        public static string CmKeyword2 => Utility.SqlTexts.Get("FuzzyKeyword.CmKeyword2");
    }

    /// <summary>Temporary-table parts of the batch-sale order query.</summary>
    public static class Version
    {
        /// <summary>
        /// Each key is the class name followed by the property name, so renaming a property here
        /// means renaming the matching SqlTexts key too.
        /// </summary>
        public static string Three => Utility.SqlTexts.Get("Version.Three");
        public static string Four => Utility.SqlTexts.Get("Version.Four");
        public static string Five => Utility.SqlTexts.Get("Version.Five");
        public static string Six => Utility.SqlTexts.Get("Version.Six");
    }
}
