using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer
{
    /// <summary>
    /// Counters total and current are strings, not numbers, so callers must parse them before
    /// comparing pages; a non-numeric value fails only at that parse.
    /// </summary>
    public class NotifyRequestModel
    {
        /// <summary>
        ///  时间戳
        /// </summary>
        public string timestamp { get; set; }
        /// <summary>
        ///门店编号,NCR门店标识符
        /// </summary>
        public string storeid { get; set; }
        /// <summary>
        ///终端设备编号
        /// </summary>
        public string deviceid { get; set; }
        /// <summary>
        ///顾客账户,商户标识符
        /// </summary>
        public string merchantid { get; set; }
        /// <summary>
        ///操作列表,本次提供的操作列表
        /// </summary>
        public List<actions> actions { get; set; }
        /// <summary>
        ///操作项总数,提供操作项总数
        /// </summary>
        public string total { get; set; }
        /// <summary>
        ///当前序号,当前提供操作项序号
        /// </summary>
        public string current { get; set; }
        /// <summary>
        ///操作项,构成操作的属性
        /// </summary>
        public List<items> items { get; set; }
        /// <summary>
        ///验证签名,MD5签名
        /// </summary>
        public string signature { get; set; }
        /// <summary>
        ///魔术字
        /// </summary>
        public string magic { get; set; }

    }
    /// <summary>
    /// Same fields as NotifyRequestModel minus signature, so a signed notification can be copied
    /// into this type and serialized without its own signature field, e.g. as the payload the MD5
    /// is checked against.
    /// </summary>
    public class NotifyRequestCrcModel
    {
        /// <summary>
        ///  时间戳
        /// </summary>
        public string timestamp { get; set; }
        /// <summary>
        ///门店编号,NCR门店标识符
        /// </summary>
        public string storeid { get; set; }
        /// <summary>
        ///终端设备编号
        /// </summary>
        public string deviceid { get; set; }
        /// <summary>
        ///顾客账户,商户标识符
        /// </summary>
        public string merchantid { get; set; }
        /// <summary>
        ///操作列表,本次提供的操作列表
        /// </summary>
        public List<actions> actions { get; set; }
        /// <summary>
        ///操作项总数,提供操作项总数
        /// </summary>
        public string total { get; set; }
        /// <summary>
        ///当前序号,当前提供操作项序号
        /// </summary>
        public string current { get; set; }
        /// <summary>
        ///操作项,构成操作的属性
        /// </summary>
        public List<items> items { get; set; }
        /// <summary>
        ///魔术字
        /// </summary>
        public string magic { get; set; }
    }
    /// <summary>
    /// Lowercase class names match the JSON keys directly, so renaming these types or members
    /// changes what Newtonsoft.Json binds.
    /// </summary>
    public class items
    {
        public string id { get; set; }
        public string ean { get; set; }
        public string name { get; set; }
        public List<price> price { get; set; }
    }
    public class price
    {
        public string type { get; set; }
        public string uom { get; set; }
        /// <summary>
        /// Price value stays a string, unlike the decimal prices in SyncItemPriceInfo, so it needs
        /// converting before use.
        /// </summary>
        public string value { get; set; }
    }
    public class actions
    {
        /// <summary>
        /// 操作标识符
        /// </summary>
        public string name { get; set; }
    }

}
