/*
 * Execute returns fixed rates (sale 0.21, purchase 0.50) wrapped in a TigerResult as JSON; it
 * never reads class_no or the database.
 */
namespace ObmeNia.Service.Request
{
    public class q_cls_sale_price_rate_request :base_request, InterFace.IRequest
    {
        public string class_no { get; set; }

        public string Execute()
        {
            Globals.Result.TigerResult<object> result = new Globals.Result.TigerResult<object>(new { sale = 0.21m, purchase = 0.50m });
            return Newtonsoft.Json.JsonConvert.SerializeObject(result);
        }

        public string RequestName()
        {
            return "q_cls_sale_price_rate_request";
        }
    }
}
