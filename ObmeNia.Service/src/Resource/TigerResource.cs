namespace ObmeNia.Service.Resource
{
    /// <summary>Texts of the item selection request.</summary>
    public static class TigerResource
    {
        public const string wrong_time_format = "wrong time format";
        public const string select_item_request_error = "select_item_request";
    }
}
