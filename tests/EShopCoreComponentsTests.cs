/*
 * Checks two static services. TenantVersionService maps a product number to an edition flag,
 * builds tenant keys and answers scope checks. OptionService turns stored option strings into
 * typed front-end values and builds option records.
 */
using System;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Components;
using Xunit;

namespace Store.Tests
{
    public class EShopCoreComponentsTests
    {
        [Fact]
        public void ProductNumberGivesEditionTenantKeyAndScope()
        {
            // "0306" gives the wholesale edition, which turns key "123" into "P123" and passes
            // only the wholesale scope check. "0311" prefixes "Y" instead, and the three-digit
            // "301" throws.
            var wholesale = TenantVersionService.GetVersionFlag("0306");
            Assert.Equal(VersionFlag.TigerEshopWholesale, wholesale);
            Assert.Equal("P123", TenantVersionService.GetValidTenantKey(wholesale, "123"));
            Assert.True(TenantVersionService.VerifyVersion(VerifyVersionType.WholesaleCore, wholesale));
            Assert.False(TenantVersionService.VerifyVersion(VerifyVersionType.ShopCore, wholesale));
            Assert.Equal("Y9", TenantVersionService.GetValidTenantKey(TenantVersionService.GetVersionFlag("0311"), "9"));
            Assert.Throws<NotSupportedException>(() => TenantVersionService.GetVersionFlag("301"));
        }

        [Fact]
        public void StoredOptionValuesBecomeFrontEndValues()
        {
            // Empty stored value falls back to the option's default; arrays are stored as JSON.
            Assert.Equal(24, OptionService.GetFrontEndOption(OptionKeys.SysBasicsClosePeriodIfOrderNotPay, "").Value);
            Assert.Equal(true, OptionService.GetFrontEndOption(OptionKeys.SysBasicsOrderAutoConfirm, "True").Value);
            // A null stored value also yields the default, here the array {0, 3}.
            Assert.Equal(new[] { 0, 3 }, OptionService.GetFrontEndOpiontValue<int[]>(OptionKeys.SysVipValidateFields, null));
            // The requested type must match the option's own value type: asking for long on the
            // option whose value is the int 24 throws.
            Assert.Throws<NotSupportedException>(() => OptionService.GetFrontEndOpiontValue<long>(OptionKeys.SysBasicsClosePeriodIfOrderNotPay, "5"));

            // The record's OptVal is "24", the default seen above, not "1001". GetKey gives the
            // option's snake-case storage key.
            var option = OptionService.CreateOption("T1", OptionKeys.SysBasicsClosePeriodIfOrderNotPay, "1001");
            Assert.Equal("24", option.OptVal);
            Assert.Equal(OptionType.Basics, option.OptType);
            Assert.Equal("sys_basics_orderclose_period_notpay", option.GetKey());
        }
    }
}
