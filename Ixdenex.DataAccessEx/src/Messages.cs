namespace Ixdenex.DataAccessEx
{
    /// <summary>
    /// Error texts of MsSqlHelper.
    /// </summary>
    internal static class Messages
    {
        internal const string ParameterMatching = "Parameter count does not match Parameter Value count.";
    }
}
