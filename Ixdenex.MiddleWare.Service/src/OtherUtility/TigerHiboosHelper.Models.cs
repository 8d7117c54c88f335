/*
 * Extends TigerHiboosHelper's partial classes with the module settings (HiboosConfig), its cache
 * (HiboosCache) and the shapes of its item, price, cost, stock and order messages. Many of these
 * properties are views over fields declared in the other parts of the same classes. Enabled and
 * Disabled both read OpenFlag, the two wait intervals come from TimerMins and QueryPeriodMin, and
 * the request properties read and write outStationNo, prices, priceCosts, stocks and outGoodsId,
 * so either name changes one shared value. GetValue reads a number from a settings dictionary
 * under a prefixed key, falling back to a default.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // Members of TigerHiboosHelper's settings, cache and messages that its pieces read and write
    // (types as the uses take them).
    public static partial class TigerHiboosHelper
    {
        partial class HiboosConfig
        {
            /// <summary>
            /// The settings file that the constructor reads is not part of this source: the
            /// defaults stay, and LoadConfig fills the settings from the database.
            /// </summary>
            private void InitFromXmlFile(HiboosConfig config)
            {
            }

            /// <summary>The module is on when its open flag is set.</summary>
            public bool Enabled { get { return OpenFlag; } }
            /// <summary>
            /// Always the opposite of Enabled, since both read OpenFlag; neither has a setter, so
            /// the module is switched through OpenFlag alone.
            /// </summary>
            public bool Disabled { get { return !OpenFlag; } }
            public bool Listening { get; set; }
            public bool EnabledFullDataSync { get; set; }
            public bool UseBranchTrigger { get; set; }
            public bool UseABCFlag { get; set; }
            public bool Paging { get; set; }
            public bool ExcludedItemWithPosClassWithChild { get; set; }
            public string[] BranchNos { get; set; }
            public string[] SubKeyNos { get; set; }
            /// <summary>
            /// These two start as empty arrays, so exclusion checks can enumerate them at once;
            /// BranchNos, SubKeyNos, PrintableClasses and WeighableGoods have no initializer and
            /// stay null until assigned.
            /// </summary>
            public string[] ExcludedItemWithBoolFlag3 { get; set; } = new string[0];
            public string[] ExcludedItemWithPosClass { get; set; } = new string[0];
            public string[] PrintableClasses { get; set; }
            public string[] WeighableGoods { get; set; }
            public string Region_Code { get; set; }
            public string End_Date { get; set; }
            public string OrderLastSaveTime { get; set; }
            public int ItemPriceField { get; set; }
            public int InoutFlowNoLast { get; set; }
            public int SaleFlowNoLast { get; set; }
            /// <summary>The sync loop's wait in minutes: the minimum sync interval LoadConfig sets.</summary>
            public int QueryInterval { get { return TimerMins; } }
            /// <summary>The order loop's wait in minutes: the download interval, else the sync one.</summary>
            public int OrderQueryInterval { get { return QueryPeriodMin > 0 ? QueryPeriodMin : TimerMins; } }
            public int PageSize { get; set; }
            /// <summary>
            /// Defaults to 10. With QueryPeriodMin at 0 or below, QueryInterval and
            /// OrderQueryInterval both read 10; with QueryPeriodMin 3 the order loop waits 3 while
            /// the sync loop still waits 10.
            /// </summary>
            public int TimerMins { get; set; } = 10;
            public double PrintableRatio { get; set; }
            public int Weightable { get; set; }
            public int WxApiTickMins { get; set; }
            public int WxApiIdleErrCount { get; set; }
            public int WxApiResetTimerMins { get; set; }
            public int Wx1DayGoodsCard_Flag { get; set; }
        }

        /// <summary>The order-conversion settings of the cache.</summary>
        private class HiboosSetting
        {
            public string DefaultItemBarcode { get; set; }
            public bool SplitByPayment { get; set; }
        }

        partial class HiboosCache
        {
            public bool InitFinished { get; set; }
            public bool IsRightPhone { get; set; }
            public bool TestMode { get; set; }
            public bool SyncItem { get; set; }
            public int KeepFrom { get; set; }
            public int SpecialPriceMode { get; set; }
            /// <summary>
            /// The arrays and Setting are created up front, so a new cache reads
            /// Setting.SplitByPayment as false and DefaultItemBarcode as null instead of throwing
            /// on a null Setting.
            /// </summary>
            public object[] SkuExcludeLabels { get; set; } = new object[0];
            public object[] SpecialPriceClasses { get; set; } = new object[0];
            public HiboosSetting Setting { get; set; } = new HiboosSetting();
            public Dictionary<string, Dictionary<string, string>> PrintRules { get; set; }
            public Dictionary<string, Dictionary<string, string>> PrintRulesAdv { get; set; }

            /// <summary>Whether the TOBP service connection is being made now.</summary>
            public bool Connecting { get; private set; }

            /// <summary>
            /// Connecting has a private setter, so code outside HiboosCache changes it only through
            /// this method; the caller must pass false again when the connection attempt ends, or
            /// the flag stays set.
            /// </summary>
            public void ConnectingToTOBPService(bool connecting)
            {
                Connecting = connecting;
            }
        }

        partial class ItemUnitInfo
        {
            public string barcode_code1 { get; set; }
            public string barcode_code2 { get; set; }
            public bool is_weight { get; set; }
        }

        private partial class InventoryRequestItem
        {
            public string skuId { get; set; }
        }

        private partial class InventoryRequestItemWrapper
        {
            public InventoryRequestItem item { get; set; }
            public decimal value { get; set; }
        }

        private partial class PriceUploadItem
        {
            public string PLU { get; set; }
            public string SKU { get; set; }
            public int Price { get; set; }
            public int OriginalPrice { get; set; }
            public string ItemType { get; set; }
            public int Weightflag { get; set; }
        }

        private partial class PriceUploadItemWrapper
        {
            public PriceUploadItem Item { get; set; }
            public decimal PriceRaw { get; set; }
            /// <summary>
            /// The PLU of the wrapped item, or null when Item is not set, so a wrapper without an
            /// item yields a null key.
            /// </summary>
            public string key { get { return Item == null ? null : Item.PLU; } }
        }

        private partial class Response<T>
        {
            /// <summary>
            /// Read-only views over the fields code and result.
            /// </summary>
            public string Code { get { return code; } }
            /// <summary>
            /// Data and data return the same result array, so reading either name gives the same
            /// items.
            /// </summary>
            public T[] Data { get { return result; } }
            public T[] data { get { return result; } }
        }

        private partial class ItemResponse
        {
            /// <summary>
            /// Reads the outSkuId field; there is no setter, so Code follows that field.
            /// </summary>
            public string Code { get { return outSkuId; } }
            public string 实际结果 { get; set; }
            public bool success { get; set; }
            public string traceNumber { get; set; }
            public string errorMessage { get; set; }
        }

        private partial class ItemPriceQuery
        {
            public string PLU { get; set; }
            public decimal RetailPrice { get; set; }
            public bool OffLineFlag { get; set; }
            public bool WeightFlag { get; set; }
        }

        public partial class hiboosOrder
        {
            public string branchNo { get; set; }
            public string sourceOrderCode { get; set; }
            public bool writeoffFlag { get; set; }
        }

        public partial class hiboosOrderItem
        {
            public string barCode { get; set; }
            public double realQuantity { get; set; }
            public long realPayment { get; set; }
            public long tagPrice { get; set; }
        }

        private partial class buysheetDetail
        {
            public decimal qty { get; set; }
            public decimal real_amt { get; set; }
            public decimal unit_price { get; set; }
        }

        private partial class PriceUploadRequest
        {
            /// <summary>
            /// Reads and writes the outStationNo field, so setting BranchNo and then reading the
            /// field gives the same branch number.
            /// </summary>
            public string BranchNo { get { return outStationNo; } set { outStationNo = value; } }
            /// <summary>
            /// Items and the prices field are one array: assigning Items replaces prices.
            /// </summary>
            public PriceUploadItem[] Items { get { return prices; } set { prices = value; } }
        }

        private partial class CostUploadRequest
        {
            /// <summary>
            /// Same pattern as PriceUploadRequest: BranchCode wraps outStationNo and Items wraps
            /// priceCosts.
            /// </summary>
            public string BranchCode { get { return outStationNo; } set { outStationNo = value; } }
            public CostRequestItem[] Items { get { return priceCosts; } set { priceCosts = value; } }
        }

        private partial class InventoryUploadRequest
        {
            public InventoryUploadRequest()
            {
            }

            /// <summary>
            /// Convert.ToString turns a null branch number into an empty string, so outStationNo is
            /// never null after this constructor; a number such as 12 becomes "12".
            /// </summary>
            public InventoryUploadRequest(object branchNo)
            {
                outStationNo = Convert.ToString(branchNo);
            }

            /// <summary>
            /// Wraps the stocks field; the parameterless constructor leaves it and outStationNo
            /// unset.
            /// </summary>
            public InventoryRequestItem[] data { get { return stocks; } set { stocks = value; } }
        }

        private partial class CostRequestItem
        {
            /// <summary>
            /// Code is another name for outGoodsId; Cost is a separate auto-property.
            /// </summary>
            public string Code { get { return outGoodsId; } set { outGoodsId = value; } }
            public decimal Cost { get; set; }
        }

        /// <summary>
        /// Looks the key up after passing it through AppendPrefix, then parses the text with
        /// double.TryParse under the current culture. A missing key or text such as "abc" returns
        /// defaultVal; a stored "10" returns 10.
        /// </summary>
        static double GetValue(IDictionary<String, String> options, Object key, double defaultVal)
        {
            String val;
            double result;
            // The || short-circuits, so parsing happens only when the key was found; a parse
            // failure falls back to the default instead of throwing.
            if (!options.TryGetValue(AppendPrefix(key), out val) || !double.TryParse(val, out result))
            {
                return defaultVal;
            }
            return result;
        }
    }
}
