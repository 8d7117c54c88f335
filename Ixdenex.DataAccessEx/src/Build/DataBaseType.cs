namespace Ixdenex.DataAccessEx.Build
{
    /// <summary>
    /// Column type names as UFieldInfo.DataType holds them.
    /// </summary>
    public static class DataBaseType
    {
        public const string Int = "int";
    }
}
