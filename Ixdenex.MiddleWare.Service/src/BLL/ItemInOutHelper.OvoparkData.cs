/*
 * Takes a JSON list of key/value pairs, copies selected keys into local strings, translates some
 * code values and passes the result to the stored procedure Spe_For_W82ItemInputOut through the
 * global database helper. Missing keys leave empty strings, except the product status, which falls
 * back from bill_ty to bld_ty to a new GUID, and the result code, which starts as "0016". The
 * static constructor fills shared static fields used by the other parts of this partial class.
 * Callers always get an anonymous object with success and msg, and exceptions are logged to the
 * database instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Business;
using Tiger.NewHandler.json;
using System.Data.SqlClient;
using System.Data;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class ItemInOutHelper
    {
        #region 静态构造方法

        /// <summary>
        /// Runs once, before any static member of the class is first used, so the item list, file
        /// name and folder paths are ready for the rest of the partial class; it only builds the
        /// path strings and does not create any folders.
        /// </summary>
        static ItemInOutHelper()
        {
            ListItems = new List<W82ItemInfo>();
            pathFile = AppDomain.CurrentDomain.BaseDirectory;
            fileName = "ClassinformTable.xml";
            DataPath = pathFile + @"\ADPTransDataXml\BLL\ItemTemp\Data";
            DataZIPPath = pathFile + @"\ADPTransDataXml\BLL\ItemTemp\DataZip";
            FileByte = new byte[1];
        }
        #endregion

        /// <summary>
        /// 接受档数据，执行存储过程
        /// </summary>
        /// <param name="statStr"></param>
        /// <param name="resultStr"></param>
        /// <param name="dataStr">[{"key":"callback","value":"datetime"},{"key":"branch_no","value":"179"},
        /// {"key":"bill_ty","value":"05"},{"key":"bill_id","value":"O96462"},{"key":"create_dt","value":"20200517160650"}]</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object SendovoparkData(string statStr, string resultStr, string dataStr)
        {
            string bill_date, product_code, product_status, createID, bill_id, create_dt, stat_str, xmlstr, res_code;
            int stat;
            List<string> Keys;
            Guid guid;
            DateTime createDate, dtOtherDate;
            object retResult;
            try
            {
                #region 自定义参数
                JSONObject dataJSON = new JSONObject(dataStr);
                #endregion

                #region 检查接收信息
                // Starting every field as an empty string means absent keys reach the procedure as
                // "" rather than null; res_code starts as "0016" so that, with no bill_date key,
                // it takes the "0016" branch of the mapping below.
                bill_date = product_code = product_status = createID = bill_id = create_dt = stat_str = xmlstr = "";
                res_code = "0016";

                Keys = dataJSON.GetKeys();
                if (Keys.Contains("bill_ty"))
                    product_status = (string)dataJSON.GetValue("bill_ty");

                if (string.IsNullOrEmpty(product_status))
                {
                    if (Keys.Contains("bld_ty"))
                        product_status = (string)dataJSON.GetValue("bld_ty");
                }

                // Keeps product_status from being empty when neither bill_ty nor bld_ty carries a
                // value.
                if (string.IsNullOrEmpty(product_status))
                {
                    guid = Guid.NewGuid();
                    product_status = guid.ToString();
                }

                if (Keys.Contains("branch_no"))
                    product_code = (string)dataJSON.GetValue("branch_no");

                if (Keys.Contains("callback"))
                    bill_date = (string)dataJSON.GetValue("callback");

                if (Keys.Contains("create_id"))
                    createID = (string)dataJSON.GetValue("create_id");

                if (Keys.Contains("bill_id"))
                    bill_id = (string)dataJSON.GetValue("bill_id");

                // create_dt is read from the same "callback" key as bill_date, so createDate and
                // dtOtherDate are parsed from the same text.
                if (Keys.Contains("callback"))
                    create_dt = (string)dataJSON.GetValue("callback");

                if (Keys.Contains("stat"))
                    stat_str = (string)dataJSON.GetValue("stat");

                // The "create_dt" key feeds xmlstr and the "bill_date" key feeds res_code; with
                // the sample data, xmlstr becomes "20200517160650" and res_code stays "0016".
                if (Keys.Contains("create_dt"))
                    xmlstr = (string)dataJSON.GetValue("create_dt");

                if (Keys.Contains("bill_date"))
                    res_code = (string)dataJSON.GetValue("bill_date");

                // Only "0016" and "0022" are rewritten; any other bill_id, such as the sample
                // "O96462", is passed on unchanged.
                if (bill_id == "0016")
                    bill_id = "01";
                else if (bill_id == "0022")
                    bill_id = "02";

                // For "0023" and "0025" the method returns success at once and never calls the
                // procedure; any value not listed here is passed on unchanged.
                if (res_code == "0016")
                    res_code = "Res_1652598130_0598";
                else if (res_code == "0022")
                    res_code = "Res_02";
                else if (res_code == "0023")
                    return new { success = true, msg = "接收档物料表传输成功！" };
                else if (res_code == "0024")
                    res_code = "Res_04";
                else if (res_code == "0025")
                    return new { success = true, msg = "接收档物料表传输成功！" };

                var sql = "Spe_For_W82ItemInputOut";

                // Parsing uses the current culture; the sample value "datetime" fails, so the
                // current time is used instead.
                if (!DateTime.TryParse(bill_date, out createDate))
                    createDate = DateTime.Now;

                if (!DateTime.TryParse(create_dt, out dtOtherDate))
                    dtOtherDate = DateTime.Now;

                // If parsing fails, stat is left as 0.
                int.TryParse(stat_str, out stat);
                #endregion

                #region 执行存储过程
                var dbExec = GlobalHelper._Global.GetDBHelper();
                dbExec.ExecuteNonQuery(sql, new SqlParameter[] {
                new SqlParameter("@req_code",SqlDbType.DateTime)                { Value = DateTime.Now},
                new SqlParameter("@create_date",SqlDbType.DateTime)             { Value = createDate},
                new SqlParameter("@product_code",SqlDbType.VarChar,16)          { Value = product_code},
                new SqlParameter("@product_status",SqlDbType.VarChar,32)        { Value = product_status},
                new SqlParameter("@product_id",SqlDbType.VarChar,50)            { Value = string.IsNullOrEmpty(createID)? "": createID},
                new SqlParameter("@source",SqlDbType.VarChar,4)                 { Value = string.IsNullOrEmpty(bill_id)? "": bill_id},
                new SqlParameter("@create_user",SqlDbType.DateTime)             { Value = dtOtherDate},
                new SqlParameter("@stat",SqlDbType.Int)                         { Value= stat},
                new SqlParameter("@xmlstr",SqlDbType.VarChar,16)                { Value = xmlstr},
                new SqlParameter("@res_code",SqlDbType.Char,30)                 { Value = res_code}
            });
                #endregion
                // Success is reported only after the procedure returns without throwing.
                retResult = new { success = true, msg = "接收档物料表传输成功！" };
            }
            catch (Exception ex)
            {
                // Any exception, including one from parsing the JSON, is logged and turned into a
                // failure result.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ItemInOut", "Call HierachyDataService.OnUpdateHierachyData函数传输资料发生错误。错误讯息:" + ex.ToString());
                retResult = new { success = false, msg = "传输发生异常!" };
            }
            return retResult;
        }
    }
}
