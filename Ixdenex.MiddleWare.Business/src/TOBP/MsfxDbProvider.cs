/*
 * Brings a SQL Server database up to a target schema version once per process, records that
 * version in SPA_MsfxSetting, and pulls error messages out of JSON upload responses. DbUpdate
 * reads the stored "DbUpdate" option first, then calls GetSqlUpdateCollections, which keeps only
 * scripts newer than that stored version. It runs those scripts in order on one connection,
 * ensures two indexes exist, and saves the new version through SaveMsfxSetting. A static flag
 * shared by every instance skips all of this on later calls once the version is current.
 * Connections come from the factory given to the constructor, and each operation opens its own.
 */
using Dapper;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Tiger.Utility.DbAccess;
using System.Data;
namespace Ixdenex.MiddleWare.Business.TOBP
{
    public class MsfxDbProvider
    {
        private MSSqlDbExecutor dbExecutor;

        /// <summary>
        /// Built lazily on first use. A connection is taken from the factory only to read its
        /// connection string, then disposed.
        /// </summary>
        protected MSSqlDbExecutor DbExecutor
        {
            get
            {
                if (dbExecutor == null)
                {
                    using (var cn = GetConnection())
                    {
                        dbExecutor = new MSSqlDbExecutor(cn.ConnectionString);
                    }
                }

                return dbExecutor;
            }
        }

        private Func<IDbConnection> cnCtor;

        public MsfxDbProvider(Func<IDbConnection> getConnection)
        {
			this.SqlUpdateCollections = new List<SqlUpdateCollection>();
            // GetConnection calls this factory each time, so every caller gets a fresh connection
            // and disposes it.
            this.cnCtor = getConnection;
        }

        public IDbConnection GetConnection()
        {
            return cnCtor();
        }

		private static void WriteErrorLog(object title, object ex)
        {
            LogService.Logger.WriteTOBPLog("3: 保存账单", (string)title, ex.ToString());
        }

