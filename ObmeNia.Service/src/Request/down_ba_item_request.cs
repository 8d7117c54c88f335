/*
 * Builds a downloadable snapshot of the id_no and branch_no columns of a_icba for one branch and
 * returns it as JSON. When getLastFile finds a file for the branch key, that file is returned at
 * once, and when checkFile fails, a descriptor with allow_updates false is returned. Otherwise old
 * files are removed, the rows are read 10000 at a time, and each page is written through WriteData
 * while a navigation table records its file name and first and last id_no. The navigation table is
 * written last as page 0, then the folder is zipped and the zip result or an error object is
 * returned.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Models;
using Globals;
using Globals.Result;
using Tiger.Utility;
using System.Data;

namespace ObmeNia.Service.Request
{
    public class down_ba_item_request : down_request, ObmeNia.Service.InterFace.IRequest
    {
        public string branch_no { get; set; }
        /// <summary>
        /// 依据请求条件返回的json格式数据
        /// </summary>
        public string Execute()
        {
            tb_name = "a_icba";
            // Branch "01" gives key "01-", and filename becomes that key followed by today's
            // yyyyMMdd.
            string key = branch_no + "-";
            IxdenexResult<DownFile> downResult = new IxdenexResult<DownFile>();
            downResult.Result = true;

            DownFile lastFile = getLastFile(key);
            if (lastFile != null)
            {
                downResult.Data = lastFile;
                return JsonConvert.SerializeObject(downResult);
            }

            int intpage = 1;
            int pagenum = 10000;
            // Starting at 1 makes the loop run once; each page then replaces total with the
            // reported page count, so later pages are fetched.
            int total = 1;
            string filename = key + DateTime.Now.ToString("yyyyMMdd");

            if (!checkFile(key))
            {
                DownFile df = new DownFile();
                df.allow_updates = false;
                df.key = key;
                df.path = "";
                df.filename = "";
                df.memo = "";
                downResult.Data = df;
                return JsonConvert.SerializeObject(downResult);
            }

            delFiles(filename, key);
            DataTable CreateNavigationTables = CreateNavigationTable();
            string contitions = "";
            string keys = "id_no";
            string sql = "select id_no,branch_no from " + tb_name + " (nolock)";
            // Every branch other than "00" filters by its own branch and pages on the id_no and
            // branch_no pair; branch "00" pages over the whole table by id_no.
            if (!string.IsNullOrEmpty(branch_no) && branch_no != "00")
            {
                keys = "id_no&branch_no";
                sql = "select id_no,branch_no from a_icba (nolock) where branch_no='" + branch_no.Replace("'", "''") + "'";
            }
            string csqnt = "";
            string orderitem = "";
            string strSql = "";
            string path = "";

            for (int i = intpage; i <= total; i++)
            {
                try
                {
                    var dt = DataService.GetDataForSql<DataTable>(dbHelper, sql, contitions, orderitem, strSql, csqnt, keys.Split(new char[] { '&' }), pagenum, i);
                    if (!dt.Result)
                    {
                        return JsonConvert.SerializeObject(dt);
                    }

                    // Null values are written as empty strings.
                    string json = JsonConvert.SerializeObject(dt.Data).Replace("null", "\"\"");
                    // WriteData receives filename by ref and returns a backslash-separated path,
                    // which the next lines split into file name and folder.
                    string upfile = Utility.Utility.WriteData(serial_no, writekey, key, json, i, ref filename);

                    int count = dt.Data.Rows.Count;
                    if (count > 0)
                    {
                        // Each page with rows adds its file name with the id_no of its first and
                        // last row, so a reader can find which file holds a given id_no.
                        CreateNavigationTables.Rows.Add(new object[] { upfile.Substring(upfile.LastIndexOf("\\") + 1), dt.Data.Rows[0]["id_no"], dt.Data.Rows[count - 1]["id_no"] });
                    }
                    // Overwritten on every page, so the folder of the last page is the one zipped.
                    path = upfile.Substring(0, upfile.LastIndexOf("\\"));

                    total = dt.Total.TotalPage;
                }
                catch (Exception er)
                {
                    Tool.Logs.Error("json", er.Message);
                    return "{" + string.Format("'result':false,'msg':'{0}'", er.Message) + "}";
                }
            }

            string errs = "";
            // Page index 0 carries the navigation table; errs only absorbs the ref file name.
            Utility.Utility.WriteData(serial_no, writekey, key, JsonConvert.SerializeObject(CreateNavigationTables), 0, ref errs);
            downResult.Data = zipjson(path, filename, key);
            if (downResult.Data.allow_updates)
            {
                return JsonConvert.SerializeObject(downResult);
            }
            return "{" + string.Format("\"result\":false,\"msg\":\"{0}\"", downResult.Data.memo) + "}";
        }

        public string RequestName()
        {
            return "down_ba_item";
        }
    }
}
