using System;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// The coupon type's sending values, as the coupon-type batch of the send-coupon queries
    /// selects them (SendShopNo, BeginDate, EndDate, NotifyWay, FlowStartId).
    /// </summary>
    public class CouponTypeSendTemp
    {
        public string SendShopNo { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string NotifyWay { get; set; }
        public int FlowStartId { get; set; }
    }
}
