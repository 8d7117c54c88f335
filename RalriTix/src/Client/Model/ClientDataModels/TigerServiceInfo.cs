/*
 * Serializable record of a number, an address and its type, all strings, each with a captioned
 * column attribute.
 */
using System;

namespace RalriTix.Client.Model.ClientDataModels
{
    [Serializable]
    public class TigerServiceInfo
    {
        /// <summary>
        /// The first attribute argument runs 1, 2, 3 here, unlike the 1 used on every other model's
        /// columns.
        /// </summary>
        [RalriTix.ClientModels.DataColumnDescribe(1, "ComNo", "编号", true, true, 50, 50, "left")]
        public string ComNo { get; set; }
        [RalriTix.ClientModels.DataColumnDescribe(2, "Address", "地址", true, true, 50, 50, "left")]
        public string Address { get; set; }
        [RalriTix.ClientModels.DataColumnDescribe(3, "ServiceType", "地址类型", true, true, 50, 50, "left")]
        public string ServiceType { get; set; }
    }
}
