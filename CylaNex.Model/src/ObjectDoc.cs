namespace CylaNex.Model
{
    /// <summary>
    /// 文档说明特性命名参数用的取值（[ObjectDoc(Type = ObjectDoc.InfoType.@string, ...)]）
    /// </summary>
    public static class ObjectDoc
    {
        /// <summary>
        /// 文档中显示的类型名
        /// </summary>
        public static class InfoType
        {
            /// <summary>
            /// These are constants so they can be passed as attribute named arguments. The text is
            /// the type name shown in the documentation.
            /// </summary>
            public const string @class = "class";
            public const string @string = "string";
            public const string @decimal = "decimal";
            public const string @int = "int";
        }
    }
}
