/*
 * Builds a download of the ba_unit table as paged JSON files plus a page index, packaged by
 * zipjson. Execute first returns any file getLastFile finds for the key. Otherwise it checks the
 * key with checkFile, clears older files with delFiles, then reads the table 10000 rows per page.
 * Each page is written and its first and last 单位代号 are recorded in a navigation table, which is
 * written as page 0 before zipping.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Web;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Tool;
namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 【物件主檔】
    /// </summary>
    public class down_ba_unit_request : down_request, IRequest
    {
        // Download key, request name and columns of the unit package.
        private const string file_type = "ba_unit";
        private const string interfaceName = "down_ba_unit";
        private const string fields = "*";
        public string Execute()
        {
            tb_name = "ba_unit";
            Globals.Result.TigerResult<DownFile> result = new Globals.Result.TigerResult<DownFile>();
            result.Result = true;
            /**
             *  1 判断是否存在需要下载的文件
             *  2.1 存在 将对应的文件返回
             *  2.2 不存在 查询数据 写入文件
             * */
            DownFile down = null;
            // A file found here is returned at once, and no query or write happens.
            down = this.getLastFile(file_type);

            if (down != null)
            {
                result.Data = down;
                return JsonConvert.SerializeObject(result);
            }

            // totalPage starts at 1 so the do-while runs at least once; the first page then
            // replaces it with the real page count.
            int pageIndex = 1, pageSize = 10000, totalPage = 1;
            // Passed by ref to WriteData, which may change it before zipjson uses it.
            string fileName = file_type + DateTime.Now.ToString("yyyyMMddHHmmssfff");

            // On failure Result stays true, but allow_updates is false and memo reports that file
            // generation failed.
            if (!checkFile(file_type))
            {
                DownFile none = new DownFile();
                none.allow_updates = false;
                none.key = file_type;
                none.path = "";
                none.filename = "";
                none.memo = "文件生成失败";
                result.Data = none;
                return JsonConvert.SerializeObject(result);
            }
            delFiles(fileName, file_type);

            DataTable meta = this.CreateNavigationTable();
            string sql = "select * from " + tb_name + " where 1 = 1", order = " ORDER by 单位编号 asc ";
            // Rows are paged in 单位编号 order, but each page is indexed by its 单位代号 values.
            string keyField = "单位代号", orderField = "单位编号";
            string filePath = "";

            do
            {
                try
                {
                    // fields is "*", so splitting on '&' yields the single-element array { "*" }.
                    Globals.Result.TigerResult<DataTable> re = DataService.GetDataForSql<DataTable>(dbHelper, sql, order, "", orderField, keyField, fields.Split(new char[] { '&' }), pageSize, pageIndex);

                    if (re.Result == false)
                    {
                        return JsonConvert.SerializeObject(re);
                    }
                    string json = JsonConvert.SerializeObject(re.Data);
                    // Every "null" substring becomes "", including one inside a value, not just
                    // JSON nulls.
                    json = json.Replace("null", "\"\"");
                    string path = Utility.Utility.WriteData(serial_no, writekey, file_type, json, pageIndex, ref fileName);
                    int count = re.Data.Rows.Count;
                    if (count > 0)
                    {
                        // For a full page of 10000 rows this records the file name after the last
                        // backslash, row 0's key and row 9999's key. Empty pages add no index row.
                        meta.Rows.Add(new object[] { path.Substring(path.LastIndexOf("\\") + 1), re.Data.Rows[0][keyField], re.Data.Rows[count - 1][keyField] });
                    }
                    filePath = path.Substring(0, path.LastIndexOf("\\"));
                    totalPage = re.Total.TotalPage;
                }
                catch (Exception ex)
                {
                    Logs.Error(tb_name, ex.Message);
                    // An exception ends the whole run, and pages already written are left on disk.
                    return "{\"Result\":false,\"Message\":\"" + string.Format("异常信息：{0}", ex.Message) + "\"}";
                }

                pageIndex++;

            } while (pageIndex <= totalPage);

            string path1 = "";
            // Uses its own name variable and page 0, so fileName from the data pages stays intact
            // for zipjson.
            Utility.Utility.WriteData(serial_no, writekey, file_type, JsonConvert.SerializeObject(meta), 0, ref path1);
            result.Data = zipjson(filePath, fileName, file_type);

            if (result.Data.allow_updates)
            {
                return JsonConvert.SerializeObject(result);
            }
            else
            {
                return "{\"Result\":false,\"Message\":\"" + string.Format("异常信息：{0}", result.Data.memo) + "\"}";
            }
        }

        public string RequestName()
        {
            return interfaceName;
        }
    }
}
