/*
 * Writes timestamped log lines to text files, with one folder per level and one file per day.
 * Debug, Info and both Error overloads pass a level name, the caller type's text and the message
 * to WriteLog. WriteLog resolves the static base path on first use, creates folders as needed and
 * appends a line, swallowing any exception. GetMethod separately looks up a logger from an
 * external assembly by reflection, along with a two-string method on it, and returns null when any
 * step fails.
 */
using System;
using System.IO;
using System.Web;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ixdenex.DataAccessEx.Tools
{
    public class LogUtils
    {
        /// <summary>
        /// Base folder for all logs. An empty string means it is not yet resolved; WriteLog fills
        /// it on the first write, and it then stays fixed unless reassigned from outside.
        /// </summary>
        public static string path;
        static LogUtils()
        {
            path = "";
        }
        /// <summary>
        /// 调试日志
        /// </summary>
        /// <param name="type">调用日志方法的类型</param>
        /// <param name="msg">消息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Debug(Type type, string msg)
        {
            // type.ToString runs before WriteLog's try block, so a null type throws to the caller.
            WriteLog("Debug", type.ToString(), msg);
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="type">调用日志方法的类型</param>
        /// <param name="msg">消息</param>
        /// <param name="ex">异常</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(Type type, string msg, Exception ex)
        {
            // The exception text follows the message with no separator. A null ex throws here,
            // outside WriteLog's guard.
            WriteLog("Error", type.ToString(), msg + ex.ToString());
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="type">调用日志方法的类型</param>
        /// <param name="msg">消息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(Type type, string msg)
        {
            // Only an exactly empty message is skipped; a null one is still written.
            if (msg == "") return;
            WriteLog("Error", type.ToString(), msg);
        }

        /// <summary>
        /// 信息日志
        /// </summary>
        /// <param name="type">调用日志方法的类型</param>
        /// <param name="msg">消息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(Type type, string msg)
        {
            if (msg == "") return;
            WriteLog("Info", type.ToString(), msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MethodInfo GetMethod(object name, out object logger)
        {
            MethodInfo mi;
            object[] p;
            Type[] t;
            try
            {
                Type[] parametertype = new Type[1] { typeof(string) };
                // Loads the assembly by name and calls its static Getlogger(string). Any failure,
                // such as a missing assembly, type or method, lands in the catch.
                mi = Assembly.Load("IxdenexKingLogUtils").GetType("IxdenexKingLogUtils.Logger").GetMethod("Getlogger", parametertype);
                // This method is marked NoInlining, so GetCallingAssembly names the assembly that
                // called GetMethod; its full name is the argument passed to Getlogger.
                p = new object[1] { Assembly.GetCallingAssembly().FullName };
                logger = mi.Invoke(null, p);
                t = new Type[2] { typeof(string), typeof(string) };
                // Returns the public method on the logger's type that has this name and takes two
                // strings, or null if none matches.
                return logger.GetType().GetMethod((string)name, t);
            }
            catch
            {
                // On failure both the returned method and the out logger are null, so a caller
                // must check both before invoking.
                logger = null; return null;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteLog(object type, object className, object content)
        {
            try
            {
                // Inside a web request the folder is mapped relative to the current request path;
                // otherwise it starts from this assembly's file location.
                if (path == "")
                {
                    string location = Assembly.GetExecutingAssembly().Location;
                    if (System.Web.HttpContext.Current != null)
                    {
                        location = System.Web.HttpContext.Current.Server.MapPath("../BrariRixLog");
                    }
                    // Only the parent directory of the mapped folder or assembly file is kept
                    // before BrariRixLog is appended.
                    path = Path.GetDirectoryName(location);
                    path = path + "/BrariRixLog";

                }

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                String Tmsg;
                DateTime DT = DateTime.Now;
                // Each level name gets its own subfolder, so Error lines go under path/Error.
                if (Directory.Exists(path + "/" + type) == false)
                {
                    Directory.CreateDirectory(path + "/" + type);
                }

                DT = DateTime.Now;

                // The file name comes from the date, so one file holds one calendar day of one
                // level; AppendText creates it when missing.
                StreamWriter writer = File.AppendText(path + "/" + type + "/" + DT.ToString("yyyy-MM-dd") + ".txt");

                Tmsg = DT.ToString("yyyy-MM-dd HH:mm:ss"); //设置记录时间，如2001-01-01 00:00:00
                // Each line reads as the time, two spaces, the class text, a colon and the
                // content.
                writer.WriteLine(Tmsg + "  " + className + ":" + content);

                writer.Close();
            }
            catch
            { }

        }
    }
}
