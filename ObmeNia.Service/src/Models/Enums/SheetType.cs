namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Sheet (document) kinds, named as the sheet_type column holds them.
    /// </summary>
    public enum SheetType
    {
        PO,
        PI,
        PPI,
        IO,
        RI,
        RO,
        SO,
        SS,
        GO,
        AP
    }
}
