namespace GalriDex
{
    /// <summary>
    /// 远程端容量模式
    /// </summary>
    public enum RemoteCapicityFlag
    {
        /// <summary>
        /// 未知模式
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// 通讯数据为默认4k大小前的模式，通讯中会自动扩容提高效率
        /// </summary>
        False = 0,

        /// <summary>
        /// 明确指定了默认容量大小，相当于protobuf文件中各字段的指定的大小定义，可以提前动态扩容从而提高通讯性能
        /// </summary>
        True = 1
    }
}
