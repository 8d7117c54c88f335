using System.Text;

namespace Tiger.Priter.POSPrinter
{
    /// <summary>
    /// A receipt printer that prints into text: the lines a report prints are gathered and
    /// handed back as one text.
    /// </summary>
    public class TextPrinter
    {
        private readonly StringBuilder text = new StringBuilder();

        public void PrintLine(string line)
        {
            text.AppendLine(line);
        }

        public string Text
        {
            get { return text.ToString(); }
        }
    }
}
