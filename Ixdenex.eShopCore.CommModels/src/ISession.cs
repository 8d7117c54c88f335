/*
 * Gives read-only access to a Session-derived T that has a parameterless constructor.
 */
namespace Ixdenex.eShopCore.CommModels
{
    public interface ISession<T>
        where T : Session, new()
    {
        T Session { get; }
    }
}
