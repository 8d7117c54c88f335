/*
 * Exposes monitoring-report endpoints over WCF web HTTP, and each one returns a JSON string made
 * by calling ToJson on a result from MonitoerHelper. Every endpoint first calls
 * log_via_oper_profile with the global connection string, then does its main work inside a try
 * block. The catch block logs the full exception through LogUtils and returns a
 * MonitoerResult(false) with a fixed message. Report endpoints turn a date_period keyword into a
 * DateRange through CalcDateRnage, then pass its Start and End values and the branch filters to
 * the matching MonitoerHelper query. Most of them first compare identity with
 * Thumbprint.ThumbPrint().
 */
namespace Ixdenex.MiddleWare.Service
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Web;
    using System.Web.Script.Serialization;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using Ixdenex.MiddleWare.Models.MonitoerInfo;
    using Ixdenex.MiddleWare.Service.BLL.Monitoer;

    public partial class ObmeNiaService
    {
        /// <summary>
        /// POST endpoint that reads a JSON body holding Token, StatusDesc and AssociateType and
        /// forwards them to MonitoerHelper.SetOption. Because the body style is Bare and the
        /// parameter is a Stream, the raw request body reaches GetJsonFromStream without any WCF
        /// deserialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebInvoke(Method="POST", BodyStyle=WebMessageBodyStyle.Bare, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json, UriTemplate="OMCSetOption")]
        public string OMCSetOption(Stream stream)
        {
            string statusDesc;
            string token;
            string result;
            string associateType;
            try
            {
                // The logging call sits inside the try here, so a failure in it is caught and
                // turned into a failure result, unlike in the GET endpoints below.
                log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
                object arguments = GetJsonFromStream(stream);
                // The string casts throw if a field holds a non-string JSON value such as a
                // number, and the catch block then returns the generic failure result.
                token = (string) arguments.get("Token");
                statusDesc = (string) arguments.get("StatusDesc");
                // StatusDesc falls back to the token, so a body of {"Token":"abc"} calls SetOption
                // with statusDesc "abc" and a null or absent associateType.
                if (string.IsNullOrEmpty(statusDesc))
                {
                    statusDesc = token;
                }
                associateType = (string) arguments.get("AssociateType");
                // All fields are read before the token check, but SetOption runs only when the
                // token is non-empty; otherwise the caller gets a failure result and nothing is
                // changed.
                if (string.IsNullOrEmpty(token))
                {
                    result = new MonitoerResult(false) { Message = "参数为空" }.ToJson();
                }
                else
                {
                    result = MonitoerHelper.SetOption(token, statusDesc, associateType).ToJson();
                }
            }
            catch (Exception exception)
            {
                // The exception details go only to the log, and the returned message carries none
                // of them.
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                result = new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
            return result;
        }

        /// <summary>
        /// Maps a period keyword to a DateRange subclass, and every subclass is built from the same
        /// anchor date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DateRange CalcDateRnage(string datePeriod)
        {
            DateRange range;
            DateTime date;
            // A null or empty period, such as an omitted date_period query parameter, is treated
            // as "Today".
            if (string.IsNullOrEmpty(datePeriod))
            {
                datePeriod = "Today";
            }
            range = null;
            // The anchor is the server's local date with the time cut to midnight, so a call at
            // 15:30 passes that day's 00:00 to each range constructor.
            date = DateTime.Now.Date;
            // Matching is exact and case-sensitive. "today" or "LastWeek" match no case, so range
            // stays null, the caller's range.Start access throws, and its catch block returns the
            // generic failure result.
            switch (datePeriod)
            {
                case "Yesterday":
                    range = new Yesterday(date);
                    break;

                case "Today":
                    range = new Today(date);
                    break;

                case "ThisWeek":
                    range = new ThisWeek(date);
                    break;

                case "ThisMonth":
                    range = new ThisMonth(date);
                    break;

                case "LastMonth":
                    range = new LastMonth(date);
                    break;
            }
            return range;
        }

        /// <summary>
        /// Passes option_key unchanged to GetBranchInfo, so an omitted query parameter reaches the
        /// helper as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebGet(BodyStyle=WebMessageBodyStyle.Bare, ResponseFormat=WebMessageFormat.Json, UriTemplate="/get_omc_branch_info?option_key={option_key}")]
        public string get_omc_branch_info(string option_key)
        {
            // This call runs before the try, so an exception it throws escapes this method's
            // handler.
            log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
            try
            {
                return MonitoerHelper.GetBranchInfo(option_key).ToJson();
            }
            catch (Exception exception)
            {
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                return new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
        }

        /// <summary>
        /// Returns guest totals grouped by hour for the resolved period, filtered by branch_no and
        /// branch_list, once the identity check passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebGet(BodyStyle=WebMessageBodyStyle.Bare, ResponseFormat=WebMessageFormat.Json, UriTemplate="/get_omc_guest_hour_total?date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}")]
        public string get_omc_guest_hour_total(string date_period, string branch_no, string branch_list, string identity)
        {
            DateRange range;
            string result;
            log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
            try
            {
                // This is an ordinal string comparison. An omitted identity arrives as null and
                // fails whenever ThumbPrint() returns a non-null value.
                if (identity != Thumbprint.ThumbPrint())
                {
                    // Tag -1 sets a permission refusal apart from the exception path, which leaves
                    // Tag unset.
                    result = new MonitoerResult(false) { Message = "您没有权限调用此方法", Tag = -1 }.ToJson();
                }
                else
                {
                    // The period is resolved only after the identity check, so an unauthorized
                    // caller with a bad date_period gets the permission message, not the generic
                    // error.
                    range = this.CalcDateRnage(date_period);
                    result = MonitoerHelper.GetGuestHourTotal(range.Start.Value, range.End.Value, branch_no, branch_list).ToJson();
                }
            }
            catch (Exception exception)
            {
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                result = new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
            return result;
        }

        /// <summary>
        /// Same flow as the hourly total; type goes through to GetGuestTotal without being checked
        /// or changed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebGet(BodyStyle=WebMessageBodyStyle.Bare, ResponseFormat=WebMessageFormat.Json, UriTemplate="/get_omc_guest_total?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}")]
        public string get_omc_guest_total(string type, string date_period, string branch_no, string branch_list, string identity)
        {
            DateRange range;
            string result;
            log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
            try
            {
                if (identity != Thumbprint.ThumbPrint())
                {
                    result = new MonitoerResult(false) { Message = "您没有权限调用此方法", Tag = -1 }.ToJson();
                }
                else
                {
                    range = this.CalcDateRnage(date_period);
                    result = MonitoerHelper.GetGuestTotal(type, range.Start.Value, range.End.Value, branch_no, branch_list).ToJson();
                }
            }
            catch (Exception exception)
            {
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                result = new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
            return result;
        }

        /// <summary>
        /// Adds type and flag, both passed unchanged to GetGuestVipCompareTotal after the identity
        /// check and period resolution.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebGet(BodyStyle=WebMessageBodyStyle.Bare, ResponseFormat=WebMessageFormat.Json, UriTemplate="/get_omc_guest_vip_compare_total?type={type}&flag={flag}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}")]
        public string get_omc_guest_vip_compare_total(string type, string flag, string date_period, string branch_no, string branch_list, string identity)
        {
            DateRange range;
            string result;
            log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
            try
            {
                if (identity != Thumbprint.ThumbPrint())
                {
                    result = new MonitoerResult(false) { Message = "您没有权限调用此方法", Tag = -1 }.ToJson();
                }
                else
                {
                    range = this.CalcDateRnage(date_period);
                    result = MonitoerHelper.GetGuestVipCompareTotal(type, flag, range.Start.Value, range.End.Value, branch_no, branch_list).ToJson();
                }
            }
            catch (Exception exception)
            {
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                result = new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
            return result;
        }

        /// <summary>
        /// top and discount are bound from the query string as integers. oper_id and discount go on
        /// to GetPayWay together with the resolved period and branch filters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebGet(BodyStyle=WebMessageBodyStyle.Bare, ResponseFormat=WebMessageFormat.Json, UriTemplate="/get_omc_pay_way?date_period={date_period}&top={top}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}&oper_id={oper_id}&discount={discount}")]
        public string get_omc_pay_way(string date_period, int top, string branch_no, string branch_list, string identity, string oper_id, int discount = 0)
        {
            DateRange range;
            log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
            try
            {
                // An empty or omitted oper_id becomes "ALL" before it reaches GetPayWay.
                if (string.IsNullOrEmpty(oper_id))
                {
                    oper_id = "ALL";
                }
                // An unrecognized date_period makes range null here, so the next line throws and
                // the caller gets the generic failure result.
                range = this.CalcDateRnage(date_period);
                return MonitoerHelper.GetPayWay(range.Start.Value, range.End.Value, top, branch_no, branch_list, oper_id, discount).ToJson();
            }
            catch (Exception exception)
            {
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                return new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
        }

        /// <summary>
        /// Returns purchase-order data for the resolved period and branch filters once identity
        /// matches ThumbPrint().
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebGet(BodyStyle=WebMessageBodyStyle.Bare, ResponseFormat=WebMessageFormat.Json, UriTemplate="/get_omc_purchase_order?date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}")]
        public string get_omc_purchase_order(string date_period, string branch_no, string branch_list, string identity)
        {
            DateRange range;
            string result;
            log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
            try
            {
                if (identity != Thumbprint.ThumbPrint())
                {
                    result = new MonitoerResult(false) { Message = "您没有权限调用此方法", Tag = -1 }.ToJson();
                }
                else
                {
                    range = this.CalcDateRnage(date_period);
                    result = MonitoerHelper.GetPurchaseOrder(range.Start.Value, range.End.Value, branch_no, branch_list).ToJson();
                }
            }
            catch (Exception exception)
            {
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                result = new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
            return result;
        }

        /// <summary>
        /// Returns branch sales for the resolved period. top is passed to GetBranchSale unchanged,
        /// so any limit it applies is decided there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), OperationContract, WebGet(BodyStyle=WebMessageBodyStyle.Bare, ResponseFormat=WebMessageFormat.Json, UriTemplate="/get_omc_branch_sale?date_period={date_period}&top={top}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}")]
        public string get_omc_branch_sale(string date_period, int top, string branch_no, string branch_list, string identity)
        {
            DateRange range;
            string result;
            log_via_oper_profile(GlobalHelper._Global.GetConnectionString(), "OMCSetOption");
            try
            {
                // Same gate as the other report endpoints: on a mismatch no date range is computed
                // and no query runs.
                if (identity != Thumbprint.ThumbPrint())
                {
                    result = new MonitoerResult(false) { Message = "您没有权限调用此方法", Tag = -1 }.ToJson();
                }
                else
                {
                    range = this.CalcDateRnage(date_period);
                    result = MonitoerHelper.GetBranchSale(range.Start.Value, range.End.Value, top, branch_no, branch_list).ToJson();
                }
            }
            catch (Exception exception)
            {
                LogUtils.LogError("get_omc_branch_history", "出错：" + exception.ToString());
                result = new MonitoerResult(false) { Message = "出错：" }.ToJson();
            }
            return result;
        }
    }
}
