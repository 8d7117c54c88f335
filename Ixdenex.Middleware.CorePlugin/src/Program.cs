/*
 * Parses the command line into StartupOptions and runs in one of two modes. Without -p it claims a
 * name built from the system number and runs every plugin through PluginRunner.RunAll. With -p,
 * CorrectRunPluginOptions first rewrites Directory and Library into an absolute directory and a
 * bare file name. It then claims a name built from the serial number and library name and runs
 * that one plugin. Both modes block on Console.ReadLine after starting; a parse failure or a
 * missing library file logs and exits with code 1.
 */
using System;
using System.IO;
using CommandLine;
using Newtonsoft.Json;
using System.Linq;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.CorePlugin
{
    class Program
    {


        const string MAIN_MUTEXID = "Ixdenex.Middleware.CorePlugin_MAIN";



        /// <summary>
        /// 纠正RunPlugin参数
        /// </summary>
        static bool CorrectRunPluginOptions(StartupOptions options, out string libFilePath)
        {
            // Directory is derived from Library before Library is cut down to its file name, so
            // this order matters. Example: Library "C:\plugins\a.dll" with no Directory gives
            // Directory "C:\plugins\", Library "a.dll" and path "C:\plugins\a.dll". A bare "a.dll"
            // has an empty directory part and falls back to the current directory. The options
            // object is changed in place.
            libFilePath = null;

            if (string.IsNullOrEmpty(options.Library))
            {
                return false;
            }

            if (string.IsNullOrEmpty(options.Directory))
            {
                options.Directory = Path.GetDirectoryName(options.Library);
            }

            options.Library = Path.GetFileName(options.Library);

            if (string.IsNullOrEmpty(options.Directory))
            {
                options.Directory = Directory.GetCurrentDirectory();
            }

            // The directory is given a trailing backslash and then made absolute, so the logged
            // Directory ends with one.
            if (!string.IsNullOrEmpty(options.Directory) && !options.Directory.EndsWith(@"\"))
            {
                options.Directory = options.Directory + @"\";
            }

            DirectoryInfo info = new DirectoryInfo(options.Directory);
            options.Directory = info.FullName;

            libFilePath = Path.Combine(options.Directory, options.Library);

            // Returns false when the combined path does not name an existing file.
            return File.Exists(libFilePath);
        }


        static void Main(string[] args)
        {

            // This is subscribed before parsing so that later failures are logged; the handler
            // only logs.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // If a required option (-t, -s or -c) is missing or any argument fails to parse,
            // WithNotParsed logs the raw arguments and each error, then exits with code 1.
            CommandLine.Parser.Default.ParseArguments<StartupOptions>(args)
                .WithNotParsed(errors =>
                {
                    LogUtility.WriteErrorLog("传入参数不能解析:" + string.Join(",", args));

                    foreach (var e in errors)
                    {
                        LogUtility.WriteErrorLog(e.ToString());
                    }
                    Environment.Exit(1);
                })
                .WithParsed(options =>
                {
                    //常驻启动所有插件
                    if (!options.RunPlugin)
                    {
                        // The name is prefixed with the system number, so each system number gets
                        // its own resident instance; a true result ends this run quietly.
                        if (MutextUtility.InstallMutex(options.SystemType.ToString() + MAIN_MUTEXID))
                        {
                            return;
                        }

                        LogUtility.WriteSysLog(string.Format("{0}运行全部插件", options.SystemType));

                        PluginRunner.RunAll(options);

                        // Keeps the process alive after the plugins start until a line is read
                        // from standard input.
                        Console.ReadLine();
                    }
                    // 启动单个插件
                    else
                    {
                        Console.WriteLine();

                        string libFilePath;
                        // On failure the log shows the path that was checked, or nothing when no
                        // library was given.
                        if (!CorrectRunPluginOptions(options, out libFilePath))
                        {
                            LogUtility.WriteErrorLog("不存在的文件:" + libFilePath);
                            Environment.Exit(1);
                            return;
                        }

                        LogUtility.WriteSysLog("[RunPlugin] Directory:" + options.Directory + ", Library: " + options.Library);

                        // Example: serial "S1" with library "a.dll" gives the name "S1a".
                        var uniqueMutexId = options.SerialNo + Path.GetFileNameWithoutExtension(libFilePath);

                        // 非升级情况下，同一进程只能启动一次
                        if (options.Upgrade)
                        {
                            // In upgrade mode the call may wait up to 12 seconds; a false result
                            // exits with code 0.
                            if (!MutextUtility.InstallMutexUtilAnotherExit(uniqueMutexId, TimeSpan.FromSeconds(12)))
                            {

                                LogUtility.WriteSysLog("有实例运行，退出");
                                Environment.Exit(0);
                            }
                        }
                        else
                        {
                            // A true result is logged as another instance already running, and the
                            // process exits with code 0.
                            if (MutextUtility.InstallMutex(uniqueMutexId))
                            {
                                LogUtility.WriteSysLog("有实例运行，退出");
                                Environment.Exit(0);
                            }
                        }

                        // Only exceptions from starting the plugin are caught here; they are
                        // logged and the process still waits on ReadLine.
                        try
                        {
                            PluginRunner.RunPlugin(options, libFilePath);
                        }
                        catch (Exception exAll)
                        {
                            LogUtility.WriteErrorLog(string.Format("异常意外:{0}", exAll));
                        }
                        Console.ReadLine();

                    }
                });

        }



        /// <summary>
        /// 未处理异常
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Writes the full exception text, including the stack trace, to the error log.
            LogUtility.WriteErrorLog("未处理异常:" + e.ExceptionObject.ToString());
        }


    }



    /// <summary>
    ///  Middleware 启动参数
    /// </summary>
    public class StartupOptions
    {
        [Option('t', "systype", MetaValue = "INTEGER", Required = true, HelpText = "蓝鲸系统编号")]
        public Int32 SystemType { get; set; }

        [Option('s', "serialno", MetaValue = "STRING", Required = true, HelpText = "蓝鲸产品序列号")]
        public String SerialNo { get; set; }

        [Option('c', "cnstr", MetaValue = "STRING", Required = true, HelpText = "数据库连接字符串")]
        public String ConnectionString { get; set; }


        [Option('p', "plugin", MetaValue = "", Default = false, Required = false, HelpText = "启动插件")]
        public bool RunPlugin { get; set; }


        [Option('u', "upgrade", MetaValue = "", Default = false, Required = false, HelpText = "升级插件")]
        public bool Upgrade { get; set; }


        [Option('d', "dir", MetaValue = "DIRECTORY", Required = false, HelpText = "设置工作目录")]
        public String Directory { get; set; }

        [Option('l', "lib", MetaValue = "FILENAME", Required = false, HelpText = "要加载的Dll")]
        public String Library { get; set; }

        [Option('h', "hostserver", MetaValue = "SERVERS", Required = false, HelpText = "远程服务器地址")]
        public String HostServer { get; set; }


        [Option('v', "ver", MetaValue = "STRING", Required = false, HelpText = "启动插件版本")]
        public String VersionType { get; set; }

        /// <summary>
        /// 克隆一份
        /// </summary>
        public StartupOptions Clone()
        {
            // Copies all nine option values into a new instance, so later changes to the copy
            // leave this one unchanged.
            return new StartupOptions()
            {
                SystemType = this.SystemType,
                SerialNo = this.SerialNo,
                ConnectionString = this.ConnectionString,
                RunPlugin = this.RunPlugin,
                Upgrade = this.Upgrade,
                Directory = this.Directory,
                Library = this.Library,
                HostServer = this.HostServer,
                VersionType = this.VersionType
            };
        }

    }

}
