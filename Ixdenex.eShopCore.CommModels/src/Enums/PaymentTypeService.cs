/*
 * Maps payment types to an index and says whether a payment type is a prepayment, using two fixed
 * static tables.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 付款类型服务
    /// </summary>
    public static class PaymentTypeService
    {
        /// <summary>
        /// Coupon, SavingCard and WechatMini map to 1, 2 and 3.
        /// </summary>
        private static Dictionary<PaymentType, int> dic = new Dictionary<PaymentType, int>
        {
            { PaymentType.Coupon, 1 },
            { PaymentType.SavingCard, 2 },
            { PaymentType.WechatMini, 3 },
        };
        /// <summary>
        /// Prepayment types; the list holds WechatMini alone.
        /// </summary>
        private static List<PaymentType> prepayments = new List<PaymentType>
        {
            PaymentType.WechatMini
        };

        /// <summary>
        /// 获取付款类型索引
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int GetPaymentIndex(PaymentType type)
        {
            int index;
            if (dic.TryGetValue(type, out index))
            {
                return index;
            }
            // A type missing from the table gets 1, the same index as Coupon. For example, any
            // type other than the three mapped ones returns 1.
            return 1;
        }
        /// <summary>
        /// 检查是是否付款类型是预付款
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CheckPrepayment(PaymentType type)
        {
            // True only for types in the prepayment list, so WechatMini gives true and Coupon
            // gives false.
            return prepayments.Contains(type);
        }
    }
}
