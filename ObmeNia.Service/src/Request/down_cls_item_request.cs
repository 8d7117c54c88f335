/*
 * Builds a paged JSON download of tb_cls_item rows for one branch, or returns the newest existing
 * download when there is one. Execute checks branch_no, pages through cls_code values ten at a
 * time, and for each page fetches the rows whose cls_code or cls_type is on that page. It writes
 * one file per page under tb_cls_item\<branch_no>\ using the base class's serial_no and writekey,
 * then writes an index file and packages the files with zipjson. Every failure comes back as a
 * JSON object with Result false and a Message.
 */
using Globals;
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Models;
using ObmeNia.Service.InterFace;
using Globals.Result;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 下载品牌分类资料
    /// tb_cls_item
    /// </summary>
    public class down_cls_item_request : down_request, IRequest
    {
        private string acc;
        public string branch_no
        {
            get { return acc; }
            set { acc = value; }
        }

        /// <summary>
        /// Returns a serialized TigerResult&lt;DownFile&gt;. An empty branch_no skips the check and
        /// leaves no branch folder in the path.
        /// </summary>
        public string Execute()
        {
            tb_name = "tb_cls_item";
            var result = new TigerResult<DownFile>();
            result.Result = true;

            if (string.IsNullOrEmpty(branch_no) == false)
            {
                branch_no = branch_no.Trim();
                // Rejecting bad names keeps branch_no a single folder name under tb_cls_item.
                if (IsValidFolderName(branch_no) == false)
                {
                    return "{\"Result\":false,\"Message\":\"门店编号无效。\"}";
                }
            }

            string Filepath = "tb_cls_item\\" + branch_no + "\\";

            // When a file is already available it is returned as is, and no query runs.
            var file = getLastFile(Filepath);
            if (file != null)
            {
                result.Data = file;
                return JsonConvert.SerializeObject(result);
            }

            int pg = 1;
            int num = 10;
            // The starting value 10 only makes the loop run at least once. The first page replaces
            // it with the real page count.
            int pagetotal = 10;

            string filename = Filepath + DateTime.Now.ToString("yyyyMMddHHmmss");

            // A missing download record is still reported with Result true, but with allow_updates
            // false and an explanatory memo.
            if (checkFile(Filepath) == false)
            {
                DownFile Down = new DownFile
                {
                    allow_updates = false,
                    key = Filepath,
                    path = "",
                    filename = "",
                    memo = "尚未存在下载信息。"
                };
                result.Data = Down;
                return JsonConvert.SerializeObject(result);
            }

            delFiles(filename, Filepath);

            // Each row of this table will hold a page file name and the first and last cls_code on
            // that page.
            DataTable Allpath = CreateNavigationTable();

            string table = "tb_cls_item";
            string fields = "cls_code";
            string cols = "cls_code";
            string Key = "cls_code";
            string where = "";
            string order = "cls_code";
            string newpath = "";

            while (pg <= pagetotal)
            {
                try
                {
                    // Reads page pg of cls_code values, num rows per page and ordered by cls_code.
                    // Splitting cols on & gives the single column cls_code.
                    var Home = DataService.GetDataForSql<DataTable>(dbHelper, table, fields, where, order, Key, cols.Split(new char[] { '&' }), num, pg);
                    if (Home.Result == false)
                    {
                        return JsonConvert.SerializeObject(Home);
                    }

                    string update_cols = "";
                    foreach (DataRow row in Home.Data.Rows)
                    {
                        if (update_cols != "")
                        {
                            update_cols += ",";
                        }
                        // Quotes each key and doubles any single quote inside it. For example, the
                        // codes 01 and A'B give '01','A''B'.
                        update_cols += "'" + row[Key].ToString().Trim().Replace("'", "''") + "'";
                    }

                    string sql3 = "";
                    // With no branch or branch "0", rows from every branch match. Otherwise only
                    // rows of branch 0 and of the given branch match.
                    if (string.IsNullOrEmpty(branch_no) || branch_no == "0")
                    {
                        sql3 = "SELECT [cls_type], [cls_code], [cls06], [branch_no], [cls01], [cls02], [cls05], [cls03], [cls04] FROM Tb_cls_item WHERE 1>0 AND (cls_code IN (" + update_cols + ") OR cls_type IN (" + update_cols + "))";
                    }
                    else
                    {
                        sql3 = "SELECT [cls_type] ,[cls_code] ,[cls06] ,[branch_no] ,[cls01] ,[cls02] ,[cls05] ,[cls03] ,[cls04] FROM Tb_cls_item WHERE (branch_no=0 OR branch_no='" + branch_no.Replace("'", "''") + "')";
                        sql3 = sql3 + " AND (cls_code IN (" + update_cols + ") OR cls_type IN (" + update_cols + "))";
                    }

                    var NewResult = DataService.GetDataForSql<DataTable>(dbHelper, sql3);
                    if (NewResult.Result == false)
                    {
                        return JsonConvert.SerializeObject(NewResult);
                    }

                    string json = JsonConvert.SerializeObject(NewResult.Data);
                    // Every occurrence of the text null in the page JSON becomes 0.001 before the
                    // page is written.
                    json = json.Replace("null", "0.001");
                    // WriteData stores page pg and returns its path; filename is passed by
                    // reference.
                    string newfile = Utility.Utility.WriteData(serial_no, writekey, Filepath, json, pg, ref filename);

                    int pagecount = Home.Data.Rows.Count;
                    // A page with no rows adds no entry to the index.
                    if (pagecount > 0)
                    {
                        Allpath.Rows.Add(newfile.Substring(newfile.LastIndexOf("/") + 1),
                            Home.Data.Rows[0][Key],
                            Home.Data.Rows[pagecount - 1][Key]);
                    }

                    // Keeps the folder of the last written page for zipjson.
                    newpath = newfile.Substring(0, newfile.LastIndexOf("/"));

                    pagetotal = Home.Total.TotalPage;
                }
                catch (Exception error)
                {
                    // Any exception stops the whole build and returns its message.
                    Logs.Error("GetDataForSqlTB", error.Message);
                    return "{\"Result\":false,\"Message\":\"" + string.Format("生成失败:{0}", error.Message) + "\"}";
                }

                pg++;
            }

            string navfile = "index";
            // The index file is written as page 0 with the name index.
            Utility.Utility.WriteData(serial_no, writekey, Filepath, JsonConvert.SerializeObject(Allpath), 0, ref navfile);

            result.Data = zipjson(newpath, filename, Filepath);
            if (result.Data.allow_updates == false)
            {
                return "{\"Result\":false,\"Message\":\"" + string.Format("打包失败:{0}", result.Data.memo) + "\"}";
            }

            return JsonConvert.SerializeObject(result);
        }

        public string RequestName()
        {
            return "下载品牌分类";
        }

        /// <summary>
        /// Returns false for . and .., and for any name containing a character that
        /// Path.GetInvalidFileNameChars lists.
        /// </summary>
        private static bool IsValidFolderName(string name)
        {
            if (name == "." || name == "..")
            {
                return false;
            }
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
