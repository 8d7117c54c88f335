/*
 * Single or double key choice passed in every SyncObjectType attribute.
 */
namespace Ixdenex.eShopCore.SyncModels
{
    public enum KeyCompositeType
    {
        SingleKey,
        DoubleKey
    }
}
