/*
 * Extends the base channel token with a category; ToString appends the category's number on a new
 * line, and TryParse reads it back.
 */
using System;
using Ixdenex.Abstracts.ValudAddedPlugins;

namespace Ixdenex.eShopCore.Abstracts
{
    public class EShopChannelToken:ChannelToken
    {
        public EShopChannelToken(string tenantKey)
            : base(tenantKey)
        { }
        public ChannelCategory Type { get; set; }

        public override string ToString()
        {
            return base.ToString() + Environment.NewLine + (int)Type;
        }

        public static bool TryParse(string text, out EShopChannelToken token)
        {
            token = null;
            if (string.IsNullOrEmpty(text)) return false;
            // Splits on either line-break form and drops empty parts, so exactly two parts must
            // remain: the base token text, then the category number.
            var items = text.Split(new[] {Environment.NewLine, "\n"}, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length != 2) return false;
            ChannelToken ct = null;
            if (!ChannelToken.TryParse(items[0], out ct)) return false;
            int it;
            if (!int.TryParse(items[1], out it)) return false;
            // Any integer is cast, so text such as 7 yields a value matching no named
            // ChannelCategory member.
            var ety = (ChannelCategory) it;
            if (ct == null) return false;
            token = new EShopChannelToken(ct.TenantKey)
            {
                IsSingleTenant = ct.IsSingleTenant,
                SaasFlag = ct.SaasFlag,
                SystemType = ct.SystemType,
                TenantKey = ct.TenantKey,
                Type = ety
            };
            return true;
        }
    }

    public enum ChannelCategory
    {
        Main = 0,
        Sync = 1
    }
}
