/*
 * Reads and writes self-pay kiosk and member-management settings through the shared database
 * helper from GlobalHelper._Global. For several operations, the SQL depends on the configured
 * product type. Loader methods run one query and map its rows into ListSource items, strings or
 * banner objects. On failure they either return false with a message or rethrow the exception.
 * Save methods build one batch of parameterized statements and run it on a transaction taken from
 * the executor. They commit, roll back when an exception occurs, and pass the connection and
 * transaction to DestroyTrans in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;
using System.Data;
using System.Data.SqlClient;
using Tiger.Utility.DbAccess;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay
{
    /// <summary>
    /// Implements IVipInitSource; the Vip* methods below read and write the lookup lists and
    /// settings used for member-management setup.
    /// </summary>
    class IxdenexSelfPayHelper : IVipInitSource
    {
        /// <summary>
        /// Held as object and cast back in _scbHelper; only IxdenexSelfPayHelper instances are ever
        /// assigned here, so the cast cannot fail.
        /// </summary>
        static Object _IxdenexSelfPayHelper = new IxdenexSelfPayHelper();
        public static void Reload(){
            // A plain reference swap with no lock: a concurrent reader gets either the old or the
            // new instance, and callers holding the old reference keep using it.
            _IxdenexSelfPayHelper = new IxdenexSelfPayHelper();
        }
        public static IxdenexSelfPayHelper _scbHelper
        {
            get{return (IxdenexSelfPayHelper)_IxdenexSelfPayHelper;}
        }
        private object _scb;
        private List<string> _bags;
        public IxdenexSelfPayHelper()
        {
        }

        /// <summary>
        /// Fills branchs with one ListSource per distinct branch row: Name from the display column
        /// and Value from branch_code, both trimmed. On any exception it returns false with the
        /// exception text in message, and branchs keeps whatever rows were added before the
        /// failure.
        /// </summary>
        public bool GetBranchList(ref List<ListSource> branchs,ref string message)
        {
            // Assigned before the try, so the caller's previous list is never appended to, even
            // when the query fails.
            branchs = new List<ListSource>();
            try
            {
                string sql = "";
                // The product type chooses both the filter and the display column: YuanBenZhongLiu
                // and ZhongHuaIVF read init_warehouse_name, and every other product reads
                // City_Info_Name.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.YuanBenZhongLiu:
                        {
                            // Drops rows whose branch_code or init_warehouse_no is null or empty.
                            sql = "SELECT DISTINCT branch_code,init_warehouse_name FROM self_machine_label WHERE branch_code is not null and branch_code!='' and init_warehouse_no!='' and init_warehouse_no is not null";
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.ZhongHuaIVF:
                        {
                            // No filter, so rows with a null or empty branch_code are returned
                            // too; a DBNull column becomes an empty string through ToString.
                            sql = "SELECT DISTINCT branch_code,init_warehouse_name FROM self_machine_label where 1=1";
                            break;
                        }
                    default:
                        {
                            // Filters on branch_code only; a null City_Info_Name yields an empty
                            // Name.
                            sql = "SELECT DISTINCT branch_code,City_Info_Name FROM self_machine_label WHERE branch_code is not null and branch_code!=''";
                            break;

                        }
                  }
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql).Tables[0].Rows)
                {
                    // The column check picks City_Info_Name when the default query ran and
                    // init_warehouse_name otherwise, so one mapping serves all three queries.
                    // Example: a row (' B01 ', ' East ') becomes Value 'B01', Name 'East'.
                    branchs.Add(new ListSource() { Name = row[row.Table.Columns.Contains("City_Info_Name") ? "City_Info_Name" : "init_warehouse_name"].ToString().Trim(), Value = row["branch_code"].ToString().Trim() });
                }
                return true;
            }
            catch (Exception ex)
            {
                message = "GetBranchList exception!\n" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Turns self-pay off for the current product. The ZhongHuaIVF product returns true at once
        /// without touching the database. The other products write 'false' under item_name
        /// 'ixdenex_self_pay'.
        /// </summary>
        public bool CloseIxdenexSelfPay(ref string message)
        {
            bool isSuccess = false;
            try
            {
                StringBuilder builder = new StringBuilder();
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.YuanBenZhongLiu:
                        {
                            // Updates existing rows in place; when no 'ixdenex_self_pay' row
                            // exists, the statement changes nothing and the method still returns
                            // true.
                            builder.Append("update hospital_setting ");
                            builder.Append("set item_value='false' ");
                            builder.Append("where item_name = 'ixdenex_self_pay'");
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.ZhongHuaIVF:
                        {
                            // Returns before any SQL is built, so message is left as the caller
                            // passed it.
                            isSuccess = true;
                            return isSuccess;
                        }
                    default:
                        {
                            // Adds a row instead of updating one. GetDatabaseIxdenexSelfPayInfo
                            // keeps the last matching row it reads, so the effective value depends
                            // on the order in which rows come back.
                            builder.Append("insert into hospital_setting(item_name,item_value,create_by,create_time)");
                            builder.Append("values('ixdenex_self_pay','false','SA',getdate())");
                            break;
                        }
                }
                // Any database error jumps to the catch, which returns false with the exception
                // text in message.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(builder.ToString());
                message = "product type not support!";
                isSuccess = true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Replaces bags with the bag column of every ixdenex_self_pay_bags row, in query order; an
        /// empty table gives an empty list. If the query fails, bags keeps the caller's value. The
        /// error is written through WriterErrorLogToDataBase, and message receives what that call
        /// returns.
        /// </summary>
        public bool GetDatabaseIxdenexSelfPayBagsInfo(ref List<string> bags, ref string message)
        {
            try
            {
                string sql = "select * from ixdenex_self_pay_bags";
                // Held as object and cast to DataSet when the rows are read.
                object bagsData = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null);
                bags = new List<string>();
                foreach (DataRow row in ((DataSet)bagsData).Tables[0].Rows)
                {
                    bags.Add(row["bag"].ToString());
                }
                return true;
            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("保存TigerSCB出错", "查询数据库自助相关发药机信息出错" + " " + "出错信息：" + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Reads the stored self-pay flag into tsp. tsp is left unchanged when no
        /// 'ixdenex_self_pay' row exists, so callers see whatever value they passed in. If several
        /// rows match, the last row returned wins.
        /// </summary>
        public bool GetDatabaseIxdenexSelfPayInfo(ref string tsp, ref string message)
        {
            string itemName = null;
            try
            {
                string sql = "";
                if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == Tiger.Utility.Product.ProductType.YuanBenZhongLiu)
                {
                    sql = "select * from hospital_setting where item_name='ixdenex_self_pay'";
                }
                else
                {
                    sql = "select * from hospital_setting where item_name='ixdenex_self_pay'";
                }
                object settingsData = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null);
                foreach (DataRow row in ((DataSet)settingsData).Tables[0].Rows)
                {
                    // Both name and value are trimmed, so a stored ' true ' comes back as 'true'
                    // and a padded item_name still matches.
                    itemName = row["item_name"].ToString().Trim();
                    if (itemName == "ixdenex_self_pay")
                    {
                        tsp = row["item_value"].ToString().Trim();
                    }
                }
                // Returns true even when no row matched and tsp was never written.
                return true;
            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("保存TigerSCB出错", "查询数据库自助相关发药机信息出错" + " " + "出错信息：" + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Replaces the whole ixdenex_self_pay_bags table with bags in one transaction. The batch
        /// sends a delete, then one insert per bag. An empty list sends only the delete, which
        /// clears the table. Null entries are stored as empty strings.
        /// </summary>
        public bool SaveIxdenexSelfPayBags(List<string> bags, ref string message)
        {
            MSSqlDbExecutor sa = GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                sb.Append("delete from ixdenex_self_pay_bags ");
                foreach (string bag in bags)
                {
                    // Names are numbered by the parameters already added, giving @bag0, @bag1 and
                    // @bag2 for three bags, so each stays unique within the batch.
                    string bagParam = "@bag" + parameters.Count;
                    // flow_id takes getdate(), so rows inserted by one batch can share the same
                    // value.
                    sb.Append(string.Format("insert into ixdenex_self_pay_bags(flow_id,bag) values(getdate(),{0} ) ", bagParam));
                    parameters.Add(new SqlParameter(bagParam, (object)bag ?? ""));
                }
                // The transaction is opened only after the SQL is built; a failure before this
                // leaves trans null, and the catch skips the rollback.
                trans = ((DbExecutor)sa).GetTransaction();
                conn = trans.Connection;
                ((DbExecutor)sa).ExecuteNonQuery(trans, sb.ToString(), parameters.ToArray());
                // Set before Commit; if Commit throws, the catch replaces it with the logged error
                // text.
                message = "保存成功！";
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    // Rollback errors are swallowed so that the original exception is the one
                    // logged and reported.
                    if (trans != null) trans.Rollback();
                }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("保存TigerSCB出错", "出错信息：" + ex.ToString());
                return false;
            }
            finally
            {
                // Runs on every exit path; conn and trans are both still null here when the
                // failure happened before GetTransaction.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
        /// <summary>
        /// Inserts one hospital_setting row for 'ixdenex_self_pay' with tsp as item_value and
        /// create_by 'sa', inside its own transaction. Existing rows are neither deleted nor
        /// updated, so each call adds one more row. A null tsp is stored as an empty string.
        /// </summary>
        public bool SaveIxdenexSelfPaySetting(string tsp, ref string message)
        {
            MSSqlDbExecutor sa =null;
            IDbTransaction trans = null;
            IDbConnection conn = null;
            // Fetched and cast before the try, so an exception here reaches the caller instead of
            // being logged.
            sa = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            try
            {
                StringBuilder sb = new StringBuilder();
                // The three branches build the same insert, differing only in spacing and keyword
                // case, so the product type does not change what is stored.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.YuanBenZhongLiu:
                        {
                            sb.Append("INSERT INTO hospital_setting ");
                            sb.Append("(item_name ");
                            sb.Append(",item_value ");
                            sb.Append(",create_by ");
                            sb.Append(",create_time ");
                            sb.Append(")");
                            sb.Append("  values('ixdenex_self_pay',@item_value,'sa',getdate())");
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.ZhongHuaIVF:
                        {
                            sb.Append("INSERT INTO hospital_setting ");
                            sb.Append("(item_name ");
                            sb.Append(",item_value ");
                            sb.Append(",create_by ");
                            sb.Append(",create_time ");
                            sb.Append(")");
                            sb.Append("  values('ixdenex_self_pay',@item_value,'sa',getdate())");
                            break;
                        }
                    default:
                        {
                            sb.Append("insert into hospital_setting");
                            sb.Append("(item_name ");
                            sb.Append(",item_value ");
                            sb.Append(",create_by ");
                            sb.Append(",create_time ");
                            sb.Append(")");
                            sb.Append("values('ixdenex_self_pay',@item_value,'sa',getdate())");
                            break;
                        }
                }
                trans = ((DbExecutor)sa).GetTransaction();
                conn = trans.Connection;
                ((DbExecutor)sa).ExecuteNonQuery(trans, sb.ToString(), new IDbDataParameter[] { new SqlParameter("@item_value", (object)tsp ?? "") });
                message = "保存成功！";
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    // Any rollback failure is ignored so the catch can still log the first
                    // exception and return false.
                    if (trans != null) trans.Rollback();
                }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("保存TigerSCB出错", "出错信息：" + ex.ToString());
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
        /// <summary>
        /// Same as SaveIxdenexSelfPaySetting, but writes under item_name 'ixdenex_mobile_pay'.
        /// </summary>
        public bool SaveIxdenexMobilePaySetting(string tsp, ref string message)
        {
            MSSqlDbExecutor sa = null;
            IDbTransaction trans = null;
            IDbConnection conn = null;
            // Fetched before the try, as in SaveIxdenexSelfPaySetting, so an exception here is not
            // caught by this method.
            sa = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            try
            {
                StringBuilder sb = new StringBuilder();
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.YuanBenZhongLiu:
                        {
                            sb.Append("INSERT INTO hospital_setting ");
                            sb.Append("(item_name ");
                            sb.Append(",item_value ");
                            sb.Append(",create_by ");
                            sb.Append(",create_time ");
                            sb.Append(")");
                            sb.Append("  values('ixdenex_mobile_pay',@item_value,'sa',getdate())");
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.ZhongHuaIVF:
                        {
                            sb.Append("INSERT INTO hospital_setting ");
                            sb.Append("(item_name ");
                            sb.Append(",item_value ");
                            sb.Append(",create_by ");
                            sb.Append(",create_time ");
                            sb.Append(")");
                            sb.Append("  values('ixdenex_mobile_pay',@item_value,'sa',getdate())");
                            break;
                        }
                    default:
                        {
                            sb.Append("insert into hospital_setting");
                            sb.Append("(item_name ");
                            sb.Append(",item_value ");
                            sb.Append(",create_by ");
                            sb.Append(",create_time ");
                            sb.Append(")");
                            sb.Append("values('ixdenex_mobile_pay',@item_value,'sa',getdate())");
                            break;
                        }
                }
                trans = ((DbExecutor)sa).GetTransaction();
                conn = trans.Connection;
                ((DbExecutor)sa).ExecuteNonQuery(trans, sb.ToString(), new IDbDataParameter[] { new SqlParameter("@item_value", (object)tsp ?? "") });
                message = "保存成功！";
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    if (trans != null) trans.Rollback();
                }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("保存TigerSCB出错", "出错信息：" + ex.ToString());
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
        /// <summary>
        /// Maps each row's trimmed type_id to Value and the untrimmed type_name to Name. The six
        /// TaiZhang product types read vip_type, and YuanBenGeneral reads hospital_vip_type.
        /// Exceptions are rethrown to the caller.
        /// </summary>
        public List<ListSource> GetVipType()
        {
            try
            {

                string sql = "";
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.TaiZhangOneSample:
                    case Tiger.Utility.Product.ProductType.TaiZhangWrite:
                    case Tiger.Utility.Product.ProductType.TaiZhangFourSample:
                    case Tiger.Utility.Product.ProductType.TaiZhangOneElectron:
                    case Tiger.Utility.Product.ProductType.TaiZhangElectron:
                    case Tiger.Utility.Product.ProductType.TaiZhangYibao:
                        {
                            sql = "select * from vip_type";
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.YuanBenGeneral:
                        {
                            sql = "select * from hospital_vip_type";
                            break;
                        }
                    default: break;
                }
                List<ListSource> types = new List<ListSource>();
                // The using block disposes the reader even when a column lookup throws partway
                // through.
                using (IDataReader dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(sql))
                {
                    while (dr.Read())
                    {
                        types.Add(new ListSource() { Value = dr["type_id"].ToString().Trim(), Name = dr["type_name"].ToString() });
                    }
                }
                return types;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Lists every ra_area row for all product types, with the trimmed zone_code as Value and
        /// zone_name as Name. Errors are rethrown to the caller.
        /// </summary>
        public List<ListSource> GetVipRegion()
        {
            try
            {

                string sql = "select * from ra_area";
                List<ListSource> regions = new List<ListSource>();
                using (IDataReader dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(sql))
                {
                    while (dr.Read())
                    {
                        regions.Add(new ListSource() { Value = dr["zone_code"].ToString().Trim(), Name = dr["zone_name"].ToString() });
                    }
                }
                return regions;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Lists only staff whose status is '1', with the trimmed staff_code as Value and
        /// staff_cname as Name.
        /// </summary>
        public List<ListSource> GetVipUser()
        {
            try
            {
                List<ListSource> users = new List<ListSource>();
                string sql = "select staff_code,staff_cname from hospital_staff where status='1'";
                using (IDataReader dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(sql))
                {
                    while (dr.Read())
                    {
                        users.Add(new ListSource() { Value = dr["staff_code"].ToString().Trim(), Name = dr["staff_cname"].ToString() });
                    }
                }
                return users;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Returns item_name to item_value for hospital_setting rows created by 'sa' whose trimmed
        /// item_name appears in keys; both name and value are trimmed. Keys with no row are absent
        /// from the result. Two matching rows with the same name make Dictionary.Add throw, which
        /// is then rethrown.
        /// </summary>
        public Dictionary<string, string> GetVipInitSetting(List<string> keys)
        {
            try
            {
                Dictionary<string, string> vals = new Dictionary<string, string>();
                string sql = @"select item_name,item_value,create_by from hospital_setting where create_by = 'sa'";
                using (IDataReader dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(sql))
                {
                    while (dr.Read())
                    {
                        // List.Contains compares each row's name with exact, case-sensitive string
                        // equality against every key.
                        if (keys.Contains(dr["item_name"].ToString().Trim()))
                        {
                            vals.Add(dr["item_name"].ToString().Trim(), dr["item_value"].ToString().Trim());
                        }
                    }
                }
                return vals;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 会员管理初始化设置
        /// </summary>
        public bool SetVipInitSetting(Dictionary<string, string> vals, ref string msg)
        {
            MSSqlDbExecutor sa = GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                int index = 0;
                // For each key, deletes every row with that name regardless of create_by, then
                // inserts one. After commit, each key has exactly one row.
                foreach (string key in vals.Keys)
                {
                    // Index-numbered names keep the parameters distinct. Keys 'a' and 'b' use
                    // @item_name0/@item_value0 and @item_name1/@item_value1.
                    string nameParam = "@item_name" + index;
                    string valueParam = "@item_value" + index;
                    sb.Append(@"delete hospital_setting where item_name=" + nameParam + ";");
                    // create_by is filled with 'sa', which the loader filters on.
                    sb.Append(@"insert into hospital_setting(item_name,item_value,create_by,create_time) values(" + nameParam + @"," + valueParam + @",'sa',getdate());");
                    parameters.Add(new SqlParameter(nameParam, key));
                    // A null value is stored as an empty string.
                    parameters.Add(new SqlParameter(valueParam, (object)vals[key] ?? ""));
                    index++;
                }
                // All deletes and inserts run as one batch in one transaction. Either every key is
                // replaced, or the rollback leaves all rows as they were.
                trans = ((DbExecutor)sa).GetTransaction();
                conn = trans.Connection;
                ((DbExecutor)sa).ExecuteNonQuery(trans, sb.ToString(), parameters.ToArray());
                trans.Commit();
                msg = "ok";
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    if (trans != null) trans.Rollback();
                }
                catch { }
                // Unlike the self-pay save methods, nothing is logged; msg gets the raw exception
                // text.
                msg = ex.ToString();
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
        /// <summary>
        /// Loads all banner rows ordered by flow_id. flow_id is parsed from its text form, so a
        /// null flow_id makes int.Parse throw. img_val becomes null when the column is not a byte
        /// array, such as DBNull.
        /// </summary>
        public static List<IxdenexSelfBannerInfo> GetBanners()
        {
            try
            {
                List<IxdenexSelfBannerInfo> banners = new List<IxdenexSelfBannerInfo>();
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet("select * from ixdenex_self_banner order by flow_id").Tables[0].Rows)
                {
                    banners.Add(new IxdenexSelfBannerInfo()
                    {
                         flow_id=int.Parse(row["flow_id"].ToString()),
                         img_guid=row["img_guid"].ToString(),
                         img_name=row["img_name"].ToString(),
                        screen_type=row["screen_type"].ToString(),
                         img_val=row["img_val"]as byte[]
                    });
                }

                return banners;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces every banner in one transaction. It deletes all rows, then inserts the list
        /// items in order, each with its own flow_id; an empty list leaves the table empty. After a
        /// rollback it throws rather than returning false, so true always means committed.
        /// </summary>
        public static bool SetBanners(List<IxdenexSelfBannerInfo> banners)
        {
            MSSqlDbExecutor sa = GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                trans = sa.GetTransaction();
                conn = trans.Connection;
                sa.ExecuteNonQuery(trans, "delete from ixdenex_self_banner");
                for (int i = 0; i < banners.Count; i++)
                {
                    // The explicit VarBinary type keeps the image parameter binary even when a
                    // null image is sent as DBNull.
                    sa.ExecuteNonQuery(trans, "insert into ixdenex_self_banner(flow_id,img_guid,img_name,img_val,screen_type) values(@flow_id,@img_guid,@img_name,@img_val,@screen_type)"
                    , new SqlParameter("@flow_id", banners[i].flow_id)
                    , new SqlParameter("@img_guid", banners[i].img_guid)
                    , new SqlParameter("@img_name", banners[i].img_name)
                    , new SqlParameter("@img_val", SqlDbType.VarBinary) { Value = (object)banners[i].img_val ?? DBNull.Value }
                    , new SqlParameter("@screen_type", banners[i].screen_type)
                    );
                }
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    if (trans != null) trans.Rollback();
                }
                catch { }
                throw ex;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
    }


}
