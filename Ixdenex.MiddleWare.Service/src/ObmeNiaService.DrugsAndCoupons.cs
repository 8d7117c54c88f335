/*
 * Exposes WCF HTTP endpoints that forward requests to three backends: SXMM drug stock, dispense
 * and return calls plus a connectivity test, price adjustments through
 * BalanceService.ObtarenSyncItemPrice, and electronic coupon calculation and redemption through
 * DZQHandler. Every SXMM endpoint first calls EnsureSXMMInit, and only on success touches
 * _sxMiddleWareApp or SXMMInterface.Instance. SXMM replies are serialized to UTF-8 JSON and
 * returned as raw streams. The coupon endpoints read form-style name/value pairs from the body and
 * return JSON text. Most failures become an error envelope instead of a fault, each endpoint with
 * its own shape.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Data;
using System.Linq;
using System.Text;
using System.ServiceModel.Web;
using System.IO;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Specialized;
using System.ServiceModel;
using Tiger.Utility;
using System.ServiceModel.Description;
using System.Runtime.CompilerServices;
using Tiger.NewHandler.Handler;
using System.Threading;
using RalriTix.Client.Model;
using TelroVo.Service;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer;
using static Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// 中间件服务
    /// </summary>
    public partial class ObmeNiaService
    {
        /// <summary>
        /// 山西医养中间件 SXMMAppService.svc 测试用
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [OperationContract, WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        public Stream SXMMTest()
        {
            // ret doubles as a "not decided yet" marker: it stays null only when initialization
            // succeeded, which is what the later check relies on.
            object ret = null;

            // When the integration is not initialized the test call is skipped entirely and the
            // client gets resCode 300 with the "not finished" message.
            if (!EnsureSXMMInit())
            {
                ret = new { resCode = 300, resMsg = "[SXMMAppService]服务端对接未完成" };
                LogFile.AppendLog(PosDataLoader.LogPath, "[SXMMAppService]服务端对接未完成");
            }
            if (ret == null)
            {
                // The default is the internal-error reply, so a false result from the test call
                // leaves resCode 300 in place.
                ret = new { resCode = 300, resMsg = "[SXMMAppService]服务器内部错误" };
                var ccSxMiddleWareApps = _sxMiddleWareApp;
                // The test is called with a null argument and is not wrapped in try/catch here, so
                // an exception from it propagates out of this method.
                var isSuccess = ccSxMiddleWareApps.TestSxMiddleWareApp(null);
                if (isSuccess)
                {
                    // Success carries only resCode 200, without resMsg.
                    ret = new { resCode = 200 };
                }
            }

            // Returning a Stream makes WCF send these bytes as they are, so the JSON built here is
            // the exact response body.
            return new MemoryStream(Encoding.UTF8.GetBytes(JsonHelper.JsonHelper.JsonSerializer(ret)));
        }

        /// <summary>
        /// 山西医养中间件 SXMMAppService.svc 查询库存
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        public Stream SXMMQueryDrugStock(MedicineRequest request)
        {
            object ret = null;
            // Same gate as the test endpoint; an uninitialized service answers with resCode 300
            // and logs the method name.
            if (!EnsureSXMMInit())
            {
                ret = new { resCode = 300, resMsg = "[SXMMAppService.SXMMQueryDrugStock]服务端对接未完成" };
                LogFile.AppendLog(PosDataLoader.LogPath, "[SXMMAppService.SXMMQueryDrugStock]服务端对接未完成");
            }
            else
            {
                try
                {
                    // The business layer's return value is serialized directly, so the response
                    // shape is whatever QueryDrugStock returns.
                    ret = Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface.Instance.QueryDrugStock(request);
                }
                catch (Exception e)
                {
                    // Any exception is turned into a MedicineResponse with code HaveError and the
                    // extracted message, so the client always gets JSON and never a fault.
                    MedicineResponse medicineResponse = new MedicineResponse();
                    medicineResponse.code = MedicineResponseStatus.HaveError;
                    medicineResponse.msg = ExceptionHandler.GetExceptionMessage(e);
                    ret = medicineResponse;
                }
            }

            return new MemoryStream(Encoding.UTF8.GetBytes(JsonHelper.JsonHelper.JsonSerializer(ret)));
        }

        /// <summary>
        /// 山西医养中间件 SXMMAppService.svc 处方出库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        public Stream SXMMBuyDrug(MedicineRequest request)
        {
            object ret = null;
            // Dispensing follows the query pattern: init gate, delegate to SXMMInterface.Instance,
            // wrap exceptions in a MedicineResponse.
            if (!EnsureSXMMInit())
            {
                ret = new { resCode = 300, resMsg = "[SXMMAppService.SXMMBuyDrug]服务端对接未完成" };
                LogFile.AppendLog(PosDataLoader.LogPath, "[SXMMAppService.SXMMBuyDrug]服务端对接未完成");
            }
            else
            {
                try
                {
                    ret = Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface.Instance.BuyDrug(request);
                }
                catch (Exception e)
                {
                    // On failure the client cannot tell from this reply whether BuyDrug had partly
                    // run before throwing.
                    MedicineResponse medicineResponse = new MedicineResponse();
                    medicineResponse.code = MedicineResponseStatus.HaveError;
                    medicineResponse.msg = ExceptionHandler.GetExceptionMessage(e);
                    ret = medicineResponse;
                }

            }
            return new MemoryStream(Encoding.UTF8.GetBytes(JsonHelper.JsonHelper.JsonSerializer(ret)));
        }

        /// <summary>
        /// 山西医养中间件 SXMMAppService.svc 退药退款
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        public Stream SXMMReturnDrug(MedicineRequest request)
        {
            object ret = null;
            // Drug return and refund use the same gate and error wrapping as the other SXMM calls.
            if (!EnsureSXMMInit())
            {
                ret = new { resCode = 300, resMsg = "[SXMMAppService.SXMMReturnDrug]服务端对接未完成" };
                LogFile.AppendLog(PosDataLoader.LogPath, "[SXMMAppService.SXMMReturnDrug]服务端对接未完成");
            }
            else
            {
                try
                {
                    ret = Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface.Instance.ReturnDrug(request);
                }
                catch (Exception e)
                {
                    // The error reply here has the same shape as the SXMM query and dispense
                    // failures, so clients can parse all three alike.
                    MedicineResponse medicineResponse = new MedicineResponse();
                    medicineResponse.code = MedicineResponseStatus.HaveError;
                    medicineResponse.msg = ExceptionHandler.GetExceptionMessage(e);
                    ret = medicineResponse;
                }

            }

            return new MemoryStream(Encoding.UTF8.GetBytes(JsonHelper.JsonHelper.JsonSerializer(ret)));
        }


        #region 调价

        /// <summary>
        /// 调价 - 秤2.0接入
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", UriTemplate = "fresh/adjust-test", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObtarenEditItemPriceResponse ObtarenSyncItemPriceTest(Stream stream)
        {
            try
            {
                // The log entry names the service rather than the route, so all three price-adjust
                // endpoints write the same text.
                GlobalHelper.Logger.SaveLog(PosDataLoader.LogPath, "ObmeNiaService.ObtarenService");

                // The stream body is never read. This test route always sends an empty
                // ObtarenEditItemPriceRequest through the shared handler.
                var request = new ObtarenEditItemPriceRequest();
                // The handler's response is returned unchanged, so the reply depends only on what
                // the handler does with an empty request.
                return BLL.BalanceEditPriceServer.BalanceService.ObtarenSyncItemPrice(request);
            }
            catch (Exception ex)
            {
                // The full exception text, including stack, goes to the database log; the client
                // gets only the extracted message.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ObtarenSyncItemPriceTest异常：", $"ObtarenSyncItemPriceTest异常：{ex}");
                var response = new ObtarenEditItemPriceResponse();
                // ret 10001 is the only error code produced at this layer, and the three
                // price-adjust routes use it alike.
                response.ret = 10001;
                response.msg = ExceptionHandler.GetExceptionMessage(ex);
                return response;
            }
        }

        /// <summary>
        /// 调价 - 秤2.0接入
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", UriTemplate = "fresh/adjust-test2", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObtarenEditItemPriceResponse ObtarenSyncItemPriceTest2(ObtarenEditItemPriceRequest request)
        {
            try
            {
                GlobalHelper.Logger.SaveLog(PosDataLoader.LogPath, "ObmeNiaService.ObtarenService");
                // Unlike the first test route, the request here is deserialized from the JSON body
                // by WCF before the handler sees it.
                return BLL.BalanceEditPriceServer.BalanceService.ObtarenSyncItemPrice(request);
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ObtarenSyncItemPriceTest2异常：", $"ObtarenSyncItemPriceTest2异常：{ex}");
                var response = new ObtarenEditItemPriceResponse();
                response.ret = 10001;
                response.msg = ExceptionHandler.GetExceptionMessage(ex);
                return response;
            }
        }

        /// <summary>
        /// 调价 - 秤
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", UriTemplate = "fresh/adjust-c", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObtarenEditItemPriceResponse ObtarenSyncItemPrice(ObtarenEditItemPriceRequest request)
        {
            try
            {
                GlobalHelper.Logger.SaveLog(PosDataLoader.LogPath, "ObmeNiaService.ObtarenService");

                // All three price-adjust routes share HandleObtarenSyncItemPrice. They differ only
                // in their route and in where the request comes from.
                return BLL.BalanceEditPriceServer.BalanceService.ObtarenSyncItemPrice(request);
            }
            catch (Exception ex)
            {
                // The error log label names this method, which is how failures on this route are
                // told apart from the test routes.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ObtarenSyncItemPrice异常：", $"ObtarenSyncItemPrice异常：{ex}");
                var response = new ObtarenEditItemPriceResponse();
                response.ret = 10001;
                response.msg = ExceptionHandler.GetExceptionMessage(ex);
                return response;
            }
        }


        #endregion

        #region 电子券

        /// <summary>
        /// 电子券计算
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DZQGetdzqCalc(Stream stream)
        {
            // dzqcalc_det and dzqcalc_result start empty so they hold defined values if the
            // handler leaves them unchanged.
            string dzqcalc_det = "";
            string dzqcalc_result = "";
            bool isOk = false;

            // Rows parsed from the handler's detail text are collected here and sent back under
            // the aryRet property name.
            List<object> aryRet = new List<object>();  // 返回结果
            try
            {
                GlobalHelper.Logger.SaveLog(PosDataLoader.LogPath, "ObmeNiaService.DZQGetdzqCalc");

                // Keys missing from the body come back as null from the NameValueCollection
                // indexer and are passed on as such.
                NameValueCollection nvc = ParseQueryString(stream);
                string branchNo = nvc["branchNo"];
                string groupfieldid = nvc["groupfieldid"];
                string moneyfieldid = nvc["moneyfieldid"];
                // issame selects the output shape: "1" gives Key/Value pairs, any other value,
                // including a missing one, gives the detailed item objects.
                string dzqcalc_issame = nvc["issame"];

                // The handler reports success through its return value and fills the result
                // message and the detail text through the ref parameters.
                isOk = Tiger.NewHandler.Handler.DZQHandler.DZQGetdzqCalc(branchNo, groupfieldid, moneyfieldid, ref dzqcalc_result, ref dzqcalc_det);

                // A failed call or empty detail text leaves aryRet empty, but the reply still
                // carries retcode and retMsg.
                if (isOk && !string.IsNullOrEmpty(dzqcalc_det))
                {
                    // Detail text is one row per newline and tab-separated fields per row, so a
                    // trailing newline yields a final empty row.
                    string[] arydata = dzqcalc_det.Split('\n');
                    for (int i = 0; i < arydata.Length; i++)
                    {
                        string[] item = arydata[i].Split('\t');
                        // Rows with fewer than seven tab-separated fields, including blank lines,
                        // are skipped without any error.
                        if (item.Length < 7) continue;
                        if (dzqcalc_issame == "1")
                        {
                            // In the same-value mode only the first two fields are used; the rest
                            // of the row is ignored.
                            aryRet.Add(new { Key = item[0], Value = item[1] });
                        }
                        else
                        {
                            // Fields are mapped by position, so the handler's column order must
                            // match this property order exactly.
                            aryRet.Add(new { group_piece = item[0], piece = item[1], goodscode = item[2], pieceage = item[3], goodsname = item[4], linenumber = item[5], balancemoney = item[6], groupcode = item[7] });
                        }
                    }
                }

                // retcode is serialized as a JSON boolean, not a number.
                var reply = new { retcode = isOk, retMsg = dzqcalc_result, aryRet };

                // The return type is string, so WCF wraps this JSON text as a JSON string value in
                // the response.
                return JsonConvert.SerializeObject(reply);
            }
            catch (Exception ex)
            {
                LogFile.AppendLog(PosDataLoader.LogPath, $"DZQGetdzqCalc异常： Exception:{ex.ToString()}");
                // The error reply uses W82NewRetMsg, a different shape from the success reply, so
                // callers must handle both.
                return JsonConvert.SerializeObject(new W82NewRetMsg { Message = ExceptionHandler.GetExceptionMessage(ex), RetValue = "" });
            }
        }

        /// <summary>
        /// 电子券使用
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DZQUsedzqCalc(Stream stream)
        {
            try
            {
                GlobalHelper.Logger.SaveLog(PosDataLoader.LogPath, "ObmeNiaService.DZQUsedzqCalc");

                // Only branchNo and dzqNo are kept on entityObject; ustype is read into a local
                // and passed straight to the handler.
                NameValueCollection nvc = ParseQueryString(stream);
                var entityObject = new DZQUsedzqCalcParam();
                entityObject.branchNo = nvc["branchNo"];
                string ustype = nvc["ustype"];
                entityObject.dzqNo = nvc["dzqNo"];
                string dzqUserzqCalc_result = "";
                // The handler returns success and writes its message into the ref string, which is
                // sent back unchanged as retMsg.
                bool isOk = Tiger.NewHandler.Handler.DZQHandler.DZQUsedzqCalc(entityObject.branchNo, ustype, entityObject.dzqNo, ref dzqUserzqCalc_result);

                // The update handler thread is started only when DZQUsedzqCalc succeeded and the
                // coupon number is not 16 characters long. A missing dzqNo then makes Length throw
                // a NullReferenceException after the redeem call has already run, so the caller
                // gets the error envelope even though redemption may have happened.
                if (isOk && (entityObject.dzqNo).Length != 16)
                {
                    // The thread runs the update handler on entityObject and is not joined, so the
                    // response is sent without waiting for it.
                    Thread thrdDzqUsedzqCalc = new Thread(new ThreadStart(entityObject.DzqUsedzqCalcUpdateExphandler));
                    thrdDzqUsedzqCalc.Start();
                }
                // The reply reports only the redeem call's outcome; the update thread's result
                // never reaches the client.
                return JsonConvert.SerializeObject(new { retcode = isOk, retMsg = dzqUserzqCalc_result });
            }
            catch (Exception ex)
            {
                LogFile.AppendLog(PosDataLoader.LogPath, $"DZQUsedzqCalc异常： Exception:{ex.ToString()}");
                // The error reply uses W82RetMsg with a Msg property, which is not the shape the
                // coupon calculation endpoint returns on error.
                return JsonConvert.SerializeObject(new W82RetMsg { Msg = ExceptionHandler.GetExceptionMessage(ex) });
            }
        }

        #endregion

    }
}
