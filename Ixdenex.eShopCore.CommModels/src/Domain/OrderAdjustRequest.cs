/*
 * Carries an order together with the list of order detail lines to adjust it with.
 */
using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 订单调整
    /// </summary>
    public class OrderAdjustRequest
    {
        public Order order { get; set; }

        public List<OrderDetail> orderAdjustItems { get; set; }
    }
}
