namespace BarcodeLib
{
    /// <summary>
    /// Stand-in: the barcode symbologies the price tag code chooses between.
    /// </summary>
    public enum TYPE
    {
        CODE39,
        CODE128,
        EAN13,
        EAN8,
        UPCA,
        UPCE
    }
}
