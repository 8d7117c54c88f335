/*
 * Fnps response envelope of sign, code, msg, apiCode and apiMsg, with business_data left as an
 * unparsed string.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsReturnResponse
    {
        public string sign { get; set; }

        public string code { get; set; }

        public string msg { get; set; }

        public string apiCode { get; set; }

        public string apiMsg { get; set; }

        public string business_data { get; set; }
    }
}
