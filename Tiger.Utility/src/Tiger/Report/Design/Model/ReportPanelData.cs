using System.Collections.Generic;

namespace Tiger.Report.Design.Model
{
    /// <summary>
    /// One panel (band) of a report template: its text lines, in which "[field]" stands for a
    /// value of the report's data source.
    /// </summary>
    public class ReportPanelData
    {
        public List<string> Lines { get; set; }
    }
}
