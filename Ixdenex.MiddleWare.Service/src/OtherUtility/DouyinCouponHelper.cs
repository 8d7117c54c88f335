/*
 * Singleton helper that turns point-of-sale Douyin coupon requests into JSON posts to a configured
 * coupon service, and turns the replies back into the middleware's pay and cancel results.
 * Per-branch Douyin settings are read from the database on first use and cached in memory.
 * CouponVerify and CancelCouponVerify first look up the branch and check coupon_role;
 * CouponPayQuery skips that lookup. Verify and query share one state mapping: Fail becomes Fail,
 * Error becomes Exception, Pending becomes Pending, and any other state becomes Success with a
 * serialized CouponVerifyResponse. Cancel reads back the "verify_id|certificate_id" strings that a
 * successful verify produced.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Ixdenex.MiddleWare.Business;
using Dapper;
using System.Threading;
using Tiger.Utility;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility.Product;
using Ixdenex.Global;
using System;
using Ixdenex.MiddleWare.Models;
using System.Linq;
using IxdenexPayResult = Ixdenex.MiddleWare.Service.TigerPayResult;
using LogService = Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility {
	public class DouyinCouponHelper {
		/// <summary>
		/// Created eagerly when the class is first touched, and reached through Instance, so the
		/// branch cache and init flags are shared by all callers.
		/// </summary>
		static DouyinCouponHelper instance = new DouyinCouponHelper();

		public static DouyinCouponHelper Instance { get { return instance; } }

		/// <summary>
		/// Set only after the branch query succeeds; if the option read or the query throws, it
		/// stays false and the next call tries the load again.
		/// </summary>
		private bool initFlag = false;
		private bool douyinCouponOpenFlag = false;

		/// <summary>
		/// Starts as an empty dictionary, so lookups still work when the Douyin option is off and
		/// the table is never queried; every branch then resolves to null.
		/// </summary>
		private Dictionary<string, BranchInfo> branchCaches = new Dictionary<string, BranchInfo>();

		/// <summary>
		/// Shape of one goods entry in the itemString JSON; quantity and price arrive as strings
		/// and are parsed to decimals in CouponVerify.
		/// </summary>
		class item
		{
			public string goods_id { get; set; }
			public string goods_name { get; set; }
			public string quantity { get; set; }
			public string price { get; set; }
		}

		/// <summary>
		/// One row of Douyin settings per branch, filled by Dapper from the aliased columns in the
		/// branch query.
		/// </summary>
		class BranchInfo
		{
			public string branch_no { get; set; }
			public string account_id { get; set; }
			public string app_poi_code { get; set; }
			public bool coupon_role { get; set; }
			public bool eshop_role { get; set; }
			public bool is_agent_mode { get; set; }
		}

		#region 抖音券package类定义
		//抖音券请求
		class DouyinCouponVerifyRequest
		{
			/// <summary>
			/// Pos流水号
			/// </summary>
			public string serialNo { get; set; }
			/// <summary>
			/// 门店编号
			/// </summary>
			public string shopNo { get; set; }
			/// <summary>
			/// Pos流水单号
			/// </summary>
			public string sheet_no { get; set; }
			/// <summary>
			/// 抖音券码
			/// </summary>
			public string code { get; set; }
			/// <summary>
			/// 核销商品列表
			/// </summary>
			public CouponOrderItem[] items { get; set; }
			/// <summary>
			/// 交易金额
			/// </summary>
			public decimal orderAmount { get; set; }
			/// <summary>
			/// 抖音收银账号
			/// </summary>
			public string account_id { get; set; }
			/// <summary>
			/// 门店总部 POI ID
			/// </summary>
			public string poi_id { get; set; }
			/// <summary>
			/// 是否强行核销, true：强行核销 false：检测核销
			/// </summary>
			public bool forceVerfiy { get; set; }
			/// <summary>
			/// 是否整单核销, true：整单核销
			/// </summary>
			public bool isVerifyAll { get; set; }
			/// <summary>
			/// 是否代收, true：是
			/// </summary>
			public bool is_agent_mode { get; set; }
		}

		//抖音券响应
		struct DouyinCouponVerifyResponse
		{
			/// <summary>
			/// 返回状态
			/// </summary>
			public CouponResponseState State { get; set; }
			/// <summary>
			/// 信息
			/// </summary>
			public string Message { get; set; }
			/// <summary>
			/// 用券金额
			/// </summary>
			public decimal? MoneyUsed { get; set; }
			/// <summary>
			/// Copied unchanged into the generic response's discount field.
			/// </summary>
			public decimal Discount { get; set; }
			/// <summary>
			/// 用券商品列表
			/// </summary>
			public CouponVerifyItem[] ItemsUsed { get; set; }
			/// <summary>
			/// 用券号列表
			/// </summary>
			public CouponCancelInfo[] CopuonsUsed { get; set; }
			/// <summary>
			/// Converts the service reply into the generic verify response that is stored as
			/// extend_params on success.
			/// </summary>
			public CouponVerifyResponse CreateCouponVerifyResponse()
			{
				CouponVerifyResponse ret = new CouponVerifyResponse("抖音券核销");
				ret.moneyUsed = MoneyUsed;
				ret.itemsUsed = ItemsUsed;
				ret.discount = Discount;
				// Each used coupon is packed as "verify_id|certificate_id|origin_code"; for
				// example V1, C2 and X3 become "V1|C2|X3", and CancelCouponVerify later reads only
				// the first two parts.
				ret.copuonsUsed = CopuonsUsed == null ? null : CopuonsUsed.Select(x => string.Format("{0}|{1}|{2}", x.verify_id, x.certificate_id, x.origin_code)).ToArray();
				return ret;
			}
		}
		//抖音取消请求
		class DouyinCouponCancelRequest
		{
			/// <summary>
			/// 抖音收银账号, 需要与原核销请求中的收银员账户体系保持一致。
			/// </summary>
			public string account_id { get; set; }
			/// <summary>
			/// 门店编号。
			/// </summary>
			public string shopNo { get; set; }
			public string serialNo { get; set; }
			public CouponCancelInfo[] Coupons { get; set; }
		}
		class DouyinCouponVerifyQueryRequest
		{
			public string serialNo { get; set; }
			public string shopNo { get; set; }
			public string sheet_no { get; set; }
		}

		class CouponCancelInfo
		{
			/// <summary>
			/// 	抖音券码 origin_code
			/// </summary>
			public string origin_code { get; set; }
			/// <summary>
			/// 	抖音券核销流水号 verify_id
			/// </summary>
			public string verify_id { get; set; }
			/// <summary>
			/// 	本地身份证加密码（直连券的唯一标识）
			/// </summary>
			public string certificate_id { get; set; }
		}
		/// <summary>
		/// Reply to a cancel post; the two factories set only State and Message, leaving Results
		/// null.
		/// </summary>
		struct DouyinCouponCancelResponse
		{
			public static DouyinCouponCancelResponse CreateFaild(string errMsg)
			{
				DouyinCouponCancelResponse ret = default(DouyinCouponCancelResponse);
				ret.State = CouponCancelResponseState.Faild;
				ret.Message = errMsg;
				return ret;
			}

			public static DouyinCouponCancelResponse CreateError(string errMsg)
			{
				DouyinCouponCancelResponse ret = default(DouyinCouponCancelResponse);
				ret.State = CouponCancelResponseState.Error;
				ret.Message = errMsg;
				return ret;
			}
			/// <summary>
			/// 响应码
			/// </summary>
			public CouponCancelResponseState State { get; set; }
			/// <summary>
			/// 响应消息
			/// </summary>
			public string Message { get; set; }
			/// <summary>
			/// 只有State 是success时才有值
			/// </summary>
			public DouyinCouponCacnelResult[] Results { get; set; }

			public CouponCancelResponse CreateCouponCancelResponse()
			{
				CouponCancelResponse ret = new CouponCancelResponse();
				ret.state = State;
				ret.message = Message;
				// Each per-coupon result is keyed as "verify_id|certificate_id", matching the
				// first two parts of the strings sent to cancel.
				ret.results = Results == null ? null : Results.Select(x => new CouponCacnelResult() { state = x.State, message = x.Message, coupon = string.Format("{0}|{1}", x.verify_id, x.certificate_id) }).ToArray();
				return ret;
			}
		}
		struct DouyinCouponCacnelResult
		{
			/// <summary>
			/// 响应状态
			/// </summary>
			public CouponResponseState State { get; set; }
			/// <summary>
			/// 响应信息
			/// </summary>
			public string Message { get; set; }
			/// <summary>
			/// 抖音券核销流水号 verify_id
			/// 用于和第三方端做对应不可修改。
			/// </summary>
			public string verify_id { get; set; }
			public string certificate_id { get; set; }
		}
		#endregion




		/// <summary>
		/// Returns the cached settings for a branch, or null when the branch is unknown or the
		/// Douyin option is empty; the lookup key is case-sensitive.
		/// </summary>
		private BranchInfo GetCouyinBranch(string branchNo)
		{
			if (!initFlag)
			{
				// An empty or missing SHOP_DOUYIN_COUPON_CODE option turns off loading, so every
				// branch lookup then returns null.
				douyinCouponOpenFlag = !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue(Global.SharedConstant.Constant.SHOP_DOUYIN_COUPON_CODE, null));
				if (douyinCouponOpenFlag)
				{
					ProductType product = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
					string branchTable = "t_branch";
					// Both ERP-style products keep their branches in erp_branch; any other product
					// reads t_branch.
					if (product == ProductType.Ixdenex_ErpIndependent)
					{
						branchTable = "erp_branch";
					}
					else if (product == ProductType.In_Nanjing)
					{
						branchTable = "erp_branch";
					}
					string branchSql = "select branch_no, douyin_account_id account_id, douyin_shop_code app_poi_code, douyin_coupon_role coupon_role, douyin_eshop_role eshop_role, douyin_is_agent_mode is_agent_mode from {0}";
					using (var cnn = GlobalHelper._Global.GetDBHelper().GetConnection())
					{
						// ToDictionary throws if two rows share a branch_no; that exception
						// propagates to the caller, and initFlag stays false.
						branchCaches = cnn.Query<BranchInfo>(string.Format(branchSql, branchTable)).ToDictionary(x => x.branch_no, x => x);
					}
				}
				initFlag = true;
			}
			BranchInfo branchInfo;
			if (branchCaches.TryGetValue(branchNo, out branchInfo))
			{
				return branchInfo;
			}
			return null;
		}

		// 输出失败的结果
		private IxdenexPayResult CreateFaildResult(string msg)
		{
			IxdenexPayResult ret = new IxdenexPayResult();
			ret.State = PayResultState.Fail;
			ret.message = msg;
			return ret;
		}
		private IxdenexPayResult CreateExceptionResult(string msg)
		{
			IxdenexPayResult ret = new IxdenexPayResult();
			ret.State = PayResultState.Exception;
			ret.message = msg;
			return ret;
		}

		/// <summary>
		/// Redeems one coupon for a sheet. Config or input problems return Fail before any network
		/// call, and a failed post or parse returns Exception. Otherwise the service state is
		/// mapped to a pay result.
		/// </summary>
		public IxdenexPayResult CouponVerify(string sheetNo, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString, string extra)
		{

			BranchInfo branch = null;
			// Stays null until the post returns, so the error log shows a null response when the
			// request itself failed.
			string responseStr = null;
			TOBPExtraParam exParam = null;
			CouponOrderItem[] itemsParam = null;
			string util_requestStr = null;
			DouyinCouponVerifyResponse util_response;
			#region 抖音券包装， 转义成通用请求
			#region 尝试获取交易参数、直连券转义
			try
			{
				// Any exception from the branch load is turned into a Fail result naming the
				// branch.
				branch = GetCouyinBranch(branchNo);
			}
			catch (Exception ex)
			{
				return CreateFaildResult(string.Format("根据门店{0}获取配置参数异常{1}", branchNo, ex.Message));
			}
			if (branch == null)
			{
				return CreateFaildResult(string.Format("没有获取门店{0}配置参数", branchNo));
			}
			if (!branch.coupon_role)
			{
				return CreateFaildResult(string.Format("门店{0}未开通抖音券核销", branchNo));
			}

			// Extra parameters are optional; when they are absent, forceVerfiy defaults to false
			// below.
			if (!string.IsNullOrEmpty(extra))
			{
				try
				{
					exParam = Newtonsoft.Json.JsonConvert.DeserializeObject<TOBPExtraParam>(extra);
				}
				catch
				{
					return CreateFaildResult("抖音券核销: 获取交易额外参数出错");
				}
			}
			if (!string.IsNullOrEmpty(itemString))
			{
				try
				{
					// The outer catch covers malformed JSON; the inner catch covers bad entries,
					// such as a null goods_id or a non-numeric quantity or price.
					item[] itemsRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<item[]>(itemString);
					try
					{
						// decimal.Parse uses the current culture, so "1.5" parses only where "."
						// is the decimal separator.
						itemsParam = itemsRequest.Select(x => new CouponOrderItem() { itemNo = x.goods_id.Trim(), qty = decimal.Parse(x.quantity), price = decimal.Parse(x.price) }).ToArray();
					}
					catch
					{
						return CreateFaildResult("解析商品数据错误!");
					}
				}
				catch (Exception ex)
				{
					return CreateFaildResult("交易参数商品解析错误 " + ex.Message);
				}
			}
			DouyinCouponVerifyRequest request = new DouyinCouponVerifyRequest();
			request.sheet_no = sheetNo;
			request.items = itemsParam;
			request.code = userBarcode;
			request.orderAmount = amount;
			request.shopNo = branchNo;
			request.serialNo = CheckRegister._MainSerialNo;
			request.account_id = branch.account_id;
			request.poi_id = branch.app_poi_code;
			request.forceVerfiy = exParam == null ? false : exParam.force_verify;
			// The option defaults to TRUE_STRING, so a missing setting means whole-order
			// verification; any other stored value turns it off.
			request.isVerifyAll = GlobalHelper._Global.GetSysOptionValue(Global.SharedConstant.Constant.SHOP_DOUYIN_COUPON_VERIFYALL, Global.SharedConstant.Constant.TRUE_STRING) == Global.SharedConstant.Constant.TRUE_STRING;
			request.is_agent_mode = branch.is_agent_mode;
			util_requestStr = Newtonsoft.Json.JsonConvert.SerializeObject(request);
			#endregion
			#region 提交抖音请求
			try
			{
				// The version placeholder in the configured URL is replaced with V1; verify, query
				// and cancel all start from this same URL.
				string util_url = GlobalHelper._Global._MiddleWareArgs.DouyinCouponServiceUrl.Replace(DouyinCouponSharedConstant.DOUYIN_VERSION.Key, DouyinCouponSharedConstant.DOUYIN_VERSION.V1);
				responseStr = Global.HttpHelper.PostWebRequest(util_url, util_requestStr, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, util_url);
				//转换格式
				util_response = Newtonsoft.Json.JsonConvert.DeserializeObject<DouyinCouponVerifyResponse>(responseStr);
				// A reply without MoneyUsed is normalised to 0, so the serialized response never
				// carries null here.
				if (util_response.MoneyUsed == null)
				{
					util_response.MoneyUsed = 0;
				}
			}
			catch (Exception ex)
			{
				LogService.Logger.WritePayLog("DouyinCouponHelper", string.Format("接收数据:request={0}{1}response={2}{3}error={4}", util_requestStr, Environment.NewLine, responseStr, Environment.NewLine, ex));
				Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("DouyinCouponHelper", ex.ToString());
				// A failed redeem call reports Exception rather than Fail, because the coupon may
				// already be redeemed and its state is unknown.
				return CreateExceptionResult(ex.Message);
			}
			#endregion
			#endregion
			// Reached only after a successful post and parse; the failure path wrote its own log
			// entry with the exception.
			LogService.Logger.WritePayLog("DouyinCouponHelper", string.Format("接收数据:request={0} response={1}", util_requestStr, responseStr));

			#region 处理抖音返回值
			// Any state other than Fail, Error or Pending counts as success here.
			if (util_response.State == CouponResponseState.Fail)
			{
				return CreateFaildResult(util_response.Message);
			}
			if (util_response.State == CouponResponseState.Error)
			{
				IxdenexPayResult tmp = new IxdenexPayResult();
				tmp.State = PayResultState.Exception;
				tmp.message = util_response.Message;
				return tmp;
			}
			if (util_response.State == CouponResponseState.Pending)
			{
				IxdenexPayResult tmp = new IxdenexPayResult();
				tmp.State = PayResultState.Pending;
				tmp.message = util_response.Message == null ? "正在核销中" : util_response.Message;
				return tmp;
			}
			// On success the details go into extend_params as JSON, and message is left unset.
			string extendParamsStr = Newtonsoft.Json.JsonConvert.SerializeObject(util_response.CreateCouponVerifyResponse());
			IxdenexPayResult ret = new IxdenexPayResult();
			ret.State = PayResultState.Success;
			ret.extend_params = extendParamsStr;
			return ret;
			#endregion
		}
		/// <summary>
		/// Asks the service for the verification state of an earlier sheet. Only the serial number,
		/// branch and sheet are sent, with no branch lookup or role check, and the result is mapped
		/// exactly as in CouponVerify.
		/// </summary>
		public IxdenexPayResult CouponPayQuery(string branch_no, string sheetNo)
		{
			#region 第三方接口

			#region 抖音券包装， 转义成通用请求
			string responseStr = null;
			string url_query = null;
			string util_requestStr = null;
			DouyinCouponVerifyQueryRequest query_request = new DouyinCouponVerifyQueryRequest();
			query_request.serialNo = CheckRegister._MainSerialNo;
			query_request.shopNo = branch_no;
			query_request.sheet_no = sheetNo;
			util_requestStr = Newtonsoft.Json.JsonConvert.SerializeObject(query_request);

			DouyinCouponVerifyResponse util_response;
			try
			{
				string util_url = GlobalHelper._Global._MiddleWareArgs.DouyinCouponServiceUrl.Replace(DouyinCouponSharedConstant.DOUYIN_VERSION.Key, DouyinCouponSharedConstant.DOUYIN_VERSION.V1);
				// The query endpoint comes from replacing every "Query" in the URL with
				// "queryVerification". The match is case-sensitive, so a URL without that text is
				// posted unchanged.
				url_query = util_url.Replace("Query", "queryVerification");
				responseStr = Global.HttpHelper.PostWebRequest(url_query, util_requestStr, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, url_query);
				//转换并返回
				util_response = Newtonsoft.Json.JsonConvert.DeserializeObject<DouyinCouponVerifyResponse>(responseStr);
				if (util_response.MoneyUsed == null)
				{
					util_response.MoneyUsed = 0;
				}
			}
			catch (Exception ex)
			{
				LogService.Logger.WritePayLog("DouyinCouponHelper", string.Format("接收数据:request={0}{1}response={2}{3}error={4}", util_requestStr, Environment.NewLine, responseStr, Environment.NewLine, ex));
				Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("DouyinCouponHelper", ex.ToString());
				// As in CouponVerify, a transport or parse failure is reported as Exception rather
				// than Fail.
				return CreateExceptionResult(ex.Message);
			}
			#endregion


			LogService.Logger.WritePayLog("DouyinCouponHelper", string.Format("接收数据:request={0} response={1}", util_requestStr, responseStr));
			#endregion
			if (util_response.State == CouponResponseState.Fail)
			{
				return CreateFaildResult(util_response.Message);
			}
			if (util_response.State == CouponResponseState.Error)
			{
				IxdenexPayResult tmp = new IxdenexPayResult();
				tmp.State = PayResultState.Exception;
				tmp.message = util_response.Message;
				return tmp;
			}
			if (util_response.State == CouponResponseState.Pending)
			{
				IxdenexPayResult tmp = new IxdenexPayResult();
				tmp.State = PayResultState.Pending;
				tmp.message = util_response.Message == null ? "正在核销中" : util_response.Message;
				return tmp;
			}
			string extendParamsStr = Newtonsoft.Json.JsonConvert.SerializeObject(util_response.CreateCouponVerifyResponse());
			IxdenexPayResult ret = new IxdenexPayResult();
			ret.State = PayResultState.Success;
			ret.extend_params = extendParamsStr;
			return ret;
		}

		/// <summary>
		/// Reverses earlier verifications. Each request.coupons entry must hold at least
		/// "verify_id|certificate_id"; blank entries are skipped. Every failure here, including
		/// config problems, returns an Error-state response instead of throwing.
		/// </summary>
		public CouponCancelResponse CancelCouponVerify(CouponCancelRequest request)
		{
			#region 抖音券包装， 转义成通用请求
			string responseStr = null;
			var util_requestStr = "";
			#region 尝试获取交易参数、直连券转义
			BranchInfo branch;
			var cancelRequest = new DouyinCouponCancelRequest();
			// The serial number and shop are set before the branch check, but the request is used
			// only if all checks pass.
			cancelRequest.serialNo = CheckRegister._MainSerialNo;
			cancelRequest.shopNo = request.branch_no;
			try
			{
				branch = GetCouyinBranch(request.branch_no);
			}
			catch (Exception ex)
			{
				return CouponCancelResponse.CreateError(string.Format("根据门店{0}获取配置参数异常{1}", request.branch_no, ex.Message));
			}
			if (branch == null)
			{
				return CouponCancelResponse.CreateError(string.Format("没有获取门店{0}配置参数", request.branch_no));
			}
			if (!branch.coupon_role)
			{
				return CouponCancelResponse.CreateError(string.Format("门店{0}未开通抖音券核销", request.branch_no));
			}

			cancelRequest.account_id = branch.account_id;
			var cancelCoupons = new System.Collections.Generic.List<CouponCancelInfo>();
			var couponAndCerts = request.coupons;
			// If every entry is blank, an empty Coupons array is still posted.
			for (int i = 0; i < couponAndCerts.Length; i++)
			{
				var s = couponAndCerts[i];
				if (string.IsNullOrEmpty(s))
				{
					continue;
				}
				// RemoveEmptyEntries drops empty segments, so "V1||C2" splits into two parts but
				// "|C2" gives only one and is rejected.
				var couponCert = s.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				if (couponCert.Length < 2)
				{
					return CouponCancelResponse.CreateError("抖音券撤销: 券号格式错误");
				}
				// Any third part, such as the origin_code written by verify, is ignored here.
				cancelCoupons.Add(new CouponCancelInfo() { verify_id = couponCert[0], certificate_id = couponCert[1] });
			}
			cancelRequest.Coupons = cancelCoupons.ToArray();
			util_requestStr = Newtonsoft.Json.JsonConvert.SerializeObject(cancelRequest);
			#endregion
			#region 提交抖音请求
			DouyinCouponCancelResponse util_response;
			// Counts 503 failures: the first and second 503 sleep 50 ms and retry, and the third
			// gives up, so at most three posts are made.
			int trycount = 0;
			while (true)
			{
				try
				{
					string util_url = GlobalHelper._Global._MiddleWareArgs.DouyinCouponServiceUrl.Replace(DouyinCouponSharedConstant.DOUYIN_VERSION.Key, DouyinCouponSharedConstant.DOUYIN_VERSION.V1);
					responseStr = Global.HttpHelper.PostWebRequest(util_url, util_requestStr, System.Text.Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls, util_url);
					//转换
					util_response = Newtonsoft.Json.JsonConvert.DeserializeObject<DouyinCouponCancelResponse>(responseStr);
					break;
				}
				catch (Exception ex)
				{
					// Only exceptions whose message contains "(503)" are retried; any other
					// failure logs and returns Error on the first attempt.
					if (ex.Message.Contains(@"(503)"))
					{
						trycount++;
						if (trycount < 3)
						{
							Thread.Sleep(50);
							continue;
						}
					}
					LogService.Logger.WritePayLog("DouyinCouponHelper", string.Format("接收数据:request={0}{1}response={2}{3}error={4}", util_requestStr, Environment.NewLine, responseStr, Environment.NewLine, ex));
					return CouponCancelResponse.CreateError(ex.Message);
				}
			}
			#endregion
			#endregion
			LogService.Logger.WritePayLog("DouyinCouponHelper", string.Format("接收数据:request={0} response={1}", util_requestStr, responseStr));
			// The service's own state and message are passed through unchanged.
			return util_response.CreateCouponCancelResponse();
		}
	}


}
