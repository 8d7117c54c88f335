/*
 * Defines plain result types with string properties only. One type holds a CIB payment outcome,
 * and two hold CCB query and refund replies. None of them has logic or validation, so any parsing,
 * amount conversion or check of the signature field happens outside these classes.
 */
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using System.Security.Cryptography.X509Certificates;

namespace Ixdenex.MiddleWare.Service.BLL.CIB
{
    /// <summary>
    /// Each value, including payMoney and payTime, is a raw string with no parsing.
    /// </summary>
    public class CIBPayResult
    {
        public string status { get; set; }
        public string Message { get; set; }
        public string lowOrderId { get; set; }
        public string payMoney { get; set; }
        public string account { get; set; }
        public string upOrderId { get; set; }
        public string state { get; set; }
        public string payTime { get; set; }
        public string openid { get; set; }
        public string sign { get; set; }
    }

    /// <summary>
    /// Property names are uppercase, unlike the mixed-case names in CIBPayResult.
    /// </summary>
    public class CCBQueryResult 
    {
        public string RESULT { get; set; }
        public string ORDERID { get; set; }
        public string AMOUNT { get; set; }
        public string WAITTIME { get; set; }
        public string ERRCODE { get; set; }
        public string ERRMSG { get; set; }
        public string SIGN { get; set; }
    }

    /// <summary>
    /// Shares RESULT, ORDERID, ERRCODE, ERRMSG and SIGN with the query reply, and adds RECALL.
    /// </summary>
    public class CCBRefundResult 
    {
        public string RESULT { get; set; }
        public string ORDERID { get; set; }
        public string RECALL { get; set; }
        public string ERRCODE { get; set; }
        public string ERRMSG { get; set; }
        public string SIGN { get; set; }
    }
}
