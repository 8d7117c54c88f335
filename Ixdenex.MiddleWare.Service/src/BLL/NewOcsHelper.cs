/*
 * Asks a remote endpoint for the registers of a serial number and turns the reply into a map from
 * SelfPosType to Points. GetNewOcsRegister builds the query from the requested product types and
 * fetches JSON through HttpHelper. It deserialises the reply into NewOcsResult wrapping a list of
 * NewOcsRegister, and maps each register's ProductNo through ProductType. Failures are logged and
 * never thrown to the caller, who gets whatever the map held at that point.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;



namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 新奥斯集成
    /// </summary>
    internal class NewOcsHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<SelfPosType, int> GetNewOcsRegister(object serialNo, params NewOcsProductType[] productTypes)
        {
            var result = new Dictionary<SelfPosType, int>();
            // An empty type list returns an empty map without any HTTP call.
            if (productTypes.Length == 0) return result;

            // Each enum is sent as its integer value, so OperationalMonitor and InStoreAdvertising
            // give the query "9931,9933".
            var types = Array.ConvertAll(productTypes, p => ((int)p).ToString());
            var str = string.Join(",", types).TrimEnd(',');

            var host = "ppstore.vendor-cloud.example";
            // The flag picks the host name and is also passed to GetHttp, while the URL scheme
            // stays "http" either way.
            if (GlobalHelper._Global._MiddleWareArgs.HttpsTls == true)
                host = "ppstore.vendor-data.example";
            
            var url = $"http://{host}/v1/open/telrovo/get_registers/{serialNo}?types={str}";
            try
            {
                //调接口
                var jsonStr = HttpHelper.GetHttp(url,
                    GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000);
                // A null or empty body is treated as no registers and gives an empty map.
                if (string.IsNullOrEmpty(jsonStr))
                {
                    return result;
                }

                var responseRes = JsonTools.JavaJsonToObject<NewOcsResult<List<NewOcsRegister>>>(jsonStr);
                // A non-success Result is only logged; any Value that came with it is still read
                // below.
                if (responseRes.Result != 0)
                {
                    LogService.Logger.WriteErrorLog("GetNewOcsRegister错误", responseRes.Message);
                }

                if(responseRes.Value != null && responseRes.Value.Count > 0)
                {
                    // Only the first register for each SelfPosType is kept; later duplicates are
                    // ignored.
                    foreach (var item in responseRes.Value)
                    {
                        // ProductType throws for an unknown ProductNo, which jumps to the catch
                        // and ends the loop, so entries added before it are still returned.
                        switch (item.ProductType)
                        {
                            case NewOcsProductType.OperationalMonitor:
                                if (!result.ContainsKey(SelfPosType.Monitor))
                                {
                                    result.Add(SelfPosType.Monitor, item.Points);
                                }
                                break;
                            case NewOcsProductType.AgriculturalMarke:
                                if (!result.ContainsKey(SelfPosType.CyberMarket))
                                {
                                    result.Add(SelfPosType.CyberMarket, item.Points);
                                }
                                break;
                            case NewOcsProductType.InStoreAdvertising:
                                if (!result.ContainsKey(SelfPosType.StoreTv))
                                {
                                    result.Add(SelfPosType.StoreTv, item.Points);
                                }
                                break;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Deserialisation errors and unmapped product numbers both end here, and the
                // partly filled map is returned instead of rethrowing.
                LogService.Logger.WriteErrorLog("GetNewOcsRegister错误", $"{ex}");
                return result;
            }

        }

        /// <summary>
        /// Response envelope; the new() constraint on T lets the deserialiser create Value.
        /// </summary>
        internal class NewOcsResult<T> where T : new()
        {
            /// <summary>
            /// 返回结果
            /// </summary>
            public BusinessResult Result { get; set; }

            /// <summary>
            /// 返回信息
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            /// 返回结果
            /// </summary>
            public T Value { get; set; }
        }

        internal class NewOcsRegister
        {
            public string TenantId { get; set; }
            public string ProductNo { get; set; }
            public string MainTenantId { get; set; }
            public int StoreQty { get; set; }
            public int Points { get; set; }
            public DateTime BeginTime { get; set; }
            public DateTime EndTime { get; set; }

            /// <summary>
            /// Maps the three exact ProductNo strings to product types; any other string, including
            /// null, throws NotSupportedException.
            /// </summary>
            public NewOcsProductType ProductType
            {
                get
                {
                    if (ProductNo == "CYBERMARKET_MONTH")
                        return NewOcsProductType.AgriculturalMarke;
                    if (ProductNo == "MONITOR_MONTH")
                        return NewOcsProductType.OperationalMonitor;
                    if (ProductNo == "STOREBROADCASTER_MONTH")
                        return NewOcsProductType.InStoreAdvertising;
                    throw new NotSupportedException();
                }
            }

        }

        /// <summary>
        /// Stored as a byte, so success is 0 and the Result != 0 check treats warning, fail and
        /// error alike.
        /// </summary>
        public enum BusinessResult : byte
        {
            success,
            warning,
            fail,
            error
        }
        /// <summary>
        /// The integer values are what the request sends in its types parameter.
        /// </summary>
        internal enum NewOcsProductType : int
        {
            /// <summary>
            /// 运营监控
            /// </summary>
            OperationalMonitor = 9931,
            /// <summary>
            /// 农业市场
            /// </summary>
            AgriculturalMarke = 9932,
            /// <summary>
            /// 门店广告
            /// </summary>
            InStoreAdvertising = 9933
        }

    }
}
