/*
 * Implements the Alipay offline-shop steps of AlipayHelper: uploading shop images, submitting a
 * shop-creation request, pulling the resulting Alipay shop ids into the Infrastructure_Branch
 * table, and polling an application's review status. Each Alipay call goes through AlipayClient
 * cast to DefaultAopClient, authorised with _AlipayInfo.AppAuthToken, and counts as successful
 * only when the raw response body contains the code 10000. Failures come back as a false result
 * plus a text in the ref message, not as exceptions. CreateAlipayShop hands the apply id to
 * InsertAlipayFlowID, QueryBranchState reads that apply id back, and LoadAlipayShopToServer pages
 * through shop ids and stores each one with InsertShopID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;
using Aop.Api.Domain;
using Aop.Api.Util;
using System.IO;
using Ixdenex.Global;
using Tiger.Utility.DbAccess;
using System.Data;
using System.Text;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    partial class AlipayHelper
    {
        #region 第三步，绑定网点和支付宝客户端

        /// <summary>
        /// Fills in the branch number for the shop whose LLBaseShopNo equals shopID, in its own
        /// transaction; returns false with the exception text in message if anything throws.
        /// </summary>
        internal bool InsertShopID(string shopID, string branchNo, ref string message)
        {
            MSSqlDbExecutor _Executor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction Trans = null;
            IDbConnection conn = null;
            try
            {
                StringBuilder sqlStr = new StringBuilder();
                sqlStr.AppendLine(@"update Infrastructure_Branch set BranchNO = @BranchNo");
                sqlStr.AppendLine(@" where LLBaseShopNo = @ShopID");
                sqlStr.AppendLine(@" and BranchType = 0");
                // The filters only fill a BranchNO that is still NULL or empty, on rows with
                // BranchType 0, and only when the new value is non-empty; a null branchNo becomes
                // SQL NULL, so the comparison with '' is not true and no row changes.
                sqlStr.AppendLine(@"and isnull(BranchNO,'') ='' and LLBaseShopNo = @ShopID and @BranchNo <>''");
                // The connection comes from the transaction, so the command must be enlisted in it
                // before it runs.
                Trans = _Executor.BeginTransaction();
                conn = Trans.Connection;
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.Transaction = Trans;
                    cmd.CommandText = sqlStr.ToString();
                    AddSqlParameter(cmd, "@BranchNo", branchNo);
                    AddSqlParameter(cmd, "@ShopID", shopID);
                    // The affected-row count is not checked, so a call that matches no row still
                    // commits and returns true.
                    cmd.ExecuteNonQuery();
                }
                Trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback has its own try so that a rollback failure cannot replace the
                // original exception in message.
                try
                {
                    if (Trans != null) Trans.Rollback();
                }
                catch { }
                message = string.Format(@"更新网点和支付宝的绑定关系失败:{0}", ex.ToString());
                return false;
            }
            finally
            {
                // Runs on success and failure alike; conn and Trans may still be null if
                // BeginTransaction threw.
                MSSqlDbExecutor.CloseDbConnection(conn, Trans);
            }
        }

        /// <summary>
        /// Adds a string-typed parameter to the command; a null value is sent as DBNull.Value,
        /// because ADO.NET does not treat a plain null as SQL NULL.
        /// </summary>
        private static void AddSqlParameter(IDbCommand cmd, string name, string value)
        {
            IDbDataParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.DbType = DbType.String;
            p.Value = (object)value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }


        /// <summary>
        /// Uploads one local image file as Alipay material; on success img carries the returned
        /// image id, the file name and the path, and is also added to Images.
        /// </summary>
        public bool UpLoadImage(string filePath, out AlipayBranchImageInfo img, ref string message)
        {
            img = null;
            try
            {
                // The token checked here is read from the instance HelperFactory creates, while
                // the upload below uses this instance's own _AlipayInfo.
                if (string.IsNullOrEmpty(((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo.AppAuthToken))
                {
                    message = "没有获取到支付宝的授权令牌,无法上传图片";
                    return false;
                }
                AlipayOfflineMaterialImageUploadRequest request = new AlipayOfflineMaterialImageUploadRequest();
                FileInfo fileInfo = new FileInfo(filePath);
                // For "logo.png" the name is "logo"; Replace removes every occurrence of the
                // extension text, and a file with no extension throws here and ends in the catch.
                request.ImageName = fileInfo.Name.Replace(fileInfo.Extension, "");
                // Drops the leading dot, so ".png" gives "png".
                request.ImageType = fileInfo.Extension.Substring(1, fileInfo.Extension.Length - 1);
                request.ImageContent = new FileItem(filePath);
                var uploadResponse = ((DefaultAopClient)AlipayClient).Execute(request, null, _AlipayInfo.AppAuthToken);
                // IndexOf must be greater than 0, not -1; a JSON body starts with "{", so a real
                // match is never at position 0.
                if (uploadResponse.Body.IndexOf("\"code\":\"10000\"") > 0)
                {
                    AlipayBranchImageInfo _tt = new AlipayBranchImageInfo();
                    _tt.LLBaseImageNo = uploadResponse.ImageId;
                    _tt.Image_Name = fileInfo.Name;
                    _tt.Image_Path = filePath;
                    img = _tt;

                }
                else
                {
                    // Returns the raw body plus Msg and SubMsg so the caller can show Alipay's own
                    // reason.
                    message = "调用上传图片接口的结果为:"
                        + uploadResponse.Body + "||"
                        + uploadResponse.Msg + "||"
                        + uploadResponse.SubMsg;
                    return false;

                }
                // Reached only on success, so a null img is never added.
                Images.Add(img);
                return true;
            }
            catch (Exception ex)
            {
                message = string.Format("上传图片失败:{0}", ex.ToString());
                return false;
            }
        }
        #endregion 第三步，绑定网点和支付宝客户端


        #region 第四步，发布网点


        /// <summary>
        /// Submits a new Alipay shop built from shop; on success shopID and applyID are set from
        /// the response, and the result is whatever InsertAlipayFlowID returns for the apply id.
        /// </summary>
        internal bool CreateAlipayShop(AlipayShopInfo shop, ref string shopID, ref string applyID, ref string message)
        {
            try
            {

                AlipayOfflineMarketShopCreateRequest request = new AlipayOfflineMarketShopCreateRequest();

                // Builds the JSON by hand: every field is written as a quoted string, and the
                // booleans Wifi, Parking, IsOperatingOnline, NoSmoking and Box become "T" or "F".
                request.BizContent = string.Concat(new object[] {
                    "{\"out_shop_id\":\"", shop.LLBaseShopNo,
                    "\",\"category_id\":\"", shop.CategoryID,
                    "\",\"brand_name\":\"", shop.BrandName,
                    "\",\"brand_logo\":\"", shop.BrandLogo,
                    "\",\"main_shop_name\":\"", shop.MainShopName,
                    "\",\"branch_shop_name\":\"", shop.BranchShopName,
                    "\",\"province_code\":\"", shop.ProvinceCode,
                    "\",\"city_code\":\"", shop.CityCode,
                    "\",\"district_code\":\"", shop.DistrictCode,
                    "\",\"address\":\"", shop.Address,
                    "\",\"longitude\":\"", shop.Longitude,
                    "\",\"latitude\":\"", shop.Latitude,
                    "\",\"contact_number\":\"", shop.ContactNumber,
                    "\",\"notify_mobile\":\"", shop.NotifyMobile,
                    "\",\"main_image\":\"", shop.MainImage,
                    "\",\"audit_images\":\"", shop.AuditImages,
                    "\",\"business_time\":\"", shop.BusinessTime,
                    "\",\"wifi\":\"", shop.Wifi ? "T" : "F",
                    "\",\"parking\":\"", shop.Parking ? "T" : "F",
                    "\",\"value_added\":\"", shop.ValueAdded,
                    "\",\"avg_price\":\"", shop.AvgPrice,
                    "\",\"isv_uid\":\"", shop.IsvUid,
                    "\",\"licence\":\"", shop.Licence,
                    "\",\"licence_code\":\"", shop.LicenceCode,
                    "\",\"licence_name\":\"", shop.LicenceName,
                    "\",\"business_certificate\":\"", shop.BusinessCertificate,
                    "\",\"business_certificate_expires\":\"", shop.BusinessCertificateExpires,
                    "\",\"is_operating_online\":\"", shop.IsOperatingOnline ? "T" : "F",
                    "\",\"online_url\":\"", shop.OnlineUrl,
                    "\",\"operate_notify_url\":\"", shop.OperateNotifyUrl,
                    "\",\"implement_id\":\"", shop.ImplementID,
                    "\",\"no_smoking\":\"", shop.NoSmoking ? "T" : "F",
                    "\",\"box\":\"", shop.Box ? "T" : "F",
                    "\",\"request_id\":\"", shop.RequestID,
                    "\",\"other_authorization\":\"", shop.OtherAuthorization,
                    "\",\"licence_expires\":\"", shop.LicenceExpires,
                    "\",\"op_role\":\"", shop.OpRole,
                    "\",\"biz_version\":\"", shop.BizVersion,
                    "\"}" });
                // Strips CR LF pairs from the whole JSON, including any that sit inside field
                // values.
                request.BizContent = request.BizContent.Replace("\r\n", "");
                AlipayOfflineMarketShopCreateResponse response = ((DefaultAopClient)AlipayClient).Execute(request, null, _AlipayInfo.AppAuthToken);
                if (response.Body.IndexOf("\"code\":\"10000\"") > 0)
                {
                    shopID = response.ShopId;
                    applyID = response.ApplyId;
                    // shopID and applyID are already set here, so they hold the new ids even when
                    // recording the apply id fails.
                    return InsertAlipayFlowID(shop.LLBaseShopNo.ToString(), applyID, ref message);
                }
                else
                {
                    message = "调用创建支付宝网点的接口的结果为:"
                        + response.Body + "||"
                        + response.Msg + "||"
                        + response.SubMsg;
                    return false;

                }
            }
            catch (Exception ex)
            {
                message = string.Format("创建支付宝网点失败:{0}", ex.ToString());
                return false;
            }
        }

        #endregion 第四步，发布网点


        #region 第五步，将发出去的请求单号推送到服务器数据库
        /// <summary>
        /// Pages through the shop ids that GetAlipayShopID returns and writes each one into the
        /// local branch table; every failure is only logged, and nothing is returned.
        /// </summary>
        internal void LoadAlipayShopToServer()
        {
            AlipayShopInfo shop;
            try
            {
                // Passed by ref, so GetAlipayShopID may fill or replace this list on each page.
                List<string> idd = new List<string>();
                string flowID = "-9999";
                string _applyID = "-9999";
                int Page = 0;
                string message = "";
                do
                {
                    Page++;
                    // flowID starts at "-9999", so the first pass always calls GetAlipayShopID,
                    // which replaces it with a page count; the loop also runs only while flowID is still
                    // "-9999", so once a page count arrives the do-while ends after this pass.
                    if (flowID == "-9999" || Page <= int.Parse(flowID))
                    {
                        if (((AlipayHelper)HelperFactory.CreateAlipayInstance()).GetAlipayShopID(Page, ref idd, ref _applyID, ref flowID, ref message))
                        {
                            // A null or empty page ends the whole method rather than moving to the
                            // next page.
                            if (idd != null && idd.Count != 0)
                            {
                                foreach (var item in idd)
                                {
                                    if (GetAlipayShopInfo(item, out shop, ref message))
                                    {
                                        // A shop without a SerialNo is logged and stops processing
                                        // of the rest of this page.
                                        if (string.IsNullOrEmpty(shop.SerialNo) || shop.SerialNo == "")
                                        {
                                            Tiger.Utility.LogHelper.WriteErrorLog("", "通过Token:" + _AlipayInfo.ShopToken + ",发现网点类型为未提取式的网点入库却走到了这儿:" + item + "。");
                                            break;
                                        }
                                        // The Alipay-side id from the list is passed as the ShopID
                                        // parameter, and the shop's LLBaseShopNo as the BranchNo
                                        // value.
                                        if (InsertShopID(item, shop.LLBaseShopNo.ToString(), ref message))
                                        {
                                            continue;
                                        }
                                        Tiger.Utility.LogHelper.WriteErrorLog("", "通过Token:" + _AlipayInfo.ShopToken + ",更新服务器上的数据库网点" + shop.LLBaseShopNo.ToString() + "的支付宝网点号时在网点" + item + "时:" + message);
                                        continue;
                                    }
                                    else
                                    {
                                        Tiger.Utility.LogHelper.WriteErrorLog("", "通过Token:" + _AlipayInfo.ShopToken + ",通过网点号获取网点状态是失败:" + item + "," + message);
                                        // A failed lookup for one id skips every later id on this
                                        // page.
                                        break;
                                    }

                                }

                                // Jumps to the while test, which starts another page only while
                                // flowID is still "-9999".
                                continue;
                            }
                            // Reached when the page has no ids; ends the method.
                            return;
                        }
                        else
                        {
                            Tiger.Utility.LogHelper.WriteErrorLog("", "通过Token:" + _AlipayInfo.ShopToken + "去支付宝服务器查询网点申请状态信息失败，原因为:" + message);
                            return;

                        }
                    }
                } while (flowID == "-9999");

            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller gets no sign that the load stopped.
                Tiger.Utility.LogHelper.WriteErrorLog("", "Token:" + _AlipayInfo.ShopToken + ",更新网点对应的支付宝网点号时发生异常:" + ex.ToString());
            }

        }


        #endregion 第五步，将发出去的请求单号推送到服务器数据库

        #region 第六步，查询网点状态
        /// <summary>
        /// Looks up an apply id's review orders and sets shopID only when the first order's status
        /// contains SUCCESS; a FAIL or unrecognised status, or an empty result, also removes the
        /// stored apply id through DeleteAlipayFlowID.
        /// </summary>
        internal bool QueryBranchState(ref string shopID, string applyID, ref string message)
        {
            try
            {
                AlipayOfflineMarketApplyorderBatchqueryRequest request = new AlipayOfflineMarketApplyorderBatchqueryRequest();
                // Searches a window from one day before to one day after the current local date,
                // in yyyy-MM-dd form, filtered to shop_status SUCCESS.
                request.BizContent = "{\"apply_id\":\"" + applyID + "\",\"begin_time\":\"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "\",\"end_time\":\"" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + "\",\"shop_status\":\"SUCCESS\"}";
                AlipayOfflineMarketApplyorderBatchqueryResponse response = ((DefaultAopClient)AlipayClient).Execute(request, null, _AlipayInfo.AppAuthToken);
                if (response.Body.IndexOf("\"code\":\"10000\"") > 0)
                {
                    if (response.BizOrderInfos != null && response.BizOrderInfos.Count != 0)
                    {
                        // Only the first returned order is inspected; any further orders are
                        // ignored.
                        var order = response.BizOrderInfos.First();
                        string status = order.Status;
                        // The checks use Contains, so their order matters: "IMPORT_FAIL" also
                        // contains "FAIL" and must be caught before the generic FAIL branch, which
                        // deletes the apply id.
                        if (status.Contains("PROCESS"))
                        {
                            message = "这个订单还在审核当中,请稍后再试。如果你想强制执行,请关掉此窗体,如果你验证了主体相关,那主体验证失败或主体未验证";
                            return false;
                        }
                        if (status.Contains("IMPORT_FAIL"))
                        {
                            message = "调用查询网点状态接口的结果为:网点导入失败";
                            return false;
                        }
                        if (status.Contains("SUCCESS"))
                        {
                            shopID = order.BizId;
                            message = "网点审核成功";
                            return true;
                        }
                        if (status.Contains("FAIL"))
                        {
                            // DeleteAlipayFlowID may write to message, but the next line
                            // overwrites it with Alipay's ResultDesc.
                            DeleteAlipayFlowID(applyID, ref message);
                            message = string.Format("调用查询网点状态接口的结果为:{0}", order.ResultDesc);
                            return false;
                        }
                        message = "调用查询网点状态接口的结果中,验证网点状态成功,但是网点审核状态不成功";
                        // Here the delete runs after message is set, so any text
                        // DeleteAlipayFlowID writes replaces this one.
                        DeleteAlipayFlowID(applyID, ref message);
                        return false;
                    }
                    else
                    {
                        message = "调用查询网点状态接口的结果为,但是没查到网点,网点不存在";
                        // Same order as above: an empty result deletes the apply id, and the
                        // delete may replace this message.
                        DeleteAlipayFlowID(applyID, ref message);
                        return false;

                    }
                }
                else
                {
                    message = "调用查询网点状态接口的结果为:" + response.Body + "||"
                               + response.Msg + "||"
                               + response.SubMsg;
                    return false;
                }

            }
            catch (Exception ex)
            {
                message = string.Format("尝试通过支付宝网点审核批次号查询网点状态失败:{0}", ex.ToString());
                return false;
            }
        }
        #endregion

    }
}
