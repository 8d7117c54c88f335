namespace Tiger.Utility.DBUpdate
{
    /// <summary>
    /// A SQL function that ProductUtility.ExecuteDBUpdate drops (when it exists) and creates
    /// again from CreateSQL on the systems it lists.
    /// </summary>
    public class FunctionInfo
    {
        public int ExecuteIndex { get; set; }
        public int Version { get; set; }
        public string FuncName { get; set; }
        public Tiger.Utility.Product.ProductType[] SupportSystems { get; set; }
        public string CreateSQL { get; set; }
    }
}
