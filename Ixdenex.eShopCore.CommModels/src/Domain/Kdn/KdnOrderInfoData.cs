/*
 * Newtonsoft.Json models for Kdn order data. Each property has a JsonProperty attribute that maps
 * its PascalCase name to a camelCase JSON key, so renaming a C# property leaves the wire format
 * unchanged but editing a PropertyName does not. KdnOrderInfoData holds order codes, status,
 * weight, distance, fees, courier, location, event times, goods, photos and return details.
 * KdnOrderinfoGoodsItem is one goods line with a name and a quantity.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Ixdenex.eShopCore.CommModels.Domain.Kdn
{
    public class KdnOrderInfoData
    {
        [JsonProperty(PropertyName = "kdnOrderCode")]
        public string KdnOrderCode { get; set; }
        [JsonProperty(PropertyName = "orderCode")]
        public string OrderCode { get; set; }
        [JsonProperty(PropertyName = "extOrderCode")]
        public string ExtOrderCode { get; set; }
        [JsonProperty(PropertyName = "intraCode")]
        public string IntraCode { get; set; }
        [JsonProperty(PropertyName = "intraName")]
        public string IntraName { get; set; }
        [JsonProperty(PropertyName = "channelOrderCode")]
        public string ChannelOrderCode { get; set; }
        /// <summary>
        /// Non-nullable, so a missing orderStatus key deserializes to 0 and cannot be told apart
        /// from an explicit 0.
        /// </summary>
        [JsonProperty(PropertyName = "orderStatus")]
        public int OrderStatus { get; set; }
        /// <summary>
        /// Weight, distance and fee fields are double?, so they stay null when the key is absent or
        /// JSON null.
        /// </summary>
        [JsonProperty(PropertyName = "totalWeight")]
        public double? TotalWeight { get; set; }
        [JsonProperty(PropertyName = "totalDistance")]
        public double? TotalDistance { get; set; }
        [JsonProperty(PropertyName = "totalAmount")]
        public double? TotalAmount { get; set; }
        [JsonProperty(PropertyName = "actualTotalFee")]
        public double? ActualTotalFee { get; set; }
        [JsonProperty(PropertyName = "normalFee")]
        public double? NormalFee { get; set; }
        [JsonProperty(PropertyName = "startAmount")]
        public double? StartAmount { get; set; }
        [JsonProperty(PropertyName = "punishAmount")]
        public double? PunishAmount { get; set; }
        [JsonProperty(PropertyName = "courierId")]
        public string CourierId { get; set; }
        [JsonProperty(PropertyName = "courierName")]
        public string CourierName { get; set; }
        [JsonProperty(PropertyName = "courierMobile")]
        public string CourierMobile { get; set; }
        /// <summary>
        /// Coordinates are kept as text, unlike the numeric fee fields, and must be parsed before
        /// any numeric use.
        /// </summary>
        [JsonProperty(PropertyName = "longitude")]
        public string Longitude { get; set; }
        [JsonProperty(PropertyName = "latitude")]
        public string Latitude { get; set; }
        [JsonProperty(PropertyName = "uploadTime")]
        public string UploadTime { get; set; }
        [JsonProperty(PropertyName = "lbsType")]
        public int? LbsType { get; set; }
        [JsonProperty(PropertyName = "failCode")]
        public string FailCode { get; set; }
        [JsonProperty(PropertyName = "failReason")]
        public string FailReason { get; set; }
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }
        [JsonProperty(PropertyName = "cancelType")]
        public string CancelType { get; set; }
        [JsonProperty(PropertyName = "cancelCode")]
        public string CancelCode { get; set; }
        [JsonProperty(PropertyName = "cancelReason")]
        public string CancelReason { get; set; }
        /// <summary>
        /// Every event time is a string with no DateTime parsing here, so its format is whatever
        /// the JSON supplies.
        /// </summary>
        [JsonProperty(PropertyName = "createTime")]
        public string CreateTime { get; set; }
        [JsonProperty(PropertyName = "acceptTime")]
        public string AcceptTime { get; set; }
        [JsonProperty(PropertyName = "takeTime")]
        public string TakeTime { get; set; }
        [JsonProperty(PropertyName = "deliveryTime")]
        public string DeliveryTime { get; set; }
        [JsonProperty(PropertyName = "signTime")]
        public string SignTime { get; set; }
        [JsonProperty(PropertyName = "arriveTime")]
        public string ArriveTime { get; set; }
        [JsonProperty(PropertyName = "cancelTime")]
        public string CancelTime { get; set; }
        [JsonProperty(PropertyName = "goodsType")]
        public string GoodsType { get; set; }
        [JsonProperty(PropertyName = "goodsTypeName")]
        public string GoodsTypeName { get; set; }
        /// <summary>
        /// Stored separately from GoodsList, and nothing in this class keeps the two counts
        /// consistent.
        /// </summary>
        [JsonProperty(PropertyName = "goodsNum")]
        public int GoodsNum { get; set; }
        [JsonProperty(PropertyName = "goodsList")]
        public List<KdnOrderinfoGoodsItem> GoodsList { get; set; }
        /// <summary>
        /// Photo lists are null rather than empty when their keys are missing.
        /// </summary>
        [JsonProperty(PropertyName = "pickupPhotos")]
        public List<string> PickupPhotos { get; set; }
        [JsonProperty(PropertyName = "completePhotos")]
        public List<string> CompletePhotos { get; set; }
        /// <summary>
        /// Return fields are nullable, so an order without return data leaves them null.
        /// </summary>
        [JsonProperty(PropertyName = "returnStatus")]
        public int? ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "returnTime")]
        public string ReturnTime { get; set; }
        [JsonProperty(PropertyName = "returnFee")]
        public double? ReturnFee { get; set; }
        [JsonProperty(PropertyName = "returnImages")]
        public List<string> ReturnImages { get; set; }
    }

    /// <summary>
    /// Quantity is non-nullable, so a missing quantity key reads as 0.
    /// </summary>
    public class KdnOrderinfoGoodsItem
    {
        [JsonProperty(PropertyName = "goodsName")]
        public string GoodsName { get; set; }
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }
    }
}
