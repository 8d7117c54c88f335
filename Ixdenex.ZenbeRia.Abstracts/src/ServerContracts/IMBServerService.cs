/*
 * Plugin server contract, extending IPluginServer, that returns tenant license data for a whole
 * server or for a single tenant key.
 */
using System.Threading.Tasks;
using Ixdenex.ZenbeRia.DomainModels;
using GalriDex.PluginSupport;

namespace Ixdenex.ZenbeRia.Abstracts.ServerContracts
{
    public interface IMBServerService : IPluginServer
    {
        Task<Tenant[]> GetTenantsLicenses(string serverId);
        Task<Tenant> GetLicenses(string tenantKey);
    }
}
