/*
 * Reconciles a tenant's online shop tables with the local back-office base data inside one
 * database transaction, then runs stored procedures and SQL batches to refresh item prices,
 * bindings, stock and contract prices. Shops, warehouses and units are matched by key: rows only
 * in the online table are deleted and logged as deleted keys, matched rows are updated, and rows
 * only in the local data are inserted. Offline classes are instead replaced as a whole. The steps
 * run in a fixed order, and the `step` marker records which one was running. The last
 * synchronisation date is read first and written back last, so each run only handles changes newer
 * than the previous run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using System.Threading.Tasks;
using System.Data;
using Ixdenex.Abstracts.Logging;
using Ixdenex.Abstracts;
using Newtonsoft.Json;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels;
using System.Data.Common;
using Ixdenex.Middleware.Plugins.Components.Services;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.Middleware.Plugins.Components
{
    /// <summary>
    /// 同步离线基础数据
    /// </summary>
    public static class VerifyLocalDbAccess
    {
        /// <summary>
        /// Runs the whole refresh on a background task. The task's result is true only after the
        /// transaction commits. Any exception is logged with the current step and turns into false,
        /// so callers get no exception from the task. All reads and writes use `validTenantKey` as
        /// the tenant.
        /// </summary>
        public static Task<bool> SyncDataRefresh(string tenantKey, string validTenantKey)
        {
            // `Task.Factory.StartNew` queues the work on the thread pool. The caller must await or
            // inspect the returned task to learn the outcome.
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction tran = null;
                // Set to "1", "2", … "8" and sub-steps such as "6-1" as work proceeds. Only the
                // catch block reads it, to show in the log where the failure happened.
                var step = string.Empty;
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Every query and command below passes `tran`, so nothing is committed
                        // until `Commit` at the end. A failure at any step leaves none of the
                        // earlier steps committed.
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                        step = "1";
                        // The stored option text may be missing. `FirstOrDefault` then yields
                        // null, and the conversion on the next line receives that null.
                        var operDate = conn.Query<string>("select OptVal from esc_option where TenantId=@TenantId and OptKey =@OptKey", new { TenantId = validTenantKey, OptKey = "sys_basics_last_sync_date" }, tran).FirstOrDefault();
                        // This previous sync time is the lower bound passed to the item stored
                        // procedures and to the contract-price filter `oper_date > @operdate`.
                        DateTime preOperDate = OptionService.GetFrontEndOpiontValue<DateTime>("sys_basics_last_sync_date", operDate);
                        // Takes the time from the database clock rather than the application host.
                        // The same value is passed to every procedure and saved as the next run's
                        // last sync date, so consecutive runs share a boundary.
                        DateTime currTime = conn.QueryFirstOrDefault<DateTime>("select getdate()", null, tran);

                        // Looks up the operator with code '1001'. Its Id is used as creator and
                        // modifier for new units.
                        string operId = conn.Query<string>("select Id from esc_sys_operator where OperCode = '1001'", null, tran).FirstOrDefault();
                        // Falls back to an empty string when the operator is missing, so the
                        // CreatorId and ModifierId parameters are never null.
                        if (string.IsNullOrEmpty(operId))
                        {
                            operId = string.Empty;
                        }

                        step = "2";
                        // Gives every local branch row a time before reading it. CreateTime and
                        // ModifyTime are read from oper_date, so this keeps them from being null.
                        conn.Execute("update ba_stock_info set oper_date=getdate() where oper_date is null", null, tran);
                        // Branch numbers exactly two characters long after trimming count as
                        // shops. Longer numbers are read as warehouses in step 3.
                        var shopSql = "select rtrim(branch_no) as ShopNo,rtrim(branch_name) as ShopName, oper_date as CreateTime,oper_date as ModifyTime from ba_stock_info where display_flag = 1 and len(rtrim(branch_no)) = 2;";
                        var eShopSql = "select ShopNo as 'Key',ModifyTime as 'Value' from esc_shop where TenantId=@TenantId;";
                        // Both statements run in one batch. The two `Read` calls must follow the
                        // order of the SELECTs: shops first, then the online key/time pairs.
                        var reader = conn.QueryMultiple(shopSql + eShopSql, new { TenantId = validTenantKey }, tran);
                        var shopOfflines = reader.Read<Shop>().ToList();
                        var eShopKeyValues = reader.Read<KeyValuePair<string, DateTime>>().ToArray();

                        // Classifies keys with set operations. Example: local {01,02} and online
                        // {02,03} give delete [03], update [02] and add [01]. `Except` and
                        // `Intersect` return distinct keys, so each key is processed once.
                        var shopNos = shopOfflines.Select(t => t.ShopNo).Distinct().ToArray();
                        var eShopNos = eShopKeyValues.Select(t => t.Key).ToList();

                        var deleteShopNoArray = eShopNos.Except(shopNos).ToList();
                        var updateShopNoArray = eShopNos.Intersect(shopNos).ToList();
                        var addShopArray = shopNos.Except(eShopNos).ToList();

                        //删除
                        if (deleteShopNoArray != null && deleteShopNoArray.Count > 0)
                        {
                            // Dapper expands the list into an IN clause. The removed keys are then
                            // recorded through DeletedKeysService in the same transaction.
                            conn.Execute("delete esc_shop where TenantId=@TenantId and ShopNo in @ShopNo", new { TenantId = validTenantKey, ShopNo = deleteShopNoArray }, tran);
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.Shop, validTenantKey, deleteShopNoArray, conn, tran);
                        }
                        //更新
                        if (updateShopNoArray != null && updateShopNoArray.Count > 0)
                        {
                            foreach (var updateShopNo in updateShopNoArray)
                            {
                                // The key comes from the intersection, so both lookups find a
                                // match. `tshop` is non-null and `keyValue` is a real pair, not a
                                // default one.
                                var tshop = shopOfflines.FirstOrDefault(t => t.ShopNo == updateShopNo);
                                var keyValue = eShopKeyValues.FirstOrDefault(t => t.Key == updateShopNo);
                                //更新最大修改时间
                                tshop.ModifyTime = tshop.ModifyTime >= keyValue.Value ? tshop.ModifyTime : keyValue.Value;
                                //设置店铺租户
                                tshop.TenantId = validTenantKey;
                            }
                            List<Shop> updateShopArray = shopOfflines.Where(t => updateShopNoArray.Contains(t.ShopNo)).ToList();
                            if (updateShopArray.Count > 0)
                            {
                                string updateShopSql = "update esc_shop set ShopName=@ShopName,ModifyTime=@ModifyTime where TenantId=@TenantId and ShopNo=@ShopNo;";
                                // Dapper runs the UPDATE once per element of the list, binding
                                // each Shop's properties by name.
                                conn.Execute(updateShopSql, updateShopArray, tran);
                            }
                        }
                        //新增
                        if (addShopArray != null && addShopArray.Count > 0)
                        {
                            // Stamps the tenant on every local shop, but only those selected on
                            // the next line are inserted.
                            shopOfflines.ForEach(t =>
                            {
                                t.TenantId = validTenantKey;
                            });
                            List<Shop> newShopArray = shopOfflines.Where(t => addShopArray.Contains(t.ShopNo)).ToList();
                            // Only ShopNo, ShopName, CreateTime and ModifyTime come from the
                            // query. The other parameters take whatever the Shop objects hold, and
                            // Enabled is fixed at 1.
                            string insertShopSql = @"insert into esc_shop (TenantId,ShopNo,ShopName,Province,City,District,Region,Address,HomeDeliveryFlag,SelfPickupFlag,ExpressDeliveryFlag,Enabled,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                                                   values (@TenantId,@ShopNo,@ShopName,@Province,@City,@District,@Region,@Address,@HomeDeliveryFlag,@SelfPickupFlag,@ExpressDeliveryFlag,1,@CreatorId,@CreateTime,@ModifierId,@ModifyTime);";
                            if (newShopArray.Count > 0)
                            {
                                conn.Execute(insertShopSql, newShopArray, tran);
                            }
                        }

                        step = "3";

                        // A warehouse's ShopNo is the first two characters of its branch number,
                        // which ties it to the shop read in step 2. Example: branch "0103" →
                        // ShopNo "01".
                        var warehouseSql = "select left(rtrim(branch_no),2) as ShopNo,rtrim(branch_no) as WarehouseNo,rtrim(branch_name) as WarehouseName, oper_date as CreateTime,oper_date as ModifyTime from ba_stock_info where display_flag = 1 and len(rtrim(branch_no)) > 2;";
                        var eWarehouseSql = "select WarehouseNo as 'Key',ModifyTime as 'Value' from esc_warehouse where TenantId=@TenantId;";
                        // Warehouses use the same two-result-set read and the same
                        // delete/update/add classification as shops, keyed on WarehouseNo.
                        var warehouseReader = conn.QueryMultiple(warehouseSql + eWarehouseSql, new { TenantId = validTenantKey }, tran);
                        var warehouseOfflines = warehouseReader.Read<Warehouse>().ToList();
                        var eWarehouseKeyValues = warehouseReader.Read<KeyValuePair<string, DateTime>>().ToArray();

                        var warehouseNos = warehouseOfflines.Select(t => t.WarehouseNo).Distinct().ToArray();
                        var eWarehouseNos = eWarehouseKeyValues.Select(t => t.Key).ToList();

                        var deleteWarehouseNoArray = eWarehouseNos.Except(warehouseNos).ToList();
                        var updateWarehouseNoArray = eWarehouseNos.Intersect(warehouseNos).ToList();
                        var addWarehouseArray = warehouseNos.Except(eWarehouseNos).ToList();

                        //删除
                        if (deleteWarehouseNoArray != null && deleteWarehouseNoArray.Count > 0)
                        {
                            // Deletes the online warehouses that are no longer visible locally and
                            // records their keys as deleted warehouse keys.
                            conn.Execute("delete esc_warehouse where TenantId=@TenantId and WarehouseNo in @WarehouseNo", new { TenantId = validTenantKey, WarehouseNo = deleteWarehouseNoArray }, tran);
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.Warehouse, validTenantKey, deleteWarehouseNoArray, conn, tran);
                        }
                        //更新
                        if (updateWarehouseNoArray != null && updateWarehouseNoArray.Count > 0)
                        {
                            foreach (var updateWarehouseNo in updateWarehouseNoArray)
                            {
                                var tWarehouse = warehouseOfflines.FirstOrDefault(t => t.WarehouseNo == updateWarehouseNo);
                                var keyValue = eWarehouseKeyValues.FirstOrDefault(t => t.Key == updateWarehouseNo);
                                //更新最大修改时间
                                tWarehouse.ModifyTime = tWarehouse.ModifyTime >= keyValue.Value ? tWarehouse.ModifyTime : keyValue.Value;
                                //设置仓库租户
                                tWarehouse.TenantId = validTenantKey;
                            }
                            List<Warehouse> updateWarehouseArray = warehouseOfflines.Where(t => updateWarehouseNoArray.Contains(t.WarehouseNo)).ToList();
                            if (updateWarehouseArray.Count > 0)
                            {
                                string updateWarehouseSql = "update esc_warehouse set WarehouseName=@WarehouseName,ModifyTime=@ModifyTime where TenantId=@TenantId and WarehouseNo=@WarehouseNo;";
                                conn.Execute(updateWarehouseSql, updateWarehouseArray, tran);
                            }
                        }
                        //新增
                        if (addWarehouseArray != null && addWarehouseArray.Count > 0)
                        {
                            // Sets the tenant on all warehouse objects. Only those whose number is
                            // in the add list are inserted below.
                            warehouseOfflines.ForEach(t =>
                            {
                                t.TenantId = validTenantKey;
                            });
                            List<Warehouse> newWarehouseArray = warehouseOfflines.Where(t => addWarehouseArray.Contains(t.WarehouseNo)).ToList();
                            string insertWarehouseSql = @"insert into esc_warehouse (TenantId,ShopNo,WarehouseNo,WarehouseName,Province,City,District,Coordinate,Address,Enabled,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                                                   values (@TenantId,@ShopNo,@WarehouseNo,@WarehouseName,@Province,@City,@District,@Coordinate,@Address,1,@CreatorId,@CreateTime,@ModifierId,@ModifyTime);";
                            if (newWarehouseArray.Count > 0)
                            {
                                conn.Execute(insertWarehouseSql, newWarehouseArray, tran);
                            }
                        }

                        step = "4";
                        // Fills missing class times so ModifyTime, read from oper_date, is not
                        // null.
                        conn.Execute("update ba_cls_info set oper_date=getdate() where oper_date is null", null, tran);
                        //同步分类，整体全量更新，先删后增
                        //离线中的类别
                        var clsSql = @"select rtrim(class_no) as ClassNo,rtrim(class_name) as ClassName,oper_date as ModifyTime from ba_cls_info where display_flag = 1;";
                        // The second SELECT finds online classes whose number is no longer among
                        // the visible local classes. Only these are logged as deleted. The full
                        // delete and re-insert below would otherwise leave no record of them.
                        var deleteClsSql = "select ClassNo from esc_item_offline_class where TenantId=@TenantId and classNo not in (select rtrim(class_no) from ba_cls_info where display_flag = 1);";
                        var clsReader = conn.QueryMultiple(clsSql + deleteClsSql, new { TenantId = validTenantKey }, tran);
                        var clsArray = clsReader.Read<ItemOfflineClass>().ToList();
                        var deleteClsArray = clsReader.Read<string>().ToList();
                        //删除
                        if (deleteClsArray != null && deleteClsArray.Count > 0)
                        {
                            // Records the vanished class numbers as deleted keys before the table
                            // is emptied.
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemOfflineClass, validTenantKey, deleteClsArray, conn, tran);
                        }
                        clsArray.ForEach(t =>
                        {
                            t.TenantId = validTenantKey;
                        });
                        // Classes are replaced as a whole: every row of the tenant is removed, and
                        // all visible local classes are inserted again. ModifyTime here is the
                        // local oper_date, not the later of two times as for shops.
                        conn.Execute("delete from esc_item_offline_class where TenantId=@TenantId", new { TenantId = validTenantKey }, tran);
                        var insertClsSql = "insert into esc_item_offline_class(TenantId,ClassNo,ClassName,ModifyTime) values(@TenantId,@ClassNo,@ClassName,@ModifyTime);";
                        conn.Execute(insertClsSql, clsArray, tran);

                        step = "5";
                        // Units follow the shop pattern: fill missing times, read both sides, then
                        // delete, update and add by UnitNo.
                        conn.Execute("update ba_unit_info set oper_date=getdate() where oper_date is null", null, tran);
                        var unitSql = "select rtrim(unit_no) as UnitNo,rtrim(unit_name) as UnitName,oper_date as ModifyTime,oper_date as CreateTime from ba_unit_info where display_flag = 1;";
                        var eUnitSql = "select UnitNo as 'Key',ModifyTime as 'Value' from esc_item_unit where TenantId=@TenantId;";
                        var unitReader = conn.QueryMultiple(unitSql + eUnitSql, new { TenantId = validTenantKey }, tran);
                        var unitOfflines = unitReader.Read<ItemUnit>().ToList();
                        var eUnitKeyValues = unitReader.Read<KeyValuePair<string, DateTime>>().ToList();

                        var unitNos = unitOfflines.Select(t => t.UnitNo).Distinct().ToArray();
                        var eUnitNos = eUnitKeyValues.Select(t => t.Key).ToList();

                        var deleteUnitNoArray = eUnitNos.Except(unitNos).ToList();
                        var updateUnitNoArray = eUnitNos.Intersect(unitNos).ToList();
                        var addUnitNoArray = unitNos.Except(eUnitNos).ToList();

                        //删除
                        if (deleteUnitNoArray != null && deleteUnitNoArray.Count > 0)
                        {
                            // Deletes the online units that are no longer visible locally and
                            // records their numbers as deleted unit keys.
                            conn.Execute("delete esc_item_unit where TenantId=@TenantId and UnitNo in @UnitNo", new { TenantId = validTenantKey, UnitNo = deleteUnitNoArray }, tran);
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemUnit, validTenantKey, deleteUnitNoArray, conn, tran);
                        }
                        //更新
                        if (updateUnitNoArray != null && updateUnitNoArray.Count > 0)
                        {
                            foreach (var updateUnitNo in updateUnitNoArray)
                            {
                                var tunit = unitOfflines.FirstOrDefault(t => t.UnitNo == updateUnitNo);
                                var keyValue = eUnitKeyValues.FirstOrDefault(t => t.Key == updateUnitNo);
                                //更新最大修改时间
                                tunit.ModifyTime = tunit.ModifyTime >= keyValue.Value ? tunit.ModifyTime : keyValue.Value;
                                //设置计量单位租户
                                tunit.TenantId = validTenantKey;
                            }
                            var updateUnitArray = unitOfflines.Where(t => updateUnitNoArray.Contains(t.UnitNo)).ToArray();
                            var updateUnitsSql = "update esc_item_unit set UnitName=@UnitName,ModifyTime=@ModifyTime where TenantId=@TenantId and UnitNo=@UnitNo;";
                            // Dapper runs the UPDATE once per array element. An empty array runs
                            // nothing.
                            conn.Execute(updateUnitsSql, updateUnitArray, tran);
                        }
                        //新增
                        if (addUnitNoArray != null && addUnitNoArray.Count > 0)
                        {
                            unitOfflines.ForEach(t =>
                            {
                                t.TenantId = validTenantKey;
                                // New units get the operator Id found at the start, or the empty
                                // string, as both creator and modifier.
                                t.ModifierId = t.CreatorId = operId;
                            });
                            var newUnitArray = unitOfflines.Where(t => addUnitNoArray.Contains(t.UnitNo)).ToArray();
                            var insertUnitsSql = "insert into esc_item_unit(TenantId,UnitNo,UnitName,CreatorId,CreateTime,ModifierId,ModifyTime,Enabled) values(@TenantId,@UnitNo,@UnitName,@CreatorId,@CreateTime,@ModifierId,@ModifyTime,1);";
                            conn.Execute(insertUnitsSql, newUnitArray, tran);
                        }

                        step = "6";
                        // For ItemType 0 items of the tenant with an empty OfflineClassNo, a
                        // correlated subquery copies the class from the local item row and
                        // ModifyTime is refreshed.
                        conn.Execute(@"update esc_item set ModifyTime=getdate(), OfflineClassNo = (select rtrim(class_no) from item where ItemNo=item_no)
where TenantId=@TenantId and isnull(OfflineClassNo,'')='' and ItemType = 0", new { TenantId = validTenantKey }, tran);

                        // The tenant key prefix picks the procedure: keys not starting with "P"
                        // use pr_esc_offline_item_price, and "P" keys use the _pf variant. Both
                        // receive the previous and current sync times.
                        if (!validTenantKey.StartsWith("P"))
                        {
                            step = "6-1";
                            //执行同步
                            conn.Execute("exec pr_esc_offline_item_price @tenantId,@operdate,@currtime ,''", new { tenantId = validTenantKey, operdate = preOperDate, currtime = currTime }, tran);
                        }
                        else
                        {
                            step = "6-2";
                            conn.Execute("exec pr_esc_offline_item_price_pf @tenantId,@operdate,@currtime ,''", new { tenantId = validTenantKey, operdate = preOperDate, currtime = currTime }, tran);
                        }
                        step = "6-3";
                        // Runs for every tenant after pricing, with the same time window.
                        conn.Execute("exec pr_esc_offline_item_binding @tenantId,@operdate,@currtime", new { tenantId = validTenantKey, operdate = preOperDate, currtime = currTime }, tran);
                        step = "6-4";
                        // The stock procedure takes only the current time, not the previous sync
                        // time.
                        conn.Execute("exec pr_esc_offline_item_stock @tenantId,@currtime", new { tenantId = validTenantKey, currtime = currTime }, tran);
                        if (validTenantKey.StartsWith("P"))
                        {
                            // Only "P" tenants run the big-unit factor procedure.
                            step = "6-5P";
                            conn.Execute("exec pr_esc_offline_item_bigunit_factor @tenantId,@currtime", new { tenantId = validTenantKey, currtime = currTime }, tran);
                        }

                        step = "7";
                        if (validTenantKey.StartsWith("P"))
                        {
                            // For "P" tenants, contract prices are rebuilt from local rows marked
                            // 'C'. Missing oper_date is filled with triggers disabled. Rows
                            // changed since the last sync are collected into a temp table: missing
                            // start dates become 2000-12-30 00:00:00, and missing end dates become
                            // 2099-12-30 23:59:59. Online rows whose customer/item pair no longer
                            // exists locally are logged as deleted keys with type 19 and then
                            // deleted. Matching rows are updated, and new pairs are inserted with
                            // a fresh dash-free lowercase GUID.
                            var sql = @"if not object_id('tempdb..#item_contract_price') is null
                                            drop table #item_contract_price
                                            alter table ba_supcust_item disable trigger all
                                            update ba_supcust_item set oper_date=getdate() where oper_date is null
                                            alter table ba_supcust_item enable trigger all

                                             select distinct ItemNo = ltrim(rtrim(a.item_no)),ltrim(rtrim(a.supcust_no)) as CustomerCode,order_price as Price
                                             ,CONVERT(datetime,CONVERT(varchar(10),case when a.contract_b_date is null then '2000-12-30' else a.contract_b_date end,120)+' 00:00:00') as BeginDate
                                             ,CONVERT(datetime,CONVERT(varchar(10),case when a.contract_date is null then '2099-12-30' else a.contract_date end,120)+' 23:59:59') as EndDate 
                                             into #item_contract_price
                                             from ba_supcust_item a inner join esc_subitem_map b on ltrim(rtrim(a.item_no)) = b.OfflineItemNo and b.TenantId=@tenantId 
                                             where a.direct_flag='C' and isnull(a.order_price,0) > 0 and oper_date > @operdate
	
                                            insert esc_deleted_keys (Id,ObjectType,KeyVal,DeleteTime,TenantId)
                                            select lower(REPLACE(NEWID(),'-','')),19,a.Id, @currtime ,@tenantId from esc_offline_item_contract_price a
                                            where a.TenantId = @tenantId and not exists (select 1 from ba_supcust_item i where direct_flag='C' and supcust_no = a.CustomerCode and i.item_no = a.ItemNo)       
	
                                            delete a from esc_offline_item_contract_price a
                                            where a.TenantId = @tenantId and not exists (select 1 from ba_supcust_item i where direct_flag='C' and supcust_no = a.CustomerCode and i.item_no = a.ItemNo)             
	                
                                            update a 
                                            set Price = b.Price,BeginDate = b.BeginDate,EndDate = b.EndDate,ModifyTime = @currtime
                                            from esc_offline_item_contract_price a 
                                            inner join #item_contract_price b on a.CustomerCode = b.CustomerCode and a.ItemNo = b.ItemNo and a.TenantId = @tenantId 

                                            insert esc_offline_item_contract_price (Id,TenantId,CustomerCode,ItemNo,Price,BeginDate,EndDate,ModifyTime)
                                            select lower(REPLACE(NEWID(),'-','')) as Id,@tenantId as tenantId,CustomerCode, ItemNo,Price,BeginDate,EndDate,@currtime as ModifyTime
                                            from #item_contract_price b
                                            where not exists (select 1 from esc_offline_item_contract_price a where a.TenantId = @tenantId and a.CustomerCode = b.CustomerCode and a.ItemNo = b.ItemNo)

                                            drop table #item_contract_price";
                            // Gives the batch the same tenant, previous sync time and current time
                            // as the procedures.
                            conn.Execute(sql, new { tenantId = validTenantKey, operdate = preOperDate, currtime = currTime }, tran);
                        }

                        step = "8";
                        // Fills only empty barcodes in the tenant's map from the local item's
                        // item_subno. Barcodes already set are left alone.
                        conn.Execute(@"update a set Barcode = b.item_subno, ModifyTime =getdate() from esc_subitem_map a 
                                        inner join item b on a.OfflineItemNo = b.item_no 
                                        where isnull(a.Barcode,'') ='' and a.TenantId=@TenantId", new { TenantId = validTenantKey }, tran);

                        // UPDATE only: if the option row does not exist, no sync date is saved and
                        // the next run reads none again.
                        conn.Execute("update esc_option set OptVal= @currtime,ModifyTime=getdate() where TenantId=@TenantId and OptKey=@OptKey", new { TenantId = validTenantKey, OptKey = "sys_basics_last_sync_date", currtime = currTime }, tran);


                        // Commits all steps together. Returning true is reached only after a
                        // successful commit.
                        tran.Commit();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Logs the step marker with the exception and returns false instead of
                    // rethrowing, so the task always ends without an exception.
                    Logger.Error("VerifyLocalDbAccess", "SyncDataRefresh","step:"+ step, ex);
                    return false;
                }
            });
        }
    }
}
