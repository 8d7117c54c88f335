/*
 * Server web contract that invokes a tenant's type and method by name, either from separate GET
 * arguments or from a posted InvokeRequest, plus app and Wx login.
 */
using System.Threading.Tasks;
using Ixdenex.Abstracts;
using Ixdenex.ZenbeRia.Abstracts.Models;
using Ixdenex.ZenbeRia.SystemModels;

namespace Ixdenex.ZenbeRia.Abstracts.ServerContracts
{
    public interface IMBCoreWebInterface
    {

        Task<object> InvokeGet(string tenantKey, string typeName, string methodName, ZenbeRiaEdition? edition, string json);
        Task<object> InvokePost(InvokeRequest request);
        Task<LoginResult> Login(AppLoginRequest request);
        Task<LoginResult> WxLogin(string tenantKey, string userId);
    }
}
