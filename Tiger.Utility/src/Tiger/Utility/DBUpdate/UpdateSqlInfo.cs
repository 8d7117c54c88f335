namespace Tiger.Utility.DBUpdate
{
    /// <summary>
    /// One database update script, run by ProductUtility.ExecuteDBUpdate on the systems it lists,
    /// in ExecuteIndex order.
    /// </summary>
    public class UpdateSqlInfo
    {
        public int ExecuteIndex { get; set; }
        public int Version { get; set; }
        public Tiger.Utility.Product.ProductType[] SupportSystems { get; set; }
        public string UpdateSQL { get; set; }
    }
}
