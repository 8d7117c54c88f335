using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Tiger.Utility.DbAccess;
using Tiger.Utility.DBUpdate;
using Abstracts = Ixdenex.Abstracts.Product.ProductUtility;
using AbstractsProductInfo = Ixdenex.Abstracts.Product.ProductInfo;

namespace Tiger.Utility.Product
{
    /// <summary>
    /// The store systems, their databases, serial and register numbers, and database updates.
    /// The serial, register and licence rules are Ixdenex.Abstracts.Product.ProductUtility's
    /// (the same library under its other name); this class takes the callers' ProductType,
    /// ProductInfo, server name and DbExecutor and hands on to it. The licence check stays the
    /// one rule there: no number passes it but a register number made for the serial.
    /// </summary>
    public static class ProductUtility
    {
        /// <summary>
        /// Every system known under both names (see ProductType), with its code, name and database.
        /// </summary>
        public static ProductInfo[] GetAllProducts()
        {
            return Abstracts.GetAllProducts()
                .Where(p => Enum.IsDefined(typeof(ProductType), (int)p.ProductType))
                .Select(p => new ProductInfo
                {
                    ProductCode = p.ProductCode,
                    ProductName = p.ProductName,
                    DatabaseName = p.DatabaseName,
                    ProductType = (ProductType)(int)p.ProductType,
                    RegistryAppName = p.RegistryAppName
                })
                .ToArray();
        }

        /// <summary>
        /// Connection string to the system's database on server.
        /// </summary>
        public static string GetSqlConnectionString(string server, ProductInfo product)
        {
            return Abstracts.GetSqlConnectionString(server, new AbstractsProductInfo { DatabaseName = product.DatabaseName });
        }

        /// <summary>
        /// True when the system's database on server can be opened; the failure is not thrown.
        /// </summary>
        public static bool TestProductDBConnection(string server, ProductInfo product)
        {
            return new MSSqlDbExecutor(GetSqlConnectionString(server, product)).TestConnection();
        }

        /// <summary>
        /// The serial number given at the system's first installation; "" when it cannot be read.
        /// </summary>
        public static string GetProductSerialNo(DbExecutor executor, ProductType prodType)
        {
            return With(executor, cn => Abstracts.GetProductSerialNo(cn, SysOption.ToSystemType(prodType)));
        }

        public static string GetProductSerialNo(string server, ProductInfo product)
        {
            return GetProductSerialNo(Executor(server, product), product.ProductType);
        }

        /// <summary>
        /// The system's register number (option REGISTERID); "" when it has none.
        /// </summary>
        public static string GetProductRegisterNo(DbExecutor executor, ProductType prodType)
        {
            return With(executor, cn => Abstracts.GetProductRegisterNo(cn, SysOption.ToSystemType(prodType)));
        }

        public static string GetProductRegisterNo(string server, ProductInfo product)
        {
            return GetProductRegisterNo(Executor(server, product), product.ProductType);
        }

        /// <summary>
        /// An add-on's serial number: the system's serial with its first three characters replaced
        /// by the add-on's flag; "" when the system has no serial.
        /// </summary>
        public static string ValueAddSoftGetSerialNo(DbExecutor executor, ProductType prodType, string softPrefixFlag)
        {
            return With(executor, cn => Abstracts.ValueAddSoftGetSerialNo(cn, SysOption.ToSystemType(prodType), softPrefixFlag));
        }

        public static string ValueAddSoftGetSerialNo(string server, ProductInfo product, string softPrefixFlag)
        {
            return ValueAddSoftGetSerialNo(Executor(server, product), product.ProductType, softPrefixFlag);
        }

        public static string ValueAddSoftGetRegisterNo(DbExecutor executor, ProductType prodType, string softPrefixFlag)
        {
            return With(executor, cn => Abstracts.ValueAddSoftGetRegisterNo(cn, SysOption.ToSystemType(prodType), softPrefixFlag));
        }

        public static string ValueAddSoftGetRegisterNo(string server, ProductInfo product, string softPrefixFlag)
        {
            return ValueAddSoftGetRegisterNo(Executor(server, product), product.ProductType, softPrefixFlag);
        }

