/*
 * Base for service requests: SetDbHelper checks the caller's session when required, then loads the
 * connection record keyed by serial_no. When database checking is on, it swaps the database
 * interface for a channel built from that record. Subclasses turn either check off by overriding
 * VerifySession or VerifyDatabase. Until SetDbHelper succeeds, Connection stays null and dbHelper
 * falls back to the online source database, so SetDbHelper should run before a subclass touches
 * either.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 系統基類請求。
    /// </summary>
    public abstract class base_request
    {


        #region ########## 資料庫介面 ##########

        private DbHelper _helper;

        /// <summary>
        /// 資料庫介面。
        /// </summary>
        protected DbHelper dbHelper
        {
            get
            {
                // Falls back lazily to the online source database only when SetDbHelper has not
                // already stored a client channel in _helper.
                if (_helper == null)
                {
                    _helper = Utility.ConnectionSetting.OnlineSourceDB;
                }
                return _helper;
            }
        }


        #endregion

        private Models.connection _connection;

        /// <summary>
        /// 資料庫連線訊息。
        /// </summary>
        protected Models.connection Connection
        {
            get
            {
                return _connection;
            }
        }

        /// <summary>
        /// Returns the connection lookup result, or a failed result carrying an ErrKey when session
        /// verification rejects the uuid.
        /// </summary>
        public Globals.Result.TigerResult<Models.connection> SetDbHelper()
        {
            if (VerifySession)
            {
                // An empty uuid skips session checking entirely and only logs the concrete request
                // type name.
                if (string.IsNullOrEmpty(this.uuid))
                {
                    try
                    {
                        string n = GetType().Name;
                        Logs.Debug("SetDbHelper", "呼叫單體的交易:" + n);
                    }
                    catch (Exception ex)
                    {
                        Logs.Debug("SetDbHelper", "呼叫單體的交易:" + ex.ToString());
                    }
                }
                else
                {
                    if (ConnectionSetting.IsMiddleWare == false) //中台不需要任何驗證
                    {
                        // Success continues; Failed and LoseeFficacy end the call with codes E0404
                        // and E0403 before any connection is fetched.
                        switch (SessionManager.Instance.VerifySession(this.uuid)) //操作人員較驗
                        {
                            case VerifyType.Success:
                                break;
                            case VerifyType.Failed:
                                return new Globals.Result.TigerResult<Models.connection>(false, "登入逾時，缺少Session Key!") { ErrKey = "E0404" };
                            case VerifyType.LoseeFficacy:
                                return new Globals.Result.TigerResult<Models.connection>(false, "登入逾時!") { ErrKey = "E0403" };
                        }
                    }
                }
            }

            // Reached whether the session was checked, skipped for an empty uuid, or not required
            // at all.
            Utility.Utility.UpdateOCSInfo(this.serial_no);
            Globals.Result.TigerResult<Models.connection> obj = Utility.Utility.GetConnction(this.serial_no);// 使用全域的資料庫連線，與歷史交易隔開。
            // On failure the result is returned as is, and _connection and _helper keep whatever
            // values they held before.
            if (obj.Result)
            {
                _connection = obj.Data;
                string msg = this.serial_no + ",取得連線物件：" + JsonTools.SerializeObject(_connection);
                Logs.Debug("base_request", msg);
                if (VerifyDatabase)
                {
                    // Replaces any helper set earlier, so later dbHelper reads go through this
                    // client channel.
                    _helper = ConnectionSetting.GetClientChannel(Connection);
                }
            }
            return obj;
        }

        /// <summary>
        /// 取得事務sql。
        /// </summary>
        /// <param name="sql">Sql。</param>
        /// <returns></returns>
        protected string GetTransactionSql(string sql)
        {
            // For "delete t" the result is three lines, "begin tran;", "delete t" and "commit
            // tran;", each ending in a line break.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("begin tran;");
            sb.AppendLine(sql);
            sb.AppendLine("commit tran;");
            return sb.ToString();
        }

        /// <summary>
        /// 是否需要檢驗會談，預設全部都檢查。
        /// </summary>
        public virtual bool VerifySession
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// 是否需要檢查資料庫連線，預設全部都檢查，所有的方法都會用到。
        /// </summary>
        public virtual bool VerifyDatabase
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 收銀機流水號(schedule的屬性)。
        /// </summary>
        public string serial_no { get; set; }

        /// <summary>
        /// 請求者編號(MP200131001)。
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// session primary key。
        /// </summary>
        public string uuid { get; set; }

        /// <summary>
        /// sha1 sign。
        /// </summary>
        public string sign { get; set; }

    }
}
