using System;
using System.Collections.Generic;

namespace Tiger.NewHandler.Handler
{
    /// <summary>
    /// The framework's member and card requests of the REST service (create a bank's member, bind a
    /// member's number and mobile, card pay of a self-service order, the sale's flows). Their bodies (the store's own procedures) are not in the first
    /// commit and their callers do not show them: each fails with NotSupportedException naming
    /// itself, which the REST request catches and answers as a failure.
    /// </summary>
    public static class ObmeNiaHandler
    {
        public static bool ObmeNiaCreateVipInfo(string bankFlag, string memberNumber, ref string info)
        {
            throw new NotSupportedException("ObmeNiaHandler.ObmeNiaCreateVipInfo");
        }

        public static bool ObmeNiaBindVipInfo(string memberNumber, Dictionary<string, string> parameters, ref string info)
        {
            throw new NotSupportedException("ObmeNiaHandler.ObmeNiaBindVipInfo");
        }

        /// <summary>A self-service order paid by the member's stored-value card.</summary>
        public static bool TigerSelfPosCardPay(string openid, string payTime, string orderNo, string fCode, decimal payAmount, decimal cardAmount, string cardNo, ref string msg, ref decimal cardBalance)
        {
            throw new NotSupportedException("ObmeNiaHandler.TigerSelfPosCardPay");
        }

        /// <summary>Writes a sale's pay, sale and marketing flows (both as JSON) and answers the reply.</summary>
        public static string WritePaySaleFlow(string reqLogJson, string sheetJson)
        {
            throw new NotSupportedException("ObmeNiaHandler.WritePaySaleFlow");
        }
    }
}
