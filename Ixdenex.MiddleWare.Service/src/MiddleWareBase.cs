/*
 * Exposes the service's IMiddleWare operations and hands nearly every call to a business helper,
 * returning that helper's reply unchanged. Brand, unit, supplier, item, order and flow calls go to
 * PELVORAPortHelper, and VIP card calls go to VipCardHelper or ElementaryHelper. Some VIP
 * operations first pass through three gates on GlobalHelper and BLL.CheckRegister state, always
 * checked in the same order: upgrade, then registration, then stop. The first gate that fails ends
 * the call with State false and a localized message, so nothing reaches the helper.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.ServiceModel;
using System.Web;
using Ixdenex.Alipay;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.Service;
using Ixdenex.MobileReport.ClientModels;
using Tiger.NewHandler;
using RalriTix.Client.Model;

namespace Ixdenex.MiddleWare.Service
{
	public partial class MiddleWareBase : IMiddleWare
	{


		//////品牌信息接口
		public virtual W82RetMsg EditBrandInfo(string brandNo, string newBrandName)
		{
			return BLL.PELVORAPortHelper.EditBrandInfo(brandNo, newBrandName);
		}


		public virtual W82RetMsg DeleteBrandInfo(string brandNo)
		{
			return BLL.PELVORAPortHelper.DeleteBrandInfo(brandNo);
		}


		public virtual W82RetMsg InsertBrandInfo(string brandNo, string brandName)
		{
			return BLL.PELVORAPortHelper.InsertBrandInfo(brandNo, brandName);
		}

		///////单位信息接口
		public virtual W82RetMsg EditUnitInfo(string unitNo, string newUnitName)
		{
			return BLL.PELVORAPortHelper.EditUnitInfo(unitNo, newUnitName);
		}


		public virtual W82RetMsg DeleteUnitInfo(string unitNo)
		{
			return BLL.PELVORAPortHelper.DeleteUnitInfo(unitNo);
		}


		public virtual W82RetMsg InsertUnitInfo(string unitNo, string unitName)
		{
			return BLL.PELVORAPortHelper.InsertUnitInfo(unitNo, unitName);
		}

		/////////供应商信息接口
		public virtual W82RetMsg EditSupInfo(string[] editColumns, W82HLSupInfo newSupInfo)
		{
			return BLL.PELVORAPortHelper.EditSupInfo(editColumns, newSupInfo);
		}


		public virtual W82RetMsg DeleteSupInfo(string supNo)
		{
			return BLL.PELVORAPortHelper.DeleteSupInfo(supNo);
		}


		public virtual W82RetMsg InsertSupInfo(W82HLSupInfo supInfo)
		{
			return BLL.PELVORAPortHelper.InsertSupInfo(supInfo);
		}

		///商品信息接口
		public virtual W82RetMsg EditItemInfo(string[] editColumns, W82ItemInfo newItem)
		{
			return BLL.PELVORAPortHelper.EditItemInfo(editColumns, newItem);
		}


		/// <summary>
		/// Unlike its neighbours this method is not virtual, so a derived service cannot override
		/// the batch insert.
		/// </summary>
		public W82RetMsg InsertItemInfos(W82ItemInfo[] itemInfos)
		{
			return BLL.PELVORAPortHelper.InsertItemInfos(itemInfos);
		}


		public virtual W82RetMsg InsertItemInfo(W82ItemInfo itemInfo)
		{
			return BLL.PELVORAPortHelper.InsertItemInfo(itemInfo);
		}


		public virtual W82RetMsg DeleteItemInfo(string itemNo)
		{
			return BLL.PELVORAPortHelper.DeleteItemInfo(itemNo);
		}


		//回写加工厂入库信息
		public virtual W82RetMsg InsertInOrderInfo(W82ReturnOrderInfo inStockOrderInfo)
		{
			return BLL.PELVORAPortHelper.InsertInOrderInfo(inStockOrderInfo);
		}


		//获取门店销售流水
		public virtual W82SaleFlow[] GetBranchSaleFlows(decimal comNo)
		{
			// The company number is forwarded as a decimal with no checks here; any filtering by
			// it happens in the helper.
			return BLL.PELVORAPortHelper.GetBranchSaleFlows(comNo);
		}


		public virtual W82PayFlow[] GetBranchPayFlows(decimal comNo)
		{
			return BLL.PELVORAPortHelper.GetBranchPayFlows(comNo);
		}


		/// <summary>
		/// 获取门店未上传的进货订单
		/// </summary>
		public virtual W82InOrderInfo[] GetInStockOrders(DateTime startDate, DateTime endDate) //获取门店未上传的进货单据
		{
			// The range goes to the helper unchanged, and this layer does not check that startDate
			// comes before endDate.
			return BLL.PELVORAPortHelper.GetInStockOrders(startDate, endDate);
		}


		/// <summary>
		/// 获取门店未上传的退货订单
		/// </summary>
		public virtual W82ReturnOrderInfo[] GetReturnOrders(DateTime startDate, DateTime endDate) //获取门店未上传的退货单据
		{
			return BLL.PELVORAPortHelper.GetReturnOrders(startDate, endDate);
		}

		//VIP卡信息接口
		public virtual W82SaveCardInfo GetVipCardInfo(string cardId)
		{
			W82SaveCardInfo result;
			// Gate order decides the message. For example, a client that is unregistered and also
			// stopped gets must_upgrade_version if an upgrade is pending, otherwise
			// must_register_user, and never has_experied_can_not_use.
			if (GlobalHelper.MustUpGrade)
			{
				result = new W82SaveCardInfo();
				result.Message = LanguageHelper.GetLanguageOrDefault("must_upgrade_version", "");
				result.State = false;
				return result;
			}
			// The registration gate passes when the rights are held or when
			// GlobalHelper.allow_noregedit_use is set. Only both being false blocks the call.
			if (!BLL.CheckRegister.UserRights && !GlobalHelper.allow_noregedit_use)
			{
				result = new W82SaveCardInfo();
				result.State = false;
				result.Message = LanguageHelper.GetLanguageOrDefault("must_register_user", "");
				return result;
			}
			if (GlobalHelper.StopRights)
			{
				result = new W82SaveCardInfo();
				result.State = false;
				result.Message = LanguageHelper.GetLanguageOrDefault("has_experied_can_not_use", "");
				return result;
			}
			// Only a call that clears all three gates reaches the card lookup.
			return Service.BLL.VipCardHelper.GetVipCardInfo(cardId);
		}


		public virtual W82RetMsg TYGetOneVipCardInfo(out W82PublicVipInfo vipInfo, string cardId)
		{
			// This lookup has no gates, so it answers even where GetVipCardInfo would refuse;
			// vipInfo is whatever the helper assigns.
			return ElementaryHelper.TYGetOneVipCardInfo(out vipInfo, cardId);
		}


		public virtual W82RetMsg TYGetVipCardInfo(out byte[] data, string where, bool isCompress, string endDate)
		{
			// The where text, compression flag and end date are passed straight through, and the
			// helper fills data.
			W82RetMsg w82RetMsg = ElementaryHelper.TYGetVipCardInfo(out data, where, isCompress, endDate);
			return w82RetMsg;
		}


		public virtual W82RetMsg TYInsertIntoVipCardInfo(W82PublicVipInfo vipInfo)
		{
			return BLL.ElementaryHelper.TYInsertIntoVipCardInfo(vipInfo);
		}
		public virtual W82RetMsg TYDatetimeInsertIntoVipCardInfo(string cardID, string typeID, string vipName, string sex, string birthday, string vip_idno, string mobileNo, string startDate, string endDate)
		{

			W82RetMsg _W82RetMsg = new W82RetMsg();
			try
			{
				// The dates are checked before the card fields. A call missing both startDate and
				// cardID therefore reports vipstartdate_cannotbennull.
				if (string.IsNullOrEmpty(startDate) || string.IsNullOrEmpty(endDate))
				{
					_W82RetMsg.Msg = LanguageHelper.GetLanguageOrDefault("vipstartdate_cannotbennull", "");
					_W82RetMsg.State = false;
					return _W82RetMsg;

				}
				else if (string.IsNullOrEmpty(cardID) || string.IsNullOrEmpty(vipName) || string.IsNullOrEmpty(mobileNo))
				{
					_W82RetMsg.Msg = LanguageHelper.GetLanguageOrDefault("vipcard_cannotbennull", "");
					_W82RetMsg.State = false;
					return _W82RetMsg;

				}
				W82PublicVipInfo vipInfo = new W82PublicVipInfo();
				vipInfo.card_id = cardID;
				vipInfo.type_id = typeID;
				vipInfo.vip_name = vipName;
				vipInfo.vip_sex = sex;
				vipInfo.vip_birthday = birthday;
				vipInfo.vip_idno = vip_idno;
				vipInfo.mobile_no = mobileNo;
				// DateTime.Parse uses the current culture. Text it cannot read throws
				// FormatException, which the catch below turns into the bad_operation2 reply.
				vipInfo.vip_start_date = DateTime.Parse(startDate);
				vipInfo.vip_end_date = DateTime.Parse(endDate);
				// On success the reply built above is replaced entirely by the helper's result.
				_W82RetMsg = BLL.ElementaryHelper.TYInsertIntoVipCardInfo(vipInfo);
				return _W82RetMsg;
			}
			catch (Exception ex)
			{
				_W82RetMsg.State = false;
				// The full exception text goes only to the log; the caller sees just the localized
				// message with State false.
				GlobalHelper.Logger.SaveLog("MiddleWareBase", "错误:" + ex.ToString());
				_W82RetMsg.Msg = LanguageHelper.GetLanguageOrDefault("bad_operation2", "");
				return _W82RetMsg;
			}
		}

		//修改卡信息
		public virtual W82RetMsg EditVipCardInfo(string[] editColumns, W82PublicVipInfo newCardInfo)
		{
			// Card edits bypass the upgrade, registration and stop gates used by the read and
			// login calls.
			return Service.BLL.VipCardHelper.EditVipCardInfo(editColumns, newCardInfo);
		}


		/// <summary>
		/// VipLogin uses the same three gates as GetVipCardInfo, in the same order, but returns a
		/// W82RetMsg with Msg instead of Message.
		/// </summary>
		public virtual W82RetMsg VipLogin(string cardId, string passWord, int pwdType)
		{
			W82RetMsg result;
			if (GlobalHelper.MustUpGrade)
			{
				result = new W82RetMsg();
				result.Msg = LanguageHelper.GetLanguageOrDefault("must_upgrade_version", "");
				result.State = false;
				return result;
			}
			if (!BLL.CheckRegister.UserRights && !GlobalHelper.allow_noregedit_use)
			{
				result = new W82RetMsg();
				result.State = false;
				result.Msg = LanguageHelper.GetLanguageOrDefault("must_register_user", "");
				return result;
			}
			if (GlobalHelper.StopRights)
			{
				result = new W82RetMsg();
				result.State = false;
				result.Msg = LanguageHelper.GetLanguageOrDefault("has_experied_can_not_use", "");
				return result;
			}
			return Service.BLL.VipCardHelper.VipLogin(cardId, passWord, pwdType);
		}

		//会员消费
		public virtual W82RetMsg VipIntegralPay(string accountID, string cardID, string voucherNo, DateTime payDate, string branchNo, string posID, decimal payInt, decimal payAmount)
		{
			W82RetMsg result;
			if (GlobalHelper.MustUpGrade)
			{
				result = new W82RetMsg();
				result.Msg = LanguageHelper.GetLanguageOrDefault("must_upgrade_version", "");
				result.State = false;
				return result;
			}
			if (!BLL.CheckRegister.UserRights && !GlobalHelper.allow_noregedit_use)
			{
				result = new W82RetMsg();
				result.State = false;
				result.Msg = LanguageHelper.GetLanguageOrDefault("must_register_user", "");
				return result;
			}
			if (GlobalHelper.StopRights)
			{
				result = new W82RetMsg();
				result.State = false;
				result.Msg = LanguageHelper.GetLanguageOrDefault("has_experied_can_not_use", "");
				return result;
			}
			// This overload always passes "99999999" in the operator position that VipIntegralPay2
			// fills from its operID argument.
			return Service.BLL.VipCardHelper.VipIntegralPay(accountID, cardID, voucherNo, payDate, branchNo, posID, payInt, payAmount, "99999999");
		}

		public virtual W82RetMsg VipIntegralPay2(string accountID, string cardID, string voucherNo, DateTime payDate, string branchNo, string posID, decimal payInt, decimal payAmount, string operID)
		{
			W82RetMsg result;
			if (GlobalHelper.MustUpGrade)
			{
				result = new W82RetMsg();
				result.Msg = LanguageHelper.GetLanguageOrDefault("must_upgrade_version", "");
				result.State = false;
				return result;
			}
			if (!BLL.CheckRegister.UserRights && !GlobalHelper.allow_noregedit_use)
			{
				result = new W82RetMsg();
				result.State = false;
				result.Msg = LanguageHelper.GetLanguageOrDefault("must_register_user", "");
				return result;
			}
			if (GlobalHelper.StopRights)
			{
				result = new W82RetMsg();
				result.State = false;
				result.Msg = LanguageHelper.GetLanguageOrDefault("has_experied_can_not_use", "");
				return result;
			}
			// Except for the final operator argument, this call matches VipIntegralPay, so both
			// run the same gates and reach the same helper method.
			return Service.BLL.VipCardHelper.VipIntegralPay(accountID, cardID, voucherNo, payDate, branchNo, posID, payInt, payAmount, operID);
		}

		//获得会员卡消费记录
		public virtual W82RetMsg GetVipCardPayFlow(out W82VipCardPayFlow[] payflows, string cardID)
		{
			// The pay-flow query has no gates; payflows is set by the helper.
			return Service.BLL.VipCardHelper.GetVipCardPayFlow(out payflows, cardID);
		}


		//获取同步设置

		public virtual string GetOptionInfo(string systemId)
		{
			// An empty default is passed, so the reply text is whatever GetSysOptionValue gives
			// for systemId with "" as its fallback, such as for an unset option.
			return GlobalHelper._Global.GetSysOptionValue(systemId, "");
		}

		/// <summary>
		/// 统一下单支付
		/// </summary>
		/// <param name="orderID">唯一订单号</param>
		/// <param name="title">名称</param>
		/// <param name="amount">金额</param>
		/// <param name="orderDesc">描述</param>
		/// <param name="payType">收银系统服务器类型</param>
		/// <param name="userBarcode">用户授权条码</param>
		public W82OrderResult SubmitOrderAndPay(string orderID, string title, decimal amount, string orderDesc, int payType, string userBarcode, string branchNo, string terminalID)
		{
			var result = new W82OrderResult();
			result.State = -1;
			result.Desc = LanguageHelper.GetLanguageOrDefault("ceshi", "");
			return result;
		}


		public W82PartialOrderResult SubmitPartialOrder(string orderID, string title, decimal amount, string orderDesc, string branchNo, string terminalID)
		{
			var result = new W82PartialOrderResult();
			result.State = -1;
			result.Desc = LanguageHelper.GetLanguageOrDefault("ceshi", "");
			return result;
		}
		public W82QueryResult QueryOrder(string orderid)
		{
			var result = new W82QueryResult();
			result.State = -1;
			result.Desc = LanguageHelper.GetLanguageOrDefault("ceshi", "");
			return result;
		}
		public W82CancelResult CancelOrder(string orderid)
		{
			var result = new W82CancelResult();
			result.State = -1;
			result.Desc = LanguageHelper.GetLanguageOrDefault("ceshi", "");
			return result;
		}
	}
}
