namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Receipt paper widths of the text printouts (PrintUtil gives each its characters a line);
    /// _58mm and _80mm are the same widths under the names print_content_request uses.
    /// </summary>
    public enum PaperType
    {
        P58mm,
        P76mm,
        P80mm,
        _58mm = P58mm,
        _80mm = P80mm
    }
}
