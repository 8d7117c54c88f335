/*
 * Verifies, queries and reverses coupon redemptions for a store by posting JSON to a remote coupon
 * service, then turns its replies into pay results or cancel responses. All three public methods
 * first resolve the caller's branch through GetAliBranch. On its first call, GetAliBranch reads
 * the AliCouponOpen option and, if it is set, loads the alipay_branch table into a dictionary
 * cache keyed by branch_no; later calls only read that cache. CouponVerify and CancelCouponVerify
 * also require the branch's coupon_role flag, while CouponPayQuery only needs the branch to exist.
 * Each outgoing request carries the shared main serial number and the branch's ali_shop_id, and
 * the nested classes and structs mirror the service's request and reply JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;
using Ixdenex.Global;
using IxdenexPayResult = Ixdenex.MiddleWare.Service.TigerPayResult;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 支付宝券核销
    /// </summary>
    public class AliCouponHelper
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static AliCouponHelper instance = new AliCouponHelper();

        /// <summary>
        /// 单例
        /// </summary>
        public static AliCouponHelper Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 是否已初始化
        /// </summary>
        bool initFlag = false;
        /// <summary>
        /// 支付宝券核销功能开启的标示
        /// </summary>
        bool aliCouponOpenFlag = false;

        /// <summary>
        /// 支付宝门店信息
        /// </summary>
        Dictionary<string, BranchInfo> branchCaches = new Dictionary<string, BranchInfo>();


        /// <summary>
        /// 获取支行门店信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        BranchInfo GetAliBranch(string branchNo)
        {

            // The load runs only until it completes once. initFlag is set even when the option is
            // off, so the option is not read again for the life of this instance. If the database
            // query throws, execution never reaches the line that sets initFlag, so the next
            // lookup tries again.
            if (!initFlag)
            {
                // Any non-empty option value counts as on. A null or empty value leaves the cache
                // empty, so every lookup returns null and callers report the branch as not
                // configured.
                aliCouponOpenFlag = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("AliCouponOpen", null));

                if (aliCouponOpenFlag)
                {
                    var language = "Business";
                    if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.Urdp)
                    {
                        language = "Urdp";
                    }
                    else if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.Referral)
                    {
                        language = "Referral";
                    }

                    // The using block disposes the connection as soon as the rows are read.
                    using (var conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        var query = string.Format("select branch_no, ali_shop_id, coupon_role from alipay_branch (nolock)", language);
                        // Dapper maps the selected columns to BranchInfo properties by name.
                        // ToDictionary throws if a branch_no repeats or is null; that exception
                        // propagates to the caller and the cache stays unchanged.
                        var result = conn.Query<BranchInfo>(query).ToDictionary(e => e.branch_no, e => e);
                        // The whole cache is replaced in a single assignment rather than merged
                        // entry by entry.
                        branchCaches = result;
                    }
                }

                //初始化完成
                initFlag = true;
            }

            // A branch missing from the cache gives null. A null branchNo makes TryGetValue throw,
            // and callers catch that as a lookup failure.
            if (branchCaches.TryGetValue(branchNo, out var item))
                return item;

            return null;
        }
        /// <summary>
        /// 创建一个失败结果的PayResult对象
        /// </summary>
        /// <param name="msg">错误信息</param>
        /// <returns>PayResult对象</returns>
        IxdenexPayResult CreateFaildResult(string msg)
        {
            // Fail marks a definite rejection where nothing was redeemed.
            return new IxdenexPayResult() { State = PayResultState.Fail, message = msg };
        }
        /// <summary>
        /// 创建一个异常结果的PayResult对象
        /// </summary>
        /// <param name="msg">错误信息</param>
        /// <returns>PayResult对象</returns>
        IxdenexPayResult CreateExceptionResult(string msg)
        {
            // Exception marks an outcome that could not be determined, as distinct from a
            // rejection.
            return new IxdenexPayResult() { State = PayResultState.Exception, message = msg };
        }
        /// <summary>
        /// 卡券核销
        /// </summary>
        /// <param name="sheetNo">单据号</param>
        /// <param name="amount">金额</param>
        /// <param name="userBarcode">批次号</param>
        /// <param name="cashierNo">调用人编号</param>
        /// <param name="branchNo">门店编号</param>
        /// <param name="terminalID">终端编号</param>
        /// <param name="itemString">下单商品数据 json 格式 <![CDATA[[ { "goods_id": "", "quantity": "", "price": "" } ]]]></param>
        /// <param name="extra">扩展参数</param>
        /// <returns></returns>
        public IxdenexPayResult CouponVerify(string sheetNo, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString, string extra)
        {

            #region Check
            //检查门店是否支持券核销
            BranchInfo branch = null;
            // Any error from the lazy load or the lookup becomes a Fail result here, so no request
            // has been sent to the coupon service.
            try
            {
                branch = GetAliBranch(branchNo);
            }
            catch (Exception ex)
            {
                return CreateFaildResult($"查询门店:[{branchNo}]信息异常:" + ex.Message);
            }

            if (branch == null)
                return CreateFaildResult($"门店[{branchNo}]未配置支付宝门店");
            // A branch that is configured but lacks coupon_role cannot verify coupons. Only the
            // query path skips this check.
            if (!branch.coupon_role)
                return CreateFaildResult($"门店[{branchNo}]无支付宝券核销权限");

            #endregion
            //参数类型化

            TOBPExtraParam extraParam = null;
            // An empty extra means no options, so force verify stays off. Malformed JSON returns
            // Fail before any request is made.
            if (!string.IsNullOrEmpty(extra))
            {
                try
                {
                    extraParam = JsonConvert.DeserializeObject<TOBPExtraParam>(extra);
                }
                catch
                {
                    return CreateFaildResult($"额外参数类型转换失败");
                };
            }

            CouponOrderItem[] itemData = null;
            // The item list is optional; when itemString is null or empty, items is sent as null.
            if (!string.IsNullOrEmpty(itemString))
            {
                item[] items = null;
                try
                {
                    // A JSON literal null deserializes to a null array. The Select below then
                    // throws, and that exception is caught as a conversion failure.
                    items = JsonConvert.DeserializeObject<item[]>(itemString);
                }
                catch (Exception ex)
                {
                    return CreateFaildResult($"订单类型转换失败:" + ex.Message);
                }
                try
                {
                    // Each string field is parsed into the typed order item. For example, goods_id
                    // " A1 ", quantity "2" and price "3.50" become itemNo "A1", qty 2 and price
                    // 3.50. A missing goods_id, or a number that decimal.Parse rejects under the
                    // current culture, aborts the whole list with a Fail result.
                    itemData = items.Select(e => new CouponOrderItem
                    {
                        itemNo = e.goods_id.Trim(),
                        qty = decimal.Parse(e.quantity),
                        price = decimal.Parse(e.price)
                    }).ToArray();
                }
                catch
                {
                    return CreateFaildResult($"订单类型转换失败");
                }
            }


            //请求支付宝
            var request = new aliCouponVerifyRequest
            {
                sheet_no = sheetNo,
                items = itemData,
                code = userBarcode,
                orderAmount = amount,
                shopNo = branchNo,
                serialNo = BLL.CheckRegister._MainSerialNo,
                ali_shop_id = branch.ali_shop_id,
                forceVerfiy = extraParam?.force_verify == true

            };
            var response = "";

            // forceVerfiy in the serialized request is true only when extra carried force_verify
            // set to true; a missing extra or a false flag both give false.
            var reqJson = JsonConvert.SerializeObject(request);

            aliCouponVerifyResponse data;
            try
            {
                // Any transport error or unparsable reply lands in the catch below. response stays
                // empty there if the post itself threw.
                response = Ixdenex.Global.HttpHelper.PostWebRequest(string.Format("{0}/coupon/verify", "http://coupon-service.example"), reqJson, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");

                data = Newtonsoft.Json.JsonConvert.DeserializeObject<aliCouponVerifyResponse>(response);

                // A missing MoneyUsed becomes 0, so a success result always carries an amount.
                // data is a local struct, so this assignment changes that local directly.
                data.MoneyUsed = data.MoneyUsed ?? 0;
            }
            catch (Exception ex)
            {
                // Both the request and any received reply text are written to the pay log, and the
                // exception is also stored in the database error log.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝卡券核销:", $"请求:{reqJson}{Environment.NewLine}响应:{response}{Environment.NewLine}异常:{ex}");
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("支付宝卡券核销:", ex.ToString());
                // A verify that cannot be completed leaves the outcome unknown, so it is reported
                // as Exception, the same as the query below, and the caller can query again.
                return CreateExceptionResult(ex.Message);
            }

            // The normal request/response log entry is written only after the reply parsed.
            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝卡券核销请求:", $"请求:{reqJson} 响应:{response}");

            //30.返回
            if (data.State == CouponResponseState.Fail)
            {
                //失败直接返回
                return CreateFaildResult(data.Message);

            }
            else if (data.State == CouponResponseState.Exception)
            {
                //返回异常
                return new IxdenexPayResult() { State = PayResultState.Exception, message = data.Message };
            }
            else
            {
                // Every state other than Fail or Exception reaches this branch and is treated as a
                // success.
                var result = data.CreateCouponVerifyResponse();

                // The converted verify details travel as JSON in extend_params; message is left
                // unset on success.
                var payResult = new IxdenexPayResult() { State = PayResultState.Success, extend_params = JsonConvert.SerializeObject(result) };

                return payResult;
            }

        }

        /// <summary>
        /// 支付宝卡券查询
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        public IxdenexPayResult CouponPayQuery(string branch_no, string sheetNo)
        {
            //请求支付宝
            var request = new aliCouponVerifyQueryRequest
            {
                serialNo = BLL.CheckRegister._MainSerialNo,
                shopNo = branch_no,
                sheet_no = sheetNo


            };

            #region ali_shop_id
            // The query only needs a configured branch. coupon_role is not checked here, so
            // redemption results remain readable for a branch without verify rights.
            BranchInfo branch = null;
            try
            {
                branch = GetAliBranch(branch_no);
            }
            catch (Exception ex)
            {
                return CreateFaildResult($"查询门店:[{branch_no}]信息异常:" + ex.Message);
            }
            if (branch == null)
                return CreateFaildResult($"门店[{branch_no}]未配置支付宝门店");
            // ali_shop_id is filled in after the request is built, because the branch is only
            // looked up once the request object exists.
            request.ali_shop_id = branch.ali_shop_id;
            #endregion

            var reqJson = JsonConvert.SerializeObject(request);

            var response = "";

            aliCouponVerifyResponse data;
            try
            {
                // The query reuses the verify reply type, so its states and conversion match
                // CouponVerify.
                response = Ixdenex.Global.HttpHelper.PostWebRequest(string.Format("{0}/coupon/query", "http://coupon-service.example"), reqJson, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");


                data = Newtonsoft.Json.JsonConvert.DeserializeObject<aliCouponVerifyResponse>(response);

                data.MoneyUsed = data.MoneyUsed ?? 0;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝卡券核销查询:", $"请求:{reqJson}{Environment.NewLine}响应:{response}{Environment.NewLine}异常:{ex}");
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("支付宝卡券核销查询:", ex.ToString());
                return CreateExceptionResult(ex.Message);
            }

            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝卡券核销查询请求:", $"请求:{reqJson} 响应:{response}");

            // NotFound maps to Pending, meaning the service has no result yet for this sheet. A
            // default message is used when the reply has none.
            if (data.State == CouponResponseState.NotFound)
            {
                //返回待支付
                return new IxdenexPayResult() { State = PayResultState.Pending, message = data.Message ?? $"数据请求中" };
            }
            else if (data.State == CouponResponseState.Fail)
            {
                //失败直接返回
                return CreateFaildResult(data.Message);

            }
            else if (data.State == CouponResponseState.Exception)
            {
                //返回异常
                return new IxdenexPayResult() { State = PayResultState.Exception, message = data.Message };
            }
            else
            {
                // The same conversion as CouponVerify is used, so callers read the same
                // extend_params shape from either call.
                var response2 = data.CreateCouponVerifyResponse();
                var result2 = new IxdenexPayResult() { State = PayResultState.Success, extend_params = JsonConvert.SerializeObject(response2) };
                return result2;
            }
        }

        /// <summary>
        /// 支付宝券核销冲正
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public CouponCancelResponse CancelCouponVerify(CouponCancelRequest request)
        {

            #region ali_shop_id
            BranchInfo branch = null;
            try
            {
                // Cancelling applies the same branch and coupon_role checks as verifying.
                branch = GetAliBranch(request.branch_no);
            }
            catch (Exception ex)
            {
                return (CouponCancelResponse)CouponCancelResponse.CreateError($"查询门店:[{request.branch_no}]信息异常:" + ex.Message);
            }
            if (branch == null)
                return (CouponCancelResponse)CouponCancelResponse.CreateError($"门店[{request.branch_no}]未配置支付宝门店");
            if (!branch.coupon_role)
                return (CouponCancelResponse)CouponCancelResponse.CreateError($"门店[{request.branch_no}]无支付宝券核销权限");
            #endregion

            var aliCancelRequest = new aliCouponCancelRequest
            {
                serialNo = BLL.CheckRegister._MainSerialNo,
                shopNo = request.branch_no,
                ali_shop_id = branch.ali_shop_id

            };
            var cancels = new List<aliCouponCancelInfo>();
            // Each coupon string must hold at least "verify_id|certificate_id", the form
            // CreateCouponVerifyResponse produces; a third origin_code part is ignored. For
            // example, "V1|C1|888" gives verify_id V1 and certificate_id C1. Null or empty entries
            // are skipped.
            foreach (var coupon in request.coupons)
            {

                if (string.IsNullOrEmpty(coupon))
                    continue;
                // RemoveEmptyEntries drops empty parts, so "V1||C1" still yields V1 and C1. A
                // string with only one part rejects the whole cancel.
                var arry = coupon.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (arry.Length < 2)
                    return (CouponCancelResponse)CouponCancelResponse.CreateError("冲正券码格式错误");
                cancels.Add(new aliCouponCancelInfo { verify_id = arry[0], certificate_id = arry[1] });
            }

            // If every entry was empty, an empty Coupons array is still sent.
            aliCancelRequest.Coupons = cancels.ToArray();

            var reqJson = JsonConvert.SerializeObject(aliCancelRequest);

            //发送请求
            //请求支付宝
            var response = "";
            // repeatCount counts attempts, including the first one.
            var repeatCount = 0;
            aliCouponCancelResponse data;
            // The loop retries only when the exception message contains "ConnectFailure", at most
            // three attempts in total, with 50 ms between them. For example, if attempts 1 and 2
            // hit ConnectFailure they are retried; a third failure leaves repeatCount at 3, which
            // fails the < 3 test, so the error is logged and returned. Any other error returns on
            // the first try.
            while (true)
            {
                try
                {
                    repeatCount++;

                    response = Ixdenex.Global.HttpHelper.PostWebRequest(string.Format("{0}/coupon/cancel", "http://coupon-service.example"), reqJson, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");

                    data = Newtonsoft.Json.JsonConvert.DeserializeObject<aliCouponCancelResponse>(response);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("ConnectFailure") && repeatCount < 3)
                    {
                        System.Threading.Thread.Sleep(50);
                        continue;
                    }
                    Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝卡券核销冲正:", $"请求:{reqJson}{Environment.NewLine}响应:{response}{Environment.NewLine}异常:{ex}");
                    return (CouponCancelResponse)CouponCancelResponse.CreateError(ex.Message);
                }
                // The loop exits only after a successful post and parse.
                break;
            }

            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝卡券核销冲正请求:", $"请求:{reqJson} 响应:{response}");

            // Per-coupon results are rebuilt as "verify_id|certificate_id", matching the strings
            // the caller passed in.
            return data.CreateCouponCancelResponse();
        }



        /// <summary>
        /// 订单详情
        /// </summary>
        class item
        {
            /// <summary>
            /// The property names match the item JSON keys. quantity and price stay as strings and
            /// are parsed later in CouponVerify.
            /// </summary>
            public string goods_id { get; set; }
            public string goods_name { get; set; }
            public string quantity { get; set; }
            public string price { get; set; }
        }
        /// <summary>
        /// 支付宝门店
        /// </summary>
        class BranchInfo
        {
            /// <summary>
            /// 自有门店Id
            /// </summary>
            public string branch_no { get; set; }
            /// <summary>
            /// 支付宝门店Id
            /// </summary>
            public string ali_shop_id { get; set; }
            /// <summary>
            /// 券核销权限
            /// </summary>
            public bool coupon_role { get; set; }
            /// <summary>
            /// 线上门店权限
            /// </summary>
            public bool eshop_role { get; set; }

        }
        /// <summary>
        /// 支付宝券核销请求对象
        /// </summary>
        class aliCouponVerifyRequest
        {
            /// <summary>
            /// 序列号
            /// </summary>
            public string serialNo { get; set; }
            /// <summary>
            /// 门店编号
            /// </summary>
            public string shopNo { get; set; }
            /// <summary>
            /// 销售单号
            /// </summary>
            public string sheet_no { get; set; }
            /// <summary>
            /// 关联编码
            /// </summary>
            public string code { get; set; }
            /// <summary>
            /// 商品数据
            /// </summary>
            public CouponOrderItem[] items { get; set; }
            /// <summary>
            /// 订单总金额
            /// </summary>
            public decimal orderAmount { get; set; }
            /// <summary>
            /// 支付宝门店编号
            /// </summary>
            public string ali_shop_id { get; set; }
            /// <summary>
            /// 是否强制核销
            /// </summary>
            public bool forceVerfiy { get; set; }
        }
        /// <summary>
        /// 支付宝券核销返回对象
        /// </summary>
        struct aliCouponVerifyResponse
        {
            /// <summary>
            /// 状态
            /// </summary>
            public CouponResponseState State { get; set; }
            /// <summary>
            /// 提示
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// 实际支付金额
            /// </summary>
            public decimal? MoneyUsed { get; set; }
            /// <summary>
            /// 优惠金额
            /// </summary>
            public decimal Discount { get; set; }
            /// <summary>
            /// 核销的商品信息
            /// </summary>
            public CouponVerifyItem[] ItemsUsed { get; set; }
            /// <summary>
            /// 支付宝券便码
            /// </summary>
            public aliCouponCancelInfo[] CopuonsUsed { get; set; }
            /// <summary>
            /// 创建返回对象
            /// </summary>
            /// <returns></returns>
            public CouponVerifyResponse CreateCouponVerifyResponse()
            {
                // The label passed to the constructor identifies the response as coming from
                // coupon verification.
                var response = new CouponVerifyResponse("支付宝券核销");

                // Callers have already replaced a null MoneyUsed with 0 before this runs.
                response.moneyUsed = MoneyUsed;
                response.itemsUsed = ItemsUsed;
                response.discount = Discount;

                // Each used coupon becomes "verify_id|certificate_id|origin_code", and its first
                // two parts are what CancelCouponVerify reads back. For example, V1, C1 and 888
                // give "V1|C1|888". A null CopuonsUsed yields a null array.
                response.copuonsUsed = CopuonsUsed?.Select(e => $"{e.verify_id}|{e.certificate_id}|{e.origin_code}").ToArray();

                return response;
            }

        }
        /// <summary>
        /// 支付宝查询接口提交的对象
        /// </summary>
        class aliCouponVerifyQueryRequest
        {
            /// <summary>
            /// 序列号
            /// </summary>
            public string serialNo { get; set; }
            /// <summary>
            /// 门店编号
            /// </summary>
            public string shopNo { get; set; }
            /// <summary>
            /// 销售单号
            /// </summary>
            public string sheet_no { get; set; }
            /// <summary>
            /// 支付宝门店Id
            /// </summary>
            public string ali_shop_id { get; set; }

        }
        /// <summary>
        /// 支付宝冲正请求对象
        /// </summary>
        class aliCouponCancelRequest
        {
            /// <summary>
            /// 序列号
            /// </summary>
            public string serialNo { get; set; }
            /// <summary>
            /// 门店编号
            /// </summary>
            public string shopNo { get; set; }
            /// <summary>
            /// 支付宝门店编码
            /// </summary>
            public string ali_shop_id { get; set; }
            /// <summary>
            /// 请求冲正的优惠券
            /// </summary>
            public aliCouponCancelInfo[] Coupons { get; set; }

        }

        /// <summary>
        /// This type is used both inside the verify reply and as an entry of the cancel request;
        /// only the cancel request leaves origin_code unset.
        /// </summary>
        class aliCouponCancelInfo
        {
            /// <summary>
            /// 支付宝券码
            /// </summary>
            public string origin_code { get; set; }
            /// <summary>
            /// 核销Id
            /// </summary>
            public string verify_id { get; set; }
            /// <summary>
            /// 码Id
            /// </summary>
            public string certificate_id { get; set; }
        }
        /// <summary>
        /// The overall cancel outcome uses CouponCancelResponseState, while each entry in Results
        /// carries a CouponResponseState.
        /// </summary>
        struct aliCouponCancelResponse
        {
            /// <summary>
            /// 状态
            /// </summary>
            public CouponCancelResponseState State { get; set; }
            /// <summary>
            /// 消息
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// 返回集
            /// </summary>
            public aliCouponCacnelResult[] Results { get; set; }

            public CouponCancelResponse CreateCouponCancelResponse()
            {

                // A null Results gives null results; each entry keeps its own state and message.
                return new CouponCancelResponse
                {
                    state = State,
                    message = Message,
                    results = Results?.Select(e => new CouponCacnelResult { state = e.State, message = e.Message, coupon = $"{e.verify_id}|{e.certificate_id}" })
                        .ToArray()
                };

            }
        }
        /// <summary>
        /// This class holds the service's outcome for one coupon of a cancel request, identified by
        /// the same verify_id and certificate_id pair that was sent.
        /// </summary>
        class aliCouponCacnelResult
        {
            /// <summary>
            /// 状态
            /// </summary>
            public CouponResponseState State { get; set; }
            /// <summary>
            /// 消息
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// 核销Id
            /// </summary>
            public string verify_id { get; set; }
            /// <summary>
            /// 码Id
            /// </summary>
            public string certificate_id { get; set; }

        }


    }
}