        public static bool ValueAddSoftSaveRegister(DbExecutor executor, ProductType prodType, string softPrefixFlag, string registerNo)
        {
            return With(executor, cn => Abstracts.ValueAddSoftSaveRegister(cn, SysOption.ToSystemType(prodType), softPrefixFlag, registerNo));
        }

        /// <summary>
        /// The add-on's newest saved expiry data; "" when there is none.
        /// </summary>
        public static string ValueAddSoftGetExpireData(DbExecutor executor, string softPrefixFlag)
        {
            return With(executor, cn => Abstracts.ValueAddSoftGetExpireData(cn, softPrefixFlag));
        }

        /// <summary>
        /// Checks an add-on's register number against its serial number.
        /// </summary>
        public static CheckRegistionResult1 ValueAddSoftCheckRegistion1(string serialNo, string registerNo)
        {
            var r = Abstracts.ValueAddSoftCheckRegistion1(serialNo, registerNo);
            return new CheckRegistionResult1 { IsRegistion = r.IsRegistion, LicenseCount = r.LicenseCount, IsSystemTrial = r.IsSystemTrial };
        }

        /// <summary>
        /// Runs, in ExecuteIndex order, the scripts that list the product's system. Stops at the
        /// first failure and returns false with its message in errMsg.
        /// </summary>
        public static bool ExecuteDBUpdate(List<UpdateSqlInfo> list, string server, ProductInfo product, out string errMsg)
        {
            return Run(server, product, list.Where(a => Supports(a.SupportSystems, product)).OrderBy(a => a.ExecuteIndex)
                .Select(a => Tuple.Create("", "", a.UpdateSQL)), out errMsg);
        }

        /// <summary>
        /// Drops and creates again, in ExecuteIndex order, the procedures that list the product's
        /// system. Stops at the first failure and returns false with its message in errMsg.
        /// </summary>
        public static bool ExecuteDBUpdate(List<ProcedureInfo> list, string server, ProductInfo product, out string errMsg)
        {
            return Run(server, product, list.Where(a => Supports(a.SupportSystems, product)).OrderBy(a => a.ExecuteIndex)
                .Select(a => Tuple.Create("proc", a.ProcName, a.CreateSQL)), out errMsg);
        }

        public static bool ExecuteDBUpdate(List<FunctionInfo> list, string server, ProductInfo product, out string errMsg)
        {
            return Run(server, product, list.Where(a => Supports(a.SupportSystems, product)).OrderBy(a => a.ExecuteIndex)
                .Select(a => Tuple.Create("function", a.FuncName, a.CreateSQL)), out errMsg);
        }

        private static bool Supports(ProductType[] systems, ProductInfo product)
        {
            return systems != null && systems.Contains(product.ProductType);
        }

        /// <summary>
        /// Each item is (object kind to drop first, or "", its name, script).
        /// </summary>
        private static bool Run(string server, ProductInfo product, IEnumerable<Tuple<string, string, string>> items, out string errMsg)
        {
            errMsg = "";
            var executor = Executor(server, product);
            foreach (var item in items)
            {
                try
                {
                    if (item.Item1 != "")
                    {
                        executor.ExecuteNonQuery("if exists(select 1 from sysobjects where name = @name) begin declare @sql nvarchar(4000); set @sql = 'drop " + item.Item1 + " ' + quotename(@name); exec(@sql); end",
                            executor.MakeInParam("@name", item.Item2));
                    }
                    executor.ExecuteNonQuery(item.Item3);
                }
                catch (Exception ex)
                {
                    errMsg = "数据库更新失败" + (item.Item2 == "" ? "" : "（" + item.Item2 + "）") + "：" + ex.Message;
                    return false;
                }
            }
            return true;
        }

        private static DbExecutor Executor(string server, ProductInfo product)
        {
            return new MSSqlDbExecutor(GetSqlConnectionString(server, product));
        }

        private static T With<T>(DbExecutor executor, Func<DbConnection, T> action)
        {
            using (IDbConnection cn = executor.GetConnection())
            {
                return action((DbConnection)cn);
            }
        }
    }
}
