/*
 * Exposes web endpoints that return JSON: a medicine lookup, plus stored-value card info, payment
 * voucher lookup and card payment. Each endpoint first adds a cross-origin header and a UTF-8 JSON
 * content type to the current outgoing response, then delegates to BackNull or SaveCardHelper and
 * wraps the result. The static constructor fills shared static fields, including the connection
 * string that the instance constructor passes to ClientService. Exceptions are caught in every
 * endpoint and turned into a reply with State false; the card endpoints also log them to the
 * database.
 */
namespace Ixdenex.MiddleWare.Service
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Web;
    using ObmeNia.Service;
    using Ixdenex.Global;
    using Ixdenex.MiddleWare.Business;
    using Ixdenex.MiddleWare.Models;
    using Ixdenex.MiddleWare.Service.BLL;
    using Ixdenex.MiddleWare.Service.OtherUtility;
    using Tiger.NewHandler.Handler;
    using Tiger.Utility.DbAccess;

    using Newtonsoft.Json;

    public partial class ObmeNiaService
    {
        /// <summary>
        /// The runtime runs the static constructor before the first instance is built, so
        /// connectionString is already set when ClientService receives it here.
        /// </summary>
        public ObmeNiaService()
        {
            // Ignoring null values makes serialized replies omit null properties instead of
            // writing them as null.
            this.defaultSerializSettgins = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
            this.notPermitRequest = new List<string>() { "Stop" };
            this.appService = new ClientService(connectionString, true);
            this._omcRegisterInfos = new Dictionary<string, DateTime>();
        }

        /// <summary>
        /// Runs once, before any static member or instance is first used, so every instance shares
        /// these three values.
        /// </summary>
        static ObmeNiaService()
        {
            EmptyQueryStrings = new NameValueCollection();
            connectionString = (string)GlobalHelper._Global.GetDBHelper();
            obj_lock = new object();
        }

        #region 药品插件 W82接口

        /// <summary>
        /// With no UriTemplate, the operation name serves as the path. Unlike the card endpoints,
        /// it returns a typed object that the framework serializes to JSON rather than a prebuilt
        /// stream.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public virtual W82NewRetMsg GetMedicineItemPlu(MedicineItemPluReqesut reqesut)
        {
            var strRet = "";

            var m = new W82NewRetMsg();
            try
            {
                //跨域
                WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";
                // A request whose AppId differs from this fixed value is rejected without calling
                // BackNull. A null request throws here and ends up in the catch block with State
                // false.
                if (reqesut.AppId != "YOUR_APP_ID")
                {
                    m.State = false;
                    m.Message = "AppId 无效！";
                }
                else
                {
                    //药品插件 查询分页数据
                    strRet = BackNull(reqesut.Csign, reqesut.Timestamp);
                    // A null or empty string from BackNull counts as no data, so only a non-empty
                    // result is returned in RetValue.
                    if (!String.IsNullOrEmpty(strRet))
                    {
                        m.State = true;
                        m.RetValue = strRet;
                        m.Message = "查询成功！";
                    }
                    else
                    {
                        m.State = false;
                        m.Message = "未查询到数据！";
                    }
                }
            }
            catch (Exception ex)
            {
                // The reply carries only State false and the exception text, with no RetValue.
                W82NewRetMsg r = new W82NewRetMsg();
                r.State = false;
                r.Message = ex.Message;
                m = r;
            }
            return m;
        }

        #endregion

        #region 会员卡 W82接口

        /// <summary>
        /// 会员卡 查询会员卡信息 号插件接口
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetSaveCardInfo", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public Stream GetSaveCardInfo(W82SaveCardInfoQueryRequest request)
        {
            string guid;
            W82SaveCardInfo model;

            //跨域
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";

            //会员卡 查询余额接口
            try
            {
                // Three gates run in order, and each returns a failure early: upgrade required,
                // registration check, then stop rights. Only a request that passes all three
                // reaches the card query.
                if (GlobalHelper.MustUpGrade)
                {
                    W82SaveCardInfoQueryResponse d = new W82SaveCardInfoQueryResponse();
                    d.Message = "当前版本过低，请升级后使用！";
                    d.State = false;
                    return ResponseJson(d);
                }

                guid = "";
                // The registration check runs only when UserRights is non-empty. On failure, the
                // out value is sent back as the Message text.
                if (!String.IsNullOrEmpty(CheckRegister.UserRights) && !CheckRegister.GetNewRegisterInfo("20200002", out guid))
                {
                    W82SaveCardInfoQueryResponse d = new W82SaveCardInfoQueryResponse();
                    d.State = false;
                    d.Message = guid;
                    return ResponseJson(d);
                }
                //是否需要验证权限

                if (!String.IsNullOrEmpty(GlobalHelper.StopRights))
                {
                    // Any non-empty StopRights blocks this endpoint, whatever the request holds.
                    W82SaveCardInfoQueryResponse d = new W82SaveCardInfoQueryResponse();
                    d.State = false;
                    d.Message = "没有权限调用此接口！";
                    return ResponseJson(d);
                }
                //服务器模式会员卡查询 采用调用中间器方式
                model = SaveCardHelper.GetSaveCardInfo(request.CardNo);
                // Fields are copied one by one from the helper's model into the response type. A
                // null model throws here and is handled by the catch block.
                W82SaveCardInfoQueryResponse d1 = new W82SaveCardInfoQueryResponse();
                d1.State = model.State;
                d1.Message = model.Message;
                d1.CardName = model.CardName;
                d1.CardNo = model.CardNo;
                d1.Mobile = model.Mobile;
                d1.ResidualAmount = model.ResidualAmount;
                d1.StartDate = model.StartDate;
                d1.EndDate = model.EndDate;
                return ResponseJson(d1);
            }
            catch (Exception ex)
            {
                // The card number is added to the log text, with a null number written as empty.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("GetSaveCardInfo", "GetSaveCardInfo 路由跳转 Exception：" + (request.CardNo ?? "") + ex.ToString());
                W82SaveCardInfoQueryResponse m = new W82SaveCardInfoQueryResponse();
                m.State = false;
                m.Message = "调用会员信息查询方法异常！" + (request.CardNo ?? "");
                return ResponseJson(m);
            }
        }

        /// <summary>
        /// 会员卡 查询会员卡信息 扫码插件接口
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetSaveCardPayVoucher", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public Stream GetSaveCardPayVoucher(GetSaveCardPayVoucherRequest request)
        {
            //跨域
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";

            // This endpoint has no upgrade, registration or rights gates. The helper's return
            // value is serialized as it is.
            try
            {
                return ResponseJson(SaveCardHelper.GetSaveCardPayVoucher(request.CardNo, request.VoucherNo));
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("GetSaveCardPayVoucher " + (request.CardNo ?? ""), "Exception：" + ex.ToString());
                // Failures use W82NewRetMsg, with State and Message fields.
                return ResponseJson(new W82NewRetMsg()
                {
                    State = false,
                    Message = "调用会员卡支付凭证查询方法异常！" + (request.CardNo ?? ""),
                });
            }
        }

        /// <summary>
        /// 会员卡 查询会员卡信息 消费接口
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveCardPay", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public Stream SaveCardPay(SaveCardPayRequest request)
        {
            //跨域
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";

            try
            {
                // The seventh argument is always zero here instead of coming from the request. All
                // other arguments are passed straight through from the request.
                return ResponseJson(SaveCardHelper.SaveCardPay(request.CardNo, request.OrderNo, request.PayAmount, request.StoreCode, request.PosNo, request.OperatorNo, decimal.Zero, request.Remark));
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("SaveCardPay", "Exception：" + ex.ToString());
                // This failure reply uses W82RetMsg and puts its text in Msg, not Message, so
                // callers must read a different field than they do for the other endpoints.
                return ResponseJson(new W82RetMsg()
                { State = false, Msg = "调用会员卡消费方法异常！" });
            }
        }
       

        #endregion
    }
}
