/*
 * Round-trip and failure tests for ZipHelper: GZip output must start with the GZip magic byte and
 * decompress back to the input.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Globals;
using Xunit;

namespace Store.Tests
{
    public class GlobalsTests
    {
        [Fact]
        public void GZipCompression_RoundTripsJsonBytes()
        {
            byte[] json = Encoding.UTF8.GetBytes("{\"branch_no\":\"0001\",\"name\":\"门店\"}");

            byte[] packed = ZipHelper.GZipCompression(json, CompressionMode.Compress);
            byte[] unpacked = ZipHelper.GZipCompression(packed, CompressionMode.Decompress);

            // 0x1f is the first byte of the GZip header magic number.
            Assert.Equal(0x1f, packed[0]);
            Assert.Equal(json, unpacked);
        }

        [Fact]
        public void CorruptInput_DeflateGivesNull_GZipThrows()
        {
            byte[] garbage = { 0xff, 0xfe, 0xfd, 0xfc, 0x00, 0x01 };

            // On undecodable input the deflate helper returns null, while the GZip helper throws;
            // arbitrary bytes still round-trip through deflate.
            Assert.Null(ZipHelper.Compression(garbage, CompressionMode.Decompress));
            Assert.ThrowsAny<Exception>(() => ZipHelper.GZipCompression(garbage, CompressionMode.Decompress));
            Assert.Equal(garbage, ZipHelper.Compression(ZipHelper.Compression(garbage, CompressionMode.Compress), CompressionMode.Decompress));
        }
    }
}
