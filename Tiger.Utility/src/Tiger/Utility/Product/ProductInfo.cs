namespace Tiger.Utility.Product
{
    /// <summary>
    /// Description of one store system: its code, name, database and type. Serializable, since
    /// it travels inside the middleware's saved arguments.
    /// </summary>
    [System.Serializable]
    public class ProductInfo
    {
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string DatabaseName { get; set; }
        public ProductType ProductType { get; set; }
        public string RegistryAppName { get; set; }
        /// <summary>System code of a subsystem the middleware serves (e.g. a pay system), or its service name (MwName).</summary>
        public string SysCode { get; set; }
        public string MwName { get; set; }

        public ProductType GetProductType()
        {
            return ProductType;
        }
    }
}
