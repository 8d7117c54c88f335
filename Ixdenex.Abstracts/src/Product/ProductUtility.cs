/*
 * Maps each SystemType to a fixed ProductInfo record, builds SQL Server connection strings from a
 * server name and that record, and reads, writes and checks registration data kept in the product
 * database. A dictionary built lazily by GetProducts is the shared state behind GetAllProducts,
 * GetProductInfo and the SystemType overload of GetSqlConnectionString. Serial and register
 * numbers are read through DbHelper and SysOption, and their table and column names depend on
 * whether the product is fashion. The check methods then parse fixed character positions of those
 * strings and compare derived numbers, catching exceptions and reporting failure in their result
 * objects. Expiry data for value-added software goes to a history table that is created on the
 * first save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Dapper;

namespace Ixdenex.Abstracts.Product
{
    /// <summary>
    /// 产品配置信息
    /// </summary>
    public static class ProductUtility
    {
        /// <summary>
        /// Product table cache: null until the first GetProducts call fills it, and not replaced
        /// after that.
        /// </summary>
        private static Dictionary<SystemType, ProductInfo> _allproducts;
        private static Dictionary<SystemType, ProductInfo> GetProducts()
        {
            if (_allproducts == null)
            {
                // 19 entries. tigerv22, tigerv28, tigerv19 and tigerv15 set no RegistryAppName, so
                // it keeps whatever ProductInfo's initializer leaves. tigerv66 and tigerv65 use
                // registry names that differ from their product codes.
                _allproducts = new Dictionary<SystemType, ProductInfo>
                {
                    {SystemType.gallatra , new ProductInfo{ProductCode = "gallatra"  , RegistryAppName = "gallatra"  ,DatabaseName = "gallatra"  ,ProductType = SystemType.gallatra  ,ProductName = "恒远至尊"}},
                    {SystemType.tiger80 , new ProductInfo{ProductCode = "tiger80"  , RegistryAppName = "tiger80"  ,DatabaseName = "tiger80"  ,ProductType = SystemType.tiger80  ,ProductName = "恒远虎威"}},
                    {SystemType.tigerv66, new ProductInfo{ProductCode = "tigerv66" , RegistryAppName = "tiger66"  ,DatabaseName = "tigerv66" ,ProductType = SystemType.tigerv66 ,ProductName = "恒远盛世天下"}},
                    {SystemType.tigerv65, new ProductInfo{ProductCode = "tigerv65" , RegistryAppName = "tiger65"  ,DatabaseName = "tigerv65" ,ProductType = SystemType.tigerv65 ,ProductName = "恒远光辉软件"}},
                    {SystemType.tigerv29, new ProductInfo{ProductCode = "tigerv29" , RegistryAppName = "tigerv29" ,DatabaseName = "tigerv29" ,ProductType = SystemType.tigerv29 ,ProductName = "恒远荣威"}},
                    {SystemType.tigerjb , new ProductInfo{ProductCode = "tigerjb"  , RegistryAppName = "tigerjb"  ,DatabaseName = "tigerjb"  ,ProductType = SystemType.tigerjb  ,ProductName = "恒远金霸"}},
                    {SystemType.tigerjz , new ProductInfo{ProductCode = "tigerjz"  , RegistryAppName = "tigerjz"  ,DatabaseName = "tigerjz"  ,ProductType = SystemType.tigerjz  ,ProductName = "恒远金尊"}},
                    {SystemType.tigerv26, new ProductInfo{ProductCode = "tigerv26" , RegistryAppName = "tigerv26" ,DatabaseName = "tigerv26" ,ProductType = SystemType.tigerv26 ,ProductName = "恒远天威"}},
                    {SystemType.tigerv25, new ProductInfo{ProductCode = "tigerv25" , RegistryAppName = "tigerv25" ,DatabaseName = "tigerv25" ,ProductType = SystemType.tigerv25 ,ProductName = "恒远优雅专卖"}},
                    {SystemType.tigerv21, new ProductInfo{ProductCode = "tigerv21" , RegistryAppName = "tigerv21" ,DatabaseName = "tigerv21" ,ProductType = SystemType.tigerv21 ,ProductName = "恒远流通监管"}},
                    {SystemType.tigerv61, new ProductInfo{ProductCode = "tigerv61" , RegistryAppName = "tigerv61" ,DatabaseName = "tigerv61" ,ProductType = SystemType.tigerv61 ,ProductName = "恒远康王医药"}},
                    {SystemType.fashion , new ProductInfo{ProductCode = "fashion"  , RegistryAppName = "fashion"  ,DatabaseName = "fashion"  ,ProductType = SystemType.fashion  ,ProductName = "恒远风尚服装"}},
                    {SystemType.tigercy , new ProductInfo{ProductCode = "tigercy"  , RegistryAppName = "tigercy"  ,DatabaseName = "tigercy"  ,ProductType = SystemType.tigercy  ,ProductName = "恒远虎威餐饮"}},
                    {SystemType.tigerv81, new ProductInfo{ProductCode = "tigerv81" , RegistryAppName = "tigerv81" ,DatabaseName = "tigerv81" ,ProductType = SystemType.tigerv81 ,ProductName = "恒远一卡通管理"}},
                    {SystemType.tigerv22, new ProductInfo{ProductCode = "tigerv22" ,                             DatabaseName = "tigerv22" ,ProductType = SystemType.tigerv22 ,ProductName = "恒远雅尊烘焙"}},
                    {SystemType.tigerv28, new ProductInfo{ProductCode = "tigerv28" ,                             DatabaseName = "tigerv28" ,ProductType = SystemType.tigerv28 ,ProductName = "恒远尊崇购物"}},
                    {SystemType.tigerv19, new ProductInfo{ProductCode = "tigerv19" ,                             DatabaseName = "tigerv19" ,ProductType = SystemType.tigerv19 ,ProductName = "恒远美食广场"}},
                    {SystemType.tigerv15, new ProductInfo{ProductCode = "tigerv15" ,                             DatabaseName = "tigerv15" ,ProductType = SystemType.tigerv15 ,ProductName = "恒远尊享会员"}},
                    {SystemType.tigerv45, new ProductInfo{ProductCode = "tigerv45" , RegistryAppName = "tigerv45" ,DatabaseName = "tigerv45" ,ProductType = SystemType.tigerv45 ,ProductName = "恒远至尊英文版"}},
                };
            }
            // Hands out the cached instance itself, so callers share it; GetAllProducts copies the
            // values into an array instead.
            return _allproducts;
        }

        /// <summary>        
        /// 获得数据库连接对象
        /// </summary>
        /// <returns></returns>
        public static DbConnection GetSqlConnection(string server, ProductInfo prodInfo)
        {
            // The connection is created but not opened; the caller owns it and must open and
            // dispose it.
            return new SqlConnection(GetSqlConnectionString(server,prodInfo));
        }

        /// <summary>
        /// 获得数据库连接对象
        /// </summary>
        /// <returns></returns>
        public static string GetSqlConnectionString(string server, ProductInfo prodInfo)
        {
            // Takes only prodInfo.DatabaseName, so a null prodInfo throws. Unlike the SystemType
            // overload, no application name or timeout is appended and there is no trailing
            // semicolon.
            return string.Format("server={0};uid=YOUR_DB_USER;pwd=YOUR_DB_PASSWORD;database={1}",server, prodInfo.DatabaseName);
        }

        /// <summary>
        /// 指定服务器名称，和产品类型获得连接字符串
        /// </summary>
        /// <param name="server"></param>
        /// <param name="prodType"></param>
        /// <param name="appName"></param>
        /// <param name="connectionTimeout"></param>
        /// <returns></returns>
        public static string GetSqlConnectionString(string server, SystemType prodType, string appName, int? connectionTimeout)
        {
            ProductInfo prod;
            // Types missing from the table throw here, whereas GetProductInfo returns null for the
            // same case.
            if (!GetProducts().TryGetValue(prodType, out prod))
                throw new ArgumentOutOfRangeException(string.Format("不受支持的产品类型{0}，无法获取连接字符串", prodType));

            // Every segment ends in ';' so the optional parts below can be appended directly.
            StringBuilder sb = new StringBuilder(string.Format("server={0};uid=YOUR_DB_USER;pwd=YOUR_DB_PASSWORD;database={1};", server, prod.DatabaseName));
            // A null or empty appName adds nothing.
            if (!string.IsNullOrEmpty(appName))
            {
                sb.Append(string.Format("Application Name = {0};", appName));
            }
            // A null timeout leaves the driver default; for example, 30 appends "Connect Timeout =
            // 30;".
            if (connectionTimeout != null)
            {
                sb.Append(string.Format("Connect Timeout = {0};", connectionTimeout.Value));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获得所有的产品
        /// </summary>
        /// <returns></returns>
        public static ProductInfo[] GetAllProducts()
        {
            // Returns a new array, so changing it leaves the cache untouched. The order is that of
            // the dictionary's enumeration, which Dictionary does not promise.
            return GetProducts().Values.ToArray();
        }

        /// <summary>
        /// 根据产品类型，获得该产品的相关信息
        /// </summary>
        /// <param name="productType"></param>
        /// <returns></returns>
        public static ProductInfo GetProductInfo(SystemType productType)
        {
            ProductInfo prod;
            // An unknown type gives null, so callers must check the result.
            if (!GetProducts().TryGetValue(productType, out prod))
                return null;
            return prod;
        }

        #region 序列号，注册码操作

        /// <summary>
        /// 获得专卖系统，首次安装时分配的产品序列号
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="prodType"></param>
        /// <returns></returns>
        public static string GetProductSerialNo(DbConnection cn, SystemType prodType)
        {
            string sql = "";
            // fashion keeps options in sys_t_system under sys_var_id and other products use
            // sys_option under system_id, the same split SysOption makes. In both cases the stored
            // run_first value goes through the pr_enpty procedure, and its output is what gets
            // selected.
            if (prodType != SystemType.fashion)
            {
                sql = @"declare @serial_en varchar(100)
                    declare @serial_cs varchar(100)
                    select @serial_en=system_value from sys_option where system_id='run_first'
                    exec pr_enpty @serial_en,@serial_cs output
                    select @serial_cs
                    ";
            }
            else
            {
                sql = @"declare @serial_en varchar(100)
                    declare @serial_cs varchar(100)
                    select @serial_en=sys_var_value from sys_t_system where sys_var_id='run_first'
                    exec pr_enpty @serial_en,@serial_cs output
                    select @serial_cs
                    ";
            }
            try
            {
                // A null scalar becomes "", so callers can test Length without a null check.
                var obj = DbHelper.ExecuteScalar(cn, sql);
                return obj == null ? "" : obj.ToString();
            }
            catch (Exception)
            {
                // Any exception, such as a connection error or a missing procedure, is swallowed
                // and also yields "".
                return "";
            }
        }

        /// <summary>
        /// 获得专卖系统的正式系列号，用于付费计划
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="prodType"></param>
        /// <returns></returns>
        public static string GetProductRegisterNo(DbConnection cn, SystemType prodType)
        {
            // The empty default means a missing REGISTERID row reads as "".
            return SysOption.GetSysOption(cn, prodType, "REGISTERID", "");
        }

        #endregion

        #region 增值软件的注册和序列号管理
        /// <summary>
        /// 增值软件的专用序列号据产品序列号，自动生成，输入软件标志，根据产品ID程序自动生成
        /// </summary>
        /// <param name="cn">系统连接</param>
        /// <param name="prodType">运行的系统</param>
        /// <param name="softPrefixFlag">增值软件标志</param>
        /// <returns>返回真实的系统标志</returns>
        public static string ValueAddSoftGetSerialNo(DbConnection cn, SystemType prodType, string softPrefixFlag)
        {
            string mainSoftSerialNo = GetProductSerialNo(cn, prodType);
            // Serials of three characters or fewer, including the "" from a failed read, give an
            // empty result. For example, prefix "VA" and serial "ABC12345" give "VA12345".
            if (mainSoftSerialNo.Length > 3)
            {
                return softPrefixFlag + mainSoftSerialNo.Substring(3);
            }
            return string.Empty;
        }
        /// <summary>
        /// Same derivation as the overload above, but bad input throws instead of returning empty.
        /// Length 4 is the minimum so that at least one character follows the three that are
        /// dropped.
        /// </summary>
        public static string ValueAddSoftGetSerialNo(string softPrefixFlag, string mainSoftSerialNo)
        {
            if (string.IsNullOrEmpty(softPrefixFlag)) throw new ArgumentNullException("softPrefixFlag");
            if (string.IsNullOrEmpty(mainSoftSerialNo)) throw new ArgumentNullException("mainSoftSerialNo");
            if (mainSoftSerialNo.Length < 4)
                throw new ArgumentOutOfRangeException("mainSoftSerialNo");

            return softPrefixFlag + mainSoftSerialNo.Substring(3);
        }

        /// <summary>
        /// 保存增值软件的注册码
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="prodType"></param>
        /// <param name="softPrefixFlag"></param>
        /// <param name="registerNo"></param>
        public static bool ValueAddSoftSaveRegister(DbConnection cn, SystemType prodType, string softPrefixFlag, string registerNo)
        {
            // The value-added register code is stored in the product's own option table under
            // "REG" plus the prefix, so prefix "VA" uses key "REGVA"; ValueAddSoftGetRegisterNo
            // reads the same key.
            return SysOption.SetSysOption(cn, prodType, "REG" + softPrefixFlag, registerNo);
        }

        /// <summary>
        /// 获得当前增值软件的注册码
        /// </summary>
        /// <param name="dbHelper"></param>
        /// <param name="prodType"></param>
        /// <param name="softPrefixFlag"></param>
        /// <returns></returns>
        public static string ValueAddSoftGetRegisterNo(DbConnection dbHelper, SystemType prodType, string softPrefixFlag)
        {
            return SysOption.GetSysOption(dbHelper, prodType, "REG" + softPrefixFlag, "");
        }

        /// <summary>
        /// 核对增值软件的注册码是否正确
        /// </summary>
        /// <param name="serialNo"></param>
        /// <param name="registerNo"></param>
        /// <returns></returns>
        public static CheckRegistionResult1 ValueAddSoftCheckRegistion1(string serialNo, string registerNo)
        {
            // Starts unregistered with zero licences. The early returns below set LicenseCount to
            // -1 to tell missing or short input apart from a failed match, which sets 0.
            var result = new CheckRegistionResult1 {IsRegistion = false, LicenseCount = 0};
            try
            {
                // An empty serial is reported as a system trial, not as a rejected register code.
                if (string.IsNullOrEmpty(serialNo))
                {
                    serialNo = "0";
                    result.LicenseCount = -1;
                    result.IsSystemTrial = true;
                    return result;
                }
                if (string.IsNullOrEmpty(registerNo))
                {
                    result.IsSystemTrial = false;
                    result.LicenseCount = -1;
                    return result;
                }
                result.IsSystemTrial = false;

                // Fewer than 8 characters cannot supply the fixed positions read below.
                if (registerNo.Length < 8)
                {
                    result.LicenseCount = -1;
                    return result;
                }

                // Characters 4-6 and everything from position 8 on are joined, reversed and
                // parsed. A non-digit or an out-of-range value throws into the catch.
                ulong tempDate = ulong.Parse(Reverse(registerNo.Substring(4, 3) + registerNo.Substring(8)));

                // Characters 3 and 7 are each shifted modulo 10 and combined into a two-digit
                // count. For example, '5' and '9' give (5+8)%10=3 and (9+4)%10=3, so jumps is 33.
                int jumpTimes = (int.Parse(registerNo.Substring(3, 1)) + 10 - 2) % 10;
                int theRuns = (int.Parse(registerNo.Substring(7, 1)) + 10 - 6) % 10;
                int jumps = jumpTimes * 10 + theRuns;


                // Serial characters 1-2 are followed by jumps. A jumps value below 10 adds one
                // digit: "12" with 33 gives 1233, but with 5 it gives 125. The serial needs at
                // least 12 characters, or a Substring call throws into the catch.
                int manyTimes = Convert.ToInt32(serialNo.Substring(1, 2) + jumps.ToString());

                // key2 comes from serial characters 3-6 and key1 from characters 8-11, each offset
                // by manyTimes.
                int key2 = Convert.ToInt32(serialNo.Substring(3, 4)) + manyTimes;
                int key1 = Convert.ToInt32(serialNo.Substring(8, 4)) + manyTimes;

                //用于区分Temp是否被正确计算
                ulong mytest = tempDate;

                // The register is accepted only when the value left after arithmetic equals
                // key2*key1 and differs from the value before the call. Otherwise LicenseCount
                // becomes 0.
                tempDate = arithmetic(tempDate, key2, key1);

                //用一个明显与temp有差别的值mytest来区分temp的值是否被修改过。
                if (tempDate != (ulong)key2 * (ulong)key1 || tempDate == mytest)
                {
                    result.LicenseCount = 0;
                }
                else
                {
                    result.LicenseCount = jumps;
                }
                // A match with jumps of 0 still counts as unregistered, because registration
                // requires a positive count.
                result.IsRegistion = result.LicenseCount > 0;
            }
            catch (Exception)
            {
                // LicenseCount keeps whatever value it had when the exception was thrown, which is
                // 0 for parse failures.
                result.IsRegistion = false;
            }
            return result;
        }

        /// <summary>
        /// 检查服务器的注册码
        /// </summary>
        /// <param name="serialNo"></param>
        /// <param name="registerNo"></param>
        /// <returns></returns>
        public static CheckOnlineRegistionResult CheckOnlineServiceRegistion(string serialNo, string registerNo)
        {
            try
            {
                // Serials longer than 16 characters use the other algorithm. A null serial throws
                // here and ends in the catch.
                if (serialNo.Length > 16)
                {
                    return CheckOnlineServiceRegistion1(serialNo, registerNo);
                }

                int multiple = 0;
                string day;
                string month;
                string year;
                // Day, month and year are two-digit fields at positions 8, 12 and 16, and
                // characters 2-5 hold the licence multiple, so the register needs at least 18
                // characters.
                day = registerNo.Substring(8, 2);
                month = registerNo.Substring(12, 2);
                year = registerNo.Substring(16, 2);
                multiple = int.Parse(registerNo.Substring(2, 4));

                // Each Remove works on the already shortened string. After 4 characters are cut at
                // 2, original position 8 is at 4; after 2 more, original 12 is at 6, and original
                // 16 is at 8. A 20-character register leaves 10 digits.
                registerNo = registerNo.Remove(2, 4).Remove(4, 2).Remove(6, 2).Remove(8, 2);

                // The remaining digits must parse as a long. The date- and serial-based terms are
                // subtracted, and a valid register leaves exactly the serial without its first
                // character.
                long result = long.Parse(registerNo) - 123456789 - long.Parse(serialNo.Substring(serialNo.Length - 5, 5)) *
                              long.Parse(year + month + day) - multiple * 1000000 - multiple *
                              long.Parse(serialNo.Substring(1, serialNo.Length - 1)) -
                              long.Parse(day + month + year);

                // The deadline is built before the comparison, so a mismatch still reports it. An
                // invalid day or month throws, and the catch result then has no date.
                DateTime deadLine = DateTime.Parse("20" + int.Parse(day) + "-" + int.Parse(month) + "-" + int.Parse(year));
                if (result == long.Parse(serialNo.Substring(1, serialNo.Length - 1)))
                {

                    // The licence count is filled in only on a match.
                    return new CheckOnlineRegistionResult 
                    { 
                        ExpiredTime = deadLine, 
                        CheckResult = true,
                        LicenseCount = multiple
                    };
                }
                else
                {
                    return new CheckOnlineRegistionResult { ExpiredTime = deadLine, CheckResult = false };
                }
            }
            catch (Exception)
            {
                return new CheckOnlineRegistionResult { CheckResult = false };
            }
        }

        /// <summary>
        /// 检查服务器的注册码，4.4版的效验算法
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="regedit"></param>
        /// <returns></returns>
        public static CheckOnlineRegistionResult CheckOnlineServiceRegistion1(string serial, string regedit)
        {
            try
            {

                // Characters 3 and 4 of the serial are dropped and the rest is upper-cased; a
                // serial shorter than 5 characters throws into the catch.
                serial = serial.Substring(0, 3) + serial.Substring(5, serial.Length - 5).ToUpper();
                string pure = "";

                for (int i = 0; i < serial.Length; i++)
                {
                    // ASCII digits are kept. Any other character is replaced by its char code
                    // modulo 10, so 'A' (65) becomes 5. This makes pure all digits.
                    if (Encoding.ASCII.GetBytes(serial.Substring(i, 1))[0] >= 48 &&
                        Encoding.ASCII.GetBytes(serial.Substring(i, 1))[0] <= 57)
                        pure += serial.Substring(i, 1);
                    else
                        pure += (serial.Substring(i, 1)[0] % 10).ToString();
                }
                // num drops the first character. Its parse only guards against an empty or
                // over-long num, which throws into the catch.
                string num = pure.Substring(1, pure.Length - 1);
                decimal.Parse(num);


                string day;
                string month;
                string year;
                // Same field layout as in CheckOnlineServiceRegistion: day, month and year at 8,
                // 12 and 16, multiple at 2-5.
                day = regedit.Substring(8, 2);
                month = regedit.Substring(12, 2);
                year = regedit.Substring(16, 2);

                decimal Multiple;
                Multiple = decimal.Parse(regedit.Substring(2, 4));

                // Same chained removals as in the shorter check, leaving only the register's
                // remaining digits.
                regedit = regedit.Remove(2, 4).Remove(4, 2).Remove(6, 2).Remove(8, 2);


                decimal result;

                // decimal is used here, so the longer serials of this format can be handled.
                result = decimal.Parse(regedit);

                result -= new decimal(12345678987L);
                result -= Multiple * decimal.Parse(num.Substring(1, num.Length - 1));
                result -= long.Parse(num.Substring(num.Length - 5, 5)) * decimal.Parse(year + month + day);
                result -= Multiple * new decimal((UInt64)1000000);
                result -= decimal.Parse(day + month + year);

                // The remainder is formatted without decimals, its first two digits are skipped,
                // and the rest must equal num without its first character.
                if (result.ToString("0").Substring(2) == num.Substring(1, num.Length - 1))
                {
                    // Leading zeros are kept, so "05" and "03" parse as day 5 of month 3.
                    DateTime deadLine = DateTime.Parse("20" + day + "-" + month + "-" + year);

                    // The multiple has four digits, so LicenseCount falls between 0 and 9999.
                    return new CheckOnlineRegistionResult
                    {
                        ExpiredTime = deadLine,
                        CheckResult = true,
                        LicenseCount = (int)Multiple
                    };
                }
                else
                {
                    // A mismatch returns a fresh result object with no date or licence count set.
                    return new CheckOnlineRegistionResult();
                }
            }
            catch (Exception)
            {
                return new CheckOnlineRegistionResult();
            }
        }

        /// <summary>
        /// Returns the characters in reverse order; null or empty input gives "".
        /// </summary>
        private static string Reverse(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return "";
            }
            char[] chr = val.ToCharArray();
            Array.Reverse(chr);
            string ret = "";
            foreach (char c in chr)
            {
                ret += c;
            }
            return ret;
        }
        /// <summary>
        /// Subtracts fixed terms built from Param2 and Param3 from Param1 in sequence. The sums
        /// Param2+1, Param3+5 and Param3+3 are computed as int before the cast.
        /// </summary>
        private static ulong arithmetic(ulong Param1, int Param2, int Param3)
        {
            Param1 -= (ulong)123;
            Param1 -= (ulong)5 * (ulong)(Param2 + 1);
            Param1 -= (ulong)7 * (ulong)Param3;
            Param1 -= (ulong)Param2 * (ulong)Param2;
            Param1 -= (ulong)Param2 * (ulong)(Param3 + 5);
            Param1 -= (ulong)Param3 * (ulong)(Param3 + 3);
            Param1 -= (ulong)132;
            return Param1;
        }

        #endregion

        #region 增值软件的过期管理，只有具有过期日期的增值软件，才会对过期注册码进行管理
        /// <summary>
        /// 获得过期时间，返回原始的过期信息
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="softPrefixFlag"></param>
        /// <returns></returns>
        public static string ValueAddSoftGetExpireData(DbConnection cn, string softPrefixFlag)
        {
            // The table's existence is checked first, so reading before any save returns ""
            // instead of a SQL error. The row with the latest oper_date for the flag is chosen; if
            // several share that date, the assignment keeps one of them.
            string sql = @"
                if not exists (select 1 from sysobjects where name ='sys_valueaddprod_expire' and type='u')
                begin
	                select ''
                end
                else
                begin
                    declare @val varchar(600)
				    declare @date datetime
				    select @date = max(oper_date) from sys_valueaddprod_expire where sys_flag = @sys_flag
                    select @val =  expire_data from sys_valueaddprod_expire where sys_flag = @sys_flag and oper_date= @date
                    if @val is null set @val =''
                    select @val
                end";
            // A null scalar gives null. Unlike the save method, exceptions are not caught here.
            return DbHelper.ExecuteScalar(cn, sql, new Dictionary<string, object> { { "@sys_flag", softPrefixFlag } })?.ToString();
        }

        /// <summary>
        /// 保存过期时间
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="softPrefixFlag"></param>
        /// <param name="expireData"></param>
        /// <returns></returns>
        public static bool ValueAddSoftSaveExpireData(DbConnection cn, string softPrefixFlag, string expireData)
        {
            // The table is created on the first save. Every save inserts a new row instead of
            // updating, so the history grows, and the reader uses the newest row.
            string sql = @"
                if not exists (select 1 from sysobjects where name ='sys_valueaddprod_expire' and type='u')
                begin
                    CREATE TABLE [dbo].[sys_valueaddprod_expire](
	                    [com_no] [decimal](14, 0) IDENTITY(1,1) PRIMARY KEY NOT NULL,
	                    [sys_flag] [varchar](10) NOT NULL,
	                    [expire_data] [varchar](600) NOT NULL,
	                    [oper_date] [datetime] NOT NULL,
                    ) 
                end
                insert into sys_valueaddprod_expire(sys_flag,expire_data,oper_date)
                values(@sys_flag,@expire_data,@oper_date)";

            try
            {
                // The local DateTime.Now is stored as oper_date, and the reader's max(oper_date)
                // relies on it to find the newest entry.
                DbHelper.ExecuteNonQuery(cn, sql, new Dictionary<string, object> { { "@sys_flag", softPrefixFlag }, { "@expire_data", expireData }, { "@oper_date", DateTime.Now } });
                return true;
            }
            catch (Exception)
            {
                // Any failure, including table creation or the insert, reports false instead of
                // throwing.
                return false;
            }
        }
        #endregion
    }
}
