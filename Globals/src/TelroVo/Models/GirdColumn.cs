namespace TelroVo.Models
{
    /// <summary>
    /// Plain settings holder for one grid column. It does no checking, so any value is stored as
    /// given and the grid that reads it decides what is valid.
    /// </summary>
    public class GirdColumn
    {

        private string columnName;
        /// <summary>
        /// Grid column name
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        /// <summary>
        /// Stored as a bare int, not an enum, so codes outside 1 to 6 are accepted without error.
        /// </summary>
        private int columnType;
        /// <summary>
        /// Column Type 1.Data, 2.Summary, 3.HBandGrid, 4.HBandChild, 5.HBandSummary, 6.HVBandMerge
        /// </summary>
        public int ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }
        private string columnCaption;
        /// <summary>
        /// Caption of the Column for display
        /// </summary>
        public string ColumnCaption
        {
            get { return columnCaption; }
            set { columnCaption = value; }
        }
        private int columnWidth;
        /// <summary>
        /// Width of the column
        /// </summary>
        public int ColumnWidth
        {
            get { return columnWidth; }
            set { columnWidth = value; }
        }
        private bool columnVisible;
        /// <summary>
        /// Column visibility
        /// </summary>
        public bool ColumnVisible
        {
            get { return columnVisible; }
            set { columnVisible = value; }
        }
        private string formatString;
        /// <summary>
        /// Formatting string like #,##0.00 etc..,
        /// </summary>
        public string FormatString
        {
            get { return formatString; }
            set { formatString = value; }
        }
        private System.Drawing.Color columnBackColor;
        /// <summary>
        /// Background color of the column
        /// </summary>
        public System.Drawing.Color ColumnBackColor
        {
            get { return columnBackColor; }
            set { columnBackColor = value; }
        }
        /// <summary>
        /// Stored as a bare int with no range check, so it is up to the grid reading it to
        /// interpret the code.
        /// </summary>
        private int aggregateFunction;
        /// <summary>
        /// Aggregate Function
        /// </summary>
        public int AggregateFunction
        {
            get { return aggregateFunction; }
            set { aggregateFunction = value; }
        }
        /// <summary>
        /// Nullable so that "not set" can be told apart from every real alignment value.
        /// </summary>
        private System.Drawing.ContentAlignment? textAlign;
        /// <summary>
        /// Null as default
        /// </summary>
        public System.Drawing.ContentAlignment? TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; }
        }
        private bool showHeader;
        /// <summary>
        /// Sets/Gets whether header is displayed
        /// </summary>
        public bool ShowHeader
        {
            get { return showHeader; }
            set { showHeader = value; }
        }
        /// <summary>
        /// Together with ChildColIndex and ChildSpanCol, this is only meaningful for sub header
        /// columns and is ignored for other column types.
        /// </summary>
        private int childRowIndex;
        /// <summary>
        /// used only for Sub Header, Sets /Gets rowIndex of Master grid
        /// </summary>
        public int ChildRowIndex
        {
            get { return childRowIndex; }
            set { childRowIndex = value; }
        }
        private int childColIndex;
        /// <summary>
        /// used only for Sub Header, Sets /Gets columnIndex of Master grid
        /// </summary>
        public int ChildColIndex
        {
            get { return childColIndex; }
            set { childColIndex = value; }
        }
        /// <summary>
        /// Starts at 0 explicitly, matching the documented default span for sub header columns.
        /// </summary>
        private int childSpanCol = 0;
        /// <summary>
        /// used only for Sub Header, Sets /Gets the no.of column span of Master grid, default = 0
        /// </summary>
        public int ChildSpanCol
        {
            get { return childSpanCol; }
            set { childSpanCol = value; }
        }
        /// <summary>
        /// Columns start visible with their header shown, so callers only set these when hiding.
        /// The other ints start at 0, the colour at Color.Empty and TextAlign at null.
        /// </summary>
        public GirdColumn()
        {
            ColumnVisible = true;
            showHeader = true;
        }

    }
}
