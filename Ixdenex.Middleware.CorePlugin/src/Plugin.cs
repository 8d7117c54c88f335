/*
 * Launches value-added plugin libraries and hosts them in their own processes. RunAll runs in the
 * host role: it looks for up to six plugin DLLs in fixed folders next to the entry executable,
 * asks a registration service which plugin types the serial number is entitled to, and restarts
 * the same executable once per entitled plugin that has no running instance. Each child process
 * calls RunPlugin, which fills in a missing host server, loads the DLL by reflection through
 * PluginInstance, and calls its Init and RunAsync methods. RunAll schedules its own repeat runs on
 * new threads, and the old eshop plugin is checked against a separate SOAP service with its own
 * retry loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Runtime;
using System.Reflection;
using System.ServiceModel;
using System.Net.NetworkInformation;

using Ixdenex.Abstracts;
using Newtonsoft.Json;
using CommandLine;


namespace Ixdenex.Middleware.CorePlugin
{
    /// <summary>
    /// Holds both roles: RunAll and its helpers run in the host process, while RunPlugin,
    /// GetPluginName and the upgrade helpers run in a child started with RunPlugin set in its
    /// options.
    /// </summary>
    static class PluginRunner
    {
        //插件目录1: 移动商务
        private const string ZenbeRiaDllName = "Ixdenex.Middleware.Plugins.ZenbeRia.dll";
        //插件目录2: ESHOP核心(微商城)
        private const string EShopCoreDllName = "Ixdenex.Middleware.Plugins.EShopCore.dll";
        //插件目录3: 旧ESHOP核心
        private const string EShopDllName = "Ixdenex.Middleware.Plugins.EShop.dll";
        /// <summary>
        /// Used both as the old eshop folder name and as the name GetPluginName returns for that
        /// DLL, which RunPlugin switches on.
        /// </summary>
        private const string EShopProductName = "eshop";
        //插件目录4: 批发商城
        private const string WholesaleCoreDllName = "Ixdenex.Middleware.Plugins.WholesaleCore.dll";
        //插件目录5: 要货商城
        private const string PurchaseCoreDllName = "Ixdenex.Middleware.Plugins.PurchaseCore.dll";
        //插件目录6: 点餐商城
        private const string FoodCoreDllName = "Ixdenex.Middleware.Plugins.FoodCore.dll";

        /// <summary>
        /// Each call creates a new, untracked thread that nothing joins. Threads are foreground by
        /// default, so a thread sleeping before a retry keeps the process alive until it reruns.
        /// </summary>
        private static void StartThread(Action action)
        {
            Thread th = new Thread(new ThreadStart(action)
            );
            th.Start();
        }
        public static void RunAll(StartupOptions options)
        {

            // The folders are resolved against the entry assembly, not the current directory, so
            // they must sit beside the executable; exePath is also the program each plugin child
            // is started from.
            string exePath = Assembly.GetEntryAssembly().Location;
            string directory = Path.GetDirectoryName(exePath);

            string zenbeRiaDir = Path.Combine(directory, "zenberia");
            string eshopCoreDir = Path.Combine(directory, "eshopcore");
            string eshopDir = Path.Combine(directory, EShopProductName);
            string wholesaleCoreDir = Path.Combine(directory, "wholesalecore");
            string purchaseCoreDir = Path.Combine(directory, "purchasecore");
            string foodCoreDir = Path.Combine(directory, "foodcore");

            string zenbeRiaDll = Path.Combine(zenbeRiaDir, ZenbeRiaDllName);
            string eshopCoreDll = Path.Combine(eshopCoreDir, EShopCoreDllName);
            string eshopDll = Path.Combine(eshopDir, EShopDllName);
            string wholesaleCoreDll = Path.Combine(wholesaleCoreDir, WholesaleCoreDllName);
            string purchaseCoreDll = Path.Combine(purchaseCoreDir, PurchaseCoreDllName);
            string foodCoreDll = Path.Combine(foodCoreDir, FoodCoreDllName);

            // These flags start as "DLL is on disk" and are narrowed below by the registration
            // data; the old eshop flag is never narrowed and only drives the separate block at the
            // end.
            bool zenbeRiaExist = File.Exists(zenbeRiaDll);
            bool eshopCoreExist = File.Exists(eshopCoreDll);
            bool eshopExist = File.Exists(eshopDll);
            bool wholesaleCoreExist = File.Exists(wholesaleCoreDll);
            bool purchaseCoreExist = File.Exists(purchaseCoreDll);
            bool foodCoreExist = File.Exists(foodCoreDll);

            // With no plugin DLL at all, the process exits with code 0 and schedules no retry.
            if (!zenbeRiaExist && !eshopCoreExist && !eshopExist && !wholesaleCoreExist && !purchaseCoreExist && !foodCoreExist)
            {
                LogUtility.WriteSysLog("无插件目录，退出");
                Environment.Exit(0);
                return;
            }
            try
            {
                LogUtility.WriteSysLog("获取[" + options.SerialNo + "]新OCS注册资料");
                // GetAddedValueSoftInfo swallows its own errors and returns null, so network or
                // parse failures land in the empty branch below rather than in the catch.
                var ocsInfos = OcsApi.GetAddedValueSoftInfo(options.SerialNo, options.SystemType);
                if (ocsInfos == null || ocsInfos.Length == 0)
                {
                    // With no registration data, a new thread retries RunAll after 30 minutes; the
                    // current call goes on to the old eshop block at the end.
                    StartThread(() => 
                    {
                        LogUtility.WriteSysLog("未获取到新OCS注册资料");
                        Thread.Sleep(TimeSpan.FromMinutes(30));
                        RunAll(options);
                    }
                    );
                }
                else
                {//eshopcore,wholesalecore,purchasecore,foodcore,zenberia

                    // FirstOrDefault takes the first record of each type, so duplicate records for
                    // the same type are ignored; the type strings match the folder names.
                    var ocsEShopCore = ocsInfos.FirstOrDefault(a => a.Type == "eshopcore");
                    var ocsZenbeRia = ocsInfos.FirstOrDefault(a => a.Type == "zenberia");
                    var ocsWholesaleCore = ocsInfos.FirstOrDefault(a => a.Type == "wholesalecore");
                    var ocsPurchaseCore = ocsInfos.FirstOrDefault(a => a.Type == "purchasecore");
                    var ocsFood = ocsInfos.FirstOrDefault(a => a.Type == "foodcore");
                    // A plugin is launched only when its DLL exists and the service returned a
                    // record for it. For example, a foodcore DLL on disk with no "foodcore" record
                    // sets foodCoreExist to false and skips it.
                    if (zenbeRiaExist) { zenbeRiaExist = ocsZenbeRia != null; }
                    if (eshopCoreExist) eshopCoreExist = ocsEShopCore != null;
                    if (wholesaleCoreExist) { wholesaleCoreExist = ocsWholesaleCore != null; }
                    if (purchaseCoreExist) { purchaseCoreExist = ocsPurchaseCore!=null; }
                    if (foodCoreExist) { foodCoreExist = ocsFood != null; }

                    // When all five registered plugins are present, this branch launches each one
                    // without a per-plugin flag check and reruns RunAll after 120 minutes.
                    // Otherwise the branch below checks each flag and reruns after 60 minutes.
                    if (eshopCoreExist && zenbeRiaExist && wholesaleCoreExist && purchaseCoreExist && foodCoreExist)
                    {//使用新的OCS的ID卡
                        // The instance key is the tenant key followed by the DLL file name without
                        // extension, so each tenant and plugin pair is started only while
                        // HasAnotherInstance reports no running copy.
                        if (!MutextUtility.HasAnotherInstance(ocsZenbeRia.TenantKey + Path.GetFileNameWithoutExtension(ZenbeRiaDllName)))
                        {
                            LogUtility.WriteSysLog("启动移动商务插件");
                            // This plugin uses Server1 only and prefers its host name, falling
                            // back to the IP address when the host name is null or empty.
                            string eshopHost = string.IsNullOrEmpty(ocsZenbeRia.Server1.HostName)
                                ? ocsZenbeRia.Server1.IpAddress
                                : ocsZenbeRia.Server1.HostName;

                            RunPluginAsProcess(CreateOptionsForPlugin(options, ocsZenbeRia.TenantKey, zenbeRiaDir, ZenbeRiaDllName, eshopHost), exePath);
                        }

                        if (!MutextUtility.HasAnotherInstance(ocsEShopCore.TenantKey + Path.GetFileNameWithoutExtension(EShopCoreDllName)))
                        {
                            // The other plugins need host names for both servers; if either is
                            // missing, only an error is logged and that plugin is not started.
                            if (string.IsNullOrEmpty(ocsEShopCore.Server1.HostName) || string.IsNullOrEmpty(ocsEShopCore.Server2.HostName))
                            {
                                LogUtility.WriteErrorLog("微商城插件没有提供足够的服务器数据");
                            }
                            else
                            {
                                LogUtility.WriteSysLog("启动云杉微商城[" + ocsEShopCore.Version + "]插件");
                                // The two host names are joined with a semicolon, for example
                                // Server1 "h1" and Server2 "h2" give "h1;h2", and the joined
                                // string is passed as the plugin's HostServer.
                                string eshopHost = ocsEShopCore.Server1.HostName + ";" + ocsEShopCore.Server2.HostName;
                                // Only these plugins pass a version, which CreateOptionsForPlugin
                                // copies into VersionType when it is not blank.
                                RunPluginAsProcess(CreateOptionsForPlugin(options, ocsEShopCore.TenantKey, eshopCoreDir, EShopCoreDllName, eshopHost, ocsEShopCore.Version), exePath);

                            }

                        }
                        if (!MutextUtility.HasAnotherInstance(ocsWholesaleCore.TenantKey + Path.GetFileNameWithoutExtension(WholesaleCoreDllName)))
                        {
                            if (string.IsNullOrEmpty(ocsWholesaleCore.Server1.HostName) || string.IsNullOrEmpty(ocsWholesaleCore.Server2.HostName))
                            {
                                LogUtility.WriteErrorLog("批发商城插件没有提供足够的服务器数据");
                            }
                            else
                            {
                                LogUtility.WriteSysLog("启动云杉批发商城[" + ocsWholesaleCore.Version + "]插件");
                                string eshopHost = ocsWholesaleCore.Server1.HostName + ";" + ocsWholesaleCore.Server2.HostName;
                                RunPluginAsProcess(CreateOptionsForPlugin(options, ocsWholesaleCore.TenantKey, wholesaleCoreDir, WholesaleCoreDllName, eshopHost, ocsWholesaleCore.Version), exePath);

                            }

                        }
                        if (!MutextUtility.HasAnotherInstance(ocsPurchaseCore.TenantKey + Path.GetFileNameWithoutExtension(PurchaseCoreDllName))) 
                        {
                            if (string.IsNullOrEmpty(ocsPurchaseCore.Server1.HostName) || string.IsNullOrEmpty(ocsPurchaseCore.Server2.HostName))
                            {
                                LogUtility.WriteErrorLog("要货商城插件没有提供足够的服务器数据");
                            }
                            else
                            {
                                LogUtility.WriteSysLog("启动云杉要货商城[" + ocsPurchaseCore.Version + "]插件");
                                string eshopHost = ocsPurchaseCore.Server1.HostName + ";" + ocsPurchaseCore.Server2.HostName;
                                RunPluginAsProcess(CreateOptionsForPlugin(options, ocsPurchaseCore.TenantKey, purchaseCoreDir, PurchaseCoreDllName, eshopHost, ocsPurchaseCore.Version), exePath);

                            }

                        }
                        if (!MutextUtility.HasAnotherInstance(ocsFood.TenantKey + Path.GetFileNameWithoutExtension(FoodCoreDllName)))
                        {
                            if (string.IsNullOrEmpty(ocsFood.Server1.HostName) || string.IsNullOrEmpty(ocsFood.Server2.HostName))
                            {
                                LogUtility.WriteErrorLog("云杉点餐商城插件没有提供足够的服务器数据");
                            }
                            else
                            {
                                LogUtility.WriteSysLog("启动云杉点餐商城[" + ocsFood.Version + "]插件");
                                string eshopHost = ocsFood.Server1.HostName + ";" + ocsFood.Server2.HostName;
                                RunPluginAsProcess(CreateOptionsForPlugin(options, ocsFood.TenantKey, foodCoreDir, FoodCoreDllName, eshopHost, ocsFood.Version), exePath);

                            }
                        }

                        // Schedules the next full check; each run of RunAll that reaches this
                        // point adds one more such thread.
                        StartThread(() => 
                        {
                            Thread.Sleep(TimeSpan.FromMinutes(120));
                            RunAll(options);
                        }
                        );
                    }
                    else
                    {
                        // Mixed case: each plugin is handled independently, so a missing or
                        // unregistered one does not stop the others.
                        if (zenbeRiaExist)
                        {
                            if (!MutextUtility.HasAnotherInstance(ocsZenbeRia.TenantKey + Path.GetFileNameWithoutExtension(ZenbeRiaDllName)))
                            {
                                LogUtility.WriteSysLog("启动移动商务插件");
                                string eshopHost = string.IsNullOrEmpty(ocsZenbeRia.Server1.HostName)
                                    ? ocsZenbeRia.Server1.IpAddress
                                    : ocsZenbeRia.Server1.HostName;

                                RunPluginAsProcess(CreateOptionsForPlugin(options, ocsZenbeRia.TenantKey, zenbeRiaDir, ZenbeRiaDllName, eshopHost), exePath);
                            }
                        }
                        if (eshopCoreExist)
                        {
                            if (!MutextUtility.HasAnotherInstance(ocsEShopCore.TenantKey + Path.GetFileNameWithoutExtension(EShopCoreDllName)))
                            {
                                if (string.IsNullOrEmpty(ocsEShopCore.Server1.HostName) || string.IsNullOrEmpty(ocsEShopCore.Server2.HostName))
                                {
                                    LogUtility.WriteErrorLog("微商城插件没有提供足够的服务器数据");
                                }
                                else
                                {
                                    LogUtility.WriteSysLog("启动云杉微商城[" + ocsEShopCore.Version + "]插件");
                                    string eshopHost = ocsEShopCore.Server1.HostName + ";" + ocsEShopCore.Server2.HostName;
                                    RunPluginAsProcess(CreateOptionsForPlugin(options, ocsEShopCore.TenantKey, eshopCoreDir, EShopCoreDllName, eshopHost, ocsEShopCore.Version), exePath);
                                }
                            }
                        }
                        if (wholesaleCoreExist)
                        {
                            if (!MutextUtility.HasAnotherInstance(ocsWholesaleCore.TenantKey + Path.GetFileNameWithoutExtension(WholesaleCoreDllName)))
                            {
                                if (string.IsNullOrEmpty(ocsWholesaleCore.Server1.HostName) || string.IsNullOrEmpty(ocsWholesaleCore.Server2.HostName))
                                {
                                    LogUtility.WriteErrorLog("批发商城插件没有提供足够的服务器数据");
                                }
                                else
                                {
                                    LogUtility.WriteSysLog("启动云杉批发商城[" + ocsWholesaleCore.Version + "]插件");
                                    string eshopHost = ocsWholesaleCore.Server1.HostName + ";" + ocsWholesaleCore.Server2.HostName;
                                    RunPluginAsProcess(CreateOptionsForPlugin(options, ocsWholesaleCore.TenantKey, wholesaleCoreDir, WholesaleCoreDllName, eshopHost, ocsWholesaleCore.Version), exePath);

                                }
                            }
                        }
                        if (purchaseCoreExist)
                        {
                            if (!MutextUtility.HasAnotherInstance(ocsPurchaseCore.TenantKey + Path.GetFileNameWithoutExtension(PurchaseCoreDllName)))
                            {
                                if (string.IsNullOrEmpty(ocsPurchaseCore.Server1.HostName) || string.IsNullOrEmpty(ocsPurchaseCore.Server2.HostName))
                                {
                                    LogUtility.WriteErrorLog("要货商城插件没有提供足够的服务器数据");
                                }
                                else
                                {
                                    LogUtility.WriteSysLog("启动云杉要货商城[" + ocsPurchaseCore.Version + "]插件");
                                    string eshopHost = ocsPurchaseCore.Server1.HostName + ";" + ocsPurchaseCore.Server2.HostName;
                                    RunPluginAsProcess(CreateOptionsForPlugin(options, ocsPurchaseCore.TenantKey, purchaseCoreDir, PurchaseCoreDllName, eshopHost, ocsPurchaseCore.Version), exePath);

                                }
                            }
                        }
                        if (foodCoreExist)
                        {
                            if (!MutextUtility.HasAnotherInstance(ocsFood.TenantKey + Path.GetFileNameWithoutExtension(FoodCoreDllName)))
                            {
                                if (string.IsNullOrEmpty(ocsFood.Server1.HostName) || string.IsNullOrEmpty(ocsFood.Server2.HostName))
                                {
                                    LogUtility.WriteErrorLog("云杉点餐商城插件没有提供足够的服务器数据");
                                }
                                else
                                {
                                    LogUtility.WriteSysLog("启动云杉点餐商城[" + ocsFood.Version + "]插件");
                                    string eshopHost = ocsFood.Server1.HostName + ";" + ocsFood.Server2.HostName;
                                    RunPluginAsProcess(CreateOptionsForPlugin(options, ocsFood.TenantKey, foodCoreDir, FoodCoreDllName, eshopHost, ocsFood.Version), exePath);

                                }
                            }
                        }
                        // The completion message is logged on the new thread before it sleeps 60
                        // minutes and reruns RunAll.
                        StartThread(() => 
                        {
                            LogUtility.WriteSysLog("启动插件完成");
                            Thread.Sleep(TimeSpan.FromMinutes(60));
                            RunAll(options);
                        }
                        );
                    }
                }

            }
            catch (Exception ex){
                // Any exception while launching is logged, then the calling thread itself sleeps
                // five minutes and calls RunAll again directly. The old eshop block below runs
                // only after that nested call returns.
                LogUtility.WriteErrorLog("启动插件失败:" + ex.ToString());
                Thread.Sleep(TimeSpan.FromMinutes(5));
                RunAll(options);                
            }

            // The old eshop plugin does not depend on the registration data, so this block runs
            // after the try whether it succeeded, scheduled a retry, or recovered through the
            // catch.
            if (eshopExist)
            {
                // Declared as null first so the lambda can refer to itself when it schedules its
                // own retries.
                Action eshopAddr = null;
                eshopAddr = () => {
                    // The key here is just the DLL name with no tenant prefix, so at most one old
                    // eshop instance is started under this key, whatever the serial number.
                    if (MutextUtility.HasAnotherInstance(Path.GetFileNameWithoutExtension(EShopDllName)))
                    {
                        return;
                    }

                    LogUtility.WriteSysLog("尝试获取老OCS资料");
                    try
                    {
                        var eShopReponse = OldOcsApi.CheckEShop(options.SerialNo);
                        // A null response retries after 60 minutes and an exception retries after
                        // 2 minutes. Each retry runs on a new thread and checks the instance key
                        // again first.
                        if (eShopReponse == null)
                        {
                            StartThread(() => {
                                Thread.Sleep(TimeSpan.FromMinutes(60));
                                eshopAddr();
                            });
                        }
                        else
                        {
                            LogUtility.WriteSysLog("启动老商城插件");
                            // The old service has no tenant key, so the serial number is passed as
                            // SerialNo, and the returned address becomes the plugin's HostServer.
                            RunPluginAsProcess(CreateOptionsForPlugin(options, options.SerialNo, eshopDir, EShopDllName, eShopReponse.address), exePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogUtility.WriteErrorLog("获取旧版OCS数据失败:" + ex.ToString());
                        StartThread(() => {
                            Thread.Sleep(TimeSpan.FromMinutes(2));
                            eshopAddr();
                        });
                    }
                };
                eshopAddr();

            }
        }

        /// <summary>
        /// Builds a child's options from a clone of the host's. RunPlugin is set so the child takes
        /// the plugin role, Upgrade is cleared, and SerialNo is replaced by the tenant key. A null
        /// or empty hostServer, or a blank ver, leaves the cloned value in place.
        /// </summary>
        private static StartupOptions CreateOptionsForPlugin(StartupOptions src, string tenantKey, string directory, string library, string hostServer = null, string ver=null)
        {
            var options = src.Clone();
            options.Upgrade = false;
            options.RunPlugin = true;
            options.Directory = directory;
            options.Library = library;
            options.SerialNo = tenantKey;

            if (!string.IsNullOrEmpty(hostServer))
            {
                options.HostServer = hostServer;
            }
            if (!string.IsNullOrWhiteSpace(ver))
            {
                options.VersionType = ver;
            }
            return options;
        }

        private static void RunPluginAsProcess(StartupOptions options, string exePath)
        {
            // The CommandLine parser turns the options back into argument text, which the child
            // process parses on startup.
            string arguments = Parser.Default.FormatCommandLine(options);
            ProcessStartInfo info = new ProcessStartInfo(exePath);
            info.Arguments = arguments;
            // Requests the run-as verb for an elevated start with no visible window. The returned
            // Process is not kept or waited on, so the host never learns whether the child exits
            // or fails.
            info.Verb = "RunAs";
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(info);
        }

        /// <summary>
        /// 使用合适的Options启动插件
        /// </summary>
        /// <param name="options"></param>
        public static void RunPlugin(StartupOptions options, string libFilePath)
        {
            // An upgrade, if requested, runs before anything is loaded, so the copied files
            // replace the plugin DLL before reflection opens it.
            if (options.Upgrade)
            {
                LogUtility.WriteSysLog("经过重启，开始移动更新程序");
                ProcessUpgrade(libFilePath, 1);
            }

            // A missing host server can be recovered only for zenberia and the old eshop DLL.
            // Every other plugin, including eshopcore, matches no case and reaches the exit below.
            if (string.IsNullOrEmpty(options.HostServer))
            {
                switch (GetPluginName(libFilePath))
                {
                    case "zenberia":
                        // This queries the registration service again in the child, using the
                        // serial number the host put in the options, which is the tenant key.
                        var ocsInfos = OcsApi.GetAddedValueSoftInfo(options.SerialNo, options.SystemType);
                        var mbInfo = ocsInfos.FirstOrDefault(a => a.Type == "zenberia");
                        string eshopHost = string.IsNullOrEmpty(mbInfo.Server1.HostName)
                                ? mbInfo.Server1.IpAddress
                                : mbInfo.Server1.HostName;
                        options.HostServer = eshopHost;
                        break;
                    case EShopProductName:
                        var eShopReponse = OldOcsApi.CheckEShop(options.SerialNo);
                        options.HostServer = eShopReponse.address;
                        break;
                }
 
            }
            // A start without a host server exits the child process with code 1.
            if (string.IsNullOrEmpty(options.HostServer))
            {
                LogUtility.WriteErrorLog("未设置options.HostServer，无法启动");
                Environment.Exit(1);
                return;
            }

            LogUtility.WriteSysLog("准备加载DLL: "+ libFilePath);

            // The options are passed as JSON because the plugin defines its own options type. Only
            // JSON properties that match that type's members are carried over.
            string optionstJson = JsonConvert.SerializeObject(options);

            PluginInstance pluginInstance = new PluginInstance();
            // Config also changes the process-wide current directory to the DLL's folder, so
            // relative paths used later by the plugin resolve there.
            pluginInstance.Config(options.Directory, libFilePath);
            string errMsg;
            if (!pluginInstance.CreateAndInitPlugin(optionstJson, out errMsg))
            {
                LogUtility.WriteErrorLog(errMsg);
                LogUtility.WriteSysLog(errMsg);
                Environment.Exit(1);

                return;
            }


            string pluginTypeName = pluginInstance.GetPluginTypeName();
            LogUtility.WriteSysLog("找到并加载插件类型" + pluginTypeName);

            // Only after a successful Init is RunAsync invoked; either failure exits with code 1
            // after writing the message to both logs.
            if (!pluginInstance.StartAsync(out errMsg))
            {
                LogUtility.WriteErrorLog(errMsg);
                LogUtility.WriteSysLog(errMsg);
                Environment.Exit(1);

                return;
            }



            // Keeps a reference to each started plugin in the static list; entries are only ever
            // added.
            pluginInstances.Add(pluginInstance);

            LogUtility.WriteSysLog("已经启动插件");


        }

        /// <summary>
        /// Filled only by RunPlugin; nothing shown reads or removes from it.
        /// </summary>
        private static List<PluginInstance> pluginInstances = new List<PluginInstance>();


        /// <summary>
        /// Compares lowercased file names, so "Ixdenex.Middleware.Plugins.ZenbeRia.DLL" still maps
        /// to "zenberia". Only three DLLs are recognised; any other name returns null, which
        /// matches no case in RunPlugin.
        /// </summary>
        private static string GetPluginName(string libFilePath)
        {
            string dllFileName = Path.GetFileName(libFilePath).ToLower();
            if(dllFileName == ZenbeRiaDllName.ToLower())
                return "zenberia";
            if(dllFileName == EShopCoreDllName.ToLower())
                return "eshopcore";
            if (dllFileName == EShopDllName.ToLower())
                return EShopProductName;
            return null;

        }
        /// <summary>
        /// Copies the "upgrade" subfolder of the DLL's folder over that folder, with a one-second
        /// wait before each attempt. A failed copy recurses with times incremented: a first call
        /// with 1 followed by failures at 1, 2, 3 and 4 gives four attempts and then exits with
        /// code 0. A failure to delete the upgrade folder afterwards is only logged.
        /// </summary>
        private static void ProcessUpgrade(string libFilePath, int times)
        {
            Thread.Sleep(1000);
            string directory = Path.GetDirectoryName(libFilePath);
            string upgradePluginDirectory = Path.Combine(directory, "upgrade");

            bool ret = CopyPluginFiles(upgradePluginDirectory, directory);

            if (!ret)
            {
                if (times >= 4)
                {
                    LogUtility.WriteErrorLog("升级失败，必须退出，请参考前面的日志");
                    LogUtility.WriteSysLog("升级失败");
                    Environment.Exit(0);
                    return;
                }                
                ProcessUpgrade(libFilePath,++times);
                return;
            }
            LogUtility.WriteSysLog("升级成功");
            try
            {
                Directory.Delete(upgradePluginDirectory, true);

            }
            catch
            {
                LogUtility.WriteErrorLog("删除更新文件夹错误:" + upgradePluginDirectory);
            }

        }
        /// <summary>
        /// Recursively copies files and subfolders, deleting each existing target file first
        /// because File.Copy without overwrite throws when the target exists. It returns false at
        /// the first file that fails, leaving any files copied before it in place.
        /// </summary>
        private static bool CopyPluginFiles(string srcDir, string destDir)
        {
            foreach (var file in Directory.GetFiles(srcDir))
            {
                string filename = Path.GetFileName(file);
                string destFile = Path.Combine(destDir, filename);
                try
                {
                    if (File.Exists(destFile))
                    {
                        File.Delete(destFile);
                    }
                    File.Copy(file, destFile);
                }
                catch
                {
                    LogUtility.WriteErrorLog("CopyPluginFiles from " + file + " to " + destFile);
                    return false;
                }
            }
            foreach (var dir in Directory.GetDirectories(srcDir))
            {
                // Missing target subfolders are created before recursing, so nested upgrade
                // folders keep their layout.
                string destSubDir = Path.Combine(destDir, Path.GetFileName(dir));
                if (!Directory.Exists(destSubDir))
                {
                    Directory.CreateDirectory(destSubDir);
                }
                bool ret = CopyPluginFiles(dir, destSubDir);
                if (!ret)
                {
                    return false;
                }

            }
            return true;
        }
    }
    /// <summary>
    /// Wraps one reflected plugin object. Calls are meant to run in the order Config,
    /// CreateAndInitPlugin, then StartAsync, because the later two use the type and object that
    /// loading sets.
    /// </summary>
    class PluginInstance
    {

        private string dllFileName;
        private string directory;
        private object pluginObject;
        private Type pluginType;

        public void Config(string optionsDirectory, string libFilePath)
        {
            this.dllFileName = libFilePath;
            this.directory = optionsDirectory;
            // Sets the current directory from the DLL path, while the directory field keeps the
            // options directory used for resolving dependencies and the interface library.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(libFilePath));
        }

        private bool LoadPluginObject(out string errMsg)
        {
            errMsg = null;
            //加载附属依赖库
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                // On each failed assembly lookup, the handler takes the requested simple name and
                // looks for that DLL built from this.directory. It returns null when no file is
                // found, so the normal load failure proceeds.
                string dllName = new AssemblyName(e.Name).Name;

                string dllFilePath = string.Format("{0}{1}.dll", this.directory, dllName);
                if (File.Exists(dllFilePath))
                    return Assembly.LoadFrom(dllFilePath);
                return null;
            };


            // The interface library is read from the options directory, not the plugin DLL's
            // folder; without it, loading fails with a message naming the path.
            string llibPath = Path.Combine(this.directory, "Ixdenex.Abstracts.ValudAddedPlugins.dll");
            if (!File.Exists(llibPath))
            {
                errMsg = "找不到文件" + llibPath;
                return false;
            }
            // The interface is found by simple type name only, among the library's public types.
            var interfaceType = Assembly.LoadFile(llibPath).GetExportedTypes().FirstOrDefault(a => a.Name == "IValueAddPlugin");
            if (interfaceType == null)
            {
                errMsg = "Ixdenex.Abstracts.ValudAddedPlugins.dll中找不到IValueAddPlugin类型";
                return false;
            }

            // The first exported type assignable to the interface is instantiated, so Activator
            // needs a public parameterless constructor; later matching types are ignored.
            foreach (var type in Assembly.LoadFile(this.dllFileName).GetExportedTypes())
            {
                if (interfaceType.IsAssignableFrom(type))
                {
                    pluginObject = Activator.CreateInstance(type);
                    pluginType = type;

                    return true;

                }

            }
            errMsg = "没有找到插件类";
            return false;
        }
        public string GetPluginTypeName()
        {
            if (this.pluginType == null)
            {
                return string.Empty;
            }
            return this.pluginType.Name;
        }

        public bool CreateAndInitPlugin(string optionsJson, out string errMsg)
        {
            if (!LoadPluginObject(out errMsg))
            {
                return false;
            }

            object optionsObj = null;
            Type StartOptionsType=null;
            try
            {
                // Init is looked up by name, and the type of its first parameter decides what the
                // JSON is deserialized into. Errors from the lookup, deserialization or the call
                // are all caught here.
                MethodInfo method = this.pluginType.GetMethod("Init");
                StartOptionsType= method.GetParameters()[0].ParameterType;
                optionsObj = JsonConvert.DeserializeObject(optionsJson,StartOptionsType);
                method.Invoke(this.pluginObject, new object[] { optionsObj });
                return true;
            }
            catch (Exception ex)
            {
                // The error text includes the full options JSON, the resolved parameter type and
                // whether deserialization produced an object.
                errMsg = @"param: " + optionsJson + @" startOptionsType:" + (StartOptionsType == null ? "null" : StartOptionsType.FullName) + " optionsObj:" + (optionsObj == null ? "null" : "notnull") + " 异常: " + ex.ToString();
                return false;
            }
        }

        public bool StartAsync(out string errMsg)
        {
            errMsg = null;
            try
            {
                // RunAsync is invoked with no arguments and its return value is discarded, so any
                // task it returns is not awaited or observed here. Only the exception message is
                // reported.
                MethodInfo method = this.pluginType.GetMethod("RunAsync");
                method.Invoke(this.pluginObject, null);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
            
        }
    }
    static class OldOcsApi
    {
        /// <summary>
        /// Created once on first use and reused by every later call. Size and quota limits are set
        /// to their maximums, timeouts to 20 minutes, and transfer to streamed mode.
        /// </summary>
        static BasicHttpBinding binding;
        static BasicHttpBinding GetBinding()
        {
            try
            {
                if (binding == null)
                {
                    binding = new BasicHttpBinding();
                    binding.MaxBufferPoolSize = Int64.MaxValue;
                    binding.MaxReceivedMessageSize = Int64.MaxValue;
                    binding.MaxBufferSize = Int32.MaxValue;
                    binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                    binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                    binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                    binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
                    binding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;

                    binding.OpenTimeout = TimeSpan.FromMinutes(20);// 超时间,如果不连接可以调整这里
                    binding.ReceiveTimeout = TimeSpan.FromMinutes(20);//接收时间
                    binding.SendTimeout = TimeSpan.FromMinutes(20);//发送时间,发送图似可以调整这里
                    binding.TransferMode = TransferMode.Streamed; //大图片调用串流方式传递.
                }
                return binding;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the endpoint from the app settings on every call and builds a new channel factory,
        /// which the using block disposes. Exceptions are not caught here: RunAll's retry catches
        /// them, while RunPlugin does not.
        /// </summary>
        public static TigerOldOCS.ProductDeployAddressRes CheckEShop(string serialNo)
        {
            string url = System.Configuration.ConfigurationManager.AppSettings["OldOcsCustomerServiceUrl"];
            var factory = new ChannelFactory<TigerOldOCS.ICustomerService>(GetBinding(), new EndpointAddress(url));
            using (factory)
            {
                var webService = factory.CreateChannel();
                var ret = webService.GetProductDeployAddress(serialNo);
                return ret.Object;
            }
        }


    }
    static class OcsApi
    {
        /// <summary>
        /// Read once when the class is first used. The format takes the serial number as {0} and
        /// the system type as {1}.
        /// </summary>
        static readonly string urlFormat = System.Configuration.ConfigurationManager.AppSettings["OcsValueAddedSoftInfoUrl"];


        public static ValueAddedSoftInfo[] GetAddedValueSoftInfo(string serialNo, int systemType)
        {
            try
            {
                // For example, a format ending "?sn={0}&type={1}" with serial "A1" and type 3
                // produces "?sn=A1&type=3".
                string url = string.Format(urlFormat, serialNo, systemType);
                // Uses a 3000 ms timeout. Any exception, whether from the request or from parsing
                // the JSON, returns null, so callers cannot tell a network failure from bad data.
                var ret = HttpUtility.HttpGet(url, null,  3000/*ms*/);
                return JsonConvert.DeserializeObject<ValueAddedSoftInfo[]>(ret);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// One registration record. Type is matched against the plugin folder names, and TenantKey
        /// is used both in the instance key and as the child's SerialNo.
        /// </summary>
        public class ValueAddedSoftInfo
        {
            public string Type { get; set; }
            public string Version { get; set; }
            public string TenantKey { get; set; }
            public Server Server1 { get; set; }
            public Server Server2 { get; set; }
        }
        /// <summary>
        /// Either host name or IP address may be empty. The zenberia path falls back from HostName
        /// to IpAddress, while the other plugins require both servers' HostName.
        /// </summary>
        public class Server
        {
            public int Id { get; set; }
            public string HostName { get; set; }
            public string IpAddress { get; set; }
        }

    }

}
