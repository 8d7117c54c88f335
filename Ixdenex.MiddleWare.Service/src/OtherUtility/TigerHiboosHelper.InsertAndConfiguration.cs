/*
 * Moves order data into big-buy sheets, runs one-off repairs on the front database, loads the
 * timer settings and lookup tables into the shared cache, and starts the first item upload.
 * InsertOrder checks items_activity for the order, converts it with ConvertOrder, inserts it
 * through ItemInOutHelper, and then records the order source. LoadConfig fills a new HiboosCache
 * and assigns it to the shared cache field only after every step has succeeded, so a failed load
 * keeps the previous cache. Every method that opens its own connection disposes of it in a finally
 * block.
 */
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System;
using System.Web;
using System.Xml.Serialization;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static partial class TigerHiboosHelper
    {
        #region Insert

        /// <summary>选取new框架中的交班单，并同步到Hiboos</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool InsertOrder(object cn, dynamic order, dynamic json, bool fromDbFlag)
        {
            // The order id, as a string, is matched against actid; this check runs only when
            // fromDbFlag is false.
            string sql = "SELECT COUNT(1) FROM items_activity WHERE actid = @actid";
            W82RetMsg r = new W82RetMsg();
            if (!fromDbFlag)
            {
                int count = ((IDbConnection)cn).Query<int>(sql, new { actid = Convert.ToString(order.id) }).FirstOrDefault();
                // Exactly one existing row means the order is already synced: only its source is
                // saved and true is returned, with no conversion. A count of zero, or of two or
                // more, goes on to a fresh insert.
                if (count == 1)
                {
                    SaveOrderSrcToLast(cn, order, json, true);
                    return true;
                }
            }
            try
            {
                OrderConvertResult cr = ConvertOrder(cn, order);
                if (!cr.Succed)
                {
                    // A failed conversion returns false without a log entry here.
                    return false;
                }

                // r is replaced only here. Any exception thrown during conversion or insert is
                // logged with sheetid, actid and src, and the method returns false.
                r = ItemInOutHelper.InsertCoBigBuySheet(cr.Sheet, true);
            }
            catch (Exception ex)
            {
                Log.SpyLog(LogEnum.HiboosTimer, string.Format("同步处理销售异常， sheetid={0}, actid={1}, lastsrc={2}", Convert.ToString(order.sheetid), Convert.ToString(order.id), Convert.ToString(order.src)), string.Format("错误信息：{0}", ex.ToString()));
                return false;
            }

            // A failed insert is logged and its source is not recorded. On success, orders read
            // from the database have their source updated by id and sheetid. Other orders have
            // their source saved through SaveOrderSrcToLast.
            if (!r.State) { Log.SpyLog(LogEnum.HiboosTimer, string.Format("同步处理销售失败， sheetid={0}, actid={1}, lastsrc={2}", Convert.ToString(order.sheetid), Convert.ToString(order.id), Convert.ToString(order.src)), string.Format("失败信息：{0}", r.Msg)); }
            else if (fromDbFlag) { UpdateOrderSrc(cn, Convert.ToString(order.id), Convert.ToString(order.sheetid)); }
            else { SaveOrderSrcToLast(cn, order, json, true); }
            return r.State;
        }

        #endregion

        #region Updates

        /// <summary>
        /// Runs three repairs in a fixed order. Each has its own try, so the first failure logs its
        /// SQL and returns false before the later steps run. Earlier steps are not undone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool UpdateDb()
        {
            var cn = GlobalHelper._Global.GetDBHelper().GetConnection();
            string sql = "";
            try
            {
                try
                {
                    // Fills an empty or null lastsrc with the value of the swap column.
                    sql = "update items_activity set lastsrc = swap WHERE isnull(lastsrc, '') = ''";
                    cn.Query<int>(sql);
                }
                catch (Exception ex)
                {
                    Log.SpyLog(LogEnum.FunctionBN, @"修复items_activity表的lastsrc字段值,执行的SQL语句：" + sql, ex);
                    return false;
                }
                try
                {
                    sql = "select count(1) from sysobjects where name = 'w71_user_classes'";
                    // The table is dropped only when sysobjects reports exactly one object with
                    // that name.
                    if (cn.Query<int>(sql).FirstOrDefault() == 1)
                    {
                        sql = "drop table w71_user_classes";
                        cn.Query(sql);
                    }
                }
                catch (Exception ex)
                {
                    Log.SpyLog(LogEnum.FunctionBN, @"删除w71_user_classes表,执行的SQL语句：" + sql, ex);
                    return false;
                }
                try
                {
                    // Clears party category ids that no longer exist in party_cate.
                    sql = "UPDATE party SET cateid = null WHERE cateid NOT IN (SELECT cateid FROM party_cate)";
                    cn.Query(sql);
                }
                catch (Exception ex)
                {
                    Log.SpyLog(LogEnum.FunctionBN, @"将party表中无效的cateid字段值设为null,执行的SQL语句：" + sql, ex);
                    return false;
                }
                return true;
            }
            finally
            {
                if (cn != null) cn.Dispose();
            }
        }

        #endregion

        #region Load Configurations
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>加载设置</summary>
        static bool LoadConfig()
        {
            var frontDbIns = GlobalHelper._Global.GetDBHelper().GetConnection();

            //获取最近一次的同步时间
            var sql = "select MAX(prevSyncTime_Items) as prevSyncTime_Items from items_activity WITH(NoLock) WHERE (prevSyncTime_Items IS NOT NULL)";
            DateTime? lastOrderSyncTime_ = null;
            // If this query fails, the method logs and returns false before any cache is built.
            try { lastOrderSyncTime_ = frontDbIns.Query<DateTime?>(sql).FirstOrDefault(); }
            catch (Exception ex) { Log.SpyLog(LogEnum.FunctionBN, "盒子同步出错！读取最近一次同步时间出错\r执行的SQL语句:" + sql, ex); return false; }

            try
            {
                HiboosCache c = new HiboosCache();
                IDictionary<string, string> cfg = null;

                //获取最小同步间隔，单位分钟
                cfg = GlobalHelper._Global.GetSysOptionValuesByKeyPrefix("WXHB-W8");

                // A null result means there are no WXHB-W8 options at all. Keys that are missing
                // fall back to the GetValue defaults, for example TimerMins 10 and PrintableRatio
                // 10.
                if (cfg != null)
                {
                    c.Config = new HiboosConfig
                    {
                        TimerMins = GetValue(cfg, "WXHB-W80010", 10),
                        PrintableRatio = GetValue(cfg, "W82401", 10d),
                        PrintableClasses = Convert.ToString(GetValue(cfg, "W82501", "")).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries),
                        Weightable = GetValue(cfg, "W82601", 0),
                        WeighableGoods = Convert.ToString(GetValue(cfg, "W82501", "")).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries),
                        WxApiTickMins = GetValue(cfg, "W82001", 10),
                        WxApiIdleErrCount = GetValue(cfg, "W82101", 0),
                        WxApiResetTimerMins = GetValue(cfg, "WXHB-W80014", 0),
                        Wx1DayGoodsCard_Flag = GetValue(cfg, "WXHB-W80015", 0)
                    };
                }
                else
                {
                    Log.SpyLog(LogEnum.HiboosTimer, "请检查配置表(psn_var)的设置 WXHB-W* 的键值占位及类型");
                    return false;
                }

                //获取分类列表
                c.Classes = RefreshClasses(frontDbIns);
                
                //获取秤适应商品的前缀列表
                cfg = GlobalHelper._Global.GetSysOptionValuesByKeyPrefix("WXHB-W89");
                // The second prefix, WXHB-W89, must also return options, or the load fails and the
                // cache stays as it was.
                if (cfg != null)
                {
                    c.WeightMaps = RefreshWeightMaps(frontDbIns);
                    c.PrintRulesAdv = BuildRules(Convert.ToString(GetValue(cfg, "WXHB-W89801", "")));
                    c.PrintRules = BuildRules(Convert.ToString(GetValue(cfg, "WXHB-W89901", "")));
                    // KeepFrom is 0 only when WXHB-W80014 equals "1". Any other value, or a
                    // missing value (default ""), gives 1.
                    c.KeepFrom = Convert.ToString(GetValue(GlobalHelper._Global.GetSysOptionValuesByKeyPrefix("WXHB-W8"), "WXHB-W80014", "")) == "1" ? 0 : 1;
                }
                else
                {
                    Log.SpyLog(LogEnum.HiboosTimer, "请检查配置表(psn_var)的设置 WXHB-W89A 的键值占位及类型，A任意数字");
                    return false;
                }

                
                // The shared cache is assigned at this one point, after all lookups have
                // succeeded.
                cache = c;
                return true;
            }
            catch (Exception ex)
            {
                // The logged SQL is the sync-time query, because no later step changes sql.
                Log.SpyLog(LogEnum.HiboosTimer, string.Format("盒子同步出错！加载设置出错\r执行的sql:{0}", sql), ex);
                return false;
            }
            finally
            {
                if (frontDbIns != null) frontDbIns.Dispose();
            }
        }

        /// <summary>
        /// Splits s on commas and skips the first piece. Each remaining piece is split at its first
        /// underscore into an outer key and an inner key whose value is "". For example
        /// ",1310_0014111_003,1310_0020" gives {"1310": {"0014111_003": "", "0020": ""}}. An empty
        /// string gives an empty dictionary. A piece with no underscore, or a repeated inner key,
        /// throws, and LoadConfig catches the exception.
        /// </summary>
        private static Dictionary<String, Dictionary<String,String>> BuildRules(string s)
        {
            var ss = s.Split(',');
            Dictionary<String, Dictionary<String, String>> d = new Dictionary<String, Dictionary<String, String>>(ss.Length - 1);
            
            //ss[0] 为空
            for (var i = 1; i < ss.Length; i++)
            {
                //1310_0014111_003
                var v1 = ss[i].Split(new[] { '_' }, 2);
                // Pieces with the same prefix are grouped under one inner dictionary.
                if (d.ContainsKey(v1[0]))
                {
                    d[v1[0]].Add(v1[1], "");
                } else
                {
                    d.Add(v1[0], new Dictionary<String,String>());
                    d[v1[0]].Add(v1[1], "");
                }
            }

            return d;
        }

        /// <summary>
        /// Maps each WRITE_CODE to a number taken from its color, ignoring case. For example "Red"
        /// gives 1000, green 500, blue 250, white 50, and any other color 1. Rows whose color is
        /// null are left out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Dictionary<string, int> RefreshWeightMaps(object cn)
        {
            var sql = "SELECT WRITE_CODE AS [Key], COLOR AS [Value] FROM SET_GOODS_WRITE_CODE";
            var result = ((IDbConnection)cn).Query<KeyValuePair<string, string>>(sql);

            Dictionary<string, int> d = new Dictionary<string, int>();
            foreach (var x in result)
            {
                if (x.Value != null)
                {
                    var v = 1;
                    switch (x.Value.ToLower().ToString())
                    {
                        case "red":
                            v = 1000;
                            break;
                        case "green":
                            v = 500;
                            break;
                        case "blue":
                            v = 250;
                            break;
                        case "white":
                            v = 50;
                            break;
                        default:
                            break;
                    }

                    // The indexer is used, so a repeated write code keeps the value of its last
                    // row instead of throwing.
                    d[x.Key] = v;
                }
            }

            return d;
        }

        /// <summary>
        /// Maps classid to classname from md_kind.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Dictionary<string, string> RefreshClasses(object cn)
        {
            var sql = "SELECT classid AS [Key], classname AS [Value] FROM md_kind";
            var result = ((IDbConnection)cn).Query<KeyValuePair<string, string>>(sql);
            return result.ToDictionary(s => s.Key, s => s.Value);
        }

        #endregion

        #region InitSyncItems
        /// <summary>
        /// Casts the front connection to SqlConnection, runs QueryAndUploadItems with a null second
        /// argument, and disposes of the connection whatever the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool InitSyncItems()
        {
            var f = (SqlConnection)GlobalHelper._Global.GetDBHelper().GetConnection();
            try
            {
                return QueryAndUploadItems(f, null);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        #endregion
    }
}
