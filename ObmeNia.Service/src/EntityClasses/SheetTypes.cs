namespace ObmeNia.Service.EntityClasses
{
    /// <summary>
    /// Sheet kinds of the print centre, passed to usp_print_sheet as their number.
    /// </summary>
    public enum SheetTypes
    {
        None,
        CG,
        RI,
        XS,
        PD,
        PO,
        IO,
        AP,
        CGTH,
        SS
    }
}
