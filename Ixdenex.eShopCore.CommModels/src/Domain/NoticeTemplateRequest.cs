/*
 * Notice template request: Tid holds the notification method and NoticeTemplateList its templates,
 * starting empty. NoticeTemplateResponse adds a CheckFlag to each MessageTemplateProperty.
 */
using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 通知模板请求对象
    /// </summary>
    public class NoticeTemplateRequest
    {
        /// <summary>
        /// 通知方式
        /// </summary>
        public string Tid { get; set; } = string.Empty;

        /// <summary>
        /// 通知模板
        /// </summary>
        public List<MessageTemplateProperty> NoticeTemplateList { get; set; } = new List<MessageTemplateProperty>();
    }

    public class NoticeTemplateResponse : MessageTemplateProperty
    {
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool CheckFlag { get; set; }
    }
}
