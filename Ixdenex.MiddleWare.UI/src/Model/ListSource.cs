namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// A name/value pair for combo boxes and lists (branches, package types, VIP types ...): Name or
    /// Text is shown, Value is kept.
    /// </summary>
    public class ListSource
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Text { get; set; }

        public string Key { get; set; }
    }
}
