/*
 * Builds a store's payment-channel configuration, sends it to a remote pay service, and keeps
 * local on/off state for that service in the tbl_sysoption table. Callers construct it with a
 * product type, the port of a local middleware HTTP service and a SQL Server connection string.
 * Each operation opens its own connection, and the test-environment flag read from the database
 * picks which remote endpoints are used. TryBuildConfigTransformRequest gathers branch rows,
 * per-channel merchant options, a headquarters serial and the local service's config into one
 * request; StartTransformTrans posts it, and QueryTransformTrans, SaveTrans and OpenCloudPay
 * follow its progress. OpenCloudPay and StopMiddlewarePay write plain options at once and encoded
 * copies later on background threads, and ProcessExtraProtect reads both forms back to restore or
 * clear them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Dapper;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;
using Ixdenex.Global;
using System.IO;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using System.Threading;
using Microsoft.Win32;
using System.Web;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public partial class CloudPayTransformUtility
    {
        /// <summary>
        /// Folder of local cache files under the application's base directory.
        /// </summary>
        public static readonly string DataDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        /// <summary>
        /// SetTestEnvironment deletes this file and ConfigFileName whenever the test flag changes.
        /// </summary>
        public static readonly string DataFileName = Path.Combine(DataDirectory, "PaydataSiteUrl.txt");
        public static readonly string ConfigFileName = Path.Combine(DataDirectory, "PaystatisticsSiteUrl.txt");
        public static readonly string TempArgsCacheFileName = Path.Combine(DataDirectory, "ExtraArgsCache.txt");

        public const string FuncName_CloudPay = "cloudpay";
        public const string OptionKey_CloudPayTestEnv = "cloudpay_testenv";
        public const string OptionKey_CloudPayTrace = "cloudpay_trace";

        public const string OptionKey_CloudPay_TransId = "cloudpay_transid";
        public const string OptionKey_CloudPay_AreaId = "cloudpay_areaid";
        public const string OptionKey_CloudPay_UseDomain = "cloudpay_usedomain";

        /// <summary>
        /// Keys of the two rows that GetCloudPayFeatures writes and GetCloudPayFeaturesFromDb reads
        /// back: the raw feature JSON and the time it was saved.
        /// </summary>
        public const string OptionKey_CloudPayFeatures_Time = "cloudpay_features_time";
        public const string OptionKey_CloudPayFeatures = "cloudpay_features";
        public const string OptionKey_CloudPayOpen = "cloudpay_open";
        public const string OptionKey_CloudPayOpenTime = "cloudpay_opentime";

        /// <summary>
        /// stop_mwpay is the plain stop flag. sys_smwp holds a Base64-encoded copy that
        /// StopMiddlewarePay writes after a delay; ProcessExtraProtect compares the two.
        /// </summary>
        public const string OptionKey_StopMiddlewarePay = "stop_mwpay";
        public const string OptionKey_StopMiddlewarePay2 = "sys_smwp";
        public const int StopMiddlewarePayDays = 7;

        /// <summary>
        /// Production endpoints, used until the test flag has been read. UpdateCloudPaySiteUrl
        /// swaps both for their test counterparts when the flag is true.
        /// </summary>
        private string paydataSiteUrl = "http://pay.tigerpay.cn/index.php/api/pay/frist/data_query_pay";
        private string paystatisticsSiteUrl = "http://pay.tigerpay.cn/index.php/api/pay/frist/bind";
        /// <summary>
        /// Tri-state cache of the cloudpay_testenv option. Null means it has not been read yet or
        /// the last read failed, so CheckIsTestEnvironment tries the database again on every call
        /// until one read succeeds.
        /// </summary>
        private bool? isTestEnvironment;

        /// <summary>
        /// Created on first use by GetDbExecutor and then reused for the life of the instance; in
        /// this class only ProductUtility.GetProductSerialNo receives it.
        /// </summary>
        private DbExecutor executor = null;
        private string _connectionString;

        /// <summary>
        /// Only stores the three settings. Nothing touches the database or the network until a
        /// method is called, so a bad connection string shows up later as caught errors or failed
        /// results.
        /// </summary>
        public CloudPayTransformUtility(ProductType systemType, int middlewarePort, string connectionString)
        {
            this.ConnectionString = connectionString;
            this.ProductType = systemType;
            this.MiddlewarePort = middlewarePort;
        }

        public string ConnectionString
        {
            get { return this._connectionString; }
            private set { this._connectionString = value; }
        }

        public ProductType ProductType { get; private set; }

        public int MiddlewarePort { get; private set; }

        /// <summary>
        /// Reads the option once and caches it. After a successful read this method does not query
        /// the database again, although GetCloudPayArgs can overwrite the cached value from its own
        /// read.
        /// </summary>
        public bool CheckIsTestEnvironment()
        {
            if (isTestEnvironment == null)
            {
                // Any database error is swallowed, which leaves the flag null.
                try
                {
                    using (var cn = this.GetConnection())
                    {
                        this.isTestEnvironment = SysOption.GetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPayTestEnv, "0") == "1";   // 刷新测试环境状态
                    }
                }
                catch
                {
                }
                // This runs even after a failed read; with a null flag it changes nothing, so both
                // URLs keep their earlier values.
                UpdateCloudPaySiteUrl();
            }
            // A null flag here means the read failed. The method then answers true, so callers
            // treat an unreadable setting as the test environment while the next call tries the
            // read again.
            if (isTestEnvironment == null)
            {
                return true;
            }
            return this.isTestEnvironment.Value;
        }

        /// <summary>
        /// Rewrites both endpoint fields from the cached flag: true selects the test endpoints,
        /// false the production ones, and null leaves them as they are.
        /// </summary>
        private void UpdateCloudPaySiteUrl()
        {
            if (this.isTestEnvironment != null)
            {
                this.paydataSiteUrl = this.isTestEnvironment == true ? "http://pay.tigerpay.cn/index.php/api/pay/frist/data_query_pay_test2" : "http://pay.tigerpay.cn/index.php/api/pay/frist/data_query_pay";
            }
            if (this.isTestEnvironment != null)
            {
                this.paystatisticsSiteUrl = this.isTestEnvironment == true ? "http://pay.tigerpay.cn/index.php/api/pay/frist/bind_test" : "http://pay.tigerpay.cn/index.php/api/pay/frist/bind";
            }
        }

        /// <summary>
        /// Base address of the remote pay service, ending in '/'. Every remote call below appends a
        /// relative path to it, for example 'index.php/api/pay/set/cus_set', so the test flag
        /// steers all of them.
        /// </summary>
        public string PayDataSiteUrl
        {
            get
            {
                this.CheckIsTestEnvironment();   // 刷新测试环境状态
                // The pages below are joined onto the site (scheme and host) of the data endpoint.
                return new Uri(this.paydataSiteUrl).GetLeftPart(UriPartial.Authority) + "/";
            }
        }

        /// <summary>
        /// Returns the full bind endpoint as stored, not reduced to its host as PayDataSiteUrl is.
        /// </summary>
        public string PaystatisticsSiteUrl
        {
            get
            {
                this.CheckIsTestEnvironment();   // 刷新测试环境状态
                return this.paystatisticsSiteUrl;
            }
        }

        /// <summary>
        /// Returns a new, unopened connection on each call, and the caller owns and disposes it.
        /// Dapper opens and closes a closed connection around each command, which is why several
        /// callers never call Open themselves.
        /// </summary>
        public SqlConnection GetConnection()
        {
            return new SqlConnection(this.ConnectionString);
        }

        /// <summary>
        /// Created on the first call and cached, so every later product-serial lookup through this
        /// instance shares one executor.
        /// </summary>
        public DbExecutor GetDbExecutor()
        {
            if (executor == null)
            {
                executor = new MSSqlDbExecutor(this.ConnectionString);
            }
            return executor;
        }

        /// <param name="defaultVal">如果不能找到任何值，返回的默认值</param>
        private static string GetOptionsVal(Dictionary<string, string> options, string key, string defaultVal)
        {
            string resultText;
            // A key that is present returns its stored value even when that value is empty; only a
            // missing key yields defaultVal. Lookups follow the dictionary's own comparer, so
            // callers that wrap options in StringIgnoreCaseComparer get case-insensitive keys.
            if (!options.TryGetValue(key, out resultText))
            {
                return defaultVal;
            }
            return resultText;
        }

        /// <summary>
        /// Maps the product to the table that holds its branch rows; TryBuildConfigTransformRequest
        /// splices the result into its branch query, and any product not listed uses 'branch'.
        /// </summary>
        private string GetBranchTable()
        {
            switch (this.ProductType)
            {
                case ProductType.TigerRegistration: return "tb_r_branch";
                case ProductType.TigerFnb: return "tc_fnb_branch";
                default: return "branch";
            }
        }

        /// <summary>
        /// Finds the headquarters serial number in up to two ways. With no URL, it reads a
        /// comma-separated registry value, queries the database named by its fields directly, and
        /// returns any non-empty scalar; if that yields nothing, it builds a URL on port 8062 of
        /// the same host. With a URL, whether from the option or built that way, it posts the same
        /// SQL to that web service. The text obtained counts as success only if it is non-empty and
        /// at most 20 characters.
        /// </summary>
        private CloudPayActionResult<string> GetHeadquarterSerialNo(string headquarterDaltetecUrl)
        {
            // Picks one of two lookups by product: the FnB product uses the first, every other
            // product the second. The same SQL goes directly to the database or, URL-encoded, to
            // the web service.
            string productSql = this.ProductType == ProductType.TigerFnb ? @"
select tf.Code from t_internalupgradecustomer tf LEFT JOIN sdb_product_center_keys k on tf.Code=k.Code AND k.Product=9;" :
@"
select tf.Code from branch_fnb_internal_upgrade tf LEFT JOIN sdb_product_center_keys k
on tf.Code=k.Code
AND k.Product= 21;";
            string result = "";

            string connectidsn = null;
            if (string.IsNullOrEmpty(headquarterDaltetecUrl))
            {
                try
                {
                    // The 32-bit view of the key is tried first, and the plain path only when that
                    // read produced no value. Registry errors are ignored, which leaves the value
                    // null.
                    RegistryKey rk0 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\DalriZo\MoscowPlus");    // 64位机上的32位注册表
                    if (rk0 != null)
                    {
                        object val = rk0.GetValue("connectids");
                        if (val != null)
                        {
                            connectidsn = val.ToString();
                        }
                        rk0.Close();
                    }
                }
                catch
                {
                }
                if (string.IsNullOrEmpty(connectidsn))
                {
                    try
                    {
                        RegistryKey rk0 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DalriZo\MoscowPlus");    // 老方法/32位机
                        if (rk0 != null)
                        {
                            object val = rk0.GetValue("connectids");
                            if (val != null)
                            {
                                connectidsn = val.ToString();
                            }
                            rk0.Close();
                        }
                    }
                    catch
                    {
                    }
                }
                if (!string.IsNullOrEmpty(connectidsn))
                {
                    // At least three fields are required. Field 1 fills the server slot and field
                    // 2 the User Id slot of the connection string, and field 0 is not used; for
                    // example 'a,b,c' connects to server b as user c.
                    string[] connectids = connectidsn.Split(',');
                    if (connectids.Length > 2)
                    {
                        string connectstr = string.Format("server={0};User Id={1}; password=RestData171@#RestData;Database=cloudpay_rdmainatenance",
                            connectids[1], connectids[2]
                            );
                        try
                        {
                            // Connection or query failures are swallowed; the empty result then
                            // leads to the HTTP route on the same host.
                            using (SqlConnection cn = new SqlConnection(connectstr))
                            {
                                result = cn.ExecuteScalar<string>(productSql);
                            }
                        }
                        catch
                        {
                        }
                        if (!string.IsNullOrEmpty(result))
                        {
                            return CloudPayActionResult<string>.CreateSucced(result);
                        }
                        // The direct database route failed or found nothing, so the host from
                        // field 1 is tried as a web service.
                        headquarterDaltetecUrl = string.Format("http://{0}:8062/", connectids[1]);
                    }
                }
            }
            if (!string.IsNullOrEmpty(headquarterDaltetecUrl))
            {
                // Normalization works on lowercase text, so the suffix checks below ignore case. A
                // URL ending in either of the two known service suffixes has it replaced by '/', a
                // trailing '/' is ensured, 'RestService/' is added unless already present, and the
                // query path follows. For example a host plus '/app' becomes host +
                // '/app/RestService/GetSecondEdition?getinfo='.
                headquarterDaltetecUrl = headquarterDaltetecUrl.ToLower();
                if (headquarterDaltetecUrl.EndsWith("zjjrddalrizo/"))
                {
                    headquarterDaltetecUrl = headquarterDaltetecUrl.Replace("zjjrddalrizo/", "/");
                }
                if (headquarterDaltetecUrl.EndsWith("zjjrddalrizowcf/"))
                {
                    headquarterDaltetecUrl = headquarterDaltetecUrl.Replace("zjjrddalrizowcf/", "/");
                }
                if (!headquarterDaltetecUrl.EndsWith("/"))
                {
                    headquarterDaltetecUrl += "/";
                }
                if (!headquarterDaltetecUrl.EndsWith("restservice/"))
                {
                    headquarterDaltetecUrl += "RestService/";
                }
                headquarterDaltetecUrl += "GetSecondEdition?getinfo=";
                // This JSON envelope is the request body. The SQL inside it is URL-encoded, so
                // quotes and line breaks in the query cannot break the JSON string literal.
                string reqParamText = string.Format(@"
                  {{
                     ""schema"": ""sql_exec"",
                     ""command"": ""execute_query"",
                     ""action_content"": {{
                         ""sql"": ""{0}""
                     }}
                }}", HttpUtility.UrlEncode(productSql));
                try
                {
                    // Network errors are swallowed. The reply is trimmed so that surrounding
                    // whitespace does not count toward the length check below.
                    result = HttpHelper.PostWebRequest(headquarterDaltetecUrl, reqParamText, System.Text.Encoding.UTF8, false, "application/json").Trim();
                }
                catch
                {
                }
            }
            // A reply of more than 20 characters is taken to be something other than a serial and
            // reported as a failed lookup. An empty result means neither route found anything.
            if (!string.IsNullOrEmpty(result) && result.Length > 20)
            {
                return CloudPayActionResult<string>.CreateError("获取总店序列号失败");
            }
            if (string.IsNullOrEmpty(result))
            {
                return CloudPayActionResult<string>.CreateError("没有找到总店序列号");
            }
            return CloudPayActionResult<string>.CreateSucced(result);
        }

        /// <summary>
        /// Downloads the feature flags and parses them. When parsing yields an object, it stamps
        /// DownloadTime and stores both the raw reply text and the current time in tbl_sysoption,
        /// so GetCloudPayFeaturesFromDb can reuse them. Exceptions from the download or the
        /// database write are not caught here.
        /// </summary>
        public CloudPayFeaturesDescription GetCloudPayFeatures()
        {
            string resultText = HttpHelper.GetHttp(string.Format("{0}index.php/api/pay/set/features", this.PayDataSiteUrl), false, 6000);
            var json = JsonTools.JavaJsonToObject<CloudPayFeaturesDescription>(resultText);

            if (json != null)
            {
                //下载成功，更新本地内存和数据库
                json.DownloadTime = DateTime.Now;

                // Upserts two rows: the JSON text under cloudpay_features and the save time under
                // cloudpay_features_time. The values are passed as parameters while the table and
                // keys are formatted in. The time uses the 'yyyy-MM-dd HH:mm:ss' form that
                // GetCloudPayFeaturesFromDb parses back.
                string updateSql = string.Format(@"
IF EXISTS(SELECT 1 FROM {0} WHERE param='{1}')
    UPDATE {0} SET value=@str WHERE param='{2}'
ELSE
    INSERT INTO {3}(param,value) VALUES('{4}',@str);
IF EXISTS(SELECT 1 FROM {7} WHERE param='{6}')
    UPDATE {7} SET value=@time WHERE param='{8}'
ELSE
    INSERT INTO {9}(param,value) VALUES('{10}',@time);",
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures,
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures,
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures,
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures,
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures_Time,
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures_Time,
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures_Time,
                    CloudPayTransformUtility.OptionKey_CloudPayFeatures_Time);
                using (var conn = this.GetConnection())
                {
                    conn.Execute(updateSql, new { str = resultText, time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
                }
            }
            return json;
        }

        /// <summary>
        /// Returns the cached features only when both rows exist, the time parses, and the copy is
        /// younger than maxHours. For example, with maxHours 24 a copy saved 25 hours ago gives 25
        /// &gt;= 24 and returns null. Any exception, including unreadable JSON, also yields null,
        /// so callers can treat null as a sign to download again.
        /// </summary>
        public CloudPayFeaturesDescription GetCloudPayFeaturesFromDb(int maxHours)
        {
            try
            {
                const string sql = @"SELECT param AS [key],value from tbl_sysoption WHERE param='cloudpay_features' or param='cloudpay_features_time'";

                Dictionary<string, string> data;
                using (var conn = this.GetConnection())
                {
                    data = conn.Query<KeyValuePair<string, string>>(sql).ToDictionary(s => s.Key, s => s.Value);
                }
                string textTime = null;
                string text = null;
                if (!data.TryGetValue(CloudPayTransformUtility.OptionKey_CloudPayFeatures_Time, out textTime) || !data.TryGetValue(CloudPayTransformUtility.OptionKey_CloudPayFeatures, out text))
                {
                    return null;
                }
                DateTime time;
                if (DateTime.TryParse(textTime, out time))
                {
                    var now = DateTime.Now;
                    if ((now.Subtract(time).TotalHours >= maxHours))
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }
                var json = JsonConvert.DeserializeObject<CloudPayFeaturesDescription>(text);

                if (json != null)
                {
                    // DownloadTime reports when the copy was saved, not when it was read from the
                    // database, so age checks made by callers stay consistent with the check
                    // above.
                    json.DownloadTime = time;
                }
                return json;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A null or empty list succeeds without any request. Otherwise the ids are posted as a
        /// JSON array and the reply is parsed as the result; a failed request or parse becomes a
        /// failed response that carries the posted JSON and the exception message.
        /// </summary>
        public ActionResp VerifyChannels(string[] channelIdArray)
        {
            if (channelIdArray == null || channelIdArray.Length == 0)
            {
                return ActionResp.CreateSucced();
            }
            string url = string.Format("{0}pay/ConfigMethodPays", PayDataSiteUrl);
            string json = string.Empty;
            try
            {
                json = JsonConvert.SerializeObject(channelIdArray);
                return JsonConvert.DeserializeObject<ActionResp>(HttpHelper.JsonPostWebRequest(url, json, System.Text.Encoding.UTF8, false));
            }
            catch (Exception ex)
            {
                return ActionResp.CreateFaild(string.Format("验证是否付费失败：{0}，{1}", json, ex.Message));
            }
        }

        /// <summary>
        /// Asks the local middleware service which pay channels are in use, but only when
        /// dup_op_code or alipay_op_code is '1'; otherwise it succeeds with a null array and sends
        /// no request. Errors reading the options and errors from the request each become a failed
        /// response.
        /// </summary>
        public ActionResp<string[]> GetUsedChannelIds()
        {
            Dictionary<string, string> options;
            try
            {
                using (var cn = new SqlConnection(this.ConnectionString))
                {
                    // The case-insensitive comparer lets later lookups match however the option
                    // names are cased in the table; for example 'DUP_OP_CODE' still matches
                    // "dup_op_code".
                    options = new Dictionary<string, string>(SysOption.GetSysOptions(cn, this.ProductType, "dup_op_code", "alipay_op_code"), StringIgnoreCaseComparer.Instance);
                }
            }
            catch (Exception ex)
            {
                return ActionResp<string[]>.CreateFaild("读取配置发生错误：" + ex.Message);
            }
            if (!(GetOptionsVal(options, "dup_op_code", "0") == "1" || GetOptionsVal(options, "alipay_op_code", "0") == "1"))
            {
                return ActionResp<string[]>.CreateSucced(null);
            }
            string url = string.Format("http://127.0.0.1:{0}/api/GetUsedPayChanels", this.MiddlewarePort);
            try
            {
                return ActionResp<string[]>.CreateSucced(JsonConvert.DeserializeObject<string[]>(HttpHelper.PostWebRequest(url, "", System.Text.Encoding.UTF8, false, "application/json")));
            }
            catch (Exception ex)
            {
                return ActionResp<string[]>.CreateFaild(string.Format("请求ZjjResvFirmService.exe失败：{0}", ex.Message));
            }
        }

        /// <summary>
        /// Flags each POS client whose version is older than the minimum listed for the given
        /// product. For products missing from the table, the rows come back with neither flag nor
        /// memo set. Any failure, such as a version string that System.Version cannot parse,
        /// returns an empty list instead of throwing.
        /// </summary>
        public List<PosVersion> GetPosClientSoftwareVersion(ProductType productType)
        {
            try
            {
                Dictionary<ProductType, string> codeVer = new Dictionary<ProductType, string>
                {
                    { ProductType.Cost, "1.9.0.14"},
                    { ProductType.TigerFnbPlus, "1.9.0.14"},
                    { ProductType.TigerUnion, "1.3.4.5"},
                    { ProductType.TigerExhibition, "1.9.0.14"},
                    { ProductType.Tiger3, "2.3.1.4"},
                    { ProductType.TigerBath, "1.9.0.14"}
                };
                using (var cn = this.GetConnection())
                {
                    // AND binds tighter than OR in this filter, so it selects rows with terminal
                    // type 2 at any version, plus rows with type 3 whose version starts with
                    // '1.8.0.'.
                    var vers = cn.Query<PosVersion>(@"SELECT pos_no,pos_version,last_update_time FROM tbl_pos_info 
            WHERE pos_terminal_type=2 or pos_terminal_type=3 
            AND pos_version LIKE '1.8.0.%';").ToList();
                    string curVer;
                    codeVer.TryGetValue(productType, out curVer);
                    if (!string.IsNullOrEmpty(curVer))
                    {
                        Version curVersion = new Version(curVer);
                        foreach (var ver in vers)
                        {
                            if (ver == null || string.IsNullOrEmpty(ver.pos_version))
                            {
                                ver.memo = "版本小于1.8.0.61";
                                continue;
                            }

                            string tempVer = ver.pos_version;
                            // A version whose first dot is missing, or sits at the very start,
                            // gets the lower-version memo and is not compared.
                            if (tempVer.IndexOf('.') > 0)
                            {
                                tempVer = tempVer.Substring(tempVer.IndexOf('.') + 1);
                            }
                            else
                            {
                                ver.memo = "版本小于1.8.0.61";
                                continue;
                            }


                            if (new Version(ver.pos_version) < curVersion)
                            {
                                ver.is_need_upgrade = "1";
                                ver.memo = "";
                            }
                            else
                            {
                                ver.is_need_upgrade = "0";
                                ver.memo = "";
                            }
                        }
                    }
                    return vers;
                }
            }
            catch(Exception)
            {
                //新功能很可能会隐含者不可预知的错误！切记只会新增功能，而不能影响正常功能
                return new List<PosVersion>();
            }
        }

        /// <summary>
        /// Posts the serialized request to the cus_set endpoint and returns the reply parsed as
        /// ActionResp&lt;Guid&gt;. Serialization, network and parse errors come back as a failed
        /// response with the exception message.
        /// </summary>
        public ActionResp<Guid> StartTransformTrans(TransformRequest request)
        {
            string url = string.Format("{0}index.php/api/pay/set/cus_set", this.PayDataSiteUrl);
            try
            {
                string reqJson = JsonConvert.SerializeObject(request);
                string resText = HttpHelper.JsonPostWebRequest(url, reqJson, System.Text.Encoding.UTF8, false);
                return JsonConvert.DeserializeObject<ActionResp<Guid>>(resText);
            }
            catch (Exception ex)
            {
                return ActionResp<Guid>.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// Follows the same pattern as StartTransformTrans, posting a request built by
        /// TryBuildSwitchAreaRequest to the area-change endpoint.
        /// </summary>
        public ActionResp NotifyCloudpayAreaSwitch(CloudpaySwitchAreaRequest request)
        {
            string url = this.PayDataSiteUrl + "index.php/api/pay/set/cus_set_change";
            try
            {
                string reqJson = JsonConvert.SerializeObject(request);
                string resText = HttpHelper.JsonPostWebRequest(url, reqJson, System.Text.Encoding.UTF8, false);
                return JsonConvert.DeserializeObject<ActionResp>(resText);
            }
            catch (Exception ex)
            {
                return ActionResp.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// The id is URL-encoded into the query string, so characters such as '&amp;' in it cannot
        /// split the parameters.
        /// </summary>
        public ActionResp<TransformQueryResponse> QueryTransformTrans(string transId)
        {
            string url = string.Format("{0}index.php/api/pay/set/cus_set_state?req_transactionid={1}", this.PayDataSiteUrl, HttpUtility.UrlEncode(transId));
            try
            {
                string resText = HttpHelper.GetHttp(url, false, 180000);
                return JsonConvert.DeserializeObject<ActionResp<TransformQueryResponse>>(resText);
            }
            catch (Exception ex)
            {
                return ActionResp<TransformQueryResponse>.CreateFaild(ex.Message);
            }
        }
        /// <summary>
        /// Marks cloud pay as open now, and again later. The open flag, the open time and an
        /// emptied transaction id are written first, then extraSql runs on the same connection with
        /// its errors ignored. Two threads follow: after sleepSeconds1 the first re-adds the open
        /// rows if either is missing, and after sleepSeconds2 the second writes an encoded copy of
        /// the open state for ProcessExtraProtect. With the defaults, the threads act 30 and 130
        /// seconds later.
        /// </summary>
        public void OpenCloudPay(DateTime openTime, string extraSql, int sleepSeconds1 = 30, int sleepSeconds2 = 130)
        {
            // One text form is used for all three later writes, so ProcessExtraProtect can parse
            // each of them with DateTime.TryParse.
            string openTimeText = openTime.ToString("yyyy-MM-dd HH:mm:ss");
            using (var cn = this.GetConnection())
            {
                cn.Open();
                SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPayOpen, "1");
                SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPayOpenTime, openTimeText);
                // Emptying the transaction id makes GetCloudPayArgs report an empty TransId and a
                // MinValue TransTime afterwards.
                SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPay_TransId, "");
                if (!string.IsNullOrEmpty(extraSql))
                {
                    try
                    {
                        cn.Execute(extraSql);
                    }
                    catch
                    {
                    }
                }
            }
            // Nothing waits on these threads, so the method returns at once. They are foreground
            // threads by default, so they keep the process alive until they finish.
            var thread1 = new Thread(delegate ()
            {
                // Acts only if either row is missing, then deletes and re-inserts both, so the
                // pair is always restored together. If both rows exist it changes nothing, even if
                // their values were edited in the meantime.
                var sql = string.Format(@"
IF NOT EXISTS(SELECT 1 FROM {0} WHERE param='{1}') OR NOT EXISTS(SELECT 1 FROM {0} WHERE param='{2}')
BEGIN
    DELETE FROM {3} WHERE param='{4}';
    INSERT INTO {3}(param,value) VALUES('{5}','1');
    DELETE FROM {6} WHERE param='{7}';
    INSERT INTO {6}(param,value) VALUES('{8}','{9}');
END",
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayOpen,
                    CloudPayTransformUtility.OptionKey_CloudPayOpenTime,
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayOpen,
                    CloudPayTransformUtility.OptionKey_CloudPayOpen,
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayOpenTime,
                    CloudPayTransformUtility.OptionKey_CloudPayOpenTime,
                    openTimeText);
                Thread.Sleep(1000 * sleepSeconds1);
                try
                {
                    using (var cn = GetConnection())
                    {
                        cn.Execute(sql);
                    }
                }
                catch
                {
                }
            });
            thread1.Start();
            var thread2 = new Thread(delegate ()
            {
                Thread.Sleep(1000 * sleepSeconds2);
                // The stored value is the Base64 of '1|' followed by the open time text, which is
                // the pair that ProcessExtraProtect splits on '|'.
                var value = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("1|{0}", openTimeText)));
                var sql = string.Format(@"IF EXISTS(SELECT 1 FROM tbl_sysoption WHERE param='{0}') UPDATE tbl_sysoption SET value='{3}' WHERE param='{1}' ELSE INSERT INTO tbl_sysoption(param,value) VALUES('{2}','{3}');",
                    "extra_args_middleware", "extra_args_middleware", "extra_args_middleware", value);
                try
                {
                    using (var cn = GetConnection())
                    {
                        cn.Execute(sql);
                    }
                }
                catch
                {
                }
            });
            thread2.Start();
        }

        /// <summary>
        /// Reconciles the open state held in args with the rows written by OpenCloudPay and
        /// StopMiddlewarePay, and returns true when it wrote a repair. Null features or null args
        /// return false at once. A mismatch between the two stop flags calls StopMiddlewarePay
        /// whatever the return value.
        /// </summary>
        public bool ProcessExtraProtect(CloudPayFeaturesDescription features, ExtraCloudPayArgs args, ICloudPayTracer tracer)
        {
            if (features == null || args == null)
            {
                return false;
            }
            // The stored rows are read only once per args object. ExtraLoaded is set even when the
            // read fails, so a failed read is not retried for that object.
            if (!args.ExtraLoaded)
            {
                var sqlText = string.Format(@"SELECT param AS [key],value FROM {0} WHERE param='{1}' OR param='{2}' OR param='{3}' OR param='{4}'",
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayOpen,
                    CloudPayTransformUtility.OptionKey_CloudPayOpenTime,
                    CloudPayTransformUtility.OptionKey_StopMiddlewarePay2,
                    "extra_args_middleware");
                Dictionary<string, string> options = null;
                try
                {
                    using (var cn = GetConnection())
                    {
                        options = cn.Query<KeyValuePair<string, string>>(sqlText).ToDictionary(s => s.Key, s => s.Value);
                    }
                }
                catch
                {
                }
                if (options != null)
                {
                    string text;
                    // Only the exact text '1' sets ExtraCloudOpen1. The plain open time fills
                    // ExtraOpenTime2.
                    if (options.TryGetValue(CloudPayTransformUtility.OptionKey_CloudPayOpen, out text) && text == "1")
                    {
                        args.ExtraCloudOpen1 = true;
                    }
                    DateTime time;
                    if (options.TryGetValue(CloudPayTransformUtility.OptionKey_CloudPayOpenTime, out text) && !string.IsNullOrEmpty(text) && DateTime.TryParse(text, out time))
                    {
                        args.ExtraOpenTime2 = time;
                    }
                    // Decodes the Base64 record from OpenCloudPay. Fewer than two '|' parts leave
                    // the flags alone, and the time is kept only when the flag part is '1'.
                    // Invalid Base64 is ignored.
                    if (options.TryGetValue("extra_args_middleware", out text) && !string.IsNullOrEmpty(text))
                    {
                        try
                        {
                            byte[] buffer = Convert.FromBase64String(text);
                            text = Encoding.UTF8.GetString(buffer);
                            var arr = text.Split('|');
                            if (arr.Length >= 2)
                            {
                                args.ExtraCloudOpen2 = arr[0] == "1";
                                if (args.ExtraCloudOpen2 && DateTime.TryParse(arr[1], out time))
                                {
                                    args.ExtraOpenTime2 = time;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Decodes the record written by StopMiddlewarePay; any text that starts with
                    // '1' counts as stopped.
                    if (options.TryGetValue(CloudPayTransformUtility.OptionKey_StopMiddlewarePay2, out text) && !string.IsNullOrEmpty(text))
                    {
                        try
                        {
                            var buffer = Convert.FromBase64String(text);
                            text = Encoding.UTF8.GetString(buffer);
                            args.StopMiddlewarePayForNewCus2 = text.StartsWith("1");
                        }
                        catch
                        {
                        }
                    }
                }
                args.ExtraLoaded = true;
            }

            args.DisableFallback = features.DisableFallback;

            // The plain stop flag read by GetCloudPayArgs and the decoded copy disagree, for
            // example when the sys_smwp row is absent while stop_mwpay is '1'. StopMiddlewarePay
            // then writes the plain flag at once and the encoded copy after its delay.
            if (args.StopMiddlewarePayForNewCus != args.StopMiddlewarePayForNewCus2)
            {
                tracer.WriteTrace("extraargs2", string.Format("StopMiddlewarePayForNewCus={0},StopMiddlewarePayForNewCus2={1}", args.StopMiddlewarePayForNewCus, args.StopMiddlewarePayForNewCus2));
                StopMiddlewarePay();
            }

            // With fallback disabled, a partial open state is repaired by reopening. Nothing
            // happens when all three markers are set or when none is. For example, Enabled false
            // with only the encoded record present counts as partial, so cloud pay is reopened and
            // true is returned.
            if (features.DisableFallback)
            {
                bool anyOpen = args.ExtraCloudOpen1 || args.ExtraCloudOpen2 || args.Enabled;
                if ((args.ExtraCloudOpen1 && args.ExtraCloudOpen2 && args.Enabled) || !anyOpen)
                {
                    return false;
                }
                // The open time is taken, in order, from ExtraOpenTime1, then ExtraOpenTime2, then
                // the OpenTime read by GetCloudPayArgs unless it is MinValue, and finally the
                // current time.
                DateTime? requestTime = args.ExtraOpenTime1 ?? args.ExtraOpenTime2;
                if (requestTime == null && args.OpenTime != DateTime.MinValue)
                {
                    requestTime = args.OpenTime;
                }
                if (requestTime == null)
                {
                    requestTime = DateTime.Now;
                }
                try
                {
                    // No extra SQL is passed. Failures here are ignored, and the method still
                    // reports true.
                    this.OpenCloudPay(requestTime.Value, null);
                }
                catch
                {
                }
                return true;
            }

            // With fallback allowed and cloud pay not enabled, leftover open markers are deleted.
            // True means the delete ran; a database error gives false.
            if (!args.Enabled && (args.ExtraCloudOpen1 || args.ExtraCloudOpen2))
            {
                var resetSql = string.Format(@"DELETE FROM {0} WHERE param='{1}' OR param='{2}' OR param='{3}'",
                    "tbl_sysoption",
                    CloudPayTransformUtility.OptionKey_CloudPayOpen,
                    CloudPayTransformUtility.OptionKey_CloudPayOpenTime,
                    "extra_args_middleware");
                try
                {
                    using (var cn = GetConnection())
                    {
                        cn.Execute(resetSql);
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// The remote record is deleted first. The local transaction id is cleared only when the
        /// server reports success, so a refused remote delete leaves local state untouched.
        /// Exceptions from either step become a failed response.
        /// </summary>
        public ActionResp DeleteTrans(string transId)
        {
            ActionResp ret = default(ActionResp);

            string url = this.PayDataSiteUrl + "index.php/api/pay/set/del_cus_set_info?req_transactionid=" + HttpUtility.UrlEncode(transId);
            try
            {
                ActionResp tempRet = JsonConvert.DeserializeObject<ActionResp>(HttpHelper.PostWebRequest(url, "", System.Text.Encoding.UTF8, false, "application/json"));
                if (!tempRet.Succed)
                {
                    ret = tempRet;
                    return ret;
                }
                this.DeleteLocalTrans();
            }
            catch (Exception ex)
            {
                ret = ActionResp.CreateFaild(ex.Message);
                return ret;
            }
            return ActionResp.CreateSucced();
        }

        /// <summary>
        /// Empties the stored transaction id rather than deleting the row; GetCloudPayArgs treats
        /// an empty value as no transaction.
        /// </summary>
        public void DeleteLocalTrans()
        {
            using (var cn = this.GetConnection())
            {
                SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPay_TransId, "");
            }
        }

        /// <summary>
        /// Stores the id and time as 'guid|yyyy-MM-dd HH:mm:ss' in one option, the form
        /// GetCloudPayArgs splits on '|', and stores the area id in a separate option.
        /// </summary>
        public void SaveTrans(string guid, string area_id, DateTime time)
        {
            using (var cn = this.GetConnection())
            {
                string timeString = time.ToString("yyyy-MM-dd HH:mm:ss");
                string transValue = guid + "|" + timeString;
                SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPay_TransId, transValue);
                SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPay_AreaId, area_id);
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the write fails.
        /// </summary>
        public bool SaveAreaId(string area_id)
        {
            try
            {
                using (var cn = GetConnection())
                {
                    SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPay_AreaId, area_id);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取总店序列号
        /// </summary>
        /// <returns></returns>
        public CloudPayActionResult<string> GetHeadquarterSerial()
        {
            // Reads the configured URL, which may be empty, in which case GetHeadquarterSerialNo
            // tries the registry route first. A failed option read is reported as an error before
            // any lookup is attempted.
            string headquarterDaltetecUrl = "";
            try
            {
                using (var cn = GetConnection())
                {
                    headquarterDaltetecUrl = SysOption.GetSysOption(cn, this.ProductType, "headquarter_serial_url", "");
                }
            }
            catch (Exception ex)
            {
                return CloudPayActionResult<string>.CreateError(ex.Message);
            }
            CloudPayActionResult<string> queryRes = this.GetHeadquarterSerialNo(headquarterDaltetecUrl);
            if (!queryRes.Succed)
            {
                return CloudPayActionResult<string>.CreateError(queryRes.ErrMsg);
            }
            return queryRes;
        }

        /// <summary>
        /// 检查付款操作
        /// </summary>
        /// <returns></returns>
        public CloudPayActionResult<bool> CheckHasMiddlewarePayment()
        {
            try
            {
                Dictionary<string, string> options;
                using (var cn = new SqlConnection(this.ConnectionString))
                {
                    cn.Open();
                    options = new Dictionary<string, string>(SysOption.GetSysOptions(cn, this.ProductType, "dup_op_code", "alipay_op_code", "alipay_offical_begint", "alipay_tigerpay", "headquarter_sqlstr", "alipaymode"), StringIgnoreCaseComparer.Instance);
                }
                DateTime beginDate;

                // A missing or unparseable start date counts as today.
                if (!DateTime.TryParse(GetOptionsVal(options, "alipay_offical_begint", ""), out beginDate))
                {
                    beginDate = DateTime.Now.Date;
                }
                // A start date on or before the fixed cutoff in the code is always treated as
                // having middleware payment, without checking any channel.
                if (beginDate <= new DateTime(2024, 10, 5))
                {
                    return CloudPayActionResult<bool>.CreateSucced(true);
                }

                // If any of these three channel options is non-empty, a channel counts as
                // configured. The local service's config count is requested only when all three
                // are empty.
                bool leshuaEnabled = !string.IsNullOrEmpty(GetOptionsVal(options, "alipay_tigerpay", ""));
                bool wechatEnabled = !string.IsNullOrEmpty(GetOptionsVal(options, "headquarter_sqlstr", ""));
                bool alipayEnabled = !string.IsNullOrEmpty(GetOptionsVal(options, "alipaymode", ""));

                if (leshuaEnabled || wechatEnabled || alipayEnabled)
                {
                    return CloudPayActionResult<bool>.CreateSucced(true);
                }

                // A failed count becomes an error result rather than false, so callers can tell
                // that none is configured apart from a check that could not run.
                var tigerpayCountResult = GetMiteDorConfigsCount();
                if (!tigerpayCountResult.Succed)
                {
                    return CloudPayActionResult<bool>.CreateError(tigerpayCountResult.ErrMsg);
                }


                if (tigerpayCountResult.Result > 0)
                {
                    return CloudPayActionResult<bool>.CreateSucced(true);
                }

                return CloudPayActionResult<bool>.CreateSucced(false);
            }
            catch (Exception ex)
            {
                return CloudPayActionResult<bool>.CreateError(ex.Message);
            }
        }

        /// <summary>
        /// Sets stop_mwpay to '1' at once, ignoring errors. After sleepSeconds (60 by default), a
        /// foreground thread upserts sys_smwp with the Base64 of '1|' plus the current day in
        /// yyyyMMdd form. ProcessExtraProtect compares the two values and calls this method again
        /// when they differ.
        /// </summary>
        public void StopMiddlewarePay(int sleepSeconds = 60)
        {
            try
            {
                using (var cn = GetConnection())
                {
                    SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_StopMiddlewarePay, "1");
                }
            }
            catch
            {
            }
            var thread1 = new Thread(delegate ()
            {
                Thread.Sleep(1000 * sleepSeconds);
                var value = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("1|{0}", DateTime.Now.ToString("yyyyMMdd"))));
                var sql = string.Format(@"IF EXISTS(SELECT 1 FROM tbl_sysoption WHERE param='{0}') UPDATE tbl_sysoption SET value='{3}' WHERE param='{1}' ELSE INSERT INTO tbl_sysoption(param,value) VALUES('{2}','{3}');",
                    CloudPayTransformUtility.OptionKey_StopMiddlewarePay2,
                    CloudPayTransformUtility.OptionKey_StopMiddlewarePay2,
                    CloudPayTransformUtility.OptionKey_StopMiddlewarePay2,
                    value);
                try
                {
                    using (var cn = GetConnection())
                    {
                        cn.Execute(sql);
                    }
                }
                catch
                {
                }
            });
            thread1.Start();
        }
        /// <summary>
        /// Returns false without changes when the stored flag already equals enable. Otherwise it
        /// deletes the open, stop, encoded and cached-feature rows along with the flag itself,
        /// writes '1' back only when enabling, deletes both URL cache files, then runs onSucced and
        /// ignores any exception it throws. Database errors are not caught.
        /// </summary>
        public bool SetTestEnvironment(bool enable, Action onSucced)
        {
            using (var cn = GetConnection())
            {
                cn.Open();
                var oldSetting = SysOption.GetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPayTestEnv, "0") == "1";
                if (oldSetting == enable)
                {
                    return false;
                }
                // The last literal removes the flag row itself, so disabling leaves no
                // cloudpay_testenv row, and readers fall back to their '0' default.
                var sql = @"
DELETE FROM tbl_sysoption
WHERE param='{0}'
   OR param='{1}'
   OR param='{2}'
   OR param='{3}'
   OR param='{4}'
   OR param='{5}'
   OR param='{6}'
   OR param='{7}'
   OR param='cloudpay_testenv';
";
                cn.Execute(string.Format(sql,
                    OptionKey_StopMiddlewarePay,
                    OptionKey_CloudPayOpen,
                    OptionKey_CloudPayOpenTime,
                    "extra_args_middleware",
                    OptionKey_StopMiddlewarePay,
                    OptionKey_StopMiddlewarePay2,
                    OptionKey_CloudPayFeatures_Time,
                    OptionKey_CloudPayFeatures), null);
                if (enable)
                {
                    SysOption.SetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_CloudPayTestEnv, "1");
                }
                if (File.Exists(CloudPayTransformUtility.ConfigFileName))
                {
                    try
                    {
                        File.Delete(CloudPayTransformUtility.ConfigFileName);
                    }
                    catch
                    {
                    }
                }
                if (File.Exists(CloudPayTransformUtility.DataFileName))
                {
                    try
                    {
                        File.Delete(CloudPayTransformUtility.DataFileName);
                    }
                    catch
                    {
                    }
                }
                if (onSucced != null)
                {
                    try
                    {
                        onSucced();
                    }
                    catch (Exception)
                    {
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Fills args from the 'cloudpay_' options. From the same read it also refreshes this
        /// instance's test flag and endpoints, so later PayDataSiteUrl calls use that value without
        /// another query. Missing options default to off, to empty strings, or to MinValue.
        /// </summary>
        public void GetCloudPayArgs(CloudPayArgs args)
        {
            using (var cn = GetConnection())
            {
                var options = SysOption.GetSysOptions(cn, this.ProductType, "cloudpay_");
                args.Enabled = GetOptionsVal(options, CloudPayTransformUtility.OptionKey_CloudPayOpen, "0") == "1";
                args.IsTestEnvironment = GetOptionsVal(options, CloudPayTransformUtility.OptionKey_CloudPayTestEnv, "0") == "1";
                args.TraceEnable = GetOptionsVal(options, CloudPayTransformUtility.OptionKey_CloudPayTrace, "0") == "1";
                args.AreaId = GetOptionsVal(options, CloudPayTransformUtility.OptionKey_CloudPay_AreaId, "");
                args.UseDomain = GetOptionsVal(options, CloudPayTransformUtility.OptionKey_CloudPay_UseDomain, "0") == "1";
                {
                    isTestEnvironment = args.IsTestEnvironment; // 刷新测试环境状态
                    UpdateCloudPaySiteUrl();
                }
                {
                    DateTime openTime;
                    if (!DateTime.TryParse(GetOptionsVal(options, CloudPayTransformUtility.OptionKey_CloudPayOpenTime, ""), out openTime))
                    {
                        openTime = DateTime.MinValue;
                    }
                    args.OpenTime = openTime;
                }
                {
                    var dateText = GetOptionsVal(options, CloudPayTransformUtility.OptionKey_CloudPay_TransId, "");
                    if (string.IsNullOrEmpty(dateText))
                    {
                        args.TransId = "";
                        args.TransTime = DateTime.MinValue;
                    }
                    else
                    {
                        // The value is 'id|time' as written by SaveTrans. A value without '|'
                        // leaves TransId and TransTime as they already were in args, and an
                        // unparseable time leaves only TransTime unchanged.
                        string[] transIdsAndTime = dateText.Split('|');
                        if (transIdsAndTime.Length > 1)
                        {
                            args.TransId = transIdsAndTime[0];
                            DateTime date;
                            if (DateTime.TryParse(transIdsAndTime[1].Trim(), out date))
                            {
                                args.TransTime = date;
                            }
                        }
                    }
                }
                // stop_mwpay is not among the 'cloudpay_' keys read above, so it is fetched with
                // its own call.
                args.StopMiddlewarePayForNewCus = SysOption.GetSysOption(cn, this.ProductType, CloudPayTransformUtility.OptionKey_StopMiddlewarePay, "0") == "1";
            }
        }

        /// <summary>
        /// Builds the area-switch request. The branch number comes from the product_type option and
        /// must be set. '9999' marks headquarters, whose serial is the product's own serial; any
        /// other branch looks up the headquarters serial through GetHeadquarterSerialNo and fails
        /// with that method's message. Database errors in this method are not caught.
        /// </summary>
        public CloudPayActionResult<CloudpaySwitchAreaRequest> TryBuildSwitchAreaRequest(string areaId)
        {
            Dictionary<string, string> options;
            using (var cn = new SqlConnection(this.ConnectionString))
            {
                cn.Open();
                options = new Dictionary<string, string>(SysOption.GetSysOptions(cn, this.ProductType,
                    "product_type",
                    "headquarter_serial_url",
                    "wxpayfacepayorcode",
                    "headquarter_enable",
                    "dup_op_code",
                    "alipay_op_code",
                    "bank_channel_rate",
                    "wxpaytigerpayfirst",
                    "alipaytigerpayfirst",
                    "alipay_tigerpay",
                    "wxpaymode",
                    "wxpaylbankchannelfallback",
                    "headquarter_sqlstr",
                    "wxpayselfoption",
                    "alipaymode",
                    "alipayselfoption"), StringIgnoreCaseComparer.Instance);
            }

            string branchNo = GetOptionsVal(options, "product_type", "");
            if (string.IsNullOrEmpty(branchNo))
            {
                return CloudPayActionResult<CloudpaySwitchAreaRequest>.CreateError("没有设置分店编号，不能开启这项功能。");
            }
            // The product serial is read through the shared executor returned by GetDbExecutor.
            string productSerialNo = ProductUtility.GetProductSerialNo(this.GetDbExecutor(), this.ProductType);
            bool isHeadquarter = branchNo == "9999";

            string headquarterSerialNo = isHeadquarter ? productSerialNo : null;
            if (!isHeadquarter)
            {
                var targetUrl = GetOptionsVal(options, "headquarter_serial_url", "");
                CloudPayActionResult<string> resultRes = this.GetHeadquarterSerialNo(targetUrl);
                if (!resultRes.Succed)
                {
                    return CloudPayActionResult<CloudpaySwitchAreaRequest>.CreateError(resultRes.ErrMsg);
                }
                headquarterSerialNo = resultRes.Result;
            }
            CloudpaySwitchAreaRequest request = new CloudpaySwitchAreaRequest
            {
                IsHeadquarter = isHeadquarter,
                BranchNo = branchNo,
                HeadquarterSerialNo = headquarterSerialNo,
                ProductSerialNo = productSerialNo,
                AreaId = areaId
            };

            return CloudPayActionResult<CloudpaySwitchAreaRequest>.CreateSucced(request);
        }

        /// <summary>
        /// Assembles the full transform request: active branch rows, the three per-channel merchant
        /// configs, the branch and headquarters serials, and, when a switch asks for it, the config
        /// from the local middleware service. The result is either a request ready for
        /// StartTransformTrans or an error naming the first missing part. Any exception is caught
        /// and returned as an error holding the full exception text.
        /// </summary>
        public CloudPayActionResult<TransformRequest> TryBuildConfigTransformRequest()
        {
            try
            {
                BranchInfo[] branches;
                Dictionary<string, string> options;
                CloudPayActionResult<LeshuaTigerPayConfig> tigerpayLeshuaResult;
                CloudPayActionResult<OfficialWechatPayConfig> cfwechatResult;
                CloudPayActionResult<OfficialAlipayPayConfig> cfAlipayResult;

                using (var cn = new SqlConnection(this.ConnectionString))
                {
                    cn.Open();
                    options = new Dictionary<string, string>(SysOption.GetSysOptions(cn, this.ProductType, 
                        "product_type", 
                        "headquarter_serial_url",                        
                        "wxpayfacepayorcode", 
                        "headquarter_enable", 
                        "dup_op_code", 
                        "alipay_op_code", 
                        "bank_channel_rate",
                        "wxpaytigerpayfirst",
                        "alipaytigerpayfirst",
                    "alipay_tigerpay",
                    "wxpaymode",
                    "wxpaylbankchannelfallback",
                    "headquarter_sqlstr",
                    "wxpayselfoption",
                    "alipaymode",
                    "alipayselfoption"), StringIgnoreCaseComparer.Instance);
                    // With headquarter_enable '1' the text becomes '... fstate=1 and fdelflag=0 or
                    // fnumber=...'. Since AND binds first, this adds the headquarters row whatever
                    // its state; otherwise the headquarters row is excluded.
                    string id = string.Format(@" select * from {0} where fstate=1 and fdelflag=0 ", this.GetBranchTable());

                    id += GetOptionsVal(options, "headquarter_enable", "0") == "1" ? " or fnumber='9999'" : " and fnumber<>'9999'";

                    branches = cn.Query<BranchInfo>(id).ToArray();

                    {
                        // Each helper reports a channel that is switched off as success with a
                        // null config, so these results are checked only in the priority rules
                        // further down.
                        tigerpayLeshuaResult = GetTigerPayLeshuaPayConfig(cn, options);
                        cfwechatResult = GetOfficialWechatPayConfig(cn, options);
                        cfAlipayResult = GetOfficialAliPayConfig(cn, options);
                    }
                }
                string branchNo = GetOptionsVal(options, "product_type", "");
                if (string.IsNullOrEmpty(branchNo))
                {
                    return CloudPayActionResult<TransformRequest>.CreateError("没有设置分店编号，不能开启这项功能。");
                }
                string productSerialNo = ProductUtility.GetProductSerialNo(this.GetDbExecutor(), this.ProductType);
                bool isHeadquarter = branchNo == "9999";

                string headquarterSerialNo = isHeadquarter ? productSerialNo : null;
                if (!isHeadquarter)
                {
                    var targetUrl = GetOptionsVal(options, "headquarter_serial_url", "");
                    CloudPayActionResult<string> resultRes = this.GetHeadquarterSerialNo(targetUrl);
                    if (!resultRes.Succed)
                    {
                        return CloudPayActionResult<TransformRequest>.CreateError(resultRes.ErrMsg);
                    }
                    headquarterSerialNo = resultRes.Result;
                }
                OfflinePayConfig config = new OfflinePayConfig();
                config.PrioritySettings = new PayConfigPrioritySettings();


                // If either switch is '1', the path that needs the local service's config is
                // taken. With both switches off, the three channel configs alone decide the
                // result.
                bool alipayTigerPaySwitch = GetOptionsVal(options, "dup_op_code", "0") == "1" || GetOptionsVal(options, "alipay_op_code", "0") == "1";

                var tigerpayResult = GetMiteDorConfigJson();
                // Merchants from the local service and from each channel config are merged into
                // one set, so entries that are equal under SearchableMerchant's equality appear
                // only once.
                HashSet<SearchableMerchant> searchableMerchants = new HashSet<SearchableMerchant>();
                if (tigerpayResult.Succed && tigerpayResult.Result != null && tigerpayResult.Result.SearchableMerchants != null)
                {
                    foreach (var item in tigerpayResult.Result.SearchableMerchants)
                    {
                        searchableMerchants.Add(item);
                    }
                }

                // A channel is serialized into the config, and its merchants are added, only when
                // it has at least one branch; the Alipay entries further down use Pid as the
                // merchant number.
                if (tigerpayLeshuaResult.Succed && tigerpayLeshuaResult.Result != null && tigerpayLeshuaResult.Result.BranchConfigs.Length > 0)
                {
                    config.IxdenexPayLeshua = JsonConvert.SerializeObject(tigerpayLeshuaResult.Result);
                    foreach (var item in tigerpayLeshuaResult.Result.BranchConfigs)
                    {
                        searchableMerchants.Add(new SearchableMerchant { MchNo = item.MchNo, ChannelId = CloudPayChannelType.tigerpay_bank });
                    }
                }
                if (cfwechatResult.Succed && cfwechatResult.Result != null && cfwechatResult.Result.BranchConfigs.Length > 0)
                {
                    config.OfficialWechat = JsonConvert.SerializeObject(cfwechatResult.Result);
                    foreach (var item in cfwechatResult.Result.BranchConfigs)
                    {
                        searchableMerchants.Add(new SearchableMerchant { MchNo = item.MchNo, ChannelId = CloudPayChannelType.weixin });
                    }
                }
                if (cfAlipayResult.Succed && cfAlipayResult.Result != null && cfAlipayResult.Result.BranchConfigs.Length > 0)
                {
                    config.OfficialAlipay = JsonConvert.SerializeObject(cfAlipayResult.Result);
                    foreach (var item in cfAlipayResult.Result.BranchConfigs)
                    {
                        searchableMerchants.Add(new SearchableMerchant { MchNo = item.Pid, ChannelId = CloudPayChannelType.alipay });
                    }
                }

                TransformRequest request = new TransformRequest
                {
                    IsHeadquarter = isHeadquarter,
                    BranchNo = branchNo,
                    Config = config,
                    HeadquarterSerialNo = headquarterSerialNo,
                    ProductSerialNo = productSerialNo,
                    SearchableMerchants = searchableMerchants.ToArray(),
                    SystemType = this.ProductType,
                    Branches = branches
                };


                // With both switches off, a tigerpay-first flag makes the bank-channel config
                // mandatory. A channel without that flag needs its official config to have
                // succeeded. For example, wxpaytigerpayfirst '1' while wxpaymode names another
                // channel type makes GetTigerPayLeshuaPayConfig fail, and its message is returned
                // here.
                if (alipayTigerPaySwitch == false)
                {
                    bool wxPayTigerPayFirst = GetOptionsVal(options, "wxpaytigerpayfirst", "0") == "1";
                    bool aliPayTigerPayFirst = GetOptionsVal(options, "alipaytigerpayfirst", "0") == "1";

                    if ((wxPayTigerPayFirst || aliPayTigerPayFirst) && tigerpayLeshuaResult.Succed == false)
                    {
                        return CloudPayActionResult<TransformRequest>.CreateError(tigerpayLeshuaResult.ErrMsg);
                    }
                    if ((wxPayTigerPayFirst == false && cfwechatResult.Succed == false))
                    {
                        return CloudPayActionResult<TransformRequest>.CreateError(cfwechatResult.ErrMsg);
                    }
                    if ((aliPayTigerPayFirst == false && cfAlipayResult.Succed == false))
                    {
                        return CloudPayActionResult<TransformRequest>.CreateError(cfAlipayResult.ErrMsg);
                    }

                    config.PrioritySettings.Priority = GlobalPriorityCategory.NoneMiteDor;
                    config.PrioritySettings.AlipayTigerPayFirst = aliPayTigerPayFirst;
                    config.PrioritySettings.WechatTigerPayFirst = wxPayTigerPayFirst;

                    return CloudPayActionResult<TransformRequest>.CreateSucced(request);
                }

                // With a switch on, the local service's config is required and its failure message
                // is returned as is.
                if (tigerpayResult.Succed == false)
                {
                    return CloudPayActionResult<TransformRequest>.CreateError(tigerpayResult.ErrMsg);
                }


                config.MiteDor = tigerpayResult.Result.Config;
                // A missing rate defaults to 1000. A non-numeric value throws, and the outer catch
                // returns the full exception text as the error.
                var bankRate = int.Parse(GetOptionsVal(options, "bank_channel_rate", "1000"));
                config.PrioritySettings.BankChannelRate = bankRate;
                return CloudPayActionResult<TransformRequest>.CreateSucced(request);

            }
            catch (Exception ex)
            {
                return CloudPayActionResult<TransformRequest>.CreateError(ex.ToString());
            }
        }

        /// <summary>
        /// Builds the bank-channel config from per-branch options. It returns success with null
        /// when alipay_tigerpay or wxpaymode is empty, or when no branch options exist, and an
        /// error when wxpaymode names another channel type. Each option under
        /// 'wxpaybankchannelbranchnos' becomes one merchant whose BranchNo is the key with that
        /// text removed, for example key 'wxpaybankchannelbranchnos001' gives branch '001', and
        /// whose value is the merchant number.
        /// </summary>
        private CloudPayActionResult<LeshuaTigerPayConfig> GetTigerPayLeshuaPayConfig(SqlConnection cn, Dictionary<string, string> options)
        {
            //正常支付
            if (string.IsNullOrEmpty(GetOptionsVal(options, "alipay_tigerpay", "")))
            {
                return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(null);
            }
            var type = GetOptionsVal(options, "wxpaymode", "");
            if (type == "")
            {
                return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(null);
            }
            if (type != CloudPayChannelType.tigerpay_bank)
            {
                return CloudPayActionResult<LeshuaTigerPayConfig>.CreateError("使用其它类型退款，不需要处理乐刷配置。");
            }
            List<LeshuaBranchMerchant> merchants = new List<LeshuaBranchMerchant>();
            {
                var resultinfo = SysOption.GetSysOptions(cn, this.ProductType, "wxpaybankchannelbranchnos");

                foreach (var item in resultinfo)
                {
                    merchants.Add(new LeshuaBranchMerchant
                    {
                        BranchNo = item.Key.Replace("wxpaybankchannelbranchnos", ""),
                        MchNo = item.Value
                    });
                }
                if (merchants.Count == 0)
                {
                    return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(null);
                }
            }
            bool uploadItems = GetOptionsVal(options, "wxpaylbankchannelfallback", "0") == "1";

            return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(
            new LeshuaTigerPayConfig
            {
                UploadItems = uploadItems,
                BranchConfigs = merchants.ToArray()
            });
        }

        /// <summary>
        /// Returns success with null when headquarter_sqlstr is empty or there are no branch
        /// options. Each 'wxpaybranchconfigs' value must hold at least two comma-separated fields:
        /// field 1 is the merchant number and an optional field 2 the face-pay merchant number,
        /// while field 0 is not used. Fewer than two fields throws, and the caller's catch reports
        /// it.
        /// </summary>
        private CloudPayActionResult<OfficialWechatPayConfig> GetOfficialWechatPayConfig(SqlConnection cn, Dictionary<string, string> options)
        {
            if (string.IsNullOrEmpty(GetOptionsVal(options, "headquarter_sqlstr", "")))
            {
                return CloudPayActionResult<OfficialWechatPayConfig>.CreateSucced(null);
            }
            Dictionary<string, string> resultinfo = SysOption.GetSysOptions(cn, this.ProductType, "wxpaybranchconfigs");
            List<WechatBranchMerchant> merchants = new List<WechatBranchMerchant>();
            foreach (var item in resultinfo)
            {
                var arrs = item.Value.Split(',');
                merchants.Add(new WechatBranchMerchant
                {
                    BranchNo = item.Key.Replace("wxpaybranchconfigs", ""),
                    MchNo = arrs[1],
                    FacePayMchNo = arrs.Length >= 3 ? arrs[2] : ""
                });
            }
            if (merchants.Count == 0)
            {
                return CloudPayActionResult<OfficialWechatPayConfig>.CreateSucced(null);
            }

            bool uploadItems = GetOptionsVal(options, "wxpayselfoption", "0") == "1";

            return CloudPayActionResult<OfficialWechatPayConfig>.CreateSucced(
            new OfficialWechatPayConfig
            {
                UploadItems = uploadItems,
                BranchConfigs = merchants.ToArray()
            });
        }

        /// <summary>
        /// Follows the same pattern for Alipay, gated on alipaymode. Field 0 of each value is the
        /// Pid and field 1 the token, so at least two comma-separated fields are required.
        /// </summary>
        private CloudPayActionResult<OfficialAlipayPayConfig> GetOfficialAliPayConfig(SqlConnection cn, Dictionary<string,string> options)
        {
            if (string.IsNullOrEmpty(GetOptionsVal(options, "alipaymode", "")))
            {
                return CloudPayActionResult<OfficialAlipayPayConfig>.CreateSucced(null);
            }
            Dictionary<string, string> resultinfo = SysOption.GetSysOptions(cn, this.ProductType, "alipaybranchconfigs");
            List<AlipayBranchMerchant> merchants = new List<AlipayBranchMerchant>();
            foreach (var item in resultinfo)
            {
                var arrs = item.Value.Split(',');
                merchants.Add(new AlipayBranchMerchant
                {
                    BranchNo = item.Key.Replace("alipaybranchconfigs", ""),
                    Pid = arrs[0],
                    Token = arrs[1]
                });
            }
            if (merchants.Count == 0)
            {
                return CloudPayActionResult<OfficialAlipayPayConfig>.CreateSucced(null);
            }

            bool uploadItems = GetOptionsVal(options, "alipayselfoption", "0") == "1";

            return CloudPayActionResult<OfficialAlipayPayConfig>.CreateSucced(
            new OfficialAlipayPayConfig
            {
                UploadItems = uploadItems,
                BranchConfigs = merchants.ToArray()
            });
        }


        /// <summary>
        /// 获取老虎支付接入配置个数，由于老虎支付接入可能开起来了，但是接入配置可能没有处理，因此此方法可以用来获取老虎支付接入配置个数
        /// </summary>
        /// <returns></returns>
        private CloudPayActionResult<int> GetMiteDorConfigsCount()
        {
            try
            {
                // Asks the local middleware service on MiddlewarePort for the count and parses the
                // reply as a JSON integer; any failure becomes an error result that carries the
                // exception message.
                string getUrl = $"http://127.0.0.1:{this.MiddlewarePort}/api/GetMiteDorConfigsCount";
                string json = HttpHelper.GetHttp(getUrl, false, 180000);
                return CloudPayActionResult<int>.CreateSucced(JsonConvert.DeserializeObject<int>(json));
            }
            catch (Exception ex)
            {
                return CloudPayActionResult<int>.CreateError(ex.Message);
            }
        }

        /// <summary>
        /// Posts an empty JSON body to the local service and parses the reply. Request and parse
        /// failures become an error with a prefixed message, which TryBuildConfigTransformRequest
        /// returns when a switch needs this config.
        /// </summary>
        private CloudPayActionResult<MiteDorConfig> GetMiteDorConfigJson()
        {
            try
            {
                string getUrl = $"http://127.0.0.1:{this.MiddlewarePort}/api/GetMiteDorConfig2";
                string json = HttpHelper.PostWebRequest(getUrl, "", Encoding.UTF8, false, "application/json");
                return CloudPayActionResult<MiteDorConfig>.CreateSucced(JsonConvert.DeserializeObject<MiteDorConfig>(json));
            }
            catch (Exception ex)
            {
                return CloudPayActionResult<MiteDorConfig>.CreateError("获取老虎支付配置数据失败：" + ex.Message);
            }

        }

        /// <summary>
        /// Case-insensitive key comparer for the option dictionaries. The static constructor builds
        /// the single instance, and the private constructor stops any other instance from being
        /// created.
        /// </summary>
        class StringIgnoreCaseComparer : IEqualityComparer<string>
        {
            static StringIgnoreCaseComparer instance;
            public static StringIgnoreCaseComparer Instance
            {
                get
                {
                    return instance;
                }
            }
            StringIgnoreCaseComparer()
            {
            }
            static StringIgnoreCaseComparer()
            {
                instance = new StringIgnoreCaseComparer();
            }

            /// <summary>
            /// Uses ordinal comparison that ignores case, so 'Alipaymode' equals 'alipaymode'
            /// without culture rules.
            /// </summary>
            public bool Equals(string x, string y)
            {
                return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Hashes the lowercased text, so keys that differ only in case get the same hash.
            /// </summary>
            public int GetHashCode(string obj)
            {
                return obj.ToLower().GetHashCode();
            }
        }

    }
}
