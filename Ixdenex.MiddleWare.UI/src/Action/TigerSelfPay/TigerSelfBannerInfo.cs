/*
 * Holds one self-service banner record as plain settable properties, with image bytes, name and
 * screen type.
 */
using System;
namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    /// <summary>
    /// 自助机
    /// </summary>
    public class TigerSelfBannerInfo
    {
        public int flow_id { get; set; }
        public string img_guid { get; set; }
        /// <summary>
        /// The setter keeps the caller's array reference, not a copy.
        /// </summary>
        public byte[] img_val { get; set; }
        public string img_name { get; set; }
        public string screen_type { get; set; }
    }
}
