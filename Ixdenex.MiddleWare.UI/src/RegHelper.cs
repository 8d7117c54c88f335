/*
 * Reads and writes string values under HKEY_LOCAL_MACHINE\SOFTWARE\<name>, where the name is
 * either given by the caller or taken from AppName. Most methods go through GetRegistryKey, which
 * opens that key for writing and creates it if it is missing. As a result, a read can also create
 * an empty key. GetLocalMachineRegistryValue is the exception: it opens any given path directly
 * and never creates it.
 */
using System;
using Microsoft.Win32;
using System.Reflection;

namespace Ixdenex.MiddleWare.UI
{
    class RegHelper
    {
        /// <summary>
        /// Format pattern for the key path: app name "Foo" gives SOFTWARE\Foo.
        /// </summary>
        private static string _RegisterKey_AppFolder = @"SOFTWARE\{0}";
        /// <summary>
        /// Empty until AppName is first read or set.
        /// </summary>
        private static string _AppName = string.Empty;

        /// <summary>
        /// Needs write access to HKEY_LOCAL_MACHINE, because the key is opened writable and created
        /// on demand.
        /// </summary>
        private static RegistryKey GetRegistryKey(string appName)
        {
            RegistryKey retKey;
            try
            {
                string RegisterKey_AppPath = string.Format(_RegisterKey_AppFolder, appName);
                retKey = Registry.LocalMachine.OpenSubKey(RegisterKey_AppPath, true);

                if (retKey == null)
                {
                    // CreateSubKey's result is ignored, and the key is reopened so callers always
                    // get a writable handle from OpenSubKey.
                    Registry.LocalMachine.CreateSubKey(RegisterKey_AppPath);
                    retKey = Registry.LocalMachine.OpenSubKey(RegisterKey_AppPath, true);
                }
            }
            catch (Exception ex)
            {
                // Any registry error is rethrown as a plain Exception, with the original
                // exception's text appended to the message.
                throw (new Exception("检查或创建函数失败! " + ex.ToString()));
            }
            return retKey;
        }


        /// <summary>
        /// 获取注册表中与本软件相关的值
        /// </summary>
        public static string GetRegisterValue(string key)
        {
            return GetRegisterValue(AppName, key);
        }

    
        /// <summary>
        /// 获取其他软件的注册值
        /// </summary>
        public static string GetSoftwareRegisterValue(string path, string key)
        {
            // The path is treated like an app name, so it ends up under SOFTWARE\.
            RegistryKey myRegKey = GetRegistryKey(path);
            if (myRegKey == null)
            {
                return string.Empty;
            }
            // A missing value falls back to the empty-string default. A value of another type
            // comes back as the result of its ToString.
            var value = myRegKey.GetValue(key, string.Empty).ToString();
            myRegKey.Close();
            return value;
        }



        public static string GetRegisterValue(string appName, string key)
        {
            RegistryKey myRegKey = GetRegistryKey(appName);
            if (myRegKey == null)
            {
                return string.Empty;
            }
            var value = myRegKey.GetValue(key, string.Empty).ToString();
            myRegKey.Close();
            return value;
        }

        /// <summary>
        /// 获取所有注册表子项名
        /// </summary>
        public static string[] GetRetisterSubKeys()
        {
            // Lists the subkeys of the key resolved from AppName.
            RegistryKey myRegKey = GetRegistryKey(AppName);
            if (myRegKey == null)
            {
                return new string[0];
            }
            return myRegKey.GetSubKeyNames();
        }

        /// <summary>
        /// 删除一个子项
        /// </summary>
        public static bool DeleteRetisterSubKey(string subKey)
        {
            // Removes the named subkey and everything below it. Errors propagate from
            // DeleteSubKeyTree and are not turned into false.
            GetRegistryKey(AppName).DeleteSubKeyTree(subKey);
            return true;
        }

        public static bool SetRegisterValue(string key, string value)
        {

            // Writes under the key resolved from AppName.
            return SetRegisterValue(AppName, key, value);
        }

        /// <summary>
        /// 向注册表中写入信息
        /// </summary>
        public static bool SetRegisterValue(string appName, string key, string value)
        {
            try
            {
                RegistryKey myRegKey = GetRegistryKey(appName);

                // SetValue with a string argument stores the value as a string value.
                if (myRegKey != null)
                    myRegKey.SetValue(key, value);
                else
                    return false;
                myRegKey.Close();
            }
            catch (Exception ex)
            {
                throw (new Exception("写入失败! " + ex.ToString()));
            }
            return true;

        }

        /// <summary>
        /// 获取注册表应用程序名
        /// </summary>
        public static string AppName
        {
            get
            {
                // Setting AppName to null or empty makes the next read fall back to the entry
                // assembly's name again.
                if (string.IsNullOrEmpty(_AppName))
                {
                    _AppName = Assembly.GetEntryAssembly().GetName().Name;
                }
                return _AppName;
            }
            set => _AppName = value;
        }

        /// <summary>
        /// 获取单个本机程序注册表
        /// </summary>
        public static bool GetLocalMachineRegistryValue(string rootPath, string appName, string key, ref string value, ref string msg)
        {
            try
            {

                // The path is built as rootPath\appName under HKEY_LOCAL_MACHINE, without the
                // SOFTWARE\ prefix.
                RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(rootPath + @"\" + appName, true);
                if (myRegKey == null)
                {
                    // A missing key is reported through msg and a false result. The value argument
                    // is left unchanged.
                    msg = "没有该注册表项";
                    return false;
                }
                value = myRegKey.GetValue(key, string.Empty).ToString();

                myRegKey.Close();
                return true;
            }
            catch (Exception ex)
            {
                throw (new Exception("获取LocalMachineRegistry注册表值出错, " + ex.ToString()));
            }
        }
    }
}
