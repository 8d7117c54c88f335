/*
 * Holds one merchant's settings for the bdyp channel, tagged through the PayChannel attribute.
 * Only mchid has a setter. The channel id, certificate, certificate password and both public keys
 * are read-only getters that return fixed constants, so every instance shares them. GetMerchantId
 * returns mchid to meet the base class contract.
 */
using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// BDY支付
    /// 微信,支付宝 rsa2
    /// </summary>
    [PayChannel(PayId = "bdyp")]
    public class BDYPayConfig : BasePayConfig
    {
        /// <summary>
        /// 渠道id
        /// </summary>
        public string channelid
        {
            // With no setter, no assignment or deserializer can change this value, so every config
            // for this channel reports the same channel id.
            get
            {
                return "YOUR_CHANNEL_ID";
            }
        }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 证书
        /// </summary>
        public string cert
        {
            // This is read-only like channelid, so one certificate value is used for all merchants
            // on this channel.
            get
            {
                return "YOUR_CERT_BASE64";
            }
        }

        /// <summary>
        /// 证书密码
        /// </summary>
        public string cert_pwd
        {
            // The password is fixed, so it must stay matched with the fixed certificate above;
            // changing one without the other breaks them as a pair.
            get
            {
                return "YOUR_CERT_PASSWORD";
            }
        }

        /// <summary>
        /// 平台证书
        /// </summary>
        public string public_key
        {
            get
            {
                // This is fixed Base64 text returned for every instance, and any edit here applies
                // to all merchants on this channel at once.
                return "LS0tLS1CRUdJTiBDRVJUSUZJQ0FURS0tLS0tDQpNSUlDa0RDQ0FmbWdBd0lCQWdJRUNkSHBFakFOQmdrcWhraUc5dzBCQVFzRkFEQjZNUTR3REFZRFZRUUdFd1ZqDQphR2x1WVRFUE1BMEdBMVVFQ0JNR2MyaGhibmhwTVEwd0N3WURWUVFIRXdSNGFXRnVNUTB3Q3dZRFZRUUtFd1JEDQpSa05CTVJFd0R3WURWUVFMRXdoNWRXRnVkR2xoYnpFbU1DUUdBMVVFQXd3ZGVYUkFVa1ZRVDFKVVdWUkxTakl3DQpNakF4TWpFNE1EQXdNVUJ3Y21Rd0lCY05NakV3TXpFeU1ESXhPREl5V2hnUE1qRXlNVEF5TVRZd01qRTRNakphDQpNSG94RGpBTUJnTlZCQVlUQldOb2FXNWhNUTh3RFFZRFZRUUlFd1p6YUdGdWVHa3hEVEFMQmdOVkJBY1RCSGhwDQpZVzR4RFRBTEJnTlZCQW9UQkVOR1EwRXhFVEFQQmdOVkJBc1RDSGwxWVc1MGFXRnZNU1l3SkFZRFZRUUREQjE1DQpkRUJTUlZCUFVsUlpWRXRLTWpBeU1ERXlNVGd3TURBeFFIQnlaRENCbnpBTkJna3Foa2lHOXcwQkFRRUZBQU9CDQpqUUF3Z1lrQ2dZRUFuakd0ZTQwYXk4bHZ2bVZGWTRXcWJaWTE5K2lEeC9SaFhCREtGTC9VL0tjNHVGY251eUxvDQpwa3daYjhZVTdVcHlqcVdiUnV3bTZYVTRYeCtxUTlGVFNobGdBWXQ5elZHVWVtSFJkdWdEdXUwMGxjTmU5R2FHDQpURHJaZE9jQjFrNjhVZTQrVUNDelpGUytaNnFUemU2bWtuZW0vNUZVd041aUZSOFpwcFErSGtjQ0F3RUFBYU1oDQpNQjh3SFFZRFZSME9CQllFRkJqWXE3dW5wM2lkUVMvWkswT3Q4aURnRVoyZ01BMEdDU3FHU0liM0RRRUJDd1VBDQpBNEdCQUVXKzF3V0RPOGNjNnhWSnJ6aHZrRk1iOXI1YS94SGpBVE5WbHpEdjRCdGVzbWJ3cy9CNlVORlVQd3lhDQplNUk3ZHlHbVhRcnVINk5tMlg4WWtySkJjRnVBTWs3ZzZpcDdCV1lBcWpSMWluNFNyV0lwY0NkN3Q0cUVIWjFFDQpsYUFtbTVlaE5DMkdxQUw1d25IN05mVHBPalY3b3FOTTZYaEx4QW1QNzhBV21JOTUNCi0tLS0tRU5EIENFUlRJRklDQVRFLS0tLS0NCg==";
            }
        }

        /// <summary>
        /// rsa公匙
        /// </summary>
        public string rea_public
        {
            get
            {
                // This key is also fixed and shared by all instances, and it cannot be set per
                // merchant.
                return "MFwwDQYJKoZIhvcNAQEBBQADSwAwSAJBANJfjntOEj2IYOFPcGw9GWBOwdiLs7yPGGHS5CPG9oaI6kavy07p46xBhq5i1+QKSMeLSORDlWQghuX2+7H7mScCAwEAAQ==";
            }
        }

        /// <summary>
        /// It returns the one settable identifier, which is null until assigned because the
        /// property has no default.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
