/*
 * Declares the WCF web contract for the service. Each method marked [OperationContract] is routed
 * by WebGet or WebInvoke to a relative URI, and the template's query variables bind by name to the
 * method's parameters. Most data areas repeat one shape: a Get with an isCompress flag returning
 * W83ResultByteInfo, a Get…1 variant returning W83ResultInfo, and Update, Delete and Insert calls
 * that take a record and a filter as query-string values. The VIP operations and one sheet insert
 * use POST and read an object from the request body. Methods without [OperationContract] stay
 * outside the web contract.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;
using System.ServiceModel.Activation;
using System.Web.Services;
using System.IO;
using System.Xml.Schema;
using CylaNex.Model;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.ServiceModel.Web;



namespace CylaNex.Service
{
    // 注意: 使用“重构”菜单上的“重命名”命令，可以同时更改代码和配置文件中的接口名“ICylaNex”。
    [ServiceContract]
    public interface ICylaNex
    {
        //update
        #region update
        bool ValidateDataBase();

        /// <summary>
        /// Neither this nor ValidateDataBase carries [OperationContract], so WCF leaves both out of
        /// the service contract and no URI reaches them; only code holding a reference to the
        /// implementing class or this interface can call them. The out errMsg must be assigned by
        /// every implementation on every return path, so a caller can read it whether the bool
        /// result is true or false.
        /// </summary>
        bool UpdateDataBase(APIArgs _args, out string errMsg);
        #endregion
        /// <summary>
        /// Because the return type is Stream with a bare body, WCF writes the returned bytes to the
        /// response as they are and does not apply the JSON serializer, so ResponseFormat has no
        /// effect here. The content type comes from whatever the implementation sets on the
        /// outgoing response; the .html in the route is only part of the path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/document.html", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        Stream GetDoc();
        /// <summary>
        /// attributeName is bound from the query string by matching the template variable
        /// {attributeName} to the parameter name. If the caller leaves the query value out, the
        /// parameter arrives as null, so the implementation must handle null. This is another
        /// Stream result that is passed through as raw bytes.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAttributeDescribe?attributeName={attributeName}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        Stream GetAttributeDescribe(string attributeName);
        #region 计量单位资料W83UNIT_INFO（T_UNIT_INFO）

        /// <summary>
        /// whereStr travels as a single query-string value, so a caller must URL-encode it. An
        /// unencoded &amp; inside a filter such as (A='1') AND (B='2') would still be fine, but a
        /// literal &amp; or # would end the value early, and a + would arrive as a space. A missing
        /// whereStr binds as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUnitInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetUnitInfo(string whereStr);

        /// <summary>
        /// An update takes three separate query values: the record in unitInfo, the columns list
        /// and the whereStr filter. Their text formats are decided by the implementation, not by
        /// this contract. Each {name} in the template has to match a parameter name, or the service
        /// fails when it builds its endpoints at startup.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateUnitInfo?unitInfo={unitInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateUnitInfo(string unitInfo, string columns, string whereStr);

        /// <summary>
        /// The delete is exposed as an HTTP GET, so anything that follows or prefetches links can
        /// trigger it as easily as a read. The response is serialized as bare JSON of
        /// W83ResultInfo, with no wrapper object around it.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteUnitInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteUnitInfo(string whereStr);

        /// <summary>
        /// An insert takes the whole record as one query value, so the size of the record is
        /// limited by the URL length that the host accepts.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertUnitInfo?unitInfo={unitInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertUnitInfo(string unitInfo);

        #endregion


        #region 品牌资料W83BRAND_INFO（T_BRAND_INFO）

        /// <summary>
        /// The brand area repeats the unit-info shape. Only the path segment and the record
        /// parameter name differ, so routes must stay unique across the whole interface.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBrandInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetBrandInfo(string whereStr);

        /// <summary>
        /// The template variable {brandInfo} must keep the same name as the parameter. The match
        /// ignores case, but renaming one side without the other stops the service from starting.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateBrandInfo?brandInfo={brandInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateBrandInfo(string brandInfo, string columns, string whereStr);

        /// <summary>
        /// whereStr alone selects which rows the delete targets. What an empty or null filter does
        /// is decided by the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteBrandInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteBrandInfo(string whereStr);

        /// <summary>
        /// The record arrives as a single string, so any quoting or escaping inside it must survive
        /// URL encoding on the way in.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertBrandInfo?brandInfo={brandInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertBrandInfo(string brandInfo);

        #endregion


        #region 商品分类资料W83CLASS_INFO

        /// <summary>
        /// 获取商品分类资料信息
        /// </summary>
        /// <param name="whereStr">条件（如：(BILL_ID='" + cbBillId.Text.Trim() + "') AND </param>
        /// (S_DATE &lt;= '" + endSDate.Year + "/" + endSDate.Month + "/" + endSDate.Day + "') AND (E_DATE >= '" +startSDate.Year + "/" + startSDate.Month + "/" + startSDate.Day + "')"）
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetClassInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetClassInfo(string whereStr);

        /// <summary>
        /// The class area follows the same update layout: record, columns and whereStr are all read
        /// from the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateClassInfo?classInfo={classInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateClassInfo(string classInfo, string columns, string whereStr);

        /// <summary>
        /// Like the other deletes, this is a GET that takes only a filter value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteClassInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteClassInfo(string whereStr);

        /// <summary>
        /// The parameter and its template variable are both named classInfo, which keeps the
        /// binding intact.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertClassInfo?classInfo={classInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertClassInfo(string classInfo);

        #endregion

        #region 商品资料W83ITEM_INFO（T_ITEM_INFO）

        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="isCompress">是否是压缩数据集（也可以采用如下方式判断：if (dataSet.GetType() == typeof(DataSet))）</param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetItemInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetItemInfo(bool isCompress, string whereStr);

        /// <summary>
        /// The trailing 1 gives this operation its own path. Two GET operations cannot share one
        /// UriTemplate, and this variant has no isCompress flag and returns W83ResultInfo instead
        /// of W83ResultByteInfo.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetItemInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetItemInfo1(string whereStr);

        /// <summary>
        /// The item update uses the same three-value query layout as the other updates.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateItemInfo?itemInfo={itemInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateItemInfo(string itemInfo, string columns, string whereStr);

        /// <summary>
        /// Item deletion is keyed only by the caller's filter string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteItemInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteItemInfo(string whereStr);

        /// <summary>
        /// A single item record passed in the itemInfo query value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertItemInfo?itemInfo={itemInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertItemInfo(string itemInfo);

        /// <summary>
        /// Barcode rows for items arrive in one query value, itemBarcodeInfo. How that value is
        /// split into separate rows is up to the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertMultiItemBarcode?itemBarcodeInfo={itemBarcodeInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertMultiItemBarcode(string itemBarcodeInfo);

        #endregion

        #region 门店商品特价资料W83SPEC_PRICE_INFO（T_SPEC_PRICE_INFO）

        /// <summary>
        /// isCompress is parsed from the query string as a bool, so true and false are accepted in
        /// any letter case. Text that does not parse fails the request before the method runs, and
        /// an omitted value arrives as false.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSpecPriceInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetSpecPriceInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This uncompressed sibling of GetSpecPriceInfo returns W83ResultInfo rather than a byte
        /// result.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSpecPriceInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetSpecPriceInfo1(string whereStr);

        /// <summary>
        /// This method has WebGet but no [OperationContract], so WCF does not include it in the
        /// contract and the /UpdateSpecPriceInfo route is not served. To expose it, add
        /// [OperationContract] next to the WebGet attribute.
        /// </summary>
        [WebGet(UriTemplate = "/UpdateSpecPriceInfo?specPriceInfo={specPriceInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateSpecPriceInfo(string specPriceInfo, string columns, string whereStr);

        /// <summary>
        /// This one also has no [OperationContract], so the DeleteSpecPriceInfo route is not
        /// registered with the endpoint.
        /// </summary>
        [WebGet(UriTemplate = "/DeleteSpecPriceInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteSpecPriceInfo(string whereStr);

        /// <summary>
        /// With no [OperationContract] here either, InsertSpecPriceInfo is reachable only through
        /// the implementing class, never over HTTP.
        /// </summary>
        [WebGet(UriTemplate = "/InsertSpecPriceInfo?specPriceInfo={specPriceInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertSpecPriceInfo(string specPriceInfo);

        #endregion

        #region 柜台机列表资料W83COUNTER_INFO（T_c_master）

        /// <summary>
        /// 获取机构信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCounterInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetCounterInfo(bool isCompress, string whereStr);

        /// <summary>
        /// The counter area has only the two read operations: the compressed-flag form and this
        /// W83ResultInfo form.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCounterInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetCounterInfo1(string whereStr);
        #endregion  


        #region 部门资料W83DEPART_INFO（T_DEP）

        /// <summary>
        /// The department read follows the same isCompress and whereStr binding rules as the other
        /// byte-result reads.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDepartInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetDepartInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This plain-result department read is keyed by the filter alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDepartInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetDepartInfo1(string whereStr);

        #endregion


        #region 商品库存信息资料W83ITEM_STOCK_INFO（T_ITEM_STOCK_INFO）

        /// <summary>
        /// Item stock read with the compress flag; the template variable names must line up with
        /// the parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetItemStockInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetItemStockInfo(bool isCompress, string whereStr);

        /// <summary>
        /// The uncompressed stock read has its own path so that it does not collide with
        /// GetItemStockInfo.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetItemStockInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetItemStockInfo1(string whereStr);

        /// <summary>
        /// With no [OperationContract], this stock update is left out of the web contract and has
        /// no live route.
        /// </summary>
        [WebGet(UriTemplate = "/UpdateItemStockInfo?itemStockInfo={itemStockInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateItemStockInfo(string itemStockInfo, string columns, string whereStr);

        /// <summary>
        /// The same applies here: the stock delete is not exposed because it lacks
        /// [OperationContract].
        /// </summary>
        [WebGet(UriTemplate = "/DeleteItemStockInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteItemStockInfo(string whereStr);

        /// <summary>
        /// The stock insert likewise lacks [OperationContract], so its WebGet template is never
        /// registered.
        /// </summary>
        [WebGet(UriTemplate = "/InsertItemStockInfo?itemStockInfo={itemStockInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertItemStockInfo(string itemStockInfo);

        #endregion


        #region 商品实时库存信息资料W83ITEM_REAL_TIME_STOCK_INFO（T_ITEM_REAL_TIME_STOCK_INFO）

        /// <summary>
        /// 获取商品实时库存信息
        /// </summary>
        /// <param name="isCompress"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetItemRealTimeStockInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetItemRealTimeStockInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This real-time stock read is the W83ResultInfo counterpart of GetItemRealTimeStockInfo
        /// and takes only whereStr.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetItemRealTimeStockInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetItemRealTimeStockInfo1(string whereStr);
        #endregion


        #region 供应商资料W83SUP_INFO（T_SUP_INFO）

        /// <summary>
        /// The supplier read takes the compress flag and filter from the query string and returns
        /// the byte-result type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSupInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetSupInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result supplier read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSupInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetSupInfo1(string whereStr);

        /// <summary>
        /// Unlike the sheet areas, the supplier update, delete and insert all carry
        /// [OperationContract] and are served.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateSupInfo?supInfo={supInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateSupInfo(string supInfo, string columns, string whereStr);

        /// <summary>
        /// The supplier delete is a GET keyed by whereStr.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteSupInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteSupInfo(string whereStr);

        /// <summary>
        /// The whole supplier record is passed as the supInfo query value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertSupInfo?supInfo={supInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertSupInfo(string supInfo);


        /// <summary>
        /// This insert takes two separate values, SupNo and SupName, instead of a full record
        /// string. The template variables keep the same capitalized names as the parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/AddSupplier?SupNo={SupNo}&SupName={SupName}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo AddSupplier(string SupNo, string SupName);


        #endregion


        #region 供应商订货基表资料W83SUP_ORDER_INFO（T_SORDER）单进行
        /// <summary>
        /// The supplier order read takes isCompress and whereStr and returns W83ResultByteInfo.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSupOrderInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetSupOrderInfo(bool isCompress, string whereStr);

        /// <summary>
        /// The plain-result supplier order read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSupOrderInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetSupOrderInfo1(string whereStr);

        /// <summary>
        /// This method has no [OperationContract], so /UpdateSupOrderInfo is not part of the
        /// contract and no route is served for it.
        /// </summary>
        [WebGet(UriTemplate = "/UpdateSupOrderInfo?supOrderInfo={supOrderInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateSupOrderInfo(string supOrderInfo, string columns, string whereStr);

        /// <summary>
        /// No [OperationContract] here either, so the order delete is not reachable over HTTP.
        /// </summary>
        [WebGet(UriTemplate = "/DeleteSupOrderInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteSupOrderInfo(string whereStr);

        /// <summary>
        /// Only the insert in the order area is marked [OperationContract], so among this area's
        /// write calls only inserts are served.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertSupOrderInfo?supOrderInfo={supOrderInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertSupOrderInfo(string supOrderInfo);
        #endregion


        #region 供应商出入库单资料W83SUP_IN_OUT_SHEET_INFO（T_SHEET）进出货单

        /// <summary>
        /// 获取供应商出入库单资料信息
        /// </summary>
        /// <param name="isCompress">是否压缩数据</param>
        /// <param name="whereStr">
        /// 条件格式示例：<para />
        /// 出入货单：(SHEET_TYPE='101') AND (HEAD_OFFICE_ID='001') AND ((S_DATE>='2011-08-01') AND (S_DATE&lt;='2011-08-31'))<para />
        /// 退货单：(SHEET_TYPE='202') AND (HEAD_OFFICE_ID='001') AND ((LEFT(SHEET_NO,2)='01') OR (LEFT(SHEET_NO,2)='02')) AND ((S_DATE>='2011-08-01') AND (S_DATE&lt;='2011-08-31')) AND ((SUP_NO='110004'))
        /// </param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSupInOutSheetInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetSupInOutSheetInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the W83ResultInfo form of the in/out sheet read. The filter examples in the
        /// comment on GetSupInOutSheetInfo apply here too, once they are URL-encoded.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSupInOutSheetInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetSupInOutSheetInfo1(string whereStr);

        /// <summary>
        /// Although the parameter is named supOrderInfo, it belongs to the in/out sheet update. It
        /// has no [OperationContract], so the route is not exposed.
        /// </summary>
        [WebGet(UriTemplate = "/UpdateSupInOutSheetInfo?supOrderInfo={supOrderInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateSupInOutSheetInfo(string supOrderInfo, string columns, string whereStr);

        /// <summary>
        /// The in/out sheet delete also lacks [OperationContract] and stays outside the web
        /// contract.
        /// </summary>
        [WebGet(UriTemplate = "/DeleteSupInOutSheetInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteSupInOutSheetInfo(string whereStr);

        /// <summary>
        /// 新增供应商出入库单资料信息
        /// </summary>
        /// <param name="supOrderInfo">结构类型<see cref="W83SUP_IN_OUT_SHEET_INFO"/></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertSupInOutSheetInfo?supOrderInfo={supOrderInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertSupInOutSheetInfo(string supOrderInfo);

        /// <summary>
        /// 新增供应商出入库单资料信息
        /// </summary>
        /// <param name="supOrderInfo">数据结构类型<see cref="W83SUP_IN_OUT_SHEET_INFO"/></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertSupInOutSheetInfoNew?supOrderInfo={supOrderInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertSupInOutSheetInfoNew(string supOrderInfo);

        /// <summary>
        /// HttpPost方式批量插入供应商订货单数据。
        /// 需要注意的是，在jQuery Ajax调用此Api时，JSON对象必须添加JSON.stringify，如：
        ///     var obj=new Object();
        ///     obj.SHEET_NO="170152";
        ///     jQuery.ajax(
        ///       {
        ///         url:"http://localhost:9950/InsertSupInOutSheetInfoPost",
        ///         type:"Post",
        ///         dataType:"json",
        ///         contentType:"application/json",  //JSON格式
        ///         data:JSON.stringify(obj),   
        ///         success:function(jsonResult){
        ///            alert(jsonResult.ResultMsg)
        ///         }
        ///      }
        ///    )
        ///}
        /// </summary>
        /// <param name="sheet">供应商订货单</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "InsertSupInOutSheetInfoPost", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertSupInOutSheetInfoPost(W83SupInOutSheetInfo sheet);

        #endregion


        #region 客户信息列表资料W83CUST_INFO（T_CUST_INFO）

        /// <summary>
        /// The customer read takes the compress flag and filter and returns the byte-result type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCustInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetCustInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result customer read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCustInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetCustInfo1(string whereStr);

        /// <summary>
        /// All the customer write calls carry [OperationContract]. The update takes the record, the
        /// columns and the filter from the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateCustInfo?custInfo={custInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateCustInfo(string custInfo, string columns, string whereStr);

        /// <summary>
        /// The customer delete runs over GET and is keyed by whereStr.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteCustInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteCustInfo(string whereStr);

        /// <summary>
        /// The customer record is passed as the single custInfo query value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertCustInfo?custInfo={custInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertCustInfo(string custInfo);

        #endregion


        #region 客户销售单基表资料W83CUST_WHOLESALE_SHEET_INFO（T_WSHEET）

        /// <summary>
        /// The customer wholesale sheet read follows the usual compress-flag form.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCustWholeSaleSheetInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetCustWholeSaleSheetInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result wholesale sheet read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCustWholeSaleSheetInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetCustWholeSaleSheetInfo1(string whereStr);

        /// <summary>
        /// The wholesale sheet update lacks [OperationContract], so its route is not served.
        /// </summary>
        [WebGet(UriTemplate = "/UpdateCustWholeSaleSheetInfo?sheetInfo={sheetInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateCustWholeSaleSheetInfo(string sheetInfo, string columns, string whereStr);

        /// <summary>
        /// The wholesale sheet delete also lacks [OperationContract] and has no live route.
        /// </summary>
        [WebGet(UriTemplate = "/DeleteCustWholeSaleSheetInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteCustWholeSaleSheetInfo(string whereStr);

        /// <summary>
        /// The insert is served. It shares the sheetInfo parameter name with
        /// InsertCustWholeSaleOrder, but each has its own path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertCustWholeSaleSheetInfo?sheetInfo={sheetInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertCustWholeSaleSheetInfo(string sheetInfo);

        //对应到老的API接口W83API.InsertCustWholeSaleOrder方法
        [OperationContract]
        [WebGet(UriTemplate = "/InsertCustWholeSaleOrder?sheetInfo={sheetInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertCustWholeSaleOrder(string sheetInfo);
        #endregion


        #region 客户批发收货确认大买家进销存配送单基表资料（T_BUY_SHEET）（ BIG_BUY_SHEET_INFO）

        /// <summary>
        /// The buy-sheet read with the compress flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBigBuySheetInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetBigBuySheetInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result buy-sheet read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBigBuySheetInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetBigBuySheetInfo1(string whereStr);

        /// <summary>
        /// In this area the update is served, because it carries [OperationContract], while the
        /// delete that follows is not.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateBigBuySheetInfo?sheetInfo={sheetInfo}&columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateBigBuySheetInfo(string sheetInfo, string columns, string whereStr);

        /// <summary>
        /// With no [OperationContract], the buy-sheet delete is not part of the contract.
        /// </summary>
        [WebGet(UriTemplate = "/DeleteBigBuySheetInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo DeleteBigBuySheetInfo(string whereStr);

        /// <summary>
        /// The buy-sheet insert takes one sheetInfo query value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertBigBuySheetInfo?sheetInfo={sheetInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertBigBuySheetInfo(string sheetInfo);

        /// <summary>
        /// Pay records are posted through a GET with the same sheetInfo parameter name as the sheet
        /// insert, on a separate path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/InsertBigBuySheetPayRecordsInfo?sheetInfo={sheetInfo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertBigBuySheetPayRecordsInfo(string sheetInfo);
        #endregion

        #region 其它相关管理与销售相关操作


        /// <summary>
        /// The sale flow read follows the compress-flag form with the byte-result type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSaleFlow?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetSaleFlow(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result sale flow read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSaleFlow1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetSaleFlow1(string whereStr);


        /// <summary>
        /// The pay flow read with the compress flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPayFlow?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetPayFlow(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result pay flow read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPayFlow1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetPayFlow1(string whereStr);

        #endregion

        #region 会员资料

        /// <summary>
        /// In this POST, isCompress comes from the URI while the List&lt;Conditions&gt; is read
        /// from the request body. A bare body style allows only one parameter that is not in the
        /// template, so any new input has to go into the URI or into that list. The Stream result
        /// is written out as raw bytes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetVipTypeInfo?isCompress={isCompress}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        Stream GetVipTypeInfo(bool isCompress, List<Conditions> where);

        /// <summary>
        /// The whole W83VipCardInfo is deserialized from the POST body, which is the single
        /// non-template parameter. A caller sending JSON must set the content type to
        /// application/json and send the object as text, as the example on
        /// InsertSupInOutSheetInfoPost shows.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "InsertVipCardInfo", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertVipCardInfo(W83VipCardInfo vipCardInfo);

        /// <summary>
        /// This has the same signature as InsertVipCardInfo on a separate route, so the two can be
        /// called independently.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "InsertVipCardInfoTest", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertVipCardInfoTest(W83VipCardInfo vipCardInfo);

        /// <summary>
        /// This call mixes its sources: columns and whereStr come from the URI query, and
        /// vipCardInfo comes from the body. Missing query values arrive as null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "UpdateVipCardInfo?columns={columns}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo UpdateVipCardInfo(W83VipCardInfo vipCardInfo, string columns, string whereStr);

        /// <summary>
        /// The VIP card read takes its conditions as a posted list instead of a whereStr, and
        /// returns a raw Stream rather than a result object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetVipCardInfo?isCompress={isCompress}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        Stream GetVipCardInfo(bool isCompress, List<Conditions> where);

        /// <summary>
        /// The integral flow record is read from the POST body, and the operation replies with a
        /// JSON W83ResultInfo.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "InsertVipCardAdjustIntergralFlow", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo InsertVipCardAdjustIntergralFlow(W83VipCardAdjustIntergralFlow integralFlow);

        /// <summary>
        /// This read uses the same pattern as GetVipCardInfo: isCompress in the URI, a Conditions
        /// list in the body and a Stream response.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetVipCardAdjustIntergralFlow?isCompress={isCompress}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        Stream GetVipCardAdjustIntergralFlow(bool isCompress, List<Conditions> where);

        /// <summary>
        /// Unlike the other VIP reads, the card pay flow uses GET with a whereStr filter and
        /// returns W83ResultByteInfo.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetVipCardPayFlow?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetVipCardPayFlow(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result card pay flow read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetVipCardPayFlow1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetVipCardPayFlow1(string whereStr);

        /// <summary>
        /// The encash flow read with the compress flag and filter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetVipEncashItemFlow?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetVipEncashItemFlow(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result encash flow read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetVipEncashItemFlow1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetVipEncashItemFlow1(string whereStr);

        /// <summary>
        /// 查询储值卡资料信息
        /// </summary>
        /// <param name="whereStr">条件示例：(CARD_ID='" + cardID + "')</param>
        /// <returns></returns>
        [WebGet(UriTemplate = "/GetSaveCardInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        W83ResultByteInfo GetSaveCardInfo(bool isCompress, string whereStr);

        /// <summary>
        /// Attribute order does not matter. WebGet placed before [OperationContract] still
        /// registers the route.
        /// </summary>
        [WebGet(UriTemplate = "/GetSaveCardInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        W83ResultInfo GetSaveCardInfo1(string whereStr);

        /// <summary>
        /// 获取储值卡调整金额流水档
        /// </summary>
        /// <param name="isCompress">结果是否压缩</param>
        /// <param name="whereStr">示例(CARD_ID='0000000002') AND (S_DATE='2009-09-01')</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSaveCardAdjustAmountFlow?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetSaveCardAdjustAmountFlow(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result adjust-amount read. The filter example in the comment on
        /// GetSaveCardAdjustAmountFlow must be URL-encoded when it is sent.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSaveCardAdjustAmountFlow1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetSaveCardAdjustAmountFlow1(string whereStr);

        /// <summary>
        /// 获取储值卡消费流水档
        /// </summary>
        /// <param name="isCompress"></param>
        /// <param name="whereStr">例:(CARD_ID='0000000002') AND (S_DATE>='2009-09-01') AND (S_DATE&lt;='2010-01-01') AND (S_NO='2009-0177') AND (BRANCH_NO='2') AND (OPER_ID='001')</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSaveCardPayFlow?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetSaveCardPayFlow(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result pay flow read for stored-value cards, keyed by the same style
        /// of filter as GetSaveCardPayFlow.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSaveCardPayFlow1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetSaveCardPayFlow1(string whereStr);

        /// <summary>
        /// 储值卡交易
        /// 供柜台机使用
        /// 调用了储值卡余额加款存储过程 proc_save_card_charge
        /// </summary>
        /// <param name="operID">操作员编号</param>
        /// <param name="cardID">储值卡Id</param>
        /// <param name="addAmount">增加金额</param>
        /// <param name="realAmount">实收金额</param>
        /// <param name="residualAmount">交易后剩余金额</param>
        /// <param name="branchNo">机构号</param>
        [OperationContract]
        [WebGet(UriTemplate = "/SaveCardCharge?operID={operID}&cardID={cardID}&addAmount={addAmount}&realAmount={realAmount}&residualAmount={residualAmount}&branchNo={branchNo}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo SaveCardCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal residualAmount, string branchNo);

        /// <summary>
        /// 储值卡消费
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <param name="cardId">卡ID</param>
        /// <param name="payDate">交易时间</param>
        /// <param name="voucherNo">交易凭证号</param>
        /// <param name="branchNo">交易店铺</param>
        /// <param name="payAmt">交易金额</param>
        /// <param name="residualAmount">交易后剩余金额</param>
        /// <param name="pwd">密码</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/SaveCardPay?accountId={accountId}&cardId={cardId}&payDate={payDate}&voucherNo={voucherNo}&branchNo={branchNo}&payAmt={payAmt}&residualAmount={residualAmount}&pwd={pwd}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo SaveCardPay(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd);
        #endregion


        /// <summary>
        /// 获取POS未上传资料按日统计单品报表资料
        /// </summary>
        /// <param name="isCompress"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportPosItemSummaryInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportPosItemSummaryInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the W83ResultInfo form of the per-item summary report read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportPosItemSummaryInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportPosItemSummaryInfo1(string whereStr);

        /// <summary>
        /// 获得POS未上传资料流水档明细
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPosItemDetailInfo?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetPosItemDetailInfo(string whereStr);

        /// <summary>
        /// 获取品类（小类）销售汇总报表数据
        /// </summary>
        /// <param name="isCompress"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportPosClassSummaryInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportPosClassSummaryInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result class summary report read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportPosClassSummaryInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportPosClassSummaryInfo1(string whereStr);

        /// <summary>
        /// 获取收营员销售汇总报表资料
        /// </summary>
        /// <param name="isCompress"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportPosCashierSummaryInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportPosCashierSummaryInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result cashier summary report read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportPosCashierSummaryInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportPosCashierSummaryInfo1(string whereStr);


        /// <summary>
        /// The customer item sale summary report with the compress flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportCustItemSaleSummaryInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportCustItemSaleSummaryInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result customer item sale summary report.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportCustItemSaleSummaryInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportCustItemSaleSummaryInfo1(string whereStr);


        /// <summary>
        /// The supplier in/out summary report with the compress flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportSupInOutSummaryInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportSupInOutSummaryInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result supplier in/out summary report.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportSupInOutSummaryInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportSupInOutSummaryInfo1(string whereStr);

        /// <summary>
        /// The class profit-by-day report with the compress flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportItemClassProfitsDayInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportItemClassProfitsDayInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result class profit-by-day report.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportItemClassProfitsDayInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportItemClassProfitsDayInfo1(string whereStr);

        /// <summary>
        /// The item profit-by-day report with the compress flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportItemProfitsDayInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportItemProfitsDayInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result item profit-by-day report.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportItemProfitsDayInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportItemProfitsDayInfo1(string whereStr);

        /// <summary>
        /// The stock summary report with the compress flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportStockItemStockSummaryInfo?isCompress={isCompress}&whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultByteInfo GetReportStockItemStockSummaryInfo(bool isCompress, string whereStr);

        /// <summary>
        /// This is the plain-result stock summary report.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportStockItemStockSummaryInfo1?whereStr={whereStr}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        W83ResultInfo GetReportStockItemStockSummaryInfo1(string whereStr);

        /// <summary>
        /// A string return with a bare body and JSON format is serialized as a quoted JSON string
        /// literal, so clients get the text with quotes and escapes rather than as raw text.
        /// funcName is bound from the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetFunctionConditionsSample?funcName={funcName}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        string GetFunctionConditionsSample(string funcName);

    }

}
