/*
 * Collects records from callers into per-minute buckets and uploads them in batches as JSON over
 * HTTP. PostGM2D adds a record under the current minute key. A background thread started by the
 * static constructor wakes every two minutes, takes out the buckets for the previous one to three
 * minutes and sends each one through Post, which attaches the app key and an RSA-encrypted
 * timestamp. The thread and callers share datas, so each access to it is locked on it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.Global;
using System.Threading;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.OpenSsl;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// GM2D接入
    /// </summary>
    public class GM2DHelper
    {
        static string public_key = "";//公钥
        static string app_key = "";//安全码
        static string area_code = "";//地区码
        /// <summary>
        /// Keys are minute stamps in yyyyMMddHHmm form, so ordinal order is time order, and each
        /// list holds that minute's records.
        /// </summary>
        static SortedDictionary<string, List<object>> datas;

        static GM2DHelper()
        {
            datas = new SortedDictionary<string, List<object>>(StringComparer.Ordinal);
            // If reading an option fails, the exception is swallowed and the remaining settings
            // stay empty.
            try {
                public_key = GlobalHelper._Global.GetMiddleSysOptionValue("GM2D_PublicKey", "");
                app_key = GlobalHelper._Global.GetMiddleSysOptionValue("GM2D_Key", "");
                area_code = GlobalHelper._Global.GetMiddleSysOptionValue("GM2D_AreaCode", "");
            }
            catch (Exception) {

            }
            var t = new Thread(() => {
                while (true) {
                    try {
                        // i runs from 1 to 3, so at 10:07 the loop checks 10:06, 10:05 and 10:04.
                        // The current minute is never taken, so its bucket stays open for
                        // PostGM2D.
                        for (int i = 1; i < 4; i++) {
                            string min = DateTime.Now.AddMinutes(-i).ToString("yyyyMMddHHmm");
                            List<object> list = null;
                            // The bucket is removed under the lock, so each batch is handed over
                            // once. Posting happens outside the lock so callers aren't blocked
                            // during the HTTP call.
                            lock (datas) {
                                if (datas.TryGetValue(min, out list)) {
                                    datas.Remove(min);//清空
                                }
                            }
                            if (list != null) {
                                Post(list);
                            }
                        }
                    }
                    catch (Exception ex) {
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("GM2D数据上报", ex.ToString());
                    }
                    finally {
                        // The sleep is in finally, so a failed pass still waits before the next
                        // one.
                        System.Threading.Thread.Sleep(TimeSpan.FromMinutes(2));//2分钟   
                    }
                }
            });
            t.IsBackground = true;
            t.Start();       
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        public static void Post(object data)
        {
            try {
                // The key is the whole-second count since the fixed base time in the code,
                // encrypted with the public key.
                string encode = RSAEncrypt(public_key, Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 8, 0, 0)).TotalSeconds).ToString());
                // The response isn't inspected. Only exceptions are logged.
                string res = Ixdenex.Global.HttpHelper.JsonPostWebRequest(GM2D_Url, (JsonTools.JavaObjectToJson(new { data, app_key, key = encode })), Encoding.UTF8, false);
            }
            catch (Exception ex) {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("GM2D数据上报", ex.ToString());
            }
        }
        /// <summary>
        /// 公钥加密
        /// </summary>
        public static string RSAEncrypt(string publickey, string content)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            // BouncyCastle parses the Base64 text as a public key structure, and only its modulus
            // and exponent are copied into the .NET provider.
            RsaKeyParameters key1 = (RsaKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(publickey));
            rsa.ImportParameters(
               new RSAParameters()
               {
                   Modulus = key1.Modulus.ToByteArrayUnsigned(),
                   Exponent = key1.Exponent.ToByteArrayUnsigned()
               });
            // false selects PKCS#1 v1.5 padding rather than OAEP.
            return Convert.ToBase64String(rsa.Encrypt(Encoding.GetEncoding("utf-8").GetBytes(content), false));
        }
        const string GM2D_Url = "http://gmrailing.zalnono.com.cn/channel/racks?source=welvozo";

        /// <summary>
        /// 由其他接口调用
        /// </summary>
        public static string PostGM2D(string shop_name, string branch_no, string pos_id/*初期的PosID*/, string code)
        {
            var dtNow = DateTime.Now;
            string min = dtNow.ToString("yyyyMMddHHmm");
            lock (datas) {
                if (!datas.ContainsKey(min)) {
                    datas.Add(min, new List<object>());
                }
                datas[min].Add(new { code, pos_id, shop_id = shop_name + "_" + branch_no + "_", area_code, stall_no = "", send_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
            }
            // The result reports success because the record is only queued here. The thread
            // uploads it later.
            return JsonTools.JavaObjectToJson(new { state = true, msg = "发送成功" });
        }
    }
}
