/*
 * Builds the download package for the ba_sup table and returns it as a JSON TigerResult string.
 * Execute first reuses the latest file from getLastFile. If there is none and checkFile reports
 * nothing new, it stops with a no-data DownFile. Otherwise it deletes old files, loads supplier
 * rows through a ba_sup_request that carries this request's oper_id, serial_no and uuid, writes
 * them with Utility.WriteData and zips them with zipjson. Every failure, whether reported or
 * thrown, comes back as a TigerResult<string> with Result false instead of being raised.
 */
using System;
using Globals.Result;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
namespace ObmeNia.Service.Request
{
    public class down_ba_sup_request : down_request, IRequest
    {
        /// <summary>
        /// 执行接口方法
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            string result = "";
            // tb_name is inherited state read by getLastFile, checkFile, delFiles, WriteData and
            // zipjson, so it must be set before any of them run.
            tb_name = "ba_sup";// 操作表名
            try
            {
                //声明返回结果集
                TigerResult<DownFile> resultData = new TigerResult<DownFile> { Result = true };
                //查询出 当前表的最新下载文件
                var item = getLastFile(tb_name);
                // A file already on record is returned as it is, with Result true, and the
                // database is not queried.
                if (item != null)
                {
                    resultData.Data = item;
                    result = JsonConvert.SerializeObject(resultData);
                    return result;
                }
                // The name is the table name plus a 14-digit local timestamp down to the second,
                // and WriteData may replace it through ref.
                string fileName = tb_name + DateTime.Now.ToString("yyyyMMddHHmmss");
                //判断之前是否生成过下载文件
                if (!checkFile(tb_name))
                {
                    // 不需要完整的文件生成
                    var down_files = new DownFile
                    {
                        allow_updates = false,
                        key = tb_name,
                        path = "",
                        filename = "",
                        memo = "no new data to download"
                    };
                    // Result stays true here, so having no new data counts as a success with
                    // allow_updates false, not as an error.
                    resultData.Data = down_files;
                    result = JsonConvert.SerializeObject(resultData);
                    return result;
                }
                //将之前生成过的文件删除重新生成 保留最新文件数据
                delFiles(fileName, tb_name);
                ba_sup_request req = new ba_sup_request
                {
                    oper_id = this.oper_id,
                    serial_no = this.serial_no,
                    uuid = this.uuid
                };
                req.SetDbHelper();
                var req_sup = req.Sup();
                if (!req_sup.Result)
                {
                    var m_resultData = new TigerResult<string>(false, req_sup.ErrMessage) { ErrKey = req_sup.ErrKey };
                    result = JsonConvert.SerializeObject(m_resultData);
                    return result;
                }
                string v_key = JsonConvert.SerializeObject(req.ConverGroup(req_sup.Data));
                // Every "null" in the JSON text is replaced, so null fields are written as empty
                // strings.
                v_key = v_key.Replace("null", "\"\"");
                //把数据写入本地文件
                string path = Utility.Utility.WriteData(serial_no, writekey, tb_name, v_key, 1, ref fileName);
                string path_file = "";
                // This keeps the folder part up to the last backslash. A path without one makes
                // Substring throw, and the catch below turns that into an error result.
                path_file = path.Substring(0, path.LastIndexOf("\\"));
                //生成zip文件
                resultData.Data = zipjson(path_file, fileName, tb_name);
                if (!resultData.Data.allow_updates)
                {
                    // zipjson's memo becomes the error message, and ErrKey 001 is the same key
                    // used for thrown exceptions.
                    var m_resultData = new TigerResult<string>(false, resultData.Data.memo) { ErrKey = "001" };
                    result = JsonConvert.SerializeObject(m_resultData);
                    return result;
                }
                result = JsonConvert.SerializeObject(resultData);
            }
            catch (Exception ex)
            {
                TigerResult<string> m_resultData = new TigerResult<string>(false, ex.Message) { ErrKey = "001" };
                result = JsonConvert.SerializeObject(m_resultData);
            }
            return result;
        }
        /// <summary>
        /// 请求名称
        /// </summary>
        /// <returns></returns>
        public string RequestName()
        {
            return "getsup";
        }
    }
}
