using System;

namespace GalriDex.Models
{
    /// <summary>
    /// 指定实参真实类型，以实现序列化时的多态
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public class ArgumentTypeAttribute : Attribute
    {
        /// <summary>
        /// 指定实参真实类型，以实现序列化时的多态
        /// </summary>
        /// <param name="realType">实参的真实类型</param>
        public ArgumentTypeAttribute(Type realType)
        {
            RealType = realType;
        }

        /// <summary>
        /// 实参的真实类型
        /// </summary>
        public Type RealType { get; }
    }

    /// <summary>
    /// 指定返回值真实类型，以实现序列化多态
    /// </summary>
    [AttributeUsage(AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = true)]
    public class ReturnTypeAttribute : Attribute
    {
        /// <summary>
        /// 指定返回值真实类型，以实现序列化多态
        /// </summary>
        /// <param name="realType">真实类型</param>
        public ReturnTypeAttribute(Type realType)
        {
            RealType = realType;
        }

        /// <summary>
        /// 真实类型，唯一一个属性
        /// </summary>
        public Type RealType { get; }
    }
}
