/*
 * Builds a downloadable file of brand rows. If a previous file is found, it is reused. If
 * checkFile rejects the key, the method stops with allow_updates false. Otherwise it queries one
 * page of up to 10000 rows, fills a pinyin column from each name, writes the JSON to disk and
 * passes it to zipjson. Normal results come back as a serialized IxdenexResult<DownFile>, while
 * exceptions and refused updates come back as JSON strings put together by hand.
 */
using System;
using System.Data;
using System.Web;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Globals.Result;

using ObmeNia.Service;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;

namespace ObmeNia.Service.Request
{
    public class down_ba_brand_request : down_request, InterFace.IRequest
    {
        private const string TableName = "<TABLE_NAME>";
        private const string FileKey = "<FILE_KEY>";
        private const string NoUpdateMemo = "<NO_UPDATE_MEMO>";
        private const string TimeStampFormat = "<TIMESTAMP_FORMAT>";
        private const string SelectPrefix = "<SELECT_PREFIX>";
        private const string SelectSuffix = "<SELECT_SUFFIX>";
        private const string QueryFields = "<QUERY_FIELDS>";
        private const string QueryFilters = "<QUERY_FILTERS>";
        private const string QueryKey = "<QUERY_KEY>";
        private const string QueryOrder = "<QUERY_ORDER>";
        private const string PinyinColumn = "<PINYIN_COLUMN>";
        private const string NameColumn = "<NAME_COLUMN>";
        private const string ReplaceFrom = "<REPLACE_FROM>";
        private const string ReplaceTo = "<REPLACE_TO>";
        private const string PathSeparator = "<PATH_SEPARATOR>";
        private const string LogTitle = "<LOG_TITLE>";
        private const string JsonPrefix = "<JSON_PREFIX>";
        private const string JsonSuffix = "<JSON_SUFFIX>";
        private const string ErrorFormat = "<ERROR_FORMAT>";
        private const string MemoFormat = "<MEMO_FORMAT>";

        public string Execute()
        {
            // This is set first because the select statement below is concatenated from tb_name.
            tb_name = TableName;

            IxdenexResult<DownFile> result = new IxdenexResult<DownFile>();
            result.Result = true;

            // A previous file found for this key skips the whole build and is returned as it is.
            DownFile lastFile = getLastFile(FileKey);
            if (lastFile != null)
            {
                result.Data = lastFile;
                return JsonConvert.SerializeObject(result);
            }

            int pageIndex = 1;
            int pageSize = 10000;
            // The name is the key plus the current local time, so each build's name depends on
            // when it runs.
            string fileName = FileKey + DateTime.Now.ToString(TimeStampFormat);

            if (!checkFile(FileKey))
            {
                result.Data = new DownFile()
                {
                    allow_updates = false,
                    key = FileKey,
                    path = "",
                    filename = "",
                    memo = NoUpdateMemo
                };
                return JsonConvert.SerializeObject(result);
            }

            // Old files are deleted and the navigation table is created before the query, so both
            // steps run even if the query later fails.
            delFiles(fileName, FileKey);
            CreateNavigationTable();

            string sql = SelectPrefix + tb_name + SelectSuffix;
            string fields = QueryFields;
            string filters = QueryFilters;
            string keyField = QueryKey;
            string where = "";
            string order = QueryOrder;
            string path = "";

            try
            {
                // Only page 1 is requested, so a table of 12000 rows yields just its first 10000.
                // The filter string is split on '&' into an array, and the where clause is empty.
                IxdenexResult<DataTable> rsData = DataService.GetDataForSql<DataTable>(dbHelper, sql, fields, where, order, keyField, filters.Split(new char[] { '&' }), pageSize, pageIndex);
                if (!rsData.Result)
                {
                    return JsonConvert.SerializeObject(rsData);
                }

                // Each row's pinyin column is overwritten from its name column before
                // serialization, so the file holds the generated value rather than the stored one.
                foreach (DataRow dr in rsData.Data.Rows)
                {
                    dr[PinyinColumn] = PymUtility.GetPYString(dr[NameColumn].ToString());
                }

                string json = JsonConvert.SerializeObject(rsData.Data);
                json = json.Replace(ReplaceFrom, ReplaceTo);

                // WriteData can change fileName through ref, and the updated name is the one
                // zipjson receives later.
                string fullPath = ObmeNia.Service.Utility.Utility.WriteData(serial_no, writekey, FileKey, json, pageIndex, ref fileName);
                // The path keeps everything before the last separator. If the separator is
                // missing, LastIndexOf returns -1, Substring throws, and the catch below returns
                // an error string.
                path = fullPath.Substring(0, fullPath.LastIndexOf(PathSeparator));

                int totalPage = rsData.Total.TotalPage;
            }
            catch (Exception ex)
            {
                // The error is logged and returned as text built from the prefix, the formatted
                // message and the suffix, not through JsonConvert.
                Logs.Error(LogTitle, ex.Message);
                return JsonPrefix + string.Format(ErrorFormat, ex.Message) + JsonSuffix;
            }

            //增量更新+压缩
            result.Data = zipjson(path, fileName, FileKey);

            // A refused update returns only the memo, in the same hand-built form, instead of the
            // full DownFile.
            if (!result.Data.allow_updates)
            {
                return JsonPrefix + string.Format(MemoFormat, result.Data.memo) + JsonSuffix;
            }

            return JsonConvert.SerializeObject(result);
        }

        public string RequestName()
        {
            return "request/down_ba_brand";
        }
    }
}
