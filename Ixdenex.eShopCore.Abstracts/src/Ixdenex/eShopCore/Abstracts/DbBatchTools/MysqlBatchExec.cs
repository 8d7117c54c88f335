/*
 * Builds MySQL accessors in which each property carries a writer that renders one value as literal
 * text into a StringBuilder. The accessor for each type is cached. During base construction, the
 * CreateProperty override turns every reflected property into a MysqlSyncEntityProperty, which
 * picks a writer by type: booleans and nullable booleans become 1 or 0, enums become their
 * underlying integer, and everything else becomes an escaped, double-quoted string. Every writer
 * inherits the null check, so null is written as the bare word NULL.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.Abstracts.DbBatchTools
{
    /// <summary>
    /// MYSQL数据库中的表操作
    /// </summary>
    public class MysqlSyncEntityAccessor : SyncEntityAccessor
    {
        /// <summary>
        /// MYSQL中值补差字段的不同
        /// </summary>
        public static MysqlSyncEntityAccessor Get(Type type)
        {
            // Lazy ensures one construction per type even if GetOrAdd races.
            return caches.GetOrAdd(type, t => new Lazy<MysqlSyncEntityAccessor>(() => new MysqlSyncEntityAccessor(t))).Value;
        }
        private static ConcurrentDictionary<Type, Lazy<MysqlSyncEntityAccessor>> caches
            = new ConcurrentDictionary<Type, Lazy<MysqlSyncEntityAccessor>>();

        private MysqlSyncEntityAccessor(Type type)
            : base(type)
        {
        }
        private MysqlSyncEntityProperty[] properties;
        /// <summary>
        /// Runs from the base constructor before this class's constructor body, so it must use only
        /// its argument.
        /// </summary>
        protected override SyncEntityProperty CreateProperty(PropertyInfo pi)
        {
            return new MysqlSyncEntityProperty(pi);
        }

        public MysqlSyncEntityProperty[] Properties
        {
            get
            {
                if (properties == null)
                {
                    // The cast holds because CreateProperty produced every element; the typed
                    // array is built on first read and reused.
                    properties = base.Properties.Cast<MysqlSyncEntityProperty>().ToArray();
                }
                return properties;
            }
        }

    }

    public class MysqlSyncEntityProperty : SyncEntityProperty
    {
        public MysqlSyncEntityProperty(PropertyInfo pi)
            : base(pi)
        {
            // UnderlyingType unwraps Nullable, so bool? also lands here; this check comes before
            // the enum test and the string fallback.
            if (UnderlyingType == typeof(bool))
            {
                this.Writer = BoolFormatter.Instance;
                return;
            }
            if (IsEnumOrNullableEnum(pi.PropertyType))
            {
                this.Writer = EnumFormatter.Instance;
                return;
            }
            this.Writer = CsvFormatter.Instance;
        }

        public IMysqlPropertyFormatter Writer { get; private set; }
    }

    class CsvFormatter : IMysqlPropertyFormatter
    {

        public static CsvFormatter Instance { get { return inst; } }


        private static CsvFormatter inst = new CsvFormatter();

        public CsvFormatter()
        {
        }

        /// <summary>
        /// 写入带有非安全字符的字符串参数，’和:,等字符
        /// </summary>
        public virtual void Write(SyncEntityProperty p, StringBuilder sb, object v)
        {
            if (v == null)
            {
                sb.Append("NULL");
                return;
            }
            this.Format(p, sb, v);
        }

        protected virtual void Format(SyncEntityProperty p, StringBuilder sb, object v)
        {
            // Wraps ToString() in double quotes. Backslashes and quotes inside the value are escaped.
            sb.Append('"');
            // Backslashes are doubled first so the escapes added for quotes are not doubled again;
            // e.g. a"b\c is written as "a\"b\\c".
            sb.Append(v.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'"));
            sb.Append('"');
        }
    }

    class BoolFormatter : CsvFormatter
    {
        public static BoolFormatter Instance { get { return inst; } }

        private static BoolFormatter inst = new BoolFormatter();

        private BoolFormatter() { }

        protected override void Format(SyncEntityProperty p, StringBuilder sb, object v)
        {
            sb.Append((bool)v ? 1 : 0);
        }
    }

    class EnumFormatter : CsvFormatter
    {
        public static EnumFormatter Instance { get { return inst; } }

        private static EnumFormatter inst = new EnumFormatter();

        private EnumFormatter() { }

        protected override void Format(SyncEntityProperty p, StringBuilder sb, object v)
        {
            // Converts to the enum's integral type, so a member backed by 2 is written as the bare
            // number 2.
            var v2 = Convert.ChangeType(v, p.UnderlyingType);
            sb.Append(v2);
        }
    }
}
