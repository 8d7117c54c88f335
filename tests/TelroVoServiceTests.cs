/*
 * Exercises EntryServiceFactory, which supplies an implementation for each service interface,
 * keeps one instance per interface, and lets a registered instance stand in for it until
 * ResetService. The database test checks the ready state before and after InitDatabase, and the
 * data source that DbConfig.FromParameters builds with and without a port.
 */
using System;
using System.Data.SqlClient;
using TelroVo.Service;
using TelroVo.Service.Services;
using Xunit;

namespace Store.Tests
{
    public class TelroVoServiceTests
    {
        [Fact]
        public void Factory_FindsServicesByAttribute_AndKeepsOneInstance()
        {
            var factory = EntryServiceFactory.Instance;

            IBusinessService first = factory.GetService<IBusinessService>();
            Assert.IsType<BusinessService>(first);
            // The second lookup returns the same object, because the factory keeps one instance
            // per interface.
            Assert.Same(first, factory.GetService<IBusinessService>());
            Assert.IsType<CalcPriceService>(factory.GetService<ICalcPriceService>());

            var time = first.PostTime();
            Assert.True(time.Succed);
            Assert.True(DateTime.TryParse(time.Data, out _));

            // An interface the factory has no implementation for throws InvalidOperationException
            // instead of returning null.
            Assert.Throws<InvalidOperationException>(() => factory.GetService<IDisposable>());
        }

        [Fact]
        public void Factory_RegisteredInstanceWins_UntilReset()
        {
            var factory = EntryServiceFactory.CreateNew();
            var mine = new BusinessService();

            factory.RegisterService<IBusinessService>(mine);
            // The factory from CreateNew shares registrations with Instance: what is registered
            // through one is returned by the other.
            Assert.Same(mine, EntryServiceFactory.Instance.GetService<IBusinessService>());

            // After the reset, the factory builds a new BusinessService instead of returning the
            // registered one.
            factory.ResetService<IBusinessService>();
            IBusinessService fresh = factory.GetService<IBusinessService>();
            Assert.IsType<BusinessService>(fresh);
            Assert.NotSame(mine, fresh);
        }

        [Fact]
        public void BusinessService_NeedsInitialisedDatabase_AndReportsUnreachableServer()
        {
            var factory = EntryServiceFactory.Instance;
            IBusinessService service = factory.GetService<IBusinessService>();

            // Instance is shared between tests and may already be initialised, so the not-ready
            // checks run only when it is not.
            if (!factory.IsReady())
            {
                Assert.Throws<NotSupportedException>(() => service.GetShop("c", "1001"));
                Assert.False(factory.TestConnection(out string notReady));
                Assert.False(string.IsNullOrEmpty(notReady));
            }
            Assert.Throws<ArgumentException>(() => factory.InitDatabase(""));

            int port = TestSupport.FreePort();
            DbConfig config = DbConfig.FromParameters("127.0.0.1", "store", "sa", "pw", port);
            Assert.Contains("127.0.0.1," + port, config.ConnectionString);
            Assert.Contains("store", new SqlConnectionStringBuilder(DbConfig.FromParameters("h", "store", "u", "p").ConnectionString).InitialCatalog);
            Assert.Equal("h", new SqlConnectionStringBuilder(DbConfig.FromParameters("h", "store", "u", "p").ConnectionString).DataSource);

            // A refused port fails at once; the short timeout only bounds Mono's connect retries.
            factory.InitDatabase(config.ConnectionString.Replace("Connect Timeout=30", "Connect Timeout=3"));
            // IsReady only shows that InitDatabase accepted a string: TestConnection still fails
            // against the unused port.
            Assert.True(factory.IsReady());
            Assert.False(factory.TestConnection(out string error));
            Assert.False(string.IsNullOrEmpty(error));
            Assert.ThrowsAny<Exception>(() => service.GetShop("c", "1001"));
        }
    }
}
