/*
 * Reports whether an upload completed and which sync object types errored.
 */
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.Abstracts
{
    public struct CompleteUploadResponse
    {
        public bool Succed { get; set; }

        public SyncObjectType[] ErrorObjectTypes { get; set; }
    }
}
