using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.BLL.lib
{
    /// <summary>
    /// 商户信息
    /// </summary>
    public class WechatMchInfo
    {
        /// <summary>
        /// APP_ID
        /// </summary>
        public string app_id { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public string mch_id { get; set; }
        /// <summary>
        /// 刷脸设备的商户ID
        /// </summary>
        public string face_mch_id { get; set; }
    }

}
