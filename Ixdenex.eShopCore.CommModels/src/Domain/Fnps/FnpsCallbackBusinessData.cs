/*
 * Pairs a callback business type string with its param payload, which is declared as
 * FnpsOrderStatusBusinessData whatever callback_business_type holds.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsCallbackBusinessData 
    {
        /// <summary>
        ///  callback_business_type表示不同的业务类型
        /// </summary>
        public string callback_business_type { get; set; }
        /// <summary>
        /// 根据callback_business_type的不同，有不同的定义
        /// </summary>
        public FnpsOrderStatusBusinessData param { get; set; }
    }
}
