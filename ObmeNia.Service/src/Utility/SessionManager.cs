/*
 * Keeps one process-wide table of sessions keyed by identity, with every access in the shown code
 * taken under the same static lock. AddOrUpdateSession creates or refreshes an entry, and
 * VerifySession checks an existing entry. A timer started by Init removes entries whose last
 * activity is older than the validity window, so Init must be called for expiry to happen.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ObmeNia.Service.Utility
{
	//接口验证通过后, 生成一个该请求的唯一会话(线程同步的), 用时间来控制会话的有效性
	public class SessionManager
	{
		//会话有效期(暂定2小时)
		int _BEATTIM = 2;
		/// <summary>
		/// 文件会话监测定时器
		/// </summary>
		private Timer _taskTimer = null;

		private static object lockobj = new object();

		private static SessionManager pool = new SessionManager();

		static Dictionary<string, AppSession> sessionDic = new Dictionary<string, AppSession>();

		static object obj = new object();

		public static SessionManager Instance
		{
			get
			{
				return pool;
			}
		}

		public void Init()
		{
			_taskTimer = new Timer(UpdateSession, null, _BEATTIM, _BEATTIM);
		}

		//定时检查会话有效性(超过时间后移除)
		private void UpdateSession(object obj)
		{
			lock (lockobj)
			{
				// Walks backwards and takes a fresh value list on each pass, so a removal never
				// changes the list currently being indexed.
				for (int i = sessionDic.Count - 1; i >= 0; i--)
				{
					var session = sessionDic.Values.ToList()[i];
					DateTime yxq = session.LastActiveTime;
					// With the two-hour window, an entry last active at 10:00 is removed on the
					// first tick after 12:00.
					if (yxq.AddHours(_BEATTIM) < DateTime.Now)
					{
						sessionDic.Remove(session.Identity);
						continue;
					}
				}
			}
		}

		/// <summary>
		/// 验证请求合法性(返回验证类型)
		/// </summary>
		/// <param name="identity"></param>
		/// <returns></returns>
		public VerifyType VerifySession(string identity)
		{
			lock (lockobj)
			{
			// Unknown identities fail here, and this method never creates them.
			if (!sessionDic.ContainsKey(identity))
			{
				return VerifyType.Failed;
			}

			AppSession session;
			//会话存储的对象
			if (sessionDic.TryGetValue(identity, out session))
			{
               //添加,如果对象存在不添加
               AddOrUpdateSession(identity, false);
               // The call above already refreshed LastActiveTime but left Verify unchanged; it
               // re-enters the lock this thread already holds.
               if (session.Verify)
                {
                    //刷新会话对象
                    //更新时间
                    session.KeepLive();
                    return VerifyType.Success;
                }
                //会话验证已经失效(重新识别码验证)
                return VerifyType.LoseeFficacy;
            }
			return VerifyType.Failed;
			}
		}

		public AppSession AddOrUpdateSession(string identity, bool verify = true)
		{
			lock (lockobj)
			{
				AppSession session;
				// With verify false only the time is refreshed and the stored flag is kept, so an
				// unverified session stays unverified.
				if (sessionDic.TryGetValue(identity, out session))
				{
					//更新活动时间
					if (verify)
					{
						session.KeepLive();
					}
					else
					{
						session.LastActiveTime = DateTime.Now;
					}
				}
				else
				{
					// A new entry takes Verify from the argument, so a later VerifySession returns
					// LoseeFficacy when it was false.
					session = new AppSession
					{
						Identity = identity,
						Verify = verify,
						LastActiveTime = DateTime.Now
					};
					//如果已经存在该会话对象会新会话将覆盖
					try
					{
						if (!sessionDic.ContainsKey(identity))
						{
							sessionDic.Add(identity, session);
						}
						else
						{
							sessionDic[identity] = session;
						}
					}
					catch { }
				}
				return session;
			}
		}
	}

	/// <summary>
	/// Holds one session's identity, last activity time and verified flag; KeepLive sets the flag
	/// and stamps the current time.
	/// </summary>
	public class AppSession
	{
		private string _identity;
		private DateTime _lastActiveTime;
		private bool _verify;

		public string Identity
		{
			get { return _identity; }
			set { _identity = value; }
		}

		public DateTime LastActiveTime
		{
			get { return _lastActiveTime; }
			set { _lastActiveTime = value; }
		}

		public bool Verify
		{
			get { return _verify; }
			set { _verify = value; }
		}

		/// <summary>
		/// 刷新 
		/// </summary>
		public void KeepLive()
		{
			Verify = true;
			LastActiveTime = DateTime.Now;
		}
	}
}
