using Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer;
using Xunit;

namespace Store.Tests
{
    /// <summary>The scale price-change TCP server's (BalanceService) signature rule.</summary>
    public class Part010_ScaleServerTests
    {
        [Fact]
        public void Signature_is_crc32_mpeg2_of_the_hex_text()
        {
            // The standard check value of CRC-32/MPEG-2 for "123456789".
            Assert.Equal("0376E6E7", Crc32.CRC32_MPEG_2_Str("313233343536373839"));
            Assert.Equal("FFFFFFFF", Crc32.CRC32_MPEG_2_Str(""));
        }
    }
}
