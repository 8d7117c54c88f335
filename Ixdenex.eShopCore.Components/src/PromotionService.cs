/*
 * Builds the system stored-recharge scheme for the front end from the fixed scheme number and the
 * detail ids held in GlobalOptions.
 */
using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;

namespace Ixdenex.eShopCore.Components
{
    public static class PromotionService
    {
        public static FrontEndStoredRechargeScheme GetSystemStoredRechargeScheme(bool disable_custom_recharge = false)
        {
            var r = new FrontEndStoredRechargeScheme
            {
                SchemeNo = "8a0dfbb0f43f4776920671eb00000000",
                SystemSchemeNo = disable_custom_recharge ? "" : "8a0dfbb0f43f4776920671eb00000000",
                Details = new List<FrontEndStoredRechargeSchemeDetail>(),
            };
            // When custom recharge is disabled, SystemSchemeNo is empty and Details stays empty.
            // Otherwise each GlobalOptions pair adds one detail, with the key as Id and the value
            // as RechargeAmount.
            if (!disable_custom_recharge)
            {
                foreach (var item in GlobalOptions.SystemStoredRechargeShememDetailIds)
                {
                    r.Details.Add(new FrontEndStoredRechargeSchemeDetail { Id = item.Key, RechargeAmount = item.Value });
                }
            }
            return r;
        }
    }
}
