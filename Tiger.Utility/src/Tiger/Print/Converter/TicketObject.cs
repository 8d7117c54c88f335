using System.Drawing;

namespace Tiger.Print.Converter
{
    /// <summary>
    /// A finished label: its picture, its page size in millimetres, and how it is to be sent to
    /// the printer. The caller disposes Image.
    /// </summary>
    public class TicketObject
    {
        public Bitmap Image { get; set; }
        public float PageWidthMM { get; set; }
        public float PageHeightMM { get; set; }
        public PrinterMode PrinterMode { get; set; }
        public BuildCommandType CommandType { get; set; }
    }
}
