/*
 * A contract for types that expose a readable and writable string ShareId.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public interface IShare
    {
        string ShareId { get; set; }
    }
}
