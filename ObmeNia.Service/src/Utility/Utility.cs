/*
 * Static helpers for a multi-tenant service that keeps per-serial-number state in process-wide
 * caches. They build SQL for stock, rights and settings lookups, resolve and cache each tenant's
 * license and connection record, and track point usage against a licensing database. Licensing is
 * refreshed through a remote customer service, with one lazily built HTTP binding shared by every
 * call. They also manage per-tenant cache directories and files, compute paging totals, and
 * convert bitmaps to 1-bit images. Most queries embed values through EscapeSql, and a failed query
 * usually becomes an empty table, empty string or false result rather than an exception.
 */
using Globals;
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using ObmeNia.Service.Models;
using ObmeNia.Service.ocsService;
using ObmeNia.Service.Tool;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Utility
{
    public partial class Utility
    {
        /// <summary>
        /// Cache of license/connection records, one per serial number, filled by GetConnction and
        /// exposed through Connections; entries are replaced once they are five minutes old.
        /// </summary>
        private static List<connection> connections_ = new List<connection>();
        /// <summary>
        /// Single binding shared by every ChannelFactory in this class; GetBinding builds it on
        /// first use.
        /// </summary>
        private static BasicHttpBinding _ClientBindIng = null;
        /// <summary>
        /// Accumulated 'branchlist' rows for every serial number seen so far; ConvertBranchList
        /// loads a serial's rows the first time it is asked for them and keys the table on
        /// serial_no plus branch_no.
        /// </summary>
        private static DataTable ba_stock_info = null;
        /// <summary>
        /// Cached 'pickitem' rows; once set, GetPickGroup returns this table without querying
        /// again.
        /// </summary>
        private static DataTable ba_pick_group = null;
        /// <summary>
        /// Time of the last successful license update per serial number, used by UpdateOCSInfo to
        /// skip calls made within five minutes of it.
        /// </summary>
        private static Dictionary<string, DateTime> connectionSessionDict = new Dictionary<string, DateTime>();
        /// <summary>
        /// 最近采购型号
        /// </summary>
        /// <param name="start_datetime"></param>
        /// <param name="end_datetime"></param>
        /// <param name="class_no"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public static DataTable LatelyPurItems(DbHelper dbHelper, DateTime start_datetime, DateTime end_datetime, string class_no, string branch_no, string item, bool end_hide)
        {
            // The inner query groups receipt details from receipts with print_count=1 in the date
            // range, takes MAX(receive_date) per group and left-joins inventory sums, counting
            // only rows with invent_qty>=0 in branches listed in ba_branch. The two dates are
            // formatted into the text with their default string form.
            string sql = string.Format(@"SELECT t.item_serial_code,t.class_no,item_no,receive_date,t.branch_no,lot_no,price,cost_price,cost_tax,item_name,item_version,item_cspec,color_code,cost_rate,tax_rate,length,width,height,bar_code,quato_code,unit_no,t.class_name,t.branch_name,t.inv_money,t.inv_money1 ,invent_qty  , t.invent_qty1 FROM (SELECT b.item_serial_code,b.item_no,MAX(a.receive_date) AS receive_date,b.branch_no,b.lot_no,b.price,b.cost_price,b.cost_tax,b.item_name,b.item_version,b.item_cspec,b.color_code,b.cost_rate,b.tax_rate,b.length,b.width,b.height,b.bar_code,b.quato_code,b.unit_no,d.class_no,d.class_name,e.branch_name,c.inv_money,c.inv_money1,0 AS flag,c.invent_qty as invent_qty , c.invent_qty1 FROM bi_receive AS a INNER JOIN bi_receive_detail AS b ON(a.tr_no=b.tr_no AND a.print_count=1)
LEFT OUTER JOIN(SELECT branch_no,item_serial_code,lot_no,bar_code,SUM(invent_qty) AS invent_qty,SUM(invent_qty1) AS invent_qty1, SUM(inv_money) AS inv_money,SUM(inv_money1) AS inv_money1 FROM bi_inventory WHERE  invent_qty>=0 AND branch_no IN(SELECT branch_no FROM dbo.ba_branch) GROUP BY  branch_no,item_serial_code,lot_no,bar_code)as c on(c.branch_no=b.branch_no and c.item_serial_code=b.item_serial_code and c.lot_no=b.lot_no and c.bar_code=b.bar_code)
INNER JOIN ba_branch AS e ON(b.branch_no=e.branch_no)
INNER JOIN ba_item AS f ON(b.item_no=f.item_no)
INNER JOIN dbo.ba_class AS d ON(f.class_no=d.class_no)
WHERE a.receive_date BETWEEN '{0}' and '{1}'  GROUP BY  d.class_no,d.class_name,b.item_serial_code,b.item_no,b.branch_no,b.lot_no,b.price,b.cost_price,b.cost_tax,b.item_name,b.item_version,b.item_cspec,b.color_code,b.cost_rate,b.tax_rate,b.length,b.width,b.height,b.bar_code,b.quato_code,b.unit_no,e.branch_name,c.inv_money,c.inv_money1,c.invent_qty  , c.invent_qty1
)as t ", start_datetime, end_datetime);
            // The "1=1" seed lets each optional filter below start with AND no matter which
            // filters are present.
            string where_sql = " WHERE 1=1";
            // class_no filters by prefix: "0102" becomes LEFT(t.class_no,4)='0102' and matches
            // "010203". An empty value or "1" applies no class filter.
            if (!string.IsNullOrEmpty(class_no) && "1" != class_no)
            {
                where_sql = where_sql + string.Format(" AND LEFT(t.class_no,{0})='{1}'", class_no.Length, EscapeSql(class_no));
            }
            // Items with no inventory row get NULL invent_qty from the left join, so this filter
            // drops them as well as items with zero stock.
            if (end_hide)
            {
                where_sql = where_sql + " AND t.invent_qty>0";
            }
            if (!string.IsNullOrEmpty(branch_no))
            {
                where_sql = where_sql + string.Format(@" AND t.branch_no='{0}'", EscapeSql(branch_no));
            }
            if (!string.IsNullOrEmpty(item))
            {
                where_sql = where_sql + string.Format(@" AND t.item_no like('%{0}%')", EscapeSql(item));
            }
            // A failed query yields an empty DataTable with no columns, not an error, so callers
            // cannot tell failure from no data.
            var result = DataService.GetDataForSql<DataTable>(dbHelper, sql + where_sql);
            if (result.Result)
            {
                return result.Data;
            }
            else
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// 密码编码
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string EncyptPass(string val, bool isfashion)
        {
            // The default mode shifts each key character down by 80 and wraps at 155; the
            // alternate mode uses the raw key character and wraps at 256.
            string key = "<PASSWORD_KEY>";
            int pincrease = 155;
            int off = 80;
            if (isfashion == true)
            {
                key = "<FASHION_PASSWORD_KEY>";
                pincrease = 256;
                off = 0;
            }
            // Input is trimmed and turned into ASCII, so any non-ASCII character becomes '?'
            // before it is encoded.
            val = val.Trim();
            int keyLen = key.Length;
            byte[] myByte = ASCIIEncoding.ASCII.GetBytes(val);
            int n = 1;
            int i = 0;  //密码转义后的ASCII码值
            string str = "";//加密后的字符呈
            foreach (byte b in myByte)
            {
                int p = (int)b;
                // n counts from 1, so (n - 1) % keyLen cycles through the key from its first
                // character; the input character at 0-based index k uses key character k mod
                // keyLen.
                i = (int)ASCIIEncoding.ASCII.GetBytes(key.Substring((n - 1) % keyLen, 1))[0] - off;
                // Example in the default mode: a key character with code 100 gives i = 20, and
                // input 'a' (97) gives i - p = -77, so the output is 155 + 20 - 97 = 78, which is
                // 'N'. When i - p is positive, it is used directly.
                if ((i - p) <= 0)
                {
                    // The byte cast keeps only the low 8 bits. In the alternate mode, 256 + i - p
                    // is reduced modulo 256, so i = 65 and p = 97 give 224.
                    char c = (char)(byte)(pincrease + i - p);
                    str += c;
                }
                else
                {
                    char c = (char)(byte)(i - p);
                    str += c;
                }
                n++;
            }

            return str;
        }
        /// <summary>
        /// lst列表转dataTable表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static DataTable ListToDataTable<T>(IEnumerable<T> list)
        {
            // Columns come from the public properties of the static type T, not from each item's
            // runtime type, and row cells are filled by matching property names.
            List<PropertyInfo> pList = new List<PropertyInfo>();
            Type type = typeof(T);
            DataTable dt = new DataTable();
            // Each column takes the property's type; DataColumn does not accept Nullable<T> types,
            // so a T with nullable properties throws here.
            Array.ForEach<PropertyInfo>(type.GetProperties(), p => { pList.Add(p); dt.Columns.Add(p.Name, p.PropertyType); });
            foreach (var item in list)
            {
                DataRow row = dt.NewRow();
                pList.ForEach(p => row[p.Name] = p.GetValue(item, null));
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Returns the cached pick-group table as soon as it exists, so rows added to
        /// tempiqueryitemsql later are not picked up until the process restarts. A failed query
        /// returns a new empty table and leaves the cache unset.
        /// </summary>
        public static DataTable GetPickGroup(DbHelper dbHelper, string serial_no)
        {
            if (ba_pick_group != null)
            {
                return ba_pick_group;
            }
            var sql = "SELECT * FROM tempiqueryitemsql WHERE bill_name='pickitem'";
            var res = DataService.GetDataForSql<DataTable>(dbHelper, string.Format(sql, EscapeSql(serial_no)));
            if (!res.Result)
            {
                return new DataTable();
            }
            if (ba_pick_group == null)
            {
                ba_pick_group = res.Data;
            }
            else
            {
                ba_pick_group.Merge(res.Data);
            }
            Logs.Debug("pickgroup", "ba_pick_group.Merge");
            return ba_pick_group;
        }
        /// <summary>
        /// 获取用户权限取货小组
        /// </summary>
        /// <param name="serial_no"></param>
        /// <param name="oper_id"></param>
        /// <returns></returns>
        public static string GetPickGroupforUser(DbHelper dbHelper, string serial_no, string oper_id)
        {

            // The result is either empty or one quoted pick group, such as "'G1'", ready to drop
            // into a SQL IN list.
            DataRow[] rows = new DataRow[] { };
            string res = "";
            // A missing cache or a cache with no columns triggers a load; if the load fails, the
            // checks below return "".
            if (ba_pick_group == null || ba_pick_group.Columns.Count == 0)
            {
                GetPickGroup(dbHelper, serial_no);
            }

            if (ba_pick_group == null)
            {
                return "";
            }
            if (ba_pick_group.Rows.Count == 0)
            {
                return "";
            }
            //重新去加一次
            if (ba_pick_group.Select(string.Format("serial_no='{0}'", serial_no)).Length == 0)
            {
                // Asks GetPickGroup again when the cached table has no row for this serial number
                // before filtering by operator.
                GetPickGroup(dbHelper, serial_no);
            }

            // Only the first matching row's pick_group is used, even if the operator has several
            // rows for this serial number.
            rows = ba_pick_group.Select(string.Format("serial_no='{0}' and oper_id='{1}'", serial_no, oper_id));
            if (rows == null || rows.Length == 0)
            {
                return res;
            }
            res = res + "'" + rows[0]["pick_group"].ToString() + "'";
            return res;
        }
        /// <summary>
        /// 获取首选分类
        /// </summary>
        /// <param name="dbHelper"></param>
        /// <param name="serial_no"></param>
        /// <param name="oper_id"></param>
        /// <param name="isload"></param>
        /// <returns></returns>
        public static string GetClsforUser(DbHelper dbHelper, string serial_no, string oper_id, bool isload)
        {
            string res = "";
            // Cached per serial number and operator pair. A cached entry is reused unless isload
            // is true.
            UseCls nc = lst_use_cls.FirstOrDefault(p => p.serial_no == serial_no && p.oper_id == oper_id);
            if (nc == null || isload == true)
            {
                // Classes are ordered by their latest position_date, newest first, and joined as
                // "'A01','B02'" for use in an IN list.
                var cls = "SELECT class_no,max(position_date) FROM uploaditemclass WHERE oper_id='{0}' GROUP BY class_no  ORDER BY max(position_date) DESC";
                cls = string.Format(cls, EscapeSql(oper_id));
                var rol = DataService.GetDataForSql<DataTable>(dbHelper, cls);
                if (rol.Result)
                {
                    foreach (DataRow r in rol.Data.Rows)
                    {
                        if (!string.IsNullOrEmpty(res))
                        {
                            res = res + ",";
                        }
                        res = res + string.Format("'{0}'", r["class_no"].ToString().Trim());
                    }
                }
                // A failed query still stores an empty string, so later calls without isload
                // return "" until a reload is forced.
                if (nc != null)
                {
                    nc.Clss = res;
                }
                else
                {
                    lst_use_cls.Add(new UseCls() { serial_no = serial_no, oper_id = oper_id, Clss = res });
                }
                return res;
            }
            else
            {
                return nc.Clss;
            }
        }

        /// <summary>
        /// Per-operator cache of the quoted class lists built by GetClsforUser; it is never cleared
        /// in this class.
        /// </summary>
        private static List<UseCls> lst_use_cls = new List<UseCls>();
        /// <summary>
        /// 获取审核标志(ba_systemrights)
        /// </summary>
        /// <param name="oper_id"></param>
        /// <returns></returns>
        public static IxdenexResult<List<ReviewFlagEntity>> GetReviewFlags(DbHelper dbHelper, string oper_id)
        {
            // The "demo" operator gets seven fixed entries, codes 100 to 106, with every flag set
            // to "N", and the database is not read.
            if (oper_id.Trim() == "demo")
            {
                var data = new List<ReviewFlagEntity>()
                {
                    new ReviewFlagEntity() { review_flag="101",audit_flag="N",edit_flag="N",print_flag="N",statu_flag="N",the_audit_flag="N"},
                   new ReviewFlagEntity() { review_flag="100",audit_flag="N",edit_flag="N",print_flag="N",statu_flag="N",the_audit_flag="N"},
                    new ReviewFlagEntity() { review_flag="102",audit_flag="N",edit_flag="N",print_flag="N",statu_flag="N",the_audit_flag="N"},
                    new ReviewFlagEntity() { review_flag="103",audit_flag="N",edit_flag="N",print_flag="N",statu_flag="N",the_audit_flag="N"},
                    new ReviewFlagEntity() { review_flag="104",audit_flag="N",edit_flag="N",print_flag="N",statu_flag="N",the_audit_flag="N"},
                    new ReviewFlagEntity() { review_flag="105",audit_flag="N",edit_flag="N",print_flag="N",statu_flag="N",the_audit_flag="N"},
                    new ReviewFlagEntity() { review_flag="106",audit_flag="N",edit_flag="N",print_flag="N",statu_flag="N",the_audit_flag="N"}
                };
                return new IxdenexResult<List<ReviewFlagEntity>>() { Data = data, Result = true };
            }
            // Rows come back ordered by review_flag, and each column is trimmed because the stored
            // values may be padded.
            var sql = string.Format("select review_flag,audit_flag,statu_flag,the_audit_flag,edit_flag,print_flag from ba_systemrights where oper_id='{0}' ORDER BY review_flag", EscapeSql(oper_id));
            var res = DataService.GetDataForSql<DataTable>(dbHelper, sql);
            if (res.Result)
            {
                var v = new List<ReviewFlagEntity>();
                foreach (DataRow row in res.Data.Rows)
                {
                    var review_flag = row["review_flag"].ToString().Trim();
                    var statu_flag = row["statu_flag"].ToString().Trim();
                    var the_audit_flag = row["the_audit_flag"].ToString().Trim();
                    var edit_flag = row["edit_flag"].ToString().Trim();
                    var print_flag = row["print_flag"].ToString().Trim();
                    v.Add(new ReviewFlagEntity() { review_flag = review_flag, statu_flag = statu_flag, audit_flag = row["audit_flag"].ToString().Trim(), the_audit_flag = the_audit_flag, edit_flag = edit_flag, print_flag = print_flag });
                }
                return new IxdenexResult<List<ReviewFlagEntity>>(v);
            }
            // A query failure is returned with the fixed ErrKey SYS_OCEAN_EXCEPTION and the data
            // layer's message.
            return new IxdenexResult<List<ReviewFlagEntity>>(false, res.ErrMessage) { ErrKey = "SYS_OCEAN_EXCEPTION" };
        }
        /// <summary>
        /// 获取持续盘点的设置值
        /// </summary>
        /// <returns></returns>
        public static bool GetAutoCheckSetting(DbHelper dbHelper)
        {
            // True only when a row exists with this key and value '1'. Other values, a missing row
            // or a failed query all give false.
            var sql = "SELECT * FROM ba_systemsetting WHERE sys_option_key='Enable_Continuous_Inventory' AND sys_option_value='1'";
            var res = DataService.GetDataForSql<DataTable>(dbHelper, sql);
            if (res.Result)
            {
                return res.Data.Rows.Count > 0;
            }
            return false;
        }
        /// <summary>
        /// 获取用户的权限
        /// 转换为int
        /// </summary>
        /// <param name="dbHelper"></param>
        /// <param name="oper_id"></param>
        /// <returns></returns>
        public static List<power> GetUserRights(DbHelper dbHelper, string oper_id)
        {
            // Each row becomes a power for the func whose integer value equals review_flag;
            // review_flag must convert to an int.
            var sql = string.Format(@"SELECT * FROM ba_systemrights WHERE oper_id='{0}' ORDER BY review_flag", EscapeSql(oper_id));
            var res = DataService.GetDataForSql<DataTable>(dbHelper, sql);
            var pws = new List<power>();
            if (res.Result)
            {
                foreach (DataRow row in res.Data.Rows)
                {
                    // An empty or null power column maps to power.NoPower; any other text is used
                    // as the power value.
                    var review_flag = Convert.ToInt32(row["review_flag"]);
                    var value = power.NoPower;
                    if (row["power"] == null || row["power"].ToString() == "")
                    {
                        value = power.NoPower;
                    }
                    else
                    {
                        value = row["power"].ToString();
                    }
                    pws.Add(new power((func)review_flag, value));
                }
            }
            // When the operator has no rows, or the query failed, a NoPower entry is built for
            // every func value, so callers always get a full list.
            if (pws.Count == 0)
            {
                foreach (func review_flag in Enum.GetValues(typeof(func)))
                {
                    pws.Add(new power(review_flag, power.NoPower));
                }
            }
            return pws;
        }

        /// <summary>
        /// 获取用户对应的审核标志
        /// </summary>
        /// <param name="dbHelper"></param>
        /// <param name="oper_id"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetUserFuncs(DbHelper dbHelper, string oper_id)
        {
            var sql = string.Format(@"SELECT * FROM ba_systemrights WHERE oper_id='{0}' ORDER BY review_flag", EscapeSql(oper_id));
            var res = DataService.GetDataForSql<DataTable>(dbHelper, sql);
            var d = new Dictionary<string, string>();
            if (res.Result)
            {
                foreach (DataRow row in res.Data.Rows)
                {
                    var review_flag = row["review_flag"].ToString().Trim();
                    var audit_flag = row["power"].ToString().Trim();
                    // Only the first row for each review_flag is kept, and the value stored is the
                    // power column, not audit_flag.
                    if (!d.ContainsKey(review_flag))
                    {
                        d[review_flag] = audit_flag;
                    }
                }
            }
            return d;
        }


        /// <summary>
        /// Uses a SQL parameter for the key. On query failure it logs and returns string.Empty, not
        /// the default. A null or empty stored value returns defaultVal, unless defaultVal is
        /// itself empty, in which case the raw result (possibly null) is returned.
        /// </summary>
        public static string GetSystemOptionValue(DbHelper dbHelper, string sys_option_key, string defaultVal = "0")
        {
            string sql = @"SELECT sys_option_value FROM ba_systemsetting WHERE sys_option_key=@sys_option_key";
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@sys_option_key", sys_option_key) };
            var tr = DataService.ExecuteScalar<string>(dbHelper, sql, param);
            if (!tr.Result)
            {
                Logs.Error("GetSystemOptionValue", tr.ErrMessage);
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(tr.Data))
            {
                return tr.Data;
            }
            if (string.IsNullOrEmpty(defaultVal))
            {
                return tr.Data;
            }
            return defaultVal;
        }
        /// <summary>
        ///  需要转义“;”
        /// </summary>
        /// <param name="dbHelper"></param>
        /// <param name="branch_nos"></param>
        /// <param name="serial_no"></param>
        /// <returns></returns>
        public static string ConvertBranchList(DbHelper dbHelper, string branch_nos, string serial_no)
        {
            string branch_name = "";
            // Rows for a serial number are loaded only when none are cached yet, then merged into
            // the shared table so other serial numbers' rows stay.
            if (ba_stock_info == null || ba_stock_info.Select(string.Format("serial_no='{0}'", serial_no)).Length == 0)
            {
                var single_branch = "SELECT * FROM tempiqueryitemsql WHERE bill_name='branchlist' AND serial_no='{0}'  ";
                var res = DataService.GetDataForSql<DataTable>(dbHelper, string.Format(single_branch, EscapeSql(serial_no)));
                if (!res.Result)
                {
                    return "";
                }
                if (ba_stock_info == null)
                {
                    ba_stock_info = res.Data;
                }
                else
                {
                    ba_stock_info.Merge(res.Data);
                }
                // The primary key is needed by Rows.Find below. It is set again after every merge,
                // which requires that serial_no plus branch_no stays unique across all loaded
                // rows.
                ba_stock_info.PrimaryKey = new DataColumn[] { ba_stock_info.Columns["serial_no"], ba_stock_info.Columns["branch_no"] };
                Logs.Debug("branchlist", "退货，销货ba_stock_info.Merge");
            }

            // branch_nos must not be null. Example: "01,02,09" where 09 has no row gives
            // "Name01,Name02", because unknown branches are skipped without a placeholder.
            var one = branch_nos.Split(new char[] { ',' });

            for (int i = 0; i < one.Length; i++)
            {
                var branch_no = one[i];
                // Find matches on both key columns in key order, serial_no first, so a branch
                // number is only resolved within its own serial number.
                var rows = ba_stock_info.Rows.Find(new object[] { serial_no, branch_no });
                if (rows != null)
                {
                    if (branch_name != "")
                    {
                        branch_name = branch_name + ",";
                    }
                    branch_name = branch_name + rows["branch_name"]?.ToString();
                }
            }

            return branch_name;
        }
        /// <summary>
        /// Builds &lt;base&gt;\&lt;key&gt;\&lt;serial_no&gt;, creating each directory that is
        /// missing. The base is the web root when an HttpContext exists and the assembly's folder
        /// otherwise. Path.GetDirectoryName strips the assembly file name, or the trailing
        /// separator from the mapped root.
        /// </summary>
        public static string getCurrentPath(string serial_no, string key)
        {
            var tempDir = System.Reflection.Assembly.GetExecutingAssembly().Location;
            if (System.Web.HttpContext.Current != null)
            {
                tempDir = System.Web.HttpContext.Current.Server.MapPath("/");//本地
            }
            tempDir = Path.GetDirectoryName(tempDir);

            if (!string.IsNullOrEmpty(key))
            {
                tempDir = CombineWithinDir(tempDir, key);
            }
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }

            if (!string.IsNullOrEmpty(serial_no))
            {
                tempDir = CombineWithinDir(tempDir, serial_no);
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }
            }

            return tempDir;
        }

        /// <summary>
        /// Joins with a backslash, then throws ArgumentException if the fully resolved result does
        /// not start with the resolved base plus a separator. For example, "..\other" or an
        /// absolute path is rejected. The un-normalized joined string is returned.
        /// </summary>
        private static string CombineWithinDir(string baseDir, string name)
        {
            var combined = baseDir + "\\" + name;
            var root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + "\\";
            var full = Path.GetFullPath(combined);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid path name: " + name);
            }
            return combined;
        }
        /// <summary>
        /// 写入缓存文件,文件已存在时不再写入
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="content"></param>
        public static string WriteData(string serial_no, string writekey, string key, string content, int page, ref string filename)
        {
            try
            {
                // The cache file lives at <base>\<writekey>\<serial_no>\<key>\<filename>.
                var tempDir = getCurrentPath(serial_no, writekey);
                tempDir = CombineWithinDir(tempDir, key);
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }
                // An empty filename is replaced with key plus the current date as yyyyMMdd, and
                // the new name is handed back to the caller through the ref parameter so later
                // pages reuse it.
                if (filename == "")
                {
                    filename = key + DateTime.Now.ToString("yyyyMMdd");
                }
                // Page 0 or less gets no suffix. Key "sale" with page 2 gives "sale" followed by
                // the eight-digit date and "___2.bin".
                string savefilename = CombineWithinDir(tempDir, filename + (page > 0 ? ("___" + page.ToString()) : "") + ".bin");
                // An existing file is left untouched and its path is still returned, so content
                // for a name written earlier is not replaced.
                if (!File.Exists(savefilename))
                {
                    var file = File.AppendText(savefilename);
                    file.WriteLine(content);
                    file.Close();
                }
                return savefilename;
            }
            catch
            {
                // Any failure, including a name rejected by CombineWithinDir, gives "" instead of
                // an exception.
                return "";
            }
        }
        /// <summary>
        /// 清理掉缓存文件
        /// </summary>
        public static void ClearData(string serial_no, string writekey)
        {
            try
            {
                // getCurrentPath creates the directory first if it is missing, so the recursive
                // delete removes the serial folder, or the writekey folder when serial_no is
                // empty, together with everything in it.
                var tempDir = getCurrentPath(serial_no, writekey);
                Directory.Delete(tempDir, true);
            }
            catch (Exception ex)
            {
                // Exceptions are thrown again to the caller, unlike WriteData, which swallows
                // them.
                throw ex;
            }
        }
        /// <summary>
        /// 获取项目No
        /// </summary>
        /// <param name="type_"></param>
        /// <returns></returns>
        public static string GetSheetNo(DbHelper dbHelper, string type_)
        {
            // Takes MAX(prefix) among the ba_billsetting rows for this sheet type; the scalar is
            // cast straight to string.
            var sql = "SELECT max(prefix) FROM ba_billsetting WHERE sheet_type='{0}' ";
            sql = string.Format(sql, EscapeSql(type_));

            var res = DataService.ExecuteScalar(dbHelper, sql, new SqlParameter[0]);
            if (res.Result)
            {
                return (string)res.Data;
            }
            else
            {
                Logs.Error("GetSheetNo", res.ErrKey + ";;" + res.ErrMessage);
            }
            return "";
        }
        /// <summary>
        /// 获取连接客户的配置数据表
        /// </summary>
        /// <param name="serial_no"></param>
        /// <returns></returns>
        public static IxdenexResult<connection> GetConnction(string serial_no)
        {
            // Parameter names differ from column names: @edtion holds the encrypted edition and is
            // written to the edition column, while the @edition parameter added below does not
            // appear in this statement.
            string sqa = @"UPDATE license SET point_use=@point_use,edition=@edtion,valid_date=@valid_time WHERE serial_no=@serial_no";
            if (serial_no == "ONLINECONN")
            {
                var sqaParams = new List<SqlParameter>();
                sqaParams.Add(CreateDbParameter("serial_no", "ONLINECONN"));
                sqaParams.Add(CreateDbParameter("point_use", Encryption("100", "ONLINECONN")));
                sqaParams.Add(CreateDbParameter("edition", "12P"));
                sqaParams.Add(CreateDbParameter("edtion", Encryption("12P", "ONLINECONN")));
                sqaParams.Add(CreateDbParameter("valid_time", Encryption("2019/10/3 17:33:53", "ONLINECONN")));
                DataService.ExecuteNonQuery(ConnectionSetting.OnlineSourceDB, sqa, sqaParams.ToArray());
                Logs.Error("serial_no", serial_no);
            }
            else if (serial_no == "ONLINECONN_TORDAVAN")
            {
                var sqaParams = new List<SqlParameter>();
                sqaParams.Add(CreateDbParameter("serial_no", "ONLINECONN_TORDAVAN"));
                sqaParams.Add(CreateDbParameter("point_use", Encryption("100", "ONLINECONN_TORDAVAN")));
                sqaParams.Add(CreateDbParameter("edition", "12Y"));
                sqaParams.Add(CreateDbParameter("edtion", Encryption("12Y", "ONLINECONN_TORDAVAN")));
                sqaParams.Add(CreateDbParameter("valid_time", Encryption("2019/10/3 17:33:53", "ONLINECONN_TORDAVAN")));
                DataService.ExecuteNonQuery(ConnectionSetting.OnlineSourceDB, sqa, sqaParams.ToArray());
                Logs.Error("serial_no", serial_no);
            }
            else if (serial_no == "ONLINECONN_DORSALIA")
            {
                var sqaParams = new List<SqlParameter>();
                sqaParams.Add(CreateDbParameter("serial_no", "ONLINECONN_DORSALIA"));
                sqaParams.Add(CreateDbParameter("point_use", Encryption("100", "ONLINECONN_DORSALIA")));
                sqaParams.Add(CreateDbParameter("edition", "12S"));
                sqaParams.Add(CreateDbParameter("edtion", Encryption("12S", "ONLINECONN_DORSALIA")));
                sqaParams.Add(CreateDbParameter("valid_time", Encryption("2019/10/3 17:33:53", "ONLINECONN_DORSALIA")));
                DataService.ExecuteNonQuery(ConnectionSetting.OnlineSourceDB, sqa, sqaParams.ToArray());
                Logs.Error("serial_no", serial_no);
            }
            else if (serial_no == "ONLINECONN_LANRIDOR")
            {
                var sqaParams = new List<SqlParameter>();
                sqaParams.Add(CreateDbParameter("serial_no", "ONLINECONN_LANRIDOR"));
                sqaParams.Add(CreateDbParameter("point_use", Encryption("100", "ONLINECONN_LANRIDOR")));
                sqaParams.Add(CreateDbParameter("edition", "12P"));
                sqaParams.Add(CreateDbParameter("edtion", Encryption("12P", "ONLINECONN_LANRIDOR")));
                sqaParams.Add(CreateDbParameter("valid_time", Encryption("2020/1/1 10:05:59", "ONLINECONN_LANRIDOR")));
                DataService.ExecuteNonQuery(ConnectionSetting.OnlineSourceDB, sqa, sqaParams.ToArray());
                Logs.Error("serial_no", serial_no);
            }
            else if (serial_no == "ONLINECONN_MARKET")
            {
                var sqaParams = new List<SqlParameter>();
                sqaParams.Add(CreateDbParameter("serial_no", "ONLINECONN_MARKET"));
                sqaParams.Add(CreateDbParameter("point_use", Encryption("100", "ONLINECONN_MARKET")));
                sqaParams.Add(CreateDbParameter("edition", "12S"));
                sqaParams.Add(CreateDbParameter("edtion", Encryption("12S", "ONLINECONN_MARKET")));
                sqaParams.Add(CreateDbParameter("valid_time", Encryption("2020/1/1 10:05:59", "ONLINECONN_MARKET")));
                DataService.ExecuteNonQuery(ConnectionSetting.OnlineSourceDB, sqa, sqaParams.ToArray());
                Logs.Error("serial_no", serial_no);
            }

            // In middleware mode every serial number gets a bare sqlserver connection with no
            // license lookup. The fixed-serial license updates above still run first.
            if (ConnectionSetting.IsMiddleWare)
            {
                var conn = new connection();
                conn.connection_type = "sqlserver";
                return new IxdenexResult<connection>(conn);
            }
            if (string.IsNullOrEmpty(serial_no))
            {
                return new IxdenexResult<connection>(false, "SYS_NO_SERIAL_NO") { ErrKey = "SYS_NO_SERIAL_NO" };
            }
            // A cached record is reused for five minutes after its create_date. For example, a
            // record created at 10:00 is reloaded on the first call at or after 10:05.
            var conncache = Connections.FirstOrDefault(p => p.serial_no == serial_no);
            if (conncache == null || conncache.create_date.AddMinutes(5) <= DateTime.Now)
            {
                //获取连接的东西
                Logs.Debug("getconn_sql", "" + serial_no + " 重新去下载数据库---");
                var configdb = ConnectionSetting.OnlineSourceDB;

                if (serial_no == "ONLINECONN_TORDAVAN")
                {
                    Logs.Debug("getconn_sql", new SqlConnectionStringBuilder(configdb.GetConnection().ConnectionString).DataSource);
                }

                // When several license rows share the serial number, the one with the highest
                // point_use wins, then the latest start_date.
                var sql = string.Format(@"SELECT TOP 1 * FROM license WHERE serial_no='{0}'" + " order by point_use desc,start_date desc", EscapeSql(serial_no));
                var res = DataService.GetDataForSql<connection>(configdb, sql);
                if (!res.Result)
                {
                    //获取连接串失败  
                    if (!string.IsNullOrEmpty(res.ErrKey) && res.ErrKey == "SYS_EXCEPTION")
                    {
                        // A data-layer SYS_EXCEPTION is reported as SYS_CONNECTION_OFF; other
                        // failures pass through unchanged.
                        return new IxdenexResult<connection>(false, "SYS_CONNECTION_OFF") { ErrKey = "SYSTEM_OCEAN_EXCEPTION" };
                    }
                    return res;
                }
                if (res.Data == null)
                {
                    res.Result = false;
                    res.ErrKey = "SYS_NOT_EXPIRED";
                    res.ErrMessage = "没有找到授权信息";
                    return res;
                }
                // A record needs either a connection source or an agent web address; with both
                // empty, it is refused.
                if (string.IsNullOrEmpty(res.Data.connection_source) && string.IsNullOrEmpty(res.Data.agent_webaddress))
                {
                    //获取连接串失败  
                    return new IxdenexResult<connection>(false, "SYS_DB_DEL") { ErrKey = "SYSTEM_OCEAN_EXCEPTION" };
                }
                sql = string.Format("select * from ocs where [key]='{0}'", EscapeSql(serial_no));
                var ocsres = DataService.GetDataForSql<DataTable>(configdb, sql);
                if (!ocsres.Result)
                {
                    return new IxdenexResult<connection>(false, ocsres.ErrMessage) { ErrKey = ocsres.ErrKey };
                }
                //decrypt
                foreach (DataRow ro in ocsres.Data.Rows)
                {
                    var key = ro["key"] == DBNull.Value ? "" : ro["key"].ToString();
                    var url = ro["agent_webaddress"] == DBNull.Value ? "" : ro["agent_webaddress"].ToString();
                    var md5str2 = ro["Cyphertext"] == DBNull.Value ? "" : ro["Cyphertext"].ToString();
                    // Each ocs row's valid_date, in its string form, must equal the decrypted
                    // Cyphertext. A mismatch on any row fails the whole lookup before the cache is
                    // touched.
                    if (ro["valid_date"].ToString() != Decrypt(md5str2, serial_no))
                    {
                        res.Result = false;
                        res.ErrKey = "SYS_NOT_EXPIRED";
                        res.ErrMessage = string.Format("更新门店{0}连接，auth参数错误", serial_no);
                        return res;
                    }
                    ro["agent_webaddress"] = Decrypt(url, serial_no);
                    ro["key"] = Decrypt(key, serial_no);
                    ro["agent_webaddress"] = Decrypt(url, serial_no);
                }

                //解析ocs表的数据
                var ocsdataTable = JsonConvert.DeserializeObject<List<ocs>>(JsonConvert.SerializeObject(ocsres.Data));
                // The ocs rows are converted to objects by serializing the DataTable to JSON and
                // reading it back as a list.
                res.Data.ocss = ocsdataTable;
                // At least one ocs entry must have a valid_date in the future; otherwise the
                // record is rejected and not cached.
                if (ocsdataTable.Where(p => p.valid_date > DateTime.Now).Count() == 0)
                {
                    res.Result = false;
                    res.ErrKey = "SYS_NOT_EXPIRED";
                    res.ErrMessage = string.Format("更新门店{0}连接，没有授权信息", serial_no);
                    return res;
                }
                res.Data.create_date = DateTime.Now;
                // The new record is added before the stale one is removed, under a lock on the
                // shared list, so there is no moment with neither entry present.
                lock (Connections)
                {
                    Connections.Add(res.Data);
                    if (conncache != null)
                    {
                        Connections.Remove(conncache);
                    }
                }
                return res;
            }
            return new IxdenexResult<connection>(conncache);
        }

        /// <summary>
        /// 定期删除账号，定期加载数据库连接信息
        /// </summary>
        public static List<connection> Connections
        {
            get
            {
                // Returns the live shared list, not a copy; GetConnction locks on this same object
                // when it changes it.
                return connections_;
            }
        }

        /// <summary>
        /// 定期更新授权策略
        /// </summary>
        /// <param name="serial_no"></param>
        /// <returns></returns>
        public static bool UpdateOCSInfo(string serial_no)
        {
            // Returns true when no refresh is needed or the remote service answered with success,
            // and false on a service error or any exception.
            var IsOk = false;
            try
            {
                // Middleware mode and the "ONLINECONN" serial report success without contacting
                // anything.
                if (ConnectionSetting.IsMiddleWare)
                {
                    IsOk = true;
                    return IsOk;
                }
                if (serial_no == "ONLINECONN")
                {
                    IsOk = true;//暂时返回OK
                    return IsOk;
                }

                // Defaults to one hour ago. TryGetValue overwrites it when the serial number has a
                // recorded time. Example: a success three minutes ago returns true at once.
                DateTime last_upinfodatetime = DateTime.Now.AddHours(-1);
                // The dictionary is shared across calls and read and written here without a lock.
                if (connectionSessionDict.ContainsKey(serial_no) && connectionSessionDict.TryGetValue(serial_no, out last_upinfodatetime))
                {
                    if ((DateTime.Now - last_upinfodatetime).TotalMinutes < 5)
                    {
                        IsOk = true;//暂时不上传，取周期性上传的结果
                        return IsOk;
                    }
                }
                var ma = ConnectionSetting.OnlineSourceDB;

                // The license table is consulted only when the recorded time is not in the past; a
                // recent update_time-ordered row within 30 minutes also skips the service call.
                if (last_upinfodatetime >= DateTime.Now)
                {
                    //从数据库中查询信息
                    var lastupdci = DataService.ExecuteScalar(ma, $@"SELECT create_time FROM license WHERE update_time is not null  and serial_no ='{EscapeSql(serial_no)}' ORDER BY update_time DESC", new SqlParameter[0]);
                    if (lastupdci.Result && lastupdci.Data != null)
                    {
                        var lastupd = (DateTime)lastupdci.Data;
                        //最后一次更新在半个小时之前
                        if ((DateTime.Now - lastupd).TotalMinutes < 30)
                        {
                            IsOk = true;//暂时不上传，取周期性上传的结果
                            return IsOk;
                        }
                    }
                }
                // These hold the values of the record being processed; each accepted record writes
                // them into the same license row.
                version? cur_version = null;
                int user_num = 1;
                string iap_trancation_id = "";
                DateTime end_date = DateTime.Parse("2000-01-01");
                string powerAddress = "http://warehouse.example/WarehouseOCS/Services/customerService.asmx";
                // The channel uses the shared binding from GetBinding, and the factory is disposed
                // when the block ends.
                using (ChannelFactory<ICustomerService> channelFactory = new ChannelFactory<ICustomerService>(GetBinding(), new EndpointAddress(powerAddress)))
                {
                    var ss = channelFactory.CreateChannel();
                    CustomerRegisterFilter filter = new CustomerRegisterFilter();
                    filter.serial_no = serial_no;
                    var cmdResult = ss.GetCustomerRegisterRecords(filter);
                    if (cmdResult.RespCode != ResponseCode.RES_SUCCESS)
                    {
                        IsOk = false;
                        return IsOk;
                    }
                    var d = cmdResult.Object;
                    for (int i = 0; i < d.Length; i++)
                    {
                        // Only editions "12D", "12X" and "12F" map to a version; any other edition
                        // leaves cur_version null, and that record is skipped.
                        var edition = d[i].CurrEdtion.edition_flag as string;
                        cur_version = null;
                        if (edition == "12D")
                        {
                            cur_version = version.WarehouseOperator_W56;
                        }
                        if (edition == "12X")
                        {
                            cur_version = version.Sale_W57;
                        }
                        if (edition == "12F")//如果是专业进销存
                        {
                            cur_version = version.Distribution_W58;
                        }
                        var info = d[i].current_purchased_product;
                        DateTime? purchased_end = info.end_date;
                        // A record counts only if its purchased end date is set and not yet
                        // passed.
                        bool inValid = purchased_end.HasValue && purchased_end.GetValueOrDefault() >= DateTime.Now;
                        if (!inValid || !cur_version.HasValue)
                        {
                            continue;
                        }
                        // A user count of 0 is stored as 1, so a valid license always grants at
                        // least one terminal.
                        user_num = info.user_num.Value;
                        if (user_num == 0)
                        {
                            user_num = 1;
                        }
                        end_date = info.end_date.Value;
                        // An unchecked purchase keeps its user count but gets a fixed early end
                        // date, so the encrypted valid_date it writes is already in the past.
                        if (info.CheckStatus.Value == CheckStatus.UnCheck)
                        {
                            end_date = Convert.ToDateTime("1900-01-01");
                        }
                        string customer_num = "1";
                        iap_trancation_id = "";
                        string sql = @"UPDATE license SET edition=@edtion,point_use=@point_use,valid_date=@valid_time,customer_num=@customer_num,iap_trancation_id=@iap_trancation_id";
                        sql = sql + " WHERE serial_no=@serial_no";
                        var param = new List<SqlParameter>();
                        param.Add(CreateDbParameter("serial_no", serial_no));
                        param.Add(CreateDbParameter("customer_num", customer_num));
                        param.Add(CreateDbParameter("iap_trancation_id", iap_trancation_id));
                        param.Add(CreateDbParameter("point_use", Encryption(user_num.ToString(), serial_no)));//可以用的终端数量信息
                        param.Add(CreateDbParameter("edition", cur_version.Value.ToString()));
                        param.Add(CreateDbParameter("edtion", Encryption(cur_version.Value.ToString(), serial_no)));//版本信息
                        param.Add(CreateDbParameter("valid_time", Encryption(end_date.ToString(), serial_no)));

                        // Each accepted record overwrites the same license row, so the last
                        // accepted record's values are the ones kept. Only a successful write
                        // refreshes the throttle time.
                        var res1 = DataService.ExecuteNonQuery(ma, sql, param.ToArray());
                        if (res1.Result)
                        {
                            if (connectionSessionDict.ContainsKey(serial_no))
                            {
                                connectionSessionDict[serial_no] = DateTime.Now;
                            }
                            else
                            {
                                connectionSessionDict.Add(serial_no, DateTime.Now);
                            }
                        }
                        else
                        {
                            Logs.Error("res_was_return_faled", $"{res1.ErrKey};;{res1.ErrMessage}");
                        }
                    }
                    // True even when every record was skipped and nothing was written, as long as
                    // the service call succeeded.
                    IsOk = true;
                }
            }
            catch (Exception ex)
            {
                // Errors from the channel or the database are logged and turned into false.
                Logs.Error("res_was_return_faled", ex.ToString());
                IsOk = false;
            }
            return IsOk;
        }
        /// <summary>
        /// Delegates to DesEncrypt with a fixed DES key; values written to license and
        /// serial_points_usage go through here, and Decrypt reads them back.
        /// </summary>
        public static string Encryption(string express, string key)
        {
            string desKey = "<DES_KEY>";
            return DesEncrypt(express, desKey);
        }

        /// <summary>
        /// Counterpart of Encryption, calling DesDecrypt with the same fixed DES key; GetConnction
        /// and ValidataPoints use it on stored ciphertext.
        /// </summary>
        public static string Decrypt(string ciphertext, string key)
        {
            string desKey = "<DES_KEY>";
            return DesDecrypt(ciphertext, desKey);
        }
        /// <summary>
        /// 人工手动的来解除服务器运行限制
        /// </summary>
        /// <returns></returns>
        public static string GetConnectionConfig(string serial_no)
        {
            try
            {
                // The SQL text is built locally and sent to the remote service, which runs it and
                // returns the table; the ocs lookup here is by key.
                string sql = "select agent_webaddress from ocs where [key]='{0}'";
                sql = string.Format(sql, EscapeSql(serial_no));
                string url = "http://warehouse.example/WarehouseOCS/Services/customerService.asmx";

                #region sd
                using (ChannelFactory<ICustomerService> channelFactory = new ChannelFactory<ICustomerService>(GetBinding(), new EndpointAddress(url)))
                {
                    var ss = channelFactory.CreateChannel();
                    // A non-success response code gives "".
                    var res = ss.GetDynamicDataTable(sql, "<OCS_TOKEN>");
                    if (res.RespCode != ResponseCode.RES_SUCCESS)
                    {
                        return "";
                    }
                    // Only the first row's agent_webaddress is returned; no rows, or any
                    // exception, gives "".
                    if (res.Object.Rows.Count > 0)
                    {
                        return res.Object.Rows[0]["agent_webaddress"].ToString();
                    }

                }
                #endregion
            }
            catch
            {
                return "";
            }
            return "";
        }

        /// <summary>
        /// Wraps new SqlParameter(name, val); the names passed in this class have no '@' prefix.
        /// </summary>
        public static SqlParameter CreateDbParameter(string name, object val)
        {
            return new SqlParameter(name, val);
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal in composed SQL; O'Neil
        /// becomes O''Neil. Null stays null.
        /// </summary>
        private static string EscapeSql(string val)
        {
            return val == null ? null : val.Replace("'", "''");
        }

        #region 云客户端上传
        /// <summary>
        /// 获取客户端配置信息
        /// </summary>
        /// <param name="serial_no"></param>
        /// <param name="edition"></param>
        /// <param name="uuid"></param>
        /// <param name="model"></param>
        /// <param name="permitPoints"></param>
        ///  <param name="username"></param>
        /// <returns></returns>
        public static IxdenexResult<string> ValidataPoints(string serial_no, string edition, string uuid, string model, int permitPoints, string username)
        {
            // Middleware mode and one fixed uuid succeed without recording anything.
            if (ConnectionSetting.IsMiddleWare)
            {
                return new IxdenexResult<string>(true, "");
            }
            if (uuid == "4c4c4544-004a-5510-8041-cac04f564432")//体验账套
            {
                return new IxdenexResult<string>(true, "");
            }
            // The stored procedure is run first; its first result row must contain the int columns
            // addupFlag and UnExpired.
            var sql = @"Proc_Save_PointsPerUuid";

            var dbOnline = ConnectionSetting.OnlineSourceDB;

            List<SqlParameter> sqlParams = new List<SqlParameter>();

            sqlParams.Add(CreateDbParameter("serial_no", serial_no));
            sqlParams.Add(CreateDbParameter("uuid", uuid));
            sqlParams.Add(CreateDbParameter("edition", edition));
            sqlParams.Add(CreateDbParameter("permitPoints", permitPoints));
            sqlParams.Add(CreateDbParameter("username", username + model));
            var latestIncomeResult = DataService.ExecuteDataSet(dbOnline, sql, sqlParams.ToArray());

            if (!latestIncomeResult.Result)
            {
                return new IxdenexResult<string>(false, latestIncomeResult.ErrMessage) { ErrKey = latestIncomeResult.ErrKey };
            }

            // A non-zero addupFlag makes this check count one more point and write the new total
            // back.
            var addupFlag = (int)latestIncomeResult.Data.Tables[0].Rows[0]["addupFlag"];
            var UnExpired = (int)latestIncomeResult.Data.Tables[0].Rows[0]["UnExpired"];
            //验证点数
            sql = @"SELECT points_str,serial_no,edtion FROM serial_points_usage WHERE serial_no='{0}' AND edtion='{1}'";

            var latestIncomeResult1 = DataService.GetDataForSql<DataTable>(dbOnline, string.Format(sql, EscapeSql(serial_no), EscapeSql(edition)));
            if (!latestIncomeResult1.Result)
            {
                return new IxdenexResult<string>(false, latestIncomeResult1.ErrMessage) { ErrKey = latestIncomeResult1.ErrKey };
            }
            // No usage row for this serial and edition means nothing is counted or written, and
            // the call succeeds.
            if (latestIncomeResult1.Data.Rows.Count == 0)
            {
                return new IxdenexResult<string>(true, "");//小于许可点数
            }
            var n = 0;
            // A NULL points_str starts the count at 1 and forces a write; the permitPoints check
            // is not applied on this path.
            if (latestIncomeResult1.Data.Rows[0]["points_str"] == System.DBNull.Value)
            {
                n = 1;
                addupFlag = 1;
            }
            else
            {
                // The stored count is decrypted and must parse as an int. Example: stored 4,
                // addupFlag 1, permitPoints 5 gives n = 5, which passes and is written back;
                // stored 5 gives n = 6 and is refused with SYS_OVER_POINT.
                var points_usage = Decrypt(latestIncomeResult1.Data.Rows[0]["points_str"].ToString(), serial_no);
                if (addupFlag != 0)
                {
                    n = Convert.ToInt32(points_usage) + 1;//需要累加的
                }
                else
                {
                    n = Convert.ToInt32(points_usage);//不需要累加的
                }
                if (n > permitPoints)
                {
                    return new IxdenexResult<string>(false, "超过许可点数") { ErrKey = "SYS_OVER_POINT" };//超过许可点数
                }
            }
            //n为当前许可的点数信息
            if (addupFlag != 0)
            {
                // Only counted checks write back; with addupFlag 0, the stored value stays as it
                // is.
                UpdatePointUse(serial_no, edition, n);
            }
            return new IxdenexResult<string>(true, "");//小于许可点数
        }

        /// <summary>
        ///  批量更新点数信息
        /// </summary>
        /// <param name="serial_no"></param>
        /// <param name="edition"></param>
        /// <param name="points"></param>
        public static void UpdatePointUse(string serial_no, string edition, int points)
        {
            // The count is encrypted before storage, and the statement's result is not checked.
            if (ConnectionSetting.IsMiddleWare)
            {
                return;
            }
            // Arguments map by position: {0} is the escaped serial number and {1} is the encrypted
            // count.
            var sql = "update serial_points_usage SET points_str='{1}' WHERE serial_no='{0}'";
            sql = string.Format(sql, EscapeSql(serial_no), Encryption(points.ToString(), serial_no));
            // With an empty edition, every usage row for the serial number is set to the same
            // count.
            if (!string.IsNullOrEmpty(edition))
            {
                sql = sql + string.Format(" AND edtion='{0}'", EscapeSql(edition));
            }
            DataService.ExecuteNonQuery(ConnectionSetting.OnlineSourceDB, sql);
        }
        #endregion

        /// <summary>
        /// Built once and shared by later callers: 20-minute open, send and receive timeouts,
        /// streamed transfer, and every size and reader quota at its maximum. Returns null if
        /// construction throws.
        /// </summary>
        private static BasicHttpBinding GetBinding()
        {
            try
            {
                if (_ClientBindIng == null)
                {
                    _ClientBindIng = new BasicHttpBinding();
                    _ClientBindIng.OpenTimeout = TimeSpan.FromMinutes(20);
                    _ClientBindIng.ReceiveTimeout = TimeSpan.FromMinutes(20);
                    _ClientBindIng.SendTimeout = TimeSpan.FromMinutes(20);
                    _ClientBindIng.TransferMode = TransferMode.Streamed;
                    _ClientBindIng.MaxBufferPoolSize = long.MaxValue;
                    _ClientBindIng.MaxReceivedMessageSize = long.MaxValue;

                    _ClientBindIng.MaxBufferSize = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxArrayLength = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxDepth = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                }
                return _ClientBindIng;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取计数数据库
        /// </summary>
        /// <param name="fromTableSql"></param>
        /// <param name="whereSql"></param>
        /// <param name="groupSql"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static string GetCountSql(string fromTableSql, string whereSql, string groupSql, int pageSize)
        {
            // A pageSize of 0 or less means no paging, and "" is returned.
            if (pageSize > 0)
            {
                var countSql = new StringBuilder("SELECT COUNT(1) AS cnt ");
                countSql.Append(fromTableSql);
                if (!string.IsNullOrEmpty(whereSql))
                {
                    countSql.Append(" WHERE ");
                    countSql.Append(whereSql);
                }
                countSql.Append(" ");
                countSql.Append(groupSql);
                // The per-group counts are summed. When there are no rows, SUM is NULL and the
                // CASE turns it into 0.
                return " SELECT CASE WHEN SUM(cnt) IS NULL THEN 0 ELSE SUM(cnt) END FROM (" + countSql.ToString() + ") AS t ";
            }
            return "";
        }
        /// <summary>
        /// 获取真正的页面数量
        /// </summary>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="total_count"></param>
        /// <returns></returns>
        public static Total GetTotal(int page, int pageSize, int total_count)
        {
            int total_page = 0;
            // A pageSize of 0 is treated as 1, so the division below cannot fail.
            if (pageSize == 0)
            {
                pageSize = 1;
            }
            // Integer division rounds up with the remainder check: 25 rows at 10 per page give 2 +
            // 1 = 3 pages.
            total_page = total_count / pageSize;
            if (total_count % pageSize > 0)
            {
                total_page++;
            }
            // The requested page is clamped into 1..total_page, so page 5 of 3 becomes 3. With 0
            // rows, total_page is 0 and the page ends up at 1.
            if (page > total_page)
            {
                page = total_page;
            }
            if (page < 1)
            {
                page = 1;
            }
            return new Total(total_count, total_page, page);
        }

        /// <summary>
        /// Returns the source bitmap unless To1bpp is true. If the conversion throws, the source
        /// bitmap is returned as well.
        /// </summary>
        public static System.Drawing.Bitmap ZoomImage(System.Drawing.Bitmap bitmap, int destHeight, int destWidth, bool To1bpp)
        {
            try
            {
                if (To1bpp == false)
                {
                    return bitmap;
                }

                return ConvertTo24bppTo1bpp(bitmap);
            }
            catch
            {
                return bitmap;
            }
        }

        /// <summary>
        /// 将24位 的BMP转1位的
        /// </summary>
        /// <param name="SrcImg"></param>
        /// <returns></returns>
        public static unsafe System.Drawing.Bitmap ConvertTo24bppTo1bpp(System.Drawing.Bitmap SrcImg)
        {
            // Both bitmaps are locked for the whole conversion and unlocked before returning; the
            // destination uses the default 1-bit indexed palette.
            System.Drawing.Bitmap DstImg = new System.Drawing.Bitmap(SrcImg.Width, SrcImg.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            System.Drawing.Imaging.BitmapData srcBmpData = new System.Drawing.Imaging.BitmapData();
            // Locking with Format24bppRgb gives three bytes per pixel whatever the source format.
            // The bytes are stored as blue, green, red.
            SrcImg.LockBits(new System.Drawing.Rectangle(0, 0, SrcImg.Width, SrcImg.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb, srcBmpData);
            System.Drawing.Imaging.BitmapData dstBmpData = new System.Drawing.Imaging.BitmapData();
            DstImg.LockBits(new System.Drawing.Rectangle(0, 0, SrcImg.Width, SrcImg.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format1bppIndexed, dstBmpData);

            byte* pSrc, pDst;
            int widthex = SrcImg.Width;
            int heightex = SrcImg.Height;
            // Rows are addressed by stride, not width, because each scan line is padded, and 1-bit
            // rows are padded separately.
            int offset = srcBmpData.Stride;
            int dstOffset = dstBmpData.Stride;
            int i = 0, j;

            for (; i < heightex; i++)
            {
                pSrc = (byte*)(srcBmpData.Scan0) + i * offset;//第几行
                pDst = (byte*)(dstBmpData.Scan0) + i * dstOffset;
                int bit = 7;
                int value = 0;
                for (j = 0; j < widthex; j++)
                {
                    // Weights blue, twice green and red; the sum ranges 0 to 1020, so 512 is about
                    // the midpoint. Example: grey 128,128,128 gives 128 + 256 + 128 = 512 and sets
                    // the bit.
                    if (*pSrc + (pSrc[1] << 1) + pSrc[2] >= 512)
                        value += 1 << bit;

                    // Bits fill from the most significant end; after 8 pixels the byte is stored
                    // and the next destination byte starts.
                    if (bit == 0)
                    {
                        *pDst = (byte)value;
                        value = 0;
                        bit = 7;
                        pDst++;
                    }
                    else
                    {
                        bit--;
                    }
                    pSrc = pSrc + 3;
                }
                // A row whose width is not a multiple of 8 leaves a partial byte. With width 10,
                // pixels 8 and 9 land in bits 7 and 6 of the second byte, which is written here.
                if (bit != 7)
                {
                    *pDst = (byte)value;
                }
            }

            SrcImg.UnlockBits(srcBmpData);
            DstImg.UnlockBits(dstBmpData);
            return DstImg;
        }


        /// <summary>
        /// Only pure white (255,255,255) sets a bit; every other colour stays 0. Each row is packed
        /// into (Width + 7) / 8 bytes, most significant bit first: width 10 gives 2 bytes, and
        /// column 9 sets 128 &gt;&gt; 1 = 64 in byte 1. The row is then copied into the locked
        /// destination at the row's stride offset.
        /// </summary>
        public static System.Drawing.Bitmap getSinglePic(System.Drawing.Bitmap SrcImg)
        {
            System.Drawing.Bitmap DstImg = new System.Drawing.Bitmap(SrcImg.Width, SrcImg.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            System.Drawing.Imaging.BitmapData dstBmpData = new System.Drawing.Imaging.BitmapData();
            DstImg.LockBits(new System.Drawing.Rectangle(0, 0, SrcImg.Width, SrcImg.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format1bppIndexed, dstBmpData);

            for (int row = 0; row < SrcImg.Height; row++)
            {
                byte[] pixels = new byte[(SrcImg.Width + 7) / 8];
                for (int col = 0; col < SrcImg.Width; col++)
                {
                    System.Drawing.Color color = SrcImg.GetPixel(col, row);
                    if (color.R == 255 && color.G == 255 && color.B == 255)
                    {
                        pixels[col / 8] |= (byte)(128 >> (col % 8));
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(pixels, 0, (IntPtr)((long)dstBmpData.Scan0 + dstBmpData.Stride * row), pixels.Length);
            }
            DstImg.UnlockBits(dstBmpData);
            return DstImg;
        }
    }
}
