/*
 * Wraps a remote relay's HTTP endpoints for one sales platform: pulling item pages, querying
 * orders, order details and refunds, and pushing stock, prices, sell status and SKU id updates.
 * Every call goes through the injected IHttpImpl, encodes and parses bodies with the injected
 * IJsonSerializer, and logs through the injected logger. Most failures come back as AjaxResult or
 * OrderDetailsDownloadResponse values rather than as exceptions. Item pages arrive as gzip bytes,
 * and the bulk stock and price uploads send gzip-plus-Base64 form fields. Each method has its own
 * retry loop, and DownloadItems pages with a cursor the caller must pass back on the next call.
 */
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Ixdenex.TOBPService.Client
{
    public class JingDongClientAPI
    {
        /// <summary>
        /// Prefix put at the start of several log titles so that entries from this client can be
        /// grouped.
        /// </summary>
        const string API_NAME = "[JingDongAPI]";
        /// <summary>
        /// Base address of the relay controller, used by DownloadItems and UploadStockToJingDong;
        /// the other methods write their full address inline.
        /// </summary>
        const string _ixdenexJingDongApiController = "http://meituan.tobp-relay.example/meituan/api/JingDongV2";

        /// <summary>
        /// The three collaborators are stored exactly as given, with no null check, so a null
        /// argument only fails when a method first uses it.
        /// </summary>
        ITOBPClientLogger logger;
        IJsonSerializer serializer;
        IHttpImpl http;

        /// <summary>
        /// Takes the logger, serializer and HTTP implementation that all of the request methods
        /// share.
        /// </summary>
        public JingDongClientAPI(ITOBPClientLogger log, IJsonSerializer jsonSerializer, IHttpImpl httpCb)
        {
            logger = log;
            serializer = jsonSerializer;
            http = httpCb;
        }

        /// <summary>
        /// Fetches one page of items for a branch and maps each remote SPU to a TOBPTempSpu with
        /// its SKUs. searchAfterSpuId is an in/out cursor: on a parsed reply it is overwritten with
        /// the next cursor, or with "" when the reply has none. On earlier failures it keeps the
        /// caller's value, so a retry by the caller asks for the same page again.
        /// </summary>
        public AjaxResult<List<TOBPTempSpu>> DownloadItems(TOBPBranchInfo branch, int page, ref string searchAfterSpuId)
        {

            string url = string.Format("{0}/SyncItems?page={1}&mch_id={2}&shop_id={3}&searchAfterSpuId={4}", _ixdenexJingDongApiController,
                page, branch.mch_id, branch.shop_id, searchAfterSpuId);

            HttpMultipleResponse resultString;
            // Only thrown exceptions are retried, with no delay. Each failure increments
            // retryCount, and the third failure makes it 3 > 2, so the method makes at most three
            // attempts before it logs and returns a failure.
            var retryCount = 0;
            while (true)
            {
                try
                {
                    resultString = http.HttpGetStringOrStream(url);
                    break;
                }
                catch (Exception ex)
                {
                    retryCount++;
                    if (retryCount > 2)
                    {
                        logger.Error("京东下载商品异常", url + " " + ex.Message);
                        return AjaxResult.CreateFaild<List<TOBPTempSpu>>(ex.Message);
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            // A text reply means the relay reports an error as an AjaxResult, so only its message
            // is passed on. Item data arrives only as a binary body.
            if (!resultString.IsBinaryResponse)
            {
                var result = serializer.DeserializeObject<AjaxResult>(resultString.ResponseText);
                return AjaxResult.CreateFaild<List<TOBPTempSpu>>(result.Message);
            }
            JDBizResponseData<JingDongSpuQueryResponse> spuQueryResult = null;

            // The binary body is gzip data; it is inflated and read as UTF-8 JSON. This step sits
            // outside the try below, so a decompression error is not turned into a failure result
            // here.
            var jsonByZip = Encoding.UTF8.GetString(GZipCompression(resultString.ResponseStream.GetBuffer(), CompressionMode.Decompress));

            try
            {
                // The payload is nested: an outer envelope whose data field is itself a JSON
                // string, which is parsed a second time into the item query result.
                var ret = serializer.DeserializeObject<JDResponseData<string>>(jsonByZip);
                spuQueryResult = serializer.DeserializeObject<JDBizResponseData<JingDongSpuQueryResponse>>(ret.data);
                searchAfterSpuId = spuQueryResult.result?.searchAfterSpuId??"";
            }
            catch (Exception ex)
            {
                logger.Error("京东" + branch.branch_no + "--" + branch.shop_id+"获取商品信息异常", jsonByZip);
                return AjaxResult.CreateFaild<List<TOBPTempSpu>>(ex.Message);
            }

            if (spuQueryResult == null || spuQueryResult.result == null)
            {
                return AjaxResult.CreateFaild<List<TOBPTempSpu>>("没有正确响应");
            }

            var count = spuQueryResult.result.count;
            logger.Info("京东" + branch.branch_no + "--" + branch.shop_id, string.Format("成功获取{0}条SPU信息", count));

            // A reply that parsed but holds zero items or a null list is a success with an empty
            // list, so the caller can tell "no more items" apart from an error.
            if (spuQueryResult.result == null || spuQueryResult.result.count == 0 || spuQueryResult.result.result == null)
            {
                return AjaxResult.CreateSucced<List<TOBPTempSpu>>(new List<TOBPTempSpu>());
            }

            // Every SPU and SKU from this page is stamped with the batch number of the branch's
            // current item sync, which ties them to that sync run.
            var batch_no = branch.GetItemSyncObject(serializer).Current.BatchNo;
            var spus = new List<TOBPTempSpu>();
            foreach (var jdSpu in spuQueryResult.result.result)
            {
                // A null SKU list is replaced with an empty one so that the Skus array below is
                // sized 0 instead of throwing.
                if (jdSpu.skuMainInfo == null)
                {
                    jdSpu.skuMainInfo = new List<JingDongSkuMainNewDTO>();
                }
                var spu = new TOBPTempSpu()
                {
                    batch_no = batch_no,
                    branch_no = branch.branch_no,
                    platform_id = "jingdong",
                    spu_code = jdSpu.spuId.ToString(),
                    cat_code = jdSpu.categoryId.ToString(),
                    cat_name = "",
                    item_name = jdSpu.spuName,
                    Skus = new TOBPTempSku[jdSpu.skuMainInfo.Count]
                };

                // Skus are copied by position. A missing outSkuId becomes "", spec and unit are
                // left blank, and the price is cast to decimal.
                for (var i = 0; i < jdSpu.skuMainInfo.Count; i++)
                {
                    var sku = jdSpu.skuMainInfo[i];
                    spu.Skus[i] = new TOBPTempSku()
                    {
                        spu_com_no = jdSpu.spuId,
                        sku_code = sku.skuId,
                        local_sku_code = sku.outSkuId ?? "",
                        price = (decimal)sku.skuPrice,
                        spec = "",
                        unit = "",
                        upc = sku.upcCode,
                        batch_no = batch_no
                    };
                }

                spus.Add(spu);
            }

            return AjaxResult.CreateSucced<List<TOBPTempSpu>>(spus);
        }


        /// <summary>
        /// 查询订单状态
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public AjaxResult<JdOrderPagedList> QueryOrderStatus(TOBPBranchInfo branch, TOBPOrder order)
        {
            var reqUrl = $"http://meituan.tobp-relay.example/meituan/api/JingDongV2/GetOrderStatus?mch_id={branch.mch_id}&shop_id={branch.shop_id}&order_id={order.order_id}";
            var result = string.Empty;
            try
            {
                var response = http.GetHttp(reqUrl);
                var apiResults = serializer.DeserializeObject<AjaxResult<string>>(response);
                // An unsuccessful reply is returned right away with the relay's message; it is not
                // retried.
                if (!apiResults.Succed)
                {
                    logger.Error(API_NAME + "GetOrdersByPage " + branch.branch_no + "--" + branch.shop_id + "响应错误", apiResults.Message);
                    return AjaxResult.CreateFaild<JdOrderPagedList>(apiResults.Message);
                }
                result = apiResults.Data;
            }
            catch (Exception ex)
            {
                logger.Error(API_NAME + "QueryOrderStatus查询订单异常", ex);
                return AjaxResult.CreateFaild<JdOrderPagedList>(ex.Message);
            }
            try
            {
                var dataMap = serializer.DeserializeObject<Dictionary<string, object>>(result);
                return AjaxResult.CreateSucced<Abstracts.ApiModels.JdOrderPagedList>(serializer.DeserializeObject<Abstracts.ApiModels.JdOrderPagedList>(dataMap["result"]?.ToString()));
            }
            catch (Exception ex)
            {
                logger.Error(API_NAME + "QueryOrderStatus " + branch.branch_no + "--" + branch.shop_id + "查询订单状态异常", ex);
                return AjaxResult.CreateFaild<JdOrderPagedList>("解析QueryOrderStatus结果失败:" + ex.Message);
            }
        }


        /// <summary>
        /// 更新外部门店SKU ID
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AjaxResult UpdateSpu(System.Data.IDbConnection cn, TOBPBranchInfo branch, UpdateAppFoodCodeByNameAndSpecRequest request, TOBPTempSpu spu)
        {
            return AjaxResult.CreateSucced();
        }

        /// <summary>
        /// 更新外部门店sku
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public AjaxResult UpdateSku(JdUserItemMatchRequest request)
        {
            var url = $"http://meituan.tobp-relay.example/meituan/api/JingDongV2/BatchUpdateOutSkuId?mch_id={request.mch_id}&shop_id={request.shop_id}";
            var body = serializer.SerializeObject(request);
            try
            {
                var response = http.HttpPost(url, body);
                return serializer.DeserializeObject<AjaxResult>(response);
            }
            catch (Exception ex)
            {
                logger.Error(API_NAME + "UpdateSku异常",ex.ToString());
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// 对字节数组进行压缩或解压，返回压缩或解压之后的字节数组
        /// </summary>
        /// <param name="bytes">要进行压缩或解压的字节数组</param>
        /// <param name="mode">要进行的是压缩还是解压，CompressionMode.Compress:压缩 CompressionMode.Decompress：解压</param>
        /// <returns></returns>
        static byte[] GZipCompression(byte[] bytes, CompressionMode mode)
        {
            if (mode == CompressionMode.Compress)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress);

                    zipStream.Write(bytes, 0, bytes.Length);
                    zipStream.Close();

                    return ms.ToArray();
                }
            }
            else
            {
                using (var reader = new MemoryStream())
                {
                    using (var ms = new MemoryStream(bytes))
                    {
                        var zipStream = new GZipStream(ms, CompressionMode.Decompress);
                        byte[] buffer = new byte[1024];
                        int len;
                        while ((len = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            reader.Write(buffer, 0, len);
                        }

                        zipStream.Close();
                        return reader.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// 上传库存到京东平台
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="spuStocks"></param>
        /// <returns></returns>
        public AjaxResult<bool> UploadStockToJingDong(TOBPBranchInfo branch, List<SpuStockSync> spuStocks)
        {
            var json = serializer.SerializeObject(spuStocks);
            string param = Convert.ToBase64String(GZipCompression(Encoding.UTF8.GetBytes(json), CompressionMode.Compress));

            // Base64 text can hold '+', '/' and '='. In a form body these would be read as a space
            // and as separators, so the value is escaped before it is put into the body.
            param = "mch_id="+branch.mch_id+"&shop_id="+branch.shop_id+"&stocks=" + Uri.EscapeDataString(param);		//原始请求数据


            // tryCount goes up before each post, and a failure retries while tryCount < 4.
            // Attempts 1 to 3 are each followed by a one-second sleep, and the fourth exception
            // ends the loop, so there are at most four attempts and about three seconds of
            // waiting.
            var tryCount = 0;

            while (true)
            {
                try
                {
                    tryCount++;
                    var resultJson = http.HttpPost(_ixdenexJingDongApiController + "/UploadStock", param, "application/x-www-form-urlencoded");
                    var result = serializer.DeserializeObject<AjaxResult<object>>(resultJson);
                    // A reply that parses but reports failure is logged with the request JSON and
                    // returned at once. Only exceptions, including failures to parse the reply,
                    // reach the retry path.
                    if (!result.Succed)
                    {
                        logger.Info(branch.branch_no + "--" + branch.mch_id + "--" + branch.shop_id + "同步库存错误，返回的信息", resultJson + "请求参数--mch_id:" + branch.mch_id + ",shop_id:" + branch.shop_id + json);
                        return AjaxResult.CreateFaild<bool>(result.Message);
                    }
                    logger.Info("同步库存" + branch.branch_no + "--" + branch.shop_id, json);
                    return AjaxResult.CreateSucced<bool>(true);
                }
                catch (Exception ex)
                {
                    if (tryCount < 4)
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }

                    logger.Info("同步库存异常" + branch.branch_no + "--" + branch.shop_id, ex.ToString());
                    return AjaxResult.CreateFaild<bool>(ex.Message);
                }
            }
        }

        /// <summary>
        /// 更新实物销售状态
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AjaxResult<string> UpdateSellStatus(TOBPBranchInfo branch, SellStatusUpdateRequest request)
        {
            var url = $"http://meituan.tobp-relay.example/meituan/api/JingDongV2/UpdateSellStatus";
            // retryCount starts at 1 and is compared before it is incremented. The first two
            // exceptions test 1 > 2 and 2 > 2 and retry after 800 ms; the third tests 3 > 2 and
            // returns. That gives at most three attempts.
            var retryCount = 1;
            while (true)
            {
                try
                {
                    var json = serializer.SerializeObject(request);
                    var resp = http.HttpPost(url, json);
                    var result = serializer.DeserializeObject<AjaxResult<string>>(resp);
                    if (!result.Succed)
                    {
                        logger.Error(API_NAME + "UpdateSellStatus " + branch.branch_no + "--" + branch.shop_id + "响应错误", result.Message);
                        return AjaxResult.CreateFaild<string>(result.Message);
                    }
                    return AjaxResult.CreateSucced<string>(result.Data);
                }
                catch (Exception ex)
                {
                    if (retryCount++ > 2)
                    {
                        logger.Error(API_NAME + "UpdateSellStatus " + branch.branch_no + "--" + branch.shop_id + "更新商品价格异常", ex);
                        return AjaxResult.CreateFaild<string>(ex.Message);
                    }
                    System.Threading.Thread.Sleep(800);
                    continue;
                }

            }
        }
        /// <summary>
        /// 上传商品价格到京东平台
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="spuPrices"></param>
        /// <returns></returns>
        public AjaxResult<object> UploadPriceToJingDong(TOBPBranchInfo branch, List<SpuPriceSync> spuPrices)
        {
            var tryCount = 0;
            var url = $"http://meituan.tobp-relay.example/meituan/api/JingDongV2/UpdateItemPrice";

            var json = serializer.SerializeObject(spuPrices);
            string param = Convert.ToBase64String(GZipCompression(Encoding.UTF8.GetBytes(json), CompressionMode.Compress));
            param = "mch_id=" + branch.mch_id + "&shop_id=" + branch.shop_id + "&items=" + Uri.EscapeDataString(param);		//原始请求数据
            while (true)
            {
                try
                {
                    tryCount++;
                    var resultJson = http.HttpPost(url, param, "application/x-www-form-urlencoded");
                    var result = serializer.DeserializeObject<AjaxResult<object>>(resultJson);
                    if (!result.Succed)
                    {
                        logger.Info(branch.branch_no + "--" + branch.mch_id + "--" + branch.shop_id + "同步商品价格错误，返回的信息", resultJson + "请求参数--mch_id:" + branch.mch_id + ",shop_id:" + branch.shop_id + json);
                        return AjaxResult.CreateFaild<object>(result.Message);
                    }
                    logger.Info("同步价格" + branch.branch_no + "--" + branch.shop_id, json);
                    return AjaxResult.CreateSucced<object>(result.Data);
                }
                catch (Exception ex)
                {
                    if (tryCount < 4)
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }

                    logger.Error(API_NAME + "更新商品价格异常 " + branch.branch_no + "--" + branch.shop_id, ex);
                    return AjaxResult.CreateFaild<object>(ex.Message);
                }
            }
        }

        /// <summary>
        /// Posts a paged order query as JSON and parses the result in two stages, like
        /// QueryOrderStatus. The reply's Data string is read into a dictionary, and its "result"
        /// entry is parsed into JdOrderPagedList. Transport exceptions in the first stage are
        /// returned without being logged.
        /// </summary>
        public AjaxResult<JdOrderPagedList> GetOrdersByPage(TOBPBranchInfo branch, JdQueryOrderListRequest request)
        {
            var url = $"http://meituan.tobp-relay.example/meituan/api/JingDongV2/GetOrdersByPage";
            string result;
            try
            {
                var jsonBody = serializer.SerializeObject(request);
                var response = http.HttpPost(url, jsonBody);
                var apiResults = serializer.DeserializeObject<AjaxResult<string>>(response);
                if (!apiResults.Succed)
                {
                    logger.Error(API_NAME + "GetOrdersByPage " + branch.branch_no + "--" + branch.shop_id + "响应错误", apiResults.Message);
                    return AjaxResult.CreateFaild<JdOrderPagedList>(apiResults.Message);
                }
                result = apiResults.Data;
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<JdOrderPagedList>(ex.Message);
            }
            try
            {
                var dataMap = serializer.DeserializeObject<Dictionary<string, object>>(result);
                return AjaxResult.CreateSucced(serializer.DeserializeObject<Abstracts.ApiModels.JdOrderPagedList>(dataMap["result"]?.ToString()));
            }
            catch (Exception ex)
            {
                logger.Error(API_NAME + "GetOrdersByPage " + branch.branch_no + "--" + branch.shop_id + "获取订单列表异常", ex);
                return AjaxResult.CreateFaild<JdOrderPagedList>("解析GetOrdersByPage结果失败:" + ex.Message);
            }
        }


        /// <summary>
        /// Downloads one order's raw JSON and builds a TOBPOrder from its status and ctime fields.
        /// The response object starts as Succed and is downgraded on each failure path: NetError
        /// after retries run out, RespError for unexpected shapes or invalid fields, and Expired
        /// for one specific error reply.
        /// </summary>
        public OrderDetailsDownloadResponse DownloadOrderDetail(TOBPBranchInfo branch, string order_id)
        {
            var resp = new OrderDetailsDownloadResponse { Status = OrdeResponseStatus.Succed };
            var reqUrl = "http://meituan.tobp-relay.example/meituan/api/JingDongV2/GetOrder?mch_id=" + branch.mch_id + "&shop_id=" + branch.shop_id + "&order_id=" + order_id;
            // The pre-increment makes failures 1 to 3 sleep two seconds and retry, and the fourth
            // return NetError with the full exception text. That is four attempts and about six
            // seconds of waiting.
            var retryCount = 0;
            string result;

            while (true)
            {
                try
                {
                    result = http.GetHttp(reqUrl);
                }
                catch (Exception ex)
                {
                    if (++retryCount < 4)
                    {
                        System.Threading.Thread.Sleep(2000);
                        continue;
                    }
                    else
                    {
                        resp.Status = OrdeResponseStatus.NetError;
                        resp.msg = ex.ToString();
                        return resp;
                    }
                }
                break;
            }
            Dictionary<string, object> resultJson;
            try
            {
                // A reply that is not a JSON object, or that parses to null, is treated the same
                // way: a RespError with a fixed message.
                resultJson = serializer.DeserializeObject<Dictionary<string, object>>(result);
            }
            catch (Exception)
            {
                resultJson = null;
            }
            if (resultJson == null)
            {
                resp.Status = OrdeResponseStatus.RespError;
                resp.msg = "获取商品信息异常不符合预期格式，可能是接口变更";
                return resp;
            }
            object resultCode = null;
            object data = null;
            object orderStatus = null;
            object ctime = null;

            resultJson.TryGetValue("result_code", out resultCode);
            // A reply with more than one key, one of them "error", is an error reply. result_code
            // "3" together with the raw text containing 838 is reported as Expired with no
            // message. Any other error reply is RespError, and its error value is re-serialized
            // into msg.
            if (resultJson.Keys.Count > 1 && resultJson.ContainsKey("error"))
            {
                if (resultCode?.ToString() == "3" && result.Contains("838"))
                {
                    resp.Status = OrdeResponseStatus.Expired;
                    return resp;
                }
                else
                {

                    resp.Status = OrdeResponseStatus.RespError;
                    resp.msg = resultJson["error"] != null ? serializer.SerializeObject(resultJson["error"]) : "未知错误";
                    return resp;
                }
            }

            // The order payload is read from "success_map" first and from "data" only when that is
            // absent or null.
            resultJson.TryGetValue("success_map", out data);
            if (data == null)
                resultJson.TryGetValue("data", out data);
            if (data == null)
            {
                resp.Status = OrdeResponseStatus.RespError;
                resp.msg = "获取商品信息异常不符合预期格式，可能是接口变更";
                return resp;
            }
            // The payload's runtime type depends on the serializer, so it is serialized and parsed
            // again to get a plain dictionary. This call is not inside a try.
            var map = serializer.DeserializeObject<Dictionary<string, object>>(serializer.SerializeObject(data));
            map.TryGetValue("status", out orderStatus);
            map.TryGetValue("ctime", out ctime);

            var statusStr = orderStatus == null ? "" : orderStatus.ToString();
            var ctimeStr = ctime == null ? "" : ctime.ToString();
            var statusValue = 0;
            var ctimeValue = 0L;
            // status must parse as an int and ctime as a long, or the order is rejected with a
            // RespError that quotes the bad value.
            if (string.IsNullOrEmpty(statusStr) || !int.TryParse(statusStr, out statusValue))
            {
                resp.Status = OrdeResponseStatus.RespError;
                resp.msg = "订单响应不包含有效的status:" + statusStr;
                return resp;
            }
            if (string.IsNullOrEmpty(ctimeStr) || !long.TryParse(ctimeStr, out ctimeValue))
            {
                resp.Status = OrdeResponseStatus.RespError;
                resp.msg = "订单响应不包含有效的ctime:" + ctimeStr;
                return resp;
            }

            // The stored order keeps the full raw reply as json. order_time takes the Unix epoch
            // as UTC, converts it to local time, then adds ctime seconds; for example, a ctime of
            // 3600 is one hour after the epoch in local time. create_time is when this download
            // happened.
            resp.order = new TOBPOrder
            {
                platformId = "jingdong",
                branch_no = branch.branch_no,
                order_id = order_id,
                json = result,
                order_status = statusValue.ToString(),
                create_time = DateTime.Now,
                order_time = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(ctimeValue),
                saved_flag = false
            };

            return resp;
        }

        /// <summary>
        /// Fetches an order's refund data and returns the raw reply text as a successful result
        /// without parsing it. The connection argument is not used.
        /// </summary>
        public AjaxResult<string> DownloadReundOrderJson(System.Data.IDbConnection cn, TOBPBranchInfo branch, TOBPOrder srcOrder)
        {
            var reqUrl = "http://meituan.tobp-relay.example/meituan/api/JingDongV2/GetOrderRefund?mch_id=" + branch.mch_id + "&shop_id=" + branch.shop_id + "&order_id=" + srcOrder.order_id;
            // Failures 1 to 3 sleep one second and retry; the fourth becomes a failed result that
            // carries the exception message. Both outcomes then leave the loop through the break.
            var retryCount = 0;
            AjaxResult<string> resp;

            while (true)
            {
                try
                {
                    resp = AjaxResult.CreateSucced(http.GetHttp(reqUrl));
                }
                catch (Exception ex)
                {
                    if (++retryCount < 4)
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    resp = AjaxResult.CreateFaild<string>(ex.Message);
                }
                break;
            }
            return resp;
        }
    }
}
