/*
 * Shapes for pickup-code order verification. VerificationOrderRequest names the shop and pickup
 * code. VerificationGetOrderRequest asks for one order by number and shop. The answer comes back
 * as VerificationGetOrderResponse, with one head and an array of detail lines.
 * VerificationOrderResult groups a domain Order with its offline detail and payment-record lists.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class VerificationOrderRequest
    {
        public string ShopNo { get; set; }
        /// <summary>
        /// 提货码
        /// </summary>
        public string PickCode { get; set; } = string.Empty;
    }

    public class VerificationGetOrderRequest
    {
        /// <summary>
        /// Sent together with OrderNo and ShopNo to identify which tenant's order to fetch.
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        public string OrderNo { get; set; } = string.Empty;
        public string ShopNo { get; set; } = string.Empty;
    }

    public class VerificationGetOrderResponse
    {
        public VerificationGetOrderHead Order { get; set; }
        /// <summary>
        /// OrderDet is an array and is null unless it is assigned.
        /// </summary>
        public VerificationGetOrderDet[] OrderDet { get; set; }
    }

    /// <summary>
    /// Property names are lowercase snake_case. A serializer that keeps member names unchanged
    /// therefore reads and writes keys in exactly that form. Renaming a property changes the key.
    /// </summary>
    public class VerificationGetOrderHead
    {
        public string order_no { get; set; } = string.Empty;
        public string branch_no { get; set; } = string.Empty;
        public string branch_name { get; set; } = string.Empty;
        public string branch_tel { get; set; } = string.Empty;
        public string vip_name { get; set; } = string.Empty;
        public string mobile_no { get; set; } = string.Empty;
        /// <summary>
        /// The money fields are decimal, so amounts such as 12.50 keep exact cents.
        /// </summary>
        public decimal shipping_charge { get; set; }
        public decimal paid_amount { get; set; }
        public string cus_note { get; set; } = string.Empty;
        public string payment_type { get; set; } = string.Empty;
        public string manage_by_branch { get; set; } = string.Empty;
    }

    /// <summary>
    /// Each line is tied to its head through order_no. amt sits beside price and finished_qty.
    /// </summary>
    public class VerificationGetOrderDet
    {
        public string order_no { get; set; } = string.Empty;
        public string item_no { get; set; } = string.Empty;
        public string name { get; set; } = string.Empty;
        public string item_subno { get; set; } = string.Empty;
        public decimal price { get; set; }
        public decimal finished_qty { get; set; }
        public decimal amt { get; set; }
        /// <summary>
        /// paid_flag is a string, not a bool.
        /// </summary>
        public string paid_flag { get; set; } = string.Empty;
    }

    /// <summary>
    /// The two lists are not initialized and stay null until they are set.
    /// </summary>
    public class VerificationOrderResult
    {
        public Order Order { get; set; }
        public List<OrderOfflineDetail> OrderOfflineDetail { get; set; }
        public List<OrderPaymentRecord> OrderPaymentRecord { get; set; }
    }
}
