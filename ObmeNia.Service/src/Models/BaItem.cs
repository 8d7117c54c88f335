namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Item row of the store database (ba_item).
    /// </summary>
    public class BaItem
    {
    }
}
