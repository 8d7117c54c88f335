namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Base of the query requests: the system request with the page the caller asks for
    /// (page from 1, pageSize rows a page) and the row count a query finds.
    /// </summary>
    public abstract class base_achieve_request : base_request
    {
        public int page { get; set; } = 1;

        public int pageSize { get; set; } = 20;

        /// <summary>Rows the query found over all pages; set by the request's query.</summary>
        protected int totalCount { get; set; }
    }
}
