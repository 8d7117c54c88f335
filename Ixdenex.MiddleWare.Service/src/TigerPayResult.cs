/*
 * Carries the outcome of a payment call as an integer state plus string fields, serialized as a
 * data contract, and converts it into the W82 result types. The internal properties read and write
 * the public serialized fields directly, so both views share one storage. Each To* method maps
 * state through GetW82OrderResultState, which folds the many PayResultState values into Success,
 * Fail, UnKnow, UnDealed or a cast of -1. The two face-pay init conversions branch on that mapped
 * state: on success they read result and mchid, otherwise they pass only message.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Runtime.Serialization;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Business;
namespace Ixdenex.MiddleWare.Service
{
    [Serializable]
    [DataContract]
    public class TigerPayResult
    {
        [DataMember]
        public int state { get; set; }

        /// <summary>
        /// Setter only: it stores the enum as its integer value, so the state can be read back only
        /// through the int field.
        /// </summary>
        internal PayResultState State
        { set { state = (int)value; } }

        // Typed views the REST pay requests (ObmeNiaService) fill; each stands for the serialized
        // field that the To* conversions read (Remark for result).
        internal string Desc { get { return message; } set { message = value; } }
        internal string Code { get { return code; } set { code = value; } }
        internal string TradeNO { get { return trade_no; } set { trade_no = value; } }
        internal string BuyerLogonID { get { return buyer; } set { buyer = value; } }
        internal string ExtendParams { get { return extend_params; } set { extend_params = value; } }
        internal string Remark { get { return result; } set { result = value; } }

        [DataMember]
        public string code { get; set; }

        [DataMember]
        public string message { get; set; }

        [DataMember]
        public string trade_no { get; set; }

        [DataMember]
        public string buyer { get; set; }

        [DataMember]
        public string extend_params { get; set; }

        [DataMember]
        public string result { get; set; }

        [DataMember]
        public string mchid { get; set; }

        /// <summary>
		/// 一物一码字节流
		/// </summary> 
        [DataMember]
        public byte[] ResultQrCode { get; set; }

        /// <summary>
        /// Many-to-one mapping: PayFinished becomes Success just as Success does, Orderclose
        /// becomes Fail, and Pending becomes UnDealed. TimeOut, Forbbiden and the other listed
        /// transient states fall to a cast of -1. So does any integer that matches no case, such as
        /// a state value of 99 arriving over the wire.
        /// </summary>
        private static Ixdenex.Alipay.Trade.W82OrderResultState GetW82OrderResultState(PayResultState state)
        {
            Ixdenex.Alipay.Trade.W82OrderResultState result;
            switch ((PayResultState)state)
            {
                case PayResultState.Success:
                case PayResultState.PayFinished:
                    result = W82OrderResultState.Success;
                    break;

                case PayResultState.Fail:
                case PayResultState.Orderclose:
                    result = W82OrderResultState.Fail;
                    break;
                case PayResultState.Unknow:
                    result = W82OrderResultState.UnKnow;
                    break;

                case PayResultState.Exception:
                case PayResultState.TimeOut:
                case PayResultState.Forbbiden:
                case PayResultState.Criticism:
                case PayResultState.WaitForServerResult:
                    result = (Ixdenex.Alipay.Trade.W82OrderResultState)(-1);
                    break;

                case PayResultState.Pending:
                    result = W82OrderResultState.UnDealed;
                    break;

                default:
                    result = (Ixdenex.Alipay.Trade.W82OrderResultState)(-1);
                    break;
            }

            return result;
        }

        public  Ixdenex.Alipay.Trade.W82OrderResult ToW82OrderResult()
        {
            // The three plain conversions copy the same six fields; only the target type differs.
            return new Ixdenex.Alipay.Trade.W82OrderResult() { State = (int)GetW82OrderResultState((PayResultState)state), TradeNO = trade_no, BuyerLogonID = buyer, Code = code, Desc = message, ExtendParams = extend_params };
        }

        public Ixdenex.Alipay.Trade.W82QueryResult ToW82QueryResult()
        {
            return new Ixdenex.Alipay.Trade.W82QueryResult() { State = (int)GetW82OrderResultState((PayResultState)state), TradeNO = trade_no, BuyerLogonID = buyer, Code = code, Desc = message, ExtendParams = extend_params };
        }

        public Ixdenex.Alipay.Trade.W82RefundResult ToW82RefundResult()
        {
            return new Ixdenex.Alipay.Trade.W82RefundResult() { State = (int)GetW82OrderResultState((PayResultState)state), TradeNO = trade_no, BuyerLogonID = buyer, Code = code, Desc = message, ExtendParams = extend_params };
        }

        public Ixdenex.Alipay.Trade.W82WxFacePayInitResult ToW82WxFacePayInitResult()
        {
            Ixdenex.Alipay.Trade.W82WxFacePayInitResult r;
            // Only a mapped Success reads result; Success and PayFinished both take this branch.
            if (GetW82OrderResultState((PayResultState)state) == W82OrderResultState.Success)
            {
                try
                {
                    // result must hold JSON with authinfo and sub_appid. Any failure while parsing
                    // or reading it goes to the catch below instead of escaping.
                    var jobject = Newtonsoft.Json.JsonConvert.DeserializeObject<WechatFacePayInitResult>(result);
                    // State is always true here because this branch runs only on Success;
                    // sub_mch_id comes from mchid, not from the JSON.
                    r = new Ixdenex.Alipay.Trade.W82WxFacePayInitResult() { State = (int)GetW82OrderResultState((PayResultState)state) == (int)W82OrderResultState.Success, Message = (string)jobject.authinfo, sub_app_id = (string)jobject.sub_appid, sub_mch_id = (string)mchid };
                }
                catch (Exception exp)
                {
                    LogService.Logger.WriteErrorLog("the exception is: ", exp.ToString());
                    // On a parse failure the caller gets State false and the exception text, and
                    // the sub ids stay unset.
                    r = new Ixdenex.Alipay.Trade.W82WxFacePayInitResult() { State = false, Message = exp.Message };
                }
            }
            else
            {
                // State is always false here, and the server's message is passed on in place of
                // auth info.
                r = new Ixdenex.Alipay.Trade.W82WxFacePayInitResult() { State = (int)GetW82OrderResultState((PayResultState)state) == (int)W82OrderResultState.Success, Message = message };
            }

            return r;
        }

        public Ixdenex.Alipay.Trade.W82AliFacePayInitResult ToW82AliFacePayInitResult()
        {
            Ixdenex.Alipay.Trade.W82AliFacePayInitResult r;
            if (GetW82OrderResultState((PayResultState)state) == W82OrderResultState.Success)
            {
                // Unlike the WeChat path, result is handed over unparsed as RetValue, so nothing
                // here can throw.
                r = new Ixdenex.Alipay.Trade.W82AliFacePayInitResult() { State = (int)GetW82OrderResultState((PayResultState)state) == (int)W82OrderResultState.Success, RetValue = result, sub_mch_id = (string)mchid };

            }
            else
            {
                // State is always false here, and only message is carried over.
                r = new Ixdenex.Alipay.Trade.W82AliFacePayInitResult() { State = (int)GetW82OrderResultState((PayResultState)state) == (int)W82OrderResultState.Success, Message = message };
            }

            return r;
        }
    }
}
