/*
 * Exposes thin service methods that hand payment, member, invoice, image and file requests to
 * helper classes. The two cash-voucher submit methods run three checks in a fixed order and return
 * a result model at the first one that fails. First, the registration rights must be non-empty.
 * Second, CheckAlipayWechatSheetNo validates the sheet number and rewrites it. Third, the branch
 * and terminal must pass ApplyUsersMiddleWare. Query, cancel and refund skip these checks, and
 * most other methods pass their arguments straight through, some turning exceptions into "-1" or
 * into an error model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.Services;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.Open.Abstract;
using Tiger.Utility;
using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareBase : IMiddleWare
    {
        #region 现金券支付接口
        /// <summary>
        /// 上传现金券新增支付单
        /// </summary>
        public virtual W82PartialOrderResult YunPaySubmitPartialOrdery(string sheetNo, string subject, decimal amount, string branchNo, string terminalID,
          string payTime, string[] otherParameters)
        {
            // message receives the validator's error text. oldSheetNo is passed by ref to
            // ApplyUsersMiddleWare, and when that call refuses, its value becomes the Desc shown
            // to the caller.
            string message = "";
            string oldSheetNo = "";
            W82PartialOrderResult model = new W82PartialOrderResult();

            // A null or empty UserRights ends the call with State 99 before the sheet number is
            // looked at.
            if (string.IsNullOrEmpty(CheckRegister.UserRights))
            {
                model.State = 99;
                model.Desc = "深圳车位崩，请先连接上云平台！";
                return model;
            }

            // sheetNo is replaced by the validated form, normally with its first character removed
            // unless a marker rule keeps it whole. For example, "X12345" becomes "12345".
            if (!CheckAlipayWechatSheetNo(true, sheetNo, out sheetNo, out message))
            {
                model.State = 0;
                model.Desc = message;
                return model;
            }

            if (!CheckRegister.ApplyUsersMiddleWare(branchNo, terminalID.ToString(), ref oldSheetNo))
            {
                model.State = 99;
                model.Desc = oldSheetNo;
                return model;
            }

            // This is reached only when all three checks pass, and it receives the rewritten sheet
            // number.
            return BLL.YunPay.YunPayHelper.SubmitPartialOrder(sheetNo, subject, amount, branchNo, terminalID, payTime);
        }


        /// <summary>
        /// 上传支付单
        /// </summary>
        public virtual W82OrderResult YunPaySubmitOrderAndPay(string sheetNO, string subject, decimal sheetAmt, string userBarCode, string branchNo,
         string terminalID,
         string payTime, string[] otherParameters)
        {
            W82OrderResult model = new W82OrderResult();

            string message = "";
            string oldSheetNo = "";

            // This barcode check runs before the rights check, so a wrong prefix fails even
            // without a platform connection. It sets only Desc. "2801..." passes and "1301..."
            // fails, while barcodes of two characters or fewer skip the check. A null barcode
            // throws here because no try block surrounds it.
            if (userBarCode.Length > 2 && userBarCode.Substring(0, 2) != "28")
            {
                model.Desc = "二维码编码规则不符合要求,支付失败!";

                return model;
            }

            if (string.IsNullOrEmpty(CheckRegister.UserRights))
            {
                model.State = 99;
                model.Desc = "深圳车位崩，请先连接上云平台！";
                return model;
            }

            // The same validation as the partial-order submit: is_order is true and sheetNO is
            // overwritten with the rewritten number.
            if (!CheckAlipayWechatSheetNo(true, sheetNO, out sheetNO, out message))
            {
                model.State = 0;

                model.Desc = message;
                return model;
            }

            if (!CheckRegister.ApplyUsersMiddleWare(branchNo, terminalID.ToString(), ref oldSheetNo))
            {
                model.State = 99;
                model.Desc = oldSheetNo;
                return model;
            }

            return BLL.YunPay.YunPayHelper.SubmitOrderAndPay(sheetNO, subject, sheetAmt, userBarCode, branchNo, terminalID, payTime);
        }

        public virtual W82QueryResult YunPayQueryOrder(string sheetNo, string payTime, string[] otherParameters)
        {
            // Passes straight through without the rights, sheet-number or terminal checks.
            return BLL.YunPay.YunPayHelper.QueryOrder(sheetNo, payTime);
        }

        /// <summary>
        /// 撤单
        /// </summary>
        public virtual W82CancelResult YunPayCancelOrder(string trandNo, string sheetNo, string payTime, decimal amount, string[] otherParameters)
        {
            // Cancel and refund also skip CheckAlipayWechatSheetNo, so the caller's raw sheet
            // number reaches the helper unchanged.
            return BLL.YunPay.YunPayHelper.CancelOrder(trandNo, sheetNo, payTime, amount);
        }

        /// <summary>
        /// 退单
        /// </summary>
        public virtual W82RefundResult YunPayRefundOrder(string trandNo, string sheetNo, string payTime, decimal amount, string[] otherParameters)
        {
            return BLL.YunPay.YunPayHelper.RefundOrder(trandNo, sheetNo, payTime, amount);
        }
        /// <summary>
        /// 加密狗加密
        /// </summary>
        public virtual string LanvaViadog(int codeLength, string codes)
        {
            // The try covers both parsing and encryption. A non-numeric item, an empty item or a
            // value above 255 is logged and yields "".
            try
            {
                byte[] bets = null;
                List<byte> result = new List<byte>();
                // For example, "1,2,255" becomes the bytes {1,2,255}, while "256" makes
                // Convert.ToByte throw OverflowException, which the catch handles.
                string[] coints = codes.Split(new char[] { ',' });

                int c;
                string d;
                foreach (var item in coints)
                {
                    d = item;
                    result.Add(Convert.ToByte(d));
                }

                // When SoftDog2.Encrypt returns null, "" comes back without a log entry.
                bets = SoftDog2.Encrypt(GlobalHelper._Global, codeLength, result.ToArray());
                if (bets == null)
                {
                    return "";
                }

                // codes is reused from here on to build the output.
                codes = "";

                // Each encrypted byte is written in decimal and joined with '*'. The bytes {7,200}
                // give "7*200", and an empty array gives "".
                for (int i = 0; i < bets.Length; i++)
                {
                    if (codes.Length > 0)
                    {
                        codes = codes + "*";
                    }

                    c = bets[i];
                    codes = codes + c.ToString();
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("加密解密", ex.ToString());

                // The exception is swallowed, so callers see only the empty string.
                codes = "";
            }
            return codes;
        }

        /// <summary>
        /// 验证单据有效性函数
        /// </summary>
        private bool CheckAlipayWechatSheetNo(bool is_order, string oldSheetNo, out string newSheetNo, out string message)
        {
            // The callers pass the sheet number itself: unless a rule below rewrites it, it stays.
            newSheetNo = oldSheetNo;
            message = "";
            try
            {
                // Each of the three marker rules accepts the number unchanged, skipping the
                // first-character strip and the length limits, when more than 20 of its separator
                // appear. A number containing "GUAZUZFB" also contains "GUAZU", so it is tested
                // for '@' first and then for '^'.
                if (oldSheetNo.Contains("GUAZU"))
                {
                    if (CommonHelper.GetCharCount(oldSheetNo, '@') > 20)
                    {
                        newSheetNo = oldSheetNo;
                        return true;
                    }
                }

                if (oldSheetNo.Contains("GUAZUZFB"))
                {
                    if (CommonHelper.GetCharCount(oldSheetNo, '^') > 20)
                    {
                        newSheetNo = oldSheetNo;
                        return true;
                    }
                }

                // A number with 21 '*' characters passes unchanged here, while one with exactly 20
                // falls through to the strip below.
                if (oldSheetNo.Contains("*"))
                {
                    if (CommonHelper.GetCharCount(oldSheetNo, '*') > 20)
                    {
                        newSheetNo = oldSheetNo;
                        return true;
                    }
                }

                // Otherwise the first character is dropped, so "A123" becomes "123". A
                // one-character input becomes "" and fails below. An empty input makes Substring
                // throw and a null input throws at Contains, and both cases end in the catch.
                newSheetNo = oldSheetNo.Substring(1);

                if (string.IsNullOrEmpty(newSheetNo))
                {
                    if (is_order)
                    {
                        message = "支付单数据或格式不正确";
                    }
                    else
                    {
                        message = "退款单数据或格式不正确";
                    }

                    return false;
                }

                // Refund rule: after the strip, a number longer than 25 characters is rejected
                // unless it still contains one of the marker strings.
                if (!is_order && newSheetNo.Length > 25
                    && newSheetNo.IndexOf("GUAZUZFB") == -1
                    && newSheetNo.IndexOf("*") == -1
                    && newSheetNo.IndexOf("*") == -1
                    && newSheetNo.IndexOf("GUAZU") == -1)
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("退单", newSheetNo);
                    message = "退款单格式不正确，只有退款单需要带GUAZU前缀和8位系列号和*连接符，退款单与支付单的流水号必须相同\n请检查退款单时候已经带上请求的8位系列号,*连接符和GUAZU字符！";

                    return false;
                }

                // Order rule: 35 characters after the strip is the limit. A 36-character input
                // leaves 35 and passes, while a 37-character input leaves 36 and is rejected.
                if (is_order && newSheetNo.Length > 35)
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("支付单", newSheetNo);
                    message = "支付单号过长，支付单数据或格式不正确！";

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and becomes false, with the generic message chosen by
                // is_order.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中间件验证退款单失败", "退款单信息:" + ex.ToString());

                if (is_order)
                {
                    message = "支付单数据或格式不正确";
                }
                else
                {
                    message = "退款单数据或格式不正确";
                }

                return false;
            }
        }

        /// <summary>
        /// 获取商品PLU简数
        /// </summary>
        public virtual string GetItemPluInfo(string itemno, string parameter, string itemsubno)
        {
            return "10";
        }

        /// <summary>
        /// 更新商品PLU简数
        /// </summary>
        public virtual string SetItemPluInfo(string itemno, string parameter, string itemsubno)
        {
            return "";
        }

        /// <summary>
        /// 订单审核
        /// </summary>
        public virtual W82RetMsg OrderApprove(string branchNo, string orderNo, string other)
        {
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                // A null or empty order number returns early with only Msg set.
                if (string.IsNullOrEmpty(orderNo))
                {
                    retMsg.Msg = "订单号不能为空！";
                    return retMsg;
                }

                W82RetMsg retVal = new W82RetMsg();

                // Only numbers containing "DD" are looked up in t_app_order, with single quotes
                // doubled inside the SQL literal. A row with approve_flag '1' returns State true
                // without calling the remote service.
                if (orderNo.Contains("DD") && DbHelper.Exists("select 1 from t_app_order where order_no='" + orderNo.Replace("'", "''") + "' and approve_flag='1'", null))
                {
                    retVal.State = true;
                    retVal.Msg = "订单已审核！";
                    retMsg = retVal;

                    return retMsg;
                }

                object result = null;

                // The scalar result becomes the prefix of the service request, and a null or empty
                // result stops here with State false.
                result = GlobalHelper._Global.GetSingle("Select 10", new IDbDataParameter[0]);

                if (result == null || result.ToString() == "")
                {
                    retVal = new W82RetMsg();
                    retVal.State = false;
                    retVal.Msg = "第三方中台错误,请联系管理员！";

                    retMsg = retVal;
                    return retMsg;
                }

                string res = null;

                // The request is the scalar result followed by "|orderNo|branchNo". A result "R",
                // order "DD1" and branch "001" give "R|DD1|001". It goes to the configured
                // DataCenterCode with 180000 as the third argument.
                res = WcfClient.CallService(result.ToString() + string.Format("|{0}|{1}", orderNo, branchNo), GlobalHelper._Global._MiddleWareArgs.DataCenterCode, 180000);

                // Success is a substring match on "OK", not equality. A null reply throws here and
                // lands in the catch.
                if (res.Contains("OK"))
                {
                    retVal = new W82RetMsg();
                    retVal.State = true;
                    retVal.Msg = "OK";
                    retMsg = retVal;

                    return retMsg;
                }

                retVal = new W82RetMsg();
                retVal.State = false;
                // The raw reply is appended to the failure text shown to the POS.
                retVal.Msg = "订单审核出现错误，请重启POS机！" + res;
                retMsg = retVal;
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, and the caller gets a fixed failure text with State
                // false.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中间件订单审核失败", "详细信息:" + ex.Message);
                retMsg = new W82RetMsg();
                retMsg.State = false;
                retMsg.Msg = "订单审核失败，请联系管理员！";
            }
            return retMsg;
        }

        #endregion

        public virtual string CheckFilesInfo(string content, string par1, string par2)
        {
            try
            {
                // Any exception from the BLL collapses to "-1", the same string a failing helper
                // result could carry.
                return MiddleWareBLL.CheckFilesInfo(content, par1, par2);
            }
            catch (Exception)
            {
                return "-1";
            }
        }

        public virtual string GetOtherAction(string content, string par1, string par2)
        {
            try
            {
                // Exceptions become "-1", as in CheckFilesInfo.
                return MiddleWareBLL.GetOtherAction(par1, par2);
            }
            catch (Exception)
            {
                return "-1";
            }
        }


        public virtual W82RetItemImageMsg GetImage(string type, string key, string par1, string par2)
        {
            // Only type "00" selects a system image by key. Any other value, null included, goes
            // to the item image lookup.
            if (type == "00")
            {
                return MiddleWareBLL.GetSysImage(key);
            }
            else
            {
                return ItemInOutHelper.GetItemImage(key);
            }
        }

        public virtual W82NewRetMsg JSBankPort(string type, string url, string data1, string data2, string data3, string data4, string data5, string encoding)
        {
            return BLL.JSBank.PortHandler.JSBankPort(type, url, data1, data2, data3, data4, data5, encoding);
        }

        public virtual _168Result_auth_info _168CashierLogin(string store_no, string sercet, string par1 = "", string par2 = "")
        {
            // The helper's result is cast to _168Result_auth_info, and par1 and par2 are not
            // forwarded.
            return (_168Result_auth_info)_168shlPayHelper.Auth(store_no, sercet);
        }

        public virtual _168Result_getvip_info _168GetVip(string branch_no, string auth_code, string barcode, string par1 = "", string par2 = "")
        {
            // The final argument is the fixed value 1, and the same applies in _168VipPay.
            return _168shlPayHelper.GetVipInfo(branch_no, auth_code, barcode, 1);
        }

        /// <summary>
        /// 会员支付
        /// </summary>
        public virtual _168Result_vippay_info _168VipPay(string branch_no, string auth_code, string barcode, decimal amt, string order_no, string par1 = "", string par2 = "")
        {
            return _168shlPayHelper.VipPay(branch_no, auth_code, barcode, amt, order_no, 1);
        }

        public virtual W82RetInvoic SendInvoic(string branch_no, string flow_no, decimal amount, string body, string par1, string par2, string par3)
        {
            return BLL.Invoice.InvoiceController.SendInvoic(branch_no, flow_no, amount, body, par1, par2, par3);
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="shopId">店铺编码</param>
        /// <param name="mobile_no">会员手机号</param>
        public virtual W82ZBLVipInfo ZBLGetVipInfo(string shopId, string mobile_no)
        {
            // The helper result is cast to W82ZBLVipInfo.
            return (W82ZBLVipInfo)BLL.ZBLHelper.GetVipInfo(shopId, mobile_no);
        }

        /// <summary>
        /// 保存会员信息
        /// </summary>
        /// <param name="cardNumber">卡号</param>
        /// <param name="typeId">会员卡类型编码</param>
        /// <param name="typeName">会员卡类型</param>
        /// <param name="vipName">会员名称</param>
        /// <param name="vipSex">会员性别（1为男、2为女）</param>
        /// <param name="vipBirthday">会员生日</param>
        /// <param name="mobileNo">会员手机号码</param>
        /// <param name="vipTel">会员座机号码</param>
        /// <param name="vipEmail">会员邮箱</param>
        /// <param name="grade">会员等级</param>
        /// <param name="vipZip">会员邮编</param>
        /// <param name="vipAddress">会员地址</param>
        /// <param name="vipStartDate">有效开始日期</param>
        /// <param name="vipEndDate">有效结束日期</param>
        /// <param name="shopId">店铺ID</param>
        /// <param name="branchNo">店铺编码</param>
        /// <param name="branchName">店铺名称</param>
        /// <param name="operId">操作员ID</param>
        /// <param name="operName">操作员名称</param>
        /// <param name="operDate">操作时间</param>
        public virtual W82RetMsg ZBLSaveVipInfo(string cardNumber, string typeId, string typeName, string vipName, int vipSex, string vipBirthday, string mobileNo, string vipTel, string vipEmail,
            int grade, string vipZip, string vipAddress, string vipStartDate, string vipEndDate, int shopId, string branchNo, string branchName, string operId,
            string operName, string operDate)
        {
            // The arguments are wrapped in an anonymous object whose property names match the
            // parameter names, such as cardNumber and mobileNo, so renaming a parameter renames
            // the property SaveVipInfo receives.
            return BLL.ZBLHelper.SaveVipInfo(new { cardNumber, typeId, typeName, vipName, vipSex, vipBirthday, mobileNo, vipTel, vipEmail, grade,
                vipZip, vipAddress, vipStartDate, vipEndDate, shopId, branchNo, branchName, operId, operName, operDate });
        }
    }
}
