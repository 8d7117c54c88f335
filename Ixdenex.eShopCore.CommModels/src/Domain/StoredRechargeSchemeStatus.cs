/*
 * Pairs the enabled flag of a scheme with its approval flag.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class StoredRechargeSchemeStatus
    {
        public bool StateFlag { get; set; }
        public bool ApprovalFlag { get; set; }
    }
}
