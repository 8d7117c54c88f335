/*
 * Delivery callback data: order id, logistics status, courier contact details and coordinates.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.YunLaba
{
    public class YunLabaOrderCallBackInfo
    {
        public string OrderId { get; set; }

        public LogisticsStatus LogisticsStatus { get; set; }

        public string CourierName { get; set; }

        public string CourierPhone { get; set; }

        /// <summary>
        /// Latitude and Longitude are doubles, so 0 is the value when no position is supplied.
        /// </summary>
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
