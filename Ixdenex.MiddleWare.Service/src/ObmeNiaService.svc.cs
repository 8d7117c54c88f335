/*
 * Exposes WCF REST endpoints, with JSON over HTTP, through which clients upload log files, run
 * named functions, and read or change monitoring data such as register records, options, order
 * templates and database information. Each endpoint first points the shared logger at the
 * executing assembly's directory under the "LogDirPath" key. It then parses its input and hands
 * the work to helpers such as appService, VerifyTool.iMiddleWareConfig, MonitoerHelper,
 * TigerDACCall and CommonService. Results go back as JSON strings built by TigerJSONService,
 * usually a TigerResult or MonitoerResult carrying RtnFlag and RtnMsg. Most endpoints catch their
 * own errors and turn them into a failed result or a log entry instead of a fault.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Models.MonitoerInfo;
using Tiger.Utility;
using System.Net.NetworkInformation;
using System.Timers;
using System.Net.Sockets;
using Newtonsoft.Json;
using AopSdk;
using System.Data;
using System.ServiceModel.Activation;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Diagnostics.Contracts;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Open.Abstract;
using DatabaseType = Ixdenex.DataAccessEx.Common.DatabaseType;

namespace Ixdenex.MiddleWare.Service
{
    /// <remarks>钉钉或者app调用中间件的接口</remarks>
    public partial class ObmeNiaService  
    {
        /// <summary>
        /// App记录日志
        /// </summary>
        /// <param name="stream"></param>
        [OperationContract]
        [WebInvoke(UriTemplate = "ObmeNiaUploadLog", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public void ObmeNiaUploadLog(System.IO.Stream stream)
        {

            // All four fields must be present in the body: the JObject indexer gives null for a
            // missing key, so ToString throws and the catch below logs it.
            string EmpNo, LogDateTime, AppLog, ClientVersion;
            try
            {
                // Runs before parsing so that every later LogInfo call in this method, including
                // the one in the catch, uses the path set here.
                GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(AopSdkUtils.StreamToString(stream));
                EmpNo = jo["EmpNo"].ToString();
                LogDateTime = jo["LogDateTime"].ToString();
                AppLog = jo["AppLog"].ToString();
                ClientVersion = jo["ClientVersion"].ToString();
                // The directory name is EmpNo and LogDateTime joined with no separator, and AppLog
                // is the file name inside it; for example EmpNo "1001" and LogDateTime "A7" give
                // AppLog\1001A7\ under the base directory.
                string logRoot = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "AppLog\\");
                string logDir = Path.GetFullPath(logRoot + EmpNo + LogDateTime);
                string logFile = Path.GetFullPath(logDir + "\\" + AppLog);
                // GetFullPath has already resolved any ".." segments, so these case-insensitive
                // prefix checks refuse a directory outside logRoot or a file outside logDir; for
                // example AppLog "..\x.txt" resolves beside logDir and fails the second check.
                if (!logDir.StartsWith(logRoot, StringComparison.OrdinalIgnoreCase)
                    || !logFile.StartsWith(logDir.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
                {
                    // A refused path is only logged; the method is void, so the client gets no
                    // sign that nothing was written.
                    GlobalHelper.Logger.LogInfo("ObmeNiaService", "ObmeNiaUploadLog invalid log path: " + EmpNo + LogDateTime + "\\" + AppLog);
                    return;
                }
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }
                // An existing file is never overwritten, so a repeat upload with the same names is
                // dropped. The file's bytes are ClientVersion decoded from Base64, and text that
                // is not valid Base64 throws a FormatException, which is caught below.
                if (!File.Exists(logFile))
                {
                    File.WriteAllBytes(logFile, Convert.FromBase64String(ClientVersion));
                }
            }
            catch (Exception se)
            {
                // Every failure ends here with the full exception text in the log; the caller
                // still sees an ordinary empty response.
                GlobalHelper.Logger.LogInfo("ObmeNiaService", "ObmeNiaUploadLog" + se.ToString());
            }
        }

        /// <summary>
        /// Dispatches a JSON body of the form {fun_no, data}. Checks run in a fixed order: empty
        /// name, then the notPermitRequest list, then the two verify functions handled in place.
        /// Every other name goes to appService.Execute, whose string result is returned unchanged.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "AppExecute", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string AppExecute(Stream stream)
        {
            Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(AopSdkUtils.StreamToString(stream));
            var fun_no = jo["fun_no"].ToString();
            var data = jo["data"].ToString();
            TigerResult result = new TigerResult();
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");

            // An empty fun_no is refused before the notPermitRequest check and before any
            // dispatch; RtnCode -1 with RtnFlag false is the failure shape used by every early
            // return in this method.
            if (string.IsNullOrEmpty(fun_no))
            {
                result.RtnCode = -1;
                result.RtnMsg = "Missing parameter.";
                result.RtnFlag = false;
                return TigerJSONService.Serialize(result);
            }

            // Any name in notPermitRequest is refused here, so it never reaches the verify
            // branches or appService.
            if (notPermitRequest.Contains(fun_no))
            {
                result.RtnCode = -1;
                result.RtnMsg = "Request not permitted.";
                result.RtnFlag = false;
                return TigerJSONService.Serialize(result);
            }

            // TempVerifysign needs non-empty data that deserializes into a TempVerifysignEntity;
            // the result of iMiddleWareConfig.TempVerifysign is then serialized as the reply.
            if (fun_no == "TempVerifysign")
            {
                if (string.IsNullOrEmpty(data))
                {
                    result.RtnCode = -1;
                    result.RtnMsg = "Missing parameter.";
                    result.RtnFlag = false;
                    return TigerJSONService.Serialize(result);
                }
                TempVerifysignEntity temp_verifysign = JsonToObject<TempVerifysignEntity>(data);//临时验证信息                    
                // A null from JsonToObject is answered as "Not signed in." rather than as a parse
                // error.
                if (temp_verifysign == null)
                {
                    result.RtnCode = -1;
                    result.RtnMsg = "Not signed in.";
                    result.RtnFlag = false;
                    return TigerJSONService.Serialize(result);
                }
                else
                {
                    return TigerJSONService.Serialize(VerifyTool.iMiddleWareConfig.TempVerifysign(temp_verifysign));
                }
            }

            // Follows the same pattern as TempVerifysign, but a data value that deserializes to
            // null is reported as "Verification failed."
            if (fun_no == "VerifySession") //免登陆获取验证信息
            {
                if (string.IsNullOrEmpty(data))
                {
                    result.RtnCode = -1;
                    result.RtnMsg = "Missing parameter.";
                    result.RtnFlag = false;
                    return TigerJSONService.Serialize(result);
                }
                VerifySession VS = JsonToObject<VerifySession>(data);
                if (VS == null)
                {
                    result.RtnCode = -1;
                    result.RtnMsg = "Verification failed.";
                    result.RtnFlag = false;
                    return TigerJSONService.Serialize(result);
                }
                else
                {
                    return TigerJSONService.Serialize(VerifyTool.iMiddleWareConfig.VerifySession(VS));
                }
            }

            // Starts empty so that when Execute throws, the outer catch logs the error and the
            // client receives an empty string rather than a JSON result.
            string datas = string.Empty;
            try
            {
                datas = (string)appService.Execute(fun_no, data);
                // The post-login step runs only after Execute returned and only for Login; its own
                // try keeps any failure here from touching datas, so the login reply is sent
                // either way.
                if (fun_no == "Login")
                {
                    try
                    {
                        TigerResult tiger_result_login = JsonToObject<TigerResult>(datas);
                        // Continues only for a successful login result whose Param is non-empty
                        // and holds at least one ';'.
                        if (tiger_result_login != null && tiger_result_login.RtnFlag
                            && !string.IsNullOrEmpty(tiger_result_login.Param)
                            && tiger_result_login.Param.Contains(";"))
                        {
                            // Fields 1 and 2 of the split are used. A Param with a single ';'
                            // splits into two parts, so userLog[2] throws; the inner catch logs it
                            // and the login reply is still returned.
                            string[] userLog = tiger_result_login.Param.Split(';');
                            string dbType = GlobalHelper._Global._MiddleWareArgs.DBType.ToString();
                            string dbName = GlobalHelper._Global._MiddleWareArgs.SqlDbName;
                            // The DBType name is parsed back to DatabaseType to get its numeric
                            // value, and dots in the database name become underscores; for example
                            // SqlDbName "main.db" and Param "a;u1;h2" give
                            // "<number>|main_db|u1|h2".
                            string val = (int)Enum.Parse(typeof(DatabaseType), dbType) + "|" + dbName.Replace(".", "_") + "|" + userLog[1] + "|" + userLog[2];
                            // Starts a separate thread and does not wait for it, so AppExecute
                            // returns at once; an exception inside AppSaveData is not caught by
                            // either catch block here.
                            new Thread(() => new DataThread().AppSaveData(val)).Start();
                        }
                    }
                    catch (Exception se)
                    {
                        GlobalHelper.Logger.LogInfo("Login DataThread error:", se.ToString());
                    }
                }
            }
            catch (Exception ce)
            {
                GlobalHelper.Logger.LogInfo("Login out error: ", ce.ToString());
            }
            return datas;
        }

        /// <summary>
        /// Returns the computer_id of each entry in MiddleWareController.OMCRegisterInfos, or
        /// RtnFlag false when the collection is empty.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/OMCGetRegisterInfo", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string OMCGetRegisterInfo()
        {
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
            try
            {
                // Both branches send the same RtnMsg, so a caller must use RtnFlag to tell an
                // empty list from a filled one.
                if (MiddleWareController.OMCRegisterInfos.Count == 0)
                {
                    MonitoerResult result2 = new MonitoerResult();
                    result2.RtnFlag = false;
                    result2.RtnMsg = "Register info.";
                    return TigerJSONService.Serialize(result2);
                }
                else
                {
                    MonitoerResult result1 = new MonitoerResult();
                    result1.RtnFlag = true;
                    // Select is lazy: the ids are read from OMCRegisterInfos only when
                    // TigerJSONService serializes the result.
                    result1.RtnValue = MiddleWareController.OMCRegisterInfos.Select(x => x.computer_id);
                    result1.RtnMsg = "Register info.";
                    return TigerJSONService.Serialize(result1);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other endpoints, this catch does not log; it sends the exception
                // message back to the caller.
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = false;
                result.RtnMsg = ex.Message;
                return TigerJSONService.Serialize(result);
            }
        }


        /// <summary>
        /// 验证授权码
        /// </summary>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/OMCVerifyRegisterInfo?identity={identity}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string OMCVerifyRegisterInfo(string identity)
        {
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
            try
            {
                // The register record is deleted only when identity is non-empty. An empty or
                // missing identity still returns RtnFlag true with nothing deleted.
                if (!string.IsNullOrEmpty(identity)) //identity 机编号
                {
                    // Uses the connection string held by GlobalHelper._Global, so this endpoint
                    // needs that global set up before it is called.
                    TigerDACCall.DeleteComputerRegisterRecord(GlobalHelper._Global.GetConnectionString(), identity);
                }
                MonitoerResult result1 = new MonitoerResult();
                result1.RtnFlag = true;
                return TigerJSONService.Serialize(result1);
            }
            catch (Exception ex)
            {
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = false;
                result.RtnMsg = ex.Message;
                return TigerJSONService.Serialize(result);
            }
        }


        [OperationContract]
        [WebGet(UriTemplate = "/OMCGetOption?option_key={option_key}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string OMCGetOption(string option_key)
        {
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
            try
            {
                // Whatever GetOption returns is serialized as is, not wrapped in a MonitoerResult,
                // so a caller's success reply has a different shape from the failure reply below.
                return TigerJSONService.Serialize(BLL.Monitoer.MonitoerHelper.GetOption (option_key));
            }
            catch (Exception ex)
            {
                // The full exception goes only to the log; the caller gets a fixed message with
                // RtnFlag false.
                GlobalHelper.Logger.LogInfo("ObmeNiaService", "OMCGetOption :" + ex.ToString());
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = false;
                result.RtnMsg = "Failed to get the data.";
                return TigerJSONService.Serialize(result);
            }
        }


        /// <summary>
        /// 获取订单模板信息
        /// </summary>
        /// <param name="com_no"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/OMCGetTemplate?com_no={com_no}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string OMCGetTemplate(int com_no)
        {
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
            try
            {
                // Like OMCGetOption, the helper's return value is serialized directly, and any
                // exception becomes the same generic failure reply.
                return TigerJSONService.Serialize(BLL.Monitoer.MonitoerHelper.GetTemplate(com_no));
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.LogInfo("ObmeNiaService", "OMCGetOption :" + ex.ToString());
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = false;
                result.RtnMsg = "Failed to get the data.";
                return TigerJSONService.Serialize(result);
            }
        }

        /// <summary>
        /// 获取订单模板信息
        /// </summary>
        /// <param name="screen_no"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetTemplateByScreenNo?screen_no={screen_no}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string GetTemplateByScreenNo(string screen_no)
        {
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
            try
            {
                // Looks the template up by a screen number string rather than by the integer
                // com_no used by OMCGetTemplate.
                return TigerJSONService.Serialize(BLL.Monitoer.MonitoerHelper.GetTemplateByScreenNo(screen_no));
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.LogInfo("ObmeNiaService", "OMCGetOption :" + ex.ToString());
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = false;
                result.RtnMsg = "Failed to get the data.";
                return TigerJSONService.Serialize(result);
            }
        }



        /// <summary>
        /// 获取数据库连接
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDatabaseConnection", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string GetDatabaseConnection()
        {
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
            try
            {
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = true;
                // Unlike the template endpoints, the helper's value is wrapped in RtnValue of a
                // MonitoerResult with RtnFlag true.
                result.RtnValue = CommonService.GetDatabaseInfo(GlobalHelper._Global);
                return TigerJSONService.Serialize(result);
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.LogInfo("ObmeNiaService", "OMCGetOption :" + ex.ToString());
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = false;
                result.RtnMsg = "Failed to get the data.";
                return TigerJSONService.Serialize(result);
            }
        }


        /// <summary>
        /// 删除订单模板
        /// </summary>
        /// <param name="com_no"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/OMCDelTemplate?com_no={com_no}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string OMCDelTemplate(int com_no)
        {
            GlobalHelper.Logger.SetLogPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LogDirPath");
            try
            {
                // The delete runs through a GET request. The reply is whatever DelTemplate
                // returns, or a fixed failure message if it throws.
                return TigerJSONService.Serialize(BLL.Monitoer.MonitoerHelper.DelTemplate(com_no));
            }
            catch (Exception ex)
            {
                GlobalHelper.Logger.LogInfo("ObmeNiaService", "OMCDelTemplate :" + ex.ToString());
                MonitoerResult result = new MonitoerResult();
                result.RtnFlag = false;
                result.RtnMsg = "Failed to delete the template.";
                return TigerJSONService.Serialize(result);
            }
        }


    }
}
