/*
 * An attribute with plain settable properties; AllowMultiple = false permits at most one on each
 * class, struct, property or field.
 */
using System;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 表/字段映射特性：ColumnsName 在类型上为表名，在属性上为列名；
    /// CreateSqlHelper 按 IsInsert/IsUpdate/IsSelect 取列，DefaultValue 非空时代替属性值。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class AttributeInfo : Attribute
    {
        public string ColumnsName { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// The three flags start false, and DefaultValue starts null, when the attribute does not
        /// set them.
        /// </summary>
        public bool IsInsert { get; set; }

        public bool IsSelect { get; set; }

        public bool IsUpdate { get; set; }
    }
}
