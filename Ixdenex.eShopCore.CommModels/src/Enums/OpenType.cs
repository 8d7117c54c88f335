/*
 * Byte-backed open type with two values; zero, Official, is the default.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    public enum OpenType : byte
    {
        Official = 0,
        Min = 1,
    }
}
