/*
 * Keeps an authorization code for each configured branch and uses it to look up members and take
 * payments over an HTTP API. _168Init reads settings rows from the database into the static auths
 * list. If any rows were added, it starts a thread that renews each entry's code through Auth once
 * the code is older than 22 hours. GetVipInfo and VipPay use a code supplied by the caller, or
 * else the branch's cached entry, which they renew on the spot if it is older than 24 hours.
 * Errors are logged to the database and returned as result objects carrying a message instead of
 * being thrown.
 */
#region 命名空间引用

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;

#endregion 命名空间引用

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 168数粒健康支付助手类
    /// </summary>
    public class _168shlPayHelper
    {
        /// <summary>
        /// Runs before any static member is first used, so auths is never null and the base address
        /// has a value even if _168Init is never called or fails.
        /// </summary>
        static _168shlPayHelper()
        {
            _168url = "http://pay.168shl.com/api/sec";
            auths = new List<_168_auth_info>();
        }

        /// <summary>
        /// 所有左的认证授权信息
        /// </summary>
        private static List<_168_auth_info> auths;

        /// <summary>
        /// One entry per configured branch. store_no and scret are sent to Auth, auth holds the
        /// code it returned, and sync_time records when that code was obtained so its age can be
        /// checked.
        /// </summary>
        public class _168_auth_info
        {
            /// <summary>
            /// 门店编号
            /// </summary>
            public string branch_no { get; set; }

            /// <summary>
            /// 商户编号
            /// </summary>
            public string store_no { get; set; }

            /// <summary>
            /// secret
            /// </summary>
            public string scret { get; set; }

            /// <summary>
            /// 授权码
            /// </summary>
            public string auth { get; set; }

            /// <summary>
            /// 同步时间
            /// </summary>
            public DateTime sync_time { get; set; }
        }

        /// <summary>
        /// Base address that every request path is appended to.
        /// </summary>
        private static string _168url;

        /// <summary>
        /// 初始化([必须在设备初始化的时候执行这个方法！])
        /// </summary>
        public static void _168Init()
        {
            // Reused for each row; it holds the underscore-separated parts of the current row's
            // store_no value.
            string[] splitUrl = null;
            try
            {
                #region 系统设置

                // The whole setting for a row is read from its store_no column.
                foreach (System.Data.DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(Service.idx_proc_object_12_sys_system_setting_server_idx_8_search_shl_url, new System.Data.IDbDataParameter[0])
                    .Tables[0].Rows)
                {
                    //只有数粒健康支付才使用这个配置
                    if (dr["store_no"].ToString().Trim() == "_SHL")
                    {
                        _168url = dr["store_no"].ToString();
                        continue;
                    }
                    // For example, a value A_B_SHL splits into A, B and SHL, giving store_no A,
                    // scret B and branch_no A_B. A value with no underscore makes splitUrl[1]
                    // throw. The outer catch then logs the error, and later rows and the refresh
                    // thread are skipped, while entries already added stay in the list.
                    splitUrl = dr["store_no"].ToString().Trim().Split('_');
                    _168_auth_info auth = new _168_auth_info();
                    auth.branch_no = dr["store_no"].ToString().Trim().Replace("_SHL", "");
                    auth.store_no = splitUrl[0];
                    auth.scret = splitUrl[1];
                    auth.auth = "";
                    // Backdated two days, so the refresh thread's first pass sees 48 hours, which
                    // is over 22, and fetches a code at once. Until then, the request methods also
                    // treat the entry as older than 24 hours.
                    auth.sync_time = DateTime.Now.AddDays(-2);
                    auths.Add(auth);
                }
                // No refresh thread is started when no branch is configured.
                if (auths.Count > 0)
                {
                    // The loop never exits. Each pass renews stale entries and then sleeps one
                    // hour, so while renewals succeed, a code is replaced when it is between 22
                    // and about 23 hours old. The 24-hour check in the request methods is then
                    // reached only after failures.
                    new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        while (true)
                        {
                            try
                            {
                                for (int i = 0; i < auths.Count; i++)
                                {
                                    TimeSpan sp = (DateTime.Now - (auths[i].sync_time));
                                    //小于22小时，不重新获取TOKEN
                                    if (sp.TotalHours > 22)
                                    {
                                        // On failure, auth and sync_time stay as they were, so the
                                        // same entry is tried again on the next hourly pass.
                                        _168Result_auth_info result = Auth(auths[i].store_no, auths[i].scret);
                                        if (result.state == 1 && !string.IsNullOrEmpty(result.data))
                                        {
                                            // 同步时间以本地时间为准
                                            auths[i].sync_time = DateTime.Now; 
                                            auths[i].auth = result.data;
                                        }
                                        else
                                            Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(GlobalHelper._Global.ExecFuncCode, "同步专用码失败：" + Ixdenex.Global.JsonTools.JavaObjectToJson(result));
                                    }
                                }
                                System.Threading.Thread.Sleep(TimeSpan.FromHours(1));
                            }
                            catch (Exception ex)
                            {
                                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(GlobalHelper._Global.ExecFuncCode, "同步专用码异常：" + ex.ToString());
                                // An exception on any entry ends the pass. The loop waits 30
                                // minutes and then starts again from the first entry.
                                System.Threading.Thread.Sleep(TimeSpan.FromMinutes(30));
                            }
                        }
                    })).Start();
                }
                #endregion 系统设置
            }
            catch (Exception ex)
            { Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(GlobalHelper._Global.ExecFuncCode, "初始化168数粒健康支付配置失败：" + ex.ToString()); }
        }

        /// <summary>
        /// 获取授权码
        /// </summary>
        /// <param name="store_no">商户编号</param>
        /// <param name="sercet">密码</param>
        public static _168Result_auth_info Auth(string store_no,string sercet)
        {
            _168Result_auth_info res = null;
            try
            {
                // The store number and secret are passed as query parameters of the auth path.
                string result = Ixdenex.Global.HttpHelper.GetHttp(_168url + "/auth?store_no=" + store_no + "&scret=" + sercet, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000);
                // An empty reply becomes a result with state -1 rather than a null return.
                if (!string.IsNullOrEmpty(result))
                    res = Ixdenex.Global.JsonTools.JavaJsonToObject<_168Result_auth_info>(result);
                else
                {
                    _168Result_auth_info rai = new _168Result_auth_info();
                    rai.state = -1;
                    rai.msg = "返回null";
                    res = rai;
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(GlobalHelper._Global.ExecFuncCode, ex.ToString());
                // On this path state is not set, so callers that test for state 1 treat the result
                // as a failure.
                _168Result_auth_info rai = new _168Result_auth_info();
                rai.msg = "获取授权码错误：" + ex.Message;
                res = rai;
            }
            return res;
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="authCode">授权码</param>
        /// <param name="barcode">扫描的二维码</param>
        public static _168Result_getvip_info GetVipInfo(string branch_no,string authCode,string barcode,int number = 1)
        {
            _168Result_getvip_info res = null;
            try
            {
                #region Auth Code 为空

                // A non-empty authCode from the caller is used as is. Only an empty one leads to
                // the lookup of the branch's cached code.
                if (string.IsNullOrEmpty(authCode))
                {
                    // An unconfigured branch returns a message result without any HTTP call.
                    if (!auths.Exists(a => a.branch_no == branch_no))
                    {
                        _168Result_getvip_info rai = new _168Result_getvip_info();
                        rai.msg = "门店【" + branch_no + "】未配置数粒健康支付！";
                        res = rai;
                        return res;
                    }
                    // If several entries share a branch_no, the first one is used.
                    var tb = auths.Find(a=>a.branch_no == branch_no);
                    authCode = tb.auth;
                    //专用码大于24小时
                    TimeSpan sp = (DateTime.Now - (tb.sync_time));
                    // For example, a code synced 25 hours ago is renewed here, synchronously, and
                    // the shared entry is updated too. If renewal fails, Auth's message is
                    // returned and getvip is not called.
                    if (sp.TotalHours > 24)
                    {
                        _168Result_auth_info result = Auth(tb.store_no,tb.scret);
                        if (result.state == 1 && !string.IsNullOrEmpty(result.data))
                        {
                            tb.auth = result.data;
                            // 同步时间以本地时间为准
                            tb.sync_time = DateTime.Now;
                            authCode = result.data;
                        }
                        else
                        {
                            _168Result_getvip_info rai = new _168Result_getvip_info();
                            rai.msg = result.msg;
                            res = rai;
                            return res;
                        }
                    }
                }

                #endregion Auth Code 为空

                #region Auth Code 仍为空，稍后重试一次

                // The cached code is still empty when no renewal has succeeded yet. The first call
                // waits 3 seconds and calls itself once with number 2, which repeats the lookup.
                // The second call goes on to the request even if the code is still empty.
                if (string.IsNullOrEmpty(authCode) && number == 1)
                {
                    System.Threading.Thread.Sleep(3000);
                    res = GetVipInfo(branch_no, authCode, barcode, 2);
                    return res;
                }

                #endregion Auth Code 仍为空，稍后重试一次

                #region 请求会员信息

                // The code is passed to _168GetHttp separately from the URL; only the barcode goes
                // in the query string.
                string response = Ixdenex.Global.HttpHelper._168GetHttp(_168url + "/getvip?barcode=" + barcode, authCode, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                if (!string.IsNullOrEmpty(response))
                    res = JsonTools.JavaJsonToObject<_168Result_getvip_info>(response);
                else
                {
                    _168Result_getvip_info rai = new _168Result_getvip_info();
                    rai.state = -1;
                    rai.msg = "返回null";
                    res = rai;
                }

                #endregion 请求会员信息
            }   
            catch (Exception ex)
            {
                // Any exception, including one from JSON parsing, is logged and returned as a
                // result whose msg holds the exception text.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(GlobalHelper._Global.ExecFuncCode, ex.ToString());
                _168Result_getvip_info rai = new _168Result_getvip_info();
                rai.msg = "获取会员信息错误：" + ex.Message;
                res = rai;
            }
            return res;
        }

        /// <summary>
        /// 消费支付
        /// </summary>
        /// <param name="authCode">授权码</param>
        /// <param name="barcode"></param>
        /// <param name="amt">消费金额</param>
        /// <param name="order_no">单号</param>
        public static _168Result_vippay_info VipPay(string branch_no,string authCode, string barcode, decimal amt, string order_no,int number = 1)
        {
            _168Result_vippay_info res = null;
            try
            {
                #region Auth Code null

                // Uses the same fallback as GetVipInfo: cached entry, 24-hour renewal, and an
                // early return on an unknown branch or a failed renewal.
                if(string.IsNullOrEmpty(authCode))
                {
                    if (!auths.Exists(a => a.branch_no == branch_no))
                    {
                        _168Result_vippay_info rai = new _168Result_vippay_info();
                        rai.msg = "门店【" + branch_no + "】未配置数粒健康支付！";
                        res = rai;
                        return res;
                    }
                    var tb = auths.Find(a => a.branch_no == branch_no);
                    authCode = tb.auth;
                    //专用码大于24小时
                    TimeSpan sp = (DateTime.Now - (tb.sync_time));
                    if (sp.TotalHours > 24)
                    {
                        _168Result_auth_info result = Auth(tb.store_no, tb.scret);
                        if (result.state == 1 && !string.IsNullOrEmpty(result.data))
                        {
                            tb.auth = result.data;
                            // 同步时间以本地时间为准
                            tb.sync_time = DateTime.Now;
                            authCode = result.data;
                        }
                        else
                        {
                            _168Result_vippay_info rai = new _168Result_vippay_info();
                            rai.msg = result.msg;
                            res = rai;
                            return res;
                        }
                    }
                }

                #endregion Auth Code null

                #region Auth Code 仍为空，重试一次

                // Unlike GetVipInfo, this retries at once without waiting. The second attempt sees
                // the same cached entry unless the refresh thread has updated it in the meantime.
                if (string.IsNullOrEmpty(authCode) && number == 1)
                {
                    res = VipPay(branch_no, authCode, barcode, amt, order_no, 2);
                    return res;
                }

                #endregion Auth Code 仍为空，重试一次

                #region 请求消费

                // The barcode, amount and order number are sent as query parameters, and the code
                // is passed separately to _168GetHttp.
                string response = Ixdenex.Global.HttpHelper._168GetHttp(_168url + "/vip/pay?barcode=" + barcode + "&scret=" + amt + "&numbers=" + order_no, authCode, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                if (!string.IsNullOrEmpty(response))
                    res = JsonTools.JavaJsonToObject<_168Result_vippay_info>(response);
                else
                {
                    _168Result_vippay_info rai = new _168Result_vippay_info();
                    rai.state = -1;
                    rai.msg = "返回null";
                    res = rai;
                }

                #endregion 请求消费

            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(GlobalHelper._Global.ExecFuncCode, ex.ToString());
                _168Result_vippay_info rai = new _168Result_vippay_info();
                // The exception text is put in msg and state is left unset, as in the other
                // methods.
                rai.msg = "消费错误：" + ex.Message;
                res = rai;
            }
            return res;
        }
    }
}
