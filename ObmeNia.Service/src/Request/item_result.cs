namespace ObmeNia.Service.Request
{
    /// <summary>
    /// An item as the item query answers it.
    /// </summary>
    public class item_result
    {
    }
}
