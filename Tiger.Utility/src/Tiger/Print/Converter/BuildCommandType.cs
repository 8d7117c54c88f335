namespace Tiger.Print.Converter
{
    /// <summary>
    /// What TicketDesignerHelper.BitmapConvertToPrintCommand returns: DirectImage the label as a
    /// PNG file, Compressed the raster command gzip-compressed, any other the ESC/POS raster
    /// command (GS v 0) itself.
    /// </summary>
    public enum BuildCommandType
    {
        Normal,
        Compressed,
        PrinterCommand,
        DirectImage,
        Ticket,
        BarTender
    }
}
