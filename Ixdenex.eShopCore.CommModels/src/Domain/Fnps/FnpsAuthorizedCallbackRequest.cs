/*
 * Plain string holder for the code, merchant_id, scope and state fields of an Fnps authorization
 * callback.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsAuthorizedCallbackRequest
    {
        public string code { get; set; }

        public string merchant_id { get; set; }

        public string scope { get; set; }

        public string state { get; set; }
    }
}
