/*
 * Holds the private request shapes that TigerHiboosHelper builds for item, price, cost and
 * inventory uploads, plus a unit-info flag view and a stock sync position. The types carry no
 * logic beyond two string-to-bool flags. The price, cost and inventory requests each pair one
 * outStationNo with an array of per-goods entries, so a single request covers many goods for one
 * station.
 */
using System.Security.Cryptography;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using ICSharpCode.SharpZipLib.Zip;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static partial class TigerHiboosHelper
    {
        #region request models
        private class ItemUploadRequest
        {
            public string goodsId { get; set; }

            public string outSkuId { get; set; }

            public string skuName { get; set; }

            public string skuImg { get; set; }

            public string unit { get; set; }

            public string skuType { get; set; }

            /// <summary>
            /// Nullable, so an unset weight stays null rather than becoming zero; with default
            /// Newtonsoft.Json settings a null is still written out as a null field.
            /// </summary>
            public long? weight { get; set; }

            public string upc { get; set; }

            public string venderCategoryCodeLevel3 { get; set; }

            public string venderCategoryNameLevel3 { get; set; }

            public string brandName { get; set; }

            public int? productRatio { get; set; }

            public string spec { get; set; }

            public int? storeWay { get; set; }

            public int? commodityType { get; set; }

            public int? serialNumFlag { get; set; }

            public string supplierId { get; set; }
            public string supplierName { get; set; }

            public string productDesc { get; set; }
        }

        private partial class ItemUnitInfo
        {
            /// <summary>
            /// True only on an exact match with that literal; null, empty or any other spelling,
            /// including extra spaces, yields false.
            /// </summary>
            public bool BindFlag { get { return bind_flag == "是"; } }

            /// <summary>
            /// Follows the same exact-literal rule as BindFlag, applied to weight_flag.
            /// </summary>
            public bool WeightFlag { get { return weight_flag == "是"; } }

            public string weight_flag { get; set; }
        }

        private partial class PriceUploadRequest
        {
            public string outStationNo { get; set; }

            public PriceUploadItem[] prices { get; set; }
        }

        private partial class CostUploadRequest
        {
            public string outStationNo { get; set; }

            public CostRequestItem[] priceCosts { get; set; }
        }

        private partial class InventoryUploadRequest
        {
            public string outStationNo { get; set; }

            public InventoryRequestItem[] stocks { get; set; }
        }

        private partial class CostRequestItem
        {
            public string outGoodsId { get; set; }

            /// <summary>
            /// Costs are held as strings, so this type imposes no numeric format, rounding or range
            /// on them.
            /// </summary>
            public string priceCost { get; set; }

            public string realTimePriceCost { get; set; }
        }

        private partial class InventoryRequestItem
        {
            private string bes;
            private int bet;

            public string outGoodsId { get; set; }

            public string outSkuId { get; set; }

            /// <summary>
            /// Plain int with no checks in this type, so zero or negative quantities are accepted
            /// as given.
            /// </summary>
            public int qty { get; set; }
        }

        /// <summary>
        /// Value type: a default StockSyncPoint has both flow numbers at zero, and assigning it to
        /// another variable copies it rather than sharing it.
        /// </summary>
        private struct StockSyncPoint
        {
            public int InoutflowNo { get; set; }

            public int SaleflowNo { get; set; }
        }
        #endregion
    }
}
