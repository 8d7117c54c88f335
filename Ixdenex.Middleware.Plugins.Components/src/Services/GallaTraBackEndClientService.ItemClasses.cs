/*
 * Serves item-class administration for the back end: each public method does its work inside
 * Task.Factory.StartNew, opens its own connection through DbUtil, runs Dapper SQL against
 * esc_item_class or esc_item_offline_class for a single tenant, and wraps the outcome in a
 * ShopCoreResponse. Exceptions are caught, logged through Logger.Error and returned as an error
 * response carrying the exception text, so callers see failures as data rather than as faulted
 * tasks. Class numbers carry the hierarchy: a top-level number has two characters and each child
 * adds two characters to its parent's number. AddItemClass checks that length rule, and the
 * offline option query derives parents from it. Deletion runs in one transaction that also records
 * the deleted keys, and GenerateSql hands back fixed insert statements for item tables, chosen by
 * an enum value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Dapper;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.Model.Condition;
using System.Data.Common;
using System.Data;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// 后台客户端服务
    /// </summary>
    public partial class GallaTraBackEndClientService: IEShopBackEndClientService
    {
        #region Item Class


        /// <summary>
        /// Returns every matching class as a flat list ordered by cls.sort, each row carrying the
        /// names of its creator and last modifier; no nesting is built here.
        /// </summary>
        public Task<ShopCoreResponse<List<ItemClassTreeResponse>>> QueryItemClassTree(BackEndSession session, ItemClassConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var dynamicParameters = new DynamicParameters();
                        // The tenant key from the session is bound on every query, so one tenant
                        // never sees another tenant's classes.
                        dynamicParameters.Add("TenantId", session.ValidTenantKey);

                        // Left joins keep classes whose CreatorId or ModifierId has no operator
                        // row; CreatorName or ModifierName is then null instead of the class being
                        // dropped.
                        var sqlwhere = @"select cls.*,ad.OperName as CreatorName,up.OperName as ModifierName from esc_item_class cls
		left join esc_sys_operator ad on cls.CreatorId = ad.Id
		left join esc_sys_operator up on cls.ModifierId = up.Id where cls.tenantId=@TenantId";


                        if (!string.IsNullOrEmpty(parameter.ClassName))
                        {
                            // The search text is wrapped in % for a substring match, so "Tea"
                            // becomes "%Tea%", and it is bound as a parameter rather than spliced
                            // into the SQL text.
                            sqlwhere += " and ClassName like @ClassName";
                            dynamicParameters.Add("ClassName", "%" + parameter.ClassName + "%");
                        }


                        // A null Enabled adds no condition, so enabled and disabled classes are
                        // both returned.
                        if (parameter.Enabled != null)
                        {
                            sqlwhere += " and cls.Enabled=@Enabled";
                            dynamicParameters.Add("Enabled", parameter.Enabled.Value);
                        }

                        // The ordering is appended last so that it follows whichever optional
                        // conditions were added above.
                        sqlwhere += " order by cls.sort";

                        //获取数据
                        var records = conn.Query<ItemClassTreeResponse>(sqlwhere, dynamicParameters);

                        // No matching rows still yields Success, with an empty list.
                        return ShopCoreResponseFactory.Success(records.ToList(), "操作成功");
                    }
                }
                catch (Exception ex)
                {

                    Logger.Error(@"GallaTraBackEndClientService", "QueryItemClassTree", "", ex);
                    // The error message is the full ex.ToString(), stack trace included.
                    return ShopCoreResponseFactory.Error<List<ItemClassTreeResponse>>(ex.ToString());
                }
            });

        }

        /// <summary>
        /// Builds label/value options from enabled classes only; Value is ClassNo and ParentId is
        /// ParentClassNo, so a caller can link each option to its parent.
        /// </summary>
        public Task<ShopCoreResponse<List<SelectOptionItemExt>>> GetItemClassSelectOptionItems(BackEndSession session, bool? extend = false)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // A null extend is treated the same as false.
                        bool extendClass = extend == null ? false : extend.Value;
                        string sql = @"select ClassName as Label,ClassNo as Value,ParentClassNo as ParentId,Sort from esc_item_class where TenantId=@TenantId and Enabled=1 order by sort";

                        // In extended mode a NULL parent becomes '**', which points top-level
                        // classes at the synthetic "all" option added below. isnull only replaces
                        // SQL NULL; a parent stored as an empty string stays as it is.
                        if (extendClass)
                        {
                            //无父类别的父编号置为**。
                            sql = @"select ClassName as Label,ClassNo as Value,isnull(ParentClassNo,'**') as ParentId,Sort from esc_item_class where TenantId=@TenantId and Enabled=1 order by sort";
                        }
                        var options = conn.Query<SelectOptionItemExt>(sql, new { TenantId = session.ValidTenantKey }).ToList();

                        // The extra option is inserted at index 0 so it comes first whatever its
                        // Sort value; its Value '**' is the parent that top-level rows received in
                        // the extended query.
                        if (extendClass)
                        {
                            //增加一个选项
                            options.Insert(0, new SelectOptionItemExt { Label = "全部类别", ParentId = "", Sort = 1, Value = "**" });
                        }

                        return ShopCoreResponseFactory.Success(options, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetItemClassSelectOptionItems", "", ex);
                    return ShopCoreResponseFactory.Error<List<SelectOptionItemExt>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Lists offline classes as options, deriving each parent purely from the length of the
        /// class number, because this table's query reads no parent column.
        /// </summary>
        public Task<ShopCoreResponse<List<SelectOptionItemExt>>> GetOfflineItemClassSelectOptionItems(BackEndSession session, bool? extend = false)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        bool extendClass = extend == null ? false : extend.Value;
                        // rtrim strips padding before the lengths are measured. The parent is the
                        // number minus its last two characters, so "0102" gives "01" and "01"
                        // gives "". Only even-length numbers are kept, and every row gets Sort 0,
                        // so "order by Sort" imposes no real order.
                        string sql = @"select rtrim(ClassNo) as Value,ClassName as Label,left(rtrim(ClassNo),LEN(rtrim(ClassNo))-2) as ParentId,0 as Sort from esc_item_offline_class where TenantId=@TenantId and (LEN(rtrim(ClassNo)) % 2) =0 order by Sort";

                        // A number of length 2 is top level; in extended mode its parent becomes
                        // '**' instead of the empty string.
                        if (extendClass)
                        {
                            //扩展版本，将最顶层的父ID置为**，主要用于查询界面，
                            sql = @"select rtrim(ClassNo) as Value,ClassName as Label,case len(rtrim(ClassNo)) when 2 then '**' else left(rtrim(ClassNo),len(rtrim(ClassNo))-2) end as ParentId,0 as Sort from esc_item_offline_class where TenantId=@TenantId and (LEN(rtrim(ClassNo)) % 2) =0 order by Sort";
                        }

                        var options = conn.Query<SelectOptionItemExt>(sql, new { TenantId = session.ValidTenantKey }).ToList();
                        // The "all classes" entry with Value '**' is placed first so that the
                        // top-level rows produced by the extended query hang under it.
                        if (extendClass)
                        {
                            //增加一个选项
                            options.Insert(0, new SelectOptionItemExt { Label = "所有类别", Sort = 1, Value = "**" });
                        }

                        return ShopCoreResponseFactory.Success(options, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetOfflineItemClassSelectOptionItems", "", ex);
                    return ShopCoreResponseFactory.Error<List<SelectOptionItemExt>>(ex.ToString());
                }
            });
        }




        /// <summary>
        /// Validates the class-number length against the parent before any database work, then
        /// checks name and number uniqueness for the tenant and inserts the row.
        /// </summary>
        public Task<ShopCoreResponse> AddItemClass(ItemClass itemClass)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // A missing parent is normalised to the empty string, so the checks below and
                    // the stored row treat the class as top level.
                    if (itemClass.ParentClassNo == null)
                    {
                        itemClass.ParentClassNo = "";
                    }

                    // A top-level number must be exactly two characters: "01" passes and "012" is
                    // rejected. A null ClassNo throws here and is reported through the catch
                    // block.
                    if (itemClass.ParentClassNo == "" && itemClass.ClassNo.Length != 2)
                    {
                        return ShopCoreResponseFactory.Error("商品类别编号长度为2");
                    }

                    // A child number must be exactly two characters longer than its parent, so
                    // parent "01" needs something like "0103". Only the length is compared, not
                    // the prefix or whether the parent exists.
                    if (itemClass.ParentClassNo != "" && itemClass.ClassNo.Length != itemClass.ParentClassNo.Length + 2)
                    {
                        return ShopCoreResponseFactory.Error("子类别编号长度不合法");
                    }


                    // The name is checked before the number, so a class clashing on both reports
                    // the name. The two counts and the insert run as separate statements, not in a
                    // transaction.
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        //检查类别名称是否重复
                        var existsCount = conn.QueryFirst<int>(@"select count(1) from esc_item_class where TenantId=@TenantId and ClassName=@ClassName", new { TenantId = itemClass.TenantId, ClassName = itemClass.ClassName });
                        if (existsCount > 0)
                        {
                            return ShopCoreResponseFactory.Error(@"新增商品类别；'" + itemClass.ClassName + @"'失败，类别名称已存在");
                        }
                        //检查类别编号
                        existsCount = conn.QueryFirst<int>(@"select count(1) from esc_item_class where TenantId=@TenantId and ClassNo=@ClassNo", new { TenantId = itemClass.TenantId, ClassNo = itemClass.ClassNo });
                        if (existsCount > 0)
                        {
                            return ShopCoreResponseFactory.Error(@"新增商品类别；'" + itemClass.ClassName + @"'失败，类别编号已存在");
                        }

                        // Every value, including Path, Sort, CreateTime and ModifyTime, is taken
                        // from the ItemClass properties of the same name through Dapper's
                        // parameter mapping.
                        var sql = @"insert into esc_item_class(TenantId,ClassNo,ClassName,ParentClassNo,Enabled,Icon,Sort,CreatorId,CreateTime,ModifierId,ModifyTime,Path)
                            values(@TenantId,@ClassNo,@ClassName,@ParentClassNo,@Enabled,@Icon,@Sort,@CreatorId,@CreateTime,@ModifierId,@ModifyTime,@Path)";
                        conn.Execute(sql, itemClass);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {

                    Logger.Error(@"GallaTraBackEndClientService", "AddItemClass", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Updates a class identified by tenant and ClassNo. ClassNo acts as the key, so the SET of
        /// ClassNo writes back the same value and a class number cannot be changed here. No length
        /// rule is checked here, unlike AddItemClass.
        /// </summary>
        public Task<ShopCoreResponse> EditItemClass(ItemClass itemClass)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // The name check excludes the row being edited, so saving a class under its
                    // current name is accepted.
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        //检查类别名称是否重复
                        var existsCount = conn.QueryFirst<int>(@"select count(1) from esc_item_class where TenantId=@TenantId and ClassName=@ClassName and ClassNo != @ClassNo",
                            new { TenantId = itemClass.TenantId, ClassName = itemClass.ClassName, itemClass.ClassNo });
                        if (existsCount > 0)
                        {
                            return ShopCoreResponseFactory.Error(@"修改商品类别；'" + itemClass.ClassName + @"'失败，类别名称已存在");
                        }


                        // ModifyTime comes from the database clock via getdate(), not from the
                        // ItemClass object.
                        var sql = @"update esc_item_class set ClassNo=@ClassNo,ClassName=@ClassName,ParentClassNo=@ParentClassNo,Enabled=@Enabled,Icon=@Icon,
                                Sort=@Sort,Path=@Path,ModifierId=@ModifierId,ModifyTime=getdate() where TenantId=@TenantId and ClassNo=@ClassNo";

                        // The affected row count is not read, so a ClassNo that matches nothing
                        // still returns Success.
                        conn.Execute(sql, itemClass);


                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {

                    Logger.Error(@"GallaTraBackEndClientService", "EditItemClass", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> DeleteItemClass(BackEndSession session, params string[] classNo)
        {
            return Task.Factory.StartNew(
                () =>
                {
                    IDbTransaction trans = null;
                    try
                    {
                        using (var conn = DbUtil.CreateConnectionAndOpen())
                        {
                            // The child check, the delete and the recording of deleted keys all
                            // share this transaction, so they either all commit or none do.
                            trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                            // The whole batch is refused if any row names one of the listed
                            // classes as its parent, including rows in the same batch: deleting
                            // "01" and "0101" together fails because "0101" has parent "01".
                            var existsChild = conn.QueryFirst<int>(@"select count(1) from esc_item_class where TenantId=@TenantId and ParentClassNo in @classNo",
                                new { TenantId = session.ValidTenantKey, classNo = classNo }, trans);
                            if (existsChild > 0)
                            {
                                // Returning here skips Commit; nothing has been written yet, and
                                // the transaction ends when the connection is disposed.
                                return ShopCoreResponseFactory.Error("存在子类别,不允许删除");
                            }

                            var sql = @"delete from esc_item_class where TenantId=@TenantId and ClassNo in @ClassNo";
                            // The deleted keys are passed to DeletedKeysService on the same
                            // connection and transaction, so a failure there prevents the Commit
                            // below and the delete is not kept.
                            conn.Execute(sql, new { TenantId = session.ValidTenantKey, ClassNo = classNo }, trans);
                            //加入删除缓存表的缓存
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemClass,session.ValidTenantKey, classNo.ToList(),conn ,trans);
                            trans.Commit();
                            return ShopCoreResponseFactory.Success();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(@"GallaTraBackEndClientService", "DeleteItemClass", "", ex);
                        return ShopCoreResponseFactory.Error(ex.ToString());
                    }
                }
            );
        }

        /// <summary>
        /// Fetches one class by tenant and number. An unknown number gives Success with null data
        /// rather than an error.
        /// </summary>
        public Task<ShopCoreResponse<ItemClassInfo>> GetItemClass(BackEndSession session, string classNo)
        {
            return Task.Factory.StartNew(
                () =>
                {
                    try
                    {
                        using (var conn = DbUtil.CreateConnectionAndOpen())
                        {
                            var sql = @"select * from esc_item_class where TenantId=@TenantId and ClassNo=@ClassNo";
                            return ShopCoreResponseFactory.Success(conn.Query<ItemClassInfo>(sql, new { TenantId = session.ValidTenantKey, ClassNo = classNo }).FirstOrDefault(), "操作成功");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(@"GallaTraBackEndClientService", "GetItemClass", "", ex);
                        return ShopCoreResponseFactory.Error<ItemClassInfo>(ex.ToString());

                    }
                }
                );
        }

        /// <summary>
        /// Sets Enabled for every key in request.Keys in one statement, recording operatorId as the
        /// modifier and the database time as ModifyTime. Keys that match no row are ignored without
        /// error.
        /// </summary>
        public Task<ShopCoreResponse> EnabledItemClass(BackEndSession session, string operatorId, EnabledRequest request)
        {
            return Task.Factory.StartNew(
                () =>
                {
                    try
                    {
                        using (var conn = DbUtil.CreateConnectionAndOpen())
                        {
                            var sql = @"update esc_item_class set Enabled=@Enabled,ModifierId = @ModifierId,ModifyTime=getdate() where TenantId=@TenantId and ClassNo in @ClassNo";

                            conn.Execute(sql, new { TenantId = session.ValidTenantKey, Enabled = request.Enable, ClassNo = request.Keys, ModifierId = operatorId });
                            return ShopCoreResponseFactory.Success();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(@"GallaTraBackEndClientService", "EnabledItemClass", "", ex);
                        return ShopCoreResponseFactory.Error(ex.ToString());

                    }
                }
                );
        }

        #endregion

        #region item
        /// <summary>
        /// Maps a GenerateSqlType value to a fixed, parameterised insert statement whose @ names
        /// must match the properties of the object later passed to Dapper. CreateTime and
        /// ModifyTime are filled by getdate() in every statement that has them.
        /// </summary>
        private string GenerateSql(GenerateSqlType type)
        {
            string sql = string.Empty;
            switch (type)
            {
                case GenerateSqlType.InsertItem:
                    sql = @"insert into esc_item(TenantId,ItemNo,ItemName,ItemType,ClassNo,OfflineClassNo,Enabled,AttrGroupId,UnitNo,PricePolicy,Price,FreightPolicy,CityFreight,ProvinceFreight,TranProvinceFreight,Description,LowerQtyLimit,UpperQtyLimit,
                                                                      SoldQty,FreeRefundIn7daysFlag,WholesaleFlag,RetailFlag,UnsaleableFlag,Weight,Sort,CreatorId,CreateTime,ModifierId,ModifyTime)
                                         values(@TenantId,@ItemNo,@ItemName,@ItemType,@ClassNo,@OfflineClassNo,@Enabled,@AttrGroupId,@UnitNo,@PricePolicy,@Price,@FreightPolicy,@CityFreight,@ProvinceFreight,@TranProvinceFreight,@Description,@LowerQtyLimit,@UpperQtyLimit,
                                                                      @SoldQty,@FreeRefundIn7daysFlag,@WholesaleFlag,@RetailFlag,@UnsaleableFlag,@Weight,@Sort,@CreatorId,getdate(),@ModifierId,getdate())";
                    break;
                case GenerateSqlType.InsertSubItem:
                    sql = @"insert into esc_subitem(TenantId,SubItemNo,ItemNo,Spec,Price,StockQty,LowerQtyLimit,UpperQtyLimit,SoldQty,Weight,Enabled,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                            values (@TenantId,@SubItemNo,@ItemNo,@Spec,@Price,@StockQty,@LowerQtyLimit,@UpperQtyLimit,@SoldQty,@Weight,@Enabled,@CreatorId,getdate(),@ModifierId,getdate())";
                    break;
                case GenerateSqlType.InsertSubItemAttr:
                    sql = @"insert into esc_subitem_attr(TenantId,Id,SubItemNo,AttrId,AttrDetailId,ModifyTime)
                                                  values(@TenantId,@Id,@SubItemNo,@AttrId,@AttrDetailId,getdate())";
                    break;
                case GenerateSqlType.InsertSubItemMap:
                    sql = @"insert into esc_subitem_map(TenantId,Id,SubItemNo,OfflineItemNo,Barcode,ItemName,MapQty,UnitPrice,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                                values (@TenantId,@Id,@SubItemNo,@OfflineItemNo,@Barcode,@ItemName,@MapQty,@UnitPrice,@CreatorId,getdate(),@ModifierId,getdate())";
                    break;
                case GenerateSqlType.InsertItemResource:
                    sql = @"insert into esc_item_resource(Id,TenantId,ItemNo,SubItemNo,ResourceType,Path,Sort,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                                  values (@Id,@TenantId,@ItemNo,@SubItemNo,@ResourceType,@Path,@Sort,@CreatorId,getdate(),@ModifierId,getdate())";
                    break;
                // The shop-item insert is guarded by "if not exists" on tenant, item and shop, so
                // running it again for an existing row inserts nothing.
                case GenerateSqlType.InsertShopItem:
                    sql = @"if not exists (select 1 from esc_shop_item where TenantId = @TenantId and ItemNo = @ItemNo and ShopNo = @ShopNo)
                            insert into esc_shop_item(TenantId,Id,ItemNo,ShopNo,Price,Enabled,ModifierId,ModifyTime) values(@TenantId,@Id,@ItemNo,@ShopNo,@Price,@Enabled,@ModifierId,getdate())";
                    break;
                // The same guard applies with SubItemNo added, keeping one row per tenant, item,
                // sub-item and shop.
                case GenerateSqlType.InsertShopSubItem:
                    sql = @"if not exists (select 1 from esc_shop_subitem where TenantId = @TenantId and ItemNo = @ItemNo and SubItemNo = @SubItemNo and ShopNo = @ShopNo) 
                            insert into esc_shop_subitem(TenantId,Id,ItemNo,SubItemNo,ShopNo,Price,Enabled,ModifierId,ModifyTime) values(@TenantId,@Id,@ItemNo,@SubItemNo,@ShopNo,@Price,@Enabled,@ModifierId,getdate())";
                    break;
                // Any enum value without a case throws NotSupportedException instead of returning
                // an empty statement.
                default:
                    throw new NotSupportedException("不支持的语句类型");

            }
            return sql;
        }

        #endregion

    }
}
