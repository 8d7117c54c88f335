using System;
using System.Collections.Generic;
using System.Web;
using System.Security.Cryptography;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Service.BLL.lib;
using System.Xml.Serialization;

namespace Ixdenex.MiddleWare.Service.BLL.business
{
    public class NativePay
    {
        /// <summary>
        /// 生成扫描支付模式一URL
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <returns>模式一URL</returns>        
        public string GetPrePayUrl(string productId)
        {
                // A fresh WxPayData is built on each call, so every link gets its own timestamp,
                // nonce and signature.
                WxPayData data = new WxPayData();
                data.SetValue("appid", WxPayConfig.APPID);//公众帐号id
                data.SetValue("mch_id", WxPayConfig.MCHID);//商户号
                data.SetValue("time_stamp", WxPayApi.GenerateTimeStamp());//时间戳
                data.SetValue("nonce_str", WxPayApi.GenerateNonceStr());//随机字符串
                data.SetValue("product_id", productId);//商品ID
                // MakeSign runs after the other five fields are set, so the signature covers them;
                // a field set after this line would not be signed.
                data.SetValue("sign", data.MakeSign());//签名
                string str = ToUrlParams(data.GetValues());//转换为URL串


                //在扫码模式一中，URL中的符号不能被编码转换
                return "weixin://wxpay/bizpayurl?" + str;

           
        }
        /// <summary>
        /// 分装数据
        /// </summary>
        /// <param name="BranchNo"></param>
        /// <param name="TerminalID"></param>
        /// <param name="sheetNO"></param>
        /// <param name="body"></param>
        /// <param name="total_fee"></param>
        /// <param name="itemInfo"></param>
        /// <returns></returns>
        public static W82PartialOrderResult Run(string branchNo, string terminalID, string sheetNO, string body, int total_fee,  string itemInfo)
        {
            // State values set below: 1 means the order was placed, 2 means the err_code was
            // USERPAYING, -1 means the return_code check failed, and 0 covers every other failure,
            // including exceptions.
            var result = new W82PartialOrderResult();
            try
            {
                WxPayData data = new WxPayData();
                data.SetValue("body", body);//商品描述
                // item_info is sent only when itemInfo is non-empty and WxPayConfig.NoUploadItem
                // is false; the JSON first passes through WechatItemJsonRepair.Repair.
                if (!string.IsNullOrEmpty(itemInfo) && !Ixdenex.MiddleWare.Service.BLL.lib.WxPayConfig.NoUploadItem)
                {
                    data.SetValue("item_info", Ixdenex.MiddleWare.Service.BLL.Wechat.WechatItemJsonRepair.Repair(itemInfo));
                }
                data.SetValue("fee_type", "CNY");//硬编码为人民币
                // The branch and terminal are joined with no separator, so "001" and "T2" become
                // "001T2".
                data.SetValue("attach", branchNo + terminalID);//附加数据
                data.SetValue("out_trade_no", sheetNO);//订单号
                // total_fee is passed on as the integer it was given; no conversion happens here.
                data.SetValue("total_fee", total_fee);//总金额
                data.SetValue("trade_type", "NATIVE");//交易类型
                data.SetValue("product_id", "123456789");//商品ID
                #region 支付结果提交

                WxPayData reply = WxPayApi.UnifiedOrder(branchNo, data, 30);//调用统一下单接口

                // This branch runs only when return_code is present and is not "FAIL". A missing
                // or failing return_code goes to the State -1 path after this block.
                if (reply.IsSet("return_code") && reply.GetValue("return_code").ToString() != "FAIL")
                {
                    // Any exception thrown while checking the signature is caught by the catch at
                    // the end, which gives State 0.
                    reply.CheckSign();
                    if (reply.GetValue("return_code").ToString() == "SUCCESS" && reply.GetValue("result_code").ToString() == "SUCCESS")
                    {
                        result.State = 1;
                        // resultDesc is appended only when the reply carries it, for example
                        // "下单成功：xyz".
                        result.Desc = "下单成功" + (reply.GetValue("resultDesc") == null ? "" : "：" + reply.GetValue("resultDesc").ToString());
                        result.Code = reply.GetValue("return_code").ToString();
                        result.Qrcode = reply.GetValue("code_url").ToString();
                        // The QR string is stored before the image is made. If Create2BarCode
                        // returns false, State drops to 0, but Qrcode keeps the URL and Desc holds
                        // whatever the helper wrote through ref.
                        if (!Ixdenex.Global.BarCodeHelper.Create2BarCode(result.Qrcode, ref result.Desc, ref result.PictureStream))
                        {
                            result.State = 0;
                        }
                        return result;
                    }
                    // This is reached when return_code is not FAIL but the reply is not a full
                    // success. Without an err_code, the reply's return_msg, if any, becomes the
                    // description.
                    if (reply.GetValue("err_code") == null)
                    {
                        result.State = 0;
                        result.Desc = "微信支付业务处理支付异常" + (reply.GetValue("return_msg") == null ? "" : reply.GetValue("return_msg"));
                        return result;
                    }
                    string errCode = reply.GetValue("err_code").ToString();
                    switch (errCode)
                    {
                        case "ERR_CODE_01":
                            result.State = 0;
                            result.Desc = "错误代码01";
                            break;
                        case "ERR_CODE_02":
                            result.State = 0;
                            result.Desc = "错误代码02";
                            break;
                        case "ERR_CODE_03":
                            result.State = 0;
                            result.Desc = "错误代码03";
                            break;
                        case "ERR_CODE_04":
                            result.State = 0;
                            result.Desc = "错误代码04";
                            break;
                        case "ERR_CODE_05":
                            result.State = 0;
                            result.Desc = "错误代码05";
                            break;
                        case "ERR_CODE_06":
                            result.State = 0;
                            result.Desc = "错误代码06";
                            break;
                        case "ERR_CODE_07":
                            result.State = 0;
                            result.Desc = "错误代码07";
                            break;
                        case "ERR_CODE_08":
                            result.State = 0;
                            result.Desc = "错误代码08";
                            break;
                        case "ERR_CODE_09":
                            result.State = 0;
                            result.Desc = "错误代码09";
                            break;
                        case "ERR_CODE_10":
                            result.State = 0;
                            result.Desc = "错误代码10";
                            break;
                        // Of the named cases, only USERPAYING gives a non-zero State (2). Every
                        // other case sets State 0 with a fixed message and leaves Code unset.
                        case "USERPAYING":
                            result.State = 2;
                            result.Desc = "请输入验证码";
                            break;
                        case "ERR_CODE_12":
                            result.State = 0;
                            result.Desc = "错误代码12";
                            break;
                        case "ERR_CODE_13":
                            result.State = 0;
                            result.Desc = "错误代码13";
                            break;
                        case "ERR_CODE_14":
                            result.State = 0;
                            result.Desc = "错误代码14";
                            break;
                        case "ERR_CODE_15":
                            result.State = 0;
                            result.Desc = "错误代码15";
                            break;
                        case "ERR_CODE_16":
                            result.State = 0;
                            result.Desc = "错误代码16";
                            break;
                        case "ERR_CODE_17":
                            result.State = 0;
                            result.Desc = "错误代码17";
                            break;
                        case "ERR_CODE_18":
                            result.State = 0;
                            result.Desc = "错误代码18";
                            break;
                        case "ERR_CODE_19":
                            result.State = 0;
                            result.Desc = "错误代码19";
                            break;
                        case "ERR_CODE_20":
                            result.State = 0;
                            result.Desc = "错误代码20";
                            break;
                        case "ERR_CODE_21":
                            result.State = 0;
                            result.Desc = "错误代码21";
                            break;
                        case "ERR_CODE_22":
                            result.State = 0;
                            result.Desc = "错误代码22";
                            break;
                        case "ERR_CODE_23":
                            result.State = 0;
                            result.Desc = "错误代码23";
                            break;
                        // For an unlisted err_code, Code keeps the raw value, and Desc is whatever
                        // WriterErrorLogToDataBase returns after logging the full printed reply.
                        default:
                            result.State = 0;
                            result.Code = reply.GetValue("err_code").ToString();
                            result.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("NativePay", "未知错误" + reply.ToPrintStr());
                            break;
                    }
                    return result;
                }
                // State -1 marks a reply whose return_code was missing or "FAIL", as distinct from
                // business-level errors. The printed reply is logged and the helper's return value
                // is used as the description.
                result.State = -1;
                result.Code = reply.GetValue("return_code").ToString();
                result.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("NativePay", string.Format("支付状态异常{0}", reply.ToPrintStr()));
                return result; 
                #endregion
            }
            catch (Exception ex)
            {
                // Code is not set on this path, so the caller sees State 0 with only the logged
                // message.
                result.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("NativePay", "微信支付业务处理支付异常,异常信息" + ex.Message);
                result.State = 0;
            }
            return result;
        }
        /// <summary>
        /// The pairs are joined in the SortedDictionary's key order, and neither keys nor values
        /// are URL-encoded; for example, {appid=x, mch_id=y} gives "appid=x&amp;mch_id=y". An empty
        /// map gives "".
        /// </summary>
        private  string ToUrlParams(SortedDictionary<string, object> map)
        {
            string buff = "";
            foreach (KeyValuePair<string, object> pair in map)
            {
                buff += pair.Key + "=" + pair.Value + "&";
            }
            // Each pair adds a trailing '&', so the final one is trimmed off here.
            buff = buff.Trim('&');
            return buff;
        }
    }
}
