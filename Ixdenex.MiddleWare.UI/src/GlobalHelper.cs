/*
 * Keeps the UI's process-wide state and helpers. The static constructor builds the business-layer
 * GlobalHelper the first time this class is used, and passes _GlobalState and _GlobalMsg to it by
 * reference. ReCreateGlobalHelper later replaces that object using the same arguments. GetLockPass
 * reads the lock code through that object, so it relies on _Global being built. The other members
 * are separate utilities: removing a directory, reading the updater's config text and raising the
 * stop-service event.
 */
using System;
using System.Text;
using System.IO;
using System.Resources;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI
{
    public static class GlobalHelper
    {
        //是否打开MW设置
        public static bool isOpenSetting = false;

        //锁屏码
        public static string lockPass = "";

        //全局对象
        public static bool _GlobalState = true;
        public static Ixdenex.MiddleWare.Business.Message _GlobalMsg = new Ixdenex.MiddleWare.Business.Message();
        /// <summary>
        /// Set by the static constructor, which ends the process if construction fails, so it is
        /// assigned before any other member runs; ReCreateGlobalHelper may replace it.
        /// </summary>
        public static Ixdenex.MiddleWare.Business.GlobalHelper _Global = null;

        //获取锁屏码
        public static string GetLockPass()
        {
            string strLockCode;
            try
            {
                // The decrypted code is kept in lockPass, so later calls return it without
                // decrypting again; a missing or empty LockCode leaves it empty and "" is
                // returned.
                if (string.IsNullOrEmpty(lockPass))
                {
                    if (_Global._MiddleWareArgs != null)
                    {
                        strLockCode = _Global._MiddleWareArgs.LockCode;
                        if (!string.IsNullOrEmpty(strLockCode))
                        {
                            lockPass = MD5Helper.DecryptDES(strLockCode, "<LOCK_CODE_DES_KEY>");
                        }
                    }
                }
                return lockPass;
            }
            catch (Exception exp)
            {
                // On any failure the error is shown and the current lockPass, possibly empty, is
                // still returned.
                MessageBox.Show("获取解锁码时出错(" + exp.Message);
                return lockPass;
            }
        }

        static GlobalHelper()
        {
            try
            {
                new Aop.Api.Domain.VoucherDetail();
                _Global = new Ixdenex.MiddleWare.Business.GlobalHelper(Program.AppName, ref _GlobalState, ref _GlobalMsg, false);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
                // The error is shown and the process ends with exit code 0.
                System.Environment.Exit(0);
            }
        }

        //重建GLobal对象
        public static void ReCreateGlobalHelper()
        {
            try
            {
                // If construction fails, the previous _Global stays in place and only the error is
                // shown.
                _Global = new Ixdenex.MiddleWare.Business.GlobalHelper(Program.AppName, ref _GlobalState, ref _GlobalMsg, false);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
        }

        #region 递归删除文件夹目录及文件
        public static void DelectDir(string srcPath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                // Subdirectories are removed recursively by Delete(true) and files one by one, so
                // srcPath is empty by the time Directory.Delete runs; an exception ends the method
                // without reporting it, leaving the remaining entries.
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)     //判断是否文件夹
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true);          //删除子目录和文件
                    }
                    else
                    {
                        File.Delete(i.FullName);      //删除指定文件
                    }
                }
                Directory.Delete(srcPath);
            }
            catch (Exception exp)
            {
            }
        }
        #endregion

        #region 获得当前程序的版本信息

        /// <summary>
        /// 获得当前程序的版本信息
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentVersionInfo()
        {
            try
            {
                // Returns the whole text of the updater's config file, each line ending in "\r\n";
                // a missing file gives "未找到文件" and a read error gives the exception text.
                string xmlPath = AppDomain.CurrentDomain.BaseDirectory + ".//Tiger.MiddleWare.Updater.exe.config";
                if (File.Exists(xmlPath))
                {
                    StreamReader sr = null;
                    FileStream fs = null;
                    StringBuilder xmlText = new StringBuilder();
                    string line = "";

                    fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read);
                    sr = new StreamReader(fs);
                    while (line != null)
                    {
                        line = sr.ReadLine();
                        if (line != null)
                        {
                            xmlText.Append(line + "\r\n");
                        }
                    }

                    sr.Close();
                    sr.Dispose();
                    fs.Close();
                    fs.Dispose();

                    return xmlText.ToString();
                }
                else
                {
                    //记录日志
                    return "未找到文件";
                }
            }
            catch (Exception exp)
            {
                return exp.ToString();
            }
        }
        #endregion

        //停止服务
        public static event EventHandler _StopService;
        public static void StopService()
        {
            // Handlers receive a null sender and null arguments.
            _StopService(null, null);
        }
    }
}
