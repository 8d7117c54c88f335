/*
 * Exports the ba_cls table as a download package of paged JSON files, answering with a serialized
 * TigerResult that holds the DownFile describing it. An existing package from getLastFile is
 * returned as is; otherwise checkFile decides whether a new one may be built. Pages are read
 * through DataService, each written with Utility.WriteData and recorded in a navigation table.
 * That table is then written as its own file, and zipjson packs the data folder under the
 * timestamped key.
 */
using System.Data;
using Globals.Result;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using System;
namespace ObmeNia.Service.Request
{
    public class down_ba_cls_request : down_request, IRequest
    {
        public string Execute()
        {
            tb_name = "ba_cls";

            TigerResult<DownFile> result = new TigerResult<DownFile>();
            result.Result = true;
            
            string path = "ba_cls_hdf";
            
            #region 先看是否有多个包
            // A non-null result means a package already exists, so it is returned without querying
            // the table.
            DownFile downFileObj = getLastFile(path);
            if(downFileObj!=null)
            {
                result.Data = downFileObj;
                return JsonConvert.SerializeObject(result);
            }
            #endregion

            int pageIndex = 1;

            int toPage = 10000;

            int pageCount = 1;

            string formatStr = "yyyyMMddhhmmss";

            DateTime now = DateTime.Now;
            string newKey = path + now.ToString(formatStr);

            // When checkFile fails, the answer still has Result true but carries a DownFile with
            // allow_updates false.
            if (!checkFile(path))
            {
                result.Data = new DownFile()
                {
                    allow_updates = false,
                    key = path,
                    path = "",
                    filename = "",
                    memo = "无下载包"
                };
                return JsonConvert.SerializeObject(result);
            }

            delFiles(newKey, path);

            DataTable navTable = CreateNavigationTable();

            string tables = tb_name;

            string fields = "id,no,name,opendate,isstop,overbatch,count_times";

            string orderby = "";

            string wherecondiction = "1=1";

            string keyField = "id";

            string parms = "";

            string dataPath = "";

            // pageCount starts at 1 so the first page always runs; after each page it becomes the
            // reported TotalPage. For example, if the first query reports 3 pages, the loop reads
            // pages 1 to 3.
            for (; pageIndex <= pageCount; pageIndex++)
            {
                try
                {
                    TigerResult<DataTable> rs = DataService.GetDataForSql<DataTable>(dbHelper, tables, fields, orderby, wherecondiction, keyField, parms.Split(new char[] { '&' }), toPage, pageIndex);
                    if (!rs.Result)
                    {
                        return JsonConvert.SerializeObject(rs);
                    }
                    string strRs = JsonConvert.SerializeObject(rs.Data);
                    strRs = strRs.Replace("\"Result\":true", "\"Result\":false");
                    // newKey is passed by ref, so WriteData may change the key that zipjson later
                    // uses.
                    string newPath = Utility.Utility.WriteData(serial_no, writekey, path, strRs, pageIndex, ref newKey);

                    int rowCount = rs.Data.Rows.Count;
                    if (rowCount > 0)
                    {
                        // Each non-empty page adds one row: its file name after the last
                        // backslash, then the first and last id on that page.
                        navTable.Rows.Add(new object[]
                        {
                            newPath.Substring(newPath.LastIndexOf("\\") + 1),
                            rs.Data.Rows[0][keyField],
                            rs.Data.Rows[rowCount - 1][keyField]
                        });
                    }
                    // Only the folder of the last written page is kept, so all pages are taken to
                    // share one folder.
                    dataPath = newPath.Substring(0, newPath.LastIndexOf("\\"));
                    pageCount = rs.Total.TotalPage;
                }
                catch (Exception ex)
                {
                    Logs.Error(path, ex.Message);
                    return JsonConvert.SerializeObject(new { Result = false, ErrMsg = string.Format("Error:{0}", ex.Message) });
                }
            }

            string navKey = "nav";
            // The navigation table is written with page index 0 under the key "nav", and WriteData
            // may change that key.
            Utility.Utility.WriteData(serial_no, writekey, path, JsonConvert.SerializeObject(navTable), 0, ref navKey);

            result.Data = zipjson(dataPath, newKey, path);
            // A failed zip becomes a Result false answer whose ErrMsg is the package memo.
            if (!result.Data.allow_updates)
            {
                return JsonConvert.SerializeObject(new { Result = false, ErrMsg = string.Format("{0}", result.Data.memo) });
            }
            return JsonConvert.SerializeObject(result);
        }

        public string RequestName()
        {
            return "ba_cls";
        }
    }
}
