/*
 * Defines the reply to a scale price edit: a code, a message, and a data record that repeats the
 * request fields and adds a branch name. The ret and msg properties are aliases that read and
 * write the same code and message values.
 */
using System;
using System.Runtime.Serialization;


namespace Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer
{
    [DataContract, Serializable]
    public class ObtarenEditItemPriceResponse
    {
        [DataMember]
        public int code { get; set; }

        [DataMember]
        public string message { get; set; }

        [DataMember]
        public ObtarenEditItemPriceResponseData data { get; set; }

        // The REST routes (ObmeNiaService) set the code and message under these names.
        public int ret { get { return code; } set { code = value; } }

        public string msg { get { return message; } set { message = value; } }
    }

    public class ObtarenEditItemPriceResponseData : ObtarenEditItemPriceRequest
    {
        /// <summary>
        /// 门店名称
        /// </summary>
        [DataMember]
        public string branchname { get; set; }
    }
}
