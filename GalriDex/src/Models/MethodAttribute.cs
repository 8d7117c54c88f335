using System;

namespace GalriDex.Models
{
    /// <summary>
    /// 方法表示，用于指定方法的参数长度，指定了参数长度可以在传递数据时更加快，否则就读取参数长度再使用更大的内存块
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class MethodAttribute : Attribute
    {
        /// <summary>
        /// 请求数据包大小，未指定则需要读取才能确定内存大小
        /// </summary>
        public ContentSize RequestSize { get; set; }
        /// <summary>
        /// 响应数据包大小，未指定则需要读取才能确定内存大小
        /// </summary>
        public ContentSize ResponseSize { get; set; }
        /// <summary>
        /// 请求包是否开启压缩
        /// </summary>
        public bool CompressRequest { get; set; }
        /// <summary>
        /// 响应包是否开启压缩
        /// </summary>
        public bool CompressResponse { get; set; }
    }
}
