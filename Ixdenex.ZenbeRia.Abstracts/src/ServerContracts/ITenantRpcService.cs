/*
 * RPC contract for validating a channel token, fetching tenant licenses, and storing enum scripts
 * keyed by MD5. GetTenantsLicenses asks GalriDex to compress its response, and HasEnumScript is
 * the only synchronous member.
 */
using System.Threading.Tasks;
using Ixdenex.ZenbeRia.DomainModels;
using GalriDex;
using GalriDex.Models;

namespace Ixdenex.ZenbeRia.Abstracts.ServerContracts
{
    public interface ITenantRpcService
    {
        Task<GalriDex.ValidateResponse> ValidateChannelAsync(string channelToken);
        [GalriDex.Models.Method(CompressResponse = true)]
        Task<Tenant[]> GetTenantsLicenses(string serverId);
        Task<Tenant> GetLicenses(string tenantKey);
        bool HasEnumScript(string md5);
        Task GenerateMd5Script(string md5, string content);
        Task UpdateEnumScriptMd5(string token, string md5);
    }
}
