/*
 * Exposes the store middleware service operations of MiddleWareBase, which implements IMiddleWare,
 * as thin entry points that hand the real work to other methods and helpers. The cashier
 * operations (return receipts, cashier password and details, goods and stock-count entry, return
 * pricing) each run the same gate before doing anything. The gate checks GlobalHelper.MustUpGrade,
 * then CheckRegister.UserRights, then GlobalHelper.StopRights, and returns a failed result with a
 * localized message from the first check that fails. Only when all three pass are the arguments
 * forwarded unchanged to the matching ESale* method. The inventory and master-data operations skip
 * the gate and call BLL helpers or this class's own methods directly. The TYFake* methods just
 * build empty model objects.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.Script.Serialization;
using System.Data.SqlClient;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// 门店WCF服务接口
    /// </summary>
    public partial class MiddleWareBase : IMiddleWare
    {
        #region 收银系统接口

        #region 提交小票

        /// <summary>
        /// 退货小票提交接口
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="userData"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg ZYSubmitReturnRecord(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string proofData, string addressData,string cartData)
        {
            // The result object is filled in only on the refusal paths. When all three checks pass
            // it is never returned, because the ESale result is returned instead.
            Ixdenex.MiddleWare.Models.W82RetMsg retMsg = new Models.W82RetMsg();
            // The order of the checks decides which message wins. For example, with MustUpGrade
            // true and UserRights false, the caller gets the upgrade message, not the registration
            // message.
            if (GlobalHelper.MustUpGrade)
            {
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_UpGradedServertInfo;                 //请先升级审单服务...
                return retMsg;
            }
            else if (!Ixdenex.MiddleWare.Service.BLL.CheckRegister.UserRights)
            {
                // Reached only when no upgrade is pending but the registration check fails. State
                // false plus the not-registered text is what the client sees.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_SoftNotRegisteredInfo;              //系统未注册，请联系管理员...
                return retMsg;
            }
            else if (GlobalHelper.StopRights)
            {
                // A stop flag is reported with the generic internal-error text, so the client
                // cannot tell this case apart from other internal errors.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_InnerErrInfo;                 //系统错误，请联系管理员...
                return retMsg;
            }
            // All ten strings go through in the same order they were received. Reordering
            // parameters here without changing ESaleSubmitReturnRecord would silently mix up the
            // proof, address and cart data.
            return ESaleSubmitReturnRecord(branchNo, terminalNo, verData, shopData, timeData, userData, cardData,proofData, addressData, cartData);
        }

        #endregion


        #region 修改前台密码

        /// <summary>
        /// 修改营业员密码接口
        /// </summary>
        /// <param name="branchNo">系统编号</param>
        /// <param name="terminalNo">终端编号</param>
        /// <param name="verData">核对数据</param>
        /// <param name="shopData">门店数据</param>
        /// <param name="timeData">时间数据</param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg ZYChangeCasherPwd(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            // Same three-step gate as the return-receipt submission, with the same precedence.
            // This operation takes only the five common identifying and data strings.
            Ixdenex.MiddleWare.Models.W82RetMsg retMsg = new Models.W82RetMsg();
            if (GlobalHelper.MustUpGrade)
            {
                // The upgrade check runs first, so its message takes precedence over the
                // registration and stop checks.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_UpGradedServertInfo;                 //请先升级审单服务...
                return retMsg;
            }
            else if (!Ixdenex.MiddleWare.Service.BLL.CheckRegister.UserRights)
            {
                // Refused when the registration check reports no rights. No password change is
                // attempted.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_SoftNotRegisteredInfo;              //系统未注册，请联系管理员...
                return retMsg;
            }
            else if (GlobalHelper.StopRights)
            {
                // The stop flag yields the generic internal-error message, as in every gated
                // operation here.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_InnerErrInfo;                 //系统错误，请联系管理员...
                return retMsg;
            }
            // Reached only after all three checks pass. The password change itself, and whatever
            // result it reports, come from ESaleChangeCasherPassword.
            return ESaleChangeCasherPassword(branchNo, terminalNo, verData, shopData, timeData);
        }

        #endregion

        #region 修改营业员信息

        /// <summary>
        /// 修改营业员信息接口
        /// </summary>
        /// <param name="branchNo">系统编号</param>
        /// <param name="terminalNo">终端编号</param>
        /// <param name="verData">核对数据</param>
        /// <param name="shopData">门店数据</param>
        /// <param name="timeData">时间数据</param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg ZYAddOrModifyCasherInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            // Gated exactly like the other cashier operations. Adding or modifying a cashier
            // happens only after the upgrade, registration and stop checks all pass.
            Ixdenex.MiddleWare.Models.W82RetMsg retMsg = new Models.W82RetMsg();
            if (GlobalHelper.MustUpGrade)
            {
                // The upgrade-required refusal comes first, ahead of the registration and stop
                // checks.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_UpGradedServertInfo;                 //请先升级审单服务...
                return retMsg;
            }
            else if (!Ixdenex.MiddleWare.Service.BLL.CheckRegister.UserRights)
            {
                // The not-registered refusal applies only when no upgrade is pending.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_SoftNotRegisteredInfo;              //系统未注册，请联系管理员...
                return retMsg;
            }
            else if (GlobalHelper.StopRights)
            {
                // The stop flag refusal is reached only when the software is registered and no
                // upgrade is pending.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_InnerErrInfo;                 //系统错误，请联系管理员...
                return retMsg;
            }
            // The five strings are forwarded in the same order they arrived. The add-versus-modify
            // decision belongs to ESaleAddOrModifyCasherInfo.
            return ESaleAddOrModifyCasherInfo(branchNo, terminalNo, verData, shopData, timeData);
        }

        #endregion

        #region 商品入库
        /// <summary>
        /// 商品入库
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="cartData"></param> 
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg ZYAddStorageInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string cartData)
        {
            // Goods entry into storage uses the same gate. cartData is the sixth argument and is
            // passed through untouched.
            Ixdenex.MiddleWare.Models.W82RetMsg retMsg = new Models.W82RetMsg();
            if (GlobalHelper.MustUpGrade)
            {
                // The pending-upgrade refusal runs first, so no storage write is attempted.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_UpGradedServertInfo;                 //请先升级审单服务...
                return retMsg;
            }
            else if (!Ixdenex.MiddleWare.Service.BLL.CheckRegister.UserRights)
            {
                // Refused as unregistered, with no storage write.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_SoftNotRegisteredInfo;              //系统未注册，请联系管理员...
                return retMsg;
            }
            else if (GlobalHelper.StopRights)
            {
                // The stop flag gives the generic internal-error text.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_InnerErrInfo;                 //系统错误，请联系管理员...
                return retMsg;
            }
            // On success, the storage helper's result is returned as is.
            return ESaleAddStorageInfo(branchNo, terminalNo, verData, shopData, timeData, cartData);
        }

        #endregion

        #region 盘点入库
        /// <summary>
        /// 盘点入库
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="cartData"></param> 
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg ZYAddGoodsStocksInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string cartData)
        {
            // The stock-count entry has the same signature and gate as the storage entry above but
            // forwards to a different ESale method. Keep the two from being swapped.
            Ixdenex.MiddleWare.Models.W82RetMsg retMsg = new Models.W82RetMsg();
            if (GlobalHelper.MustUpGrade)
            {
                // Upgrade check first, as in all gated operations.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_UpGradedServertInfo;                 //请先升级审单服务...
                return retMsg;
            }
            else if (!Ixdenex.MiddleWare.Service.BLL.CheckRegister.UserRights)
            {
                // The registration refusal applies only when no upgrade is required.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_SoftNotRegisteredInfo;              //系统未注册，请联系管理员...
                return retMsg;
            }
            else if (GlobalHelper.StopRights)
            {
                // The stop flag refusal uses the generic error text.
                retMsg.State = false;
                retMsg.Msg = Language.StrTips_InnerErrInfo;                 //系统错误，请联系管理员...
                return retMsg;
            }
            // After all checks pass, the ESaleAddGoodsStocksInfo result is returned directly.
            return ESaleAddGoodsStocksInfo(branchNo, terminalNo, verData, shopData, timeData, cartData);        
        }
        #endregion
 
        #region 商品价格计算

        /// <summary>
        /// 退回小票价格计算
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="userData"></param>
        /// <param name="cardData"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.CalculatorReturnOrderInfo ZYReturnCalculator(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string addressData, string cartData)
        {
            // The return-pricing result type reports its text through Message rather than Msg, so
            // refusal texts land in a different property than in the W82RetMsg operations. State
            // is still set to false on every refusal.
            Ixdenex.MiddleWare.Models.CalculatorReturnOrderInfo retMsg = new Models.CalculatorReturnOrderInfo();
            if (GlobalHelper.MustUpGrade)
            {
                // Pending upgrade takes precedence over the other two refusals here as well.
                retMsg.State = false;
                retMsg.Message = Language.StrTips_UpGradedServertInfo;                 //请先升级审单服务...
                return retMsg;
            }
            else if (!Ixdenex.MiddleWare.Service.BLL.CheckRegister.UserRights)
            {
                // Not registered: the calculation is skipped and only State and Message are set.
                retMsg.State = false;
                retMsg.Message = Language.StrTips_SoftNotRegisteredInfo;              //系统未注册，请联系管理员...
                return retMsg;
            }
            else if (GlobalHelper.StopRights)
            {
                // The stop flag gives the generic internal-error Message.
                retMsg.State = false;
                retMsg.Message = Language.StrTips_InnerErrInfo;                 //系统错误，请联系管理员...
                return retMsg;
            }
            // Unlike ZYSubmitReturnRecord, no proofData is taken or forwarded. The nine strings go
            // to ESaleCalculateReturnOrder in the received order.
            return ESaleCalculateReturnOrder(branchNo, terminalNo, verData, shopData, timeData, userData, cardData, addressData, cartData);
        }

        #endregion

        #endregion
        #region 进销存接口

        #region 供应商往来流水
        /// <summary>
        /// 获取供应商往来流水
        /// </summary>
        /// <param name="supNo"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82SupItemInOutFlow[] GetItemInOutFlowOfSup(string supNo, DateTime startDate, DateTime endDate)
        {
            // Not gated. The result of GetSupplierItemInOutFlows is cast explicitly, so a null
            // result stays null, and a value of any other runtime type throws
            // InvalidCastException.
            return (Ixdenex.MiddleWare.Models.W82SupItemInOutFlow[])GetSupplierItemInOutFlows(supNo, startDate, endDate);
        }
        #endregion
        #region 获取商品信息
        /// <summary>
        /// 根据序号下载商品信息（分成多次下载获取商品信息）
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82ItemInfo[] GetItemInfo(int itemIndex)
        {
            // Not gated. itemIndex goes through unchanged, so the caller drives the batch-by-batch
            // download by choosing successive index values.
            return download_ItemInfo(itemIndex);
        }

        #endregion

        #region 获取商品图片信息
        /// <summary>
        /// 根据商品编号下载商品图片信息
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetItemImageMsg GetItemImage(string itemNo)
        {
            // Not gated. The whole image reply, success or failure, comes from
            // download_GetItemImage.
            return download_GetItemImage(itemNo);
        }

        #endregion


        #region 大买转入单
        /// <summary>
        /// 上传原始大买转入单
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg InsertCoBigBuySheet(Ixdenex.MiddleWare.Models.W82CoBigBuySheet sheet)
        {
            // The helper's second argument is fixed to false here, so callers of this operation
            // cannot set it.
            return Ixdenex.MiddleWare.Service.BLL.ItemInOutHelper.InsertCoBigBuySheet(sheet, false);
        }

        /// <summary>
        /// 获取日期区间内原始大买转入单
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isCompress"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg GetCoBigBuySheetByOne(out Byte[] data, bool isCompress, string startDate, string endDate)
        {
            // data is an out parameter that ItemInOutHelper assigns. This wrapper only threads it
            // through along with the date strings, which stay unparsed strings.
            return Ixdenex.MiddleWare.Service.BLL.ItemInOutHelper.GetCoBigBuySheetByOne(out data, isCompress, startDate, endDate);
        }
        #endregion        

        #region 获取基本参数
        /// <summary>
        /// 获取基本参数
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82ParameterInfo[] GetParameterInfo(int type)
        {
            // type goes through unchanged. The cast has the same null and wrong-type behaviour as
            // the supplier flow cast above.
            return (Ixdenex.MiddleWare.Models.W82ParameterInfo[])GetParameterInfoByType(type);
        }

        #endregion

        #region 会员下载(下载文件)
        /// <summary>
        /// 获取会员信息(下载文件)
        /// </summary>
        /// <param name="operDate">操作会员信息的日期，只会返回该日期内的会员信息</param>
        public virtual Byte[] GetVIPInfoOfFile(string operDate)
        {
            // The cast to byte[] leaves a null result as null and throws if the returned object is
            // not a byte array. operDate is passed as the raw string.
            return (byte[])GetVipInfoOfFile(operDate);
        }
        #endregion        

        #region 小类档案
        /// <summary>
        /// 小类下载
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isCompress"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetALLClassInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // data is produced by ElementaryHelper through the out parameter. isCompress and
            // endDate are handed over without checks, as in each TYGetAll* download below.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetALLClassInfo(out data, isCompress, endDate);
        }
        /// <summary>
        /// 小类删除
        /// </summary>
        /// <param name="classNo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYDeleteClassInfo(string classNo)
        {
            // classNo is forwarded with no gate or validation. The outcome comes from
            // DeleteTyClassInfo.
            return DeleteTyClassInfo(classNo);
        }
        /// <summary>
        /// 小类更改
        /// </summary>
        /// <param name="classNo"></param>
        /// <param name="editColumns"></param>
        /// <param name="newClassInfo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYUpdateClassInfo(string classNo, string[] editColumns, Ixdenex.MiddleWare.Models.W82TYClassInfo newClassInfo)
        {
            // The key, the editColumns array and the new object all go through unchanged. Which
            // fields get applied is decided entirely by UpdateTyClassInfo.
            return UpdateTyClassInfo(classNo, editColumns, newClassInfo);
        }
        #endregion

        #region 单位档案
        /// <summary>
        /// 获取所有的单位信息
        /// </summary>
        /// <param name="isCompress"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetALLUnitInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // Same download pattern as the class download: the helper fills data and returns the
            // status message.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetALLUnitInfo(out data, isCompress, endDate);
        }
        /// <summary>
        /// 单位删除
        /// </summary>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYDeleteUnitInfo(string unitNo)
        {
            // unitNo is forwarded unchecked to DeleteTyUnitInfo.
            return DeleteTyUnitInfo(unitNo);
        }
        /// <summary>
        /// 单位修改
        /// </summary>
        /// <param name="unitNo"></param>
        /// <param name="editColumns"></param>
        /// <param name="newUnitInfo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYUpdateUnitInfo(string unitNo, string[] editColumns, Ixdenex.MiddleWare.Models.W82TYUnitInfo newUnitInfo)
        {
            // The arguments pass straight to UpdateTyUnitInfo. A null or empty editColumns is
            // handled, or not, there.
            return UpdateTyUnitInfo(unitNo, editColumns, newUnitInfo);
        }
        #endregion

        #region 品牌档案
        /// <summary>
        /// 获取所有的品牌信息
        /// </summary>
        /// <param name="isCompress"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetAllBrandInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // The brand download follows the shared out-data pattern with isCompress and endDate
            // passed through.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetAllBrandInfo(out data, isCompress, endDate);
        }
        /// <summary>
        /// 品牌删除
        /// </summary>
        /// <param name="brandNo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYDeleteBrandInfo(string brandNo)
        {
            // brandNo is forwarded unchecked. The delete result is returned as is.
            return DeleteTyBrandInfo(brandNo);
        }
        /// <summary>
        /// 品牌修改
        /// </summary>
        /// <param name="brandNo"></param>
        /// <param name="editColumns"></param>
        /// <param name="newBrandInfo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYUpdateBrandInfo(string brandNo, string[] editColumns, Ixdenex.MiddleWare.Models.W82TYBrandInfo newBrandInfo)
        {
            // The brand key, the edit list and the new object are forwarded without inspection.
            return UpdateTyBrandInfo(brandNo, editColumns, newBrandInfo);
        }
        #endregion

        #region 供应商档案
        /// <summary>
        /// 获取所有的供应商信息
        /// </summary>
        /// <param name="isCompress"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetAllSupInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // The supplier download uses the same helper pattern and fills data through the out
            // parameter.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetAllSupInfo(out data, isCompress, endDate);
        }
        /// <summary>
        /// 供应商删除
        /// </summary>
        /// <param name="supNo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYDeleteSupInfo(string supNo)
        {
            // supNo is forwarded unchecked to DeleteTySupInfo.
            return DeleteTySupInfo(supNo);
        }
        /// <summary>
        /// 供应商修改
        /// </summary>
        /// <param name="supNo"></param>
        /// <param name="editColumns"></param>
        /// <param name="newSupInfo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYUpdateSupInfo(string supNo, string[] editColumns, Ixdenex.MiddleWare.Models.W82HLSupInfo newSupInfo)
        {
            // The supplier update takes a W82HLSupInfo, the same model type TYFakeGetSupInfo
            // returns. The arguments are forwarded unchanged.
            return UpdateTySupInfo(supNo, editColumns, newSupInfo);
        }
        #endregion

        #region 客户档案
        /// <summary>
        /// 获取所有的客户信息
        /// </summary>
        /// <param name="isCompress"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetAllCustInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // The customer download follows the shared out-data pattern.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetAllCustInfo(out data, isCompress, endDate);
        }
        /// <summary>
        /// 客户删除
        /// </summary>
        /// <param name="custNo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYDeleteCustInfo(string custNo)
        {
            // custNo is forwarded unchecked to DeleteTyCustInfo.
            return DeleteTyCustInfo(custNo);
        }
        /// <summary>
        /// 客户修改
        /// </summary>
        /// <param name="custNo"></param>
        /// <param name="editColumns"></param>
        /// <param name="newCustInfo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYUpdateCustInfo(string custNo, string[] editColumns, Ixdenex.MiddleWare.Models.W82CustInfo newCustInfo)
        {
            // The customer key, the edit list and the new object are forwarded as received.
            return UpdateTyCustInfo(custNo, editColumns, newCustInfo);
        }
        #endregion

        #region 商品档案
        /// <summary>
        /// 获取所有的商品信息
        /// </summary>
        /// <param name="isCompress"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetAllItemInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // The item download follows the shared pattern. It is separate from GetItemInfo, which
            // downloads by index and returns an array.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetAllItemInfo(out data, isCompress, endDate);
        }
        /// <summary>
        /// 商品删除
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYDeleteItemInfo(string itemNo)
        {
            // itemNo is forwarded unchecked to DeleteTyItemInfo.
            return DeleteTyItemInfo(itemNo);
        }
        /// <summary>
        /// 商品修改
        /// </summary>
        /// <param name="itemNo"></param>
        /// <param name="editColumns"></param>
        /// <param name="newItemInfo"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYUpdateItemInfo(string itemNo, string[] editColumns, Ixdenex.MiddleWare.Models.W82ItemInfo newItemInfo)
        {
            // The update takes the same W82ItemInfo model that GetItemInfo returns in arrays. The
            // arguments are forwarded unchanged.
            return UpdateTyItemInfo(itemNo, editColumns, newItemInfo);
        }
        #endregion

        #region 商品规格
        /// <summary>
        /// 商品规格下载
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isCompress"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetAllItemSpecInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // The item-spec download has no delete or update counterpart in this class section.
            // The helper fills data.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetAllItemSpecInfo(out data, isCompress, endDate);
        }

        #endregion
        #region 库存信息
        /// <summary>
        /// 库存信息下载
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isCompress"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg TYGetAllItemStockInfo(out Byte[] data, bool isCompress, string endDate)
        {
            // The stock download follows the same out-data pattern. endDate is passed as the raw
            // string.
            return Ixdenex.MiddleWare.Service.BLL.ElementaryHelper.TYGetAllItemStockInfo(out data, isCompress, endDate);
        }

        #endregion
        #region 新技术模拟
        /// <summary>
        /// 小类下载
        /// </summary>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82TYClassInfo TYFakeGetClassInfo()
        {
            // Returns a new default-constructed object on every call, with no data access. Any
            // field values are whatever the model's constructor sets.
            return new Ixdenex.MiddleWare.Models.W82TYClassInfo();
        }
        /// <summary>
        /// 单位下载
        /// </summary>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82TYUnitInfo TYFakeGetUnitInfo()
        {
            // Each call returns a fresh default W82TYUnitInfo and reads no data.
            return new Ixdenex.MiddleWare.Models.W82TYUnitInfo();
        }
        /// <summary>
        /// 品牌下载
        /// </summary>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82TYBrandInfo TYFakeGetBrandInfo()
        {
            // Each call returns a fresh default W82TYBrandInfo and reads no data.
            return new Ixdenex.MiddleWare.Models.W82TYBrandInfo();
        }
        /// <summary>
        /// 供应商下载
        /// </summary>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82HLSupInfo TYFakeGetSupInfo()
        {
            // Each call returns a fresh default W82HLSupInfo, the type used by the supplier
            // update.
            return new Ixdenex.MiddleWare.Models.W82HLSupInfo();
        }
        /// <summary>
        /// 客户下载
        /// </summary>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82CustInfo TYFakeGetCustInfo()
        {
            // Each call returns a fresh default W82CustInfo and reads no data.
            return new Ixdenex.MiddleWare.Models.W82CustInfo();
        }
        /// <summary>
        /// 商品信息下载
        /// </summary>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82ItemInfo TYFakeGetItemInfo()
        {
            // Each call returns a fresh default W82ItemInfo and reads no data.
            return new Ixdenex.MiddleWare.Models.W82ItemInfo();
        }
        /// <summary>
        /// 商品规格下载
        /// </summary>
        /// <returns></returns>
        public virtual Ixdenex.MiddleWare.Models.W82TYSpecPriceInfo TYFakeGetItemSpecInfo()
        {
            // The item-spec variant returns W82TYSpecPriceInfo, newly constructed on every call.
            return new Ixdenex.MiddleWare.Models.W82TYSpecPriceInfo();
        }
        #endregion

        #endregion
    }
}
