/*
 * Carries one member type as an Id and name pair, with no behaviour of its own.
 */
namespace Ixdenex.eShopCore.CommModels
{

    public class OfflineVipTypeRequest
    {
        /// <summary>
        /// 会员类型Id
        /// </summary>
        public string VipTypeId { get; set; } = string.Empty;

        /// <summary>
        /// 会员类型
        /// </summary>
        public string VipTypeName { get; set; } = string.Empty;
    }
}
