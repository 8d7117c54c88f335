/*
 * Finds the newest numbered zip for a key in this request's folder and decides whether it can be
 * returned as-is or must be rebuilt. getLastFile links the steps: getLoactMaxFileName picks the
 * highest number, AfreshBulid reads that number as a timestamp and checks the table named by
 * tb_name for newer rows, and the cleaned-up client version is compared with the file name to set
 * allow_updates. The other helpers use the same serial_no and writekey folder to prune or check
 * files and to zip a folder into a DownFile.
 */
using System;
using System.Data;
using System.Linq;
using Globals;
using ObmeNia.Service.Models;
using System.IO;
using System.Data.SqlClient;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class down_request : base_request
    {
        public string version { get; set; }
        /// <summary>
        /// Used twice with serial_no: to find the folder on disk through getCurrentPath, and to
        /// build the relative path "writekey\serial_no" placed in the returned DownFile.
        /// </summary>
        protected string writekey = "tiger";
        /// <summary>
        /// Spliced into the SQL in AfreshBulid; it is empty by default, so it has to hold a table
        /// name before that method runs.
        /// </summary>
        protected string tb_name = "";


        /// <summary>
        /// 通过关键字获取符合条件的最大版本的文件名
        /// </summary>
        /// <param name="key">关键字包含serial_no</param>
        /// <param name="maxfn">maxfn参数用于传出查找的version阀值</param>
        /// <returns></returns>
        protected string getLoactMaxFileName(string key, ref long maxfn)
        {

            string path = Utility.Utility.getCurrentPath(serial_no, writekey);

            string maxversion = "";

            // Only names of the form key_*.zip are listed; any whose middle part is not a number
            // is skipped by the TryParse below.
            string[] filesPath = Directory.GetFiles(path, key + "_*.zip");

            // Starts at 0 and only a larger parsed number can replace it, so zero or negative
            // numbers never win.
            maxfn = 0;

            if (filesPath.Length <= 0)
            {
                return "";
            }

            string filetxt = null;

            for (int i = 0; i < filesPath.Length; i++)
            {
                // Strips the key with its underscore, folder, extension and separators so only the
                // number after the key stays.
                filetxt = filesPath[i].Replace(key + "_", "");

                filetxt = filetxt.Replace(path, "");

                filetxt = filetxt.Replace(".zip", "");

                filetxt = filetxt.Replace(@"\", "");

                long longtemp = 0;

                if (long.TryParse(filetxt, out longtemp))
                {
                    if (longtemp > maxfn)
                    {
                        maxfn = longtemp;
                        // Example: key "nav" with nav_3.zip and nav_12.zip present gives maxfn 12
                        // and returns "nav_12.zip", the bare name without the folder.
                        maxversion = key + "_" + filetxt + ".zip";
                    }
                }
            }

            // No matching file or no positive number leaves 0 here, and returns "" with maxfn 0,
            // which AfreshBulid treats as a rebuild.
            if (maxfn == 0)
            {
                return "";
            }

            return maxversion;

        }

        /// <summary>
        /// 容错版本号,避免version="1000_1",或version="_1_2"等情况
        /// </summary>
        private void faulttolerant_version()
        {
            if (!string.IsNullOrEmpty(version) && version.Contains("_"))
            {
                // Keeps the text after the last underscore: "1000_1" becomes "1" and "_1_2"
                // becomes "2".
                version = version.Substring(version.LastIndexOf("_") + 1);
            }

            if (!string.IsNullOrEmpty(version) && version.Contains(@"\"))
            {
                version = version.Substring(version.LastIndexOf(@"\") + 1);
            }

            // Cuts at the last "1000": "71000" becomes "7", and "1000" alone becomes "".
            if (!string.IsNullOrEmpty(version) && version.Contains("1000"))
            {
                version = version.Substring(0, version.LastIndexOf("1000"));
            }
        }

        /// <summary>
        /// Returns true when the newest zip must be rebuilt: either no zip exists (maxfn 0) or the
        /// table has rows created after the zip's stamp.
        /// </summary>
        private bool AfreshBulid(long maxfn)
        {
            if (maxfn == 0)
            {
                return true;
            }
            Globals.Result.TigerResult<object> result = null;
            string tempstr = maxfn.ToString();
            // The first 12 digits of maxfn are read as year, month, day, hour and minute. Fewer
            // than 12 digits makes Substring throw, and any digits after the twelfth are ignored.
            DateTime tempdt = DateTime.Parse(tempstr.Substring(0, 4) + "-" + tempstr.Substring(4, 2) + "-" + tempstr.Substring(6, 2) + " " + tempstr.Substring(8, 2) + ":" + tempstr.Substring(10, 2));
            string sqlstr1 = "SELECT max(create_time) FROM " + tb_name + @" WHERE create_time>@create_time";
            // The stamp is passed as a parameter in yyyy-MM-dd HH:mm text, so the comparison works
            // to the minute.
            result = DataService.ExecuteScalar(dbHelper, sqlstr1, new SqlParameter[] { new SqlParameter("@create_time", tempdt.ToString("yyyy-MM-dd HH:mm")) });
            // Null, "" and the literal text "null" mean no newer rows and keep the existing zip;
            // any other value asks for a rebuild.
            if (result.Data == null)
            {
                return false;
            }
            if (result.Data.ToString() == "")
            {
                return false;
            }
            if (result.Data.ToString() == "null")
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 创建资料表
        /// </summary>
        /// <returns></returns>
        protected DataTable CreateNavigationTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("navigation_name", typeof(string));
            dt.Columns.Add("navigation_image", typeof(string));
            dt.Columns.Add("description", typeof(string));
            return dt;
        }

        /// <summary>
        /// 删除不属于指定主题的已存在文件
        /// </summary>
        /// <param name="theme"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        protected bool delFiles(string theme, string key)
        {
            string filesPath = Utility.Utility.getCurrentPath(serial_no, writekey) + @"\" + key;

            if (Directory.Exists(filesPath))
            {
                string[] files = Directory.GetFileSystemEntries(filesPath);

                foreach (var filepath in files)
                {
                    // This is a substring test on the full path, folder part included, not just on
                    // the file name.
                    if (!filepath.Contains(theme))
                    {
                        File.Delete(filepath);
                    }
                }

                // Returns true whether or not the folder existed or anything was deleted.
                return true;
            }

            return true;
        }


        /// <summary>
        /// 是否指定ID的文件
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected bool checkFile(string key)
        {
            string filesPath = Utility.Utility.getCurrentPath(serial_no, writekey) + @"\" + key;

            if (Directory.Exists(filesPath))
            {
                string[] files = Directory.GetFileSystemEntries(filesPath);

                for (int i = 0; i < files.Length; i++)
                {

                    DateTime createdate = File.GetCreationTime(files[i]);

                    // Example: an entry created at 10:00 and checked at 10:03 gives 10:05 > 10:03,
                    // so the method returns false. Any single entry under five minutes old is
                    // enough for false.
                    if (createdate.AddMinutes(5) <= DateTime.Now)
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }

            // A missing folder counts the same as one that only has older entries.
            return true;
        }



        /// <summary>
        /// 生成返回资料结构
        /// </summary>
        /// <param name="zippath">要压缩的目录的路径</param>
        /// <param name="zipname">zip文件的名称(不含后缀名)</param>
        /// <param name="key">资料包Key</param>
        /// <returns>DownFile</returns>
        protected DownFile zipjson(string zippath, string zipname, string key)
        {
            var down = new DownFile();

            down.key = key;

            string temp_zipName;

            // Example: zippath "...\s1\nav" and zipname "nav_7" give "...\s1\nav_7.zip", beside
            // the zipped folder. A zippath with no backslash makes Substring throw.
            temp_zipName = zippath.Substring(0, zippath.LastIndexOf(@"\")) + @"\" + zipname + ".zip";

            if (Globals.ZipHelper.ZipDirectory(zippath, temp_zipName))
            {
                //生成zip成功
                down.allow_updates = true;
                down.path = writekey + @"\" + serial_no;
                down.filename = zipname + ".zip";

                down.password = "";
            }
            else
            {
                down.allow_updates = false;
                down.memo = "生成zip失败";
            }

            return down;
        }



        protected DownFile getLastFile(string key_)
        {
            long maxfn = 0;
            string NowVersion = getLoactMaxFileName(key_, ref maxfn);
            // A null return tells the caller to build a new zip; nothing else is checked in that
            // case.
            if (AfreshBulid(maxfn))
            {
                return null;
            }

            faulttolerant_version();//容错版本号,避免version="1000_1",或version="_1_2"等情况

            var down = new DownFile();
            down.allow_updates = true;
            down.key = key_;
            down.path = writekey + @"\" + serial_no;
            // The file name is set before NowVersion is cut below, so the returned name keeps its
            // full text.
            down.filename = NowVersion;

            if (NowVersion.Contains("1000"))
            {
                NowVersion = NowVersion.Substring(0, NowVersion.LastIndexOf("1000"));
            }

            // The key text is removed from both sides and the rest must match exactly, underscore
            // and extension included. A match marks the client as already up to date and turns
            // allow_updates off.
            if ((version ?? "").Replace(key_, "") == NowVersion.Replace(key_, ""))
            {
                down.allow_updates = false;
                down.memo = "已是最新版本";
            }

            return down;

        }




    }
}
