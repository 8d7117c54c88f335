/*
 * Lets a result message carry its internal method lookup result.
 */
using Newtonsoft.Json;
using GalriDex._Proxies;

namespace GalriDex
{
    public interface IInvokeResultMessage
    {
        internal MethodCacheQueryResult MethodQuery { get; set; }
    }
}
