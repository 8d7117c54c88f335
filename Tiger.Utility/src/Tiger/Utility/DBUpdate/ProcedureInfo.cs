namespace Tiger.Utility.DBUpdate
{
    /// <summary>
    /// A stored procedure that ProductUtility.ExecuteDBUpdate drops (when it exists) and creates
    /// again from CreateSQL on the systems it lists.
    /// </summary>
    public class ProcedureInfo
    {
        public int ExecuteIndex { get; set; }
        public int Version { get; set; }
        public string ProcName { get; set; }
        public Tiger.Utility.Product.ProductType[] SupportSystems { get; set; }
        public string CreateSQL { get; set; }
    }
}
