/*
 * Builds a downloadable package of the customer table and returns a JSON description of it. A
 * previously built file from getLastFile is returned unchanged; otherwise checkFile decides
 * whether there is anything to send. When there is, old files are removed, the rows are read page
 * by page and each page is written to disk, and zipjson then packs the pages into the file that is
 * described. Each failure path returns a JSON object instead of throwing.
 */
using System;
using System.Linq;
using System.Data;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using Globals.Result;
using ObmeNia.Service.InterFace;


namespace ObmeNia.Service.Request
{
    public class down_ba_cust_request : down_request, IRequest
    {
        // Download key and query parts of the customer package.
        private const string store_id = "ba_cust";
        private const string where_condition = "1 = 1";
        private const string where_v = "";
        private const string fileds_v = "cust_id";
        private const string ids = "cust_id";
        public string Execute()
        {
            string tb_name = "ba_cust";
            TigerResult<DownFile> json_return = new TigerResult<DownFile>();
            json_return.Result = true;

            // A non-null result short-circuits everything below, so no query or file work happens.
            DownFile lastFile = getLastFile(store_id);
            if (lastFile != null)
            {
                json_return.Data = lastFile;
                return JsonConvert.SerializeObject(json_return);
            }

            int pageNum = 1;
            int pageSize = 10000;
            int totalpage = 1;
            // The name is the store id plus a 12-digit yyMMddHHmmss timestamp; WriteData receives
            // it by ref and may change it.
            string filename = store_id + DateTime.Now.ToString("yyMMddHHmmss");
            string filepath = "";

            if (!checkFile(store_id))
            {
                DownFile noFile = new DownFile();
                noFile.allow_updates = false;
                noFile.key = store_id;
                noFile.path = "";
                noFile.filename = "";
                noFile.memo = "no data to update";
                json_return.Data = noFile;
                return JsonConvert.SerializeObject(json_return);
            }
            delFiles(filename, store_id);

            // The "1 = 1" filter selects every row, and splitting it on '&' yields a single
            // element.
            string wherecondition = "" + where_condition + "";
            string sql = "select cust_id,cust_code,cust_name,discount,status,credit_limit,cred_cntl,city,phone,mobile,address from " + tb_name + " where " + wherecondition;

            // totalpage starts at 1 so the first page is always read; its real value comes from
            // each page's result.
            while (pageNum <= totalpage)
            {
                string dbJsonData = "";
                string savefile = "";
                try
                {
                    TigerResult<DataTable> dt = DataService.GetDataForSql<DataTable>(dbHelper, sql, where_v, "", fileds_v, ids, wherecondition.Split('&'), pageSize, pageNum);

                    if (!dt.Result)
                    {
                        return JsonConvert.SerializeObject(dt);
                    }

                    dbJsonData = JsonConvert.SerializeObject(dt.Data);
                    // Replaces each occurrence of the text null with an empty JSON string, so
                    // missing values arrive as "".
                    dbJsonData = dbJsonData.Replace("null", "\"\"");
                    savefile = Utility.Utility.WriteData(serial_no, writekey, store_id, dbJsonData, pageNum, ref filename);
                    // Keeps the directory part of the saved path for zipjson; a path without a
                    // backslash makes Substring throw, which the catch turns into the error
                    // response.
                    filepath = savefile.Substring(0, savefile.LastIndexOf("\\"));
                    totalpage = dt.Total.TotalPage;
                }
                catch (Exception e)
                {
                    Logs.Error("Down_ba_cust_request.cs", e.Message);
                    dbJsonData = JsonConvert.SerializeObject(new { code = 500, msg = string.Format("", e.Message) });
                    return dbJsonData;
                }

                pageNum++;
            }

            json_return.Data = zipjson(filepath, filename, store_id);
            // A package that zipjson marks as not updatable is reported as a 500 error carrying
            // its memo.
            if (!json_return.Data.allow_updates)
            {
                return JsonConvert.SerializeObject(new { code = 500, msg = string.Format("{0}", json_return.Data.memo) });
            }
            return JsonConvert.SerializeObject(json_return);
        }

        public string RequestName()
        {
            return "down_ba_cust";
        }
    }
}
