namespace Tiger.Print.Converter
{
    /// <summary>
    /// The printer a label is built for. Every mode takes the same ESC/POS raster image.
    /// </summary>
    public enum PrinterMode
    {
        Windous_58,
        Linux_2Inch,
        POS58,
        SunmiR2,
        gprinter,
        fudo
    }
}
