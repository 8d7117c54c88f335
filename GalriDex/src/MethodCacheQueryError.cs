namespace GalriDex
{
    /// <summary>
    /// 方法缓存查询错误类型
    /// </summary>
    public enum MethodCacheQueryError
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 接口未找到
        /// </summary>
        InterfaceNotFound,
        /// <summary>
        /// 方法未找到
        /// </summary>
        MethodNotFound,
        /// <summary>
        /// 只允许json调用
        /// </summary>
        MethodOnlyAllowJsonInvoke
    }
}
