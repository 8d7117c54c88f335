/*
 * Immutable settings an updator reads: the provider to use, the SystemType passed to the update
 * instance, the name of the table that stores object MD5s and the version row, and a delegate that
 * creates the connection.
 */
using System;
using System.Data.Common;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Abstracts.DbUpdate
{
    public class DbUpdatorOptions
    {
        public DbUpdatorOptions(DatabaseType databaseType,SystemType systemType,string objectRecordTableName,Func<DbConnection> getConnection)
        {
            this.DatabaseType = databaseType;
            this.SystemType = systemType;
            this.ObjectRecordTableName = objectRecordTableName;
            // Each updator calls this delegate the first time it needs a connection, then keeps
            // and reopens the connection it got.
            this.CreateConnection = getConnection;
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseType DatabaseType { get; }

        /// <summary>
        /// 系统类型
        /// </summary>
        public SystemType SystemType { get; }

        /// <summary>
        /// 数据对象记录表名
        /// </summary>
        public string ObjectRecordTableName { get; }

        /// <summary>
        /// 创建数据库链接的方法
        /// </summary>
        public Func<DbConnection> CreateConnection { get; }
    }
}
