using System.Collections.Generic;
using Tiger.Priter.POSPrinter;
using Tiger.Report.Design.Model;

namespace Tiger.Report.Print
{
    /// <summary>
    /// Stand-in for the maker's report engine: prints a template's panels to the POS printer,
    /// line by line, each "[field]" replaced by the data source's value.
    /// </summary>
    public class ReportPrint
    {
        public List<ReportPanelData> Items { get; set; }

        public Dictionary<string, object> DataSource { get; set; }

        public TextPrinter POSPrinter { get; set; }

        /// <summary>Prints the report; buff receives the printer's text.</summary>
        public void Print(string printerName, ref string buff)
        {
            var printer = POSPrinter ?? new TextPrinter();
            foreach (var panel in Items ?? new List<ReportPanelData>())
            {
                foreach (var line in panel.Lines ?? new List<string>())
                {
                    string text = line;
                    if (DataSource != null)
                    {
                        foreach (var pair in DataSource)
                        {
                            text = text.Replace("[" + pair.Key + "]", pair.Value == null ? "" : pair.Value.ToString());
                        }
                    }
                    printer.PrintLine(text);
                }
            }
            buff = printer.Text;
        }
    }
}
