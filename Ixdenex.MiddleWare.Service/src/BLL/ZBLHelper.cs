/*
 * Member lookup, member saving, sales-flow upload, payment and payment-result queries all go over
 * HTTP to a remote retail platform, and each one turns the reply into a success or failure result
 * object. A single security key is kept in static state, set by SendKey. Each public method first
 * makes sure a usable key exists, then posts a JSON body to a PHP endpoint with the key appended
 * to the URL. The reply is deserialized into an envelope derived from result_info, whose code
 * picks the outcome. A 401 reply clears the key flag so the next call fetches a new key, and any
 * exception inside a method is caught and returned as a failure result rather than thrown.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections.Generic;
using System.Text;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service;
using System.Data;
using Ixdenex.Global;
using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// All members are static and there is no instance state. Because a static constructor runs
    /// before the first member access, callers never need to call SendKey themselves before using
    /// the other methods.
    /// </summary>
    public class ZBLHelper
    {
        /// <summary>
        /// Holds the text last returned by the key endpoint and is appended to every request URL
        /// after "key=". It may be null or empty after a failed fetch, so it is read only once
        /// isSendKey is true.
        /// </summary>
        static string key;
        /// <summary>
        /// Gate for every request method: it is true only after a fetch returned a non-empty key.
        /// It is cleared by a failed fetch or by any 401 reply.
        /// </summary>
        static bool isSendKey;
        /// <summary>
        /// The key is fetched once when the class is first used. A failure here is logged and
        /// leaves isSendKey false, so every later call retries SendKey before contacting the
        /// platform.
        /// </summary>
        static ZBLHelper()
        {
            // SendKey catches exceptions raised inside its own try block, so a failed fetch at
            // startup does not by itself make the type initializer fail.
            SendKey();
        }
        /// <summary>
        /// Fetches the security key that every other request appends to its URL. It sets the shared
        /// static state, and concurrent callers can overwrite it.
        /// </summary>
        public static void SendKey()
        {
            try
            {
                // A fresh GUID is sent as the nonce for each key request.
                Guid nonce_str = Guid.NewGuid();
                // The endpoint path and the nonce are passed as separate arguments, and the
                // configured HttpsTls setting is passed through unchanged. Whatever text the GET
                // returns becomes the key.
                key = Ixdenex.Global.HttpHelper.ZBLGetHttp("Getkey.php?nocestr=", nonce_str.ToString(), GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                // The log entry records only whether a key came back, never the key value.
                LogService.Logger.WritePayLog("启用周边零售，获取安全密匙", string.IsNullOrEmpty(key) ? "未获取到密匙" : "已获取密匙");
                // isSendKey becomes true only when the request returns a key that is not empty;
                // otherwise the next call retries SendKey.
                isSendKey = !string.IsNullOrEmpty(key);
            }
            catch (Exception err)
            {
                // The full exception text goes to the database error log; nothing is rethrown.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("获取密匙出错", "获取密匙出错：" + err.ToString());
                // key may still hold an older value, or a value assigned just before the
                // exception, but it is not used while this flag is false.
                isSendKey = false;
            }
        }

        /// <summary>
        /// 查询会员信息
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="mobile_no"></param>
        /// <returns></returns>
        public static W82ZBLVipInfo GetVipInfo(string shopId, string mobile_no)
        {
            // r is declared before the try so the default branch of the code switch can return the
            // raw reply text.
            string r = string.Empty;

            try
            {
                // Retry the key once if no earlier fetch succeeded; stop if it still fails.
                if (!isSendKey)
                    SendKey();

                // Second check after the retry above; no request is sent without a key.
                if (!isSendKey)
                {
                    return new W82ZBLVipInfo() { state = false, message = "获取周边密匙失败" };
                }

                // shopId is converted with long.Parse, so a null or non-numeric value throws
                // before anything is sent and is reported through the catch as a communication
                // failure. The body is an anonymous object with properties mobile_no and shop_id.
                r = Ixdenex.Global.HttpHelper.ZBLPostWebRequest("Getvip.php?key=", key, Ixdenex.Global.JsonTools.JavaObjectToJson(new
                {
                    mobile_no = mobile_no,
                    shop_id = long.Parse(shopId)
                }), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // A reply that deserializes to null makes result.code throw, and that also lands
                // in the catch.
                getvip_result result = Ixdenex.Global.JsonTools.JavaJsonToObject<getvip_result>(r);
                // The same code mapping is repeated in every request method: 200 success, 201
                // empty key parameter, 401 expired key, 403 no permission, 404 endpoint or
                // configuration not found, and anything else returns the raw reply.
                switch (result.code)
                {
                    case 200:
                        // A 200 reply counts as success only when data is present as well.
                        if (result.data != null)
                        {
                            // The deserialized data object itself is marked successful and
                            // returned, so the member fields come straight from the platform
                            // reply.
                            result.data.state = true;
                            result.data.message = "查询会员成功";
                            return result.data;
                        }
                        else
                            return new W82ZBLVipInfo() { state = false, message = "返回数据为空" };

                    // 201 and the codes after it return a new failure object; any partial data in
                    // the reply is dropped.
                    case 201:
                        return new W82ZBLVipInfo() { state = false, message = "错误：ZBLSecretKey参数不能为空！" };

                    // A 401 means the key expired. isSendKey is cleared, so the next call fetches
                    // a new key.
                    case 401:
                        isSendKey = false;
                        return new W82ZBLVipInfo() { state = false, message = "错误：ZBLSecretKey操作超时，请重新获取！" };

                    case 403:
                        return new W82ZBLVipInfo() { state = false, message = "错误：当前操作用户没有操作此功能的权限！" };

                    case 404:
                        return new W82ZBLVipInfo() { state = false, message = "错误：请求接口不存在，查询的配置信息不存在！" };

                    default:
                        // Unlisted codes return the raw reply text as the message.
                        return new W82ZBLVipInfo() { state = false, message = r };
                }
            }
            catch (Exception err) 
            {
                // The exception message is added to a fixed prefix; unlike the other request
                // methods, nothing is written to the database log here.
                return new W82ZBLVipInfo() { state = false, message = "查询会员请求通讯失败：" + err.Message};
            }
        }

        /// <summary>
        /// 保存会员信息
        /// </summary>
        /// <returns></returns>
        public static W82RetMsg SaveVipInfo(object vipInfo)
        {
            // Declared before the try for the same reason as in GetVipInfo: the default branch
            // returns the raw reply.
            string r = string.Empty;

            try
            {
                // Same lazy key check as the other request methods.
                if (!isSendKey)
                    SendKey();

                if (!isSendKey)
                {
                    return new W82RetMsg() { State = false, Msg = "获取周边密匙失败" };
                }

                // vipInfo is serialized as it arrives, with no reshaping, so its property names
                // become the JSON field names the endpoint receives.
                r = Ixdenex.Global.HttpHelper.ZBLPostWebRequest("Edittvip.php?key=", key, Ixdenex.Global.JsonTools.JavaObjectToJson(vipInfo), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // The raw reply is logged before parsing so it is kept even when parsing fails.
                LogService.Logger.WritePayLog("保存会员信息", r);

                // data is typed as object, so the saved record is never inspected; only its
                // presence matters.
                edittvip_result result = Ixdenex.Global.JsonTools.JavaJsonToObject<edittvip_result>(r);

                switch (result.code)
                {
                    case 200:
                        // A null data value with code 200 is still a failure, and that failure
                        // message carries the raw reply.
                        if (result.data != null)
                        {
                            W82RetMsg retMsg = new W82RetMsg();
                            retMsg.State = true;
                            retMsg.Msg = "保存会员信息成功";
                            return retMsg;
                        }
                        else
                        {
                            W82RetMsg retMsg = new W82RetMsg();
                            retMsg.State = false;
                            // The raw reply is appended so the cause can be read from the returned
                            // message.
                            retMsg.Msg = "返回数据为空：" + r;
                            return retMsg;
                        }

                    case 201:
                        {
                            W82RetMsg retMsg = new W82RetMsg();
                            retMsg.State = false; retMsg.Msg = "错误：ZBLSecretKey参数不能为空！";
                            return retMsg;
                        }

                    case 401:
                        {
                            W82RetMsg retMsg = new W82RetMsg();
                            // Clearing the flag forces SendKey on the next call of any request
                            // method, not only this one.
                            isSendKey = false;
                            retMsg.State = false; retMsg.Msg = "错误：ZBLSecretKey操作超时，请重新获取！";
                            return retMsg;
                        }

                    case 403:
                        {
                            W82RetMsg retMsg = new W82RetMsg();
                            retMsg.State = false; retMsg.Msg = "错误：当前操作用户没有操作此功能的权限！";
                            return retMsg;
                        }

                    case 404:
                        {
                            W82RetMsg retMsg = new W82RetMsg();
                            retMsg.State = false; retMsg.Msg = "错误：请求接口不存在，查询的配置信息不存在！";
                            return retMsg;
                        }
                    default:
                        {
                            W82RetMsg retMsg = new W82RetMsg();
                            // Unlisted codes pass the raw reply through as the message.
                            retMsg.State = false; retMsg.Msg = r;
                            return retMsg;
                        }
                }
            }
            catch (Exception err)
            {
               // Only err.Message is returned, with no prefix, and the exception is not logged to
               // the database.
               W82RetMsg retMsg = new W82RetMsg();
               retMsg.State = false; retMsg.Msg = err.Message;
               return retMsg;
            }
        }

        /// <summary>
        /// 上送流水
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="flow_no"></param>
        /// <returns></returns>
        public static W82ZBLSavOrderInfo SaveOrder(string branch_no, string flow_no)
        {
            try
            {
                // The flow number is logged before the key check, so every upload attempt shows in
                // the log even when the key cannot be fetched.
                LogService.Logger.WritePayLog("上送流水", flow_no);

                if (!isSendKey)
                    SendKey();

                if (!isSendKey)
                {
                    return new W82ZBLSavOrderInfo() { state = false, message = "获取周边密匙失败" };
                }

                //订单主体流水
                string site = GlobalHelper._Global.GetSysOptionValue("ZBLSite_No", "000000");

                // The stored procedure must return at least two tables: table 0 holds the payment
                // rows and table 1 holds the item rows. The site option defaults to "000000",
                // which int.Parse turns into shopId 0 while shopName keeps the text "000000".
                var datas = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("SP_ZBL_SaveOrder", new System.Data.SqlClient.SqlParameter[] { 
                    new System.Data.SqlClient.SqlParameter("branchno", branch_no), 
                    new System.Data.SqlClient.SqlParameter("flowno", flow_no) });

                // Stays null until the first payment row is read; the null test in the loop
                // depends on this.
                W82ZBLPayFlow zblPayFlow = null;

                // The first row of table 0 fixes the member, terminal, cashier and first payment;
                // later rows only adjust totals or the change entry, so the stored procedure's row
                // order decides which payment is treated as primary.
                foreach (DataRow item in datas.Tables[0].Rows)
                {
                    // The first row sets every header field, and later rows take one of the two
                    // branches below.
                    if (zblPayFlow == null)
                    {
                        // Each DataRow value is converted through its text form. A DBNull in any
                        // numeric or date column except Receivable throws and fails the whole
                        // upload. JufuBalance is passed to EncyptPass with false before
                        // decimal.Parse. A blank Vip_Name falls back to Vip_No. Both dates are
                        // rewritten as 14-digit year-to-second strings. payAmt and saleAmt both
                        // start from this row's Money.
                        zblPayFlow = new W82ZBLPayFlow()
                        {
                            branchNo = branch_no,
                            cardNo = item["Vip_No"].ToString().Trim(),
                            cardNumber = item["Vip_No"].ToString().Trim(),
                            residualAmt = decimal.Parse(ObmeNia.Service.Utility.Utility.EncyptPass(item["JufuBalance"].ToString(), false)),
                            vipTotalIntegral = decimal.Parse(item["Vip_Integral"].ToString()),
                            vipName = item["Vip_Name"].ToString().Trim() == "" ? item["Vip_No"].ToString().Trim() : item["Vip_Name"].ToString().Trim(),
                            coinNo = item["Card_No"].ToString().Trim(),
                            coinRate = decimal.Parse(item["Exchange"].ToString()),
                            comNo = int.Parse(item["Branch_No"].ToString()),
                            counterNo = item["Machine_Code"].ToString().Trim(),
                            counterName = item["Machine_Code"].ToString().Trim(),
                            flowId = int.Parse(item["Tseq"].ToString()),
                            flowNo = flow_no,
                            integral = decimal.Parse(item["Receivable"] is DBNull ? "0" : item["Receivable"].ToString()),
                            operId = item["Cashier_Code"].ToString().Trim(),
                            operDate = DateTime.Parse(item["SaleDate"].ToString().Trim()).ToString("yyyyMMddHHmmss"),
                            memo = item["InvoiceInfo"].ToString().Trim(),
                            operName = item["Cashier_Name"].ToString().Trim(),
                            other1 = item["Remark"].ToString().Trim(),
                            other2 = item["Other1"].ToString().Trim(),
                            other3 = item["Other2"].ToString().Trim(),
                            payAmt = decimal.Parse(item["Money"].ToString()),
                            payWay = item["PayGate_Code"].ToString(),
                            saleAmt = decimal.Parse(item["Money"].ToString()),
                            saleMan = item["Clerk_Code"].ToString().Trim(),
                            saleManName = item["Clerk_Name"].ToString().Trim(),
                            saleWay = item["PayGate_Code"].ToString().Trim(),
                            shiftDate = DateTime.Parse(item["JbrDate"].ToString().Trim()).ToString("yyyyMMddHHmmss"),
                            shopId = int.Parse(site),
                            shopName = site,
                            voucherNo = item["InvoiceCode"].ToString().Trim(),
                            miniProgramPay = 0  //扫码自己抵用
                        };
                    }
                    //自己抵用
                    else if (item["PayGate_Code"].ToString() == "Z1")
                    {
                        // A Z1 row raises saleAmt only and leaves payAmt alone. For example, a
                        // first row with Money 80 and a Z1 row with Money 20 give saleAmt 100 and
                        // payAmt 80.
                        zblPayFlow.saleAmt += decimal.Parse(item["Money"].ToString());
                    }
                    else
                    {
                        // Every other non-first row replaces giveChange with a new object, so when
                        // there are several such rows only the last one is sent. This object has
                        // no residualAmt, vipTotalIntegral or miniProgramPay.
                        zblPayFlow.giveChange = new W82ZBLPayBase()
                        {
                            branchNo = branch_no,
                            cardNo = item["Vip_No"].ToString().Trim(),
                            cardNumber = item["Vip_No"].ToString().Trim(),
                            vipName = item["Vip_Name"].ToString().Trim() == "" ? item["Vip_No"].ToString().Trim() : item["Vip_Name"].ToString().Trim(),
                            coinNo = item["Card_No"].ToString().Trim(),
                            coinRate = decimal.Parse(item["Exchange"].ToString()),
                            comNo = int.Parse(item["Branch_No"].ToString()),
                            counterNo = item["Machine_Code"].ToString().Trim(),
                            counterName = item["Machine_Code"].ToString().Trim(),
                            flowId = int.Parse(item["Tseq"].ToString()),
                            flowNo = flow_no,
                            integral = decimal.Parse(item["Receivable"] is DBNull ? "0" : item["Receivable"].ToString()),
                            operId = item["Cashier_Code"].ToString().Trim(),
                            operDate = DateTime.Parse(item["SaleDate"].ToString().Trim()).ToString("yyyyMMddHHmmss"),
                            memo = item["InvoiceInfo"].ToString().Trim(),
                            operName = item["Cashier_Name"].ToString().Trim(),
                            other1 = item["Remark"].ToString().Trim(),
                            other2 = item["Other1"].ToString().Trim(),
                            other3 = item["Other2"].ToString().Trim(),
                            payAmt = decimal.Parse(item["Money"].ToString()),
                            payWay = item["PayGate_Code"].ToString().Trim(),
                            saleAmt = decimal.Parse(item["Money"].ToString()),
                            saleMan = item["Clerk_Code"].ToString().Trim(),
                            saleManName = item["Clerk_Name"].ToString().Trim(),
                            saleWay = item["PayGate_Code"].ToString().Trim(),
                            shiftDate = DateTime.Parse(item["JbrDate"].ToString().Trim()).ToString("yyyyMMddHHmmss"),
                            shopId = int.Parse(site),
                            shopName = site,
                            voucherNo = item["InvoiceCode"].ToString().Trim()
                        };
                    }
                }

                // No rows in table 0 means nothing can be uploaded; item lines are only read once
                // the main record exists, because they are attached to it.
                if (zblPayFlow == null)
                    return new W82ZBLSavOrderInfo() { state = false, message = "数值为空，请检查销售流水。" };
                else
                    zblPayFlow.details = new List<W82ZBLSaleFlow>();

                //订单从属流水
                foreach (DataRow item in datas.Tables[1].Rows)
                {
                    // One detail per row of table 1, in row order. currSalePrice and salePrice
                    // both come from Amount. vipPrice falls back to Amount when SalePrice is zero:
                    // SalePrice 0 and Amount 12.5 give vipPrice 12.5. A blank Size_Code becomes
                    // the fixed placeholder text.
                    zblPayFlow.details.Add(new W82ZBLSaleFlow
                    {
                        branchNo = branch_no,
                        brandName = item["Brand_Name"].ToString().Trim(),
                        brandNo = item["Brand_Code"].ToString().Trim(),
                        className = item["Big_Name"].ToString().Trim(),
                        classNameLv1 = item["Middle_Name"].ToString().Trim(),
                        classNameLv2 = item["Sub_Name"].ToString().Trim(),
                        classNameLv3 = item["Wee_Name"].ToString().Trim(),
                        classNo = item["Big_Code"].ToString().Trim(),
                        comNo = int.Parse(item["Branch_No"].ToString()),
                        counterName = item["Machine_Code"].ToString().Trim(),
                        counterNo = item["Machine_Code"].ToString().Trim(),
                        currSalePrice = decimal.Parse(item["Amount"].ToString()),//前台售价
                        flowId = int.Parse(item["Tseq"].ToString()),
                        inPrice = decimal.Parse(item["InPrice"].ToString()),
                        vipPrice = decimal.Parse(item["SalePrice"].ToString()) == decimal.Zero ? decimal.Parse(item["Amount"].ToString()) : decimal.Parse(item["SalePrice"].ToString()),
                        basePrice = decimal.Parse(item["PriceCost"].ToString()),
                        salePrice = decimal.Parse(item["Amount"].ToString()),
                        flowNo = flow_no,
                        itemName = item["Goods_Name"].ToString().Trim(),
                        itemNo = item["Goods_No"].ToString().Trim(),
                        itemSubno = item["Interior_Code"].ToString().Trim(),
                        itemSubname = item["Goods_AName"].ToString().Trim(),
                        itemRemark = item["Remark"].ToString().Trim(),
                        itemSize = item["Size_Code"].ToString().Trim() == "" ? "无" : item["Size_Code"].ToString().Trim(),
                        operId = item["Cashier_Code"].ToString().Trim(),
                        operDate = DateTime.Parse(item["SaleDate"].ToString().Trim()).ToString("yyyyMMddHHmmss"),
                        operName = item["Cashier_Name"].ToString().Trim(),
                        productArea = item["Other4"].ToString().Trim(),
                        saleMan = item["Clerk_Code"].ToString().Trim(),
                        saleManName = item["Clerk_Name"].ToString().Trim(),
                        saleQty = decimal.Parse(item["SaleNum"].ToString()),
                        saleAmt = decimal.Parse(item["Real_Money"].ToString()),
                        saleWay = item["PayGate_Code"].ToString().Trim(),
                        supNo = item["Stockholder_Code"].ToString().Trim(),
                        supName = item["Stockholder_Name"].ToString().Trim(),
                        unitNo = item["Unit_Code"].ToString().Trim(),
                        unitName = item["Unit_Name"].ToString().Trim(),
                        specFlag = item["IntegralFlag"].ToString().Trim(),
                        sourcePrice = decimal.Parse(item["OriPrice"].ToString()),
                        reasonNo = item["Other5"].ToString().Trim(),
                        reasonInfo = item["Other3"].ToString().Trim()
                    });
                }

                // The whole flow is sent in one request, with the header, the optional giveChange
                // and the details together.
                string returnJson = Ixdenex.Global.HttpHelper.ZBLPostWebRequest("Saveflow.php?key=", key, Ixdenex.Global.JsonTools.JavaObjectToJson(zblPayFlow), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // The reply is logged before parsing, so it is kept even if deserialization
                // throws.
                LogService.Logger.WritePayLog("上送流水", returnJson);

                // A reply that deserializes to null makes result.code throw, and the catch handles
                // it.
                saveflow_result result = Ixdenex.Global.JsonTools.JavaJsonToObject<saveflow_result>(returnJson);
                switch (result.code)
                {
                    case 200:
                        if (result.data != null)
                        {
                            // The whole reply is kept in the success message so callers can read
                            // what the platform returned.
                            return new W82ZBLSavOrderInfo() { state = true, message = "上送流水成功：" + returnJson };
                        }
                        else
                        {
                            // With code 200 and null data the upload is reported as failed, and
                            // the raw reply is included.
                            return new W82ZBLSavOrderInfo() { state = false, message = "返回数据为空：" + returnJson };
                        }
                    case 201:
                        return new W82ZBLSavOrderInfo() { state = false, message = "错误：ZBLSecretKey参数不能为空！" };
                    case 401:
                        // Same key reset as in the other methods.
                        isSendKey = false;
                        return new W82ZBLSavOrderInfo() { state = false, message = "错误：ZBLSecretKey操作超时，请重新获取！" };
                    case 403:
                        return new W82ZBLSavOrderInfo() { state = false, message = "错误：当前操作用户没有操作此功能的权限！" };
                    case 404:
                        return new W82ZBLSavOrderInfo() { state = false, message = "错误：请求接口不存在，查询的配置信息不存在！" };
                    default:
                        // Unlisted codes return the raw reply as the message.
                        return new W82ZBLSavOrderInfo() { state = false, message = returnJson };
                }
            }
            catch (Exception err)
            {
                // Only the exception message is logged, not the full stack text.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("上送流水异常", err.Message);
                return new W82ZBLSavOrderInfo() { state = false, message = err.Message };
            }
        }

        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="flow_no"></param>
        /// <param name="shop_id"></param>
        /// <param name="mobile_no"></param>
        /// <param name="sale_amt">支付总金额</param>
        /// <param name="details">商品流水</param>
        /// <param name="other1"></param>
        /// <param name="other2"></param>
        /// <param name="other3"></param>
        /// <returns></returns>
        public static W82RetMsg ZBLPay(string branch_no, string flow_no, string shop_id, string mobile_no, Decimal sale_amt, string details, string other1, string other2, string other3)
        {
            try
            {
                // Incoming item JSON names the field "ItemNo"; it is renamed to "items_no" before
                // parsing. The replacement is plain text, so the same substring inside any name or
                // value is rewritten too. A null details string throws here.
                details = details.Replace("ItemNo", "items_no");

                // Details are parsed before the key check, so malformed details JSON fails before
                // any request is sent, including the key request.
                goods_details d = Ixdenex.Global.JsonTools.JavaJsonToObject<goods_details>(details);
                //商品
                List<new_goods> goods = null;
                // When no detail list is present, goods stays null and the request is still sent,
                // with goods as null.
                if (d != null && d.detail != null)
                {
                    goods = new List<new_goods>();
                    foreach (var item in d.detail)
                    {
                        // price and quantity arrive as text and go through decimal.Parse; a null
                        // or non-numeric value throws and the whole payment fails through the
                        // catch.
                        goods.Add(new new_goods()
                        {
                            id = item.id,
                            name = item.name,
                            price = decimal.Parse(item.price),
                            quantity = decimal.Parse(item.quantity)
                        });
                    }
                }

                // Same lazy key check as the other request methods.
                if (!isSendKey)
                    SendKey();

                if (!isSendKey)
                {
                    return new W82RetMsg() { State = false, Msg = "获取周边密匙失败" };
                }

                // pay_amt is sent as an integer in hundredths. Convert.ToInt32 rounds a midpoint
                // to the nearest even value: 12.34 becomes 1234, and 0.005 becomes 0.5, which
                // rounds to 0. An amount whose hundredths exceed the Int32 range throws
                // OverflowException.
                string returnJson = Ixdenex.Global.HttpHelper.ZBLPostWebRequest("Paycredit.php?key=", key, Ixdenex.Global.JsonTools.JavaObjectToJson(new
                {
                    flowno = flow_no,
                    shop_id = int.Parse(shop_id),
                    mobile_no = mobile_no,
                    goods = goods,
                    pay_amt = Convert.ToInt32(sale_amt * new decimal(100))
                }), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // The payment reply is read with the same envelope as the flow upload, since only
                // code and data are needed.
                saveflow_result result = Ixdenex.Global.JsonTools.JavaJsonToObject<saveflow_result>(returnJson);
                switch (result.code)
                {
                    case 200:
                        // Success needs both a code of 200 and a data value whose text is not
                        // empty; an empty data string is reported as a failure.
                        if (result.data != null && result.data.ToString() != string.Empty)
                        {
                            return new W82RetMsg() { State = true, Msg = "抵用信息：" + returnJson };
                        }
                        else
                        {
                            // Here a null data value and an empty-text data value are both treated
                            // as failure.
                            return new W82RetMsg() { State = false, Msg = "周边返回数据为空，返回数据：" + returnJson };
                        }
                    case 201:
                        return new W82RetMsg() { State = false, Msg = "错误：ZBLSecretKey参数不能为空！" };
                    case 401:
                        // Same key reset as in the other methods.
                        isSendKey = false;
                        return new W82RetMsg() { State = false, Msg = "错误：ZBLSecretKey操作超时，请重新获取！" };
                    case 403:
                        return new W82RetMsg() { State = false, Msg = "错误：当前操作用户没有操作此功能的权限！" };
                    case 404:
                        return new W82RetMsg() { State = false, Msg = "错误：请求接口不存在，查询的配置信息不存在！" };
                    default:
                        return new W82RetMsg() { State = false, Msg = returnJson };
                }
            }
            catch (Exception err)
            {
                // The full exception text is logged, but only the message reaches the caller.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("费率抵用", err.ToString());
                return new W82RetMsg() { State = false, Msg = "抵用请求通讯失败：" + err.Message };
            }
        }

        /// <summary>
        /// 查询抵用结果
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="flow_no"></param>
        /// <param name="shop_id"></param>
        /// <param name="other1"></param>
        /// <param name="other2"></param>
        /// <param name="other3"></param>
        /// <returns></returns>
        public static Ixdenex.Alipay.Trade.W82QueryResult ZBLPayQuery(string branch_no, string flow_no, string shop_id, string other1, string other2, string other3)
        {
            try
            {
                // Same lazy key check as the other request methods.
                if (!isSendKey)
                    SendKey();

                if (!isSendKey)
                {
                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "获取周边密匙失败" };
                }
                // The query is identified only by the flow number and the shop id; shop_id goes
                // through int.Parse and throws on non-numeric text.
                string returnJson = Ixdenex.Global.HttpHelper.ZBLPostWebRequest("Resultflow.php?key=", key, Ixdenex.Global.JsonTools.JavaObjectToJson(new
                {
                    flowno = flow_no,
                    shop_id = int.Parse(shop_id)
                }), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // A reply that deserializes to null throws on result.code, which lands in the
                // catch below with State 2.
                saveflow_result result = Ixdenex.Global.JsonTools.JavaJsonToObject<saveflow_result>(returnJson);
                switch (result.code)
                {
                    case 200:
                        if (result.data != null)
                        {
                            // The status code arrives in data and is compared as text, so a
                            // numeric 2 and a string "2" both match.
                            string qr_status = result.data.ToString();
                            // State values: 1 means completed, -1 means failed, 2 means still in
                            // progress. Every branch appends the raw reply to Desc.
                            switch (qr_status)
                            {
                                //进行中
                                case "0":
                                case "10":
                                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = 2, Desc = "进行中：" + returnJson };
                                //抵用完成
                                case "2":
                                case "11":
                                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = 1, Desc = "抵用完成：" + returnJson };
                                //抵用失败
                                case "6":
                                case "8":
                                case "12":
                                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "抵用失败：" + returnJson };
                                // Any status not listed is treated as still in progress (2), so
                                // callers keep polling instead of settling the payment.
                                default:
                                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = 2, Desc = "抵用状态：" + returnJson };
                            }
                        }
                        else
                        {
                            // Code 200 without data is treated as a definite failure (-1), not as
                            // pending.
                            return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "返回数据为空：" + returnJson };
                        }
                    case 201:
                        return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "错误：ZBLSecretKey参数不能为空！" };
                    case 401:
                        isSendKey = false;
                        return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "错误：ZBLSecretKey操作超时，请重新获取！" };
                    case 403:
                        return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "错误：当前操作用户没有操作此功能的权限！" };
                    case 404:
                        return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "错误：请求接口不存在，查询的配置信息不存在！" };
                    default:
                        // Every non-200 code, listed or not, maps to State -1.
                        return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = returnJson };
                }
            }
            catch (Exception err)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("抵用结果通讯异常", err.ToString());
                // An exception returns State 2, not -1, so a communication or parsing failure
                // looks like a pending payment and the caller keeps polling.
                return new W82QueryResult() { State = 2, Desc = "返回数据异常" };
            }
        }

        /// <summary>
        /// Common reply envelope: code selects the outcome and data carries the payload.
        /// </summary>
        private class result_info
        {
            /// <summary>
            /// Every request method switches on this value.
            /// </summary>
            public int code { get; set; }
            public string message { get; set; }
        }

        /// <summary>
        /// Shape of the incoming details JSON; detail can be absent, and then ZBLPay sends goods as
        /// null.
        /// </summary>
        public class goods_details
        {
            public List<goods> detail { get; set; }
        }

        /// <summary>
        /// Incoming item line with numbers as text; new_goods is the form sent to the platform,
        /// with decimal values.
        /// </summary>
        public class goods
        {
            /// <summary>
            /// quantity and price are strings here and are converted to decimal when new_goods is
            /// built.
            /// </summary>
            public string id { get; set; }
            public string name { get; set; }
            public string quantity { get; set; }
            public string price { get; set; }
        }

        /// <summary>
        /// Outgoing item form used in the payment body, with id and name copied unchanged.
        /// </summary>
        public class new_goods
        {
            public string id { get; set; }
            public string name { get; set; }
            public decimal quantity { get; set; }
            public decimal price { get; set; }
        }

        /// <summary>
        /// data is typed as W82ZBLVipInfo, so the member reply binds straight to the object that
        /// GetVipInfo returns.
        /// </summary>
        private class getvip_result : result_info
        {
            public W82ZBLVipInfo data { get; set; }
        }

        private class edittvip_result : result_info
        {
            /// <summary>
            /// Kept as object because the save method only checks that data is not null.
            /// </summary>
            public object data { get; set; }
        }

        private class saveflow_result : result_info
        {
            /// <summary>
            /// Shared by the flow upload, payment and result query. These read data only through a
            /// null check or ToString.
            /// </summary>
            public object data { get; set; }
        }
    }
}
