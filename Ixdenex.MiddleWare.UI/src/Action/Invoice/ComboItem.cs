namespace Ixdenex.MiddleWare.UI.Action.Invoice
{
    /// <summary>
    /// One entry of a combo box bound through DisplayMember "Text" and ValueMember "Value".
    /// </summary>
    public class ComboItem<TText, TValue>
    {
        public ComboItem(TText text, TValue value)
        {
            Text = text;
            Value = value;
        }

        public TText Text { get; private set; }

        public TValue Value { get; private set; }
    }
}
