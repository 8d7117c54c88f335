using System.Threading.Tasks;

namespace GalriDex
{
    /// <summary>
    /// 本地服务
    /// </summary>
    public interface ILocalService
    {
        /// <summary>
        /// json调用
        /// </summary>
        /// <param name="typeName">接口类型名</param>
        /// <param name="methodName">方法名称</param>
        /// <param name="json">json字符串实参</param>
        Task<InvokeJsonResponse> InvokeJsonAsync(string typeName, string methodName, string json);

        /// <summary>
        /// 获取指定类型实例
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        T GetService<T>();
    }
}
