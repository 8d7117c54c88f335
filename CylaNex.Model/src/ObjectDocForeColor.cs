namespace CylaNex.Model
{
    /// <summary>
    /// 生成文档后字体的颜色（ObjectDocAttribute 的 fontColor）
    /// </summary>
    public static class ObjectDocForeColor
    {
        public const string Black = "Black";
        public const string Blue = "Blue";
    }
}
