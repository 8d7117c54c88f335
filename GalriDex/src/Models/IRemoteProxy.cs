/*
 * Lets a generated proxy be bound to the channel it sends through.
 */
namespace GalriDex.Models
{
    public interface IRemoteProxy
    {
        void SetChannel(IBaseChannel channel);
    }
}
