/*
 * Holds a member card id and its branch number; it has no behavior.
 */
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public class vipBirthdayInfo
    {
        public string card_id { get; set; }
        public string branch_no { get; set; }
    }
}
