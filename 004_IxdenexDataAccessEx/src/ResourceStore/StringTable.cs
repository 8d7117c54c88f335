namespace Ixdenex.DataAccessEx.ResourceStore
{
    /// <summary>
    /// Stand-in for the missing lookup of the strings this assembly keeps hidden (two SQL
    /// fragments of EntityRelation). The hidden strings are not decoded here: each lookup answers
    /// an opaque marker naming the string's number, so nothing the maker hid is restored.
    /// </summary>
    internal static class StringTable
    {
        internal static object HoWxXgoKb(int id)
        {
            return "<hidden string " + id + ">";
        }
    }
}
