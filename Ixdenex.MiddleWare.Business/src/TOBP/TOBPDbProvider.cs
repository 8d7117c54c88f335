/*
 * Reads and writes SQL Server order, refund, staged catalog, stock and price rows through Dapper,
 * using connections built by a factory delegate passed to the constructor. Some methods run on a
 * connection the caller supplies; others take one from the factory and dispose it. Each shown
 * method apart from the constructor, the branch-table choice, AddParam and the early exits of
 * RunDbRepair and InsertSyncItems catches exceptions, logs them and returns a failed AjaxResult
 * carrying the message. RunDbRepair applies schema changes until one full pass succeeds, tracked
 * by a static flag shared by all instances. InsertSyncItems stages catalog rows, GetNoSpuItems
 * reads them back and the SaveSkuMap methods record match results.
 */
using Dapper;
using Ixdenex.TOBPService.Client;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Ixdenex.MiddleWare.Business.TOBP
{
	public partial class TOBPDbProvider
	{
		/// <summary>Marks the log lines of database errors.</summary>
		public const string DB_ERROR_TAG = "[TOBP DB]";

		/// <summary>
		/// Built on first use by DbExecutor and then reused by this instance.
		/// </summary>
		private MSSqlDbExecutor dbExecutor;
		/// <summary>
		/// Set once by the constructor. The methods shown use it only to log caught exceptions.
		/// </summary>
		private TOBPService.Client.Abstracts.ITOBPClientLogger logger;
		protected Ixdenex.TOBPService.Client.Abstracts.ITOBPClientLogger Logger
		{
			get { return this.logger; }
			private set { this.logger = value; }
		}

        /// <summary>
        /// Source of every connection this class opens. The method that asks for a connection
        /// disposes it, so each call must return a new connection.
        /// </summary>
        private Func<IDbConnection> cnCtor;

        /// <summary>
        /// Opens nothing itself: it takes a factory connection only to read its ConnectionString,
        /// disposes it, and builds the executor from the string alone.
        /// </summary>
        protected MSSqlDbExecutor DbExecutor
        {
            get
            {
                if (this.dbExecutor == null)
                {
                    // The connection is never opened here because reading ConnectionString does
                    // not need an open connection.
                    using (IDbConnection cn = GetConnection())
                    {
                        this.dbExecutor = new MSSqlDbExecutor(cn.ConnectionString);
                    }
                }
                return this.dbExecutor;
            }
        }

        /// <summary>
        /// Returns the factory's connection. Dapper's Execute and Query open a closed connection
        /// for the call and close it again afterwards, which is why most methods here never call
        /// Open.
        /// </summary>
        public IDbConnection GetConnection()
        {
            return cnCtor();
        }

        public IDbConnection GetConnection(Ixdenex.TOBPService.Client.Abstracts.Models.TOBPBranchInfo branchInfo)
        {
            return cnCtor();
        }

        /// <summary>
        /// Only stores the factory, logger and product type. No connection is made until a method
        /// needs one.
        /// </summary>
        public TOBPDbProvider(Func<IDbConnection> getConnection,
              TOBPService.Client.Abstracts.ITOBPClientLogger meituanLogger, Tiger.Utility.Product.ProductType productType)
		{
			this.cnCtor = getConnection;
			this.Logger = meituanLogger;
			this.ProductType = productType;
		}

		/// <summary>
		/// Decides which branch table GetBranchTableName returns.
		/// </summary>
		public Tiger.Utility.Product.ProductType ProductType { get; private set; }

		/// <summary>
		/// Runs the schema steps in a fixed order over one connection. Each step has its own try,
		/// so the first failure logs, returns false and leaves the later steps unrun. The static
		/// flag also stays unset, so the next call starts again from the first step. Steps that
		/// already took effect are skipped by their existence guards.
		/// </summary>
		public virtual bool RunDbRepair()
		{
			// Once any instance finishes every step, later calls in the same process return true
			// without touching the database.
			if (dbUpdated)
				return true;
			bool ret = false;
			// Declared outside the try so the finally can dispose it even when a step returns
			// early.
			IDbConnection cnRoot = null;
			try
			{
                cnRoot = GetConnection();
                try
				{
					// This step has no existence guard, so it runs on every repair pass until the
					// flag is set.
					cnRoot.Execute(@" ALTER TABLE [TigerMeituan_Order] ALTER COLUMN service_notice NVARCHAR(150)", null);
				}
				catch (Exception ex)
				{
					this.Logger?.Error("  ", ex);
					return false;
				}
				try
				{
					// The syscolumns lookup by table object id and column name makes the ADD run
					// only when the column is missing.
					cnRoot.Execute(@"IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_SkuStock') and name ='is_min_clock_out_batch_no')
BEGIN
  alter table TigerMeituan_SkuStock add is_min_clock_out_batch_no bit;
END;", null);
				}
				catch (Exception ex)
				{
                    this.Logger?.Error("  ", ex);
                    return false;
                }
                try
				{
					// Creates the SPU staging table and its index only when no object of that name
					// exists. An existing table is left as it is, so later edits to this
					// definition would not reach databases that already have it.
					cnRoot.Execute(@" IF NOT EXISTS (SELECT * FROM dbo.SYSOBJECTS WHERE ID = OBJECT_ID(N'dbo.TigerMeituan_TempSpu'))
BEGIN
CREATE TABLE dbo.TigerMeituan_TempSpu
(
    com_no BIGINT NOT NULL PRIMARY KEY IDENTITY(1,1),
    spu_code VARCHAR(64) NOT NULL,
    cat_code VARCHAR(64),
    cat_name VARCHAR(100),
    item_name NVARCHAR(100),
    item_id VARCHAR(64) NULL,
    oepn_spu_id VARCHAR(64) NULL,
    batch_no BIGINT NOT NULL DEFAULT 0,
    branch_no CHAR(12) NOT NULL DEFAULT ''
);
CREATE INDEX idx_branch_no ON TigerMeituan_TempSpu(branch_no, batch_no)
END", null);
				}
				catch (Exception ex)
				{
                    this.Logger?.Error("  ", ex);
                    return false;
                }
                try
				{
					// SKU staging table. spu_com_no holds the com_no of the parent SPU staging
					// row; InsertSyncItems fills it in. The three indexes are created only
					// together with the table.
					cnRoot.Execute(@" IF NOT EXISTS (SELECT * FROM dbo.SYSOBJECTS WHERE ID = OBJECT_ID(N'dbo.TigerMeituan_TempSku'))
BEGIN
CREATE TABLE dbo.TigerMeituan_TempSku
(
    com_no BIGINT NOT NULL PRIMARY KEY IDENTITY(1,1),
    spu_com_no BIGINT NOT NULL,
    sku_code VARCHAR(64) NOT NULL,
    sku_name NVARCHAR(100) NULL,
    sku_price DECIMAL(15,2) NOT NULL,
    sku_origin_price DECIMAL(15,2) NOT NULL,
    sale_unit NVARCHAR(10) NOT NULL,
    shelf_state BIT NOT NULL,
    spec_num INT NOT NULL DEFAULT 1,
    spec_unit NVARCHAR(10) NULL,
    sku_bar_code VARCHAR(64) NULL,
    stock INT NOT NULL DEFAULT 0,
    oepn_stock_cnt INT NULL DEFAULT 0,
    batch_no BIGINT NOT NULL DEFAULT 0,
    platform_id CHAR(12) NOT NULL DEFAULT '',
    branch_no CHAR(12) NOT NULL DEFAULT ''
);
CREATE INDEX idx_branch_no ON TigerMeituan_TempSku(branch_no, batch_no);
CREATE INDEX idx_com_no ON TigerMeituan_TempSku(com_no);
CREATE INDEX idx_main_sku ON TigerMeituan_TempSku(platform_id,sku_code,branch_no,spu_com_no);

END;", null);
				}
				catch (Exception ex)
				{
                    this.Logger?.Error("  ", ex);
                    return false;
                }
                try
				{
					// Both guarded column adds are sent as one batch; an error in either fails the
					// whole step.
					cnRoot.Execute(@"
IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_Order') and name ='src_created_time')
BEGIN
  ALTER TABLE dbo.[TigerMeituan_Order]  ADD src_created_time DATETIME NULL
END
IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_RefundOrder') and name ='src_created_time_dt')
BEGIN
  ALTER TABLE dbo.[TigerMeituan_RefundOrder]  ADD src_created_time_dt DATETIME NULL
END
", null);
				}
				catch (Exception ex)
				{
                    this.Logger?.Error("  ", ex);
                    return false;
                }

				try
				{
					// Four independent guarded adds. payed_amt is NOT NULL with DEFAULT 0, so
					// existing rows get 0, which is the value the last step looks for.
					cnRoot.Execute(@" IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_Order') and name ='bp_ticket_id')
BEGIN
  ALTER TABLE dbo.[TigerMeituan_Order] ADD [bp_ticket_id] varchar(64) NULL;
END;
IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_Order') and name ='src_last_modified_time_dt')
BEGIN
  ALTER TABLE dbo.[TigerMeituan_Order] ADD src_last_modified_time_dt DATETIME NULL;
END;
IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_Order') and name ='payed_amt')
BEGIN
  ALTER TABLE dbo.[TigerMeituan_Order] ADD payed_amt DECIMAL(12,2)  NOT NULL DEFAULT 0;
END;
 IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_AuditLog') and name ='LeftWordDesc')
BEGIN
  ALTER TABLE dbo.TigerMeituan_AuditLog ADD LeftWordDesc VARCHAR(100) NULL;
END;", null);
				}
				catch (Exception ex)
				{
                    this.Logger?.Error("  ", ex);
                    return false;
                }
                string sql = "";
				try
				{
					sql = @"
IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id(N'TigerMeituan_Order') and name ='charge_bill_flag')
BEGIN
  ALTER TABLE dbo.TigerMeituan_Order ADD charge_bill_flag INT  NULL;
END;";
					cnRoot.Execute(sql, null);
				}
				catch (Exception ex)
				{
                    this.Logger?.Error("  ", ex);
                    return false;
                }
                try
				{
					// Runs on every pass, but changes only rows with payed_amt<=0 and
					// payved_amt>0. For example, payed_amt 0 and payved_amt 12.50 gives payed_amt
					// 12.50; a second run then finds payed_amt above 0 and leaves the row alone.
					cnRoot.Execute(@"
update TigerMeituan_Order set payed_amt=payved_amt where payed_amt<=0 and payved_amt>0;");
				}
				catch (Exception ex)
				{
                    this.Logger?.Error("  ", ex);
                    return false;
                }
                ret = true;
			}
			finally
			{
				// Also runs on each early return false, so the connection is released whichever
				// step fails.
				if (cnRoot != null) cnRoot.Dispose();
			}
			// ret becomes true only after the last step completes.
			if (ret)
				dbUpdated = true;
			return true;
		}

		/// <summary>
		/// Static, so it is shared by every instance and stays set for the life of the process.
		/// </summary>
		static bool dbUpdated = false;

		/// <summary>
		/// Maps the product type to a branch table: SSSKPT and MobileERP each have their own table,
		/// and every other type uses the default one.
		/// </summary>
		public string GetBranchTableName()
		{
			switch (this.ProductType)
			{
				case ProductType.SSSKPT:
					return "TigerMeituan_SSBranch";
				case ProductType.MobileERP:
					return "TigerMeituan_NSBranch";
				default:
					return "TigerMeituan_Branch";
			}

		}

		protected string AddParam(DynamicParameters p, string prefix, object value, int index)
		{
			string id = prefix + index;
			p.Add(id, value);
			return "@" + id;
		}

		/// <summary>
		/// Stages SPUs and their SKUs in one transaction. It builds one multi-row SPU INSERT,
		/// optionally deletes earlier batches, derives each SPU's com_no from the last identity,
		/// then inserts every SKU with that parent key. Any exception rolls the transaction back
		/// and returns a failure. The caller's item objects are modified: codes, com_no and SKU
		/// link fields are filled in.
		/// </summary>
		protected AjaxResult InsertSyncItems(TOBPBranchInfo branch, string platformId, List<TOBPTempSpu> items, bool ClearPrevs)
		{
			// One item with a different platform_id fails the whole call with an empty message
			// before anything is written.
			if (items.Any(m => m.platform_id != platformId || m.platform_id != platformId))
			{
				return AjaxResult.CreateFaild("");
			}
			StringBuilder sb = new System.Text.StringBuilder(@"INSERT INTO dbo.TigerMeituan_TempSpu
        ( spu_code, cat_code, cat_name, item_name, batch_no, branch_no )
        VALUES  ");
			DynamicParameters p = new DynamicParameters();

			// Shared by every VALUES row, so it is added once rather than per index.
			p.Add("@branch_no", branch.branch_no, DbType.AnsiString);
			p.Add("@platformId", platformId, DbType.AnsiString);
			// Output parameter that receives SCOPE_IDENTITY, the identity of the last SPU row
			// inserted by the batch.
			p.Add("@itemCnt", 0, DbType.Int64, ParameterDirection.Output);

			for (int i = 0; i < items.Count; i++)
			{
				var spu = items[i];
				// Null codes become empty strings because spu_code and sku_code are NOT NULL
				// columns.
				if (spu.spu_code == null) spu.spu_code = "";
				var skus = spu.Skus;
				// Skus must not be null. This loop runs outside the try, so a null array throws to
				// the caller instead of becoming a failure result.
				for (int skui = 0; skui < skus.Length; skui++)
				{
					var sku = skus[skui];
					if (sku.sku_code == null) sku.sku_code = "";
				}

				// Separates rows. Two items give "(@spu_code0,...,@branch_no)" then
				// ",(@spu_code1,...,@branch_no)".
				if (i > 0)
					sb.Append(",");
                sb.Append("(")
                  .Append(AddParam(p, "spu_code", spu.spu_code, i)).Append(",")
                  .Append(AddParam(p, "cat_code", spu.cat_code, i)).Append(",")
                  .Append(AddParam(p, "cat_name", spu.cat_name, i)).Append(",")
                  .Append(AddParam(p, "item_name", spu.item_name, i)).Append(",")
                  .Append(AddParam(p, "batch_no", spu.batch_no, i)).Append(",@branch_no)")
                  .AppendLine();
			}
			// With an empty list no rows follow VALUES. SQL Server then rejects the batch, and the
			// catch turns that into a failure; any delete already run in the transaction is rolled
			// back.
			sb.AppendLine("SELECT @itemCnt =SCOPE_IDENTITY();");

			try
			{
				using (IDbConnection cn = GetConnection())
				{
					// Opened explicitly because BeginTransaction needs an open connection.
					cn.Open();
					var tran = cn.BeginTransaction();
					try
					{
						if (ClearPrevs)
						{
							// Removes every staged SPU and SKU row of this branch whose batch_no
							// is above 0; rows with batch_no 0 are kept.
							string delCmd = @"delete from TigerMeituan_TempSpu where branch_no=@branch_no and batch_no>0;
delete from TigerMeituan_TempSku where branch_no=@branch_no and batch_no>0;";
							cn.Execute(delCmd, new { branch_no = branch.branch_no, platformId = platformId }, tran);
						}

						cn.Execute(sb.ToString(), p, tran);
						// Assumes the inserted rows received consecutive identities in the order
						// they were listed. With 3 items and a last identity of 105, the counter
						// starts at 103, so the items get 103, 104 and 105.
						long counter = p.Get<long>("@itemCnt") - items.Count + 1;
						foreach (var spu in items)
						{
							// Written back onto the caller's object; the SKU loop below copies it
							// as the parent key.
							spu.com_no = counter++;
							var skus = spu.Skus;
							for (int skui = 0; skui < skus.Length; skui++)
							{
								var sku = skus[skui];
								// These values become the per-row parameters of the SKU INSERT
								// below, so they must be set before it runs.
								sku.spu_com_no = spu.com_no;
								sku.platform_id = platformId;
								sku.branch_no = branch.branch_no;
							}
						}

						var sql2 = $@"
INSERT INTO dbo.TigerMeituan_TempSku
        ( spu_com_no, sku_code, sku_name, sku_price, sku_origin_price, sale_unit, shelf_state ,spec_num ,stock ,batch_no ,platform_id ,branch_no, sku_bar_code )
VALUES  (@spu_com_no ,
          @sku_code , -- sku_code - varchar(64)
          @sku_name , -- sku_name - nvarchar(100)
          @sku_price , -- sku_price - decimal(15, 2)
          @sku_origin_price , -- sku_origin_price - decimal(15, 2)
          @sale_unit , -- sale_unit - nvarchar(10)
          @shelf_state , -- shelf_state - bit
          @spec_num,
          @stock,
          @batch_no ,
          @platform_id , -- platform_id - char(12)
          @branch_no,
          @sku_bar_code
        )";
						// Dapper runs the INSERT once per SKU, reading parameters from each SKU's
						// properties. Because it uses the same transaction, SPU and SKU rows
						// commit or roll back together.
						cn.Execute(sql2, items.Select(x => x.Skus).SelectMany(r => r), tran);
						tran.Commit();
					}
					finally
					{
						// Disposing a transaction that was not committed rolls it back, so an
						// exception before Commit leaves no staged rows behind.
						if (tran != null) tran.Dispose();
					}

				}
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				this.Logger?.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Sets spu_code on one SPU row found by com_no, using the caller's connection. Matching no
		/// row still returns success.
		/// </summary>
		public AjaxResult UpdateSpu(IDbConnection cn, TOBPBranchInfo branch, long spu_com_no, string spu_code)
		{
			try
			{
				cn.Execute(@"update TigerMeituan_Spu set spu_code=@spu_code where com_no=@spu_com_no;",
				new
				{
					spu_com_no,
					spu_code
				});
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				this.Logger?.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Returns staged SPUs of the branch and platform that have sku_match_result=0 and ready=1,
		/// each with its staged SKUs attached. SKUs are loaded with one IN query and grouped by
		/// parent key. An SPU that has no SKU rows gets no array assigned.
		/// </summary>
		protected AjaxResult<TOBPTempSpu[]> GetNoSpuItems(TOBPBranchInfo branch, string platformId, long minComNo, int maxRows)
		{
			string sqlTop;
			// maxRows of 0 or less means no limit; 50 gives "TOP 50". The value is an int, so it
			// is written into the SQL text directly.
			if (maxRows <= 0)
				sqlTop = "";
			else
				sqlTop = $"TOP {maxRows}";
			string sqlWhere;
			// A minComNo above 0 adds the extra filter; 0 or below returns every matching row.
			if (minComNo > 0)
				sqlWhere = "and spu_com_no>@minComNo";
			else
				sqlWhere = "";
			var sql = $"SELECT {sqlTop} * FROM dbo.TigerMeituan_TempSpu WHERE branch_no =@branch_no and platform_id =@platformId and sku_match_result=0 and ready=1 {sqlWhere}";
			try
			{
				using (IDbConnection cn = GetConnection())
				{
					// Keyed by com_no so that each group of SKUs can find its parent below.
					var itemsDict = cn.Query<TOBPTempSpu>(sql, new { branch_no = branch.branch_no, platformId = platformId, minComNo }).ToDictionary(x => x.com_no, x => x);
					var spuComNos = itemsDict.Values.Select(x => x.com_no).ToArray();
					// Dapper expands the array into an IN list; an empty array matches no rows.
					var skus = cn.Query<TOBPTempSku>(@"select s.* from  TigerMeituan_TempSku s
where  s.spu_com_no in  @spuComNos", new
					{
						spuComNos
					});
					var groups = skus.GroupBy(x => x.spu_com_no);
					foreach (var one in groups)
					{
						var skuArray = one.ToArray();
						// Every group key is a com_no from the dictionary, because the SKUs were
						// selected by those keys.
						itemsDict[one.Key].Skus = skuArray;
					}
					return AjaxResult.CreateSucced(itemsDict.Values.ToArray());
				}
			}
			catch (Exception ex)
			{
				Logger?.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<TOBPTempSpu[]>(ex.Message);
			}
		}

		/// <summary>
		/// Runs the UPDATE once per SkuMap, taking com_no, branch_no, platform_id and the mapped
		/// ids from each element. The branch argument is not part of the filter. There is no
		/// transaction, so rows updated before a failure stay updated.
		/// </summary>
		public AjaxResult SaveSkuMapResult(TOBPBranchInfo branch, List<SkuMap> skuMaps)
		{
			var sql = "UPDATE dbo.TigerMeituan_TempSku SET sku_match_result=1,item_id=@item_id,sku_id=@sku_id, spec_id= @spec_id, spec_code=@spec_code,  sku_match_msg=@sku_match_msg WHERE   com_no=@com_no AND branch_no=@branch_no AND platform_id=@platform_id";
			try
			{
				using (IDbConnection cn = GetConnection())
				{
					cn.Execute(sql, skuMaps);
				}
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger?.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Same per-element update, but it writes only the match flag and sku_id.
		/// </summary>
		public AjaxResult SaveLocalSkuMapResult(TOBPBranchInfo branch, List<SkuMap> skuMaps)
		{
			var sql = "UPDATE dbo.TigerMeituan_TempSku SET sku_match_result=1,sku_id=@sku_id   WHERE com_no=@com_no AND branch_no=@branch_no AND platform_id=@platform_id";
			try
			{
				using (IDbConnection cn = GetConnection())
				{
					cn.Execute(sql, skuMaps);
				}
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger?.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Runs the stored procedure with a 240-second timeout. When forceFullSync is true, both
		/// flow numbers are sent as 0; for example, a saleflowno of 900 goes out as 0.
		/// </summary>
		protected AjaxResult GenerateRealtimeStock(IDbConnection cn, TOBPBranchInfo branch, string platformId, bool forceFullSync, int saleflowno, int inoutflowno, string excludeCls)
		{
			string sql = "EXEC dbo.Tiger_Meituan_GenerateRealtimePriceStockBranch @packbranch_no ,@platformId ,@forceFullSync,@saleflowno,@inoutflowno,@excludeCls";
			try
			{
				cn.Execute(sql, new { packbranch_no = branch.branch_no, platformId, forceFullSync, saleflowno = forceFullSync ? 0 : saleflowno, inoutflowno = forceFullSync ? 0 : inoutflowno, excludeCls = excludeCls }, commandTimeout: 240);
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger?.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Returns stock rows whose inventory_cnt (null read as 0) differs from oepn_stock_cnt,
		/// skipping flagged rows. A row whose oepn_stock_cnt is null never passes the &lt;&gt;
		/// test. CHARINDEX is a substring test: with excludeCls "A01,B02", cat_code "A01" is
		/// skipped, and so is "01". A null excludeCls turns the category filter off.
		/// </summary>
		protected AjaxResult<SkuStockInfo[]> QueryInventoryChangedList(IDbConnection cn, TOBPBranchInfo branch, string platformId, string excludeCls)
		{
			var sql = @"SELECT inventory_cnt AS stock,item_id,sku_id FROM dbo.TigerMeituan_SkuStock WHERE platform_id=@platformId AND branch_no =@branch_no and IsNull(is_min_clock_out_batch_no,0)=0 and IsNull(inventory_cnt,0)<>oepn_stock_cnt and  (@excludeCls is null or CHARINDEX(cat_code,@excludeCls)=0)";
			try
			{
				return AjaxResult.CreateSucced(cn.Query<SkuStockInfo>(sql, new { branch_no = branch.branch_no, excludeCls, platformId }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<SkuStockInfo[]>(ex.Message);
			}
		}

		/// <summary>
		/// Same flag and category filters as the stock query, but there is no change test, so every
		/// other price row of the branch and platform is returned.
		/// </summary>
		protected AjaxResult<SkuPriceInfo[]> QueryPriceChangedList(IDbConnection cn, TOBPBranchInfo branch, string platformId, string excludeCls)
		{
			var sql = @"SELECT  item_id,sku_id, price   FROM dbo.TigerMeituan_SkuPrice WHERE platform_id=@platformId AND branch_no =@branch_no AND IsNull(is_min_clock_out_batch_no,0)=0 and (@excludeCls is null or CHARINDEX(cat_code,@excludeCls)=0)";
			try
			{
				return AjaxResult.CreateSucced(cn.Query<SkuPriceInfo>(sql, new { branch_no = branch.branch_no, excludeCls, platformId }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<SkuPriceInfo[]>(ex.Message);
			}
		}

		/// <summary>
		/// Groups the sku ids found through barcode rows under their spu id. The columns are
		/// aliased Key and Value so that Dapper can build each pair. An spu id with no match is
		/// left out of the dictionary.
		/// </summary>
		protected AjaxResult<Dictionary<string, string[]>> TryGetSkuCodeBySpuCodes(IDbConnection cn, TOBPBranchInfo branch, string platform_id, string[] spucodes)
		{
			var sql = @"
SELECT  Spu.spu_id AS [Key],Sku.sku_id AS [Value]     FROM dbo.TigerMeituan_SkuBarCode Bar JOIN dbo.TigerMeituan_Spu Spu ON Bar.spu_id=Spu.spu_id JOIN dbo.TigerMeituan_Sku Sku ON Bar.sku_id=Sku.sku_id WHERE Bar.branch_no =@branch_no AND Bar.platform_id =@platform_id AND Spu.spu_id IN @spucodes ";

			try
			{
				return AjaxResult.CreateSucced(
cn.Query<KeyValuePair<string, string>>(sql, new { branch_no = branch.branch_no, platform_id = platform_id, spucodes = spucodes })
   .GroupBy(x => x.Key).ToDictionary(g => g.Key, g => g.Select((cur) => cur.Value).ToArray()));

			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<Dictionary<string, string[]>>(ex.Message);
			}
		}

		/// <summary>
		/// Returns the requested sku ids that have a barcode row for the platform. The set removes
		/// repeats when one SKU has several barcode rows.
		/// </summary>
		public AjaxResult<HashSet<string>> GetExistsItemNos(IDbConnection cn, TOBPBranchInfo branch, string platform_id, string[] sku_ids)
		{
			var sql = @"SELECT t.sku_id FROM dbo.TigerMeituan_SkuBarCode t WHERE t.platform_id =@platform_id AND t.sku_id IN @sku_ids;";

			try
			{
				return AjaxResult.CreateSucced(
new HashSet<string>(cn.Query<string>(sql, new { platform_id = platform_id, sku_ids = sku_ids })));

			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<HashSet<string>>(ex.Message);
			}
		}

		/// <summary>
		/// Returns one element per barcode row of the requested SKUs, and only where the matching
		/// SPU and SKU rows also exist.
		/// </summary>
		public AjaxResult<List<TOBPSku>> GetExistsItems(IDbConnection cn, TOBPBranchInfo branch, string platform_id, string[] sku_ids)
		{
			var sql = @"SELECT 
t.*
FROM dbo.TigerMeituan_SkuBarCode t 
JOIN TigerMeituan_Spu tp ON t.spu_id=tp.spu_id
JOIN dbo.TigerMeituan_Sku tk ON t.sku_id=tk.sku_id
WHERE platform_id =@platform_id AND tk.sku_id IN @sku_ids;";

			try
			{
				return AjaxResult.CreateSucced(
cn.Query<TOBPSku>(sql, new { platform_id = platform_id, sku_ids = sku_ids }).ToList());

			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<List<TOBPSku>>(ex.Message);
			}
		}

		/// <summary>
		/// Deletes the platform's orders older than maxTime in every branch, using a connection of
		/// its own.
		/// </summary>
		protected AjaxResult DeleteExpiredPlatformOrders(string platformId, DateTime maxTime)
		{
            string sql = "DELETE dbo.TigerMeituan_Order WHERE platform_id=@platformId AND order_time<@maxTime";
			try
			{
				using (var cn = GetConnection())
				{
					cn.Execute(sql, new { platformId, maxTime });
				}
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Deletes the platform's refund orders older than maxTime in every branch.
		/// </summary>
		protected AjaxResult DeleteExpiredPlatformRefundOrders(string platformId, DateTime maxTime)
		{
            string sql = "DELETE dbo.TigerMeituan_RefundOrder WHERE platform_id=@platformId AND order_time<@maxTime";
			try
			{
				using (var cn = GetConnection())
				{
					cn.Execute(sql, new { platformId, maxTime });
				}
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error(  $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Deletes one order found by platform, branch and order id, on the caller's connection.
		/// </summary>
		protected AjaxResult DeletePlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string platformId, string order_id)
		{
            string sql = "DELETE dbo.TigerMeituan_Order WHERE platform_id=@platformId AND branch_no=@branch_no AND order_id=@order_id";
			try
			{
				cn.Execute(sql, new { platformId, branch_no = branch.branch_no, order_id });
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error(  $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Takes order_id, branch_no and platform_id from the order object itself, not from the
		/// branch argument.
		/// </summary>
		public AjaxResult SetPlatformOrderWriteoffCompleted(IDbConnection cn, TOBPBranchInfo branch, TOBPOrder order)
		{
			var sql = "UPDATE TigerMeituan_Order SET notify_mtwm_flag=1 WHERE order_id = @order_id AND branch_no = @branch_no AND platform_id = @platform_id";
			try
			{
				cn.Execute(sql, order);
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Matches only on src_order_key, so every refund row with that key is flagged, whatever
		/// its branch.
		/// </summary>
		public AjaxResult SetPlatformRefundOrderWriteoffCompleted(IDbConnection cn, TOBPBranchInfo branch, string src_order_key)
		{
			var sql = "UPDATE TigerMeituan_RefundOrder SET notify_mtwm_flag=1 WHERE src_order_key = @src_order_key";
			try
			{
				cn.Execute(sql, new { src_order_key });
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Writes dbOrder.error to the row that matches its own platform, branch and order id.
		/// </summary>
		public AjaxResult SetPlatformOrderError(IDbConnection cn, TOBPBranchInfo branch, TOBPOrder dbOrder)
		{
			var sql = @"UPDATE dbo.TigerMeituan_Order SET error=@error WHERE platform_id=@platform_id AND branch_no=@branch_no AND order_id=@order_id";
			try
			{
				cn.Execute(sql, dbOrder);
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error(  $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Returns orders after minTime that have no line rows yet, found by the NOT EXISTS on
		/// order_com_no.
		/// </summary>
		protected AjaxResult<TOBPOrder[]> QueryNotSavedOrders(IDbConnection cn, TOBPBranchInfo branch, string platformId, DateTime minTime)
		{
			var sql = @"SELECT t.* FROM dbo.TigerMeituan_Order t WHERE platform_id=@platformId AND branch_no=@branch_no AND order_time>@minTime
 AND NOT EXISTS( SELECT 1 FROM dbo.TigerMeituan_OrderSKU ss WHERE ss.order_com_no=t.com_no)";
			try
			{
				return AjaxResult.CreateSucced(
cn.Query<TOBPOrder>(sql, new { platformId, branch_no = branch.branch_no, minTime }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<TOBPOrder[]>(ex.Message);
			}
		}
		/// <summary>
		/// Same test for refund orders, against the refund line table.
		/// </summary>
		protected AjaxResult<TOBPRefundOrder[]> QueryNotSavedRefundOrders(IDbConnection cn, TOBPBranchInfo branch, string platformId, DateTime minTime)
		{
			var sql = @"SELECT t.* FROM dbo.TigerMeituan_RefundOrder t WHERE platform_id=@platformId AND branch_no=@branch_no AND order_time>@minTime
 AND NOT EXISTS( SELECT 1 FROM dbo.TigerMeituan_RefundOrderSKU ss WHERE ss.order_com_no=t.com_no)";
			try
			{
				return AjaxResult.CreateSucced(
cn.Query<TOBPRefundOrder>(sql, new { platformId, branch_no = branch.branch_no, minTime }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<TOBPRefundOrder[]>(ex.Message);
			}
		}

		/// <summary>
		/// order_status must match exactly; only orders after minTime are considered.
		/// </summary>
		protected AjaxResult<TOBPOrder[]> QueryPlatformOrdersByMinTime(IDbConnection cn, TOBPBranchInfo branch, string platformId, string order_status, DateTime minTime)
		{
			var sql = @"SELECT * FROM dbo.TigerMeituan_Order WHERE platform_id =@platformId AND branch_no=@branch_no AND order_time>@minTime AND order_status=@order_status";
			try
			{
				return AjaxResult.CreateSucced(
cn.Query<TOBPOrder>(sql, new { platformId, branch_no = branch.branch_no, minTime, order_status }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<TOBPOrder[]>(ex.Message);
			}
		}

        /// <summary>
        /// Returns success with null when no order matches.
        /// </summary>
        protected AjaxResult<TOBPOrder> GetPlatformOrder(IDbConnection cn, TOBPBranchInfo branch, string platformId, string order_id)
        {
            var sql = @"SELECT * FROM dbo.TigerMeituan_Order WHERE platform_id =@platformId AND branch_no=@branch_no AND order_id=@order_id";
            try
            {
                return AjaxResult.CreateSucced(
cn.Query<TOBPOrder>(sql, new { platformId, branch_no = branch.branch_no, order_id }).FirstOrDefault());
            }
            catch (Exception ex)
            {
                Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
                return AjaxResult.CreateFaild<TOBPOrder>(ex.Message);
            }
        }

        /// <summary>
        /// Dapper expands order_ids into an IN list; ids that are not found are simply missing from
        /// the result.
        /// </summary>
        protected AjaxResult<TOBPOrder[]> GetPlatformOrders(IDbConnection cn, TOBPBranchInfo branch, string platformId, string[] order_ids)
		{
            var sql = @"SELECT * FROM dbo.TigerMeituan_Order WHERE platform_id =@platformId AND branch_no=@branch_no AND order_id IN @order_ids";
			try
			{
				return AjaxResult.CreateSucced(
cn.Query<TOBPOrder>(sql, new { platformId, branch_no = branch.branch_no, order_ids }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<TOBPOrder[]>(ex.Message);
			}
		}

		/// <summary>
		/// Deletes any row with the same branch, platform and order id, then inserts the order, so
		/// repeated saves leave one row. All values come from the order's properties.
		/// </summary>
		public AjaxResult SavePlatformOrder(IDbConnection cn, TOBPBranchInfo branch, TOBPOrder order)
		{
			var sql = @"
delete from  [dbo].[TigerMeituan_Order] where branch_no=@branch_no and  platform_id=@platform_id and order_id=@order_id;

INSERT INTO dbo.TigerMeituan_Order
( platform_id, branch_no, order_id, order_seq, meituan_waimai_id, wm_id, ePoi_id, recipient_phone, shipping_fee, total, original_price, pack_bag_money, meituan_waimai_status, order_status,
  ctime, utime, cooking_time, shipment_time, online, payChannel, getFoodCode, getFoodCodeImgUrl, deliveryCost, shipperPhone, delivery_service_code, is_third_shipping,  backup_area_code,
  wm_poi_paid_args, eleme_paid_activity, caution, city_id, sign, city, deliveryTime, notify_mtwm_flag,
  recipient_address, poi_reserve, recipient_address_detail, recipient_address_name, wm_address_term, wm_address_ext,
  sent_time, isFavorites, WmPoiName, latitude, longitude, poiAddress, wmPoiPhone, recipientName, shipperName, frozen,
  daySeq, storeCharge, order_duration, receipt_time, order_type, expect_consign_time, delivery_time, logistics_code, is_poi_first_order, is_favorites, promise_time,
  promise_send_time, delivery_send_time, is_member_delivery, is_remit, pay_type, pick_wm_order_first, recipient_address_book, shipping_name,
  shipping_tel, estimate_arrival_time, estimate_pickup_time, charge_paid_flag, bp_ticket_id, src_created_time,
service_notice, latest_order_status,payed_promotion_amt,shipping_tip,payed_amt
)
VALUES(
@platform_id, @branch_no, @order_id, @order_seq, @meituan_waimai_id, @wm_id, @ePoi_id, @recipient_phone, @shipping_fee, @total, @original_price, @pack_bag_money, @meituan_waimai_status, @order_status,
@ctime, @utime, @cooking_time, @shipment_time, @online, @payChannel, @getFoodCode, @getFoodCodeImgUrl, @deliveryCost, @shipperPhone, @delivery_service_code, @is_third_shipping,@backup_area_code,
   @wm_poi_paid_args, @eleme_paid_activity, @caution, @city_id, @sign, @city, @deliveryTime, @notify_mtwm_flag,
   @recipient_address, @poi_reserve, @recipient_address_detail, @recipient_address_name, @wm_address_term, @wm_address_ext,
@sent_time, @isFavorites, @WmPoiName, @latitude, @longitude, @poiAddress, @wmPoiPhone, @recipientName, @shipperName, @frozen,
@daySeq, @storeCharge, @order_duration, @receipt_time, @order_type, @expect_consign_time, @delivery_time, @logistics_code, @is_poi_first_order, @is_favorites, @promise_time,
@promise_send_time, @delivery_send_time, @is_member_delivery, @is_remit, @pay_type, @pick_wm_order_first, @recipient_address_book, @shipping_name,
  @shipping_tel, @estimate_arrival_time, @estimate_pickup_time, @charge_paid_flag, @bp_ticket_id, @src_created_time,
@service_notice, @latest_order_status,@payed_promotion_amt,@shipping_tip,@payed_amt

)

  ";

			try
			{
				cn.Execute(sql, order);
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		public AjaxResult SavePlatformRefundOrder(IDbConnection cn, TOBPBranchInfo branch, TOBPRefundOrder refundOrder)
		{
			var sql = @"delete from  [dbo].[TigerMeituan_RefundOrder] where src_order_id =@src_order_id and src_tenantId=@src_tenantId;
INSERT INTO [dbo].[TigerMeituan_RefundOrder] (
	[id], 
	[org_wm_id], 
	[app_id], 
	[order_id], 
	[status], 
	[food_compensation_status], 
	[reason], 
	[total], 
	[utime], 
	[target_weight], 
	[wm_id], 
	[meituan_waimai_id], 
	[ePoi_id], 
	[recipient_phone], 
	[meituan_waimai_status], 
	[order_status], 
	[order_time], 
	[ctime], 
	[notify_mtwm_flag], 
	[food_compensation_amount], 
	[logistics_compensation_amount], 
	[package_compensation_amount], 
	[created_by_employee_name], 
	[rider_wait_compensation], 
	[is_agree], 
	[refund_type], 
	[poi_name], 
	[rider_fee], 
	[is_create_new_waybill], 
	[reject_reason], 
	[reject_reason_category], 
	[residual_time], 
	[out_refund_no], 
	[create_time], 
	[after_sales_reason], 
	[rider_fee_rebate], 
	[address], 
	[consign_time], 
	[online], 
	[client_name], 
	[verification_code], 
	[backup_area_code],
	[src_created_time],
	src_created_time_dt,
  [branch_no]
)VALUES (
	@id,
	@org_wm_id,
	@app_id,
	@order_id,
	@status,
	@food_compensation_status,
	@reason,
	@total,
	@utime,
	@target_weight,
	@wm_id,
	@meituan_waimai_id,
	@ePoi_id,
	@recipient_phone,
	@meituan_waimai_status,
	@order_status,
	@order_time,
	@ctime,
	@notify_mtwm_flag,
	@food_compensation_amount,
	@logistics_compensation_amount,
	@package_compensation_amount,
	@created_by_employee_name,
	@rider_wait_compensation,
	@is_agree,
	@refund_type,
	@poi_name,
	@rider_fee,
	@is_create_new_waybill,
	@reject_reason,
	@reject_reason_category,
	@residual_time,
	@out_refund_no,
	@create_time,
	@after_sales_reason,
	@rider_fee_rebate,
	@address,
	@consign_time,
	@online,
	@client_name,
    @verification_code,
	@backup_area_code,
	@src_created_time,
  @src_created_time_dt,
  @branch_no
)";
			try
			{
                // A missing order_time is replaced by create_time.
                DateTime? dt = refundOrder.order_time;
                if (!dt.HasValue)
                    refundOrder.order_time = refundOrder.create_time;

                dt = refundOrder.order_time;
                // An order_time earlier than the fixed cutoff is also replaced by create_time,
                // which may itself be null.
                if (dt.HasValue && dt.Value < new DateTime(1970,7,1))
                {
                    refundOrder.order_time = refundOrder.create_time;
                }

                // The batch deletes any row with the same src_order_id and src_tenantId before
                // inserting, so saving again replaces the row.
                cn.Execute(sql, refundOrder);
				return AjaxResult.CreateSucced();
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild(ex.Message);
			}
		}

		/// <summary>
		/// Returns which of the ids exist in the order table, across all branches and platforms.
		/// </summary>
		public AjaxResult<string[]> GetWriteOffOrderIds(IDbConnection cn, TOBPBranchInfo branch, string[] order_ids)
		{
			var sql = @"SELECT order_id FROM TigerMeituan_Order WHERE order_id IN @order_ids";
			try
			{
				return AjaxResult.CreateSucced(cn.Query<string>(
sql, new { order_ids }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<string[]>(ex.Message);
			}
		}
		/// <summary>
		/// Refund ids are checked with the same order-table query.
		/// </summary>
		public AjaxResult<string[]> GetWriteOffRefundIds(IDbConnection cn, TOBPBranchInfo branch, string[] refund_ids)
		{
			return GetWriteOffOrderIds(cn, branch, refund_ids);
		}

		public AjaxResult<bool> IsOrderWriteOff(IDbConnection cn, TOBPBranchInfo branch, string order_id)
		{
			// FlowNo is converted to text so it can be compared with the string order id.
			var sql = @"SELECT Color FROM   [dbo].ReceiptInfo_Z WHERE  CONVERT(VARCHAR(64),FlowNo)=@order_id";
			try
			{
				// A missing row reads as 0. Any Color of 0 or less reads as not written off.
				bool ret = cn.ExecuteScalar<int>(sql, new { order_id }) > 0;
				return AjaxResult.CreateSucced(ret);
			}
			catch (Exception ex)
			{
				Logger.Error( $"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<bool>(ex.Message);
			}
		}

		/// <summary>
		/// Returns refund rows whose src_order_id is in the list, across all branches.
		/// </summary>
		public AjaxResult<TOBPRefundOrder[]> QueryRefundOrders(IDbConnection cn, TOBPBranchInfo branch, string[] src_order_id_keys)
		{
			var sql = @"SELECT * FROM TigerMeituan_RefundOrder WHERE src_order_id IN @src_order_id_keys";
			try
			{
				return AjaxResult.CreateSucced(cn.Query<TOBPRefundOrder>(
sql, new { src_order_id_keys }).ToArray());
			}
			catch (Exception ex)
			{
				Logger.Error($"{TOBPDbProvider.DB_ERROR_TAG}   ", ex);
				return AjaxResult.CreateFaild<TOBPRefundOrder[]>(ex.Message);
			}
		}
	}
}
