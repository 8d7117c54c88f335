/*
 * Describes the response shapes for order sync and order verification. Each wrapper pairs a
 * payload with a ShopCoreResponseType code and a message. Each verification entry bundles one
 * Order with its offline details and its payment records.
 */
using System.Collections.Generic;
using Ixdenex.MiddleWare.Models;
using Ixdenex.eShopCore.Abstracts;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{

    public class SyncOrderResponseResult
    {
        /// <summary>
        /// 作废订单集合
        /// </summary>
        public List<VerificationOrderResult> data { get; set; }
        /// <summary>
        /// 请求错误code
        /// </summary>
        public ShopCoreResponseType Code { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string Msg { get; set; }
    }
    /// <summary>
    /// 核销订单详情
    /// </summary>
    public class VerificationOrderResult
    {
        /// <summary>
        /// One order, with its offline detail lines and payment records kept as separate lists
        /// beside it.
        /// </summary>
        public Order Order { get; set; }
        public List<OrderOfflineDetail> OrderOfflineDetail { get; set; }
        public List<OrderPaymentRecord> OrderPaymentRecord { get; set; }
    }
    /// <summary>
    /// state reports the outcome and messsage carries the text that goes with it.
    /// </summary>
    public class NewEshopReturnOrderToPosRes
    {
        public bool state { get; set; }
        public string messsage { get; set; }
    }
    /// <summary>
    /// Unlike SyncOrderResponseResult, data here holds a single VerificationGetOrderResponse rather
    /// than a list.
    /// </summary>
    public class VerificationGetOrderResponseResult
    {
        /// <summary>
        /// 核销订单
        /// </summary>
        public VerificationGetOrderResponse data { get; set; }
        /// <summary>
        /// 请求错误code
        /// </summary>
        public ShopCoreResponseType Code { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string Msg { get; set; }
    }
}
