using System;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer
{
    /// <summary>
    /// Request body for setting a scale item's price. The names are the wire field names, so
    /// renaming a property changes the payload unless a DataMember Name is given.
    /// </summary>
    [DataContract, Serializable]
    public class ObtarenEditItemPriceRequest
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        [DataMember]
        public string branchkey { get; set; }
        /// <summary>
        /// 商品货号
        /// </summary>
        [DataMember]
        public string item_no { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        [DataMember]
        public decimal price { get; set; }
        /// <summary>
        /// ScaleCode
        /// </summary>
        [DataMember]
        public string scalecode { get; set; }

        /// <summary>
        /// 计价方式
        /// </summary>
        [DataMember]
        public string unit { get; set; }
        /// <summary>
        /// 副称称重机IP
        /// </summary>
        [DataMember]
        public string ip { get; set; }
        /// <summary>
        /// 称重机编码plu
        /// </summary>
        [DataMember]
        public string plu { get; set; }
      
        
    }
}
