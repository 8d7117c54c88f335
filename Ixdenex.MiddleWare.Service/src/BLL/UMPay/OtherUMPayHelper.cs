/*
 * Builds signed form requests for a payment gateway and turns its XML replies into result objects
 * for paying, querying, refunding, reversing and downloading a statement. Each public method fills
 * a parameter dictionary and signs the key-sorted text from GetSignStr with SignUtil.sign. It then
 * adds that signature as "sign" and posts the GetParmStr text through HttpHelper.PostWebRequest,
 * using the gateway settings in Config._UMPaySettingInfo. The four transaction methods read
 * retcode and retmsg from the first response element through GetXmlNodeValue and map them to a
 * W82OrderResultState value, while the statement method returns the raw reply. A failed post or
 * any caught exception gives State -1, and each caught exception is also logged to the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.UMPay
{
    /// <summary>
    /// Every member is static and the class keeps no fields, so calls share only the Config and
    /// GlobalHelper values they read.
    /// </summary>
    public class OtherUMPayHelper
    {
        /// <summary>
        /// 按照字典Key做升序生成签名字符串
        /// </summary>
        private static string GetSignStr(Dictionary<string, object> parms)
        {
            // Pairs are ordered by key with the default string comparer and joined as key=value,
            // with "&" between pairs and none at the end. For { b=2, a=1 } the result is
            // "a=1&b=2", and an empty dictionary gives "". Values become text by string
            // concatenation, so a null value adds nothing after "=".
            var sortByKeyDic = from objDic in parms orderby objDic.Key select objDic;

            String strParm = "";
            foreach (KeyValuePair<string, object> kvp in sortByKeyDic)
            {
                // This only skips the separator before the first pair, because after any pair
                // strParm holds at least a key and "=".
                if (!String.IsNullOrEmpty(strParm))
                {
                    strParm += "&";
                }
                strParm += kvp.Key + "=" + kvp.Value;
            }

            return strParm;
        }

        /// <summary>
        /// 构建提交参数列表
        /// </summary>
        private static string GetParmStr(Dictionary<string, object> parms)
        {
            // The key order is the same as in GetSignStr, so "sign", which is added after signing,
            // lands among the other keys in sorted order rather than at the end.
            var sortByKeyDic = from objDic in parms orderby objDic.Key select objDic;

            String strParm = "";
            foreach (KeyValuePair<string, object> kvp in sortByKeyDic)
            {
                // Each pair is followed by a param_name entry that repeats its key. For { a=1, b=2
                // } the result is "param_list=a=1&param_name=a&b=2&param_name=b&", and the
                // trailing "&" is kept.
                strParm += kvp.Key + "=" + kvp.Value + "&param_name=" + kvp.Key + "&";
            }

            return "param_list=" + strParm;
        }

        /// <summary>
        /// 提交订单支付
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            // Maps retcode BCTS_0000 to Success, BCTS_6111 or "200" to Waiting, and anything else
            // to Fail. State -1 means either the post failed, with responseData in Desc, or an
            // exception was caught, with its text in Desc.
            Ixdenex.Alipay.Trade.W82OrderResult returnValue;
            try
            {
                // The clock is read once so that order_date, order_time, request_time and trace_no
                // describe the same instant, and trace_no repeats the 14-digit request_time.
                DateTime dtNow = DateTime.Now;

                Dictionary<string, object> parms = new Dictionary<string, object>();

                parms.Add("cmd_id", Config._UMPaySettingInfo.SubmitOrderPayCode);  //接口 业务代码：交易类型
                parms.Add("channel", Config._UMPaySettingInfo.Channel);             //交易渠道
                parms.Add("merchant_id", Config._UMPaySettingInfo.MerchantId);      //商户代码
                parms.Add("order_id", sheetNo);                                 //订单号码 pos小票号
                parms.Add("order_date", dtNow.ToString("yyyyMMdd"));            //订单日期 yyyyMMdd 
                parms.Add("order_time", dtNow.ToString("HHmmss"));              //订单时间 HHmmss
                parms.Add("order_timeout", Config._UMPaySettingInfo.WaitTime);  //订单超时结束时间 二维码刷新时间
                // The amount is sent in cents: 12.34 becomes 1234. Convert.ToInt32 rounds a half
                // to the even integer, so 0.125 gives 12.5 and then 12. A value outside the int
                // range throws OverflowException, which the catch turns into State -1.
                parms.Add("total_amount", Convert.ToInt32(amount * 100));       //交易金额
                parms.Add("user_code", userBarcode);                            //用户条码
                parms.Add("attach", itemString);                                //附加项内容
                parms.Add("pos_id", "0");
                parms.Add("branch_id", "0");
                parms.Add("version_id", "1");
                parms.Add("request_time", dtNow.ToString("yyyyMMddHHmmss"));
                parms.Add("trace_no", dtNow.ToString("yyyyMMddHHmmss"));
                parms.Add("currency_type", "1");
                parms.Add("coupon_amount", "0");
                parms.Add("device_type", "0");

                // The signature is computed before "sign" is added, so it covers every other key
                // but not itself. Adding any parameter after this line would leave it outside the
                // signed text.
                string signStr = GetSignStr(parms);
                parms.Add("sign", SignUtil.sign(signStr));


                string xmlStr = "";

                string responseData = "";
                // The code reads xmlStr only when PostWebRequest returns true and falls back to
                // responseData as the description when it returns false.
                if (HttpHelper.PostWebRequest(Config._UMPaySettingInfo.MainUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref responseData, ref xmlStr, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    string retcode = "";
                    string reterrmsg = "";

                    XmlDocument xmldoc = new XmlDocument();
                    // With no resolver set, LoadXml does not fetch external DTDs or entities named
                    // in the reply. A reply that is not well-formed XML makes LoadXml throw, and
                    // the catch then returns State -1.
                    xmldoc.XmlResolver = null;
                    xmldoc.LoadXml(xmlStr);
                    // The first response element anywhere in the document is used. If there is
                    // none, xmlNode is null, both lookups below return exception text, and the
                    // result falls to Fail.
                    var xmlNode = xmldoc.SelectSingleNode("//response");

                    retcode = GetXmlNodeValue("retcode", xmlNode);
                    reterrmsg = GetXmlNodeValue("retmsg", xmlNode);

                    Ixdenex.Alipay.Trade.W82OrderResultState totalStatus;
                    if (retcode == "BCTS_0000")
                    {
                        totalStatus = W82OrderResultState.Success;
                    }
                    else if (retcode == "BCTS_6111" || retcode == "200")
                    {
                        totalStatus = W82OrderResultState.Waiting;
                    }
                    else
                    {
                        totalStatus = W82OrderResultState.Fail;
                    }

                    returnValue = new W82OrderResult();
                    returnValue.State = (int)totalStatus;
                    // Desc is the code and the message joined by "-", and it keeps the code even
                    // when the message lookup returned exception text.
                    returnValue.Desc = retcode + "-" + reterrmsg;
                }
                else
                {
                    returnValue = new W82OrderResult();
                    returnValue.State = -1;
                    returnValue.Desc = responseData;
                }

            }
            catch (Exception ex)
            {
                // The full exception text is both logged and returned in Desc, so the caller sees
                // the same detail as the log.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中融云闪付交易异常", "交易请求参数异常：" + ex.ToString());

                returnValue = new W82OrderResult();
                returnValue.State = -1;
                returnValue.Desc = ex.ToString();
            }

            return returnValue;
        }

        #region private static string GetXmlNodeValue(string nodeName, XmlNode node)
        /// <summary>
        /// Returns the inner XML of the first child of node that matches nodeName. A missing child
        /// or a null node throws NullReferenceException, and the exception text is then returned as
        /// the value. Callers therefore never get null, and such a value matches none of the return
        /// codes they compare against.
        /// </summary>
        private static string GetXmlNodeValue(string nodeName, XmlNode node)
        {
            try
            {
                return node.SelectSingleNode(nodeName).InnerXml;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        #endregion

        /// <summary>
        /// 查询订单
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82QueryResult QueryOrder(string sheetNo)
        {
            // Here BCTS_0000 in retcode only means the query itself was answered, and the payment
            // state comes from subretcode. A retcode of BCTS_6111 or "200", which means Waiting in
            // SubmitOrderAndPay, counts as Fail in this method.
            Ixdenex.Alipay.Trade.W82QueryResult returnValue;
            try
            {
                DateTime dtNow = DateTime.Now;

                Dictionary<string, object> parms = new Dictionary<string, object>();

                parms.Add("cmd_id", Config._UMPaySettingInfo.QueryOrderCode);//接口 业务代码：交易类型
                parms.Add("merchant_id", Config._UMPaySettingInfo.MerchantId);//商户代码
                // order_date and order_time come from the current clock like the other timestamps,
                // and the order being queried is identified by order_id.
                parms.Add("order_date", dtNow.ToString("yyyyMMdd"));//订单日期
                parms.Add("order_time", dtNow.ToString("HHmmss"));//订单时间
                parms.Add("order_id", sheetNo);//原订单号
                parms.Add("request_time", dtNow.ToString("yyyyMMddHHmmss"));
                parms.Add("channel", Config._UMPaySettingInfo.Channel);//交易渠道
                parms.Add("trace_no", dtNow.ToString("yyyyMMddHHmmss"));

                string signStr = GetSignStr(parms);
                parms.Add("sign", SignUtil.sign(signStr));

                string xmlStr = "";
                string responseData = "";

                if (HttpHelper.PostWebRequest(Config._UMPaySettingInfo.MainUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref responseData, ref xmlStr, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    string retcode = "";
                    string reterrmsg = "";

                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.LoadXml(xmlStr);
                    var xmlNode = xmldoc.SelectSingleNode("//response");

                    retcode = GetXmlNodeValue("retcode", xmlNode);
                    reterrmsg = GetXmlNodeValue("retmsg", xmlNode);

                    W82OrderResultState totalStatus;

                    if (retcode == "BCTS_0000")
                    {
                        string subretcode = GetXmlNodeValue("subretcode", xmlNode);
                        totalStatus = W82OrderResultState.Fail;

                        // BCTS_0000 in subretcode means paid, and BCTS_6111 means the payment is
                        // still pending. Any other subretcode, including a missing one, is Fail.
                        if (subretcode == "BCTS_0000")
                        {
                            totalStatus = W82OrderResultState.Success;
                        }
                        else if (subretcode == "BCTS_6111")
                        {
                            totalStatus = W82OrderResultState.Waiting;
                        }
                    }
                    else
                    {
                        totalStatus = W82OrderResultState.Fail;
                    }

                    returnValue = new W82QueryResult();
                    returnValue.State = (int)totalStatus;
                    returnValue.Desc = retcode + "-" + reterrmsg;
                }
                else
                {
                    returnValue = new W82QueryResult();
                    returnValue.State = -1;
                    returnValue.Desc = responseData;
                }

            }
            catch (Exception ex)
            {
                // The exception path matches SubmitOrderAndPay: the error is logged, then State is
                // -1 and Desc holds the exception text.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中融云闪付交易异常", "交易请求参数异常：" + ex.ToString());

                returnValue = new W82QueryResult();
                returnValue.State = -1;
                returnValue.Desc = ex.ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// 退款
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82RefundResult RefundOrder(string sheetNo, decimal orderAmount)
        {
            // Only retcode BCTS_0000 gives Success and every other code gives Fail, so a refund
            // result is never Waiting.
            Ixdenex.Alipay.Trade.W82RefundResult returnValue;
            try
            {
                DateTime dtNow = DateTime.Now;

                Dictionary<string, object> parms = new Dictionary<string, object>();

                parms.Add("cmd_id", Config._UMPaySettingInfo.RefundOrderCode);//接口 业务代码：交易类型
                parms.Add("service_id", "P004");//服务代码 业务功能编号
                parms.Add("merchant_id", Config._UMPaySettingInfo.MerchantId);//商户代码
                // refund_amount uses the same cent conversion and rounding as total_amount, so
                // 5.005 becomes 500.5 and then 500.
                parms.Add("refund_amount", Convert.ToInt32(orderAmount * 100));//交易金额
                // A new Guid with its hyphens removed gives 32 hex digits, so each call sends a
                // different refund_order_id, even for the same sheetNo and amount.
                parms.Add("refund_order_id", System.Guid.NewGuid().ToString().Replace("-",""));//退款订单号
                parms.Add("order_id", sheetNo);//原订单号
                parms.Add("order_date", dtNow.ToString("yyyyMMdd"));//订单日期
                parms.Add("order_time", dtNow.ToString("HHmmss"));//订单时间
                parms.Add("request_time", dtNow.ToString("yyyyMMddHHmmss"));
                parms.Add("channel", Config._UMPaySettingInfo.Channel);//交易渠道
                // trace_no is the six characters starting at index 4 of sheetNo, so
                // "0001123456789" gives "123456". A sheetNo shorter than 10 characters throws
                // ArgumentOutOfRangeException and a null sheetNo throws NullReferenceException,
                // and both end in State -1.
                parms.Add("trace_no", sheetNo.Substring(4, 6));

                // As in the other methods, the signature is taken before "sign" is added, over the
                // keys added above in sorted order.
                string signStr = GetSignStr(parms);
                parms.Add("sign", SignUtil.sign(signStr));

                string xmlStr = "";
                string responseData = "";

                if (HttpHelper.PostWebRequest(Config._UMPaySettingInfo.MainUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref responseData, ref xmlStr, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    string retcode = "";
                    string reterrmsg = "";

                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.LoadXml(xmlStr);
                    var xmlNode = xmldoc.SelectSingleNode("//response");

                    retcode = GetXmlNodeValue("retcode", xmlNode);
                    reterrmsg = GetXmlNodeValue("retmsg", xmlNode);

                    W82OrderResultState totalStatus;
                    if (retcode == "BCTS_0000")
                    {
                        totalStatus = W82OrderResultState.Success;
                    }
                    else
                    {
                        totalStatus = W82OrderResultState.Fail;
                    }

                    returnValue = new W82RefundResult();
                    returnValue.State = (int)totalStatus;
                    returnValue.Desc = (retcode +"-"+ reterrmsg);
                }
                else
                {
                    returnValue = new W82RefundResult();
                    returnValue.State = -1;
                    returnValue.Desc = responseData;
                }

            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中融云闪付交易异常", "交易请求参数异常：" + ex.ToString());

                returnValue = new W82RefundResult();
                returnValue.State = -1;
                returnValue.Desc = ex.ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// 撤销订单
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82RefundResult ReverseOrder(string sheetNo, decimal orderAmount)
        {
            // Sends ReverseOrderCode with the order's id, timestamps and channel, and maps retcode
            // the same way as RefundOrder: BCTS_0000 is Success and anything else is Fail.
            Ixdenex.Alipay.Trade.W82RefundResult returnValue;
            try
            {
                DateTime dtNow = DateTime.Now;

                Dictionary<string, object> parms = new Dictionary<string, object>();

                parms.Add("cmd_id", Config._UMPaySettingInfo.ReverseOrderCode);//接口 业务代码：交易类型
                parms.Add("merchant_id", Config._UMPaySettingInfo.MerchantId);//商户代码
                parms.Add("order_id", sheetNo);//原交易订单号
                parms.Add("order_date", dtNow.ToString("yyyyMMdd"));
                parms.Add("order_time", dtNow.ToString("HHmmss"));
                parms.Add("orig_order_time", dtNow.ToString("yyyyMMddHHmmss"));//原交易时间
                parms.Add("request_time", dtNow.ToString("yyyyMMddHHmmss"));
                parms.Add("channel", Config._UMPaySettingInfo.Channel);//交易渠道

                string signStr = GetSignStr(parms);
                parms.Add("sign", SignUtil.sign(signStr));

                string xmlStr = "";
                string responseData = "";

                // The post goes to MainUrl like the other transaction calls, and a false return
                // puts responseData into Desc with State -1.
                if (HttpHelper.PostWebRequest(Config._UMPaySettingInfo.MainUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref responseData, ref xmlStr, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    string retcode = "";
                    string reterrmsg = "";

                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.LoadXml(xmlStr);
                    var xmlNode = xmldoc.SelectSingleNode("//response");

                    retcode = GetXmlNodeValue("retcode", xmlNode);
                    reterrmsg = GetXmlNodeValue("retmsg", xmlNode);

                    W82OrderResultState totalStatus;
                    if (retcode == "BCTS_0000")
                    {
                        totalStatus = W82OrderResultState.Success;
                    }
                    else
                    {
                        totalStatus = W82OrderResultState.Fail;
                    }

                    returnValue = new W82RefundResult();
                    returnValue.State = (int)totalStatus;
                    returnValue.Desc = retcode+"-"+ reterrmsg;
                }
                else
                {
                    returnValue = new W82RefundResult();
                    returnValue.State = -1;
                    returnValue.Desc = responseData;
                }

            }
            catch (Exception ex)
            {
                // A caught exception is logged and returned the same way as in the other methods.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中融云闪付交易异常", "交易请求参数异常：" + ex.ToString());

                returnValue = new W82RefundResult();
                returnValue.State = -1;
                returnValue.Desc = ex.ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// 获取订单明细
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82RefundResult UMPayGetOrderDetail(string orderDate)
        {
            // The reply is not parsed. After a successful post, State is 1 and Desc holds xmlStr
            // unchanged, so the caller must read the statement from Desc.
            W82RefundResult retValue;
            try
            {
                DateTime dtNow = DateTime.Now;

                Dictionary<string, object> parms = new Dictionary<string, object>();

                // cmd_id is the fixed value "1" here, where the other methods take their command
                // code from Config.
                parms.Add("cmd_id", "1");//接口 业务代码：交易类型
                parms.Add("merchant_id", Config._UMPaySettingInfo.MerchantId);//商户代码
                parms.Add("order_date", dtNow.ToString("yyyyMMdd"));//订单日期
                parms.Add("order_time", dtNow.ToString("HHmmss"));//订单时间
                // orderDate is passed as given into down_date, while order_date and order_time
                // come from the current clock.
                parms.Add("down_date", orderDate); //下载对账单的日期
                parms.Add("request_time", dtNow.ToString("yyyyMMddHHmmss"));
                parms.Add("channel", Config._UMPaySettingInfo.Channel);//交易渠道

                string signStr = GetSignStr(parms);
                parms.Add("sign", SignUtil.sign(signStr));

                W82RefundResult aliResponse;
                string xmlStr = "";

                string responseData = "";

                // This is the only call that posts to GetDetailUrl rather than MainUrl.
                if (HttpHelper.PostWebRequest(Config._UMPaySettingInfo.GetDetailUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref responseData, ref xmlStr, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    aliResponse = new W82RefundResult();
                    aliResponse.State = 1;
                    aliResponse.Desc = xmlStr;
                }
                else
                {
                    aliResponse = new W82RefundResult();
                    aliResponse.State = -1;
                    aliResponse.Desc = responseData;
                }

                retValue = aliResponse;

            }
            catch (Exception ex)
            {
                // A caught exception gives State -1 with the exception text in Desc, after it has
                // been logged to the database.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("中融云闪付交易异常", "交易请求参数异常：" + ex.ToString());

                W82RefundResult aliBackResponse = new W82RefundResult();
                aliBackResponse.State = -1;
                aliBackResponse.Desc = ex.ToString();
                retValue = aliBackResponse;
            }

            return retValue;
        }
    }
}
