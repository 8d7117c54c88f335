/*
 * Three JSON POST endpoints of this partial service class look up an item, its price, or a rule
 * price for a return date. Each one parses the request stream through ObmeNiaBLL.GetItemByStream,
 * copies the keys it knows into local strings, then switches on the upper-cased ApplicationType to
 * choose a login check and a back-end call. A failed check leaves its message in info while rst
 * stays empty, and the shared tail turns that into a result=false JSON object. Every reply that
 * reaches the end goes through Unique.EncryptString. Exceptions are logged and returned as
 * result=false with the exception text.
 */
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Models;

using Tiger.NewHandler.Handler;

namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {
        /// <summary>
        /// Returns item information for ItemNo, routed by ApplicationType. APP1 or an empty type
        /// queries by StoreID, POS and POSWEB query by MachID and vipNo, and MALLAPP forwards the
        /// whole request after a member check. Every return, including the no-content and error
        /// replies, is passed through Unique.EncryptString.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaGetItem", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string ObmeNiaGetItem(Stream stream)
        {
            // Every field defaults to the empty string, so a key missing from the request reaches
            // the back-end calls as "" rather than null.
            string ItemNo = "", UserID = "", StoreID = "", SelfPosLoginUserNo = "", SelfPosLoginPassword = "";
            string ApplicationType = "", MachID = "", CloudUserID = "", civilid = "";
            // Each switch case sets _ApplicationType itself before passing it on, so this starting
            // value is not what the calls receive.
            SelfPosType _ApplicationType = SelfPosType.APP1;
            // PwdName is filled by ApplyUsersMiddleWare through ref. When the login check fails,
            // it becomes the error text copied into info.
            var PwdName = "";
            var info = "";

            var vipNo = "";
            var rst = "";
            try
            {
                // GetItemByStream turns the request body into a keyed collection. A null result
                // takes the else branch and returns the fixed no-content reply at once.
                var input = ObmeNiaBLL.GetItemByStream(stream);
                if (input != null)
                {
                    #region
                    // Each key is copied only when present, so absent keys keep their empty
                    // defaults. If a key is present with a null value, ApplicationType becomes
                    // null and the ToUpper call below throws; the catch then turns that into a
                    // result=false reply.
                    if (input.AllKeys.Contains("ApplicationType"))
                        ApplicationType = input["ApplicationType"];
                    if (input.AllKeys.Contains("StoreID"))
                        StoreID = input["StoreID"];
                    if (input.AllKeys.Contains("ItemNo"))
                        ItemNo = input["ItemNo"];
                    if (input.AllKeys.Contains("UserID"))
                        UserID = (string)input["UserID"];
                    if (string.IsNullOrEmpty(ApplicationType))
                        _ApplicationType = SelfPosType.APP1;
                    if (input.AllKeys.Contains("SelfPosLoginUserNo"))
                        SelfPosLoginUserNo = input["SelfPosLoginUserNo"];
                    if (input.AllKeys.Contains("SelfPosLoginPassword"))
                        SelfPosLoginPassword = input["SelfPosLoginPassword"];

                    if (input.AllKeys.Contains("MachID"))
                        MachID = input["MachID"];
                    if (input.AllKeys.Contains("CloudUserID"))
                        CloudUserID = input["CloudUserID"];
                    if (input.AllKeys.Contains("civilid"))
                        civilid = input["civilid"];

                    if (input.AllKeys.Contains("vipNo"))
                        vipNo = input["vipNo"];

                    // This is written for every parsed request before routing. Requests that later
                    // fail the login check therefore still leave a log line with the item, store,
                    // user and device identifiers.
                    GlobalHelper.Logger.SaveLog("ObmeNiaService", ItemNo + "," + StoreID + "," + UserID + "," + ApplicationType + "," + MachID + "," + CloudUserID + "," + civilid);

                    #endregion


                    // ToUpper makes the match case-insensitive, so "posweb" selects the POSWEB
                    // case. A type that matches no case leaves both rst and info empty, and the
                    // tail then returns the encrypted empty string.
                    switch (ApplicationType.ToUpper())
                    {
                        case "APP1":
                        // An absent ApplicationType key leaves the value "", which is handled
                        // exactly like APP1.
                        case "":
                    #region
                            {
                                _ApplicationType = SelfPosType.APP1;

                                // The login check must pass before any back-end call is made. On
                                // failure only PwdName is kept and rst stays empty for the tail to
                                // fill.
                                if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                {
                                    rst = ObmeNiaBLL.CallMobileForItemInfoApp1(_ApplicationType, StoreID, ItemNo);
                                }
                                else
                                {
                                    info = PwdName;
                                }
                            }
                    #endregion
                            break;
                        case "POS":
                    #region
                            {
                                _ApplicationType = SelfPosType.POS;
                                if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                {
                                    // POS looks up by MachID and vipNo through ItemInfoTOPS with
                                    // the PosAPI_GDR_SearchBarcode name. StoreID is not passed.
                                    rst = ObmeNiaBLL.ItemInfoTOPS("PosAPI_GDR_SearchBarcode", _ApplicationType, MachID, vipNo, ItemNo);
                                }
                                else
                                {
                                    info = PwdName;
                                }

                            }
                    #endregion
                            break;
                        case "POSWEB":
                    #region
                            {
                                _ApplicationType = SelfPosType.POSWEB;
                                // When CheckSelfPosRegister.Serial is empty, the request is
                                // checked and served locally through ItemInfoTOPS. Otherwise no
                                // login check is made here: the whole input is re-serialized to
                                // JSON and forwarded with the login pair to SRV_BTWeb under
                                // API_GDR.
                                if (string.IsNullOrEmpty(CheckSelfPosRegister.Serial))
                                {
                                    if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                    {
                                        rst = ObmeNiaBLL.ItemInfoTOPS("API_GDR", _ApplicationType, MachID, vipNo, ItemNo);
                                    }
                                    else
                                    {
                                        info = PwdName;
                                    }
                                }
                                else
                                {
                                    rst = ObmeNiaBLL.CallMobileForLcalSale(ObmeNiaBLL.SRV_BTWeb, _ApplicationType, Ixdenex.JsonHelper.JsonHelper.ConvertToJsonString(input), SelfPosLoginUserNo, SelfPosLoginPassword, "API_GDR", "");
                                }

                            }
                    #endregion
                            break;
                        case "MALLAPP":
                    #region
                            {
                                _ApplicationType = SelfPosType.MALLAPP;
                                // MALLAPP is gated by civilid and CloudUserID rather than the
                                // SelfPos login pair. The full request is then passed on to
                                // SRV_BTWeb.
                                if (GlobalUserHelper.CheckWWSService(_ApplicationType, civilid, CloudUserID))
                                {
                                    rst = ObmeNiaBLL.CallMobileSale(ObmeNiaBLL.SRV_BTWeb, _ApplicationType, Ixdenex.JsonHelper.JsonHelper.ConvertToJsonString(input), civilid, CloudUserID);
                                }
                                else
                                {
                                    // The failure text carries both identifiers, so the reply
                                    // shows which member pair was rejected.
                                    info = "快速GetItem:" + civilid + "," + CloudUserID;
                                }

                            }
                    #endregion
                            break;
                    }
                }
                else
                {
                    // This returns before the shared tail, so the info fallback below never
                    // applies to an empty body.
                    return Unique.EncryptString(JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = "无内容" }));
                }

            }
            catch (System.Exception ex)
            {
                GlobalHelper.Logger.SaveLog("ObmeNiaService", "<--error-->");
                GlobalHelper.Logger.SaveLog("ObmeNiaService", ex.ToString());
                // The exception text goes into the reply as well as the log. Because rst now holds
                // this object, the tail keeps it instead of info.
                rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = ex.ToString() });
            }

            // The tail fills rst from info only when no call produced output. For example, a
            // failed POS login leaves rst "" and info = PwdName, giving {result:false,
            // info:PwdName}. If both are empty, the encrypted empty string is returned.
            if (string.IsNullOrEmpty(rst) && !string.IsNullOrEmpty(info))
                rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = info });

            return Unique.EncryptString(rst);
        }

        /// <summary>
        /// Returns an item's current price for a member and quantity. Routing and the login checks
        /// follow the same rules as ObmeNiaGetItem.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaGetItemPrice", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string ObmeNiaGetItemPrice(Stream stream)
        {
            string ItemNo = "";
            string StoreID = "", SelfPosLoginUserNo = "", SelfPosLoginPassword = "";
            string ApplicationType = "", CloudUserID = "", civilid = "", MachID = "";
            SelfPosType _ApplicationType = SelfPosType.APP1;
            string PwdName = "";
            // BuyNumber defaults to "1", so a request without a quantity is priced for one unit.
            // It stays a string and is passed on unparsed.
            string BuyNumber = "1", MemberNo = "";

            string info = "";


            var rst = "";
            try
            {
                var input = ObmeNiaBLL.GetItemByStream(stream);
                if (input != null)
                {
                    #region
                    if (input.AllKeys.Contains("ApplicationType"))
                        ApplicationType = input["ApplicationType"];
                    if (string.IsNullOrEmpty(ApplicationType))
                        _ApplicationType = SelfPosType.APP1;
                    if (input.AllKeys.Contains("SelfPosLoginUserNo"))
                        SelfPosLoginUserNo = input["SelfPosLoginUserNo"];
                    if (input.AllKeys.Contains("SelfPosLoginPassword"))
                        SelfPosLoginPassword = input["SelfPosLoginPassword"];


                    if (input.AllKeys.Contains("StoreID"))
                        StoreID = input["StoreID"];
                    if (input.AllKeys.Contains("ItemNo"))
                        ItemNo = input["ItemNo"];
                    if (input.AllKeys.Contains("CloudUserID"))
                        CloudUserID = input["CloudUserID"];
                    if (input.AllKeys.Contains("MachID"))
                        MachID = input["MachID"];
                    if (input.AllKeys.Contains("civilid"))
                        civilid = input["civilid"];

                    if (input.AllKeys.Contains("BuyNumber"))
                        BuyNumber = input["BuyNumber"];

                    if (input.AllKeys.Contains("MemberNo"))
                        MemberNo = input["MemberNo"];
                    #endregion


                    // Routing mirrors ObmeNiaGetItem, but each branch calls a price lookup instead
                    // of an item lookup.
                    switch (ApplicationType.ToUpper())
                    {
                        case "APP1":
                        case "":
                    #region

                            {
                                _ApplicationType = SelfPosType.APP1;
                                if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                {
                                    // APP1 prices by StoreID, MemberNo and BuyNumber.
                                    rst = ObmeNiaBLL.GetItemPrice(_ApplicationType, StoreID, ItemNo, MemberNo, BuyNumber);
                                }
                                else
                                {
                                    info = PwdName;
                                }
                            }
                    #endregion
                            break;
                        case "POS":
                    #region
                            {
                                _ApplicationType = SelfPosType.POS;
                                if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                {
                                    // The POS price lookup takes MachID and MemberNo only. Neither
                                    // StoreID nor BuyNumber is passed.
                                    rst = ObmeNiaBLL.GetItemPricePOS(_ApplicationType, MachID, ItemNo, MemberNo);
                                }
                                else
                                {
                                    info = PwdName;
                                }


                            }
                    #endregion
                            break;
                        case "POSWEB":
                    #region
                            {
                                _ApplicationType = SelfPosType.POSWEB;
                                if (string.IsNullOrEmpty(CheckSelfPosRegister.Serial))
                                {
                                    if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                    {
                                        // POSWEB reuses GetItemPrice but passes MachID in the
                                        // argument position where APP1 passes StoreID.
                                        rst = ObmeNiaBLL.GetItemPrice(_ApplicationType, MachID, ItemNo, MemberNo, BuyNumber);
                                    }
                                    else
                                    {
                                        info = PwdName;
                                    }
                                }
                                else
                                {
                                    // With a Serial set, the request is forwarded as JSON under
                                    // API_GetPrice instead of API_GDR, and no local login check is
                                    // made.
                                    rst = ObmeNiaBLL.CallMobileForLcalSale(ObmeNiaBLL.SRV_BTWeb, _ApplicationType, Ixdenex.JsonHelper.JsonHelper.ConvertToJsonString(input), SelfPosLoginUserNo, SelfPosLoginPassword, "API_GetPrice", "");
                                }
                            }
                    #endregion
                            break;
                        case "MALLAPP":
                    #region
                            {
                                _ApplicationType = SelfPosType.MALLAPP;
                                if (GlobalUserHelper.CheckWWSService(_ApplicationType, civilid, CloudUserID))
                                {
                                    rst = ObmeNiaBLL.CallMobileSale(ObmeNiaBLL.SRV_BTWeb, _ApplicationType, Ixdenex.JsonHelper.JsonHelper.ConvertToJsonString(input), civilid, CloudUserID);
                                }
                                else
                                {
                                    // Unlike ObmeNiaGetItem, this failure text omits civilid and
                                    // CloudUserID.
                                    info = "快速GetItem";
                                }
                            }
                    #endregion
                            break;
                    }
                }
                else
                {
                    return Unique.EncryptString(JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = "无内容" }));
                }
            }
            catch (System.Exception ex)
            {
                // Logs ItemNo, MemberNo and ApplicationType as parsed so far, followed by the full
                // exception. Fields not yet read when the failure happened are still empty.
                GlobalHelper.Logger.SaveLog("ObmeNiaService", "<--error-->" + "###" + ItemNo + ";" + MemberNo + ";" + ApplicationType);
                GlobalHelper.Logger.SaveLog("ObmeNiaService", ex.ToString());
                rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = ex.ToString() });
            }

            if (string.IsNullOrEmpty(rst) && !string.IsNullOrEmpty(info))
                rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = info });

            return Unique.EncryptString(rst);
        }

        /// <summary>
        /// Returns the rule price of ItemNo at StoreID for a ReturnDate. APP1, POS and POSWEB run
        /// the same login check and the same PriceHandler.ReGetItemPrice call, differing only in
        /// the SelfPosType passed to the check. MALLAPP has no case here, so it ends with both rst
        /// and info empty.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaReGetItemPrice", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string ObmeNiaReGetItemPrice(Stream stream)
        {


            string ItemNo = "";

            string StoreID = "", SelfPosLoginUserNo = "", SelfPosLoginPassword = "";
            string ApplicationType = "", MachID = "", ReturnDate = "";
            SelfPosType _ApplicationType = SelfPosType.APP1;
            var PwdName = "";
            var info = "";
            // Filled by PriceHandler.ReGetItemPrice through its out parameter, and sent back
            // unchanged as outTable in the reply.
            object outTable = null;

            var rst = "";
            try
            {
                var input = ObmeNiaBLL.GetItemByStream(stream);
                if (input != null)
                {
                    #region
                    if (input.AllKeys.Contains("ApplicationType"))
                        ApplicationType = input["ApplicationType"];
                    if (string.IsNullOrEmpty(ApplicationType))
                        _ApplicationType = SelfPosType.APP1;
                    if (input.AllKeys.Contains("ItemNo"))
                        ItemNo = input["ItemNo"];
                    if (input.AllKeys.Contains("StoreID"))
                        StoreID = input["StoreID"];
                    if (input.AllKeys.Contains("MachID"))
                        MachID = input["MachID"];
                    if (input.AllKeys.Contains("ReturnDate"))
                        ReturnDate = input["ReturnDate"];
                    if (input.AllKeys.Contains("SelfPosLoginUserNo"))
                        SelfPosLoginUserNo = input["SelfPosLoginUserNo"];
                    if (input.AllKeys.Contains("SelfPosLoginPassword"))
                        SelfPosLoginPassword = input["SelfPosLoginPassword"];
                    #endregion


                    switch (ApplicationType.ToUpper())
                    {
                        case "APP1":
                        case "":
                    #region
                            {
                                _ApplicationType = SelfPosType.APP1;
                                if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                {

                                    // A false return ends the request at once through CipherText
                                    // with the parameters message, skipping the shared tail. A
                                    // true return wraps outTable with result=true and the fixed
                                    // StoreName label.
                                    if (!PriceHandler.ReGetItemPrice(ItemNo, StoreID, ReturnDate, out outTable))
                                    {
                                        return CipherText(new { result = false, info = "参数不全" });
                                    }
                                    else
                                    {
                                        rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = true, StoreName = "规则价", outTable = outTable });
                                    }
                                }
                                else
                                {
                                    info = PwdName;
                                }
                            }
                    #endregion
                            break;
                        case "POS":
                    #region

                            {
                                _ApplicationType = SelfPosType.POS;
                                if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                {
                                    // This is the same lookup as the APP1 branch; only the
                                    // SelfPosType given to the login check differs.
                                    if (!PriceHandler.ReGetItemPrice(ItemNo, StoreID, ReturnDate, out outTable))
                                    {
                                        return CipherText(new { result = false, info = "参数不全" });
                                    }
                                    else
                                    {
                                        rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = true, StoreName = "规则价", outTable = outTable });
                                    }
                                }
                                else
                                {
                                    info = PwdName;
                                }


                            }
                    #endregion
                            break;
                        case "POSWEB":
                    #region 
                            {
                                _ApplicationType = SelfPosType.POSWEB;
                                // Unlike the other two endpoints, POSWEB here does not consult
                                // CheckSelfPosRegister.Serial and always takes the local login
                                // check and lookup.
                                if (CheckSelfPosRegister.ApplyUsersMiddleWare(_ApplicationType, SelfPosLoginUserNo, SelfPosLoginPassword, ref PwdName))
                                {
                                    if (!PriceHandler.ReGetItemPrice(ItemNo, StoreID, ReturnDate, out outTable))
                                    {
                                        return CipherText(new { result = false, info = "参数不全" });
                                    }
                                    else
                                    {
                                        rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = true, StoreName = "规则价", outTable = outTable });
                                    }
                                }
                                else
                                {
                                    info = PwdName;
                                }
                            }
                    #endregion
                            break;
                    }
                }
                else
                {
                    return Unique.EncryptString(JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = "无内容" }));
                }
            }
            catch (System.Exception ex)
            {
                // Logs the four lookup inputs as parsed so far, then the full exception text.
                GlobalHelper.Logger.SaveLog("ObmeNiaService", "<--error-->" + "###" + ItemNo + ";" + StoreID + ";" + ReturnDate + ";" + ApplicationType);
                GlobalHelper.Logger.SaveLog("ObmeNiaService", ex.ToString());
                rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = ex.ToString() });
            }

            // Reached only when no branch returned early. A failed login gives {result:false,
            // info:PwdName}, while a successful lookup keeps its result=true object.
            if (string.IsNullOrEmpty(rst) && !string.IsNullOrEmpty(info))
                rst = JsonHelper.JsonHelper.ConvertToJsonString(new { result = false, info = info });

            return Unique.EncryptString(rst);
        }



    }
}
