/*
 * Wraps HTTP calls to the remote takeaway-platform endpoints for one store branch: order status,
 * order details, order id paging, refund download, product listing download, and pushing SKU
 * codes, stock, prices and sale status. Each public method builds a URL from one of two controller
 * bases, usually adding the branch's app_poi_code. It sends the request through the injected
 * IHttpImpl and turns the reply into an AjaxResult or OrderDetailsDownloadResponse with the
 * injected IJsonSerializer, logging failures. Stock and price lists are gzipped and Base64-encoded
 * before posting, and downloaded listings arrive gzipped, both handled by one private helper.
 * Several methods retry on exceptions with fixed counts and sleeps, and no state is kept between
 * calls beyond the three injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.TOBPService.Client
{
    /// <summary>
    /// 美团外卖服务API
    /// </summary>
    public class MeituanClientAPI
    {
        /// <summary>
        /// 日志使用的装饰器
        /// </summary>
        const string API_NAME = "[MeituanAPI]";

        /// <summary>
        /// 美团应用控制器
        /// </summary>
        const string TigerMeituanApiController = "http://api.storelink.example/meituan/api/meituan";

        /// <summary>
        /// 美团应用V2控制器
        /// </summary>
        const string TigerMeituanApiControllerV2 = "http://api.storelink.example/meituan/api/MeiTuanV2";

        /// <summary>
        /// The three dependencies are set once in the constructor and used by every API method; the
        /// class holds no other instance state.
        /// </summary>
        readonly ITOBPClientLogger logger;
        readonly IJsonSerializer serializer;
        readonly IHttpImpl http;

        public MeituanClientAPI(ITOBPClientLogger log, IJsonSerializer jsonSerializer, IHttpImpl httpCb)
        {
            logger = log;
            serializer = jsonSerializer;
            http = httpCb;
        }

        /// <summary>
        /// 查询订单的最新状态
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public AjaxResult<int> QueryOrderStatus(TOBPBranchInfo branch, TOBPOrder order)
        {
            // The branch and order ids are appended to the query string as given.
            var strUri = TigerMeituanApiController + "/GetOrderStatus?app_poi_code=" + branch.app_poi_code +
                         "&order_id=" + order.order_id;
            try
            {
                // Any exception from the request or from deserializing the reply falls into the
                // catch below, so callers always get an AjaxResult and never an exception.
                var retMsg = http.GetHttp(strUri);
                return serializer.DeserializeObject<AjaxResult<int>>(retMsg);
            }
            catch (Exception ex)
            {
                logger.Error(API_NAME + "QueryOrderStatus查询订单异常", ex);
                return AjaxResult.CreateFaild<int>(ex.Message);
            }
        }

        /// <summary>
        /// 更新SPU
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="branch">门店信息</param>
        /// <param name="request">请求</param>
        /// <returns></returns>
        public AjaxResult UpdateSpu(IDbConnection cn, TOBPBranchInfo branch,
            UpdateAppFoodCodeByNameAndSpecRequest request, TOBPTempSpu spu)
        {

            // This posts to the same endpoint as UpdateSku; the JSON body is the serialized
            // request.
            var path = TigerMeituanApiController + @"/UpdateAppFoodCodeByNameAndSpec";


            var json = serializer.SerializeObject(request);
            // Declared outside the try so the catch can log the raw response next to the request
            // body; it is still null when HttpPost itself threw.
            string retMsg = null;
            try
            {
                retMsg = http.HttpPost(path, json, "application/json");
                return serializer.DeserializeObject<AjaxResult>(retMsg);
            }
            catch (Exception ex)
            {
                logger.Error("UpdateSpu: " + json + ", Response:" + retMsg, ex);
                return AjaxResult.CreateFaild(ex.Message);
            }

        }

        /// <summary>
        /// 更新Sku
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public AjaxResult UpdateSku(UpdateAppFoodCodeByNameAndSpecRequest request)
        {
            var path = TigerMeituanApiController + @"/UpdateAppFoodCodeByNameAndSpec";


            // Serialization happens before the try, so a serializer exception here reaches the
            // caller instead of becoming a failed AjaxResult.
            var json = serializer.SerializeObject(request);
            try
            {
                var retMsg = http.HttpPost(path, json, "application/json");
                return serializer.DeserializeObject<AjaxResult>(retMsg);

            }
            catch (Exception ex)
            {
                // Only the exception text is logged here, unlike UpdateSpu, which also logs the
                // request JSON and the response.
                logger.Error(API_NAME + "RunSkuUpdateRequest异常", ex.ToString());
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// 压缩解压缩
        /// </summary>
        /// <param name="bytes">数据内容</param>
        /// <param name="mode">压缩或解压缩,压缩则传Compress,解压缩传Decompress</param>
        /// <returns></returns>
        private static byte[] GZipCompression(byte[] bytes, CompressionMode mode)
        {
            // Compress writes the whole input through a GZipStream into memory. Decompress reads
            // the input through a GZipStream in 1 KB chunks until Read returns 0.
            if (mode == CompressionMode.Compress)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    GZipStream zipStream = new GZipStream(stream, CompressionMode.Compress);
                    zipStream.Write(bytes, 0, bytes.Length);
                    // Closing the GZipStream flushes the final gzip block and footer into the
                    // MemoryStream; reading the bytes before this would give an incomplete
                    // archive. ToArray still works on the closed MemoryStream.
                    zipStream.Close();
                    return stream.ToArray();
                }
            }
            else
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    using (MemoryStream bufStream = new MemoryStream(bytes))
                    {
                        GZipStream zipStream = new GZipStream(bufStream, CompressionMode.Decompress);
                        byte[] buffer = new byte[1024];
                        int n;
                        // For example, 2500 decompressed bytes arrive as reads of 1024, 1024 and
                        // 452, then a read of 0 ends the loop.
                        while ((n = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            stream.Write(buffer, 0, n);
                        }
                        zipStream.Close();
                        return stream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// 下载商品
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="page">页码</param>
        /// <returns></returns>
        public AjaxResult<List<TOBPTempSpu>> DownloadItems(TOBPBranchInfo branch, int page)
        {
            // The page number selects which page of the branch's product listing the endpoint
            // returns; the caller drives paging.
            var url = TigerMeituanApiController + "/SyncItems?page=" + page.ToString() + "&app_poi_code=" + branch.app_poi_code;

            HttpMultipleResponse res;
            var retry = 0;

            // Up to three attempts with no pause between them: retry becomes 1, 2, then 3, and on
            // the third exception retry > 2 returns the failure.
            while (true)
            {
                try
                {
                    res = http.HttpGetStringOrStream(url);
                }
                catch (Exception ex)
                {
                    retry++;
                    if (retry > 2)
                    {
                        return AjaxResult.CreateFaild<List<TOBPTempSpu>>(ex.Message);
                    }

                    continue;
                }

                break;
            }


            // A text response is treated as an error envelope, and its Message becomes the failure
            // text. Only a binary response carries the gzipped product data.
            if (!res.IsBinaryResponse)
            {
                return AjaxResult.CreateFaild<List<TOBPTempSpu>>(serializer.DeserializeObject<AjaxResult>(res.ResponseText).Message);
            }

            MeituanBranchItemsResponse data = null;

            // The binary body is gunzipped and decoded as UTF-8 JSON before parsing. Decompression
            // happens outside the try, so a corrupt stream throws to the caller.
            var tmp = Encoding.UTF8.GetString(GZipCompression(res.ResponseStream.GetBuffer(), CompressionMode.Decompress));
            try
            {
                data = serializer.DeserializeObject<MeituanBranchItemsResponse>(tmp);
            }
            catch (Exception ex)
            {
                // The decompressed text is logged so the unparseable payload can be inspected.
                logger.Error(
                    "美团" + branch.branch_no + "--" + branch.app_poi_code + "获取商品信息异常",
                    tmp);
                /*返回错误信息提示*/
                return AjaxResult.CreateFaild<List<TOBPTempSpu>>(ex.Message);

            }

            if (data == null)
            {
                return AjaxResult.CreateFaild<List<TOBPTempSpu>>("没有正确响应");
            }

            int count = data.data == null ? 0 : data.data.Count;

            logger.Info(
                "美团" + branch.branch_no + "--" +
                branch.app_poi_code, string.Format("成功获取{0}条SPU信息", count));


            // Having no items counts as success with an empty list, not as an error.
            if (data.data == null || data.data.Count == 0)
            {
                return AjaxResult.CreateSucced(new List<TOBPTempSpu>());
            }

            // The current sync batch number from the branch is stamped on every SPU and SKU built
            // below, tying this download to one sync run.
            var batchNo = branch.GetItemSyncObject(serializer).Current.BatchNo;

            List<TOBPTempSpu> ret = new List<TOBPTempSpu>();

            foreach (var item in data.data)
            {
                // Each listed item becomes one TOBPTempSpu whose Skus array has exactly one slot
                // per SKU returned by GetSkus, filled by index in the loop below.
                var skus = item.GetSkus(serializer);

                var spu = new TOBPTempSpu()
                {
                    batch_no = batchNo,
                    tenant_id = branch.tenant_id,
                    branch_no = branch.branch_no,
                    platform_id = "meituan",
                    spu_code = item.app_spu_code ?? "",
                    cat_code = (string.IsNullOrEmpty(item.secondary_category_code) ? item.category_code : item.secondary_category_code) ?? "",
                    cat_name = (string.IsNullOrEmpty(item.secondary_category_name) ? item.category_name : item.secondary_category_name) ?? "",
                    item_name = item.name,
                    Skus = new TOBPTempSku[skus.Length]
                };


                for (int j = 0; j < skus.Length; j++)
                {
                    var sku = skus[j];

                    decimal? price = null;

                    decimal priceVal;
                    // The SKU's own price wins when non-empty, otherwise the item price is used.
                    // For example, sku.price "" and item.price "12.5" give 12.5. Text that does
                    // not parse leaves price null instead of failing the download.
                    if ((decimal.TryParse(string.IsNullOrEmpty(sku.price) ? item.price : sku.price, out priceVal)))
                    {
                        price = priceVal;
                    }

                    spu.Skus[j] = new TOBPTempSku()
                    {
                        tenant_id = branch.tenant_id,
                        branch_no = branch.branch_no,
                        platform_id = "meituan",
                        sku_code = sku.sku_id ?? "",
                        local_sku_code = sku.sku_id ?? "",
                        price = price,
                        spec = sku.spec,
                        unit = sku.unit,
                        upc = sku.upc,
                        batch_no = batchNo
                    };
                }


                ret.Add(spu);
            }

            return AjaxResult.CreateSucced(ret);
        }

        /// <summary>
        /// 上传库存
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="spuStocks"></param>
        /// <returns></returns>
        public AjaxResult<bool> UploadStockToMeituan(TOBPBranchInfo branch, List<SpuStockSync> spuStocks)
        {
            var url = TigerMeituanApiController + "/UploadStock1";

            // The stock list goes JSON, then UTF-8 bytes, then gzip, then Base64, and is finally
            // URL-escaped into the stocks form field. The Base64 alphabet includes '+', '/' and
            // '=', which would be altered in a form body if left unescaped.
            string jsonData = serializer.SerializeObject(spuStocks);
            string stocks = Convert.ToBase64String(GZipCompression(Encoding.UTF8.GetBytes(jsonData), CompressionMode.Compress));
            //application/x-www-form-urlencoded
            var postData = "app_poi_code=" + branch.app_poi_code + "&stocks=" + Uri.EscapeDataString(stocks);

            string resultContent;

            int retryTimes = 0;
            while (true)
            {
                try
                {
                    // Counted before the call, so the check in the catch allows four attempts in
                    // all: the counts 1, 2 and 3 retry after a one-second sleep, and 4 gives up.
                    retryTimes++;

                    resultContent = http.HttpPost(url, postData, "application/x-www-form-urlencoded");

                    var resp = serializer.DeserializeObject<Dictionary<string, object>>(resultContent);
                    // Success requires a JSON object whose data value, trimmed, is exactly "ok".
                    if (resp != null && resp.ContainsKey("data") && resp["data"] != null && resp["data"].ToString().Trim() == "ok")
                    {
                        logger.Info("同步库存" + branch.branch_no + "--" +
                                    branch.app_poi_code, jsonData);
                    }
                    else
                    {
                        /*返回错误信息*/
                        logger.Info(branch.branch_no + "--" +
                                    branch.app_poi_code + "同步库存错误，返回的信息", resultContent + "请求参数--" + jsonData);
                        // A reply that arrives but is not "ok" is returned as a successful
                        // AjaxResult carrying false and is not retried. Only exceptions, including
                        // reply-parsing failures, lead to a retry.
                        return AjaxResult.CreateSucced(false);
                    }


                    return AjaxResult.CreateSucced(true);
                }
                catch (Exception ex)
                {
                    if (retryTimes < 1 + 3)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                    logger.Info("同步库存异常" + branch.branch_no + "--" + branch.app_poi_code,
                        ex.ToString());
                    return AjaxResult.CreateFaild<bool>(ex.Message);
                }
            }
        }

        /// <summary>
        /// 更新销售状态
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AjaxResult<string> UpdateSellStatus(TOBPBranchInfo branch, SellStatusUpdateRequest request)
        {
            var url = TigerMeituanApiControllerV2 + "/UpdateSellStatus";

            // Starts at 1 and is post-incremented in the catch, so the failures see 1, 2 and 3.
            // The third failure is the first where 3 > 2, which gives three attempts with 800 ms
            // pauses.
            int retryTimes = 1;

            while (true)
            {
                try
                {
                    // The request is re-serialized on every attempt; a serializer exception here
                    // is retried the same way as a network error.
                    var jsonData = serializer.SerializeObject(request);

                    var resultContent = http.HttpPost(url, jsonData, "application/json");
                    var response = serializer.DeserializeObject<AjaxResult<string>>(resultContent);
                    // An envelope whose Succed flag is false is logged and returned as a failure
                    // straight away, without retrying.
                    if (!response.Succed)
                    {
                        logger.Error(API_NAME + "UpdateSellStatus " + branch.branch_no + "--" +
                                     branch.app_poi_code + "响应错误", response.Message);
                        return AjaxResult.CreateFaild<string>(response.Message);
                    }

                    return AjaxResult.CreateSucced<string>(response.Data);
                }
                catch (Exception ex)
                {
                    if (retryTimes++ > 2)
                    {
                        logger.Error(API_NAME + "UpdateSellStatus " + branch.branch_no + "--" +
                                     branch.app_poi_code + "更新商品价格异常",
                            ex);
                        return AjaxResult.CreateFaild<string>(ex.Message);
                    }

                    Thread.Sleep(800);
                    continue;
                }
            }
        }

        /// <summary>
        /// 上传价格
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="spuPrices"></param>
        /// <returns></returns>
        public AjaxResult UploadPriceToMeituan(TOBPBranchInfo branch, List<SpuPriceSync> spuPrices)
        {
            int retryTimes = 0;

            var url = TigerMeituanApiController + "/UpdateItemPrice";

            string jsonData = serializer.SerializeObject(spuPrices);
            // Same encoding chain as the stock upload: JSON, UTF-8, gzip, Base64, then URL-escaped
            // into the items form field.
            string items = Convert.ToBase64String(GZipCompression(Encoding.UTF8.GetBytes(jsonData), CompressionMode.Compress));


            var postData = "app_poi_code=" + branch.app_poi_code + "&items=" + Uri.EscapeDataString(items);

            string resultContent;

            while (true)
            {
                try
                {
                    // Counted per loop pass, so this caps the attempts made in the retry branch
                    // below.
                    retryTimes++;

                    resultContent = http.HttpPost(url, postData, "application/x-www-form-urlencoded");

                    var resp = serializer.DeserializeObject<Dictionary<string, object>>(resultContent);
                    if (resp != null && resp.ContainsKey("data") && resp["data"] != null && resp["data"].ToString().Trim() == "ok")
                    {

                        logger.Info("同步价格" + branch.branch_no + "--" +
                            branch.app_poi_code, jsonData);

                        return AjaxResult.CreateSucced();
                    }
                    else
                    {

                        object code;
                        // Only a reply whose code field reads "808" is retried, with a one-second
                        // sleep, while fewer than four attempts have been made. Any other non-"ok"
                        // reply fails at once.
                        if (retryTimes < 1 + 3 && resp.TryGetValue("code", out code) && code != null && code.ToString() == "808")
                        {
                            Thread.Sleep(1000);
                            continue;
                        }

                        logger.Error(API_NAME + "同步价格失败 " + branch.branch_no + "--" +
                                     branch.app_poi_code, jsonData + "结果" + resultContent);
                        return AjaxResult.CreateFaild("同步价格失败，响应: " + resultContent);
                    }
                }
                catch (Exception ex)
                {

                    logger.Error(API_NAME + "UploadPriceToMeituan更新商品价格异常 " + branch.branch_no + "--" +
                                 branch.app_poi_code, ex);
                    return AjaxResult.CreateFaild(ex.Message);
                }
            }
        }

        /// <summary>
        /// 分页请求订单信息
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AjaxResult<GetOrderIdByPageResponse> GetOrderIdsByPage(TOBPBranchInfo branch, GetOrderIdByPageRequest request)
        {
            string data;
            var url = TigerMeituanApiController + "/GetOrderIdByPage";
            try
            {
                var param = serializer.SerializeObject(request);
                var result = http.HttpPost(url, param, "application/json");


                // The reply is an envelope whose Data is itself a JSON string. It is unwrapped
                // here and parsed in the second try below, so parse errors carry their own
                // message.
                var tmp = serializer.DeserializeObject<AjaxResult<string>>(result);

                if (!tmp.Succed)
                {
                    logger.Error(API_NAME + "GetOrderIdsByPage " + branch.branch_no + "--" + branch.app_poi_code + "响应错误", tmp.Message);
                    return AjaxResult.CreateFaild<GetOrderIdByPageResponse>(tmp.Message);
                }

                data = tmp.Data;

                logger.Info("获取订单列表", "请求：" + param + " 返回:" + result);
            }
            catch (Exception ex)
            {
                // Network or envelope failures are returned without logging, unlike the parse
                // failure below.
                return AjaxResult.CreateFaild<GetOrderIdByPageResponse>(ex.Message);
            }


            try
            {

                return AjaxResult.CreateSucced(serializer.DeserializeObject<GetOrderIdByPageResponse>(data));
            }
            catch (Exception ex)
            {
                logger.Error(API_NAME + "GetOrderIdsByPage " + branch.branch_no + "--" + branch.app_poi_code + "更新商品价格异常", ex);
                return AjaxResult.CreateFaild<GetOrderIdByPageResponse>("解析GetOrderIdsByPage结果失败:" + ex.Message);
            }

        }

        /// <summary>
        /// 下载订单详情
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="order_id"></param>
        /// <returns></returns>
        public OrderDetailsDownloadResponse DownloadOrderDetail(TOBPBranchInfo branch, string order_id)
        {
            // Status starts as Succed and is overwritten on every failure path. order is only set
            // when the whole response has been validated.
            var result = new OrderDetailsDownloadResponse
            {
                Status = OrdeResponseStatus.Succed
            };

            var strUri = TigerMeituanApiController + "/GetOrder?app_poi_code=" + branch.app_poi_code + "&order_id=" + order_id;

            var retryTime = 0;
            /*美团请求接口获取数据*/
            while (true)
            {
                try
                {
                    // On success strUri is reused to hold the response JSON, which is parsed below
                    // and stored as the order's json. When the call throws, strUri keeps the URL,
                    // so a retry requests the same address.
                    strUri = http.GetHttp(strUri);
                }
                catch (Exception ex)
                {
                    // Four attempts in all with a two-second sleep between them; the fourth
                    // exception reports NetError with the full exception text.
                    retryTime++;
                    if (retryTime < 1 + 3)
                    {
                        Thread.Sleep(2000);
                        continue;
                    }

                    result.Status = OrdeResponseStatus.NetError;
                    result.msg = ex.ToString();

                    return result;
                }
                break;
            }

            /*解析订单数据*/
            Dictionary<string, object> resObj;
            try
            {
                resObj = serializer.DeserializeObject<Dictionary<string, object>>(strUri);
            }
            catch (Exception)
            {
                resObj = null;
            }
            if (resObj == null)
            {
                result.Status = OrdeResponseStatus.RespError;
                result.msg = "获取商品信息异常不符合预期格式，可能是接口变更";
                return result;
            }

            object rel, data, msg, status;
            resObj.TryGetValue("result_code", out rel);
            // The error branch needs an error key plus at least one other key. A reply holding
            // only error falls through, finds neither success_map nor data, and ends as RespError
            // below.
            if (resObj.Keys.Count > 1 && resObj.ContainsKey("error"))
            {
                // Expired needs result_code "3" and the text "838" somewhere in the raw response;
                // any other error body gives RespError with the serialized error value.
                if ((rel != null ? rel.ToString() : null) == "3" && strUri.Contains("838"))
                {//帐号验证失败，token验证失败订单已过期
                    result.Status = OrdeResponseStatus.Expired;
                    return result;
                }

                result.Status = OrdeResponseStatus.RespError;
                result.msg = resObj["error"] != null
                   ? serializer.SerializeObject(resObj["error"])
                   : "未知错误";
                return result;
            }

            // Order data is read from success_map first and from data when success_map is absent
            // or null.
            resObj.TryGetValue("success_map", out data);
            if (data == null)
            {
                resObj.TryGetValue("data", out data);
            }

            if (data == null)
            {
                result.Status = OrdeResponseStatus.RespError;
                result.msg = "获取商品信息异常不符合预期格式，可能是接口变更";
                return result;
            }

            // The serialize-and-parse round trip turns whatever object type the serializer
            // produced for the nested value into a plain dictionary, so its keys can be read the
            // same way.
            var tem = serializer.DeserializeObject<Dictionary<string, object>>(serializer.SerializeObject(data));

            tem.TryGetValue("status", out status);
            tem.TryGetValue("ctime", out msg);

            var status_str = status == null ? "" : status.ToString();
            var ctime_str = msg == null ? "" : msg.ToString();

            int status_num = 0;
            long ctime_num = 0;

            // A status that is missing or not an integer fails the whole download rather than
            // defaulting to 0.
            if (string.IsNullOrEmpty(status_str) || !int.TryParse(status_str, out status_num))
            {
                result.Status = OrdeResponseStatus.RespError;
                result.msg = "订单响应不包含有效的status:" + status_str;
                return result;
            }

            if (string.IsNullOrEmpty(ctime_str) || !long.TryParse(ctime_str, out ctime_num))
            {
                result.Status = OrdeResponseStatus.RespError;
                result.msg = "订单响应不包含有效的ctime:" + ctime_str;
                return result;
            }

            result.order = new TOBPOrder
            {
                platformId = "meituan",
                branch_no = branch.branch_no,
                order_id = order_id,
                json = strUri,
                order_status = status_num.ToString(),
                create_time = DateTime.Now,
                order_time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(ctime_num),
                saved_flag = false
            };

            return result;
        }

        /// <summary>
        /// 下载退款订单信息
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="branch"></param>
        /// <param name="srcOrder"></param>
        /// <returns></returns>
        public AjaxResult<string> DownloadReundOrderJson(IDbConnection cn, TOBPBranchInfo branch,
            TOBPOrder srcOrder)
        {
            // The returned string is the raw response body, which callers parse themselves.
            String url = TigerMeituanApiController + "/GetOrderRefund?app_poi_code=" + branch.app_poi_code + "&order_id=" + srcOrder.order_id;

            var retryTimes = 0;
            while (true)
            {
                try
                {
                    return AjaxResult.CreateSucced(http.GetHttp(url));

                }
                catch (Exception ex)
                {

                    // Pre-incremented, so the failures see 1, 2 and 3 and retry after one second,
                    // while the fourth returns the exception message: four attempts in all.
                    if (++retryTimes < 1 + 3)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    return AjaxResult.CreateFaild<string>(ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// 下载订单详情
    /// </summary>
    public struct OrderDetailsDownloadResponse
    {
        /// <summary>
        /// Defaults to the enum's zero value when the struct is default-constructed;
        /// DownloadOrderDetail sets it explicitly.
        /// </summary>
        public OrdeResponseStatus Status { get; set; }

        /// <summary>
        /// Carries the error text on failure paths; left null on success.
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// Null unless Status is Succed, since DownloadOrderDetail assigns it only after every
        /// check passes.
        /// </summary>
        public TOBPOrder order { get; set; }
    }
}
