/*
 * Abstract base that gives derived requests a tenant id and tenant key, both defaulting to empty
 * strings.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public abstract class RequestParameterBase
    {
        public string TenantId { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;
    }
}
