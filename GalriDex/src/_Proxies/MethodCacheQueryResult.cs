/*
 * Result of a local interface and method lookup, with Error telling whether either was found.
 */
namespace GalriDex._Proxies
{
    using GalriDex.Models;

    struct MethodCacheQueryResult
    {
        public MethodCacheQueryError Error { get; set; }
        public LocalInterfaceCache Interface { get; set; }
        public LocalMethodCache Method { get; set; }
    }
}
