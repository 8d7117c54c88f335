/*
 * Exposes service operations. Most of them forward their arguments unchanged to helper classes or
 * to other members of the same partial class and return the result as is. Several methods
 * construct and return an empty model instance without reading any input. The coupon, online-user
 * and mall methods wrap their handler calls in try/catch and turn exceptions into a failed result
 * message. The payment and query methods first check global upgrade and rights flags in a fixed
 * order, and only a call that passes every check reaches the payment code.
 */
namespace Ixdenex.MiddleWare.Service
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Services;
    using System.ServiceModel;
    using System.ServiceModel.Web;

    using System.Data.SqlClient;
    using Ixdenex.MiddleWare.Business;
    using RalriTix.Client.Model;

using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using System.Threading;
using Tiger.NewHandler.Handler;


    public partial class MiddleWareBase : IMiddleWare
    {
        #region 每个供应商存根
        /// <summary>
        /// Returns a new, empty instance and reads no data. The other parameterless methods that
        /// only construct a model behave the same way.
        /// </summary>
        public virtual W82BranchStock TYFakeGetItemStockInfo()
        {
            return new W82BranchStock();
        }
        /// <summary>
        /// The target differs from this method's name only in letter case. C# is case-sensitive, so
        /// this calls a separate member and does not recurse.
        /// </summary>
        public virtual W82RetMsg UpLoadMerchantSalePayflow(W82ShopsSaleflow[] flows)
        {
            return UploadMerchantSalePayflow(flows);
        }

        /// <summary>
        /// The out array is filled entirely by the helper, and this method adds nothing to it.
        /// </summary>
        public virtual W82RetMsg GetSaleFlowOfFlowNo(out W82ItemSaleFlow[] saleflows, string flowNo)
        {
            return ItemInOutHelper.GetSaleFlowOfFlowNo(out saleflows, flowNo);
        }

        /// <summary>
        /// The isCompress flag goes straight to the helper. This variant returns raw bytes, while
        /// the ByTwo variant below returns the same date range as a string.
        /// </summary>
        public virtual W82RetMsg TYGetBaseSaleSheetByOne(out byte[] data, bool isCompress, string startDate, string endDate)
        {
            return ElementaryHelper.GetBaseSaleSheetByOne(out data, isCompress, startDate, endDate);
        }

        public virtual W82RetMsg TYGetBaseSaleSheetByTwo(out string data, string startDate, string endDate)
        {
            return ElementaryHelper.GetBaseSaleSheetByTwo(out data, startDate, endDate);
        }

        public virtual W82RetMsg TYGetBaseSaleSheetBySheetNo(out string data, string sheetNo)
        {
            return ElementaryHelper.TYGetBaseSaleSheetBySheetNo(out data, sheetNo);
        }

        public virtual W82CoSaleSheet TYFakeGetBaseSaleSheet()
        {
            return new W82CoSaleSheet();
        }

        /// <summary>
        /// Because sheetNo is passed by ref, any number the helper assigns replaces the caller's
        /// value once the call returns.
        /// </summary>
        public virtual W82RetMsg TYInsertBaseSaleSheetInfo(string sheetInfo, ref string sheetNo)
        {
            return ElementaryHelper.InsertBaseSaleSheetInfo(sheetInfo, ref sheetNo);
        }

        public virtual W82RetMsg TYInsertBaseSaleSheetByOne(string sheetInfo, ref string sheetNo)
        {
            return ElementaryHelper.TYInsertBaseSaleSheetByOne(sheetInfo, ref sheetNo);
        }

        /// <summary>
        /// The token is passed by ref, so the login helper can write a token back to the caller.
        /// The LJ methods below take that token as their first argument.
        /// </summary>
        public W82RetMsg LJCashierLogin(string casherNo, string cashierPWD, ref string token)
        {
            return SmsService.LJServiceHelper.CashierLogin(casherNo, cashierPWD, ref token);
        }

        /// <summary>
        /// Each LJ method from here down forwards to an Sms-prefixed member with the same arguments
        /// in the same order.
        /// </summary>
        public W82RetMsg LJUserRegister(string token, string mobile)
        {
            return SmsUserRegister(token, mobile);
        }

        public W82RetMsg LJGerUserInfo(string token, string mobile)
        {
            return SmsGetUserInfo(token, mobile);
        }

        public W82RetMsg LJGetCheckID(string token, string mobile)
        {
            return SmsGetCheckId(token, mobile);
        }

        public W82RetMsg LJCheckID(string token, string mobile, string checkID, string userWriteID)
        {
            return SmsCheckId(token, mobile, checkID, userWriteID);
        }

        public W82RetMsg LJCheckDKey(string token, string userID, string userWriteID)
        {
            return SmsCheckDKey(token, userID, userWriteID);
        }

        public W82RetMsg LJSubmitOrder(string token, string mobile, string checkID, string key, string summery, string items)
        {
            return SmsSubmitOrder(token, mobile, checkID, key, summery, items);
        }

        /// <summary>
        /// Unlike most methods in this region, this one returns W82NewRetMsg, which carries State,
        /// Message and RetValue.
        /// </summary>
        public virtual W82NewRetMsg JCGetVipCardID(string cardIDorMobileNo)
        {
            return GetJcVipCardId(cardIDorMobileNo);
        }

        public virtual W82RetMsg JCCardFlowInsert(string branchNo, string flowNo, string jCCardNo, string itemNo, string actionType, int operNumber, string itemNoChange, int changeNum, decimal changePrice, string operName)
        {
               // All ten arguments are forwarded in their declared order, and changePrice keeps
               // its decimal precision.
               return InsertJcCardFlow(branchNo, flowNo, jCCardNo, itemNo, actionType, operNumber, itemNoChange, changeNum, changePrice, operName);
        }

        public string TYGetSaleflowsByOneFlow(string branchNO, string flowNO)
        {
            // The explicit cast throws InvalidCastException if the callee returns a non-string
            // object. No try/catch is present here, so that exception reaches the caller. A null
            // result passes through the cast as null.
            return (string)GetSaleflowsByOneFlow(branchNO, flowNO);
        }

        public W82SaleFlow TYFakeGetSaleflow(string branchNO, string flowNO)
        {
            return new W82SaleFlow();
        }

        public List<List<string>> SelectDataManage(string sql)
        {
            // The sql text is forwarded without change. The result is a list of rows, each row
            // being a list of string cells.
            return SettingHelper.SelectDataManage(sql);
        }

        public string GetSaveCardInfoOfJson(string cardID)
        {
            return (string)GetSaveCardInfoFromJson(cardID);
        }
        //会员消费
        public string SaveCardPayAndResult(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd, bool isResult)
        {
            // Casting accountId to object makes overload resolution pick a different
            // SaveCardPayAndResult. Without the cast, the call would bind to this same method and
            // recurse until the stack overflows.
            return (string)SaveCardPayAndResult((object)accountId, cardId, payDate, voucherNo, branchNo, payAmt, residualAmount, pwd, isResult);
        }
        //会员充值
        public string SaveCardChargeAndResult(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo, bool isResult)
        {
            // The caller's isResult flag is passed through alongside the three amounts.
            return (string)SaveCardCharge(operID, cardID, addAmount, realAmount, ResidualAmount, branchNo, isResult);
        }

        public string GetSaveCardInfoBySend(string startDate, string endDate)
        {
            // The (object) cast picks the other overload, as in SaveCardPayAndResult above.
            // Without it, this method would call itself.
            return (string)GetSaveCardInfoBySend((object)startDate, endDate);
        }

        public string GetSaveCardInfoByEdit(string startDate, string endDate)
        {
            // The same overload-selecting cast is used here, for the edit-based query.
            return (string)GetSaveCardInfoByEdit((object)startDate, endDate);
        }

        public string GetCardSaleFlowOf20150410(string cardID, string startDate, string endDate)
        {
            // Returns the records for one card between the two dates. As in the other wrappers,
            // the result is cast to string.
            return (string)GetCardSaleFlowRecords(cardID, startDate, endDate);
        }

        public string GetSaveCardAddMoneyFlowOf20150410(string cardID, string startDate, string endDate)
        {
            return (string)GetSaveCardAddMoneyFlow(cardID, startDate, endDate);
        }

        public string GetSaveCardReplaceLog20150410(string startDate, string endDate)
        {
            return (string)GetSaveCardReplaceLog(startDate, endDate);
        }
        #endregion


        #region 得物券接口
        /// <summary>
        /// 得物券接口
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="vipNo"></param>
        /// <param name="itemStr"></param>
        /// <returns></returns>
        public virtual W82NewRetMsg DZQGetdzqCalc(string branchNo, string vipNo, string itemStr)
        {
            // The handler returns the boolean state and fills the message and value through ref.
            // If it leaves them unset, the caller receives the empty strings initialised here.
            W82NewRetMsg newretMsg = new W82NewRetMsg();
            try
            {
                string _msg = "";
                string _iretValue = "";
                newretMsg = new W82NewRetMsg();
                newretMsg.State = DZQHandler.DZQGetdzqCalc(branchNo, vipNo, itemStr, ref _msg, ref _iretValue);
                newretMsg.RetValue = _iretValue;
                newretMsg.Message = _msg;
            }
            catch (Exception ex)
            {
                // The full exception text is logged and also returned in Message, with State false
                // and RetValue empty.
                GlobalHelper.Logger.SaveLog("MiddleWareBase", "得物券接口出错:" + ex.ToString());
                newretMsg = new W82NewRetMsg { State = false, Message = ex.ToString(), RetValue = "" };
            }
            return newretMsg;
        }

        /// <summary>
        /// (PDA/PC端)得物券使用接口
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="dzqNo"></param>
        public virtual W82RetMsg DZQUsedzqCalc(string branchNo, string flowNo, string dzqNo)
        {
            try
            {
                string msg = "";
                // State and message both come from the handler. The usage upload below depends on
                // this state.
                bool state = DZQHandler.DZQUsedzqCalc(branchNo, flowNo, dzqNo, ref msg);
                // The upload is started only when usage succeeded and the code's length is not 16.
                // For example, a successful 16-character code is never uploaded.
                if (state && dzqNo.Length != 16)
                {
                    // UploadUsedDzq runs on a new thread, so the response returns without waiting
                    // for the upload. The catch below covers only the handler call and the thread
                    // start, not the work done inside the thread.
                    ThreadStart ts = delegate()
                    {
                        UploadUsedDzq(branchNo, dzqNo);
                    };
                    new Thread(ts).Start();
                }
                return new W82RetMsg { State = state, Msg = msg };
            }
            catch (Exception ex)
            {
                // Only Msg is set here, so State keeps whatever default W82RetMsg gives it.
                return new W82RetMsg { Msg = ex.ToString() };
            }
        }

        /// <summary>
        /// 得物券（后台生成券接口）
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="payString"></param>
        /// <param name="saleString"></param>
        /// <param name="vipNo"></param>
        public virtual W82NewRetMsg DZQCreateCalc(string branchNo, string payString, string saleString, string vipNo)
        {
            W82NewRetMsg newretMsg = new W82NewRetMsg();
            try
            {
                string _msg = "";
                string _iretValue = "";
                newretMsg = new W82NewRetMsg();
                // Follows the same pattern as DZQGetdzqCalc, but the catch below does not log the
                // exception.
                newretMsg.State = DZQHandler.DZQCreateCalc(branchNo, payString, saleString, vipNo, ref _msg, ref _iretValue);
                newretMsg.RetValue = _iretValue;
                newretMsg.Message = _msg;
            }
            catch (Exception ex)
            {
                newretMsg = new W82NewRetMsg { State = false, Message = ex.ToString(), RetValue = "" };
            }
            return newretMsg;
        }
        #endregion

        #region 存根方法
        /// <summary>
        /// 接口文件存根
        /// </summary>
        /// <returns></returns>
        public W82NewRetMsg TYFakeGetNewRetMsg()
        {
            return new W82NewRetMsg();
        }

        /// <summary>
        /// 存根方法
        /// </summary>
       public W82SaveCardAddMoneyFlow TYFakeGetW82SaveCardAddMoneyFlow()
        {
            return new W82SaveCardAddMoneyFlow();
        }

        public W82NewSaveCardSaleFlow TYFakeGetW82NewSaveCardSaleFlow()
        {
            return new W82NewSaveCardSaleFlow();
        }

        public W82ReplaceCardLog TYFakeGetW82ReplaceCardLog()
        {
            return new W82ReplaceCardLog();
        }

        public W82SaveCardInfo TYFakeW82SaveCardInfo()
        {
            return new W82SaveCardInfo();
        }
        #endregion
        #region 在线人数

        public virtual byte[] GetOnline()
        {
            try
            {
                // A null list produces a null return rather than an empty payload.
                List<OnlineInfo> olist = CheckRegister.GetOnLineInfo();
                if (olist != null)
                {
                    // The online list is serialised to JSON and handed to ZipComHelper together
                    // with the password from RetHander. The result is cast to byte[].
                    return (byte[])ZipComHelper.ZipDeCompLeTXT(RetHander.GetZipPassword(), Newtonsoft.Json.JsonConvert.SerializeObject(olist));
                }
                return null;
            }
            catch (Exception e)
            {
                // Exceptions are logged and null is returned, so callers cannot tell a failure
                // apart from a null list.
                GlobalHelper.Logger.SaveLog("MiddleWareBase", "GetOnline  " + e.ToString());
                return null;
            }
        }

        #endregion

        #region 应用商城
        /// <summary>
        /// 应用mall商品信息同步
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public virtual W82NewRetMsg GetItemPlu(string guid, string itemNo)
        {

            W82NewRetMsg retv = new W82NewRetMsg();
            W82NewRetMsg retTemp = new W82NewRetMsg();
            try
            {
                // The guid must match this fixed value exactly. On a mismatch, the method returns
                // State false with a message and never queries item data.
                if (guid != "<APP_MALL_GUID>")
                {
                    retTemp = new W82NewRetMsg { State = false, Message = "验证guid失败" };
                    return retTemp;
                }
                retv.State = true;
                // The item data comes back from GetItemPluInfo as a string placed in RetValue,
                // with Message set to OK.
                retv.RetValue = (string)GetItemPluInfo(itemNo, 1);
                retv.Message = "OK";
                return retv;
            }
            catch (Exception ex)
            {
                retv = new W82NewRetMsg();
                retv.State = false;
                // On failure, Message holds the exception text and RetValue is left unset.
                retv.Message = ex.ToString();
                return retv;
            }
        }
        #endregion

        #region 百富支付
        /// <summary>
        /// 百富条码支付
        /// </summary>
        /// <param name="sheetNo">单号，最大35位字服</param>
        /// <param name="subject">标题</param>
        /// <param name="amount">应付金额</param>
        /// <param name="attachAmount">附加价格，如果没有输出0</param>
        /// <param name="userBarcode">付款条码</param>
        /// <param name="cashierNo">收银员</param>
        /// <param name="branchNo">门店编号</param>
        /// <param name="terminalID">终端号</param>
        /// <returns>0:交易成功; 99:交易失败(用户原因,如支付密码错误,账户无效,帐户余额不足) -1:其他系统原因;</returns>
        public virtual Ixdenex.Alipay.Trade.W82OrderResult BestPaySubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            string msg = "";
            // The gates run in order and the first one that fails returns immediately: the
            // mandatory upgrade flag, missing user rights, then stopped rights, each with State
            // 99. Only after these does the middleware application check run.
            if (GlobalHelper.MustUpGrade)
            {
                return new Ixdenex.Alipay.Trade.W82OrderResult { State = 99, Desc = "老板,请您先升级软件." };
            }
            if (!CheckRegister.UserRights)
            {
                return new Ixdenex.Alipay.Trade.W82OrderResult { State = 99, Desc = "老板,请您升级软件才能使用此功能." };
            }
            if (GlobalHelper.StopRights)
            {
                return new Ixdenex.Alipay.Trade.W82OrderResult { State = 99, Desc = "老板,您的软件版本过低,请及时升级软件." };
            }
            // msg is filled through ref by the registration check. On failure it becomes Desc with
            // State -1, which matches the -1 "other system reason" code in the summary.
            if (!CheckRegister.ApplyUsersMiddleWare(branchNo, terminalID.ToString(), ref msg))
            {
                return new Ixdenex.Alipay.Trade.W82OrderResult { State = -1, Desc = msg };
            }
            try
            {
                // Reached only after all four checks pass. Any exception from the submit call is
                // returned as State -1 with the exception text in Desc.
                return SubmitBastPayOrder(sheetNo, subject, amount, attachAmount, userBarcode, cashierNo, branchNo, terminalID, itemString);
            }
            catch (Exception ex)
            {
                return new Ixdenex.Alipay.Trade.W82OrderResult { State = -1, Desc = ex.ToString() };
            }
        }
        #endregion

        #region 查询接口
        /// <summary>
        /// 百富二维码支付查询
        /// </summary>
        /// <param name="sheetNo">单号，最大35位字服</param>
        /// <returns></returns>
        public virtual Ixdenex.Alipay.Trade.W82QueryResult BestPayQueryOrder(string sheetNo)
        {
            // Uses the same three gates and State 99 codes as the payment method, but skips the
            // per-branch middleware application check.
            if (GlobalHelper.MustUpGrade)
            {
                return new Ixdenex.Alipay.Trade.W82QueryResult { State = 99, Desc = "老板,请您先升级软件." };
            }
            if (!CheckRegister.UserRights)
            {
                return new Ixdenex.Alipay.Trade.W82QueryResult { State = 99, Desc = "老板,请您升级软件才能使用此功能." };
            }
            if (GlobalHelper.StopRights)
            {
                return new Ixdenex.Alipay.Trade.W82QueryResult { State = 99, Desc = "老板,您的软件版本过低,请及时升级软件." };
            }
            try
            {
                // Exceptions from the query are turned into State -1 with the exception text,
                // mirroring the payment method.
                return QueryBastPayOrder(sheetNo);
            }
            catch (Exception ex)
            {
                return new Ixdenex.Alipay.Trade.W82QueryResult { State = -1, Desc = ex.ToString() };
            }
        }
        #endregion
    }
}
