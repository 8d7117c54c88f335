namespace Ixdenex.MiddleWare.UI.Action.Hiboos
{
    /// <summary>
    /// Option names of the Hiboos (嗨啵) link.
    /// </summary>
    internal static class StrUtils
    {
        /// <summary>
        /// The option that marks the link as open: the settings editor writes it as
        /// AppendPrefix("is_opend") when it saves (HiboosConfigEditor).
        /// </summary>
        public const string HIBOOS_ENABLED = "Hiboos.is_opend";
    }
}
