/*
 * Hosts a WCF service that runs named requests: the name picks a class in the
 * ObmeNia.Service.Request namespace by reflection, the JSON is deserialized into that class, and
 * the request prepares its database helper before it executes. Get returns text, and every failure
 * comes back as a message or a serialized TigerResult rather than an exception. ExecuteExtend
 * follows the same path for binary results and returns null on any failure. The private helpers
 * check a signature of the form "hex.timestamp" against the request's serial number, name and
 * uuid, and require its timestamp to fall within twelve hours of now.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.ServiceModel.Activation;

namespace ObmeNia.Service
{
    using System.Reflection;
    using Newtonsoft.Json;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using Globals.Result;
    using ObmeNia.Service.InterFace;
    using ObmeNia.Service.Models;
    using ObmeNia.Service.Request;
    using ObmeNia.Service.Tool;

    /// <summary>
    /// One instance serves every call, and calls may run at the same time, so per-request data
    /// lives only in locals and request objects.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ClientService : IClient
    {
        /// <summary>
        /// The service as a host program opens it: on the given store database, and in
        /// middleware mode (no session or licence lookup, one shared channel) when isMiddleWare.
        /// </summary>
        public ClientService(string connectionString, bool isMiddleWare)
        {
            // Both settings must be set before GetConnString reads them.
            Utility.ConnectionSetting.IsMiddleWare = isMiddleWare;
            Utility.ConnectionSetting.OnlineConnctionString = connectionString;
            DefaultConnection = Utility.ConnectionSetting.GetConnString();
        }

        /// <summary>Runs the request named <paramref name="request"/> with its JSON.</summary>
        public string Execute(string request, string param)
        {
            return Get(request, param);
        }

        /// <summary>
        /// Static, so whichever constructor ran last sets it for the whole process.
        /// </summary>
        public static string DefaultConnection { get; private set; }

        public ClientService()
        {
            Utility.ConnectionSetting.Initialize();
            DefaultConnection = Utility.ConnectionSetting.GetConnString();
        }
        public string Get(string name, string json)
        {
            name = name.Trim();
            json = json.Trim();
            IRequest iRequest = null;
            // Name "Foo" resolves to ObmeNia.Service.Request.Foo; an unknown name yields null.
            object obj = Assembly.GetExecutingAssembly().CreateInstance($"ObmeNia.Service.Request.{name}");
            string res;

            if (obj != null)
            {
                // The created instance only supplies the target type; the deserialized object
                // replaces it. JSON of literal null also ends with iRequest null.
                obj = JsonConvert.DeserializeObject(json, obj.GetType());
                iRequest = (IRequest)obj;
            }

            if (iRequest == null)
            {
                string msg = $"对应请求[{name}]不存在或者对应不上，请检查请求参数和对应请求的类";
                Logs.Debug($"服务器请求 -> 请求错误", $"请求参数：{name}请求数据：{json}");
                return msg;
            }

            try
            {
                var result = iRequest.SetDbHelper();

                // When the helper cannot be set up, its result is returned serialized and Execute
                // is skipped.
                if (!result.Result)
                {
                    res = JsonConvert.SerializeObject(result);
                }
                else
                {
                    res = iRequest.Execute();
                }
            }
            catch (Exception ex)
            {
                // A message such as "E01: failed" gives ErrKey "E01"; a message without a colon
                // gives an empty key.
                string key = "";
                if (ex.Message.Contains(":"))
                {
                    key = ex.Message.Split(':')[0];
                }
                Logs.Error("服务器请求 -- 服务器错误", $"{name} 错误消息:{ex.ToString()}");
                var r = new TigerResult<string>(false, ex.Message)
                {
                    ErrKey = key
                };
                res = JsonConvert.SerializeObject(r);
            }

            return res;
        }

        public string Execute(Parameter Params)
        {
            return Get(Params.request, Params.param);
        }

        /// <summary>
        /// Any failure, whether an unknown name, a failed helper setup or an exception, returns
        /// null, so callers cannot tell these cases apart.
        /// </summary>
        public byte[] ExecuteExtend(Parameter Params)
        {
            string name = Params.request.Trim();
            string json = Params.param.Trim();
            Logs.Debug(name, json);
            IRequestExtend iRequest = null;
            object obj = Assembly.GetExecutingAssembly().CreateInstance($"ObmeNia.Service.Request.{name}");
            if (obj != null)
            {
                obj = JsonConvert.DeserializeObject(json, obj.GetType());
                iRequest = (IRequestExtend)obj;
            }
            if (iRequest == null)
            {
                Logs.Debug("服务器请求 -- 服务器错误", $"请求参数：{name}请求数据：{json}");
                return null;
            }
            try
            {
                var result = iRequest.SetDbHelper();

                if (!result.Result)
                    return null;

                return iRequest.Execute();
            }
            catch (Exception ex)
            {
                Logs.Error("服务器请求 -- 服务器错误", ex.ToString());
                return null;
            }
        }
        public string Test(string msg)
        {
            return $"服务器响应{msg}";
        }

        /// <summary>
        /// Checks run in order: uuid present, sign present, timestamp window, then the hash. The
        /// first two failures leave msg empty.
        /// </summary>
        private bool Validata(base_request _requst, string name, out string msg)
        {
            string serial_no = _requst.serial_no;
            string uuid = _requst.uuid;
            string sign = _requst.sign;

            if (string.IsNullOrEmpty(uuid))
            {
                msg = "";
                return false;
            }
            if (string.IsNullOrEmpty(sign))
            {
                msg = "";
                return false;
            }

            if (!ValidataDateTime(sign))
            {
                msg = "请确认请求时间";
                return false;
            }
            if (!ValidataSign(serial_no, name, uuid, sign))
            {
                msg = "签名校验错误";
                return false;
            }
            msg = string.Empty;
            return true;
        }

        private bool ValidataDateTime(string sign)
        {
            try
            {
                // The sign must hold a dot followed by a yyyyMMddHHmmss stamp; a missing part or a
                // short stamp throws and yields false.
                string time_stamp = sign.Split('.')[1];

                string time_value = $"{time_stamp.Substring(0, 4)}/{time_stamp.Substring(4, 2)}/{time_stamp.Substring(6, 2)} {time_stamp.Substring(8, 2)}:{time_stamp.Substring(10, 2)}:{time_stamp.Substring(12, 2)}";

                var dt = DateTime.Now - DateTime.Parse(time_value);

                // Either direction counts, against the local clock: a stamp 13 hours old or 13
                // hours ahead fails, and one 11 hours off passes.
                return Math.Abs(dt.TotalHours) < 12;
            }
            catch (Exception ex)
            {
                Logs.Error("签名验证时间错误", ex.Message);
                return false;
            }
        }


        private bool ValidataSign(string serial_no, string request, string uuid, string sign)
        {
            try
            {
                MD5 md5 = MD5.Create();
                string time = sign.Split('.')[1];
                // The hash covers fixed text at both ends around serial_no, the request name, uuid
                // and the timestamp, in that order; changing the order changes every signature.
                var result = md5.ComputeHash(Encoding.UTF8.GetBytes("YOUR_SIGN_PREFIX" + serial_no + request + uuid + time + "YOUR_SIGN_SALT"));
                StringBuilder sb = new StringBuilder();
                foreach (var item in result)
                {
                    sb.Append(item.ToString("x2"));
                }
                // Each byte becomes two lowercase hex digits, giving 32 characters, and the
                // comparison is exact, so an uppercase hex part fails.
                return sb.ToString() + $".{time}" == sign;
            }
            catch (Exception ex)
            {
                Logs.Error("ValidataSign", request + " 错误消息:" + ex.Message);
                return false;
            }
        }
    }
}
