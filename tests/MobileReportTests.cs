/*
 * Checks that a channel token's semicolon-separated text parses back to the same fields, and that
 * text with too many fields, a non-numeric first field or nothing at all is refused.
 */
using Ixdenex.Abstracts;
using Ixdenex.MobileReport.ClientModels;
using Xunit;

namespace Store.Tests
{
    public class MobileReportTests
    {
        [Fact]
        public void Channel_token_text_round_trips_and_rejects_malformed_text()
        {
            var token = new ChannelToken("tenant-9") { SystemType = SystemType.tigerv29, SaasFlag = true, IsSingleTenant = false, Extra = "x" };
            var text = token.ToString();
            // Five fields in order: system type, the two flags as 1 and 0, tenant key, extra.
            Assert.Equal("14;1;0;tenant-9;x", text);

            Assert.True(ChannelToken.TryParse(text, out var parsed));
            Assert.Equal(SystemType.tigerv29, parsed.SystemType);
            Assert.True(parsed.SaasFlag);
            Assert.False(parsed.IsSingleTenant);
            Assert.Equal("tenant-9", parsed.TenantKey);
            Assert.Equal("x", parsed.Extra);

            Assert.False(ChannelToken.TryParse("14;1;0;a;b;c", out _));
            Assert.False(ChannelToken.TryParse("tiger;1;0;a;b", out _));
            Assert.False(ChannelToken.TryParse("", out _));
        }
    }
}
