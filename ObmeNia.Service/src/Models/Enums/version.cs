namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Licensed editions, written into license.edition.
    /// </summary>
    public enum version
    {
        WarehouseOperator_W56,
        Sale_W57,
        Distribution_W58
    }
}
