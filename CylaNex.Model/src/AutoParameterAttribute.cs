using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 自动创建特性类的参数特性
    /// </summary>
    public class AutoParameterAttribute : Attribute
    {
        /// <summary>
        /// 参数的值
        /// </summary>
        public string Parameters { get; set; }
    }
}
