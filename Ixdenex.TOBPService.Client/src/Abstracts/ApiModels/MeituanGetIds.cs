/*
 * Data shapes for a paged order-id query: the request carries a store code, a millisecond time
 * window, a cursor and optional statuses, and the response returns ids with statuses, the next
 * cursor with a more-data flag, and errors.
 */
namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    public class GetOrderIdByPageResponse
    {
        /// <summary>
        /// Nullable, so a reply that omits the result code stays null instead of reading as 0.
        /// </summary>
        public int? result_code { get; set; }
        public OrderIdResponseItem[] success_list { get; set; }
        public OrderIdResponseVernier success_map { get; set; }
        public GetOrderIdError[] error_list { get; set; }
    }

    public class GetOrderIdError
    {
        public string msg { get; set; }
        public int code { get; set; }
    }

    public class OrderIdResponseItem
    {
        public string order_id { get; set; }
        public int status { get; set; }
    }

    public class OrderIdResponseVernier
    {
        public string vernier { get; set; }
        public int has_more { get; set; }
    }

    public class GetOrderIdByPageRequest
    {
        public string app_poi_code { get; set; }
        public long start_time { get; set; }
        public long end_time { get; set; }
        public string vernier { get; set; }
        public string status_list { get; set; }
    }
}
