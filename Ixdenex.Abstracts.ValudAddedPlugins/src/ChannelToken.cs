/*
 * Builds and reads the semicolon-separated text that a plugin shows when it connects. ToString
 * writes four fields and a trailing semicolon, and TryParse reads that text back into a token.
 */
namespace Ixdenex.Abstracts.ValudAddedPlugins
{
    /// <summary>
    /// 插件连接服务端时出示的通道凭据。文本形式与服务端解析的一致：
    /// 系统编号;多租户(1/0);独立租户(1/0);租户钥匙;附加信息（插件不带附加信息）。
    /// </summary>
    public class ChannelToken
    {
        /// <summary>
        /// 系统类别
        /// </summary>
        public SystemType SystemType { get; set; }

        /// <summary>
        /// 是否多租户标识
        /// </summary>
        public bool SaasFlag { get; set; }

        /// <summary>
        /// 是否独立租户标识
        /// </summary>
        public bool IsSingleTenant { get; set; } = true;

        /// <summary>
        /// 租户钥匙
        /// </summary>
        public string TenantKey { get; set; }

        public ChannelToken(string tenantKey)
        {
            TenantKey = tenantKey;
        }

        public override string ToString()
        {
            // For Jewelry, no SaaS, a single tenant and key abc, this gives "1;0;1;abc;". Its
            // trailing semicolon makes the fifth, empty segment that TryParse requires.
            return ((int)SystemType) + ";" + (SaasFlag ? '1' : '0') + ";" + (IsSingleTenant ? '1' : '0') + ";" + TenantKey + ";";
        }

        /// <summary>
        /// 解析通道凭据；需要正好五段，系统编号须为整数，标志只有 "1" 为真。
        /// </summary>
        public static bool TryParse(string text, out ChannelToken token)
        {
            token = null;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            var segments = text.Split(';');
            int n;
            // A tenant key that contains a semicolon gives more than five segments and fails here.
            // Any integer is accepted and cast to SystemType without a check against the named
            // members.
            if (segments.Length != 5 || !int.TryParse(segments[0], out n))
            {
                return false;
            }
            token = new ChannelToken(segments[3])
            {
                SystemType = (SystemType)n,
                SaasFlag = segments[1] == "1",
                IsSingleTenant = segments[2] == "1"
            };
            return true;
        }
    }
}
