/*
 * Fetches one hosted shop's details through the Alipay open platform shop query-detail API and
 * supplies two fixed option lists for transaction flow type and mode. GetAlipayShopInfo builds the
 * request, runs it on AlipayClient cast to DefaultAopClient with the caller's token, and copies
 * the response onto an AlipayShopInfo. Failures come back as a false result with text in the
 * message ref parameter, not as exceptions. The list methods build a new list on each call, each
 * led by a "请选择" placeholder with an empty value.
 */
using System;
using System.Collections.Generic;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using Tiger.Utility;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Ixdenex.TOBPService.Client;
using System.ServiceModel;
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;
using Aop.Api.Domain;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
	internal partial class AlipayHelper
	{
		/// <summary>
		/// 获取托管门店信息
		/// </summary>
		internal bool GetAlipayShopInfo(string token, string shopID, out AlipayShopInfo shop, ref string message)
		{
			// Set first because an out parameter must be assigned on every path, including the
			// catch, so callers see null whenever false is returned.
			shop = null;
			try
			{
				AlipayOfflineMarketShopQuerydetailRequest request = new AlipayOfflineMarketShopQuerydetailRequest();

				// shopID goes into the JSON as a quoted string, as the shop_id of the other requests.
				request.BizContent = "{" +
						"\"shop_id\":\"" + shopID + "\"" +
						"}";

				// The token is the third argument with null as the second; if AlipayClient is not
				// a DefaultAopClient the cast throws and the catch below reports it.
				AlipayOfflineMarketShopQuerydetailResponse response = ((DefaultAopClient)AlipayClient).Execute(request, null, token);

				var code = response.Code;

				// Any code other than "10000", including a null code, is treated as failure.
				if (code != "10000")
				{
					// The message is replaced, not appended, and joins Code, Msg and SubMsg in
					// that order.
					message = "错误代码:" + response.Code + ";错误原因:" + response.Msg + ";详细信息:" + response.SubMsg + ";";

					return false;
				}

				AlipayShopInfo orderInfo = new AlipayShopInfo();

				orderInfo.ShopID = response.ShopId;
				orderInfo.ShopName = response.ShopName;
				orderInfo.ShopAddress = response.ShopAddress;
				// A null Wid becomes 0, but non-numeric text makes Convert throw, which ends in
				// the catch and returns false.
				orderInfo.Wid = response.Wid == null ? 0 : Convert.ToInt32(response.Wid);
				// Only the exact string "N" gives false; "Y", null or empty all give true, so a
				// missing IsCanceled reads as canceled.
				orderInfo.IsCanceled = response.IsCanceled == "N" ? false : true;
				orderInfo.Longitude = response.Longitude;
				orderInfo.Latitude = response.Latitude;
				orderInfo.Address = response.Address;
				orderInfo.Remark = response.Remark;
				orderInfo.MerchantShopId = response.MerchantShopId;
				orderInfo.ProvinceCode = response.ProvinceCode;
				orderInfo.CityCode = response.CityCode;
				orderInfo.CountryCode = response.CountryCode;
				orderInfo.ShopStatus = response.ShopStatus;
				orderInfo.BusinessId = response.BusinessId;
				orderInfo.HospitalType = response.HospitalType;
				orderInfo.AdministrationDepartment = response.AdministrationDepartment;
				orderInfo.LegalQualificationOfShop = response.LegalQualificationOfShop;
				orderInfo.HasReportDept = response.HasReportDept;
				orderInfo.IsCentralKitchen = response.IsCentralKitchen;
				orderInfo.FoodAddress = response.FoodAddress;
				orderInfo.FoodPermitCorpType = response.FoodPermitCorpType;
				orderInfo.HasIefcDept = response.HasIefcDept;
				orderInfo.BizCertNo = response.BizCertNo;
				orderInfo.BizCertIssueDate = response.BizCertIssueDate;
				orderInfo.BizCertExpireDate = response.BizCertExpireDate;
				orderInfo.ShopNature = response.ShopNature;
				orderInfo.FoodPermitItems = response.FoodPermitItems;
				orderInfo.FirstSyncSkuUpdateTime = response.FirstSyncSkuUpdateTime;
				orderInfo.FoodPermitNo = response.FoodPermitNo;
				orderInfo.FoodPermitIssueDate = response.FoodPermitIssueDate;
				orderInfo.FoodPermitExpireDate = response.FoodPermitExpireDate;
				orderInfo.IsIllegalTemporarySite = response.IsIllegalTemporarySite == "N" ? false : true;
				orderInfo.IllegalTemporarySitePenalty = response.IllegalTemporarySitePenalty;
				orderInfo.CateringServiceReport = response.CateringServiceReport;
				// Unlike the other Y/N flags, IsSelfSetShop also maps null or empty to false.
				orderInfo.IsSelfSetShop = response.IsSelfSetShop == "N" || String.IsNullOrEmpty(response.IsSelfSetShop) ? false : true;
				orderInfo.IsCaterForOutside = response.IsCaterForOutside == "N" ? false : true;
				orderInfo.HasLogistics = response.HasLogistics == "N" ? false : true;
				orderInfo.LogisticsManager = response.LogisticsManager;
				orderInfo.LogisticsManagerId = response.LogisticsManagerId;
				orderInfo.LogisticsManagerTel = response.LogisticsManagerTel;
				orderInfo.FrontCounterPhoto = response.FrontCounterPhoto;
				orderInfo.Audience = response.Audience;
				orderInfo.EquipmentUserRecord = response.EquipmentUserRecord;
				orderInfo.FlowPhoto = response.FlowPhoto;
				orderInfo.Layout = response.Layout;
				orderInfo.LocationPhoto = response.LocationPhoto;
				orderInfo.OperationAndEquipmentPhoto = response.OperationAndEquipmentPhoto;
				orderInfo.IndoorIDPhotoBack = response.IndoorIdphotoBack;
				orderInfo.IndoorIDPhotoFront = response.IndoorIdphotoFront;
				orderInfo.IndoorLicense = response.IndoorLicense;
				orderInfo.BankCardPhotoFront = response.BankCardPhotoFront;
				orderInfo.Branch = response.Branch;
				orderInfo.AccountName = response.AccountName;

				// shop is assigned only after every field has been copied, so an exception during
				// mapping still leaves it null.
				shop = orderInfo;

				return true;
			}
			catch (Exception ex)
			{
				// ex.ToString() puts the exception type and stack trace into the message, not just
				// its text.
				message = "获取门店信息失败:" + ex.ToString();

				return false;
			}
		}
		/// <summary>
		/// 交易方式
		/// </summary>
		internal List<ListSource> GetTransFlowType()
		{
			// The list order is the display order and does not follow the numeric values; the
			// empty Value of the placeholder marks that nothing was chosen.
			return new List<ListSource>
						{
							new ListSource { Name = "请选择", Value = "" },
							new ListSource { Name = "自定义", Value = "3" },
							new ListSource { Name = "支付宝账号", Value = "1" },
							new ListSource { Name = "支付宝账户ID", Value = "2" },
							new ListSource { Name = "其他", Value = "0" }
						};
		}
		/// <summary>
		/// 交易模式
		/// </summary>
		internal List<ListSource> GetTransFlowMode()
		{
			// Value holds the API's mode codes and Name the display label; here Value is written
			// before Name, unlike the list above.
			return new List<ListSource>
						{
							new ListSource { Name = "请选择", Value = "" },
							new ListSource { Value = "FACE_TO_FACE_PAYMENT", Name = "当面付" },
							new ListSource { Value = "BAR_CODE",Name="条码被扫" },
							new ListSource { Value = "WAVE_CODE", Name = "声波支付" },
							new ListSource { Value = "ALIPAYSCAN_CODE", Name = "统一扫一扫" },
							new ListSource { Value = "QR_CODE", Name = "二维码牌" },
							new ListSource { Value = "IS_EC_CODE", Name = "EC码" },
							new ListSource { Value = "CASHIER", Name = "统一收银台" }
						};
		}
	}
}
