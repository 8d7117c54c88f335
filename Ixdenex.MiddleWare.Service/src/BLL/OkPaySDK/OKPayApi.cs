/*
 * Sends two kinds of payment request to a remote service and returns the parsed reply: a card-code
 * payment that checks its input first, and an order query that does not check. Both build the
 * request the same way: they sign the input data with the client key, serialize it as a length
 * prefix followed by XML, post it to a path under the given base URL, and parse the XML reply into
 * a new OKPayData object.
 */
using Communication.Core;
using Newtonsoft.Json;
using System;
using System.Data;

namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    public class OKPayApi
    {
        #region 刷卡支付
        /// <summary>
        /// 刷卡支付
        /// </summary>
        /// <param name="inputObj"> 客户端设置的参数 </param>
        /// <param name="timeOut"> 超时时间 </param>
        /// <returns> 刷卡支付输出数据 </returns>
        public static OKPayData Micropay(OKPayData inputObj, string clientKey, string mainUrl, int timeOut = 10)
        {
            //检测必填参数
            if (!inputObj.IsSet("required_param_1"))
            {
                // The checks run in order, so only the first missing parameter is reported.
                throw new OKPayException("刷卡支付接口中，缺少必填参数 required_param_1！");
            }
            else if (!inputObj.IsSet("required_param_2"))
            {
                throw new OKPayException("刷卡支付接口中，缺少必填参数 required_param_2！");
            }
            else if (!inputObj.IsSet("required_param_3"))
            {
                throw new OKPayException("刷卡支付接口中，缺少必填参数 required_param_3！");
            }
            else if (!inputObj.IsSet("auth_code"))
            {
                throw new OKPayException("刷卡支付接口中，缺少必填参数 auth_code！");
            }

            string authCode = inputObj.GetValue("auth_code").ToString().Trim();
            // The code is trimmed before this check. Requiring at least three characters also
            // ensures that the two-character Substring below cannot throw.
            if (authCode.Length < 3)
            {
                throw new OKPayException("刷卡支付auth_code参数错误！");
            }

            int codePrefix = 0;
            // If the first two characters are not digits, TryParse leaves codePrefix at 0, and the
            // code passes the check below.
            int.TryParse(authCode.Substring(0, 2), out codePrefix);
            // For example, "28…" of any length is rejected, and "13…" is rejected only when it is
            // exactly 18 characters long.
            if (codePrefix == 28 || (codePrefix >= 10 && codePrefix <= 15 && authCode.Length == 18))
            {
                throw new OKPayException("刷卡支付不支持该付款码！");
            }

            // The signature is stored before ToXml runs, so it is part of the serialized payload.
            inputObj.SetValue("nonce_str", inputObj.MakeSign(clientKey));//同一商户号,随机字符串,确保签名不可预测,收到通知内容原样返回
            string xmlDataStr = inputObj.GetXmlLength() + inputObj.ToXml();
            OKLog.Debug("OKPayApi", "刷卡支付输入信息：" + xmlDataStr);
            string response = HttpService.Post(xmlDataStr, mainUrl + "/order/micropay", timeOut);//调用接口
            OKLog.Debug("OKPayApi", "刷卡支付返回信息：" + response);
            var result = new OKPayData();
            // The reply goes into a fresh object, so inputObj keeps only the request fields.
            result.FromXml(response);
            return result;
        }

        #endregion
        #region 查询订单
        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="inputObj"> 客户端设置的参数 </param>
        /// <param name="timeOut"> 超时时间 </param>
        /// <returns> 查询订单输出数据 </returns>
        public static OKPayData OrderQuery(OKPayData inputObj, string clientKey, string mainUrl, int timeOut = 6)
        {
            // Unlike Micropay, this method checks no required parameters before sending.
            string url = mainUrl + "/query/orderq";
            inputObj.SetValue("nonce_str", inputObj.MakeSign(clientKey));//同一商户号,随机字符串,确保签名不可预测,收到通知内容原样返回
            string xmlDataStr = inputObj.GetXmlLength() + inputObj.ToXml();
            OKLog.Debug("OKPayApi", "查询订单输入信息：" + xmlDataStr);
            string response = HttpService.Post(xmlDataStr, url, timeOut);//调用接口
            OKLog.Debug("OKPayApi", "查询订单返回信息：" + response);
            var result = new OKPayData();
            result.FromXml(response);
            return result;
        }
        #endregion
    }
}
