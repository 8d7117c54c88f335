using System.Collections.Generic;
using System.IO;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    /// <summary>
    /// remoting 参数的结构
    /// </summary>
    public interface IParameterContainer
    {
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <returns></returns>
        Dictionary<string,ParameterInfo> GetParameters();
        /// <summary>
        /// 串行化输出参数
        /// </summary>
        /// <param name="ms">处理对象</param>
        void SerializeOutputs(MemoryStream ms);
        /// <summary>
        /// 反串行化输出参数
        /// </summary>
        /// <param name="ms"></param>
        void DeserializeOutputs(MemoryStream ms);
        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        byte[] Serialize();
        /// <summary>
        /// 参数Count
        /// </summary>
        /// <returns></returns>
        int GetCount();

    }
    /// <summary>
    /// 参数类型枚举
    /// </summary>
    internal enum ObjectType:short
    {
        /// <summary>
        /// 不支持
        /// </summary>
        NotSupport=0,
        /// <summary>
        /// guid
        /// </summary>
        Guid=1,
        /// <summary>
        /// 数组
        /// </summary>
        BytesArray=2,
        /// <summary>
        /// 空可以
        /// </summary>
        NullableValueType=3
    }
}
