namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 供应链管理系统 settings, read and saved by SupplierQueryHelper.
    /// </summary>
    public class TigerSupplierQueryInfo
    {
        public string SupplierQueryUrl { get; set; }
        public bool webservice { get; set; }
    }
}
