/*
 * Plain data holder pairing an item number with a label's width, height and base64 image string.
 */
using Globals;

using Newtonsoft.Json;
namespace ObmeNia.Service.Request
{
    public class create_tag_resp
    {
        /// <summary>
        /// 品號
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 寬度
        /// </summary>
        public float width { get; set; }

        public float height { get; set; }

        public string base64 { get; set; }
    }
}
