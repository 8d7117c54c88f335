/*
 * Writes the service's log lines to text files. ServiceLogger holds the log folder and takes one
 * lock around each append. LogManager, LogInfoService, LogUtils and TigerLog only pass their
 * arguments to GlobalHelper.Logger.SaveLog. LogFile.AppendLog does the writing: it names each file
 * by the current date and starts each line with the time of day. The remaining classes are small
 * helpers for exception messages, character counts, JSON text and language text fallbacks.
 */
using System;
using System.IO;
using System.Text;

// The service's own logs as its requests write them (GlobalHelper.Logger.SetLogPath/LogInfo/SaveLog,
// LogManager, LogInfoService, LogFile, LogUtils, TigerLog, PosDataLoader.LogPath):
// one text file a day and title under the log folder.
namespace Ixdenex.MiddleWare.Service
{
    public class ServiceLogger
    {
        private readonly object sync = new object();
        /// <summary>
        /// Logs go to this folder until SetLogPath is given a non-empty folder.
        /// </summary>
        private string logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        /// <summary>Log under dir; key names the setting the maker read the folder from (unused here).</summary>
        public void SetLogPath(string dir, string key)
        {
            // A null or empty dir keeps the current folder; otherwise Log is added under dir, so
            // C:\Data logs to C:\Data\Log.
            if (!string.IsNullOrEmpty(dir))
                logDir = Path.Combine(dir, "Log");
        }

        public void LogInfo(string title, string msg)
        {
            SaveLog(title, msg);
        }

        public void SaveLog(string title, string msg)
        {
            // The lock keeps lines from concurrent callers on this instance from interleaving; it
            // does not cover other instances or processes writing to the same folder.
            lock (sync)
                LogFile.AppendLog(logDir, "[" + title + "] " + msg);
        }
    }

    public static class LogManager
    {
        public static void WriteLog(string title, string msg) => GlobalHelper.Logger.SaveLog(title, msg);

        public static void Error(string title, string msg) => GlobalHelper.Logger.SaveLog(title, msg);
    }

    public static class LogInfoService
    {
        public static void WriteLog(string title, string key, string msg) => GlobalHelper.Logger.SaveLog(title, key + " " + msg);

        public static void WriteException(string title, string msg) => GlobalHelper.Logger.SaveLog(title, msg);

        public static void WriteException(string title, string key, string msg) => GlobalHelper.Logger.SaveLog(title, key + " " + msg);
    }

    public static class LogUtils
    {
        public static void LogError(string title, string msg) => GlobalHelper.Logger.SaveLog(title, msg);
    }

    public static class PosDataLoader
    {
        /// <summary>
        /// This path is computed on its own and does not follow any folder set through SetLogPath.
        /// </summary>
        public static string LogPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
    }

    public static class LogFile
    {
        public static void AppendLog(string dir, string msg)
        {
            // A failure to create the folder or write the file is swallowed, so logging never
            // throws to its caller and that line is lost.
            try
            {
                Directory.CreateDirectory(dir);
                // The file name uses the pattern yyyyMMdd plus .log; a line written at
                // 09:05:03.042 starts with "09:05:03.042 ".
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), DateTime.Now.ToString("HH:mm:ss.fff") + " " + msg + Environment.NewLine, Encoding.UTF8);
            }
            catch
            {
            }
        }
    }

    public enum TigerLogType
    {
        Normal,
        Error,
    }

    public static class TigerLog
    {
        public static void Register(string module, string action, string msg, TigerLogType type)
        {
            // Only TigerLogType.Error adds the ERROR prefix; module Pos with action Save gives the
            // title Pos.Save.
            GlobalHelper.Logger.SaveLog(module + "." + action, (type == TigerLogType.Error ? "ERROR " : "") + msg);
        }
    }

    /// <summary>The innermost exception's message, which says what went wrong.</summary>
    public static class ExceptionHandler
    {
        public static string GetExceptionMessage(Exception ex)
        {
            // Walks down to the innermost exception; a null ex gives an empty string.
            while (ex != null && ex.InnerException != null)
                ex = ex.InnerException;
            return ex == null ? "" : ex.Message;
        }
    }

    public static class CommonHelper
    {
        public static int GetCharCount(string text, char c)
        {
            int n = 0;
            // Null text counts as zero occurrences.
            if (text != null)
                foreach (char x in text)
                    if (x == c)
                        n++;
            return n;
        }
    }

    public static class TigerJSONService
    {
        public static string Serialize(object obj) => Newtonsoft.Json.JsonConvert.SerializeObject(obj);
    }

    public static class GenericHelper
    {
        public static string ToJson(object obj) => Newtonsoft.Json.JsonConvert.SerializeObject(obj);

        /// <summary>As ToJson, with the .NET type names of nested objects kept for the reader.</summary>
        public static string ToJsonWithTarget(object obj) => Newtonsoft.Json.JsonConvert.SerializeObject(obj, new Newtonsoft.Json.JsonSerializerSettings { TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto });
    }

    /// <summary>Language texts by key; without the language resources the default, else the key, is the text.</summary>
    public static class LanguageHelper
    {
        /// <summary>
        /// A null or empty default falls back to the key itself.
        /// </summary>
        public static string GetLanguageOrDefault(string key, string defaultText) => string.IsNullOrEmpty(defaultText) ? key : defaultText;
    }
}
