/*
 * Exposes member-card, fixed-amount collection card, prize draw, stored-value card and branch
 * stock/class operations as virtual service methods, each of which hands its arguments to a helper
 * in the BLL namespace and returns that helper's result. Most methods first run a gate sequence on
 * shared flags: GlobalHelper.MustUpGrade, then a registration check on CheckRegister.UserRights,
 * then GlobalHelper.StopRights. A failed gate returns early with State false and a message text
 * fetched from HiddenText by number. The registration step differs between methods, and several
 * methods skip some or all gates.
 */
using Ixdenex.MiddleWare.Service.BLL;
using System;
using System.Web.Services;
using System.ServiceModel;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareBase : IMiddleWare
    {
        /// <summary>
        /// Runs the three gates inside a try, then posts branch, terminal and card to
        /// NewHelper.serverPost and parses the reply with JavaJsonToObject. Any exception from the
        /// gates, the post or the parsing is caught and returned as a W82Cardinfo instead of being
        /// thrown to the caller.
        /// </summary>
        public virtual W82Cardinfo GetCardInfo(string branchNo, string terminalNo, string cardId)
        {
            W82Cardinfo ret;

            #region 验证平台
            try
            {
                // The upgrade flag is tested first, so it wins over registration and stop states
                // when several are set at once.
                if (GlobalHelper.MustUpGrade)
                {
                    ret = new W82Cardinfo();
                    ret.Message = HiddenText.Get(29472);
                    ret.State = false;
                    return ret;
                }
                // Refuses only when both are false: either registered rights or the
                // allow_noregedit_use switch lets the call through.
                if (!CheckRegister.UserRights && !GlobalHelper.allow_noregedit_use)
                {
                    W82Cardinfo retInfo = new W82Cardinfo();
                    retInfo.State = false;
                    retInfo.Message = HiddenText.Get(29504);
                    ret = retInfo;
                    return ret;
                }
                else if (GlobalHelper.StopRights)
                {
                    // Reached only when the registration test passed, because it sits on the else
                    // branch of that test.
                    W82Cardinfo retInfo = new W82Cardinfo();
                    retInfo.State = false;
                    retInfo.Message = HiddenText.Get(29592);
                    ret = retInfo;
                    return ret;
                }
                // The helper's raw response is parsed here, so a malformed reply surfaces as an
                // exception and goes to the catch below.
                ret = JsonTools.JavaJsonToObject<W82Cardinfo>(BLL.NewHelper.serverPost(branchNo, terminalNo, cardId));
            }
            catch (Exception ex)
            {
                W82Cardinfo retInfo = new W82Cardinfo();
                // The message joins a fixed text with ex.ToString(), which includes the exception
                // type, message and stack trace.
                retInfo.Message = HiddenText.Get(29678) + ex.ToString();
                ret = retInfo;
            }
            #endregion

            return ret;
        }
        #region 定额收款卡
        /// <summary>
        /// Same gate order as GetCardInfo but with no try, so exceptions from the gates or from
        /// VipCardHelper reach the caller. On success the helper's W82NewRetMsg is returned
        /// unchanged.
        /// </summary>
        public virtual W82NewRetMsg EditVipCardIntegral(string custID, string flowNo, string cardID, decimal integral)
        {
            #region 验证平台
            if (GlobalHelper.MustUpGrade)
            {
                W82NewRetMsg ret = new W82NewRetMsg();
                ret.Message = HiddenText.Get(29472);
                ret.State = false;
                return ret;
            }
            if (!CheckRegister.UserRights && !GlobalHelper.allow_noregedit_use)
            {
                W82NewRetMsg retInfo = new W82NewRetMsg();
                retInfo.State = false;
                retInfo.Message = HiddenText.Get(29504);
                return retInfo;
            }
            else if (GlobalHelper.StopRights)
            {
                W82NewRetMsg retInfo = new W82NewRetMsg();
                retInfo.State = false;
                retInfo.Message = HiddenText.Get(29592);
                return retInfo;
            }
            #endregion


            return Service.BLL.VipCardHelper.EditVipCardIntegral(custID, flowNo, cardID, integral);
        }

       

        /// <summary>
        /// Reports gate failures through the return value -1 and the errorMsg reference instead of
        /// a result object. The StopRights gate uses text 29700 here rather than the 29592 used
        /// elsewhere.
        /// </summary>
        public virtual long GetRandPrize(ref string errorMsg,string branchNo,string flowNo,decimal amount,string vipType,decimal payAmount)
        {
            #region 验证平台            
            if (GlobalHelper.MustUpGrade)
            {
                errorMsg = HiddenText.Get(29472);
                return -1;
            }
            if (!CheckRegister.UserRights && !GlobalHelper.allow_noregedit_use)
            {
                errorMsg = HiddenText.Get(29504);
                return -1;
            }
            else if (GlobalHelper.StopRights)
            {
                errorMsg = HiddenText.Get(29700);
                return -1;
            }
            #endregion


            // errorMsg is passed on by reference, so the helper can overwrite it; its return value
            // and message go back to the caller as they are.
            return SweepstakeHelper.GetRandPrize(ref errorMsg, branchNo, flowNo, amount, vipType, payAmount);
        }
        #endregion

        #region 储值卡接口


        /// <summary>
        /// 获取储值卡信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public virtual W82SaveCardInfo GetSaveCardInfo(string cardId)
        {
            #region 验证平台
            // Gate order here is upgrade, then registration, then stop. The registration check
            // uses GetNewRegisterInfo instead of allow_noregedit_use.
            if (GlobalHelper.MustUpGrade)
            {
                W82SaveCardInfo info = new W82SaveCardInfo();
                info.Message = HiddenText.Get(29472);
                info.State = false;
                return info;
            }
            #endregion
            #region 验证注册码
            string code = "";
            // Thanks to short-circuit evaluation, GetNewRegisterInfo runs only when UserRights is
            // false. The call is refused only when it also returns false.
            if (!CheckRegister.UserRights && !CheckRegister.GetNewRegisterInfo(HiddenText.Get(29740), out code))
            {
                W82SaveCardInfo retInfoa = new W82SaveCardInfo();

                retInfoa.State = false;
                // The failure text is whatever GetNewRegisterInfo wrote to its out parameter, not
                // a fixed HiddenText entry.
                retInfoa.Message = code;
                return retInfoa;
            }
            #endregion
            // Not chained with else, so the stop flag is checked whichever way the registration
            // test passed.
            if (GlobalHelper.StopRights)
            {
                W82SaveCardInfo info = new W82SaveCardInfo();
                info.State = false;
                info.Message = HiddenText.Get(29592);
                return info;
            }
            return BLL.SaveCardHelper.GetSaveCardInfo(cardId);

        }
        /// <summary>
        /// 储值卡消费
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="cardId"></param>
        /// <param name="payDate"></param>
        /// <param name="voucherNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="payAmt"></param>
        /// <param name="residualAmount"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public virtual W82RetMsg SaveCardPay(string accountId, string cardId, DateTime payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd)
        {
            #region 验证平台
            // Uses the same gates as GetSaveCardInfo; W82RetMsg carries its text in Msg instead of
            // Message.
            if (GlobalHelper.MustUpGrade)
            {
                W82RetMsg info = new W82RetMsg();
                info.Msg = HiddenText.Get(29472);
                info.State = false;
                return info;
            }
            #endregion
            #region 验证注册码
            string code = "";
            if (!CheckRegister.UserRights && !CheckRegister.GetNewRegisterInfo(HiddenText.Get(29740), out code))
            {
                W82RetMsg retInfoa = new W82RetMsg();

                retInfoa.State = false;
                retInfoa.Msg = code;
                return retInfoa;
            }
            #endregion
            if (GlobalHelper.StopRights)
            {
                W82RetMsg info = new W82RetMsg();
                info.State = false;
                info.Msg = HiddenText.Get(29592);
                return info;
            }

            // payDate is turned into a string with a format text from HiddenText before the call,
            // so the helper receives formatted text and not a DateTime. Changing that format
            // changes what the helper gets.
            return BLL.SaveCardHelper.SaveCardPay(accountId, cardId, payDate.ToString(HiddenText.Get(29760)), voucherNo, branchNo, payAmt, residualAmount, pwd);
        }
        /// <summary>
        /// 获取消费的小票信息
        /// </summary>
        /// <param name="voucherNo"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public virtual W82NewRetMsg GetSaveCardPayVoucher(string voucherNo, string branchNo)
        {
            #region 验证平台
            if (GlobalHelper.MustUpGrade)
            {
                W82NewRetMsg info = new W82NewRetMsg();
                info.Message = HiddenText.Get(29472);
                info.State = false;
                return info;
            }
            #endregion
            return BLL.SaveCardHelper.GetSaveCardPayVoucher(voucherNo, branchNo);
        }
        /// <summary>
        /// 营销状态下的消费
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="payDate"></param>
        /// <param name="voucherNo"></param>
        /// <param name="cashierNo"></param>
        /// <param name="payAmt"></param>
        /// <param name="pwd"></param>
        /// <param name="others"></param>
        /// <returns></returns>
        public virtual W82RetMsg ICRMSaveCardPay(string cardId, string payDate, string voucherNo, string cashierNo, decimal payAmt, string pwd, params string[] others)
        {
            return BLL.SaveCardHelper.ICRMSavePay(cardId, payDate, voucherNo, cashierNo, payAmt, pwd);
        }
        /// <summary>
        /// 修改储值卡信息
        /// </summary>
        /// <param name="columnsNames"></param>
        /// <param name="columnsValues"></param>
        /// <param name="cardID"></param>
        /// <returns></returns>
        public virtual W82RetMsg EditSaveCardInfo(string columnsNames, string columnsValues, string cardID)
        {
            #region 验证平台
            if (GlobalHelper.MustUpGrade)
            {
                W82RetMsg info = new W82RetMsg();
                info.Msg = HiddenText.Get(29472);
                info.State = false;
                return info;
            }
            if (!CheckRegister.UserRights)
            {
                W82RetMsg retInfoa = new W82RetMsg();

                retInfoa.State = false;
                retInfoa.Msg = HiddenText.Get(29802);
                return retInfoa;
            }
            else if (GlobalHelper.StopRights)
            {
                W82RetMsg info = new W82RetMsg();
                info.State = false;
                info.Msg = HiddenText.Get(29592);
                return info;
            }
            #endregion

            // The column names and values go to the helper as the caller gave them, each as one
            // string.
            return BLL.SaveCardHelper.EditSaveCardInfo(columnsNames, columnsValues, cardID);
        }
        /// <summary>
        /// 获取储值计划天数
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetChargePlan()
        {
            #region 验证平台
            if (GlobalHelper.MustUpGrade)
            {
                return null;
            }
            if (!CheckRegister.UserRights)
            {
                return null;
            }
            else if (GlobalHelper.StopRights)
            {
                return null;
            }
            #endregion
            string[] ret = BLL.SaveCardHelper.GetChargePlan();
            return ret;
        }
        /// <summary>
        /// 储值卡充值
        /// </summary>
        /// <param name="operID"></param>
        /// <param name="cardID"></param>
        /// <param name="addAmount"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public virtual W82RetMsg SaveCardCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo)
        {
            #region 验证平台
            if (GlobalHelper.MustUpGrade)
            {
                W82RetMsg info = new W82RetMsg();
                info.Msg = HiddenText.Get(29472);
                info.State = false;
                return info;
            }
            #endregion
            #region 验证注册码
            string code = "";
            if (!CheckRegister.UserRights && !CheckRegister.GetNewRegisterInfo(HiddenText.Get(29740), out code))
            {
                W82RetMsg info = new W82RetMsg();
                info.State = false;
                info.Msg = code;
                return info;
            }
            #endregion
            if (GlobalHelper.StopRights)
            {
                W82RetMsg info = new W82RetMsg();
                info.State = false;
                info.Msg = HiddenText.Get(29592);
                return info;
            }
            // The add, real and residual amounts are passed on unchanged; this method computes
            // nothing from them.
            return BLL.SaveCardHelper.SaveCardCharge(operID, cardID, addAmount, realAmount, ResidualAmount, branchNo);
        }
        /// <summary>
        /// 获取储值卡销售记录
        /// </summary>
        /// <param name="saleflows"></param>
        /// <param name="cardID"></param>
        /// <returns></returns>
        public virtual W82RetMsg GetSaveCardSaleFlow(out W82SaveCardSaleFlow[] saleflows, string cardID)
        {
            return BLL.SaveCardHelper.GetSaveCardSaleFlow(out saleflows, cardID);
        }
        /// <summary>
        /// 存定额收款卡的积分
        /// </summary>
        /// <param name="custID"></param>
        /// <param name="flowNo"></param>
        /// <param name="cardID"></param>
        /// <param name="integral"></param>
        /// <returns></returns>
        public virtual W82NewRetMsg SaveCardEditVipCardIntegral(string custID, string flowNo, string cardID, decimal integral)
        {
            #region 验证平台
            if (GlobalHelper.MustUpGrade)
            {
                W82NewRetMsg info = new W82NewRetMsg();
                info.Message = HiddenText.Get(29472);
                info.State = false;
                return info;
            }
            if (!CheckRegister.UserRights)
            {
                W82NewRetMsg retInfoa = new W82NewRetMsg();

                retInfoa.State = false;
                retInfoa.Message = HiddenText.Get(29802);
                return retInfoa;

            }
            else if (GlobalHelper.StopRights)
            {
                W82NewRetMsg info = new W82NewRetMsg();
                info.State = false;
                info.Message = HiddenText.Get(29592);
                return info;
            }
            #endregion
            #region 验证新平台
            string message = "";
            // custID is given as both of the first two arguments; when the check returns false,
            // its ref message becomes the returned Message.
            if (!CheckRegister.ApplyUsersMiddleWare(custID, custID, ref message))
            {
                W82NewRetMsg info = new W82NewRetMsg();
                info.State = false;

                info.Message = message;                
                return info;
            }
            #endregion


            return Service.BLL.VipCardHelper.EditVipCardIntegral(custID, flowNo, cardID, integral);
        }
        #endregion

        #region 储值卡 网络版本

        /// <summary>
        /// 根据商品编号获取商品库存信息,
        /// 用于退货操作
        /// </summary>
        /// <param name="item_no"></param>
        /// <returns></returns>
        public virtual W82BranchStock GetBranchStock(string item_no)
        {
            return BLL.PELVORAPortHelper.GetBranchStock(item_no);
        }


        /// <summary>
        /// 用于可退货门店查询
        /// </summary>
        /// <returns></returns>

        public virtual W82BranchStock[] GetBranchStocks()
        {
            return BLL.PELVORAPortHelper.GetBranchStocks();
        }

        /// <summary>
        /// 修改分类
        /// </summary>
        /// <param name="classNo"></param>
        /// <param name="newClassName"></param>
        /// <returns></returns>
        public virtual W82RetMsg EditClassInfo(string classNo, string newClassName)
        {
            return BLL.PELVORAPortHelper.EditClassInfo(classNo, newClassName);
        }

        /// <summary>
        /// 删除分类
        /// </summary>
        /// <param name="classNo"></param>
        /// <returns></returns>
        public virtual W82RetMsg DeleteClassInfo(string classNo)
        {
            return BLL.PELVORAPortHelper.DeleteClassInfo(classNo);
        }

        /// <summary>
        /// 添加分类
        /// </summary>
        /// <param name="classNo"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public virtual W82RetMsg InsertClassInfo(string classNo, string className)
        {

            return BLL.PELVORAPortHelper.InsertClassInfo(classNo, className);
        }
        #endregion
    }
}
