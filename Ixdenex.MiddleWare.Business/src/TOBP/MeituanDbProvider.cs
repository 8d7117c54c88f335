/*
 * Persists the platform link's data in SQL Server through Dapper. It creates the order staging
 * tables, reads and edits branch mapping rows, loads and saves sync options, and records stock,
 * price and sync progress. Most public methods open their own connection from GetConnection, run
 * one statement or stored procedure, log any failure through Logger and return an AjaxResult
 * instead of throwing. Methods that take an IDbConnection run on the caller's connection and leave
 * it open. Many members only forward to the base TOBPDbProvider with SysOptions.CategoryMeituan
 * added as the category. Stock upload expects PrepareMeituanBranchStockForUpload to write a sync
 * point before SaveSyncedStockRecords reads the newest one back.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Dapper;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;


namespace Ixdenex.MiddleWare.Business.TOBP
{


    /// <summary>
    /// 美团的数据库调用程序
    /// </summary>
    public class MeituanDbProvider : TOBPDbProvider, IMeituanDbProvider
    {
        /// <summary>
        /// Passes the connection factory, logger and product type straight to the base class. This
        /// type declares no fields, so GetConnection, Logger, ProductType and DbExecutor all come
        /// from the base.
        /// </summary>
        public MeituanDbProvider(Func<IDbConnection> getConnection, ITOBPClientLogger meituanLogger, ProductType productType) : base(getConnection, meituanLogger, productType) { }

        /// <summary>
        /// Storage for the Meituan link is the schema that RunDbRepair creates; it runs on this
        /// provider's own connections.
        /// </summary>
        public bool InitDb(IDbConnection cn)
        {
            // The result is whatever RunDbRepair returns: false as soon as any schema step fails,
            // true once all of them have run.
            return RunDbRepair();
        }

        /// <summary>
        /// Repairs the schema in a fixed order: base schema first, then the order header, order
        /// detail and activity staging tables, then a structure upgrade step. The first failing
        /// step stops the run and returns false, so later tables are not attempted in that call.
        /// </summary>
        public override bool RunDbRepair()
        {
            // The base schema must succeed before any staging table is checked. A base failure
            // returns false without opening a connection here.
            if (!base.RunDbRepair())
            {
                return false;
            }
            // One connection serves every statement below. It is disposed when the block ends,
            // including on the early false returns inside it.
            using (IDbConnection cn = GetConnection())
            {
                try
                {
                    // The IF NOT EXISTS guard on sysobjects makes this step rerunnable: an
                    // existing user table with this name is left untouched. Columns added to this
                    // script therefore only appear where the table is being created for the first
                    // time.
                    cn.Execute(@"IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE ID = OBJECT_ID(N'[dbo].[TOBP_TMP_MT_ORDER]') AND OBJECTPROPERTY(id,N'IsUserTable')=1)
    Begin
	CREATE TABLE [dbo].[TOBP_TMP_MT_ORDER](
		[app_id] [int] NOT NULL,
		[developer_id] [int] NOT NULL,
		[open_order_id] [bigint] NOT NULL,
		[order_status] [int] NOT NULL,
		[order_index] [char](10) NULL,
		[daySeq] [int] NULL,
		[courier_status] [int] NULL,
		[cancel_reason] [varchar](255) NULL,
		[cancel_code] [int] NULL,
		[parent_order_id] [bigint] NULL,
		[sequence_number] [int] NOT NULL,
		[order_id] [bigint] NOT NULL,
		[app_poi_code] [varchar](128) NOT NULL,
		[wm_poi_name] [varchar](50) NULL,
		[wm_poi_address] [varchar](100) NULL,
		[wm_poi_phone] [varchar](50) NULL,
		[wm_poi_lng] [float] NULL,
		[wm_poi_lat] [float] NULL,
		[longitude] float NULL,
		[latitude] float NULL,
		[shipping_fee] [decimal](15, 2) NULL,
		[total] [decimal](15, 2) NULL,
		[original_price] [decimal](15, 2) NULL,
		[is_third_shipping] [int] NULL,
		[delivery_time] [bigint] NULL,
		[estimate_arrival_time] [bigint] NULL,
		[estimate_pick_time] [bigint] NULL,
		[is_favorites] [bit] NOT NULL,
		[pay_type] [int] NULL,
		[caution] [varchar](1000) NULL,
		[shipper_phone] [varchar](50) NULL,
		[status_code] [int] NULL,
		[utime] [bigint] NULL,
		[add_time] [bigint] NOT NULL,
		[recipient_phone] [varchar](50) NOT NULL,
		[recipient_address] [nvarchar](100) NOT NULL,
		[delivery_sign_url] [varchar](255) NULL,
		[cancelOrderId] [bigint] NULL,
		[cancel_reason_id] [int] NULL,
		[cancelApplyTime] [bigint] NULL,
		[drogType] [int] NULL,
		[isPrescription] [int] NULL,
		[invoicePrefaceHead] varchar(255) null,
		[Uploaded] BIT NOT NULL,
		[UploadedTime] datetime NULL,
		[IsNewOrder] bit not null,
		[CreatedOn] [datetime] NOT NULL
    ) ON [PRIMARY]
	end", null);
                }
                catch (Exception ex)
                {
                    // Logger may be null, so the null-conditional call keeps logging optional. The
                    // exception is not rethrown; it becomes a false result.
                    Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(RunDbRepair)}]创建表TOBP_TMP_MT_ORDER失败", ex);
                    return false;
                }

                try
                {
                    // Unlike the order table, this table has a clustered primary key: the identity
                    // column detail_id, which counts up from 1 for each inserted row.
                    cn.Execute(@"IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE ID = OBJECT_ID(N'[dbo].[TOBP_TMP_MT_ORDER_DETAIL]') AND OBJECTPROPERTY(id,N'IsUserTable')=1)
BEGIN
CREATE TABLE [dbo].[TOBP_TMP_MT_ORDER_DETAIL](
	[food_name] [nvarchar](50) NOT NULL,
	[app_food_code] [varchar](128) NOT NULL,
	[quantity] [int] NOT NULL,
	[food_discount] [decimal](15, 2) NOT NULL,
	[price] [decimal](15, 2) NOT NULL,
	[box_num] [int] NOT NULL,
	[box_price] [float] NOT NULL,
	[cart_id] [varchar](50) NULL,
	[unit] [varchar](50) NULL,
	[sku_id] [varchar](50) NULL,
	[part_refund] [bit] NOT NULL,
	[app_id] [int] NOT NULL,
	[developer_id] [int] NOT NULL,
	[order_id] [bigint] NULL,
	[cancel_order_id] [bigint] NULL,
	[Uploaded] [BIT] NOT NULL,
	[UploadedTime] [datetime] NULL,
	[CreatedOn] [datetime] NOT NULL,
	[detail_id] [BIGINT] identity(1,1) PRIMARY KEY CLUSTERED 
     ) ON [PRIMARY]
	end", null);
                }
                catch (Exception ex)
                {
                    Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(RunDbRepair)}]创建表TOBP_TMP_MT_ORDER_DETAIL失败", ex);
                    return false;
                }

                try
                {
                    // This uses the same create-if-missing pattern. This table declares no key, so
                    // the schema does not reject duplicate rows.
                    cn.Execute(@"        IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE ID = OBJECT_ID(N'[dbo].[TOBP_TMP_MT_ORDER_ACTIVITY]') AND OBJECTPROPERTY(id,N'IsUserTable')=1)
        BEGIN
	CREATE TABLE [dbo].[TOBP_TMP_MT_ORDER_ACTIVITY](
		[detailId] [int] NOT NULL,
		[type] [int] NOT NULL,
		[food_activity_tag] [varchar](30) NULL,
		[content] [varchar](255) NULL,
        [CreatedOn] datetime not null
    ) ON [PRIMARY]
	END", null);
                }
                catch (Exception ex)
                {
                    Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(RunDbRepair)}]创建表TOBP_TMP_MT_ORDER_ACTIVITY失败", ex);
                    return false;
                }

                try
                {
                    string sql = "";
                    // The upgrade statement runs only when the first value of the check query is
                    // not 1. FirstOrDefault yields 0 when no row comes back, so an empty result
                    // also triggers the upgrade.
                    if (cn.Query<int>(sql).FirstOrDefault() != 1)
                    {
                        sql = "";
                        cn.Execute(sql, null);
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the upgrade step is logged and reported as false, the same way
                    // the table steps report theirs.
                    Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(RunDbRepair)}]升级表结构失败", ex);
                    return false;
                }
                // True is reached only when every step above ran without an exception.
                return true;
            }
        }

        #region 业务相关

        /// <summary>
        /// Reads every row of the branch table named by the base class, with no filter.
        /// </summary>
        public TOBPBranchInfo[] GetMeituanBranches()
        {
            // The table name comes from GetBranchTableName and is placed into the SQL text with
            // string.Format, because a table name cannot be passed as a Dapper parameter.
            string sql = GetBranchTableName();
            var sql2 = string.Format(@"SELECT the.* 
 FROM {0} the ", sql);

            using (var cn = GetConnection())
            {
                var branches = cn.Query<TOBPBranchInfo>(sql2).ToArray();
                foreach (var branch in branches)
                {
                    // Both names lose surrounding spaces here. Trim is called on branch_no
                    // directly, so each row needs a non-null branch_no. A null branch_name becomes
                    // an empty string instead.
                    branch.branch_no = branch.branch_no.Trim();
                    branch.branch_name = branch.branch_name == null ? "" : branch.branch_name.Trim();
                }
                return branches;
            }
        }

        /// <summary>
        /// tenantId is not part of the query. The branch is looked up by branch_no alone, and the
        /// method returns null when no row matches.
        /// </summary>
        public TOBPBranchInfo QueryMeituanBranchInfo(string tenantId, string branchNo)
        {
            string sql = GetBranchTableName();
            var sql2 = string.Format(@"SELECT the.* 
 FROM {0} the WHERE branch_no = @branch_no", sql);

            using (var cn = GetConnection())
            {
                var branch = cn.Query<TOBPBranchInfo>(sql2, new
                {
                    branch_no = branchNo
                }).FirstOrDefault();
                // Trimming only runs for a found row, so a missing branch returns null rather than
                // throwing.
                if (branch != null)
                {
                    branch.branch_no = branch.branch_no.Trim();
                    branch.branch_name = branch.branch_name == null ? "" : branch.branch_name.Trim();
                }
                return branch;
            }
        }

        /// <summary>
        /// Unlike the list read above, this version leaves names untrimmed. It only replaces a null
        /// app_poi_code with an empty string, so callers never see null in that field.
        /// </summary>
        public TOBPBranchInfo[] GetMeituanBranchesForEdit(string tenantId)
        {
            string sql = GetBranchTableName();
            var sql2 = string.Format(@"SELECT the.* 
 FROM {0} the ", sql);

            using (var cn = GetConnection())
            {
                var branches = cn.Query<TOBPBranchInfo>(sql2).ToArray();
                foreach (var branch in branches)
                {
                    if (branch.app_poi_code == null)
                    {
                        branch.app_poi_code = "";
                    }
                }
                return branches;
            }
        }

        /// <summary>
        /// Builds one SQL batch in this order: inserts, then updates, then a bulk clear for deleted
        /// branches. The batch runs in a single transaction, so either every change lands or none
        /// does. A request with nothing to do returns success without touching the database.
        /// </summary>
        public Ixdenex.TOBPService.Client.Abstracts.AjaxResult UpdateMeituanBranches(TOBPBranchInfoUpdateRequest request)
        {
            StringBuilder sql = new StringBuilder();
            var parms = new DynamicParameters();
            // paramIndex is shared by both loops and rises once per row. For example, two inserts
            // and one update pass indexes 1, 2 and 3 to AddParam, whose returned text is appended
            // into the SQL in place of a literal value.
            int paramIndex = 0;
            if (request.Insert != null)
            {
                for (int i = 0; i < request.Insert.Length; i++)
                {
                    var item = request.Insert[i];
                    paramIndex++;
                    // branch_no and app_poi_code are trimmed without a null check, so every insert
                    // item needs both values set.
                    sql.Append("INSERT INTO TOBP_T_CFG_MEITUAN (branch_no,app_poi_code) VALUES (")
                        .Append(AddParam(parms, "branch_no", item.branch_no.Trim(), paramIndex))
                        .Append(",")
                        .Append(AddParam(parms, "app_poi_code", item.app_poi_code.Trim(), paramIndex))
                        .Append(")")
                        .AppendLine();
                }
            }
            if (request.Update != null)
            {
                foreach (var item in request.Update)
                {
                    paramIndex++;
                    // An update matches on branch_no only. When no row has that branch_no, the
                    // statement changes nothing and raises no error.
                    sql.Append("UPDATE TOBP_T_CFG_MEITUAN SET app_poi_code=")
                        .Append(AddParam(parms, "app_poi_code", item.app_poi_code.Trim(), paramIndex))
                        .Append(" WHERE branch_no = ")
                        .Append(AddParam(parms, "branch_no", item.branch_no.Trim(), paramIndex))
                        .AppendLine();
                }
            }
            if (request.DeleteBranches != null)
            {
                // An empty delete array adds no statement. A request whose arrays are all empty or
                // null therefore reaches the early success below.
                if (request.DeleteBranches.Length != 0)
                {
                    // Deleted branches keep their row: one statement sets app_poi_code, box_price
                    // and box_num to null for every listed branch_no. Dapper expands the array
                    // parameter into the in list.
                    parms.Add("delete_branches", request.DeleteBranches, null, ParameterDirection.Input, null);
                    sql.AppendLine(@"UPDATE TOBP_T_CFG_MEITUAN SET 
          app_poi_code=null,
          box_price=null, 
          box_num=null 
 WHERE branch_no in @delete_branches");
                }
            }
            // Nothing was requested, so no connection is opened.
            if (sql.Length == 0)
            {
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            try
            {
                using (var cn = GetConnection())
                {
                    // The connection is opened explicitly because BeginTransaction needs an open
                    // connection. Dapper is then given the transaction so the whole batch runs
                    // inside it.
                    cn.Open();
                    using (var tran = cn.BeginTransaction())
                    {
                        cn.Execute(sql.ToString(), parms, tran);
                        // If Execute throws, Commit is skipped and disposing the transaction rolls
                        // the batch back. The catch then logs the error and returns its message.
                        tran.Commit();
                    }
                }

                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(UpdateMeituanBranches)}]发生异常", ex);
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateFaild(ex.Message);
            }
        }

        #endregion



        #region Option

        /// <summary>
        /// The option lookup helpers return the stored text, or its parsed number, when the key is
        /// present, and the default otherwise. Keys are typed object and cast to string, so a key
        /// of any other type throws InvalidCastException.
        /// </summary>
        private static string GetValue(Dictionary<string,string> options, object key, object defaultVal)
        {
            string result;
            if(options.TryGetValue((string)key,out result)){
                return result;
            }
            return (string)defaultVal;
        }

        /// <summary>
        /// The int overload also falls back to the default when the stored text does not parse. For
        /// example, a stored "abc" with default 5 gives 5.
        /// </summary>
        private static int GetValue(Dictionary<string, string> options, object key, int defaultVal)
        {
            string result;
            if (options.TryGetValue((string)key, out result))
            {
                int i32t;
                if(int.TryParse(result,out i32t)){
                    return i32t;
                }
            }
            return defaultVal;
        }

        /// <summary>
        /// The long overload works like the int overload but with a wider range. A stored
        /// "12345678901" parses here even though it is too large for an int.
        /// </summary>
        private static long GetValue(Dictionary<string, string> options, object key, long defaultVal)
        {
            string result;
            if (options.TryGetValue((string)key, out result))
            {
                long i64t;
                if (long.TryParse(result, out i64t))
                {
                    return i64t;
                }
            }
            return defaultVal;
        }

        public AjaxResult<MeituanClientOptions> LoadOptions(TOBPBranchInfo branch)
        {
            // The tenant id is read from the branch only to pass it on. LoadOptions(string) does
            // not use it in its queries.
            return LoadOptions(branch.tenant_id);
        }

        public AjaxResult<Dictionary<string, MeituanClientOptions>> LoadAllOptions(TOBPBranchInfo[] branches)
        {
            // Tenant ids are collected only to call the array overload, which reads a single
            // option set whatever the ids are.
            return LoadAllOptions(branches.Select(t => t.tenant_id).ToArray());
        }

        /// <summary>
        /// The returned dictionary has exactly one entry, keyed by string.Empty, whatever ids are
        /// passed in. Callers must look options up by the empty key, not by their tenant ids.
        /// </summary>
        public AjaxResult<Dictionary<string, MeituanClientOptions>> LoadAllOptions(string[] tenantIdArray)
        {
            //对于美团端，都是使用默认的租户编号进行读取
            var result = LoadOptions(string.Empty);
            // A failed load becomes a failed result of the dictionary type, carrying the same
            // message.
            if (!result.Succed)
            {
                return AjaxResult.CreateFaild<Dictionary<string, MeituanClientOptions>>(result.Message);
            }
            return AjaxResult.CreateSucced(new Dictionary<string, MeituanClientOptions> { { string.Empty, result.Data } });
        }

        /// <summary>
        /// Reads the options from two stores. The listed keys come from SysOption for this
        /// ProductType over one connection. Four more keys come one by one through GlobalHelper and
        /// DbExecutor. Any exception becomes a failed result with its message, and nothing is
        /// logged.
        /// </summary>
        public AjaxResult<MeituanClientOptions> LoadOptions(string tenantId)
        {
            try
            {
                var result = new MeituanClientOptions();
                Dictionary<string, string> options;
                using (var cn = GetConnection())
                {
                    // The connection is cast to SqlConnection, so GetConnection must supply a SQL
                    // Server connection here or the cast throws and the load fails.
                    options = SysOption.GetSysOptions((SqlConnection)cn, ProductType, new string[] 
                    {
                        SysOptions.AutoSync,
                        SysOptions.AutoMapByUpc,
                        SysOptions.AutoSyncStock,
                        SysOptions.AutoShelfWhenHasStock,
                        SysOptions.AutoSyncPrice,
                        SysOptions.AutoSyncPriceType,
                        SysOptions.AutoSyncSpecPrice,
                        SysOptions.ExcludeClassesOnStockSync,
                        SysOptions.UpdateStockForJointVentureItems,
                        SysOptions.StockCountForJointVentureItems
                    });
                }
                // A missing key falls back to a default. A flag is on only when its stored text
                // equals SysOption.BoolOn. AutoSyncStock is the one flag here whose default is
                // SysOption.BoolOn, so it counts as on when the key is absent.
                result.AutoSync = GetValue(options, SysOptions.AutoSync, SysOption.BoolOff) == SysOption.BoolOn;
                result.AutoMapByUpc = GetValue(options, SysOptions.AutoMapByUpc, SysOption.BoolOff) == SysOption.BoolOn;
                result.AutoSyncStock = GetValue(options, SysOptions.AutoSyncStock, SysOption.BoolOn) == SysOption.BoolOn;
                result.AutoShelfWhenHasStock = GetValue(options, SysOptions.AutoShelfWhenHasStock, SysOption.BoolOff) == SysOption.BoolOn;
                result.UpdateStockForJointVentureItems = GetValue(options, SysOptions.UpdateStockForJointVentureItems, SysOption.BoolOff) == SysOption.BoolOn;
                // A missing joint-venture stock count falls back to the text "1000", and a missing
                // price type falls back to "1". Both values stay strings.
                result.StockCountForJointVentureItems = GetValue(options, SysOptions.StockCountForJointVentureItems, "1000");
                result.AutoSyncPrice = GetValue(options, SysOptions.AutoSyncPrice, SysOption.BoolOff) == SysOption.BoolOn;
                result.AutoSyncPriceType = GetValue(options, SysOptions.AutoSyncPriceType, "1");
                result.AutoSyncSpecPrice = GetValue(options, SysOptions.AutoSyncSpecPrice, SysOption.BoolOff) == SysOption.BoolOn;
                result.ExcludeClassesOnStockSync = GetValue(options, SysOptions.ExcludeClassesOnStockSync, "");
                // These four values are read from a separate store through GlobalHelper, not from
                // the options dictionary filled above. Each read has its own default, for example
                // "2" for AutoWriteOffSaleMan.
                result.ExcludeClassesOnPriceSync = GlobalHelper.GetMiddleSysOptionValue(DbExecutor, SysOptions.ExcludeClassesOnPriceSync, "");
                result.AutoWriteOffSaleMan = GlobalHelper.GetMiddleSysOptionValue(DbExecutor, SysOptions.AutoWriteOffSaleMan, "2");
                result.AutoWriteOffOrder = GlobalHelper.GetMiddleSysOptionValue(DbExecutor, SysOptions.AutoWriteOffOrder, SysOption.BoolOff) == SysOption.BoolOn;
                result.AutoWriteOffItemNoWhenRefundNoItem= GlobalHelper.GetMiddleSysOptionValue(DbExecutor, SysOptions.AutoWriteOffItemNoWhenRefundNoItem, string.Empty);
                return AjaxResult.CreateSucced(result);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<MeituanClientOptions>(ex.Message);
            }
        }

        /// <summary>
        /// tenantId is not used: every option goes to the shared store for ProductType. The flags
        /// are saved together through SysOption first, and only after that succeeds are the four
        /// GlobalHelper values written, one call each.
        /// </summary>
        public AjaxResult SaveOptions(string tenantId, MeituanClientOptions options)
        {
            Dictionary<string, string> syncOptions =new Dictionary<string, string>(); 
            syncOptions.Add(SysOptions.AutoSync, options.AutoSync ? SysOption.BoolOn : SysOption.BoolOff);
            // AutoSyncOrder is stored with the same value as AutoSync, so one switch in the
            // options controls both keys. LoadOptions does not read AutoSyncOrder back.
            syncOptions.Add("AutoSyncOrder", options.AutoSync ? SysOption.BoolOn : SysOption.BoolOff);
            syncOptions.Add(SysOptions.AutoMapByUpc, options.AutoMapByUpc ? SysOption.BoolOn : SysOption.BoolOff);
            syncOptions.Add(SysOptions.AutoSyncStock, options.AutoSyncStock ? SysOption.BoolOn : SysOption.BoolOff);
            syncOptions.Add(SysOptions.AutoShelfWhenHasStock, options.AutoShelfWhenHasStock ? SysOption.BoolOn : SysOption.BoolOff);
            syncOptions.Add(SysOptions.UpdateStockForJointVentureItems, options.UpdateStockForJointVentureItems ? SysOption.BoolOn : SysOption.BoolOff);
            syncOptions.Add(SysOptions.StockCountForJointVentureItems, options.StockCountForJointVentureItems);
            syncOptions.Add(SysOptions.ExcludeClassesOnStockSync, options.ExcludeClassesOnStockSync);
            syncOptions.Add(SysOptions.AutoSyncPrice, options.AutoSyncPrice ? SysOption.BoolOn : SysOption.BoolOff);
            // A null or empty price type is stored as SysOption.DecimalDefaultValue1 rather than
            // as empty text.
            syncOptions.Add(SysOptions.AutoSyncPriceType, string.IsNullOrEmpty(options.AutoSyncPriceType) ? SysOption.DecimalDefaultValue1 : options.AutoSyncPriceType);
            syncOptions.Add(SysOptions.AutoSyncSpecPrice, options.AutoSyncSpecPrice ? SysOption.BoolOn : SysOption.BoolOff);
            try
            {
                // A failure here returns early, so none of the GlobalHelper values below are
                // written. Exceptions from those later calls are not caught in this method and
                // reach the caller.
                SysOption.SetSysOption(DbExecutor, null, ProductType, syncOptions);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild(ex.Message);
            }
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor,
                    SysOptions.CategoryMeituan,
                    SysOptions.ExcludeClassesOnPriceSync,
                    string.Empty,
                    options.ExcludeClassesOnPriceSync);             //价格同步排除物品类别
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor,
                    SysOptions.CategoryMeituan,
                    SysOptions.AutoWriteOffSaleMan,
                    "2",
                    options.AutoWriteOffSaleMan);
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor,
                    SysOptions.CategoryMeituan,
                    SysOptions.AutoWriteOffOrder,
                    SysOption.BoolDefaultValue1,
                    options.AutoWriteOffOrder? SysOption.BoolOn : SysOption.BoolOff);             //审核时核销订单
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor,
                    SysOptions.CategoryMeituan,
                    SysOptions.AutoWriteOffItemNoWhenRefundNoItem,
                    string.Empty,
                    options.AutoWriteOffItemNoWhenRefundNoItem);             // 无退款物品时自动核销

            // Success is returned once every write has run without throwing.
            return AjaxResult.CreateSucced();
        }




        #endregion

        #region 同步过程

        public AjaxResult SetBranchInitialized(TOBPBranchInfo branch, bool initialized)
        {
            // The flag is stored in TOBP_CFG_INFO under INFOTYPE 3 and keyed by branch_no, as the
            // text produced by CAST of the bool parameter. The batch inserts first and runs the
            // UPDATE only when the INSERT did not report exactly one row. The insert sets
            // CreatedOn and the update sets ModifiedOn.
            string sql = @"INSERT INTO TOBP_CFG_INFO(INFO_NAME,INFOTYPE,INFO_CONTENT,CreatedOn) VALUES(@branchNo,3,CAST(@initialized as varchar),getdate())
 IF @@ROWCOUNT!=1
	 begin 
     UPDATE TOBP_CFG_INFO SET INFO_CONTENT=CAST(@initialized as varchar),ModifiedOn=GETDATE() WHERE INFO_NAME=@branchNo  AND INFOTYPE=3 
	 end";
            try
            {
                using (var cn = GetConnection())
                {
                    // Database errors are logged and returned as a failed result with the
                    // exception message.
                    cn.Execute(sql, new { branchNo = branch.branch_no, initialized = initialized });
                }
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(SetBranchInitialized)}]发生数据库异常", ex);
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// 尝试查询出Spu编号对应的Sku列表.
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="spucodes"></param>
        public AjaxResult<Dictionary<string, string[]>> TryGetSkuCodeBySpuCodes(IDbConnection cn, TOBPBranchInfo branch, string[] spucodes)
        {
            // Forwards to the base lookup, adding SysOptions.CategoryMeituan as the category
            // argument.
            return TryGetSkuCodeBySpuCodes(cn, branch, SysOptions.CategoryMeituan, spucodes);
        }

        /// <summary>
        /// Returns one page of the branch's mapped SKUs that are not yet linked, together with
        /// their SPU records and the total count. All three come from the result sets of a single
        /// batch.
        /// </summary>
        public AjaxResult<PaggedResult<TOBPTempSku>> GetUnmatchedItems(TOBPBranchInfo branch, int pageIndex, int take)
        {
            // pageIndex is zero-based. For example, pageIndex 2 with take 20 skips 40 rows and
            // fetches rows 41 to 60 in spu_com_no order.
            int skip = pageIndex * take;
            // A row counts as unmatched when its spu_com_no has no link row, or when its SPU is
            // linked but its sku_code appears in no link row. The count repeats the same filter,
            // so the pages and the total agree. skip and take are integers written into the text
            // by string.Format.
            var sql = string.Format(@"
 WITH MAP_TEMP AS 
(SELECT  * FROM TOBP_TMP_MT_SKU_MAP WHERE branch_no = @branch_no AND product_type= @product_type)
select * from MAP_TEMP
WHERE spu_com_no not in (select spu_com_no from TOBP_T_INFO_MATERIAL_LINK WITH (NOLOCK)) 
OR (spu_com_no in (select spu_com_no from TOBP_T_INFO_MATERIAL_LINK WITH (NOLOCK)) and sku_code NOT IN (select distinct sku_code from TOBP_T_INFO_MATERIAL_LINK WITH (NOLOCK))) 
order by spu_com_no offset ({0}) row
fetch next {1} rows only;
select * from dbo.TigerMeituan_TempSpu WITH (NOLOCK) where com_no in (select spu_com_no from TOBP_TMP_MT_SKU_MAP WHERE branch_no = @branch_no AND product_type= @product_type);WITH MAP_TEMP AS 
(SELECT * FROM TOBP_TMP_MT_SKU_MAP WHERE branch_no = @branch_no  AND product_type= @product_type)
select count(0) from MAP_TEMP
WHERE spu_com_no not in (select spu_com_no from TOBP_T_INFO_MATERIAL_LINK WITH (NOLOCK)) 
OR (spu_com_no in (select spu_com_no from TOBP_T_INFO_MATERIAL_LINK WITH (NOLOCK)) and sku_code NOT IN (select distinct sku_code from TOBP_T_INFO_MATERIAL_LINK WITH (NOLOCK)))", skip, take, take);
            TOBPTempSku[] data;
            Dictionary<long, TOBPTempSpu> map;
            int totalCount = 0;
            try
            {
                using (var cn = GetConnection())
                {
                    // The three reads must follow the batch's result order: page rows, then SPUs,
                    // then the count.
                    using (var reader = cn.QueryMultiple(sql, new { branch.branch_no, product_type = SysOptions.CategoryMeituan }, null, null, System.Data.CommandType.Text))
                    {
                        data = reader.Read<TOBPTempSku>().ToArray();
                        // ToDictionary throws on a duplicate com_no. The catch below turns that
                        // into a logged, failed result.
                        map = reader.Read<TOBPTempSpu>().ToDictionary(x => x.com_no, x => x);
                        totalCount = reader.Read<int>().FirstOrDefault();
                    }
                }
                // A page past the end, where rows exist but this page is empty, restarts at page 0
                // with the same size. For example, asking for page 5 with 30 rows and take 20
                // returns page 0, and PageIndex reports 0.
                if(totalCount > 0 && data.Length == 0)
                {
                    return GetUnmatchedItems(branch, 0, take);
                }
                foreach (TOBPTempSku item in data)
                {
                    try
                    {
                        // Each SKU must find its SPU in the second result set. A missing key
                        // throws, and the new exception message names both codes so the log shows
                        // which row failed.
                        var spu = map[item.spu_com_no];
                        item.SPU = spu;
                        // A sku_code of "-" is cleared to empty text before the row is returned.
                        if (item.sku_code == "-")
                            item.sku_code = "";
                    }
                    catch
                    {
                        throw new Exception($"未找到查询Sku编号(编号:{item.sku_code})对应的Spu记录(编号：{item.spu_com_no})");
                    }
                }
                // The page count rounds up. For example, 45 rows with take 20 gives 45 / 20 = 2,
                // plus 1 for the 5 leftover rows, so 3 pages.
                var pageCount = totalCount / take + (totalCount % take > 0 ? 1 : 0);
                PaggedResult<TOBPTempSku> result = new PaggedResult<TOBPTempSku>
                {
                    Data = data,
                    TotalCount = totalCount,
                    PageIndex = pageIndex,
                    TotalPage = pageCount
                };
                return AjaxResult.CreateSucced(result);
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(GetUnmatchedItems)}]发生异常", ex);
                return AjaxResult.CreateFaild<PaggedResult<TOBPTempSku>>(ex.Message);
            }
        }

        public AjaxResult<bool> HasUnMatchedMeituanItems(TOBPBranchInfo branch)
        {
            // The query returns one count, and the method reports true when that count is above
            // zero. Query errors are logged and returned as a failed result.
            string sql = @"WITH map_temp AS 
(
SELECT * FROM TOBP_TMP_MT_SKU_MAP WHERE BRANCH_NO = @branch_no
)
SELECT COUNT(0) FROM temp_mapping WHERE spu_com_no in ( select spu_com_no from map_temp) and spu_com_no not in (select spu_com_no from TOBP_T_INFO_MATERIAL_LINK WITH (NOLOCK))";
            try
            {
                using (var cn = GetConnection())
                {
                    var hasAny = cn.Query<int>(sql, new { branch_no = branch.branch_no }).FirstOrDefault();
                    return AjaxResult.CreateSucced(hasAny > 0);
                }
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(HasUnMatchedMeituanItems)}]发生异常", ex);
                return AjaxResult.CreateFaild<bool>(ex.Message);
            }
        }

        /// <summary>
        /// 更新门店的物品同步状态
        /// </summary>
        public AjaxResult UpdateItemSyncStatus(TOBPBranchInfo branch, string item_sync_info_json)
        {
            // Overwrites ITEM_SYNC_INFO with the given JSON text for the branch. A branch_no with
            // no row changes nothing and still returns success.
            string sql = "UPDATE TOBP_T_CFG_MEITUAN SET ITEM_SYNC_INFO=@item_sync_info WHERE branch_no = @branch_no";
            try
            {
                using (var cn = GetConnection())
                {
                    cn.Execute(sql, new { branch_no = branch.branch_no, item_sync_info =  item_sync_info_json});
                }
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(UpdateItemSyncStatus)}]发生异常", ex);
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// 更新门店的订单同步点
        /// </summary>
        public AjaxResult UpdateOrderSyncPoint(TOBPBranchInfo branch, string order_sync_point)
        {
            // Overwrites ORDER_SYNC_POINT for the branch in the same way. The value is stored as
            // given, without any parsing here.
            string sql = "UPDATE TOBP_T_CFG_MEITUAN SET ORDER_SYNC_POINT=@order_sync_point WHERE branch_no = @branch_no";
            try
            {
                using (var cn = GetConnection())
                {
                    cn.Execute(sql, new { branch_no = branch.branch_no, order_sync_point= order_sync_point });
                }
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(UpdateOrderSyncPoint)}]发生异常", ex);
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateFaild(ex.Message);
            }
        }



        public AjaxResult InsertSyncItems(TOBPBranchInfo branch, List<TOBPTempSpu> items, bool ClearPrevs)
        {
            // Forwards to the base insert with the category added. ClearPrevs is passed through
            // unchanged.
            return InsertSyncItems(branch, SysOptions.CategoryMeituan, items, ClearPrevs);
        }

        public AjaxResult<TOBPTempSpu[]> GetNoSpuItems(TOBPBranchInfo branch, long minComNo, int maxRows)
        {
            // Forwards to the base query with the category added. minComNo and maxRows keep
            // whatever meaning the base gives them.
            return GetNoSpuItems(branch, SysOptions.CategoryMeituan, minComNo, maxRows);
        }
        public AjaxResult InsertDownloadReparedMeituanItems(TOBPBranchInfo branch, string batch_no)
        {
            // Runs the stored procedure inside a transaction on a connection opened here. The
            // handled-map table name is built from the category and branch_no. For example, branch
            // 001 gives TOBP_TMP_{category}_SKUMAP_HANDLED_001.
            string sql = "dbo.P_TOBP_WEB_Material_Sales_UpdateBySkuMap";
            try
            {
                using (var cn = GetConnection())
                {
                    cn.Open();
                    using (var tran = cn.BeginTransaction())
                    {
                        cn.Execute(sql, new { branch_no = branch.branch_no, batch_no = batch_no, product_type = SysOptions.CategoryMeituan, tbl_map_handled_name = $"TOBP_TMP_{SysOptions.CategoryMeituan}_SKUMAP_HANDLED_{branch.branch_no}" }, tran, null, CommandType.StoredProcedure);
                        tran.Commit();
                    }
                }
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                // The log repeats every argument value, including the built table name, so the
                // failing call can be rerun by hand.
                Logger?.Error($@"[{nameof(MeituanDbProvider)}.{nameof(InsertDownloadReparedMeituanItems)}]执行P_TOBP_WEB_Material_Sales_UpdateBySkuMap异常.{Environment.NewLine}branch_no=@{branch.branch_no},batch_no=@{batch_no}, product_type=@{SysOptions.CategoryMeituan}, tbl_map_handled_name=@{$"TOBP_TMP_{SysOptions.CategoryMeituan}_SKUMAP_HANDLED_{branch.branch_no}"}", ex);
                return AjaxResult.CreateFaild(ex.Message);
            }

        }

        public AjaxResult<TOBPAutoMapInfo[]> GetAutoMapableSkus(TOBPBranchInfo branch, long minComNo, int maxRows)
        {
            // A maxRows of 0 or less removes the TOP limit, and a minComNo of 0 or less removes
            // the lower bound. For example, minComNo 500 and maxRows 100 return the next 100 rows
            // with spu_com_no above 500, in ascending order. Callers can page by passing the last
            // spu_com_no they received.
            string topStmt = maxRows <= 0 ? "" : $"top {maxRows}";
            string sinceStmt = minComNo <= 0 ? "" : "AND spu_com_no > @last_local_com_no";
            // The join compares app_food_code under the Chinese_PRC_CI_AS collation, so food codes
            // that differ only in letter case still match a portion.
            string sql = string.Format(@"SELECT {0} spu_com_no,branch_no,a.app_food_code as portion_sku_no,a.food_name ,b.Name,unum as portion_upc,uprice as price,b.DeadlineDate,b.skuID FROM TOBP_TMP_MT_SKU_MAP a
inner join TOBP_T_INFO_MATERIAL_PORTION b with(nolock) on a.app_food_code COLLATE Chinese_PRC_CI_AS = b.portion_sku_no 
WHERE branch_no = @branch_no AND product_type=@product_type  {1} 
ORDER BY spu_com_no ASC", topStmt, sinceStmt);
            try
            {
                using (var cn = GetConnection())
                {
                    // last_local_com_no is always passed as a parameter, even when the filter text
                    // does not reference it.
                    return AjaxResult.CreateSucced(cn.Query<TOBPAutoMapInfo>(sql, new { branch_no = branch.branch_no, product_type = SysOptions.CategoryMeituan, last_local_com_no = minComNo }).ToArray());
                }
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(GetAutoMapableSkus)}]发生异常", ex);
                return AjaxResult.CreateFaild<TOBPAutoMapInfo[]>(ex.Message);
            }
        }


        public AjaxResult StartUploadStockAndPrice(TOBPBranchInfo branch)
        {
            // The start of the upload is handed to a stored procedure, with the branch and
            // category as its only inputs.
            string sql = @"EXEC [P_TOBP_WEB_Material_Sales_StartUploadStockAndPrice] @branch_no=@branch_no,@product_type=@product_type";
            try
            {
                using (var cn = GetConnection())
                {
                    cn.Execute(sql, new { branch_no = branch.branch_no, product_type = SysOptions.CategoryMeituan });
                }
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(StartUploadStockAndPrice)}]发生异常", ex);
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateFaild(ex.Message);
            }
        }

        #endregion

        #region 库存上传过程


        /// <summary>
        /// Builds the branch's realtime stock for upload and records the sync point it was built
        /// at. It returns true without doing any work when the newest point equals the numbers
        /// passed in, unless forceFullSync is set.
        /// </summary>
        public bool PrepareMeituanBranchStockForUpload(TOBPBranchInfo branch, string excludeCls, bool forceFullSync, int inout_sheet_no, int saleflow_com_no)
        {
            using (var cn = GetConnection())
            {
                StockSyncPoint newest;
                try
                {
                    // First throws when the view returns no rows. That case is caught, logged and
                    // reported as false.
                    newest = cn.Query<StockSyncPoint>("SELECT top 1 * FROM TOBP_V_RECENT_STOCK_SYNC_POINT").First();
                }
                catch (Exception ex1)
                {
                    Logger?.Error($@"[{nameof(MeituanDbProvider)}.{nameof(PrepareMeituanBranchStockForUpload)}]尝试获取最新库存同步基准点失败.", ex1);
                    return false;
                }
                // For example, if the caller passes 120 and 88 and the view is also at 120 and 88,
                // nothing is new and the method returns true. Any difference, or forceFullSync,
                // rebuilds the stock.
                if (!forceFullSync && newest.InoutflowNo == inout_sheet_no && newest.SaleflowNo == saleflow_com_no)
                {
                    //已上传过这两个数据
                    return true;
                }

                // The caller's numbers, not the newest ones, are passed to GenerateRealtimeStock.
                // The newest numbers are what gets saved afterwards.
                var result = GenerateRealtimeStock(cn, branch, SysOptions.CategoryMeituan, forceFullSync, inout_sheet_no, saleflow_com_no, excludeCls);
                if (result.Succed)
                {
                    //生成完成后将刚刚获取的值保存到本地库中
                    try
                    {
                        // The new point is written with app_poi_code as source_branch_no.
                        // SaveSyncedStockRecords later reads the newest row for this branch_no by
                        // job_time. An insert failure is ignored, and the generation result is
                        // still returned.
                        cn.Execute("insert into TOBP_TMP_STOCK_SYNC_POINT (branch_no,source_branch_no,inout_sheet_no,saleflow_com_no,job_time) values (@branch_no,@source_branch_no,@inout_sheet_no,@saleflow_com_no,getdate())", new
                        {
                            branch_no = branch.branch_no,
                            source_branch_no = branch.app_poi_code,
                            inout_sheet_no = newest.InoutflowNo,
                            saleflow_com_no = newest.SaleflowNo
                        });
                    }
                    catch
                    {
                    }
                    // The branch object carries the newest point back to the caller, whether or
                    // not the insert above succeeded.
                    branch.inout_sheet_no = newest.InoutflowNo;
                    branch.saleflow_com_no = newest.SaleflowNo;
                }
                return result.Succed;
            }
        }

        public AjaxResult PrepareMeituanBranchPriceForUpload(IDbConnection cn, TOBPBranchInfo branch, MeituanClientOptions options)
        {
            // Writes one price sync point row with zero sheet and flow numbers. With toScope 0,
            // only the scope and its category are stored. With toScope 1, the filter type and the
            // include and exclude columns are filled as well.
            string sql = @"IF @toScope=0 
begin 
insert into TOBP_TMP_PRICE_SYNC_POINT (branch_no,source_branch_no,inout_sheet_no,saleflow_com_no,to_scope,to_scope_cata,job_time) values (@branch_no,@source_branch_no,0,0,@toScope,@toScopeCata,getdate());
END
ELSE 
BEGIN
insert into TOBP_TMP_PRICE_SYNC_POINT (branch_no,source_branch_no,inout_sheet_no,saleflow_com_no,to_scope,to_scope_cata,to_scope_filter_type,to_scope_include_cata,to_scope_exclude_cata,job_time) values (@branch_no,@source_branch_no,0,0,@toScope,@toScopeCata,@toScopeFilterType,@toScopeIncludeCata,@toScopeExcludeCata,getdate());
end
";
            string filterStmt = "";
            sql = string.Format(sql, options.AutoSyncPriceType, filterStmt, filterStmt);
            try
            {
                // toScope is 1 when AutoSyncSpecPrice is on and 0 otherwise. The excluded price
                // classes go into to_scope_cata, and source_branch_no receives the category value.
                // The caller's connection is used and left open.
                cn.Execute(sql, new { branch_no = branch.branch_no, source_branch_no = SysOptions.CategoryMeituan, toScope = options.AutoSyncSpecPrice ? 1 : 0, toScopeCata = options.ExcludeClassesOnPriceSync, toScopeFilterType = options.AutoSyncPriceType, toScopeIncludeCata = filterStmt, toScopeExcludeCata = filterStmt });
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(PrepareMeituanBranchPriceForUpload)}]发生异常", ex);
                return Ixdenex.TOBPService.Client.Abstracts.AjaxResult.CreateFaild(ex.Message);
            }
        }

        public AjaxResult<SkuStockInfo[]> QueryInventoryChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls)
        {
            // Forwards to the base query on the caller's connection, adding the category.
            return QueryInventoryChangedList(cn, branch, SysOptions.CategoryMeituan, excludeCls);
        }

        public AjaxResult<SkuPriceInfo[]> QueryPriceChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls)
        {
            // Forwards to the base price query on the caller's connection, adding the category.
            return QueryPriceChangedList(cn, branch, SysOptions.CategoryMeituan, excludeCls);
        }

        /// <summary>
        /// Marks synced SKUs by copying each matching row's tmp_stock into last_sync_stock, stamped
        /// with the branch's newest stock sync point. Everything runs in one batch on the caller's
        /// connection. An empty list returns success without running any SQL.
        /// </summary>
        public AjaxResult SaveSyncedStockRecords(IDbConnection cn, TOBPBranchInfo branch, List<SpuStockSync> syncedRecords)
        {
            if (syncedRecords.Count == 0)
           {
                return AjaxResult.CreateSucced();
            }
            // The batch opens its own transaction, so reading the point and running the update
            // commit together. When the branch has no sync point row, both variables stay NULL and
            // that NULL is what gets stamped.
            var sql = new StringBuilder(@"
DECLARE @inout_sheet_no int, @saleflow_com_no int;
BEGIN TRANSACTION;
SELECT top 1 @inout_sheet_no= inout_sheet_no, @saleflow_com_no=saleflow_com_no FROM TOBP_TMP_STOCK_SYNC_POINT WHERE branch_no = @branch_no ORDER BY job_time DESC;
UPDATE TOBP_TMP_MT_SKU_STOCK SET last_sync_inout_sheet_no=@inout_sheet_no,last_sync_saleflow_com_no=@saleflow_com_no,last_sync_stock=tmp_stock WHERE sku_code IN (");

            // i only decides whether a comma goes before a code, producing a list such as
            // 'A1','B2'. SKU codes from every record are collected into one IN list.
            int i = 0;
            foreach (var sync in syncedRecords)
            {
                foreach (var skuitem in sync.skus)
                {
                    if (i == 0)
                    {
                        // Codes are trimmed, and single quotes are doubled so each code stays
                        // inside its own string literal in the SQL text.
                        sql.Append(string.Format("'{0}'", skuitem.sku_id.Trim().Replace("'", "''"), skuitem.stock));
                    }
                    else
                    {
                        sql.Append(",");
                        sql.Append(string.Format("'{0}'", skuitem.sku_id.Trim().Replace("'", "''"), skuitem.stock));
                    }
                    i++;
                }
            }
            sql.Append(");");
            sql.AppendLine();
            sql.Append("COMMIT TRANSACTION;");
            try
            {
                // The timeout is 20000 seconds, because Dapper's commandTimeout argument is
                // measured in seconds. No transaction object is passed; the batch manages its own.
                cn.Execute(sql.ToString(), new { branch_no = branch.branch_no, product_type = SysOptions.CategoryMeituan }, null, 20000);
                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                // The log includes the full built SQL, so the exact list of codes can be checked
                // afterwards.
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(SaveSyncedStockRecords)}]发生异常.SQL:{sql.ToString()}", ex);
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// Follows the same pattern as the stock version, but against TOBP_TMP_MT_SKU_PRICE and the
        /// newest price sync point, copying uprice into last_sync_price.
        /// </summary>
        public AjaxResult SaveSyncedPriceRecords(IDbConnection cn, TOBPBranchInfo branch, List<SpuPriceSync> syncedRecords)
        {
            if (syncedRecords.Count == 0)
            {
                return AjaxResult.CreateSucced();
            }
            // Price sync points written by PrepareMeituanBranchPriceForUpload hold 0 for both
            // inout_sheet_no and saleflow_com_no. So 0 is what gets stamped here whenever such a
            // row is the newest for the branch.
            var sql = new StringBuilder(@"
DECLARE @inout_sheet_no int, @saleflow_com_no int;
BEGIN TRANSACTION;
SELECT top 1 @inout_sheet_no= inout_sheet_no, @saleflow_com_no=saleflow_com_no FROM TOBP_TMP_PRICE_SYNC_POINT WHERE branch_no = @branch_no ORDER BY job_time DESC;
UPDATE TOBP_TMP_MT_SKU_PRICE SET last_sync_inout_sheet_no=@inout_sheet_no,last_sync_saleflow_com_no=@saleflow_com_no,last_sync_price= uprice WHERE sku_code IN (");

            int i = 0;
            foreach (var sync in syncedRecords)
            {
                foreach (var skuitem in sync.skus)
                {
                    if (i == 0)
                    {
                        // Quote doubling keeps each code inside its literal, as in the stock
                        // version.
                        sql.Append(string.Format("'{0}'", skuitem.sku_id.Trim().Replace("'", "''"), skuitem.price));
                    }
                    else
                    {
                        sql.Append(",");
                        sql.Append(string.Format("'{0}'", skuitem.sku_id.Trim().Replace("'", "''"), skuitem.price));
                    }
                    i++;
                }
            }
            sql.Append(");");
            sql.AppendLine();
            sql.Append("COMMIT TRANSACTION;");
            try
            {
                // The caller owns cn: this method neither opens nor disposes it, and the batch
                // commits its own transaction.
                cn.Execute(sql.ToString(), new { branch_no = branch.branch_no, product_type = SysOptions.CategoryMeituan }, null, 20000);
                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger?.Error($"[{nameof(MeituanDbProvider)}.{nameof(SaveSyncedPriceRecords)}]发生异常.SQL:{sql.ToString()}", ex);
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        #endregion

        #region 订单处理过程

        public AjaxResult DeleteExpiredPlatformOrders(DateTime maxTime)
        {
            // The order methods from here down all forward to the base class with
            // SysOptions.CategoryMeituan added, so the order storage rules live in TOBPDbProvider.
            return DeleteExpiredPlatformOrders(SysOptions.CategoryMeituan, maxTime);
        }

        public AjaxResult DeleteExpiredPlatformRefundOrders(DateTime maxTime)
        {
            return DeleteExpiredPlatformRefundOrders(SysOptions.CategoryMeituan, maxTime);
        }

        public AjaxResult DeletePlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id)
        {
            return DeletePlatformOrder(cn, branch, SysOptions.CategoryMeituan, order_id);
        }

        /// <summary>
        /// minTime is passed through unchanged. The base method decides which orders count as not
        /// yet saved.
        /// </summary>
        public AjaxResult<TOBPOrder[]> QueryNotSavedOrders(IDbConnection cn, TOBPBranchInfo branch, DateTime minTime)
        {
            return QueryNotSavedOrders(cn, branch, SysOptions.CategoryMeituan, minTime);
        }

        public AjaxResult<TOBPRefundOrder[]> QueryNotSavedRefundOrders(IDbConnection cn, TOBPBranchInfo branch, DateTime minTime)
        {
            return QueryNotSavedRefundOrders(cn, branch, SysOptions.CategoryMeituan, minTime);
        }

        public AjaxResult<TOBPOrder[]> QueryPlatformOrdersByMinTime(IDbConnection cn, TOBPBranchInfo branch, string order_status, DateTime minTime)
        {
            return QueryPlatformOrdersByMinTime(cn, branch, SysOptions.CategoryMeituan, order_status, minTime);
        }

        public AjaxResult<TOBPOrder> GetPlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id)
        {
            return GetPlatformOrder(cn, branch, SysOptions.CategoryMeituan, order_id);
        }

        public AjaxResult<TOBPOrder[]> GetPlatformOrders(IDbConnection cn, TOBPBranchInfo branch, string[] order_ids)
        {
            return GetPlatformOrders(cn, branch, SysOptions.CategoryMeituan, order_ids);
        }
        #endregion

        /// <summary>
        /// Row shape for TOBP_V_RECENT_STOCK_SYNC_POINT. Dapper fills InoutflowNo and SaleflowNo
        /// from columns with the same names, and a property with no matching column keeps the
        /// default 0.
        /// </summary>
        private struct StockSyncPoint
        {
            public int InoutflowNo { get; set; }

            public int SaleflowNo { get; set; }
        }
    }
}
