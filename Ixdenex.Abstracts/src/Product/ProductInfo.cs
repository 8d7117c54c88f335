namespace Ixdenex.Abstracts.Product
{
    /// <summary>
    /// Plain description of one product. No values are checked or defaulted.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// 产品编码
        /// </summary>
        public string ProductCode { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 数据库名称
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// 产品类型
        /// </summary>
        public SystemType ProductType { get; set; }
        public string RegistryAppName { get; set; }
    }
}
