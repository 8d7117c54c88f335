/*
 * Keeps a cache of database helpers, one per client key, and makes sure each cached database has
 * its required objects checked before the helper is handed out. ConnectionSetting holds the store
 * connection string, a main helper built lazily from it, and a dictionary of DBChannelContainer
 * entries. GetClientChannel looks up or creates a container under a lock, then passes it to
 * DoCheckAndUpdateDB, which calls each CheckAndUpdateDB routine whose flag in the container's
 * CheckDic is still false. OnlineConnctionString (via Initialize or directly) and IsMiddleWare
 * should be set before the first channel is requested, because they decide the key and the shared
 * helper.
 */
using System;
using System.Collections.Generic;
using ObmeNia.Service.Models;
using Ixdenex.DataAccessEx;


namespace ObmeNia.Service.Utility
{
    public static class ConnectionSetting
    {
        /// <summary>
        /// Takes the store database's connection string from the program's config
        /// (connectionStrings "DefaultConnection") unless one was given already.
        /// </summary>
        public static void Initialize()
        {
            // Only an empty or null string is replaced, so a value assigned earlier through
            // OnlineConnctionString takes priority over the config file.
            if (string.IsNullOrEmpty(OnlineConnctionString))
            {
                var setting = System.Configuration.ConfigurationManager.ConnectionStrings["DefaultConnection"];
                // A missing DefaultConnection entry leaves the string null instead of throwing
                // here.
                OnlineConnctionString = setting == null ? null : setting.ConnectionString;
            }
        }

        public static string GetConnString()
        {
            return OnlineConnctionString;
        }

