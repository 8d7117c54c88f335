using System.Collections.Generic;

namespace Tiger.Report.Design.Model
{
    /// <summary>
    /// A report (receipt) template as it is stored: its id and name, the designer's JSON and
    /// source, and the panels read from the JSON.
    /// </summary>
    public class ReportTemplate
    {
        public int RId { get; set; }

        public string TemplateName { get; set; }

        public string DataJson { get; set; }

        public string SourceXML { get; set; }

        public List<ReportPanelData> Panels { get; set; }
    }
}
