/*
 * Exposes web service operations that hand their work to helper classes: one returns a stored
 * package as raw bytes, and two pass purchase-order edit and approval requests to SheetHandler
 * with their arguments unchanged. Both sheet operations return SheetHandler's string result
 * directly.
 */
namespace Ixdenex.MiddleWare.Service
{
	using System.Web;
	using System.Xml.Serialization;
	using System.ServiceModel;
	using System.Security.Cryptography;
	using Ixdenex.MiddleWare.Models;
	using Ixdenex.MiddleWare.Business;
	using Newtonsoft.Json;
	using Ixdenex.MiddleWare.Service.BLL;
	using System.ServiceModel.Web;
	using Ixdenex.MiddleWare.Service.CloudPay;
	using Tiger.NewHandler;
	using Tiger.NewHandler.Handler;
	using Ixdenex.Alipay.Trade;
	using Tiger.Utility.Product;

	public partial class ObmeNiaService
	{
        #region 其他接口

        public byte[] GetPackage(string packageGuid, string versionNo)
        {
            // This is set before the bytes are returned, so the web layer sends them as a binary
            // stream and not as text.
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";//告知客户端内容类型，写汉字返回字符
            Ixdenex.MiddleWare.Business.GlobalHelper g = GlobalHelper._Global;
            // The content is looked up by the package GUID through the shared GlobalHelper
            // instance and returned as it is.
            return g.GetPackageContent(packageGuid);
        }

        #endregion

        #region 采购单

        /// <summary>
        /// 修改采购单
        /// </summary>
        /// <param name="sheetDataXml"></param>
        /// <param name="clientVersion"></param>
        /// <param name="deviceNo"></param>
        /// <param name="operId"></param>
        /// <param name="notifyId"></param>
        /// <param name="ClientType"></param>
        /// <returns></returns>
        public string SheetEdit(string sheetDataXml, string clientVersion, string deviceNo, string operId, string notifyId, string ClientType, bool IsModify, string SheetNo)
        {
            // All editing, including the use of IsModify and SheetNo, happens inside SheetHandler.
            return SheetHandler.SheetEdit(sheetDataXml, clientVersion, deviceNo, operId, notifyId, ClientType, IsModify, SheetNo);
        }

        public string SheetApprove(string packid, string operid, bool isapprove, string refusereason)
        {
            return SheetHandler.SheetApprove(packid, operid, isapprove, refusereason);
        }

        #endregion 采购单
    }
}
