/*
 * Sends a request either to a URL by HTTP POST or to local signing, and wraps the outcome in a
 * W82NewRetMsg. JSBankPort is the only public entry: it defaults the encoding, rejects empty
 * data1, then picks PostUrl or DataSign by the value of type. Each method catches its own
 * exceptions, logs them through GlobalHelper.WriterErrorLogToDataBase and puts that call's return
 * value in Message without setting State.
 */
using System;
using System.Text;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL.JSBank
{
    /// <summary>
    /// 签名网关服务封装
    /// </summary>
    public class PortHandler
    {
        public static W82NewRetMsg JSBankPort(string type, string url, string data1, string data2, string data3, string data4, string data5, string encoding)
        {
            W82NewRetMsg retMsg = new W82NewRetMsg();
            try
            {
                // A null or empty encoding becomes "UTF-8" here, so Encoding.GetEncoding in either
                // branch always gets a name.
                if (string.IsNullOrEmpty(encoding)) encoding = "UTF-8";
                // Only data1 is checked; this early return carries just a message, with State left
                // unset.
                if (string.IsNullOrEmpty(data1))
                {
                    retMsg = new W82NewRetMsg();
                    retMsg.Message = "请求数据不能为空";
                    return retMsg;
                }
                // The match is exact and case-sensitive, so "Sign" or " sign" goes to the final
                // else.
                if (type == "sign")
                {
                    retMsg = PostUrl(url, data1, encoding);
                    return retMsg;
                }
                else if (type == "data")
                {
                    retMsg = DataSign(data1, encoding);
                    return retMsg;
                }
                else
                {
                    retMsg = new W82NewRetMsg();
                    retMsg.Message = "未找到对应参数信息,请核实";
                    return retMsg;
                }
            }
            catch (Exception ex)
            {
                retMsg = new W82NewRetMsg();
                retMsg.Message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("SYDSJHPayError", "签名网关服务调用异常:" + ex.ToString());

                return retMsg;
            }
        }

        /// <summary>
        /// Arguments are objects turned into strings with ToString; a null url or data throws and
        /// is caught below.
        /// </summary>
        private static W82NewRetMsg PostUrl(object url, object data, object encoding)
        {
            W82NewRetMsg retMsg = new W82NewRetMsg();
            try
            {
                string responseContent = "";
                // The response body is written back through ref responseContent, and the global
                // HttpsTls setting is passed on to the request.
                HttpHelper.PostWebRequestJSBank(url.ToString(), data.ToString(), System.Text.Encoding.GetEncoding(encoding.ToString()),ref responseContent,GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                retMsg = new W82NewRetMsg();
                // Reached only if the post returned without throwing; RetValue holds the raw
                // response text.
                retMsg.State = true;
                retMsg.RetValue = responseContent;
                retMsg.Message = "";
                return retMsg;              
            }
            catch (Exception ex)
            {
                retMsg = new W82NewRetMsg();
                retMsg.Message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("SYDSJHPayError", "签名网关服务调用异常:" + ex.ToString());

                return retMsg;
            }
        }

        private static W82NewRetMsg DataSign(object data, object encoding)
        {
            W82NewRetMsg retMsg = new W82NewRetMsg();
            try
            {
                string outstr = "", sign = "";
                // sign receives the signature on success, while outstr carries the failure text
                // when the call returns false.
                if (SignHelper.sign(data.ToString(), System.Text.Encoding.GetEncoding(encoding.ToString()),
                     out sign, out outstr))
                {
                    retMsg = new W82NewRetMsg();
                    retMsg.State = true;
                    // For example, a signature "abc=" is returned as "base64Sig:abc=".
                    retMsg.RetValue = "base64Sig:" + sign;
                    retMsg.Message = "";
                }
                else
                {
                    retMsg = new W82NewRetMsg();
                    // On failure, the helper's own text becomes the message and State stays unset.
                    retMsg.Message = outstr;
                }
                return retMsg;
            }
            catch (Exception ex)
            {
                retMsg = new W82NewRetMsg();
                retMsg.Message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("SYDSJHPayError", "签名网关服务调用异常:" + ex.ToString());
                return retMsg;
            }
        }
    }
}
