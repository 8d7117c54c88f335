/*
 * Pairs a terminal type with a page name; it holds data only and has no behavior.
 */
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL.WebServer
{
    /// <summary>
    /// 网页版
    /// </summary>
    public class OMCHtmlGroup
    {
        public SelfPosType SelfPosType { get; set; }
        /// <summary>
        /// 页面名称
        /// </summary>
        public string HtmlName { get; set; }
    }
}
