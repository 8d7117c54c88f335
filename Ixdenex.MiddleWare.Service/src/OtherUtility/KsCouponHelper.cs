/*
 * Connects the middleware's coupon operations to a remote coupon service using JSON over HTTP
 * POST: redeeming coupons against a sale sheet, querying how a redemption ended, and cancelling
 * redemptions. Each public method first resolves the branch through GetKsBranch. On first use that
 * method loads branch records from the database into a dictionary, which every caller of the
 * singleton Instance then shares. An unknown branch is rejected before any request is sent.
 * Requests are built from private classes and serialized, and replies are parsed into private
 * response structs that convert themselves into the middleware's result types. Remote and parsing
 * errors are logged and mapped to Fail, Exception or Pending, so callers can tell a definite
 * refusal from an unknown outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using System.Threading;
using Newtonsoft.Json;
using LogService = Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 卡券中台(原卡券易)
    /// </summary>
    public class KsCouponHelper
    {
        /// <summary>
        /// The single shared instance. The branch cache and flags are fields on it, so every caller
        /// of Instance sees the same cache and load state.
        /// </summary>
        private static KsCouponHelper instance = new KsCouponHelper();
        /// <summary>
        /// Set after the first successful load attempt, whether or not the feature is enabled.
        /// Nothing in this class clears it, so this instance never sees branches added to the
        /// database later.
        /// </summary>
        private bool initFlag = false;
        /// <summary>
        /// Records whether the feature option was non-empty at first load. When it is false the
        /// cache stays empty, so every lookup returns null and every public method rejects the
        /// branch.
        /// </summary>
        private bool ksCouponOpenFlag = false;
        /// <summary>
        /// Keyed by branch_no. GetKsBranch replaces the whole dictionary in a single assignment
        /// rather than adding entries one by one.
        /// </summary>
        private Dictionary<string, BranchInfo> branchCaches = new Dictionary<string, BranchInfo>();

        public static KsCouponHelper Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Loads the cache lazily, then returns the cached branch or null. If the query or
        /// dictionary build throws, initFlag stays false and the next call tries the load again;
        /// every public method catches such exceptions and reports them as errors.
        /// </summary>
        private BranchInfo GetKsBranch(string branchNo){
            if(this.initFlag == false){
                // The feature counts as enabled only when the configured option value is
                // non-empty.
                this.ksCouponOpenFlag = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("", null));
                if (this.ksCouponOpenFlag)
                {
                    // The source table depends on the product type: HMDLB, HMNEW and every other
                    // product each get their own table name.
                    ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                    string branchTable;
                    if (productType == ProductType.HMDLB)
                    {
                        branchTable = "";
                    }
                    else if (productType == ProductType.HMNEW)
                    {
                        branchTable = "";
                    }
                    else
                    {
                        branchTable = "";
                    }

                    using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        // The chosen table name is formatted into the query text.
                        string sql = string.Format("", branchTable);
                        // ToDictionary throws on a duplicate or null branch_no. The exception
                        // leaves initFlag false and the old (empty) cache in place.
                        this.branchCaches = conn.Query<BranchInfo>(sql, null).ToDictionary(a => a.branch_no, a => a);
                    }
                }
                this.initFlag = true;
            }

            BranchInfo branch = null;
            // A null branchNo makes TryGetValue throw ArgumentNullException. The calling method's
            // try block catches it and returns an error.
            if (this.branchCaches.TryGetValue(branchNo, out branch))
            {
                return branch;
            }
            return null;
        }

        /// <summary>
        /// 生成错误结果对象
        /// </summary>
        private TigerPayResult CreateFaildResult(string msg)
        {
            // Fail means the operation definitely did not take place. It is used for validation
            // errors and for remote replies whose state is Failed.
            var result = new TigerPayResult();
            result.State = PayResultState.Fail;
            result.message = msg;

            return result;
        }

        /// <summary>
        /// 生成异常的结果对象
        /// </summary>
        private TigerPayResult CreateExceptionResult(string msg)
        {
            // Exception means the outcome is unknown, for example when the request was sent but no
            // readable reply came back. Callers can then query instead of assuming the coupon was
            // not used.
            var result = new TigerPayResult();
            result.State = PayResultState.Exception;
            result.message = msg;

            return result;
        }

        /// <summary>
        /// 核销优惠券
        /// </summary>
        public TigerPayResult CouponVerify(string sheetNo, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString, string extra)
        {
            BranchInfo branch;
            try
            {
                // Lookup errors become Fail, because nothing has been sent to the remote service
                // yet.
                branch = this.GetKsBranch(branchNo);
            }
            catch (Exception ex)
            {
                return this.CreateFaildResult(string.Format("CouponVerify-网点号{0}查询出现异常:{1}", branchNo, ex.Message));
            }

            // Null covers both a branch missing from the table and the feature being switched off.
            // A found branch must also have coupon_role set.
            if (branch == null)
            {
                return CreateFaildResult(string.Format("网点号:{0}不是卡券中台端口的网点.", branchNo));  
            }
            else if (!branch.coupon_role)
            {
                return CreateFaildResult(string.Format("网点号:{0}没有权限使用卡券端口.", branchNo));
            }

            TOBPExtraParam param = null;
            // extra is optional and only its force_verify flag is used. JSON that cannot be parsed
            // returns Fail before any request is sent.
            if (!string.IsNullOrEmpty(extra))
            {
                try
                {
                    param = JsonConvert.DeserializeObject<TOBPExtraParam>(extra);
                }
                catch
                {
                    return CreateFaildResult("");
                }
            }

            CouponOrderItem[] _orderItems = null;
            if (!string.IsNullOrEmpty(itemString))
            {
                item[] items;
                try
                {
                    items = JsonConvert.DeserializeObject<item[]>(itemString);
                }catch(Exception ex){
                    return CreateFaildResult("商品数据解析异常: "+ex.Message);
                }

                try{
                    // Example: {goods_id:" 1001 ", quantity:"2", price:"3.50"} becomes itemNo
                    // "1001", qty 2, price 3.50. A missing goods_id, or a quantity or price that
                    // decimal.Parse rejects under the current culture, throws here and becomes the
                    // Fail below. An itemString of JSON null also fails here, because items is
                    // then null.
                    _orderItems = items.Select(a=>new CouponOrderItem{itemNo = a.goods_id.Trim(), qty = decimal.Parse(a.quantity), price = decimal.Parse(a.price)}).ToArray();
                }catch{
                    return CreateFaildResult("卡券服务提交的商品存在缺少商品号、数量且该值无法解析为数值、价格且该值无法解析为数值");
                }
            }

            KsCouponVerifyRequest req = new KsCouponVerifyRequest();
            req.sheet_no = sheetNo;
            req.items = _orderItems;
            req.code = userBarcode;
            req.orderAmount = amount;
            req.shopNo = branchNo;
            req.serialNo = CheckRegister._MainSerialNo;
            req.ks_uid = branch.ks_uid;
            req.poi_id = branch.poi_id;
            // Defaults to false when no extra was supplied.
            req.forceVerfiy = param != null ? param.force_verify : false;
            
            string content = JsonConvert.SerializeObject(req);
            string reply =null;
            KsCouponVerifyResponse response;
            try
            {
                string url = string.Format("{0}/api/verify", "http://coupon-gateway.example:9020");
                // Posting and parsing share one try block, so network errors and a malformed reply
                // both take the Exception path rather than Fail.
                reply = HttpHelper.PostWebRequest(url, content, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                response = JsonConvert.DeserializeObject<KsCouponVerifyResponse>(reply);
                // Ensures the converted response always carries a number, with 0 standing in for
                // "nothing used". Because the response is a struct, this change applies to the
                // local copy that is converted later.
                if(response.MoneyUsed == null)response.MoneyUsed = 0m;
            }catch(Exception ex){
                LogService.Logger.WritePayLog("KsCouponHelper.CouponVerify", string.Format("请求参数:{0}{1}返回结果:{2}{3}异常:{4}", content, Environment.NewLine, reply, Environment.NewLine, ex));
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("KsCouponHelper.CouponVerify",ex.ToString());
                // The coupon may already be redeemed, so the outcome is reported as Exception, not Fail.
                return CreateExceptionResult(ex.Message);
            }
            // On this path the log records the request body and the raw reply together.
            LogService.Logger.WritePayLog("KsCouponHelper.CouponVerify", string.Format("请求参数:{0}返回结果:{1}", content, reply));

            // Any state other than Failed or Exception falls into the success branch below.
            if (response.State == CouponResponseState.Failed)
            {
                return CreateFaildResult(response.Message);
            }
            else if(response.State == CouponResponseState.Exception){
                TigerPayResult result = new TigerPayResult();
                result.State = PayResultState.Exception;
                result.message = response.Message;
                return result;
            }else{
                string extParam = JsonConvert.SerializeObject(response.CreateCouponVerifyResponse());
                var result = new TigerPayResult();
                result.State = PayResultState.Success;
                result.extend_params = extParam;
                return result;
            }
        }

        /// <summary>
        /// 查询优惠券核销结果
        /// </summary>
        public TigerPayResult CouponPayQuery(string branch_no, string sheetNo)
        {
            string url = string.Format("{0}/api/verify_query", "http://coupon-gateway.example:9020");
           BranchInfo branch;
            try
            {
                branch = this.GetKsBranch(branch_no);
            }
            catch (Exception ex)
            {
                return this.CreateFaildResult(string.Format("CouponVerify-网点号{0}查询出现异常:{1}", branch_no, ex.Message));
            }

            if (branch == null)
            {
                return CreateFaildResult(string.Format("网点号:{0}不是卡券中台端口的网点.", branch_no));
            }

            KsCouponVerifyQueryRequest req = new KsCouponVerifyQueryRequest();
            req.serialNo = CheckRegister._MainSerialNo;
            req.shopNo = branch_no;
            req.sheet_no = sheetNo;
            req.ks_uid = branch.ks_uid;
            string body = JsonConvert.SerializeObject(req);
            
            string reply = null;
            KsCouponVerifyResponse result;
            try
            {
                reply = HttpHelper.PostWebRequest(url, body, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                result = JsonConvert.DeserializeObject<KsCouponVerifyResponse>(reply);
                if (result.MoneyUsed == null) result.MoneyUsed = 0m;
            }catch(Exception ex){
                LogService.Logger.WritePayLog("KsCouponHelper.CouponPayQuery", string.Format("请求参数:{0}{1}返回结果:{2}{3}异常:{4}", body, Environment.NewLine, reply, Environment.NewLine, ex));
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("KsCouponHelper.CouponPayQuery",ex.ToString());
                return CreateExceptionResult(ex.Message);
            }
            LogService.Logger.WritePayLog("KsCouponHelper.CouponPayQuery", string.Format("请求参数:{0}返回结果:{1}", body, reply));

            if (result.State == CouponResponseState.Failed)
            {
                return CreateFaildResult(result.Message);
            }
            else if (result.State == CouponResponseState.Exception)
            {
                TigerPayResult re = new TigerPayResult();
                re.State = PayResultState.Exception;
                re.message = result.Message;
                return re;
            }
            else if (result.State == CouponResponseState.NotExists)
            {
                TigerPayResult re = new TigerPayResult();
                re.State = PayResultState.Pending;
                // Supplies a default message when the remote reply carries none.
                re.message = result.Message ?? "待支付";
                return re;
            }
            else
            {
                string extParam = JsonConvert.SerializeObject(result.CreateCouponVerifyResponse());
                var re = new TigerPayResult();
                re.State = PayResultState.Success;
                re.extend_params = extParam;
                return re;
            }
        }

        /// <summary>
        /// 取消优惠券核销
        /// </summary>
        /// <param name="request">取消请求</param>
        public CouponCancelResponse CancelCouponVerify(CouponCancelRequest request)
        {
            BranchInfo ksBranch;
            try
            {
                ksBranch = this.GetKsBranch(request.branch_no);
            }
            catch (Exception ex)
            {
                return CouponCancelResponse.CreateError(string.Format("CouponVerify-网点号{0}查询出现异常:{1}",request.branch_no, ex.Message));
            }

            if (ksBranch == null)
            {
                return CouponCancelResponse.CreateError(string.Format("网点号:{0}不是卡券中台端口的网点.", request.branch_no));
            }
            else if (ksBranch.coupon_role == false)
            {
                return CouponCancelResponse.CreateError(string.Format("网点号:{0}没有权限使用卡券端口.", request.branch_no));
            }

            KsCouponCancelRequest req = new KsCouponCancelRequest();
            req.serialNo = CheckRegister._MainSerialNo;
            req.shopNo = request.branch_no;
            req.ks_uid = ksBranch.ks_uid;
            List<KsCouponCancelInfo> list = new List<KsCouponCancelInfo>();

            string[] couponsString = request.coupons;
            for (int i = 0; i < couponsString.Length; i ++ )
            {
                string s = couponsString[i];
                // Null or empty entries are skipped. If every entry is empty, an empty Coupons
                // array is still sent.
                if (string.IsNullOrEmpty(s))
                {
                    continue;
                }
                // RemoveEmptyEntries means "V1||C9" still yields two parts, while "|C9" yields
                // only one. Parts after the second, as in "V1|C9|O5", are ignored.
                string[] array = s.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (array.Length < 2)
                {
                    // A single bad entry rejects the whole request before anything is sent, even
                    // if earlier entries were valid.
                    return CouponCancelResponse.CreateError("优惠券缺少核销记录号.");  //如果对方没传核销ID
                }

                list.Add(new KsCouponCancelInfo { verify_id = array[0], certificate_id = array[1] });
            }
            req.Coupons = list.ToArray();

            string body = JsonConvert.SerializeObject(req);
            string response = null;
            KsCouponCancelResponse result;
            string url = string.Format("{0}/api/verify_cancel", "http://coupon-gateway.example:9020");
            // Counts retries. Only exceptions whose message contains the fixed marker text are
            // retried.
            int retryTime = 0;
            while (true)
            {
                try
                {
                    response = HttpHelper.PostWebRequest(url, body, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, "application/json");
                    result = JsonConvert.DeserializeObject<KsCouponCancelResponse>(response);
                    break;
                }catch(Exception ex){
                    if(ex.Message.Contains("上次连接")){
                        retryTime ++;
                        // Allows three attempts in total, 50 ms apart. Trace: attempt 1 fails,
                        // retryTime 1, sleep; attempt 2 fails, retryTime 2, sleep; attempt 3
                        // fails, retryTime 3, so the loop logs and returns an error. Any other
                        // exception returns on the first failure.
                        if(retryTime < 3){
                            System.Threading.Thread.Sleep(50);
                            continue;
                        }
                    }
                    // Unlike the other two methods, this path writes only the pay log and no
                    // database error entry.
                    LogService.Logger.WritePayLog("KsCouponHelper.CancelCouponVerify", string.Format("请求参数:{0}{1}返回结果:{2}{3}异常:{4}", body, Environment.NewLine, response, Environment.NewLine, ex));
                    return CouponCancelResponse.CreateError(ex.Message);
                }
            }
            LogService.Logger.WritePayLog("KsCouponHelper.CancelCouponVerify", string.Format("请求参数:{0}返回结果:{1}",body,response));

            // The remote state, message and per-coupon results are passed through without further
            // interpretation.
            return result.CreateCouponCancelResponse();
        }

        /// <summary>
        /// 卡券易请求/响应数据结构
        /// </summary>
        private class item
        {
            /// <summary>
            /// Fields stay strings as received from the caller. CouponVerify trims and parses them
            /// into CouponOrderItem.
            /// </summary>
            public string goods_id { get; set; }
            public string goods_name { get; set; }
            public string quantity { get; set; }
            public string price { get; set; }
        }

        /// <summary>
        /// 卡券易端口网点
        /// </summary>
        private class BranchInfo
        {
            /// <summary>
            /// 网点号
            /// </summary>
            public string branch_no{get;set;}
            /// <summary>
            /// 卡券易UID
            /// </summary>
            public string ks_uid { get; set; }
            /// <summary>
            /// 卡券易位置ID
            /// </summary>
            public string poi_id { get; set; }
            /// <summary>
            /// 是否有卡券权限
            /// </summary>
            public bool coupon_role { get; set; }
            /// <summary>
            /// 是否有购物券权限
            /// </summary>
            public bool eshop_role { get; set; }
        }

        /// <summary>
        /// 卡券核销请求
        /// </summary>
        private class KsCouponVerifyRequest
        {
            public string serialNo { get; set; }
            public string shopNo { get; set; }
            public string sheet_no { get; set; }
            public string code { get; set; }
            public CouponOrderItem[] items { get; set; }
            public decimal orderAmount { get; set; }
            public string ks_uid { get; set; }
            public string poi_id { get; set; }
            /// <summary>
            /// The remote service receives this property under exactly this spelling.
            /// </summary>
            public bool forceVerfiy { get; set; }
        }

        /// <summary>
        /// 卡券核销响应
        /// </summary>
        private struct KsCouponVerifyResponse
        {
            /// <summary>
            /// Deserialized from the reply, then mapped to success, failure, exception or pending
            /// by the public methods.
            /// </summary>
            public CouponResponseState State { get; set; }
            public string Message { get; set; }
            public decimal? MoneyUsed { get; set; }
            public decimal Discount { get; set; }
            public CouponVerifyItem[] ItemsUsed { get; set; }
            public KsCouponCancelInfo[] CopuonsUsed { get; set; }
            
            /// <summary>
            /// Each used coupon is flattened into "verify_id|certificate_id|origin_code". For
            /// example, V1, C9, O5 gives "V1|C9|O5". Passed back to CancelCouponVerify, that string
            /// splits into three parts, and the first two become the cancel keys.
            /// </summary>
            public CouponVerifyResponse CreateCouponVerifyResponse(){
                var result =new CouponVerifyResponse("卡券中台")
                {
                    moneyUsed = MoneyUsed,
                    itemsUsed = ItemsUsed,
                    discount = Discount,
                    copuonsUsed = CopuonsUsed == null ? null : CopuonsUsed.Select(a=>string.Format("{0}|{1}|{2}", a.verify_id, a.certificate_id, a.origin_code)).ToArray()
                };

                return result;
            }
        }

        /// <summary>
        /// 卡券核销查询请求
        /// </summary>
        private class KsCouponVerifyQueryRequest
        {
            public string serialNo { get; set; }
            public string shopNo { get; set; }
            public string sheet_no { get; set; }
            public string ks_uid { get; set; }
        }

        /// <summary>
        /// 卡券取消核销请求
        /// </summary>
        private class KsCouponCancelRequest
        {
            public string serialNo { get; set; }
            public string shopNo { get; set; }
            public string ks_uid { get; set; }
            /// <summary>
            /// 取消核销的优惠券(核销ID+密钥方式)
            /// </summary>
            public KsCouponCancelInfo[] Coupons { get; set; }
        }

        /// <summary>
        /// Shared by the cancel request and the verify response, so the identifiers returned by a
        /// redemption can be sent back to cancel it.
        /// </summary>
        private class KsCouponCancelInfo
        {
            public string origin_code { get; set; }
            /// <summary>
            /// 优惠券核销记录号, 支持部分撤销
            /// </summary>
            public string verify_id { get; set; }
            /// <summary>
            /// 优惠券密
            /// </summary>
            public string certificate_id { get; set; }
        }

        /// <summary>
        /// 卡券取消核销相应
        /// </summary>
        private struct KsCouponCancelResponse
        {
            public CouponCancelResponseState State { get; set; }
            public string Message { get; set; }
            public KsCouponCacnelResult[] Results { get; set; }

            public CouponCancelResponse CreateCouponCancelResponse()
            {
                CouponCancelResponse result = new CouponCancelResponse();
                result.state = this.State;
                result.message = this.Message;
                // Each per-coupon result becomes "verify_id|certificate_id", the same form
                // CancelCouponVerify accepts as input. A null Results stays null.
                result.results = this.Results == null ? null : this.Results.Select(a =>new CouponCacnelResult {state = a.State, message = a.Message, coupon = string.Format("{0}|{1}", a.verify_id, a.certificate_id) }).ToArray();
                return result;
            }
        }

        /// <summary>
        /// One coupon's outcome within a cancel reply, identified by the same two keys that were
        /// sent in the request.
        /// </summary>
        private class KsCouponCacnelResult
        {
            public CouponResponseState State { get; set; }
            public string Message { get; set; }
            public string verify_id { get; set; }
            public string certificate_id { get; set; }
        }
    }
}
