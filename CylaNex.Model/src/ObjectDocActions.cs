namespace CylaNex.Model
{
    /// <summary>
    /// 文档字体大小的取值（ObjectDocAttribute 的 fontSize）
    /// </summary>
    public static class ObjectDocActions
    {
        /// <summary>
        /// 必录项：按字段说明的字体大小显示
        /// </summary>
        public const int INDISPENSABLE = 18;
    }
}
