/*
 * Holds the data shapes for service replies. The structs and classes marked DataContract expose
 * their DataMember properties to serialization, while DsfStockinfo has no contract attributes.
 * DsfResult builds a success reply through one factory, and the class constructors start string
 * properties as empty rather than null.
 */
using System.Runtime.Serialization;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// 微信服务器验证
    /// </summary>
    [DataContract]
    public struct ServerCheckResult
    {
        [DataMember]
        public string p1 { get; set; }

        [DataMember]
        public string p2 { get; set; }

        [DataMember]
        public string p3 { get; set; }
    }

    [DataContract]
    public struct DsfResult
    {
        [DataMember]
        public bool ok { set; get; }

        [DataMember]
        public string msg { get; set; }

        [DataMember]
        public string code { get; set; }

        [DataMember]
        public string data { get; set; }

        /// <summary>A successful reply carrying the data (ObmeNiaService.DsfGetData).</summary>
        public static DsfResult ToDsfResult_Ok(string data)
        {
            // Only ok and data are set, so msg and code keep the struct default of null.
            return new DsfResult { ok = true, data = data };
        }
    }

    public class DsfStockinfo
    {
        public DsfStockinfo()
        {
            // On a fresh instance this auto-property is always null here, so itemNo always starts
            // empty and qty starts at zero.
            if (itemNo == null)
            {
                itemNo = string.Empty;
            }
        }

        public string itemNo { get; set; }

        public decimal qty { get; set; }
    }

    [DataContract]
    public class TigerFaceInitResult
    {
        public TigerFaceInitResult()
        {
            // Each check is true on a fresh instance, so all three strings start empty while State
            // starts false.
            if (Message == null)
            {
                Message = string.Empty;
            }
            if (sub_app_id == null)
            {
                sub_app_id = string.Empty;
            }
            if (sub_mch_id == null)
            {
                sub_mch_id = string.Empty;
            }
        }

        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string sub_app_id { get; set; }

        [DataMember]
        public string sub_mch_id { get; set; }
    }
}
