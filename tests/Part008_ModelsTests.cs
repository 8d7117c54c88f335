using System;
using System.Linq;
using Ixdenex.MiddleWare.Models;
using Xunit;

namespace Store.Tests
{
    public class Part008_ModelsTests
    {
        // The upgrade service (010 FileUpgradeService) lists the provider's files and then asks for
        // each by name and publish time.
        [Fact]
        public void Upgrade_provider_serves_first_list_then_stamps_the_second_once_and_finds_by_name_and_time()
        {
            var provider = new FileUpgradeDataProvider();

            PublishedFile[] first = provider.GetAllPublishedFiles().ToArray();
            Assert.Equal(5, first.Length);
            Assert.All(first, f => Assert.Equal(new DateTime(2020, 1, 1), f.PublishTime));

            provider.Switch();
            PublishedFile[] second = provider.GetAllPublishedFiles().ToArray();
            PublishedFile[] again = provider.GetAllPublishedFiles().ToArray();
            Assert.Equal(6, second.Length);
            PublishedFile ssl = second.Single(f => f.FileName == "Frameworks/libssl.dylib");
            Assert.NotEqual(DateTime.MinValue, ssl.PublishTime);
            Assert.Equal(ssl.PublishTime, again.Single(f => f.FileName == ssl.FileName).PublishTime);

            // The packaged binaries are not embedded here: a listed file reads as null, while a
            // time that does not match the listing is not found at all.
            Assert.Null(provider.GetFile(ssl.FileName, ssl.PublishTime));
            Assert.Throws<InvalidOperationException>(() => provider.GetFile(ssl.FileName, ssl.PublishTime.AddSeconds(1)));
        }
    }
}
