/*
 * Declares an asynchronous check of a channel token that returns a validation response.
 */
using System.Threading.Tasks;
using GalriDex;

namespace Ixdenex.eShopCore.Abstracts
{
    public interface IEShopRpcChannelValidator
    {
        Task<ValidateResponse> ValidateChannel(string channelToken);
    }
}
