/*
 * Checks which value Tenant.ChannelToken returns: tenant_key when saas_flag is off, saas_server_id
 * when it is on, and an exception when it is on but the server id is null.
 */
using System;
using Ixdenex.ZenbeRia.DomainModels;
using Xunit;

namespace Store.Tests
{
    public class ZenbeRiaTests
    {
        [Fact]
        public void ChannelToken_IsTenantKeyWithoutSaas_ServerIdWithSaas_AndThrowsWithoutOne()
        {
            var tenant = new Tenant { tenant_key = "T001", saas_server_id = "S9" };
            Assert.Equal("T001", tenant.ChannelToken);

            tenant.saas_flag = true;
            Assert.Equal("S9", tenant.ChannelToken);

            tenant.saas_server_id = null;
            Assert.ThrowsAny<Exception>(() => tenant.ChannelToken);
        }
    }
}
