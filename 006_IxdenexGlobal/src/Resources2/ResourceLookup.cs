namespace Ixdenex.Global.Resources2
{
    /// <summary>
    /// Stand-in for the missing lookup of the strings this assembly keeps hidden (BarCodeHelper's
    /// messages, three SQL fragments of JsonTools.GetInsertSql). The hidden strings are not decoded
    /// here: each lookup answers an opaque marker naming the string's number, so error messages
    /// still arrive as text and nothing the maker hid is restored.
    /// </summary>
    internal static class ResourceLookup
    {
        internal static object HoWxXgoKb(int id)
        {
            return "<hidden string " + id + ">";
        }
    }
}
