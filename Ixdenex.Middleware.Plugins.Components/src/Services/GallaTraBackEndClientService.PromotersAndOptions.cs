/*
 * Runs the back end's tenant-scoped reads and writes for promoter mappings, a per-operator
 * promoter report and tenant option settings, using Dapper over a SQL database. Each public method
 * wraps its work in Task.Factory.StartNew, opens its own connection through
 * DbUtil.CreateConnectionAndOpen and binds session.ValidTenantKey as TenantId wherever a tenant
 * column is filtered. When the database work throws, it logs through Logger and returns an error
 * response from ShopCoreResponseFactory. The option methods share OptionService.OptionFields as
 * the catalogue of known option keys. GetOptions brings stored rows in line with that catalogue,
 * SaveOptions updates stored keys or inserts catalogued ones, OptionSync returns rows modified
 * since a time, and GetOptionValueByKey reads a single value.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Domain.Promoter;
using Ixdenex.eShopCore.CommModels.Domain.Report;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Components;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// 删除推广员
        /// </summary>
        /// <param name="session"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> DeletePromoter(BackEndSession session, params string[] ids)
        {
            // The work runs as a thread-pool task, and the Dapper calls inside it are synchronous,
            // so the returned Task completes only after the delete has finished or failed.
            return Task.Factory.StartNew(() =>
            {
                // An empty id list is rejected before any connection is opened.
                if (ids.Length == 0)
                {
                    return ShopCoreResponseFactory.Error("请选择删除数据");
                }
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Dapper expands "in @Ids" into one parameter per array element, so ids
                        // {"a","b"} become in (@Ids1,@Ids2). The TenantId condition limits the
                        // delete to the session tenant's rows, so ids of other tenants match
                        // nothing.
                        string deletesql = $@"delete from esc_share_reward_promoter_map where TenantId=@TenantId and Id in @Ids";

                        conn.Execute(deletesql, new { TenantId = session.ValidTenantKey, Ids = ids });

                        // Success does not depend on the affected row count, so ids that match no
                        // row still succeed.
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    // The error response carries the full exception text, including the stack
                    // trace.
                    Logger.Error("GallaTraBackEndClientService", "DeletePromoter", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 启用推广员
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> EnablePromoter(BackEndSession session, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // Null or empty Keys is rejected before a connection is opened.
                    if (request.Keys == null || request.Keys.Length == 0)
                    {
                        return ShopCoreResponseFactory.Error("请选择要更改的数据");
                    }

                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Every listed Id of this tenant gets StateFlag set to request.Enable in
                        // one statement, using the same list expansion as the delete. Ids that are
                        // not found are ignored.
                        string enablesql = $@"update esc_share_reward_promoter_map set StateFlag=@StateFlag where Id in @Ids and TenantId=@TenantId";

                        conn.Execute(enablesql, new { StateFlag = request.Enable, Ids = request.Keys, TenantId = session.ValidTenantKey });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EnablePromoter", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 推广员报表
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCorePageResponse<PromoterReportResponse, ReportTotal>> GetPromoterReportPage(BackEndSession session, PromoterConditionParameter request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        //追加参数
                        DynamicParameters parameter = new DynamicParameters();

                        // TenantId is always bound. Each optional filter adds its SQL fragment and
                        // its parameter together, so the statement text and the parameter set stay
                        // consistent.
                        parameter.Add("TenantId", session.ValidTenantKey);
                        StringBuilder sqlwhere = new StringBuilder();
                        // OperId filters on the promoter's offline user id. Null or empty means no
                        // operator filter.
                        if (!string.IsNullOrEmpty(request.OperId))
                        {
                            sqlwhere.Append(" and b.OfflineUserId =@OfflineUserId");
                            parameter.Add("OfflineUserId", request.OperId ?? "");
                        }
                        // StateFlag is nullable, and null leaves the state unfiltered.
                        if (request.StateFlag != null)
                        {
                            sqlwhere.Append(" and b.StateFlag=@StateFlag");
                            parameter.Add("StateFlag", request.StateFlag.Value);
                        }
                        // The date bounds apply to the record's createtime and are inclusive.
                        // Either bound can be absent, which leaves that side of the range open.
                        if (request.StartDate.HasValue)
                        {
                            sqlwhere.Append(" and a.createtime>=@StartDate");
                            parameter.Add("StartDate", request.StartDate.Value);
                        }

                        if (request.EndDate.HasValue)
                        {
                            sqlwhere.Append(" and a.createtime<=@EndDate");
                            parameter.Add("EndDate", request.EndDate.Value);
                        }
                        // The same condition text goes into both queries, so the totals and the
                        // page rows cover the same filtered records. Only fixed fragments with
                        // placeholders are interpolated, and the values travel as parameters.
                        string sqlcondition = sqlwhere.ToString();

                        // The inner query groups the records by operator and yields one row per
                        // operator with its record count and order amount. The outer query counts
                        // those groups as Records and sums them, and isnull turns an empty result
                        // into zeros. Example: two operators with 3 and 5 records and amounts 10
                        // and 20 give Records=2, Total=8, OrderAmount=30.
                        string queryCountSql = $@"select count(1) as Records,isnull(sum(q.total),0) as Total,isnull(sum(q.OrderAmount),0) as OrderAmount from (select count(*) as total,sum(a.OrderAmount) as OrderAmount from esc_share_reward_scheme_relevance_record a
			                                  inner join esc_share_reward_promoter_map b on a.UserIdA = b.OnlineUserId
			                                  inner join sys_user_info c on b.OfflineUserId = c.oper_id
			                                  where a.TenantId = @TenantId {sqlcondition}
			                                  group by c.oper_id,c.oper_name) as q;";
                        // row_number over oper_id numbers the grouped operator rows in a fixed
                        // order, and the outer filter keeps rowno between rowstart and rowrend
                        // inclusive. The filter sits in an outer query because a window result
                        // cannot be filtered in the same select.
                        string querySql = $@"select * from (select row_number() over(order by c.oper_id) as rowno,c.oper_id as OfflineUserId,c.oper_name as OfflineUserName,count(*) as Total,sum(a.OrderAmount) as OrderAmount from esc_share_reward_scheme_relevance_record a
			                      inner join esc_share_reward_promoter_map b on a.UserIdA = b.OnlineUserId
			                      inner join sys_user_info c on b.OfflineUserId = c.oper_id
			                      where a.TenantId = @TenantId {sqlcondition}
			                      group by c.oper_id,c.oper_name ) as q where rowno between @rowstart and @rowrend;";

                        // The page bounds come from ConditionParameterService.GetRowRange and are
                        // applied inclusively by the between clause.
                        RowRange range = ConditionParameterService.GetRowRange(request);
                        parameter.Add("rowstart", range.RowStart);
                        parameter.Add("rowrend", range.RowEnd);

                        var querySqls = querySql;

                        // Both statements go in one batch, separated by the semicolon that ends
                        // the count query. The results must be read in that order: first the
                        // totals, then the page rows.
                        var multi = conn.QueryMultiple(queryCountSql + querySqls, parameter);
                        // The count query always returns exactly one row, because its outer select
                        // aggregates without a group by, so ReadFirst finds a row even when no
                        // records match.
                        var totallist = multi.ReadFirst<PromoterReportHeadResponse>();
                        var recordlist = multi.Read<PromoterReportResponse>();

                        // The "total" and "orderAmount" entries hold sums across all pages, and
                        // Records is passed as the total row count used for paging.
                        ReportTotal total = new ReportTotal();
                        total.Add("total", totallist.Total);
                        total.Add("orderAmount", totallist.OrderAmount);

                        return ShopCoreResponseFactory.PageSuccess(recordlist, total, totallist.Records);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the other methods, this one returns only the exception message.
                    Logger.Error("GallaTraBackEndClientService", "GetPromoterPage", "", ex);
                    return ShopCoreResponseFactory.PageError<PromoterReportResponse, ReportTotal>(ex.Message);
                }
            });
        }

        public Task<ShopCoreResponse<FrontEndOption>> GetOptionValueByKey(BackEndSession session, string key)
        {
            return Task.Factory.StartNew(() =>
            {
                // The lookup is by tenant and key, and the first matching value is used.
                string sql = $@"select optval from esc_option where TenantId=@TenantId and optkey=@optkey";

                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // FirstOrDefault yields null when the key has no row, and that null is
                        // passed with the key to OptionService.GetFrontEndOption.
                        string value = conn.Query<string>(sql, new { optkey = key, TenantId = session.ValidTenantKey }).FirstOrDefault();

                        return ShopCoreResponseFactory.Success(OptionService.GetFrontEndOption(key, value), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetOptionValueByKey", "", ex);
                    return ShopCoreResponseFactory.Error<FrontEndOption>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// get all option
        /// </summary>
        /// <param name="session"></param>
        /// <param name="optionType"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<ExpandoObject>> GetOptions(BackEndSession session, OptionType? optionType)
        {
            return Task.Factory.StartNew(() =>
            {
                // The OptType condition is appended only when a type is given, and the parameter
                // object chosen below matches that choice.
                string sql = $@"select * from esc_option where TenantId=@TenantId ";
                if (optionType.HasValue)
                {
                    sql += @" and OptType=@OptType ";
                }
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        KeyValuePair<string, string>[] option;
                        // Each pass reads the stored rows, deletes stored keys that are absent
                        // from the catalogue, inserts catalogue keys that are missing, then reads
                        // again. The loop ends when no key is missing or no insertable entry is
                        // found, so after inserts `option` holds the re-read rows, including the
                        // new ones.
                        while (true)
                        {
                            // The cast to object lets the two different anonymous parameter types
                            // share one conditional expression. Each row becomes a key/value pair.
                            option = conn.Query<Option>(sql, optionType.HasValue ? (object)new { OptType = optionType, TenantId = session.ValidTenantKey } : new { TenantId = session.ValidTenantKey }).Select(t => new KeyValuePair<string, string>(t.OptKey, t.OptVal)).ToArray();

                            var optionFields = OptionService.OptionFields;

                            var keys = option.Select(t => t.Key).ToArray();

                            string[] noexistkeys = null;
                            if (optionType.HasValue)
                            {
                                // With a type given, only catalogue entries of that type whose key
                                // is not stored count as missing. Without one, every catalogue key
                                // that is not stored counts.
                                noexistkeys = optionFields.Where(t => t.Value.OptionType == optionType && !keys.Contains(t.Key)).Select(t => t.Key).ToArray();
                            }
                            else
                            {
                                noexistkeys = optionFields.Keys.Where(t => !keys.Contains(t)).ToArray();
                            }

                            //已经被删除了，但是没有从数据库里面删除
                            var deletekeys = option.Where(t => !optionFields.Select(a => a.Key).Contains(t.Key)).ToList();

                            if (deletekeys != null && deletekeys.Count > 0)
                            {
                                string deletesql = $@"delete from esc_option where TenantId=@TenantId and OptKey in @OptKey";
                                conn.Execute(deletesql, new { OptKey = deletekeys.Select(t => t.Key).ToArray(), TenantId = session.ValidTenantKey });
                            }

                            // Nothing missing means the stored rows already cover the catalogue
                            // for this scope, so the loop stops.
                            if (noexistkeys == null || noexistkeys.Length == 0)
                            {
                                break;
                            }

                            var addOptions = new List<Option>();
                            foreach (var item in noexistkeys)
                            {
                                // The inserted OptKey comes from field.Field, not from the
                                // dictionary key it was found under.
                                if (optionFields.TryGetValue(item, out OptionField field) && field != null)
                                {
                                    Option optInsert = new Option()
                                    {
                                        OptName = field.Name,
                                        OptKey = field.Field,
                                        TenantId = session.ValidTenantKey,
                                        OptType = field.OptionType,
                                        OptDesc = field.Desc
                                    };
                                    // The creator and modifier are both the session user. The
                                    // insert statement sets both timestamp columns with getdate().
                                    optInsert.CreatorId = optInsert.ModifierId = session.Id;
                                    optInsert.CreateTime = optInsert.ModifyTime = DateTime.Now;
                                    // The stored value is the catalogue default, or an empty
                                    // string when there is none, so OptVal is never null.
                                    optInsert.OptVal = field.DefaultValue ?? string.Empty;
                                    addOptions.Add(optInsert);
                                }
                            }
                            // When no missing key produced an insertable entry, the loop stops
                            // instead of re-reading.
                            if (addOptions.Count <= 0)
                            {
                                break;
                            }
                            IDbTransaction transaction = null;
                            try
                            {
                                // All inserts of this pass share one ReadCommitted transaction, so
                                // they commit together or not at all.
                                transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                                string insertsql = $@"insert into esc_option (TenantId,OptKey,OptName,OptType,OptVal,OptDesc,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                                    values (@TenantId,@OptKey,@OptName,@OptType,@OptVal,@OptDesc,@CreatorId,getdate(),@ModifierId,getdate())";

                                // Given a list, Dapper runs the insert once per element, each
                                // within the transaction.
                                conn.Execute(insertsql, addOptions, transaction);

                                transaction.Commit();
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("GallaTraBackEndClientService", "GetOptions", "", ex);
                                // An insert failure ends the method with an error response from
                                // inside the loop.
                                return ShopCoreResponseFactory.Error<ExpandoObject>(ex.ToString());
                            }
                        }

                        // The ExpandoObject is filled through its dictionary interface, using keys
                        // produced by GetFrontEndOption. When two rows map to the same key, the
                        // first one is kept.
                        IDictionary<string, object> dm = new ExpandoObject();
                        foreach (var item in option)
                        {
                            FrontEndOption fo = OptionService.GetFrontEndOption(item.Key, item.Value);
                            if (!dm.ContainsKey(fo.Key))
                            {
                                dm.Add(fo.Key, fo.Value);
                            }
                        }
                        return ShopCoreResponseFactory.Success(dm as ExpandoObject, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetOptions", "", ex);
                    return ShopCoreResponseFactory.Error<ExpandoObject>(ex.ToString());
                }

            });
        }

        /// <summary>
        /// 获取商家最新配置
        /// </summary>
        /// <param name="session"></param>
        /// <param name="lastDate"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<KeyValuePair<string, string>[]>> OptionSync(BackEndSession session, DateTime? lastDate = null)
        {
            return Task.Factory.StartNew(() =>
            {
                // Without a lastDate, a fixed early default is used, so in effect every option row
                // of the tenant is returned.
                if (!lastDate.HasValue)
                {
                    lastDate = new DateTime(2022, 01, 01);
                }
                // The aliases Key and Value match the KeyValuePair constructor parameters, so
                // Dapper can build each pair. The comparison is >=, so a row modified exactly at
                // lastDate is returned again on the next sync.
                string sql = $@"select OptKey 'Key',OptVal 'Value' from esc_option where TenantId=@TenantId and ModifyTime>=@ModifyTime";
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var qr = conn.Query<KeyValuePair<string, string>>(sql, new { TenantId = session.ValidTenantKey, ModifyTime = lastDate });

                        return ShopCoreResponseFactory.Success(qr.ToArray(), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "OptionSync", "", ex);
                    return ShopCoreResponseFactory.Error<KeyValuePair<string, string>[]>(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> SaveOptions(BackEndSession session, OptionSaveRequest[] request)
        {
            return Task.Factory.StartNew(() =>
            {
                // Null or empty requests are rejected before a connection is opened.
                if (request == null || request.Length == 0)
                {
                    return ShopCoreResponseFactory.Error("请求参数异常");
                }

                // This query finds which of the requested keys already have a row for the tenant,
                // which decides between update and insert for each item.
                string sql = $@"select OptKey from esc_option where TenantId=@TenantId and OptKey in @OptKey";

                using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                {
                    // Dapper buffers the result by default, so the Contains checks below scan an
                    // in-memory list and send no new queries.
                    var result = conn.Query<string>(sql, new { TenantId = session.ValidTenantKey, OptKey = request.Select(a => a.Key) });

                    IDbTransaction transaction = null;
                    try
                    {
                        var optionFields = OptionService.OptionFields;

                        // Every update and insert joins one ReadCommitted transaction, committed
                        // only after all items are processed. An exception leaves it uncommitted.
                        transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                        foreach (var item in request)
                        {
                            // For an existing key, only the value, the modifier and the modify
                            // time change. The name, type and description stay as stored.
                            if (result.Contains(item.Key))
                            {
                                string setsql = $@"update esc_option set OptVal=@OptVal,ModifierId=@ModifierId,ModifyTime=getdate() where TenantId=@TenantId and OptKey=@OptKey";
                                conn.Execute(setsql, new { OptKey = item.Key, TenantId = session.ValidTenantKey, OptVal = item.Value, ModifierId=session.Id }, transaction);
                            }
                            else
                            {
                                // A key that is neither stored nor in the catalogue is skipped
                                // without error.
                                if (optionFields.TryGetValue(item.Key, out OptionField field) && field != null)
                                {
                                    string insertsql = $@"insert into esc_option (TenantId,OptKey,OptName,OptType,OptVal,OptDesc,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                                    values (@TenantId,@OptKey,@OptName,@OptType,@OptVal,@OptDesc,@CreatorId,getdate(),@ModifierId,getdate())";
                                    Option optInsert = new Option()
                                    {
                                        OptName = field.Name,
                                        OptKey = field.Field,
                                        TenantId = session.ValidTenantKey,
                                        OptType = field.OptionType,
                                        OptDesc = field.Desc
                                    };
                                    optInsert.CreatorId = optInsert.ModifierId = session.Id;
                                    optInsert.CreateTime = optInsert.ModifyTime = DateTime.Now;
                                    // The request value wins, then the catalogue default, then an
                                    // empty string. Example: Value null with DefaultValue "1"
                                    // stores "1".
                                    optInsert.OptVal = item.Value ?? field.DefaultValue ?? string.Empty;
                                    conn.Execute(insertsql, optInsert, transaction);
                                }
                            }
                        }

                        // Commit runs only after the loop, so all items are applied together.
                        transaction.Commit();

                        return ShopCoreResponseFactory.Success();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("GallaTraBackEndClientService", "SaveOptions", "", ex);
                        return ShopCoreResponseFactory.Error(ex.ToString());
                    }
                }
            });
        }

        /// <summary>
        /// 获取线下vip类型
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<List<OfflineVipTypeRequest>>> GeOfflineVipType(BackEndSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // rtrim strips trailing padding from the id and name columns. The query
                        // has no tenant condition and returns every row of pos_vip_type.
                        string sql = $@"select rtrim(type_id) as VipTypeId, rtrim(type_name) as VipTypeName from pos_vip_type";
                        var list = conn.Query<OfflineVipTypeRequest>(sql);

                        return ShopCoreResponseFactory.Success(list.ToList(), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GeOfflineVipType", "", ex);
                    return ShopCoreResponseFactory.Error<List<OfflineVipTypeRequest>>(ex.ToString());
                }

            });
        }
    }
}
