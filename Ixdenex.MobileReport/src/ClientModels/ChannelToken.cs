/*
 * Holds a channel credential (system type, two tenant flags, tenant key and an extra value) and
 * converts it to and from a text of five semicolon-separated fields. ToString writes the fields in
 * a fixed order and TryParse reads them back in the same order, so the two must change together.
 */
using Ixdenex.Abstracts;

namespace Ixdenex.MobileReport.ClientModels {

    /// <summary>
    /// 通道凭据信息类
    /// </summary>
    public class ChannelToken {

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

        /// <summary>
        /// This is the last field of the text form; a semicolon here or in TenantKey gives more
        /// than five segments, so TryParse fails.
        /// </summary>
        public string Extra { get; set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="tenantKey"></param>
        public ChannelToken( string tenantKey ) {
            TenantKey = tenantKey;
        }

        /// <summary>
        /// 重载 ToString 方法
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // For example, type 2, multi-tenant, single tenant, key "abc" and a null Extra give
            // "2;1;1;abc;".
            return ( (int)SystemType ) + ";" + ( SaasFlag ? '1' : '0' ) + ";" + ( IsSingleTenant ? '1' : '0' ) + ";" + TenantKey + ";" + Extra;
        }

        /// <summary>
        /// 解析通道凭据
        /// </summary>
        /// <param name="text"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool TryParse( string text, out ChannelToken token ) {
            token = null;
            if ( string.IsNullOrEmpty( text ) ) {
                return false;
            }

            var segments = text.Split( ';' );
            if ( segments.Length != 5 ) {
                return false;
            }
            int n;
            if ( !int.TryParse( segments[0], out n ) ) {
                return false;
            }
            // Any integer is cast, even one matching no defined SystemType member.
            SystemType systemType = (SystemType)n;

            // Any value other than "1" reads as false.
            bool saasFlag = segments[1] == "1";
            bool isSingleTenant = segments[2] == "1";
            token = new ChannelToken( segments[3] );
            token.SystemType = systemType;
            token.SaasFlag = saasFlag;
            token.IsSingleTenant = isSingleTenant;
            // An empty last segment gives an empty string here, not null.
            token.Extra = segments[4];
            return true;
        }
    }
}