		public bool DbUpdate() 
		{
			// Once any instance has set the static flag, no instance queries the database again in
			// this process.
			if (MsfxDbProvider.dbUpdateFlag)
            {
				return	true;
			}
            // Must run before GetSqlUpdateCollections, because SetUpdateCollection filters against
            // upgrade_version. A missing or non-numeric option leaves it at 0, so every script is
            // queued.
            int.TryParse(GlobalHelper.GetMiddleSysOptionValue(DbExecutor, "DbUpdate", "0"), out upgrade_version);
            //执行判断，执行后返回true；
            if (upgrade_version >= 26011601) 
			{
				dbUpdateFlag = true ;
				return true;
			}
			else
			{
				GetSqlUpdateCollections();
                //系统主文件初始化部分
                try
                {
                    using (var cn = this.GetConnection())
                    {

                        // Scripts run in registration order, with no transaction around them. If
                        // one throws, the outer catch logs it and returns false, and scripts that
                        // already ran stay applied. The flag stays unset, so the next call runs
                        // all pending scripts again.
                        foreach (var c in this.SqlUpdateCollections)
                        {
							cn.Execute(c.Content);
                        }
                        try
                        {
                            string sql = "SELECT count(1) from sys.indexes where name in('indexBillID','indexDBMingXiID')";
                            var indexBillID = cn.Query<int>(sql).FirstOrDefault();
                            // A count below 2 means at least one index is missing. The batch
                            // checks each name separately, so only the missing one is created.
                            if (indexBillID < 2)
                            {
                                sql = @"
                                    if not exists(select 1 from sys.indexes where name = 'indexBillID')
                                    create nonclustered index indexBillID on dbo.SPA_HChargeDataDBMingXi
	                                (
	                                BusBillID ASC
	                                )
                                    if not exists(select 1 from sys.indexes where name = 'indexDBMingXiID')
                                    create nonclustered index indexDBMingXiID on dbo.SPA_HChargeDataDBMingXi
	                                (
	                                DBMingXiID  ASC ,SFLeiXing ASC
	                                )
                                ";
                                cn.Execute(sql);
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteErrorLog("创建索引出错", ex);
                            // Returns before the flag is set or the version is saved, so the
                            // upgrade is retried on the next call.
                            return false;
                        }

                    }

                    MsfxDbProvider.dbUpdateFlag = true;

                    var message = "";
                    // The boolean result and message are not inspected here.
                    SaveMsfxSetting("DbUpdate", 26011601.ToString(), ref message);

                    return dbUpdateFlag;
                }
                catch (Exception ex)
                {
                    WriteErrorLog("系统表upgrade出错", ex);
                    return false;
                }
            }
		}


        /// <summary>
        /// 保存设置项
        /// </summary>
        /// <param name="system_ID"></param>
        /// <param name="system_value"></param>
        /// <param name="message"></param>
        /// <param name="system_name"></param>
        /// <returns></returns>
        public bool SaveMsfxSetting(string system_ID, string system_value, ref string message, string system_name = "")
        {
            // Upserts one row keyed on System_ID. system_name is written only when a new row is
            // inserted, and SortID then takes its column default of 0.
            try
            {
                var sql = @"
IF EXISTS (SELECT 1 FROM dbo.SPA_MsfxSetting WHERE System_ID = @system_ID)
  BEGIN
    UPDATE  dbo.SPA_MsfxSetting
    SET     System_Value = @system_value
    WHERE   System_ID = @system_ID
  END
ELSE
  BEGIN
    INSERT  INTO dbo.SPA_MsfxSetting
            ( System_ID ,
              System_Name ,
              System_Value
            )
    VALUES  ( @system_ID , -- System_ID - varchar(16)
              @system_name , -- System_Name - varchar(64)
              @system_value  -- System_Value - varchar(512)
            )
  END";
                using (var cn = this.GetConnection())
                {
                    cn.Execute(sql.ToString(), new
                    {
                        system_ID = system_ID,
                        system_name = system_name,
                        system_value = system_value
                    });
                }
                message = "成功";
                return true;

            }
            catch (Exception ex)
            {
                // On failure, message holds whatever WriterErrorLogToDataBase returns rather than
                // the exception text.
                message = GlobalHelper.WriterErrorLogToDataBase("SaveMsfxSetting", "保存修改记录失败" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Keeps only scripts whose version is strictly greater than the stored one and stamps that
        /// version on them. With a stored version of 1, script 1 is dropped and both 26011601
        /// scripts are queued. With a stored version of 0, all three are queued.
        /// </summary>
        public void SetUpdateCollection(int version, SqlUpdateCollection updateCollection)
		{
			if (version > this.upgrade_version) 
			{
				updateCollection.version = version;
				this.SqlUpdateCollections.Add(updateCollection);
				return;
			}
		}

		int upgrade_version;

		/// <summary>
		/// Static, so it is shared across all instances, unlike upgrade_version and
		/// SqlUpdateCollections.
		/// </summary>
		static bool dbUpdateFlag;


		List<SqlUpdateCollection>SqlUpdateCollections;

		public void GetSqlUpdateCollections()
		{
			// Resets the list so repeated calls do not queue scripts twice.
			this.SqlUpdateCollections = new List<SqlUpdateCollection>();

			this.SetUpdateCollection(1,new SqlUpdateCollection()
			{
				Name = "system",
				Content = @"
  

if(object_id('SPA_MsfxSetting') is null)
begin
	CREATE TABLE [dbo].[SPA_MsfxSetting](
		[System_ID] [varchar](16) NOT NULL,
		[System_Name] [varchar](64) NULL,
		[System_Value] [varchar](512) NOT NULL,
		[SortID] [smallint] NOT NULL,
	 CONSTRAINT [PK_SPA_MsfxSetting] PRIMARY KEY CLUSTERED 
	(
		[System_ID] ASC
	)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
	) ON [PRIMARY]


	ALTER TABLE [dbo].[SPA_MsfxSetting] ADD  CONSTRAINT [DF_SPA_MsfxSetting_SortID]  DEFAULT ((0)) FOR [SortID]
end

"
			});

			//通用、法兴部份
			this.SetUpdateCollection(26011601,new SqlUpdateCollection()
			{
				Name = "通用-超算法兴部份",
				Content = @"
if not exists (select * from syscolumns where name = 'Cost_MinuteJieCha' and id = (select max(id) from sysobjects where name = 'SPA_HChargeDataDBMingXi'))
    alter table dbo.SPA_HChargeDataDBMingXi add Cost_MinuteJieCha int not null default(0)
alter table dbo.SPA_HChargeDataDBMingXi alter column Cost_MinuteJieCha int not null
"
			});
			
			// This shares a version number with the previous script. Both pass or both fail the
			// filter together, and they run in this order.
			this.SetUpdateCollection(26011601,new SqlUpdateCollection()
			{
				Name = "超云-部份",
				Content = @"
    if not exists(select 1 from dbo.SPA_EmployeeGroup where GroupName = '点击')
	begin
		insert into SPA_EmployeeGroup(GroupID,GroupName)
		values(200,'点击')
		
	end
"
			});


        }

        /// <summary>
        /// The "result" field is itself a JSON string and is parsed a second time. The message of
        /// the first property whose name ends in "_details" is returned. For example,
        /// {"result":"{\"x_details\":{\"message\":\"bad\"}}"} yields "bad".
        /// </summary>
        public static string GetBillUploadErrorMessage(string jsonString)
        {
            try
            {
                var josnresult = (string)JObject.Parse(jsonString)["result"];
                // An absent or empty "result" returns the input unchanged. A non-string "result"
                // makes the cast throw, and the catch below also returns the input unchanged.
                if (string.IsNullOrEmpty(josnresult))
                    return jsonString;

                JObject jsonResultObj = (JObject)JObject.Parse(josnresult);

                JToken jerro = null;
                foreach (var jp in jsonResultObj.Properties())
                {
                    if (jp.Name.EndsWith("_details"))
                    {
                        jerro = jp.Value;
                        break;
                    }
                }
                if (jerro != null && jerro["message"] != null)
                    return jerro["message"].ToString();
                else
                    return jsonString;
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return jsonString;
            }
            catch (Exception)
            {
                // Any other parse or cast failure also falls back to the raw input, so callers
                // always get a non-null string when the input is non-null.
                return jsonString;
            }
        }

    }

	/// <summary>
	/// One upgrade script. Content is executed as a single batch by DbUpdate, and version is
	/// assigned by SetUpdateCollection.
	/// </summary>
	public class SqlUpdateCollection
	{

        public int version { get; set; }

        public string Content { get; set; }

        public string Name { get; set; }

        public string Remark { get; set; }

	}
}
