/*
 * Pairs a downloaded byte payload with an integer Left count.
 */
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.Abstracts
{
    public struct DownloadResponse
    {
        public byte[] Data { get; set; }
        public int Left { get; set; }
    }
}
