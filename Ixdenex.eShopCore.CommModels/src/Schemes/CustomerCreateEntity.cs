/*
 * Carries one customer application to be created. Every field is a string with no initializer, so
 * a field that is never set is null, not empty.
 */
namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 同步创建的客户（一条客户申请）。
    /// </summary>
    public class CustomerCreateEntity
    {
        public string CustomerApplyId { get; set; }
        public string TenantId { get; set; }
        public string UserId { get; set; }
        public string ShareCustomerCode { get; set; }
        public string CustName { get; set; }
        public string CustAddress { get; set; }
        public string CustLinkman { get; set; }
        public string MobileNo { get; set; }
        public string CustTel { get; set; }
        public string CustEmail { get; set; }
        public string Remark1 { get; set; }
    }
}
