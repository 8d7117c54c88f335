/*
 * Reflects a type's public properties into an array of SyncEntityProperty descriptors. Each
 * descriptor holds the PropertyInfo, a fast accessor, the type left after unwrapping Nullable and
 * enum, and an enum flag. Subclasses change the descriptor kind by overriding CreateProperty,
 * which the constructor calls once per property in the order GetProperties returns them.
 */
using System;
using System.Reflection;
using Ixdenex.Abstracts.Reflection;

namespace Ixdenex.eShopCore.Abstracts.DbBatchTools
{
    /// <summary>
    /// 基于文本参数的同步对象访问类
    /// </summary>
    public abstract class SyncEntityAccessor
    {

        public SyncEntityAccessor(Type type)
        {


            this.Type = type;
            var pis = type.GetProperties();
            Properties = new SyncEntityProperty[pis.Length];

            for (int i = 0; i < pis.Length; i++)
            {
                // This is a virtual call from the constructor: overrides run before the subclass
                // constructor body, so subclass fields are still unset.
                Properties[i] = CreateProperty(pis[i]);
            }
        }

        protected virtual SyncEntityProperty CreateProperty(PropertyInfo pi)
        {
            return new SyncEntityProperty(pi);
        }
        public Type Type { get; }
        public SyncEntityProperty[] Properties { get; }
    }

    public class SyncEntityProperty
    {
        public SyncEntityProperty(PropertyInfo pi)
        {
            this.Property = pi;
            this.Accessor = FastPropertyAccessor.GetPropertyAccessor(pi);
            this.UnderlyingType = GetUnderlyingType(pi.PropertyType);
            this.IsEnumOrNullableEnumType = IsEnumOrNullableEnum(pi.PropertyType);
        }
        public PropertyInfo Property { get; set; }
        public FastPropertyAccessor.IPropertyAccessor Accessor { get; set; }

        public Type UnderlyingType { get; private set; }

        public bool IsEnumOrNullableEnumType { get; private set; }

        /// <summary>
        /// 判断指定类型是否为可空类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsNullableType(Type type)
        {
            // True only for a closed Nullable<T>, e.g. int? but not int or string.
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        /// <summary>
        /// 如果type为可空类型,则解出可空类型中的类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type UnwrapNullableType(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (IsNullableType(type))
            {
                return type.GetGenericArguments()[0];
            }
            return type;
        }

        /// <summary>
        /// 获取指定类型的自身类型或者枚举类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type GetUnderlyingType(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            // Nullable is unwrapped before the enum check, so an enum backed by byte and its
            // nullable form both give byte; int? gives int, and string comes back unchanged.
            if (IsNullableType(type))
            {
                type = type.GetGenericArguments()[0];
            }
            if (type.IsEnum)
            {
                type = Enum.GetUnderlyingType(type);
            }
            return type;
        }

        public static bool IsEnumOrNullableEnum(Type type)
        {
            // Unlike UnwrapNullableType, this looks inside the wrapper, so both an enum and its
            // nullable form count.
            return type.IsEnum ||
                (IsNullableType(type) && type.GetGenericArguments()[0].IsEnum);
        }
    }

}
