/*
 * Stores and reads the data behind a sales-platform link for each branch. It creates and patches
 * the link's tables, and it reads and edits branch rows with their tokens and keys. It also loads
 * and saves option flags and prepares or marks stock and price sync batches. Many public methods
 * are one-line overloads that call an inherited method of the same name with an empty string as
 * the extra argument. Methods that make their own connection get it from GetConnection and dispose
 * it. The methods written out here that receive an IDbConnection leave it open for the caller.
 * Errors are logged through Logger when it is set and are returned as failed AjaxResult values;
 * RunDbRepair and PrepareJingDongBranchStockForUpload report through a bool instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dapper;
using System.Data.SqlClient;
using System.Data;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;

using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;


namespace Ixdenex.MiddleWare.Business.TOBP
{
    /// <summary>
    /// Keeps no fields of its own: the connection factory, Logger, ProductType and DbExecutor it
    /// uses all come through the base provider.
    /// </summary>
    public class JingDongDbProvider: TOBPDbProvider, Ixdenex.TOBPService.Client.Abstracts.IJingDongDbProvider
    {

        /// <summary>
        /// Passes the connection factory, logger and product type straight to the base constructor
        /// and does nothing else.
        /// </summary>
        public JingDongDbProvider(Func<IDbConnection> getConnection, ITOBPClientLogger jingdongLogger, ProductType productType) : base(getConnection, jingdongLogger, productType)
        { 
        
        }


        /// <summary>
        /// Runs the base repair first and stops with false if that fails, before opening a
        /// connection. It then runs the statements below in order and stops at the first one that
        /// throws, after logging that statement's text. It returns true only when every step
        /// succeeded.
        /// </summary>
        public override bool RunDbRepair()
        {
            // Order matters here: indexes 0 to 3 are each run on their own, and indexes 4 to 6 are
            // only run together as one batch, and only when the stock table is absent.
            string[] sqlArray = new string[] { 
                "create table jd_branch_tb (id int identity(1, 1) primary key, branch_no varchar(200) not null unique, branch_name varchar(200), shop_id varchar(200), mch_id varchar(200), access_token varchar(2000), refresh_token varchar(2000), referesh_access_token_time datetime, access_expire_time datetime, refresh_expire_time datetime, app_key varchar(2000), app_secret varchar(2000), UNIQUE (shop_id), UNIQUE (mch_id))"
                ,"create table jd_sync_order_master_tb (com_no bigint identity (1,1) primary key, platform_order_id varchar(200) not null, platform_active_time datetime not null, platform_paid_time datetime, platform_order_status varchar(200) not null, platform_order_address varchar(2000), platform_order_buyer varchar(500), platform_order_length int, box_length int not null default(0), branch_no varchar(200) not null, is_passed bit default(0), muster_sheet int, unique (branch_no, platform_order_id))"
                , "create index jd_sync_order_platform_active_time_index on jd_sync_order_master_tb (platform_active_time, branch_no)"
                , "create table jd_sync_port_tb (branch_no varchar(200) not null primary key, order_endtime datetime not null, order_sync_point varchar(200) null, item_sync_info_json varchar(max) null, refund_sync_point varchar(200) null, inout_sheet_no int, saleflow_com_no int)"
                , "create table jd_temp_stock (id int identity(1, 1) primary key, branch_no varchar(200) not null, local_sku_id varchar(200) not null, introducer varchar(200), migic_stock int not null, client_stock int not null, refresh_time datetime not null)"
                , "create index jd_temp_stock_index on jd_temp_stock (local_sku_id, branch_no)"
                , "alter table jd_sync_order_master_tb add applay_for_fill_order_info varchar(200)"
             };

            // When the base repair fails, the early return happens before the try block, so the
            // finally below never sees a connection that was not opened.
            IDbConnection cn = null;
            if (!base.RunDbRepair())
            {
                return false;
            }
            else
            {
                cn = GetConnection();
            }

            // Every step below gets its own try, so the log entry names the exact statement that
            // failed and later statements are not attempted.
            try
            {
                try
                {
                    cn.Execute(sqlArray[0]);
                }
                catch (Exception ex)
                {
                    if (Logger != null) Logger.Error(sqlArray[0], ex);
                    return false;
                }

                try
                {
                    cn.Execute(sqlArray[1]);
                }
                catch (Exception ex)
                {
                    if (Logger != null) Logger.Error(sqlArray[1], ex);
                    return false;
                }

                try
                {
                    cn.Execute(sqlArray[2]);
                }
                catch (Exception ex)
                {
                    if (Logger != null) Logger.Error(sqlArray[2], ex);
                    return false;
                }

                try
                {
                    cn.Execute(sqlArray[3]);
                }
                catch (Exception ex)
                {
                    if (Logger != null) Logger.Error(sqlArray[3], ex);
                    return false;
                }

                try
                {
                    // sysobjects rows with xtype 'U' are user tables, so the count is 1 when
                    // jd_temp_stock already exists and 0 when it does not.
                    string sql = "select count(1) from sysobjects where name = 'jd_temp_stock' and xtype = 'U'";

                    // FirstOrDefault yields 0 for an empty result, so any value other than 1 leads
                    // to creating the table.
                    if (!Dapper.SqlMapper.Query<int>(cn, sql).FirstOrDefault().Equals(1))
                    {
                        // string.Join with start 4 and count 3 joins elements 4, 5 and 6 with CRLF
                        // and sends them as one command: the stock table, its index and the added
                        // order column. All three depend on this single existence check.
                        cn.Execute(string.Join("\r\n", sqlArray, 4, 3));
                    }
                }
                catch (Exception ex)
                {
                    // A failure anywhere in that batch is logged under the text of element 4
                    // alone.
                    if (Logger != null) Logger.Error(sqlArray[4], ex);
                    return false;
                }
 
                return true;
            }
            finally
            {
                if (cn != null) cn.Dispose();
            }
        }
        #region 京东设置

        /// <summary>
        /// Lists branches that have both a branch number and a shop id, sorted by branch number. In
        /// SQL Server a NULL fails the &lt;&gt; '' test, so NULL values in those two columns are
        /// filtered out too. That is why branch_no can be trimmed below without a null check.
        /// </summary>
        public TOBPBranchInfo[] GetJingDongBranches()
        {
            string branchTable;
            string sql;
            IDbConnection cn;

            TOBPBranchInfo[] branches;
            TOBPBranchInfo branch;

            // The table name comes from the inherited GetBranchTableName and is placed into the
            // SQL text itself, because a table name cannot be passed as a parameter.
            branchTable = GetBranchTableName();

            sql = string.Format("select branch_no, branch_name, shop_id from {0} where branch_no <> '' and shop_id <> '' order by branch_no",
                branchTable);

            cn = GetConnection();

            try
            {
                // The loop edits the mapped objects in place: padding is removed from branch_no
                // and branch_name, and a NULL branch_name becomes an empty string.
                branches = cn.Query<TOBPBranchInfo>(sql).ToArray();
                for (int i = 0; i < branches.Length; i++)
                {
                    branch = branches[i];
                    branch.branch_no = branch.branch_no.Trim();
                    branch.branch_name = (branch.branch_name == null ? "" : branch.branch_name.Trim());
                }
            }
            finally
            {
                if (cn != null) cn.Dispose();
            }

            return branches;
        }

        /// <summary>
        /// Returns null when no row matches the branch number. A matched row always has a non-null
        /// branch_no because it equalled the parameter, so it can be trimmed safely.
        /// </summary>
        public TOBPBranchInfo QueryJingDongBranchInfo(string tenantId, string branchNo)
        {
            string branchTable;
            string sql;
            IDbConnection cn;

            branchTable = GetBranchTableName();

            sql = string.Format("select branch_no, branch_name, shop_id from {0} where branch_no = @branch_no  order by branch_no",
                branchTable);

            cn = GetConnection();

            try
            {
                var branch = cn.Query<TOBPBranchInfo>(sql, new { branch_no = branchNo }).FirstOrDefault();
                if (branch != null)
                {
                    branch.branch_no = branch.branch_no.Trim();
                    branch.branch_name = (branch.branch_name == null ? "" : branch.branch_name.Trim());
                }

                return branch;
            }
            finally
            {
                if (cn != null) cn.Dispose();
            }
        }
        
        /// <summary>
        /// Returns every branch with a non-empty number, including its tokens, expiry times and app
        /// key and secret, for an edit screen. Unlike GetJingDongBranches it does not require a
        /// shop id and trims nothing. It only replaces a NULL shop_id with an empty string.
        /// </summary>
        public TOBPBranchInfo[] GetJingDongBranchesForEdit(string tenantId)
        {
            string branchTable;
            string sql;
            IDbConnection cn;

            branchTable = GetBranchTableName();

            sql = string.Format("select branch_no, branch_name, shop_id, access_token, refresh_token, referesh_access_token_time, access_expire_time, refresh_expire_time, app_key, app_secret from {0} where branch_no <> '' order by branch_no",
                branchTable);

            TOBPBranchInfo[] branches;
            
            cn = GetConnection();
            try
            {
                branches = cn.Query<TOBPBranchInfo>(sql).ToArray();
            }
            finally
            {
                if (cn != null) cn.Dispose();
            }

            TOBPBranchInfo branch;
            // This runs after the connection has been disposed, because it only touches the
            // objects already in memory.
            for (int i = 0; i < branches.Length; i++)
            {
                branch = branches[i];
                if (branch.shop_id == null) branch.shop_id = "";
            }

            return branches;
        }
        
        /// <summary>
        /// Builds one SQL batch in this order: an insert for each new branch, an update for each
        /// changed branch, then one delete for the listed branch numbers. It runs the whole batch
        /// inside one transaction, so either all of the changes land or none do. Database errors
        /// come back as a failed result. Bad input in the request, such as a null field, throws
        /// before the try block and reaches the caller.
        /// </summary>
        public AjaxResult UpdateJingDongBranches(TOBPBranchInfoUpdateRequest request)
        {
            StringBuilder transactBuilder;
            DynamicParameters p;
            int paramNameIndex;

            TOBPBranchInfo[] branches;

            TOBPBranchInfo branch;

            transactBuilder = new StringBuilder();
            p = new DynamicParameters();
            // paramNameIndex goes up by one per row across both the insert and update loops and is
            // passed to AddParam with each value. The same prefix is therefore paired with a
            // different index each time: two inserts and then one update use indexes 1, 2 and 3.
            paramNameIndex = 0;

            #region 插入分店资料
            // A null Insert counts as empty. A non-null Insert must really be a TOBPBranchInfo
            // array, or the cast throws.
            branches = request.Insert == null ? new TOBPBranchInfo[]{} : (TOBPBranchInfo[])request.Insert;
            for(int i = 0; i < branches.Length; i ++)
            {
                branch = branches[i];
                paramNameIndex++;

                // Every inserted row needs non-null branch_no, shop_id and mch_id, because each
                // one is trimmed before its parameter is added.
                transactBuilder
                    .Append(@"insert into jd_branch_tb (branch_no, shop_id, mch_id) values (")
                    .Append(AddParam(p, "branch_no", branch.branch_no.Trim(), paramNameIndex))
                    .Append(", ")
                    .Append(AddParam(p, "shop_id", branch.shop_id.Trim(), paramNameIndex))
                    .Append(", ")
                    .Append(AddParam(p, "mch_id", branch.mch_id.Trim(), paramNameIndex))
                    .Append(")")
                    .AppendLine();
            }
            #endregion

            #region 更新分店资料
            // Same handling as Insert: null means no updates, and each row's shop_id, mch_id and
            // branch_no must be non-null.
            branches = request.Update == null ? new TOBPBranchInfo[]{} : (TOBPBranchInfo[])request.Update;
            for (int i = 0; i < branches.Length; i++)
            {
                branch = branches[i];
                paramNameIndex++;

                // Updates find the row by its trimmed branch_no and change only shop_id and
                // mch_id. The branch number itself cannot be renamed this way.
                transactBuilder
                    .Append(@"update jd_branch_tb set shop_id = ")
                    .Append(AddParam(p, "new_shop_id", branch.shop_id.Trim(), paramNameIndex))
                    .Append(", mch_id = ")
                    .Append(AddParam(p, "mch_id", branch.mch_id.Trim(), paramNameIndex))
                    .Append(" where branch_no = ")
                    .Append(AddParam(p, "branch_no", branch.branch_no.Trim(), paramNameIndex))
                    .AppendLine();
            }
            #endregion

            #region 删除分店
            
            // DeleteBranches is added as one list parameter. Dapper expands `in @branch_nos` into
            // one parameter for each element. The delete is only added when the list has at least
            // one element.
            if(request.DeleteBranches != null && ((Array)request.DeleteBranches).Length > 0)
            {
               p.Add("branch_nos", request.DeleteBranches, null, ParameterDirection.Input, null);
               transactBuilder.AppendLine("delete from jd_branch_tb where branch_no in @branch_nos");
            }

            #endregion

            // An empty batch means there is nothing to change, so success is returned without
            // opening a connection.
            if (transactBuilder.Length == 0) return AjaxResult.CreateSucced();

            try
            {
                using (IDbConnection cn = GetConnection())
                {
                    // The connection is opened explicitly because BeginTransaction needs an open
                    // connection.
                    cn.Open();
                    using (IDbTransaction tr = cn.BeginTransaction())
                    {
                        // All statements go out in one Execute call. If any of them throws, Commit
                        // is skipped, and disposing the uncommitted transaction rolls back the
                        // statements that had already run.
                        cn.Execute(transactBuilder.ToString(), p, tr);
                        tr.Commit();
                    }
                }

                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            { 
                if(Logger != null) Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "UpdateBranches"), ex);
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// Returns the stored text for the key, even when it is empty. It falls back to defaultVal
        /// only when the key is missing. Both key and defaultVal are cast to string, so passing a
        /// non-string throws InvalidCastException. Calls below pass a string literal as the
        /// default, so they bind to this overload.
        /// </summary>
        private static string GetValue(Dictionary<string, string> options, object key, object defaultVal)
        {
            string val;
            if (options.TryGetValue((string)key, out val))
            {
                return val;
            }

            return (string)defaultVal;
        }
        /// <summary>
        /// A missing key and an unparsable value are handled the same way: stored "abc" with
        /// default 5 returns 5, and stored "12" returns 12.
        /// </summary>
        private static int GetValue(Dictionary<string, string> options, object key, int defaultVal)
        {
            string val;
            int n;
            if (options.TryGetValue((string)key, out val))
            {
                if (int.TryParse(val, out n)) return n;
            }

            return defaultVal;
        }
        /// <summary>
        /// Works like the int overload but parses to long, so values beyond the int range are
        /// accepted.
        /// </summary>
        private static long GetValue(Dictionary<string, string> options, object key, long defaultVal)
        {
            string val;
            long n;
            if (options.TryGetValue((string)key, out val))
            {
                if (long.TryParse(val, out n)) return n;
            }

            return defaultVal;
        }

        /// <summary>
        /// Loads the options once with an empty tenant and returns them in a dictionary whose only
        /// key is string.Empty. A failed load passes its message through unchanged.
        /// </summary>
        public AjaxResult<Dictionary<string, JingDongClientOptions>> LoadAllOptions(string[] tenantIdArray)
        {
            var singleTenantRes = LoadOptions(string.Empty);

            if (!singleTenantRes.Succed) return AjaxResult.CreateFaild<Dictionary<string, JingDongClientOptions>>(singleTenantRes.Message);

            return AjaxResult.CreateSucced(new Dictionary<string, JingDongClientOptions>() { { string.Empty, singleTenantRes.Data } });
        }

        /// <summary>
        /// Reads options from two places. Product-typed settings come through SysOption on a
        /// SqlConnection, and the price-exclusion and write-off settings come through GlobalHelper
        /// on DbExecutor. A flag is true only when the stored text is exactly "1", so "true" or "
        /// 1" read as false. Any exception, including a failed cast of the connection to
        /// SqlConnection, becomes a failed result.
        /// </summary>
        public AjaxResult<JingDongClientOptions> LoadOptions(string tenantId)
        {
            try
            {
                JingDongClientOptions options = new JingDongClientOptions();
                Dictionary<string, string> dicResult;
                using (IDbConnection cn = GetConnection())
                {
                    // GetConnection must return a SqlConnection here, or the cast throws. The
                    // connection is disposed as soon as the raw values have been read, before any
                    // parsing.
                    dicResult = SysOption.GetSysOptions((SqlConnection)cn, ProductType, "AutoSync"
                    , "AutoMapByUpc"
                    , "AutoSyncStock"
                    , "AutoShelfWhenHasStock"
                    , "AutoSyncPrice", "AutoSyncPriceType"
                    , "AutoSyncSpecPrice"
                    , "ExcludeClassesOnStockSync"
                    , "UpdateStockForJointVentureItems"
                    , "StockCountForJointVentureItems");
                }

                options.AutoSync = GetValue(dicResult, "AutoSync", "0") == "1";
                options.AutoMapByUpc = GetValue(dicResult, "AutoMapByUpc", "0") == "1";
                // Stock sync is the only flag whose default is on: a missing AutoSyncStock key
                // reads as "1" and gives true.
                options.AutoSyncStock = GetValue(dicResult, "AutoSyncStock", "1") == "1";
                options.AutoShelfWhenHasStock = GetValue(dicResult, "AutoShelfWhenHasStock", "0") == "1";
                options.UpdateStockForJointVentureItems = GetValue(dicResult, "UpdateStockForJointVentureItems", "0") == "1";
                // This value stays text, with "0" as its default; it is not parsed as a number.
                options.StockCountForJointVentureItems = GetValue(dicResult, "StockCountForJointVentureItems", "0");

                options.AutoSyncPrice = GetValue(dicResult, "AutoSyncPrice", "0") == "1";
                // A missing price type falls back to "baseprice", the same value SaveOptions
                // writes in place of an empty one.
                options.AutoSyncPriceType = GetValue(dicResult, "AutoSyncPriceType", "baseprice");
                options.AutoSyncSpecPrice = GetValue(dicResult, "AutoSyncSpecPrice", "0") == "1";

                options.ExcludeClassesOnStockSync = GetValue(dicResult, "ExcludeClassesOnStockSync", "");
                // From here on the values are read through DbExecutor from the middle-layer option
                // store, not from the dictionary loaded above.
                options.ExcludeClassesOnPriceSync = GlobalHelper.GetMiddleSysOptionValue(DbExecutor, "ExcludeClassesOnPriceSync", "");

                options.AutoWriteOffSaleMan = GlobalHelper.GetMiddleSysOptionValue(DbExecutor, "JingDongAutoWriteOffSaleMan", "");
                options.AutoWriteOffOrder = GlobalHelper.GetMiddleSysOptionValue(DbExecutor, "JingDongAutoWriteOffOrder", "0") == "1";
                options.AutoWriteOffItemNoWhenRefundNoItem = GlobalHelper.GetMiddleSysOptionValue(DbExecutor, "AutoWriteOffItemNoWhenMaiJiaNoClaimRefund", "");

                return AjaxResult.CreateSucced(options);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<JingDongClientOptions>(ex.Message);
            }
        }

        /// <summary>
        /// Writes each flag as "1" or "0" under the same keys that LoadOptions reads. It also
        /// writes AutoSyncOrder as a copy of AutoSync. If the SysOption write throws, the method
        /// returns a failure before the four middle-layer options are written. Exceptions from
        /// those later writes are not caught here.
        /// </summary>
        public AjaxResult SaveOptions(string tenantId, JingDongClientOptions options)
        {
            Dictionary<string, string> dicResult;

            dicResult = new Dictionary<string, string>();

            dicResult.Add("AutoSync", options.AutoSync ? "1" : "0");
            dicResult.Add("AutoSyncOrder", options.AutoSync ? "1" : "0");
            dicResult.Add("AutoMapByUpc", options.AutoMapByUpc ? "1" : "0");
            dicResult.Add("AutoSyncStock", options.AutoSyncStock ? "1" : "0");
            dicResult.Add("AutoShelfWhenHasStock", options.AutoShelfWhenHasStock ? "1" : "0");
            dicResult.Add("UpdateStockForJointVentureItems", options.UpdateStockForJointVentureItems ? "1" : "0");
            dicResult.Add("StockCountForJointVentureItems", options.StockCountForJointVentureItems);

            dicResult.Add("AutoSyncPrice", options.AutoSyncPrice ? "1" : "0");
            // An empty or null price type is saved as "baseprice", so a load right after the save
            // returns "baseprice" rather than an empty value.
            dicResult.Add("AutoSyncPriceType", string.IsNullOrEmpty(options.AutoSyncPriceType) ? "baseprice" : options.AutoSyncPriceType);
            dicResult.Add("AutoSyncSpecPrice", options.AutoSyncSpecPrice ? "1" : "0");
            dicResult.Add("ExcludeClassesOnStockSync", options.ExcludeClassesOnStockSync);

            try
            {
                SysOption.SetSysOption(DbExecutor, null, ProductType, dicResult);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild(ex.Message);
            }
            

            // These keys match those read back through GetMiddleSysOptionValue in LoadOptions, so
            // the values round-trip. The write-off flag is stored as "1" or "0".
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor, "", "JingDongAutoWriteOffSaleMan", "自动核销营业员", options.AutoWriteOffSaleMan);
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor, "", "JingDongAutoWriteOffOrder", "自动核销", options.AutoWriteOffOrder ? "1" : "0");
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor, "", "AutoWriteOffItemNoWhenMaiJiaNoClaimRefund", "", options.AutoWriteOffItemNoWhenRefundNoItem); //默认商品
            GlobalHelper.SetMiddleSysOptionValue(DbExecutor, "", "ExcludeClassesOnPriceSync", "", options.ExcludeClassesOnPriceSync); //同步商品商品分类

            return AjaxResult.CreateSucced();
        }

        
        /// <summary>
        /// Sets the initialized column for the branch row. If no row matches, the update changes
        /// nothing and success is still returned. Errors from getting the connection and from
        /// executing both end in the catch.
        /// </summary>
        public AjaxResult SetBranchInitialized(TOBPBranchInfo branch, bool initialized)
        {
            string sql;
            sql = "update jd_branch_tb set initialized = @initialized where branch_no = @branch_no";

            try
            {
                IDbConnection cn = GetConnection();
                try
                {
                    cn.Execute(sql, new { branch_no = branch.branch_no, initialized = initialized });
                }
                finally
                {
                    if (cn != null) cn.Dispose();
                }
                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                if (Logger != null)
                {
                    Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "SetBranchInitialized"), ex);
                }
                return AjaxResult.CreateFaild(ex.Message);
            }
        }


        /// <summary>
        /// Calls the inherited overload with an empty string as the extra argument and returns its
        /// result unchanged. The caller's connection is passed along as is.
        /// </summary>
        public AjaxResult<Dictionary<string, string[]>> TryGetSkuCodeBySpuCodes(IDbConnection cn, TOBPBranchInfo branch, string[] spucodes)
        {
            return TryGetSkuCodeBySpuCodes(cn, branch, "", spucodes);
        }


        /// <summary>
        /// Returns one page of items for the branch that are still unmatched. The batch's result
        /// sets are read in order: the page of skus, the spus they belong to, then the total row
        /// count. Each sku gets its parent spu attached, and the page count is worked out from the
        /// total.
        /// </summary>
        public AjaxResult<PaggedResult<TOBPTempSku>> GetUnmatchedItems(TOBPBranchInfo branch, int pageIndex, int take)
        {
            // pageIndex is zero-based. With pageIndex 2 and take 20, skip is 40. The format
            // arguments then put 40 where {0} appears and 20 where {1} appears.
            int skip = pageIndex*take;
            string sql = string.Format (@"
select top ({1})
	ts.local_sku_id as sku_code,
	ts.local_cls_id as sku_cls,
	ts.local_sku_name as sku_name,
	ts.spu_com_no,
    ts.spec_value,
	ts.status,
    tspi.tm_branch_shop_id as introducer,
    tspi.upc,
    tspi.vendor_color_code,
    tspi.vendor_inner_code,
    tspi.vendor_size_code
from jd_temp_spu_tb ts inner join [jd_temp_sku_tb] tspi on tspi.com_no = ts.spu_com_no
where tspi.tm_branch_shop_id = @tm_branch_shop_id and tspi.spu_code = @spu_code
and ts.spu_cls not in (select cls_id from jd_exclude_cls_tb) and ts.status = '新增商品'
and not exists (select local_sku_id from jd_sku_map_tb where spu_com_no = ts.spu_com_no and local_sku_id = ts.local_sku_id)
and ts.com_no not in (
  select top ({0}) tmp_com_no
  from (
select top ({1})
ts.local_sku_id as sku_code,
	ts.local_cls_id as sku_cls,
	ts.local_sku_name as sku_name,
	ts.local_spu_com_no as spu_com_no,
ts.spec_value,
ts.status
from jd_temp_spu_tb ts inner join [jd_temp_sku_tb] tspi on tspi.barcode = ts.barcode
where tspi.tm_branch_shop_id = @tm_branch_shop_id and tspi.spu_code = @spu_code
and ts.spu_cls not in (select cls_id from jd_exclude_cls_tb)  and ts.status = '新增商品'
and not exists (select local_sku_id from jd_sku_map_tb where local_spu_com_no = ts.local_spu_com_no and local_sku_id = ts.local_sku_id)
order by ts.com_no desc,  ts.local_sku_id, ts.spec_value
) ppp)
order by ts.com_no desc ,  ts.local_sku_id, ts.spec_value;

select [rows_count] from 
(select row_number() over (order by ts.com_no desc,  ts.local_sku_id, ts.spec_value) as [rows_number],
ts.local_sku_id as sku_code,
	ts.local_cls_id as sku_cls,
	ts.local_sku_name as sku_name,
	ts.local_spu_com_no as spu_com_no, ts.spec_value, ts.com_no
from jd_temp_spu_tb ts inner join [jd_temp_sku_tb] tspi on tspi.barcode = ts.barcode
where tspi.tm_branch_shop_id = @tm_branch_shop_id and tspi.spu_code = @spu_code
and ts.spu_cls not in (select cls_id from jd_exclude_cls_tb)  and ts.status = '新增商品'
and not exists (select local_sku_id from jd_sku_map_tb where local_spu_com_no = ts.local_spu_com_no and local_sku_id = ts.local_sku_id)
) as [summary] order by [rows_number]
",
 skip, take, take);

            try
            {
                TOBPTempSku[] skus;
                Dictionary<long, TOBPTempSpu> dicSpus;
                int rows = 0;
                using (IDbConnection cn = GetConnection())
                using (SqlMapper.GridReader reader = cn.QueryMultiple(sql, new { tm_branch_shop_id = branch.branch_no, spu_code = "" }, commandType:CommandType.Text))
                {
                    skus = reader.Read<TOBPTempSku>().ToArray();
                    // ToDictionary throws on a duplicate com_no. The outer catch turns that into a
                    // failed result.
                    dicSpus = reader.Read<TOBPTempSpu>().ToDictionary(p=>p.com_no, p=>p);
                    // The count is 0 when its result set has no rows.
                    rows = reader.Read<int>().FirstOrDefault();
                }

                // When rows exist but this page came back empty, for example a page index past the
                // end, the first page is returned instead. Its PageIndex is then 0, not the index
                // that was requested.
                if (rows > 0 && skus.Length==0)
                {
                    return GetUnmatchedItems(branch, 0, take);
                }

                foreach (var sku in skus)
                {
                    try
                    {
                        // A sku whose spu_com_no is missing from the dictionary raises
                        // KeyNotFoundException. It is swapped for an exception whose message names
                        // the sku code and spu number, and the outer catch returns that message.
                        TOBPTempSpu spu = dicSpus[sku.spu_com_no];
                        sku.SPU = spu;
                        // A stored sku code of "0" is shown as an empty string.
                        if (sku.sku_code == "0") sku.sku_code = "";
                    }
                    catch
                    {
                        throw new Exception(string.Format("找不到颜色编号 {0} 关联的款式 {1}", sku.sku_code, sku.spu_com_no));
                    }
                }

                // This is ceiling division: 45 rows with take 20 gives 2 + 1 = 3 pages, and 40
                // rows gives exactly 2. A take of 0 throws DivideByZeroException, which the catch
                // turns into a failed result.
                int totalPage = rows / take + (rows % take > 0 ? 1 : 0);
                PaggedResult<TOBPTempSku> r = new PaggedResult<TOBPTempSku>();
                r.Data = skus;
                r.TotalCount = rows;
                r.PageIndex = pageIndex;
                r.TotalPage = totalPage;

                 
                return AjaxResult.CreateSucced(r);
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "GetUnmatchedItems"), ex);
                return AjaxResult.CreateFaild<PaggedResult<TOBPTempSku>>(ex.Message);
            }
        }

        /// <summary>
        /// Counts the branch's skus whose barcode is not among its mapped rows that have mapable =
        /// '1' and a non-empty color code, size code or upc. The result is true when that count is
        /// above zero. count(*) always returns one row, so the top 1 does not change the value.
        /// </summary>
        public AjaxResult<bool> HasUnMatchedJingDongItems(TOBPBranchInfo branch)
        {
            string sql = @"select top 1 count(*) from [jd_temp_sku_tb] where tm_branch_shop_id = @tm_branch_shop_id and barcode not in (select barcode from [jd_sku_map_tb] where tm_branch_shop_id = @tm_branch_shop_id and (mapable = '1' and (vendor_color_code <> '' or vendor_size_code <> '' or upc<>'')))";
            try
            {
                using (IDbConnection cn = GetConnection())
                {
                    int n;
                    n = cn.Query<int>(sql, new { tm_branch_shop_id = branch.branch_no }).FirstOrDefault();
                    return AjaxResult.CreateSucced(n > 0);
                }
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "HasUnMatchedJingDongItems"), ex);
                return AjaxResult.CreateFaild<bool>(ex.Message);
            }
        }

        /// <summary>
        /// Overwrites the stored item-sync JSON for the branch. A branch with no row in
        /// jd_sync_port_tb changes nothing but still gets success.
        /// </summary>
        public AjaxResult UpdateItemSyncStatus(TOBPBranchInfo branch, string item_sync_info_json)
        {
            string sql;
            sql = "update jd_sync_port_tb set item_sync_info_json = @item_sync_info_json where branch_no = @branch_no";

            try
            {
                IDbConnection cn = GetConnection();
                try
                {
                    cn.Execute(sql, new { branch_no = branch.branch_no, item_sync_info_json = item_sync_info_json });
                }
                finally
                {
                    if (cn != null) cn.Dispose();
                }

                return AjaxResult.CreateSucced();
            }
            catch(Exception ex)
            {
                if (Logger != null)
                {
                    Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "UpdateItemSyncStatus"), ex);
                }
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// Overwrites the order sync point for the branch in the same way as the item-sync JSON. If
        /// no row matches, the result is still success.
        /// </summary>
        public AjaxResult UpdateOrderSyncPoint(TOBPBranchInfo branch, string order_sync_point)
        {
            string sql;
            sql = "update jd_sync_port_tb set order_sync_point = @order_sync_point where branch_no = @branch_no";

            try
            {
                IDbConnection cn = GetConnection();
                try
                {
                    cn.Execute(sql, new { branch_no = branch.branch_no, order_sync_point = order_sync_point });
                }
                finally
                {
                    if (cn != null) cn.Dispose();
                }
                 

                return AjaxResult.CreateSucced();
            }
            catch(Exception ex)
            {
                if (Logger != null)
                {
                    Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "UpdateOrderSyncPoint"), ex);
                }
                return AjaxResult.CreateFaild(ex.Message);
            }
            
        }

        /// <summary>
        /// Calls the inherited overload with an empty string as the extra argument. ClearPrevs is
        /// passed through as given.
        /// </summary>
        public AjaxResult InsertSyncItems(TOBPBranchInfo branch, List<TOBPTempSpu> items, bool ClearPrevs)
        {
            return InsertSyncItems(branch, "", items, ClearPrevs);
        }

        /// <summary>
        /// Calls the inherited overload with an empty string before minComNo and maxRows, keeping
        /// their order.
        /// </summary>
        public AjaxResult<TOBPTempSpu[]> GetNoSpuItems(TOBPBranchInfo branch, long minComNo, int maxRows)
        {
            return this.GetNoSpuItems(branch, "", minComNo, maxRows);
        }

        /// <summary>
        /// Copies distinct spu codes and names from the error-warehouse view into the repaired temp
        /// table, tagged with the branch and batch number. It skips spus that already exist in the
        /// master table or are already queued. The single insert runs inside a transaction that is
        /// committed only if it succeeds.
        /// </summary>
        public AjaxResult InsertDownloadReparedJingDongItems(TOBPBranchInfo branch, string batch_no)
        {
            string sql;
            // The collate database_default clause makes the view column use the table's collation,
            // so the two sides can be compared in the not exists check.
            sql = (@"insert into jd_repaired_temp_spu_tb (tm_branch_no, spu_code, spu_name, within_batch_no)
(
	select distinct @tm_branch_no as tm_branch_no, v.vipshop_upc as spu_code, v.goods_name as spu_name, @within_batch_no as within_batch_no
	from sku_error_warehouse_v as v
	where v.err_warehousecode = @err_warehousecode
	and not exists (select [code] from jd_master_spu_tb as s where s.com_no=v.spu_com_no)
    and not exists (select [code] from jd_repaired_temp_spu_tb as s where s.spu_code=v.vipshop_upc collate database_default)
)");


            try
            {
                IDbConnection cn = GetConnection();
                try
                {
                    cn.Open();
                    using (IDbTransaction transaction = cn.BeginTransaction())
                    {
                        // The warehouse code is "VIP", then an empty string, then the branch
                        // number, so branch "001" matches rows whose err_warehousecode is
                        // "VIP001".
                        cn.Execute(sql, new { tm_branch_no = branch.branch_no, within_batch_no = batch_no, tenant_id = "", err_warehousecode = string.Format("VIP{0}{1}", "", branch.branch_no) }, transaction, null, CommandType.Text);
                        transaction.Commit();
                    }
                }
                finally
                {
                    if (cn != null) cn.Dispose();
                }
                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "InsertDownloadReparedJingDongItems"), ex);
                return AjaxResult.CreateFaild(ex.Message);
            }

        }
        #endregion

        #region 偷偷推商品的逻辑
        /// <summary>
        /// Returns unsynced picture-map rows for the branch together with their spu and sku codes
        /// and names, newest com_no first. A maxRows of 0 or less drops the top clause and returns
        /// every row. A minComNo of 0 or less drops the com_no filter.
        /// </summary>
        public AjaxResult<TOBPAutoMapInfo[]> GetAutoMapableSkus(TOBPBranchInfo branch, long minComNo, int maxRows)
        {
           
            // For example, maxRows 50 produces "top 50", so at most 50 rows come back.
            string maxRowsClause = (maxRows > 0 ? string.Format("top {0}", maxRows) : "");

            // When given, minComNo is an upper bound: minComNo 1000 keeps rows with com_no 1000
            // and below. Because the bound includes its value, the row with com_no 1000 itself is
            // returned too.
            string comNoClause = (minComNo <= 0 ? "" : @"and pic.com_no <= @min_com_no");

            string selectSql = string.Format(@"select {0}
                   pic.com_no as map_com_no
                  ,spu.[code] as spu
                  ,spu.[name] as spu_name
                  ,sku.[code] as sku
                  ,sku.[name] as sku_name
                  ,pic.[img_no]
                  ,pic.[url]
            from [jd_sku_pic_map_tb] as pic
            inner join jd_master_spu_tb as spu on spu.com_no = pic.spu_com_no
            inner join jd_master_sku_tb as sku on sku.com_no=pic.sku_com_no
            where pic.tm_branch_shop_id=@tm_branch_shop_id and pic.sync_status = 'false'  {1}
            order by pic.com_no desc",
            maxRowsClause, comNoClause);


            try
            {
                using (IDbConnection cn = GetConnection())
                {

                    TOBPAutoMapInfo[] infos = cn.Query<TOBPAutoMapInfo>(selectSql
                        , new { tm_branch_shop_id = branch.branch_no, tenant_id = "", min_com_no = minComNo }).ToArray();

                    return AjaxResult.CreateSucced(infos);
                }
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "GetAutoMapableSkus"), ex);
                return AjaxResult.CreateFaild<TOBPAutoMapInfo[]>(ex.Message);
            }
        }

        #endregion

        #region 同步库存相关的方法

        /// <summary>
        /// Stamps order_endtime with GETDATE(), which is the database server's clock, not the
        /// application's. A branch with no sync-port row is left unchanged and the call still
        /// reports success.
        /// </summary>
        public AjaxResult StartUploadStockAndPrice(TOBPBranchInfo branch)
        {
            string sql;
            sql = "update jd_sync_port_tb set order_endtime = GETDATE() where branch_no = @branch_no";

            try
            {
                IDbConnection cn = GetConnection();
                try
                {
                    cn.Execute(sql, new { branch_no = branch.branch_no, tenant_id = "" });
                }
                finally
                {
                    if (cn != null) cn.Dispose();
                }
                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                if (Logger != null)
                {
                    Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "SetSolbevexBranchInitialized"), ex);
                }
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// 分店 进销流水的最新编号和 库存快照的最新编号
        /// </summary>
        public bool PrepareJingDongBranchStockForUpload(TOBPBranchInfo branch, string excludeCls, bool forceFullSync, int inout_sheet_no, int saleflow_com_no)
        {
            // A single connection is held for the whole method and shared with
            // GenerateRealtimeStock, so the checkpoint read, the regeneration and the checkpoint
            // write all use the same connection.
            using (IDbConnection cn = GetConnection())
            {
                var ip = new { branch_no = branch.branch_no };
                string sql;

                JingDongDbProvider.StockSyncPoint jpt;

                // The columns are aliased to the StockSyncPoint property names so that Dapper can
                // map them onto the struct.
                sql = "select inoutflow_no as InoutflowNo, saleflow_com_no as SaleflowNo from jd_sync_port_tb where branch_no = @branch_no";
                try
                {
                    // First throws when the branch has no sync-port row. That is logged and
                    // returns false, so the branch must have such a row before stock can be
                    // prepared.
                    jpt = cn.Query<StockSyncPoint>(sql, ip).First();
                }
                catch (Exception ex)
                {
                    if (Logger != null) Logger.Error("获取库存同步进度信息失败", ex);
                    return false;
                }

                // Skips regeneration when neither number has changed. If the stored values are 120
                // and 55 and the arguments are 120 and 55, the method returns true at once. An
                // argument of 121 for the in-out number forces regeneration.
                if (!forceFullSync && jpt.InoutflowNo == inout_sheet_no && jpt.SaleflowNo == saleflow_com_no)
                {
                    return true;
                }

                // Calls the inherited generator with an empty string as the extra argument. Its
                // Succed value is the method's result.
                var rs = GenerateRealtimeStock(cn, branch, "",
                    forceFullSync,
                    inout_sheet_no,
                    saleflow_com_no,
                    excludeCls);

                if (rs.Succed)
                {
                    try
                    {
                        // The new checkpoint is saved only after generation succeeds. If this
                        // write fails, the error is swallowed, the method still returns true, and
                        // the next call compares against the old stored numbers and regenerates
                        // again.
                        cn.Execute(@"update jd_sync_port_tb set inoutflow_no = @inoutflow_no, saleflow_com_no = @saleflow_com_no where branch_no = @branch_no",
                            new
                            {
                                branch_no = branch.branch_no,
                                tenant_id = branch.shop_id,
                                inoutflow_no = inout_sheet_no,
                                saleflow_com_no = saleflow_com_no
                            });
                    }
                    catch { }

                    //更新本地的 分店变量
                    branch.inout_sheet_no = inout_sheet_no;
                    // The caller's branch object is updated even when saving the checkpoint
                    // failed, so it shows the numbers just processed.
                    branch.saleflow_com_no = saleflow_com_no;
                }
                return rs.Succed;
            }
        }

        /// <summary>
        /// Updates new_price on spu rows with sync_prices '1' whose com_no has an enabled map row
        /// for the branch. The price comes from the database function GetPriceByRule, given
        /// op_price, the all-items flag and the price type. The caller's connection is used and is
        /// not disposed.
        /// </summary>
        public AjaxResult PrepareJingDongBranchPriceForUpload(IDbConnection cn, TOBPBranchInfo branch, JingDongClientOptions options)
        {
            string sql;

            string businessCls = "";

            object param;

            // The price type goes into the SQL as a literal, so each single quote is doubled:
            // base'x becomes 'base''x'. businessCls is empty, so {1} and {2} add nothing to the
            // text.
            sql = string.Format(@"update a set new_price = GetPriceByRule(a.op_price, @sync_all_items, '{0}')
from jd_temp_spu_tb as p inner join jd_master_sku_tb as s on p.spu_code = s.spu_code and p.sku_code=s.sku_code
inner join jd_master_spu_tb as a on a.com_no = s.spu_com_no
where p.tm_branch_shop_id = @tm_branch_shop_id {1}
and a.sync_prices ='1'
and a.com_no in (select spu_com_no from jd_sku_map_tb where tm_branch_shop_id = @tm_branch_shop_id and enabled = '1') {2}"
 , (options.AutoSyncPriceType ?? "").Replace("'", "''"), businessCls, businessCls);

            param = new
            {
                tm_branch_shop_id = branch.branch_no,
                tenant_id = "",
                sync_all_items = options.AutoSyncSpecPrice ? 1 : 0,
                exclude_cls = options.ExcludeClassesOnPriceSync
            };
            
            try
            {
                cn.Execute(sql, param);
                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.Error(string.Format("{0}, {1}", "TransactSolbevexSystem", "PrepareJingDongBranchPriceForUpload"), ex);
                return AjaxResult.CreateFaild(ex.Message);
            }

        }


        /// <summary>
        /// Calls the inherited overload with an empty string in front of excludeCls and returns its
        /// result as is.
        /// </summary>
        public AjaxResult<SkuStockInfo[]> QueryInventoryChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls)
        {
            return QueryInventoryChangedList(cn, branch, "", excludeCls);
        }

        public AjaxResult<SkuPriceInfo[]> QueryPriceChangedList(IDbConnection cn, TOBPBranchInfo branch, string excludeCls)
        {
            return QueryPriceChangedList(cn, branch, "", excludeCls);
        }

        /// <summary>
        /// Marks uploaded stock rows as synced (syn_stock_status 'Y') for the branch. A row is
        /// marked only when both its sku id and its client_stock equal a reported pair, so a row
        /// whose stock changed after upload stays unsynced. An empty list returns success without
        /// any SQL.
        /// </summary>
        public AjaxResult SaveSyncedStockRecords(IDbConnection cn, TOBPBranchInfo branch, List<SpuStockSync> syncedRecords)
        {
            #region 构造保存数据的sql语句
            if (syncedRecords.Count == 0) return AjaxResult.CreateSucced();

            StringBuilder updateSb = new StringBuilder(@"Update jd_temp_stock Set syn_stock_status='Y' Where branch_no=@branch_no and (");
            int idx = 0;
            foreach (SpuStockSync s in syncedRecords)
            {
                foreach (SkuStockSyncItem i in s.skus)
                {
                    if (idx == 0)
                    {
                        // The sku id is trimmed and its quotes doubled before it is placed in the
                        // literal. Skus "A1" with stock 3 and "B'2" with stock 0 give
                        // ([local_sku_id]='A1' and [client_stock]=3) or ([local_sku_id]='B''2' and
                        // [client_stock]=0).
                        updateSb.Append(string.Format("([local_sku_id]='{0}' and [client_stock]={1})", i.local_sku_id.Trim().Replace("'", "''"), i.stock));
                    }
                    else
                    {
                        updateSb.Append(" or ");
                        updateSb.Append(string.Format("([local_sku_id]='{0}' and [client_stock]={1})", i.local_sku_id.Trim().Replace("'", "''"), i.stock));
                    }
                    idx++;
                }
            }

            updateSb.Append(")");
            #endregion

            try
            {
                // 20000 is Dapper's command timeout in seconds, set long because the OR list grows
                // with every reported sku. If it fails, the whole SQL text is logged so the exact
                // batch can be seen.
                cn.Execute(updateSb.ToString(), new { branch_no = branch.branch_no, tenant_id = "" }, null, 20000, CommandType.Text);
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.Error("\r\n相关SQL：\r\n" + updateSb.ToString(), ex);

                return AjaxResult.CreateFaild(ex.Message);
            }
              
            return AjaxResult.CreateSucced();
        }


        /// <summary>
        /// Copies op_price into the branch's sku map rows and sets price_sync_status to 'Y', but
        /// only for rows whose sku id and temp price equal a reported pair. An empty list returns
        /// success without any SQL.
        /// </summary>
        public AjaxResult SaveSyncedPriceRecords(IDbConnection cn, TOBPBranchInfo branch, List<SpuPriceSync> syncedRecords)
        {
            #region 构造保存数据的sql语句

            if (syncedRecords.Count == 0) return AjaxResult.CreateSucced();

            // The joins link each temp price row to its master spu, its master sku with the same
            // spu code, and the map row for that spu and sku. The map row is what gets updated.
            StringBuilder updateSb = new StringBuilder(@"Update s set price = r.op_price, price_sync_status = 'Y' 
from jd_temp_price as r 
inner join jd_master_spu_tb as v on v.com_no = r.local_spu_com_no
inner join jd_master_sku_tb as k on k.sku_code = r.local_sku_id and k.spu_code = v.spu_code
inner join jd_sku_map_tb as s on s.spu_com_no = v.com_no  and s.local_sku_id = k.sku_code 
where s.tm_branch_shop_id = @branch_no and (");


            int idx = 0;
            foreach (SpuPriceSync s in syncedRecords)
            {
                foreach (SkuPriceSyncItem i in s.skus)
                {
                    if (idx == 0)
                    {
                        // The sku id is trimmed and quote-escaped as in the stock version. The
                        // price is written into the text by string.Format.
                        updateSb.Append(string.Format("(r.local_sku_id='{0}' and r.price={1})", i.sku_id.Trim().Replace("'", "''"), i.price));
                    }
                    else
                    {
                        updateSb.Append(" or ");
                        updateSb.Append(string.Format("(r.local_sku_id='{0}' and r.price={1})", i.sku_id.Trim().Replace("'", "''"), i.price));
                    }
                    idx++;
                }
            }

            updateSb.Append(" )");
            #endregion

            try
            {
                cn.Execute(updateSb.ToString(), new { branch_no = branch.branch_no, tenant_id = "" }, null, 20000, CommandType.Text);
            }
            catch (Exception ex)
            {
                if (Logger != null) Logger.Error("\r\n相关SQL：\r\n" + updateSb.ToString(), ex);

                return AjaxResult.CreateFaild(ex.Message);
            }
 
            return AjaxResult.CreateSucced();
        }


        #endregion

        #region 删除原有批量订单的数据

        /// <summary>
        /// Calls the inherited overload with an empty string before maxTime.
        /// </summary>
        public AjaxResult DeleteExpiredPlatformOrders(DateTime maxTime)
        {
            return DeleteExpiredPlatformOrders("", maxTime);
        }

        /// <summary>
        /// Same pattern for refund orders: an empty string is passed before maxTime.
        /// </summary>
        public AjaxResult DeleteExpiredPlatformRefundOrders(DateTime maxTime)
        {
            return DeleteExpiredPlatformRefundOrders("", maxTime);
        }

        /// <summary>
        /// Calls the inherited overload with an empty string before the order id, using the
        /// caller's connection.
        /// </summary>
        public AjaxResult DeletePlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id)
        {
            return DeletePlatformOrder(cn, branch, "", order_id);
        }
        #endregion

        /// <summary>
        /// Calls the inherited overload with an empty string before minTime.
        /// </summary>
        public AjaxResult<TOBPOrder[]> QueryNotSavedOrders(IDbConnection cn, TOBPBranchInfo branch, DateTime minTime)
        {
            return QueryNotSavedOrders(cn, branch, "", minTime);
        }

        /// <summary>
        /// Calls the inherited refund-order overload with an empty string before minTime.
        /// </summary>
        public AjaxResult<TOBPRefundOrder[]> QueryNotSavedRefundOrders(IDbConnection cn, TOBPBranchInfo branch, DateTime minTime)
        {
            return QueryNotSavedRefundOrders(cn, branch, "", minTime);
        }
        /// <summary>
        /// Calls the inherited overload with an empty string placed between the branch and the
        /// order status.
        /// </summary>
        public AjaxResult<TOBPOrder[]> QueryPlatformOrdersByMinTime(IDbConnection cn, TOBPBranchInfo branch, string order_status, DateTime minTime)
        {
            return QueryPlatformOrdersByMinTime(cn, branch, "", order_status, minTime);
        }




        /// <summary>
        /// Calls the inherited overload with an empty string before the single order id.
        /// </summary>
        public AjaxResult<TOBPOrder> GetPlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string order_id)
        {
            return GetPlatformOrder(cn, branch, "", order_id);
        }
        /// <summary>
        /// Calls the inherited overload with an empty string before the array of order ids.
        /// </summary>
        public AjaxResult<TOBPOrder[]> GetPlatformOrders(IDbConnection cn, TOBPBranchInfo branch, string[] order_ids)
        {
            return GetPlatformOrders(cn, branch, "", order_ids);
        }

        /// <summary>
        /// Holds the two checkpoint numbers read from jd_sync_port_tb. Its property names match the
        /// SQL aliases in PrepareJingDongBranchStockForUpload so that Dapper can fill them.
        /// </summary>
        private struct StockSyncPoint
        {
            public int InoutflowNo { get; set; }
            public int SaleflowNo { get; set; }
        }

    }

}
