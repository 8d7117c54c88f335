/*
 * Exposes two operations for shared stored-value card accounts that take their input as an XML
 * string. Each one turns the XML into a request object and passes its fields to SaveCardHelper,
 * returning the helper's result unchanged.
 */
using System.ServiceModel;
using System.Web.Services;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.Communication;
using RalriTix.Client.Model;
using System.Xml;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using System.ServiceModel.Web;
using Ixdenex.Global;
using Tiger.NewHandler.Tools;
using static Ixdenex.Global.HttpHelper;

namespace Ixdenex.MiddleWare.Service
{
    #region AppService_ObmeNiaService

    public partial class ObmeNiaService
    {
        #region Other

        #region Account 共享储值账户
        #region Sub
        [OperationContract(Name = "GetSaveCardPayVoucherXml")] // the REST form (ObmeNiaService.SaveCards.cs) holds the plain name
        public W82NewRetMsg GetSaveCardPayVoucher(string Xml)
        {
            // Only VoucherNo and BranchNo are read from the parsed request, so any other elements
            // in the XML have no effect here.
            var request = Xml.ConvertToObject<GetSaveCardPayVoucherRequest>();
            return SaveCardHelper.GetSaveCardPayVoucher(request.VoucherNo, request.BranchNo);
        }

        [OperationContract(Name = "SaveCardPayXml")] // the REST form (ObmeNiaService.SaveCards.cs) holds the plain name
        public W82RetMsg SaveCardPay(string Xml)
        {
            var request = Xml.ConvertToObject<SaveCardPayRequest>();
            // The arguments are positional, so their order must match SaveCardHelper.SaveCardPay.
            // PayAmt, ResidualAmount and Pwd are passed on without any check in this method.
            return SaveCardHelper.SaveCardPay(request.AccountId, request.CardId, request.PayDate, request.VoucherNo,
                request.BranchNo, request.PayAmt, request.ResidualAmount, request.Pwd);
        }
        #endregion

        #endregion

        #endregion
    }

    #endregion
}
