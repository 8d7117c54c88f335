/*
 * Request shapes for WeChat messages: a list of recipients, each with an openid and user details,
 * and a list of sheet messages, each with a voucher number and a message type.
 */
using System.Collections.Generic;

namespace Ixdenex.MobileReport.Abstracts
{
    public class WechatMsgRequest
    {
        public List<openid_obj> OpenIds { get; set; }
        public List<ls_wechat_msg> Sheets { get; set; }
    }

    public class ls_wechat_msg
    {
        public string voucher_no { get; set; }
        public string msg_type { get; set; }
        /// <summary>
        /// Typed as object, so the content can hold any shape of data.
        /// </summary>
        public object content { get; set; }
    }

    public class openid_obj
    {
        public string openid { get; set; }
        public string soft_type { get; set; }
        public string user_id { get; set; }
        public string user_name { get; set; }
        public string join_no { get; set; }
    }
}
