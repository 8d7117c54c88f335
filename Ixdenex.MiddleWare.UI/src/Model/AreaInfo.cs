namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// A province/city/district of the Alipay shop form (AlipayHelper.GetAreas).
    /// </summary>
    public class AreaInfo
    {
        public string AreaID { get; set; }
        public string AreaName { get; set; }
        public string FAreaID { get; set; }
        public string AraeCode { get; set; }
    }
}
