/*
 * Gets a Leshua device id for each merchant, branch and POS combination and supplies small
 * object-typed helpers for other parts of SubmitOrderAndPayHelper. GetDeviceId first loads the
 * TLS_terminal table into an in-memory map keyed by merchant and then "branchno_posno", and reads
 * the starting serial number. It answers from that map when it can. Otherwise it registers a new
 * terminal with the remote service, stores the returned id both in the database and in memory, and
 * returns it. Merchants that the service rejects are remembered in a static set and refused for
 * the rest of the process. The remaining methods cast their object arguments to concrete types and
 * forward to framework or project calls.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler;
using Tiger.NewHandler.Handler;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>
    /// 乐刷统一下单
    /// </summary>
    public partial class SubmitOrderAndPayHelper
    {
        #region  --  LeshuaTerminalIdService

        /// <summary>
        /// 注册乐刷设备，获取设备Id
        /// </summary>
        private static partial class LeshuaTerminalIdService
        {
            /// <summary>
            /// 商户设备映射字典，mchid/branchno/posno/deviceid
            /// </summary>
            private static ConcurrentDictionary<string, ConcurrentDictionary<string, string>> mchDeviceDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();
            /// <summary>
            /// 出现异常的商户id，未解决之前拒绝执行
            /// </summary>
            private static ConcurrentDictionary<string, int> errorMchIds = new ConcurrentDictionary<string, int>();
            /// <summary>
            /// 是否已从数据库加载设备
            /// </summary>
            private static bool dbDeviceLoaded = false;
            /// <summary>
            /// 终端设备模拟器的顺序号
            /// </summary>
            private static object serialNo;
            

            /// <summary>
            /// Runs the terminal query once when the type is initialized and drops the result; any
            /// exception is swallowed so type initialization cannot fail here.
            /// </summary>
            static LeshuaTerminalIdService()
            {
                var sql = "select * from [dbo].[TLS_terminal]";
                try
                {
                    GlobalHelper._Global.GetDataSet(sql, new IDbDataParameter[0]);
                }
                catch { }
            }

            /// <summary>
            /// 从数据库加载设备
            /// </summary>
            private static void LoadDevicesFromDb()
            {
                // The flag is set only after the whole table has loaded, so a failed load is tried
                // again on the next call.
                if (!dbDeviceLoaded)
                {
                    var sql = "select * from [dbo].[TLS_terminal]";
                    try
                    {
                        //从数据读取字典
                        var dt = GlobalHelper._Global.GetDataSet(sql, new IDbDataParameter[0]).Tables[0];
                        foreach (DataRow dr in dt.Rows)
                        {
                            //商户号
                            var mchid = dr["mchid"].ToString();
                            //机构号
                            var branchno = dr["branchno"].ToString();
                            //终端号
                            var posno = dr["posno"].ToString();
                            ConcurrentDictionary<string, string> dic;
                            // Rows from the same merchant share one inner map, created the first
                            // time that merchant appears.
                            if (!mchDeviceDic.TryGetValue(mchid, out dic))
                            {
                                dic = new ConcurrentDictionary<string, string>();
                                mchDeviceDic[mchid] = dic;
                            }
                            // The inner key joins branch and POS with an underscore: branchno "B1"
                            // and posno "P7" give "B1_P7".
                            var convertedK = branchno + "_" + posno;
                            var v = dr["deviceid"].ToString();
                            dic[convertedK] = v;//machid---branchno_posno
                        }
                        dbDeviceLoaded = true;
                    }
                    catch (Exception ex)
                    {
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("加载数据库中终端id", ex.ToString());
                    }
                    // The serial number is read only while the table is still unloaded. If that
                    // read fails after the table has loaded, serialNo stays null and GetDeviceId
                    // throws on every call.
                    try
                    {
                        serialNo = GlobalHelper._Global.GetSingle(GlobalHelper.LeshuaSerialNoSql(GlobalHelper._Global._MiddleWareArgs.OrgId));
                    }
                    catch
                    {
                        //ignore
                    }

                }
            }


            /// <summary>
            /// Callers must pass strings, because every argument is cast to string. The order of
            /// work is: load the cache, reject blocked merchants, reserve a serial number, look up
            /// the cached id, and register only on a miss.
            /// </summary>
            public static string GetDeviceId(object mchid, object branchno, object posno)
            {
                LoadDevicesFromDb();
                if (errorMchIds.ContainsKey((string)mchid))
                {
                    throw new Exception("ErrorMchId");
                }
                //首次获取SerialNo，要从数据库获取后一直存在内存里面，避免数据库锁定，轻易不要读写数据库
                if (serialNo == null)
                {
                    throw new Exception("终端设备模拟器的顺序号未初始化");
                }
                long current;
                // The increment happens under a lock so that concurrent callers never take the
                // same number. A serial number is used up even when the cache answers the request.
                lock (errorMchIds)
                {
                    // The value read from the database may be any object, so it is parsed from its
                    // text. Example: 41 becomes 42, and serial_no becomes "00000000000000000042",
                    // zero-padded to 20 characters.
                    current = long.Parse(serialNo.ToString()) + 1;
                    serialNo = current;
                }
                var terminalIdentity = new PayTerminalIdentity()
                {
                    action = "1",
                    serial_no = current.ToString().PadLeft(20, '0'),
                    mch_id = (string)mchid,
                    branch_no = (string)branchno,
                    pos_no = (string)posno,
                    client_sn = ""
                };
                ConcurrentDictionary<string, string> dic;
                var branchnoPosno = branchno + "_" + posno;
                // If the merchant has no inner map yet, one is created here so that a successful
                // registration has a place to be cached.
                if (!mchDeviceDic.TryGetValue((string)mchid, out dic))
                {
                    dic = new ConcurrentDictionary<string, string>();
                    mchDeviceDic[(string)mchid] = dic;
                }
                string deviceId;
                //获取一次即可
                if (dic.TryGetValue(branchnoPosno, out deviceId))
                {
                    return deviceId;
                }
                var attempts = 1;
                var registration = CreateDeviceId(terminalIdentity);
                // The loop exists only for StopService. Every other state returns or throws on the
                // first pass, so at most two registration requests are sent.
                while (true)
                {
                    var state = registration.state;
                    switch (state)
                    {
                        // The database row is written before the id goes into the memory map. If
                        // the insert throws, nothing is cached and the next call registers again.
                        case TerminalActionResult.Succed:
                            {
                                //第一次申请设备，保存
                                SaveDevice(terminalIdentity, registration.result);
                                dic[branchnoPosno] = registration.result;
                                return registration.result;
                            }
                        case TerminalActionResult.StopService:
                            {
                                // The first StopService raises attempts from 1 to 2 and tries once
                                // more. A second StopService ends with an exception.
                                if (attempts >= 2)
                                {
                                    throw new Exception("乐刷终端服务暂停，请稍后再试");
                                }
                                attempts++;
                                registration = CreateDeviceId(terminalIdentity);
                                continue;
                            }
                        case TerminalActionResult.Faild: { throw new Exception("申请乐刷终端设备失败：" + registration.message); }
                        // Once the merchant is added here, every later GetDeviceId call for it
                        // throws "ErrorMchId" before any network request, until the process
                        // restarts.
                        case TerminalActionResult.ErrorMchId: { errorMchIds.TryAdd(terminalIdentity.mch_id, 0); throw new Exception("ErrorMchId"); }
                        case TerminalActionResult.Retry: { throw new Exception("乐刷终端设备申请需要重试"); }
                        case TerminalActionResult.LocalError: { throw new Exception(registration.message); }
                        default:
                            throw new Exception("未知的终端设备申请结果");
                    }
                }
            }

            /// <summary>
            /// Arguments are typed as object and cast back to PayTerminalIdentity. The insert fills
            /// the mchid, branchno, posno and deviceid columns.
            /// </summary>
            private static void SaveDevice(object terminalIdentity, object deviceId)
            {
                var saveSql = "insert into [dbo].[TLS_terminal](mchid,branchno,posno,deviceid) VALUES (@mchid,@branchno,@posno,@deviceid)";
                //写入库
                GlobalHelper._Global.GetDataSet(saveSql, new IDbDataParameter[]
                {
                    new SqlParameter("@branchno",((PayTerminalIdentity)terminalIdentity).branch_no),
                    new SqlParameter("@posno",((PayTerminalIdentity)terminalIdentity).pos_no),
                    new SqlParameter("@serialno",((PayTerminalIdentity)terminalIdentity).serial_no),
                    new SqlParameter("@mchid",((PayTerminalIdentity)terminalIdentity).mch_id),
                    new SqlParameter("@deviceid",deviceId)
                });
            }

            /// <summary>
            /// 创建设备id
            /// </summary>
            /// <returns></returns>
            private static ActionResp<string> CreateDeviceId(object terminalIdentity)
            {
                // The identity is sent as JSON with its property names as written. In GetDeviceId,
                // client_sn is set to an empty string.
                var jsonStr = JsonConvert.SerializeObject(terminalIdentity);
                var resp = "";
                try
                {
                    // If posting to the first endpoint throws, the same body is posted to the
                    // second endpoint.
                    resp = Ixdenex.Global.HttpHelper.JsonPostWebRequest("https://atw-openapi.leshuazf.com/atsystem/terminalservice/operate", jsonStr, Encoding.UTF8, false);
                }
                catch
                {
                    try
                    {
                        resp = Ixdenex.Global.HttpHelper.JsonPostWebRequest("https://tlsmagicpow-sit.leshuazf.com/atsystem/terminalservice/operate", jsonStr, Encoding.UTF8, false);
                    }
                    catch (Exception ex)
                    {
                        // A network failure on both endpoints is turned into a LocalError result
                        // instead of an exception, and GetDeviceId then throws with this message.
                        return new ActionResp<string>()
                        {
                            state = TerminalActionResult.LocalError,
                            message = "与乐刷服务器建立终端设备激活连接失败\t" + ex.Message
                        };
                    }
                }
                // The remote JSON is deserialized directly. Its state decides which branch
                // GetDeviceId takes, and result carries the device id on success.
                return JsonConvert.DeserializeObject<ActionResp<string>>(resp);
            }
        }

        /// <summary>
        /// 与乐刷分配设备要用的交易设备标识
        /// </summary>
        private class LeshuaTerminalInfo
        {
            public string longitude { get; set; }
            public string latitude { get; set; }
            public string device_ip { get; set; }
            public string device_type { get; set; }
            public string app_version { get; set; }
            public string device_id { get; set; }

            /// <summary>
            /// Each new instance starts with the app version from settings and device type "pc";
            /// the other fields are left null until set.
            /// </summary>
            public LeshuaTerminalInfo()
            {
                this.app_version = AppSetting.WithLeshuaAppVersion;//app版本
                this.device_type = "pc"; //设备类型
            }
        }

        #endregion

        /// <summary>
        /// double.Parse uses the current culture, so the decimal separator the text must use
        /// depends on the thread's culture.
        /// </summary>
        internal static double ParseDouble(object text)
        {
            return double.Parse((string)text);
        }

        /// <summary>
        /// Math.Round with only a digit count rounds midpoints to even, so 0.125 at 2 digits gives
        /// 0.12.
        /// </summary>
        internal static double RoundDouble(double value, int digits)
        {
            return Math.Round(value, digits);
        }

        internal static object ToJson(object value)
        {
            return JsonTools.JavaObjectToJson(value);
        }

        /// <summary>
        /// This and the next three setters cast item to new_item and assign one field. Passing any
        /// other type throws InvalidCastException.
        /// </summary>
        internal static void SetGoodsId(object item, object goodsId)
        {
            var new_item = (SubmitOrderAndPayHelper.new_item) item;
            new_item.goods_id = (string) goodsId;
        }

        internal static void SetGoodsName(object item, object goodsName)
        {
            var new_item = (SubmitOrderAndPayHelper.new_item) item;
            new_item.goods_name = (string) goodsName;
        }

        internal static void SetPrice(object item, int value)
        {
            var new_item = (SubmitOrderAndPayHelper.new_item) item;
            new_item.price = value;
        }

        internal static void SetQuantity(object item, int value)
        {
            var new_item = (SubmitOrderAndPayHelper.new_item) item;
            new_item.quantity = value;
        }

        /// <summary>
        /// string.Concat treats null parts as empty, so ("a", null, "c") gives "ac".
        /// </summary>
        internal static object ConcatThree(object first, object second, object third)
        {
            return (object) string.Concat((string) first, (string) second, (string) third);
        }

        /// <summary>
        /// Casts the three identifiers to strings and forwards them to GetTerminalInfo.
        /// </summary>
        internal static object CallGetTerminalInfo(object mchId, object branchNo, object posNo)
        {
            return GetTerminalInfo((string)mchId, (string)branchNo, (string)posNo);
        }

        internal static Guid CreateGuid()
        {
            return Guid.NewGuid();
        }

        internal static object ConcatTwo(object first, object second)
        {
            return (object) string.Concat((string) first, (string) second);
        }

        internal static object ConcatFour(object first, object second, object third, object fourth)
        {
            return (object) string.Concat((string) first, (string) second, (string) third, (string) fourth);
        }

        internal static object GetUtf8Encoding()
        {
            return (object) Encoding.UTF8;
        }

        internal static object LoadPayConfig()
        {
            return GlobalHandler.GetPayConfig();
        }

        /// <summary>
        /// Reads the Leshua key from the object returned by LoadPayConfig. Any other argument type
        /// fails the cast.
        /// </summary>
        internal static object GetLeshuaKey(object payConfig)
        {
            return (object) ((GlobalHandler.PayConfig) payConfig).leshua_key;
        }

        /// <summary>
        /// Converts text to bytes with the given encoding; the result can be passed straight to
        /// Md5FromBytes.
        /// </summary>
        internal static object EncodeBytes(object encoding, object text)
        {
            return (object) ((Encoding) encoding).GetBytes((string) text);
        }

        internal static object Md5FromBytes(object bytes)
        {
            return (object) MD5Helper.GetMD5HashFromByte((byte[]) bytes);
        }

        /// <summary>
        /// ToUpper without an argument follows the current culture's casing rules.
        /// </summary>
        internal static object ToUpperText(object text)
        {
            return (object) ((string) text).ToUpper();
        }

        /// <summary>
        /// Encoding.GetEncoding throws ArgumentException when the name is not a known encoding.
        /// </summary>
        internal static object GetEncodingByName(object name)
        {
            return (object) Encoding.GetEncoding((string) name);
        }

        internal static bool GetHttpsTls(object args)
        {
            return ((MiddleWareArgs) args).HttpsTls;
        }

        internal static void SetDomainTest(bool state)
        {
            Config.DoMainTest(state);
        }

        /// <summary>
        /// The argument must be a string array; null elements add nothing to the result.
        /// </summary>
        internal static object ConcatArray(object parts)
        {
            return (object) string.Concat((string[]) parts);
        }

        internal static void WritePayLog(object title, object message)
        {
            LogService.Logger.WritePayLog((string) title, (string) message);
        }

        /// <summary>
        /// Each element's ToString result is joined, and null elements add nothing.
        /// </summary>
        internal static object ConcatObjects(object parts)
        {
            return (object) string.Concat((object[]) parts);
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive. Two nulls are equal, and a null against an
        /// empty string is not equal.
        /// </summary>
        internal static bool NotEqualText(object left, object right)
        {
            return (string) left != (string) right;
        }

        /// <summary>
        /// Returns whatever the database error logger returns, boxed as object.
        /// </summary>
        internal static object WriteErrorLog(object title, object message)
        {
            return (object) Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase((string) title, (string) message);
        }

        internal static object GetExceptionMessage(object exception)
        {
            return (object) ((Exception) exception).Message;
        }

        /// <summary>
        /// Throws NullReferenceException when text is null.
        /// </summary>
        internal static int GetTextLength(object text)
        {
            return ((string) text).Length;
        }

        /// <summary>
        /// Text that is already at least totalWidth long is returned unchanged.
        /// </summary>
        internal static object PadLeftText(object text, int totalWidth, char paddingChar)
        {
            return (object) ((string) text).PadLeft(totalWidth, paddingChar);
        }

        /// <summary>
        /// The format may use placeholders {0} to {2}; a higher index throws FormatException.
        /// </summary>
        internal static object FormatText(object format, object arg0, object arg1, object arg2)
        {
            return (object) string.Format((string) format, arg0, arg1, arg2);
        }

        /// <summary>
        /// Passes the sheet number through unchanged to BuildReturnOrder and returns its result as
        /// object.
        /// </summary>
        internal static object CallBuildReturnOrder(object sheetNo)
        {
            return BuildReturnOrder(sheetNo);
        }
    }
}
