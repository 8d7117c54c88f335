namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Default values of a new item of a class, as dbo.p_q_default returns them (mapped from
    /// the row by column name).
    /// </summary>
    public class ItemDefault
    {
    }
}
