/*
 * Plain data holder: every member is a string auto-property with no logic or checks, so any field
 * that is not set stays null and no field is derived from another.
 */
namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// An Alipay shop category (AlipayHelper.GetBranchItemType).
    /// </summary>
    public class AlipayBranchItemTypeInfo
    {
        public string category_name { get; set; }
        public string branch_type { get; set; }
        public string category_level { get; set; }
        public string category_id { get; set; }
        public string alias_name { get; set; }
        public string itemTypeID { get; set; }
        public string category1 { get; set; }
        public string category2 { get; set; }
        public string ThirdPartyTypeCode { get; set; }
        public string ThirdPartyTypeName { get; set; }
    }
}
