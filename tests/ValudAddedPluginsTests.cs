/*
 * Checks that the text written by a plug-in's ChannelToken is parsed back both by its own TryParse
 * and by the server-side ChannelToken, aliased ServerToken, so both agree on the tenant key and
 * the system type.
 */
using Ixdenex.Abstracts.ValudAddedPlugins;
using Xunit;
using ServerToken = Ixdenex.MobileReport.ClientModels.ChannelToken;

namespace Store.Tests
{
    public class ValudAddedPluginsTests
    {
        [Fact]
        public void PluginToken_IsReadBackByItselfAndByTheServersParser()
        {
            var token = new ChannelToken("TENANT01") { SaasFlag = false, SystemType = SystemType.eShopCore };
            string text = token.ToString();

            ChannelToken back;
            Assert.True(ChannelToken.TryParse(text, out back));
            Assert.Equal(SystemType.eShopCore, back.SystemType);
            Assert.False(back.SaasFlag);
            // SaasFlag false reads back as a single tenant.
            Assert.True(back.IsSingleTenant);
            Assert.Equal("TENANT01", back.TenantKey);

            ServerToken atServer;
            Assert.True(ServerToken.TryParse(text, out atServer));
            // The two SystemType enums are compared by their numbers.
            Assert.Equal((int)SystemType.eShopCore, (int)atServer.SystemType);
            Assert.Equal("TENANT01", atServer.TenantKey);
        }
    }
}