        private static DbHelper mainDbHelper = null;
        /// <summary>
        /// Keyed by the store connection string in middleware mode, otherwise by the client's
        /// serial number.
        /// </summary>
        private static Dictionary<string, DBChannelContainer> dbChannelContainer;
        public static Dictionary<string, DBChannelContainer> DbChannelContainer
        {
            get
            {
                return dbChannelContainer;
            }
        }
        public static DbHelper OnlineSourceDB
        {
            get
            {
                // Built on first read from whatever OnlineConnctionString holds at that moment and
                // kept afterwards, so changing the string later does not rebuild this helper.
                if (mainDbHelper == null)
                {
                    mainDbHelper = DbHelper.GetHelper(OnlineConnctionString);
                }
                return mainDbHelper;
            }
        }
        private static object sync_obj;
        static ConnectionSetting()
        {
            dbChannelContainer = new Dictionary<string, DBChannelContainer>();
            sync_obj = new object();
            mainDbHelper = null;
        }
        /// <summary>
        /// Returns the cached helper for the caller's key, creating and caching a container on
        /// first use; the database checks run on both paths.
        /// </summary>
        public static DbHelper GetClientChannel(connection conAgrs)
        {
            // The lock makes the ContainsKey-then-Add sequence one step; without it two callers
            // with the same key could both miss and the second Dictionary.Add would throw on the
            // duplicate key.
            lock (sync_obj)
            {
                DBChannelContainer dbContainer = null;
                // Example: with IsMiddleWare false, clients with serial numbers "A" and "B" get
                // two separate containers; with it true, both map to the single connection-string
                // key and share one helper.
                var key = IsMiddleWare ? OnlineConnctionString : conAgrs.serial_no;
                var connection_source = conAgrs.connection_source;
                var connection_type = conAgrs.connection_type;
                DbHelper returnInstance;
                if (dbChannelContainer.ContainsKey(key))
                {
                    // Checks run again on every lookup, but DoCheckAndUpdateDB only calls a
                    // routine while its flag is still false.
                    DoCheckAndUpdateDB(dbChannelContainer[key]);
                    returnInstance = dbChannelContainer[key].Channel;
                }
                else
                {
                    if (IsMiddleWare)
                    {
                        // Middleware mode always wraps the shared OnlineSourceDB and records the
                        // type as "sqlServer", whatever connection_type the caller sent.
                        dbContainer = new DBChannelContainer(OnlineSourceDB, key, "sqlServer");
                        DoCheckAndUpdateDB(dbContainer);
                        
                        dbChannelContainer.Add(key, dbContainer);
                        returnInstance = dbContainer.Channel;
                    }
                    else
                    {
                        var NewHelper = (DbHelper)null;
                        // Any connection_type other than exactly "sqlServer" is served through the
                        // agent helper built from the agent web address, agent user and the key.
                        if (connection_type == "sqlServer")
                        {
                            NewHelper = DbHelper.GetHelper(connection_source);
                        }
                        else
                        {
                            
                            NewHelper = DbHelper.GetAgentHelper(conAgrs.agent_webaddress, conAgrs.agent_user, key);
                        }
                        dbContainer = new DBChannelContainer(NewHelper, key, connection_type);
                        // The checks run before Add, so if one throws, nothing is cached and the
                        // next call for this key builds a fresh container.
                        DoCheckAndUpdateDB(dbContainer);
                        
                        dbChannelContainer.Add(key, dbContainer);
                        returnInstance = dbContainer.Channel;
                    }
                }

                return returnInstance;
            }

        }
        public static void DoCheckAndUpdateDB(DBChannelContainer channelContainer)
        {
            // The indexer throws KeyNotFoundException for a missing key; every flag read below is
            // seeded to false in the DBChannelContainer constructor. The init check is read first,
            // ahead of the object-specific checks.
            if (channelContainer.CheckDic[CheckDBType.checkDBInit] == false)
            {
                CheckAndUpdateDB.CheckAndUpdateDBInit(channelContainer);
            }
            if (channelContainer.CheckDic[CheckDBType.uf_auto_gen_item_no] == false)
            {
                CheckAndUpdateDB.CheckAndUpdateFuncAutoGenItemNo(channelContainer);
            }
            if (channelContainer.CheckDic[CheckDBType.app_menu] == false)
            {
                CheckAndUpdateDB.CheckAndUpdateMenu(channelContainer);
            }

            if (channelContainer.CheckDic[CheckDBType.Pr_Serv_po_plan_create] == false)
            {
                CheckAndUpdateDB.CheckAndUpdatePr_Serv_po_plan_create(channelContainer);
            }
            if (channelContainer.CheckDic[CheckDBType.Pr_Serv_po_plan_collect] == false)
            {
                CheckAndUpdateDB.CheckAndUpdatePr_Serv_po_plan_collect(channelContainer);
            }
            if (channelContainer.CheckDic[CheckDBType.pr_app_mrp_import_data] == false)
            {
                CheckAndUpdateDB.Check_pr_app_mrp_import_data(channelContainer);
            }

            if (channelContainer.CheckDic[CheckDBType.pr_app_get_sheet_list] == false)
            {//该存储过程是否已经创建
                CheckAndUpdateDB.Check_pr_app_get_sheet_list(channelContainer);
            }

            if (channelContainer.CheckDic[CheckDBType.pr_app_get_sheet_info] == false)
            {//该存储过程是否已经创建
                CheckAndUpdateDB.Check_pr_app_get_sheet_info(channelContainer);
            }

            if (channelContainer.CheckDic[CheckDBType.pr_app_sheet_approve] == false)
            {//该存储过程是否已经创建
                CheckAndUpdateDB.Check_pr_app_sheet_approve(channelContainer);
            }

            if (channelContainer.CheckDic[CheckDBType.pr_app_sheet_delete] == false)
            {//该存储过程是否已经创建
                CheckAndUpdateDB.Check_pr_app_sheet_delete(channelContainer);
            }

            if (channelContainer.CheckDic[CheckDBType.uf_realtime_stock] == false)
            {//该存储过程是否已经创建
                CheckAndUpdateDB.Check_uf_realtime_stock(channelContainer);
            }

            if (channelContainer.CheckDic[CheckDBType.uf_get_paydate] == false)
            {//该存储过程是否已经创建
                CheckAndUpdateDB.Check_uf_get_paydate(channelContainer);
            }
        }
        /// <summary>
        /// Unlike OnlineSourceDB, this getter asks for a new SQLite helper on every read and sets
        /// CreateModelDynamic to false on each one.
        /// </summary>
        public static DbHelper ReportSqlitebDB
        {
            get
            {
                var helper = DbHelper.GetSqliteHelper("Sqlite_Report");
                helper.CreateModelDynamic = false;
                return helper;
            }
        }
        private static bool isMiddleWare;
        /// <summary>
        /// Decides whether GetClientChannel keys channels by the store connection string or by the
        /// client serial number.
        /// </summary>
        public static bool IsMiddleWare
        {
            get
            {
                return isMiddleWare;
            }
            set
            {
                isMiddleWare = value;
            }
        }
        private static string connctionString;
        public static string OnlineConnctionString
        {
            get
            {
                return connctionString;
            }
            set
            {
                connctionString = value;
            }
        }
    }
    /// <summary>
    /// Holds one cached helper together with its key, connection type and per-object check flags;
    /// the setters are private, so only the constructor assigns them, but CheckDic returns the live
    /// dictionary, so callers can change the flags.
    /// </summary>
    public class DBChannelContainer
    {
        private String serialNo;
        private String connectionType;
        private DbHelper channel;
        private Dictionary<CheckDBType, bool> checkDic;
        //注意参数：要求用同的密钥都必须有各自的连接池，使用不同的连接池，不能切换密钥
        public DBChannelContainer(DbHelper dbHelper, string serial_no, string connection_type)
        {
            // In middleware mode this holds the store connection string, since GetClientChannel
            // passes its key here.
            SerialNo = serial_no;
            Connection_type = connection_type;
            Channel = dbHelper;
            // Every flag starts false, so the first DoCheckAndUpdateDB call on a new container
            // tries each check.
            CheckDic = new Dictionary<CheckDBType, bool>();
            CheckDic[CheckDBType.checkDBInit] = false;
            CheckDic[CheckDBType.uf_auto_gen_item_no] = false;
            CheckDic[CheckDBType.app_menu] = false;
            CheckDic[CheckDBType.Pr_Serv_po_plan_create] = false;
            CheckDic[CheckDBType.Pr_Serv_po_plan_collect] = false;
            CheckDic[CheckDBType.Pr_Serv_ta_allot_end] = false;
            CheckDic[CheckDBType.pr_app_mrp_import_data] = false;
            CheckDic[CheckDBType.pr_app_get_sheet_list] = false;
            CheckDic[CheckDBType.pr_app_get_sheet_info] = false;
            CheckDic[CheckDBType.pr_app_sheet_approve] = false;
            CheckDic[CheckDBType.pr_app_sheet_delete] = false;
            CheckDic[CheckDBType.uf_realtime_stock] = false;
            CheckDic[CheckDBType.uf_get_paydate] = false;
        }
        public String SerialNo
        {
            get
            {
                return serialNo;
            }
            private set
            {
                serialNo = value;
            }
        }
        public String Connection_type
        {
            get
            {
                return connectionType;
            }
            private set
            {
                connectionType = value;
            }
        }
        public DbHelper Channel
        {
            get
            {
                return channel;
            }
            private set
            {
                channel = value;
            }
        }
        public Dictionary<CheckDBType, bool> CheckDic
        {
            get
            {
                return checkDic;
            }
            private set
            {
                checkDic = value;
            }
        }
    }
}
