/*
 * Serves mobile-app HTTP endpoints through WCF REST. Each operation reads name/value parameters
 * from the posted body with ParseQueryString, adds the same response header, and then runs a
 * database query or a helper (order details, login, banners, packages, report edit/approve/query).
 * Most operations serialize the outcome to JSON with Json.NET and pass it through ReturnResult.
 * Exceptions inside each try block are logged through GlobalHelper.Logger, and most operations
 * then answer with a State=false object instead of a fault. The service runs as one instance with
 * concurrent calls, so methods keep request data only in locals and reach the database and system
 * options through GlobalHelper._Global.
 */
using System;
using Dapper;
using ICSharpCode.SharpZipLib.Zip;
using Ixdenex.MiddleWare.Models;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using Ixdenex.MiddleWare.Service.BLL;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Web.Services.Protocols;
using LitJson;


namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// 全平台 APP 公共WCF
    /// </summary>
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [WCF_ExceptionBehaviour(typeof(WCF_ExceptionHandler))]
    [ServiceThrottling(maxConcurrentCalls: 2000, maxConcurrentInstances: 2000, maxConcurrentSessions: 2000)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.SoapAction)]
    public partial class ObmeNiaService
    {


                /// <summary>
                /// Returns order details for the posted order token. The token is passed unchanged
                /// to GetOrderDetails, or to GetHelpOrderDetails when a marker key is present.
                /// Whatever object the chosen helper returns is serialized as-is, so the response
                /// shape is set by that helper.
                /// </summary>
                [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaGetOrderDetails", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String ObmeNiaGetOrderDetails(System.IO.Stream stream)
        {
            string OrderToken = null;
            string rtn = "";
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                
                NameValueCollection para = ParseQueryString(stream);
                OrderToken = para[GetText(42172)];
                // Only whether the key is present is tested; its value is never read.
                if (para.AllKeys.Contains(GetText(42188)))
                {
                    rtn = Newtonsoft.Json.JsonConvert.SerializeObject(GetHelpOrderDetails(OrderToken));
                }
                else
                {
                    rtn = Newtonsoft.Json.JsonConvert.SerializeObject(GetOrderDetails(OrderToken));
                }

            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(42204) + ex.ToString());
                rtn = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(42240) });
            }
            // Both the success and the failure string go through ReturnResult, so callers get one
            // wrapping on every path that returns.
            return ReturnResult(rtn);

        }

                /// <summary>
                /// Looks up a user by code and, when one is given, a password. Four SQL templates
                /// are possible. The general pair is chosen first, and the Derma product type then
                /// overrides it. Within each pair, a missing or empty password selects the template
                /// that takes only the code.
                /// </summary>
                [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaGetLoginUser", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String ObmeNiaGetLoginUser(System.IO.Stream stream)
        {
            string rtn = "";
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                NameValueCollection para = ParseQueryString(stream);
                string userCode = para["userCode"];
                string userPass = para["userPass"];
                // Null becomes empty, and each single quote is doubled so the value stays inside a
                // quoted SQL literal; for example O'Neil becomes O''Neil.
                string safeCode = (userCode ?? "").Replace("'", "''");
                string safePass = (userPass ?? "").Replace("'", "''");
                string mySql = string.Format(GetText(42316), safeCode, safePass);
                // The test uses the raw userPass, so both null and "" choose the code-only query.
                if (string.IsNullOrEmpty(userPass))
                {
                    mySql = string.Format(GetText(42558), safeCode);
                }
                // Runs after the general choice, so for Derma both the password and the
                // no-password templates are replaced.
                if (GlobalHelper._Global._MiddleWareArgs.ProductType == Tiger.Utility.Product.ProductType.Derma)
                {
                    mySql = string.Format(GetText(42718), safeCode, safePass);
                    if (string.IsNullOrEmpty(userPass))
                    {
                        mySql = string.Format(GetText(42954), safeCode);
                    }
                }
                using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(mySql))
                {
                    // Every row overwrites rtn, so if several rows match, the last one is
                    // returned. With no rows, rtn stays empty.
                    while (reader.Read())
                    {
                        rtn = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = true, Msg = GetText(43108), Data = new { UserCode = reader[GetText(43130)].ToString().Trim(), UserName = reader[GetText(43154)].ToString().Trim() } });
                    }
                }
                // An empty rtn means no row matched, and the caller gets State=false with a fixed
                // message.
                if (string.IsNullOrEmpty(rtn))
                {
                    rtn = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(43182) });
                }

            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(43204) + ex.ToString());
                rtn = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(43240) });
            }
            return ReturnResult(rtn);
        }
    
                /// <summary>
                /// Returns the banner images for a colour together with a rotation interval. The
                /// colour has a fixed default, and a supplied value replaces it after trimming.
                /// </summary>
                [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaGetBanner", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String ObmeNiaGetBanner(System.IO.Stream stream)
        {
            string rtn = "";
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                NameValueCollection para = ParseQueryString(stream);
                string posid = para[GetText(37666)];
                string color = GetText(43288);
                if (para.AllKeys.Contains(GetText(43296)))
                {
                    color = para[GetText(43296)].Trim();
                }
                List<string> datas = new List<string>();
                // The colour is quote-doubled and placed between two fixed SQL fragments. Only the
                // first table of the result set is read.
                foreach (DataRow dataRow in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(string.Concat(GetText(43322), color.Replace("'", "''"), GetText(43426))).Tables[0].Rows)
                {
                    // Each image column is Base64-encoded behind a fixed prefix. If the column is
                    // not a byte array, the `as` cast yields null, ToBase64String throws, and the
                    // whole call falls into the catch.
                    datas.Add(GetText(43466) + Convert.ToBase64String(dataRow[GetText(43514)] as byte[]));
                }
                // The interval option is read in seconds, with a fixed default, and sent in
                // milliseconds; an option value of 5 gives Interval = 5000. A non-numeric option
                // makes int.Parse throw, which is caught below.
                rtn = Newtonsoft.Json.JsonConvert.SerializeObject(new { Interval = int.Parse(GlobalHelper._Global.GetSysOptionValue(GetText(43536), GetText(34594))) * 1000, Images = datas });

            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(43576) + ex.ToString());
                rtn = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(43608) });
            }
            return ReturnResult(rtn);
        }

                /// <summary>
                /// Reports whether a system option is set. Unlike most other operations, the
                /// success path returns one of two fixed texts directly, without JSON
                /// serialization.
                /// </summary>
                [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaGetIsCheckItem", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String ObmeNiaGetIsCheckItem(System.IO.Stream stream)
        {
            string rtn = "";
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                string posid = ParseQueryString(stream)[GetText(37666)];

                // A missing option is looked up with "" as its default, so both an absent and an
                // empty option take the first branch.
                if (string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue(GetText(36298), "")))
                {
                    rtn = GetText(37740);
                }
                else
                {
                    rtn = GetText(32730);
                }

            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(43652) + ex.ToString());
                rtn = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(43692) });
            }
            return ReturnResult(rtn);
        }


                /// <summary>
                /// Tells the app whether a package is available for its key code at the current
                /// time. It sends the version, file name and a fixed type only when the lookup
                /// succeeds and a package GUID was found. In every other non-error case it sends an
                /// empty JSON object "{}".
                /// </summary>
                [OperationContract]
                [WebInvoke(UriTemplate = "GetNewPackageInfo", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String GetNewPackageInfo(Stream stream)
        {
            string keyCode;
            PackageInfo package;
            string result = "";
            //接收
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                keyCode = ParseQueryString(stream)[GetText(37666)];
                package = new PackageInfo();
                // The current time is formatted with a fixed pattern before the lookup.
                // GetPackageInfo fills the package through ref, and only the State of its returned
                // result gates the reply.
                if (GlobalHelper._Global.GetPackageInfo(keyCode, DateTime.Now.ToString(GetText(27416)), ref package).State)
                {
                    // A successful lookup can still leave PackageGuid empty; that case is treated
                    // the same as a failed lookup.
                    if (!string.IsNullOrEmpty(package.PackageGuid))
                    {
                        result = Newtonsoft.Json.JsonConvert.SerializeObject(new { Version = package.Version, FileName = package.FileName, Type = GetText(43744) });
                    }
                    else
                    {
                        result = Newtonsoft.Json.JsonConvert.SerializeObject(new { });
                    }
                }
                else
                {
                    result = Newtonsoft.Json.JsonConvert.SerializeObject(new { });
                }
               
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(43756) + ex.ToString());
                result = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(43804) });
            }

            //将返回放入到流里
            return ReturnResult(result);
        }
                /// <summary>
                /// GET endpoint that streams the raw package bytes for a GUID, with the content
                /// type set explicitly. On any exception it logs the error and returns null instead
                /// of a JSON error object.
                /// </summary>
                [OperationContract]
                [WebInvoke(UriTemplate = "GetNewPackageContent?packageGuid={packageGuid}", Method = "GET", BodyStyle = WebMessageBodyStyle.Bare,  ResponseFormat = WebMessageFormat.Json)]
        public Stream GetNewPackageContent(string packageGuid)
        {
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                WebOperationContext.Current.OutgoingResponse.ContentType = GetText(37600);
                // The byte array returned by GetPackageContent is wrapped in a MemoryStream that
                // WCF writes to the response.
                return new MemoryStream(GlobalHelper._Global.GetPackageContent(packageGuid));
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(43864) + ex.ToString());
                return null;
            }
        }


                /// <summary>
                /// 用于apk记录日志
                /// </summary>
                /// <param name="stream"></param>
                [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaWriteErrLog", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public void ObmeNiaWriteErrLog(System.IO.Stream stream)
        {
            string para = null;
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                // The posted text is logged unchanged under its own category. The method returns
                // nothing, so the client gets no sign of success or failure.
                para = ParseQueryString(stream)[GetText(40148)];
                GlobalHelper.Logger.SaveLog(GetText(43900), para);
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(43928) + ex.ToString());
            }

        }


        /// <summary>
        /// 手机APP报表修改
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaSheetEdit", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String ObmeNiaSheetEdit(System.IO.Stream stream)
        {
            // Applies an edit to a report sheet. It collects the sheet type, the input rows, the
            // sheet data, the credentials, the client IP and MAC, a default value, the user code
            // and a boolean flag, then hands them to ReportEdit.
            string result = "";
            try
            {
                NameValueCollection para = ParseQueryString(stream);
                string sheetType = para[GetText(43966)];
                string inputData = para[GetText(43988)];
                string sheetData = para[GetText(37876)];
                string pass = para[GetText(44006)];
                string ip = para[GetText(37832)];
                string mac = para[GetText(44030)];
                string Default = para[GetText(40502)];
                string userCode = para[GetText(44052)];

                // Convert.ToBoolean on a string gives false for null and accepts "true" or "false"
                // in any case. Any other text throws FormatException and reaches the catch.
                bool specialRequire = Convert.ToBoolean(para[GetText(44068)]);
                // The header is added only after every parameter is read, so a failure while
                // parsing returns an error without it.
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));

                new Tiger.NewHandler.json.JSONArray(inputData);
                // ReportEdit takes the arguments in a different order from how they are read:
                // default first and inputData last.
                result = Newtonsoft.Json.JsonConvert.SerializeObject(ReportEdit(Default, sheetType, sheetData, userCode, pass, ip, mac, specialRequire, inputData));
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(44084) + ex.ToString());
                result = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(44118) });
            }
            return ReturnResult(result);
        }

        /// <summary>
        /// 手机APP报表审核
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaSheetApprove", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String ObmeNiaSheetApprove(System.IO.Stream stream)
        {
            // Approves report data for a sheet type through ReportEditApprove, passing the user
            // code and the same boolean flag as the edit operation.
            string result = "";
            try
            {
                NameValueCollection para = ParseQueryString(stream);
                string sheetType = para[GetText(43966)];
                // This inputData comes from the same key that the edit operation reads as
                // sheetData.
                string inputData = para[GetText(37876)];
                // The flag follows the same Convert.ToBoolean rules as in the edit operation: null
                // gives false, and any text other than true/false throws.
                bool specialRequire = Convert.ToBoolean(para[GetText(44068)]);
                string userCode = para[GetText(44052)];
                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                result = Newtonsoft.Json.JsonConvert.SerializeObject(ReportEditApprove(sheetType, inputData, specialRequire, userCode));
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(44154) + ex.ToString());
                result = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(44194) });
            }
            return ReturnResult(result);
        }

        /// <summary>
        /// 手机APP报表查询
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [OperationContract]
                [WebInvoke(UriTemplate = "ObmeNiaSheetQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public String ObmeNiaSheetQuery(System.IO.Stream stream)
        {
            // Runs a paged report query for the mobile app. It passes the sheet type, page size,
            // input data, input type, key and default value to ReportQueryAPP.
            string result = "";
            try
            {
                NameValueCollection para = ParseQueryString(stream);
                string sheetType = para[GetText(43966)];
                string inputType = para[GetText(40148)];
                // A missing or non-numeric page size makes int.Parse throw, which leads to the
                // State=false reply.
                int pageSize = int.Parse(para[GetText(44236)]);
                // Here inputData is read from the key that the edit and approve operations parse
                // as their boolean flag.
                string inputData = para[GetText(44068)];
                string userCode = para[GetText(44052)];
                string key = para[GetText(44250)];
                string Default = para[GetText(40502)];

                WebOperationContext.Current.OutgoingResponse.Headers.Add(GetText(28756), GetText(28814));
                // ReportQueryAPP receives pageSize second and inputType fourth, which differs from
                // the order in which they are read.
                result = Newtonsoft.Json.JsonConvert.SerializeObject(ReportQueryAPP(sheetType, pageSize, inputData, inputType, key, Default));
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.SaveLog(GetText(39340), GetText(44282) + ex.ToString());
                result = Newtonsoft.Json.JsonConvert.SerializeObject(new { State = false, Msg = GetText(44318) });
            }
            return ReturnResult(result);
        }


    }
}
