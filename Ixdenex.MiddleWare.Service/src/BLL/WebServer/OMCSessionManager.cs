/*
 * Keeps one process-wide table of client sessions, keyed by an ID carried in a cookie and shared
 * by static and instance members under one lock. A request is matched to a session through its
 * cookie. A missing cookie leads to a new session, and an unknown cookie value makes
 * GetSessionIdFromRequest create one first. New sessions are stored unverified, and their ID is
 * written back to the response cookie. A timer started by the private constructor sweeps out
 * sessions idle for more than a minute, and RefreshSession moves a session's idle clock forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL.WebServer
{
    /// <summary>
    /// 客户端会话管理
    /// 
    /// </summary>
    public class OMCSessionManager
    {
        /// <summary>
        /// Guards sessionDic for every reader and writer, including the timer callback, which runs
        /// on a separate thread.
        /// </summary>
        private static object lockobj = new object();
        private static Dictionary<string, OMCSession> sessionDic = new Dictionary<string, OMCSession>();
        private static string COOKIES_NAME_USERID = "COOKIES_TIGEROMC_UID";
        /// <summary>
        /// Creating the single instance runs the private constructor, which starts the cleanup
        /// timer.
        /// </summary>
        private static OMCSessionManager pool = new OMCSessionManager();
        /// <summary>
        /// Serves both as the sweep interval and as the idle limit, in milliseconds.
        /// </summary>
        private int _BEATTIM = 60 * 1000;//一分钟清理一次
        private System.Threading.Timer _taskTimer;
        public static OMCSessionManager Instance
        {
            get
            {
                return pool;
            }
        }
        private OMCSessionManager()
        {
            // The first sweep runs one interval after construction, and sweeps then repeat every
            // interval.
            _taskTimer = new System.Threading.Timer(new System.Threading.TimerCallback(UpdateStatus), null, this._BEATTIM, this._BEATTIM);
        }


        /// <summary>
        /// 定时时间
        /// 定时清理失效用户
        /// </summary>
        /// <param name="state"></param>
        private void UpdateStatus(object state)
        {
            try
            {
                List<OMCSession> removelist = new List<OMCSession>();
                lock (lockobj)
                {
                    // Counts down, so after a removal the next index i-1 still falls inside the
                    // shorter value list rebuilt on the next pass.
                    for (int i = sessionDic.Count - 1; i >= 0; i--)
                    {
                        var s = sessionDic.Values.ToList()[i];
                        var time = s.LastActiveTime;
                        // With the 60000 ms limit, a session last active 90 seconds before a sweep
                        // is removed, while one active 30 seconds before stays. Because sweeps
                        // come a minute apart, an idle session can last up to about two minutes.
                        if (time.AddMilliseconds(_BEATTIM) < DateTime.Now)
                            sessionDic.Remove(s.Identity);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so it never leaves the timer callback.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("清理失效用户异常", ex.ToString());
            }
        }
        /// <summary>
        ///获取用户数
        /// </summary>
        /// <param name="selfPosType"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        public static int GetSessionCount(SelfPosType selfPosType, string identity)
        {
            // Counts verified sessions of the given terminal type, leaving out the caller's own;
            // it reads the dictionary while holding lockobj.
            lock (lockobj)
            {
                return sessionDic.Where(t => t.Value.SelfPosType == selfPosType && t.Key != identity && t.Value.Verify == true).Count();
            }
        }
        /// <summary>
        /// 移除会话
        /// </summary>
        /// <param name="identity"></param>
        public void RemoveSession(string identity)
        {
            try
            {
                lock (lockobj)
                {
                    // Removing an ID that is not in the table does nothing.
                    sessionDic.Remove(identity);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 刷新会话的LastActiveTime
        /// </summary>
        /// <param name="identity"></param>
        public void RefreshSession(string identity)
        {
            try
            {
                lock (lockobj)
                {
                    // Unknown IDs are ignored, so a session that has already been swept is not
                    // brought back here.
                    if (sessionDic.ContainsKey(identity))
                    {
                        sessionDic[identity].LastActiveTime = DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 验证会话
        /// </summary>
        /// <param name="identity"></param>
        /// <returns></returns>
        public bool VerifySession(string identity)
        {
            if (string.IsNullOrEmpty(identity))
                return false;
            bool r;
            try
            {
                lock (lockobj)
                {
                    // A missing ID makes the indexer throw KeyNotFoundException, and the catch
                    // below turns that into false.
                    var s = sessionDic[identity];
                    if (s == null || s.Verify == false)
                    {
                        r = false;
                    }
                    else
                    {
                        r = true;
                    }
                }
            }
            catch (Exception ex)
            {
                r = false;
            }
            return r;
        }
        /// <summary>
        /// 获取或创建会话(从客户端连接获取对应的会话)
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static OMCSession GetOrCreateSession(System.Net.HttpListenerContext context)
        {
            // Null comes back only when the request has no session cookie. Otherwise the ID is in
            // the table, either found there or just created.
            var sessionId = GetSessionIdFromRequest(context);
            if (sessionId != null)
            {
                // The lookup holds lockobj, but a sweep between finding the ID and this read still
                // makes it throw KeyNotFoundException.
                lock (lockobj)
                {
                    return sessionDic[sessionId];
                }
            }
            else
            {
                return CreateSessionOrVerify(context);
            }
        }
        /// <summary>
        /// 从客户端读取会话唯一码(从COOKIES中获取)
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private static string GetSessionIdFromRequest(object context)
        {
            var cookie = ((System.Net.HttpListenerContext)context).Request.Cookies[COOKIES_NAME_USERID];
            if (cookie == null)
                return null;
            lock (lockobj)
            {
                // Only an ID already in the table is reused. An empty or unknown cookie value
                // falls through to creating a fresh session with a new GUID.
                if (!string.IsNullOrEmpty(cookie.Value) && sessionDic.ContainsKey(cookie.Value))
                    return cookie.Value;
            }
            // The lock is released before this call, which takes it again on its own to store the
            // new session.
            var session = CreateSessionOrVerify((System.Net.HttpListenerContext)context);
            return session.Identity;
        }
        /// <summary>
        /// 创建会话唯一码(允许传入自定义的Guid码、从服务端向终端设置COOKIES)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public static OMCSession CreateSessionOrVerify(System.Net.HttpListenerContext context, string sessionId = "")
        {
            OMCSession session;
            // A null or empty ID is replaced by a random GUID string, which becomes the key.
            if (string.IsNullOrEmpty(sessionId))
            {
                var newGuid = Guid.NewGuid();
                sessionId = newGuid.ToString();
            }
            session = new OMCSession();
            session.Identity = sessionId;
            session.LastActiveTime = DateTime.Now;
            lock (lockobj)
            {
                // Assigning through the indexer replaces any session stored under the same ID, so
                // passing an existing ID resets it to unverified, with SelfPosType left at its
                // default.
                sessionDic[sessionId] = session;
            }
            //服务端设置COOKIES
            if (context.Response.Cookies[COOKIES_NAME_USERID] == null)
            {
                context.Response.Cookies.Add(new System.Net.Cookie(COOKIES_NAME_USERID, sessionId));
            }
            else
            {
                context.Response.Cookies[COOKIES_NAME_USERID].Value = sessionId;
            }
            return session;
        }
    }
}
