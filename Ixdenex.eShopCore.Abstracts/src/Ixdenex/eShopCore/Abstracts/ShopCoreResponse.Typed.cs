/*
 * Adds a typed Data payload to the base response; the code and message still go to the base
 * constructor, and only the three-argument constructor sets Data.
 */
using Ixdenex.Abstracts;

namespace Ixdenex.eShopCore.Abstracts
{
    public class ShopCoreResponse<TResult> : ShopCoreResponse
    {
        
        public ShopCoreResponse(ShopCoreResponseType code, TResult data, string msg)
            :base(code,msg)
        {
            this.Data = data;
        }
        /// <summary>
        /// Data is left at default(TResult), for example null for reference types.
        /// </summary>
        public ShopCoreResponse(ShopCoreResponseType code, string msg)
            :base(code,msg)
        {

        }

        public ShopCoreResponse():base()
        { }
        public TResult Data { get; set; }
    }
}
