/*
 * Describes a database object for the updator to recreate: its name, ordering index, create SQL,
 * note and whether to drop it first, with DbObjectType supplied by each subclass. Change detection
 * uses an MD5 of CreateSQL, so an object is recreated when that hash differs from the stored one.
 * Static factory methods check their arguments before building ViewInfo, FunctionInfo or
 * ProcedureInfo.
 */
using System;

namespace Ixdenex.Abstracts.DbUpdate.Models
{
    public abstract class DbObject
    {
        public abstract DbObjectType DbObjectType { get; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 执行序列
        /// </summary>
        public int ExecuteIndex { get; set; }

        /// <summary>
        /// 创建语句
        /// </summary>
        public string CreateSQL { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 统计创建语句的MD5
        /// </summary>
        /// <returns></returns>
        public string GetCreateSQLMD5()
        {
            // Only CreateSQL is hashed, so changing Name, Remark or DropIfExists alone does not
            // count as a change.
            return HashUtility.GetMd5(this.CreateSQL, null, null);
        }

        /// <summary>
        /// 如果存在则先删除后创建
        /// </summary>
        public bool DropIfExists { get; set; } = true;

        /// <summary>
        /// Requires executeIndex of at least 1 and a non-empty name and create SQL; objects built
        /// directly with initializers skip these checks.
        /// </summary>
        static void ValidateDbObject(int executeIndex,string name,string createSql)
        {
            if (executeIndex < 1)
                throw new ArgumentException("值应该大于0", nameof(executeIndex));
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (string.IsNullOrEmpty(createSql))
                throw new ArgumentNullException("视图的Sql不可为空");
        }
        /// <summary>
        /// Validation runs before construction, so a bad argument throws and no object is returned.
        /// </summary>
        public static ViewInfo CreateView(int executeIndex, string name, string createSql, string remark,bool dropIfExists=true)
        {
            ValidateDbObject(executeIndex, name, createSql);
            return new ViewInfo { ExecuteIndex = executeIndex, Name = name, CreateSQL = createSql, Remark = remark ,DropIfExists=dropIfExists};
        }
        public static FunctionInfo CreateFunction(int executeIndex, string name, string createSql, string remark, bool dropIfExists = true)
        {
            ValidateDbObject(executeIndex, name, createSql);
            return new FunctionInfo { ExecuteIndex = executeIndex, Name = name, CreateSQL = createSql, Remark = remark, DropIfExists = dropIfExists };
        }

        public static ProcedureInfo CreateProcedure(int executeIndex, string name, string createSql, string remark, bool dropIfExists = true)
        {
            ValidateDbObject(executeIndex, name, createSql);
            return new ProcedureInfo { ExecuteIndex = executeIndex, Name = name, CreateSQL = createSql, Remark = remark, DropIfExists = dropIfExists };
        }
    }

}
