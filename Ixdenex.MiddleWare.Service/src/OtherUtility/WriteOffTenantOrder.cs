/*
 * Carries a tenant id and order number as a plain settable data object.
 */
namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class WriteOffTenantOrder
    {
        /// <summary>
        /// 租户id
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// Sets nothing, so both strings start null.
        /// </summary>
        public WriteOffTenantOrder()
        {
        }
    }
}
