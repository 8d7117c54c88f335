using System;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The stored-value card pay of the REST request (ObmeNiaService "SaveCardPay": card, order,
    /// amount, store, POS, operator, remark). Its body is not part of this source and its caller
    /// doesn't show how these fields map onto the account pay: it fails with NotSupportedException
    /// naming itself, which the request catches and answers as a failure.
    /// </summary>
    public partial class SaveCardHelper
    {
        public static W82RetMsg SaveCardPay(string cardNo, string orderNo, decimal payAmount, string storeCode, string posNo, string operatorNo, decimal residualAmount, string remark)
        {
            throw new NotSupportedException("SaveCardHelper.SaveCardPay(REST)");
        }
    }
}
