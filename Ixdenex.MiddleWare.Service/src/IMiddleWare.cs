/*
 * Declares the WCF service contract through which remote clients reach the middleware. It covers
 * SMS, stored-value and member card actions, item master data upkeep, flow and order queries, and
 * submit, query, cancel and refund sets for several payment gateways. Each member marked
 * [OperationContract] becomes a request-reply operation. The two database members without that
 * attribute are left out of the published contract. Bulk data often comes back through an out
 * byte[] together with an isCompress flag. The TYFake operations exist only to return record
 * types, so those types reach client metadata.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Service.BLL;

namespace Ixdenex.MiddleWare.Service
{
    [ServiceContract]
    [ServiceThrottling(Int32.MaxValue, 999999, 999999)]
    public interface IMiddleWare
    {
        /// <summary>
        /// Test is not marked IsOneWay, so it is request-reply. A client call waits for the empty
        /// reply message even though nothing is returned, so a completed call shows that the
        /// endpoint answered.
        /// </summary>
        [OperationContract]
        void Test();
        /// <summary>
        /// ValidateDataBase and the next member lack [OperationContract], so WCF leaves them out of
        /// the service description and metadata. Remote clients cannot invoke them; only code
        /// holding the implementing object directly can.
        /// </summary>
        bool ValidateDataBase();
        bool UpdateDataBase();

        /// <summary>
        /// In text-encoded messages the byte[] reply is carried base64-encoded. With default
        /// bindings the receiver's maxReceivedMessageSize is 65536 bytes and readerQuotas
        /// maxArrayLength is 16384. Large results therefore need raised limits on the receiving
        /// binding.
        /// </summary>
        [OperationContract]
        byte[] GenerateCsvBySql(string sql, string key, int cacheMinutes);
        //短信发送
        [OperationContract]
        W82RetMsg SendSms(string branchNo, string terminalNo, string mobileNo, string sms);
        //短信定时发送
        [OperationContract]
        W82RetMsg SendSmsOfDate(string branchNo, string terminalNo, string mobileNo,string date,string time, string sms);


        //储值卡支付或充值
        [OperationContract]
        W82RetMsg PayOrTopUP(string branchNo, string terminalNo, string trans_no, string lqb_pass, string cardId, string remark, decimal amount);
        //修改储值卡密码
        [OperationContract]
        W82RetMsg ModifyPayPassWord(string branchNo, string terminalNo, string cardId, string oldPwd, string newPwd);
        //获取储值卡信息(0001:卡片状态异常；0002:卡片日期异常；0003:卡片密码错误；0004:原密码错误;0005:其他错误)
        [OperationContract]
        W82Cardinfo GetCardInfo(string branchNo, string terminalNo, string cardId);
        //BLL调用
        [OperationContract]
        long GetRandPrize(ref string errorMsg, string branchNo, string flowNo, decimal amount, string vipType, decimal payAmount);

        //获取储值卡支付所需要的信息
        [OperationContract]
        W82SaveCardInfo GetSaveCardInfo(string cardId);
        //储值卡支付
        [OperationContract]
        W82RetMsg SaveCardPay(string accountId, string cardId, DateTime payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd);
        //储值卡支付后获取新的凭证号并接收储值卡销售记录
        [OperationContract]
        W82NewRetMsg GetSaveCardPayVoucher(string voucherNo, string branchNo);
        //ICRM储值卡支付
        [OperationContract]
        W82RetMsg ICRMSaveCardPay(string cardId, string payDate, string voucherNo, string cashierNo, decimal payAmt, string pwd,string[] otherParameters);


        //储值卡修改信息记录接收
        [OperationContract]
        W82RetMsg EditSaveCardInfo(string columnsNames, string columnsValues, string cardID);
        //获取储值卡充值方案
        [OperationContract]
        string[] GetChargePlan();
        //储值卡充值
        [OperationContract]
        W82RetMsg SaveCardCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo);
        //获取储值卡卡片的最后一次消费记录
        [OperationContract]
        W82RetMsg GetSaveCardSaleFlow(out W82SaveCardSaleFlow[] saleflows, string cardID);
        //储值卡编辑会员卡积分
        [OperationContract]
        W82NewRetMsg SaveCardEditVipCardIntegral(string custID, string flowNo, string cardID, decimal integral);



        //获取分店商品库存
        [OperationContract]
        W82BranchStock GetBranchStock(string item_no);
        //获取分店商品库存
        [OperationContract]
        W82BranchStock[] GetBranchStocks( );
        //修改商品类别
        [OperationContract]
        W82RetMsg EditClassInfo(string classNo, string newClassName);
        //删除商品类别
        [OperationContract]
        W82RetMsg DeleteClassInfo(string classNo);
        //插入商品类别
        [OperationContract]
        W82RetMsg InsertClassInfo(string classNo, string className);
        //修改商品品牌
        [OperationContract]
        W82RetMsg EditBrandInfo(string brandNo, string newBrandName);
        //删除商品品牌
        [OperationContract]
        W82RetMsg DeleteBrandInfo(string brandNo);
        //插入商品品牌
        [OperationContract]
        W82RetMsg InsertBrandInfo(string brandNo, string brandName);
        //修改商品单位
        [OperationContract]
        W82RetMsg EditUnitInfo(string unitNo, string newUnitName);
        //删除商品单位
        [OperationContract]
        W82RetMsg DeleteUnitInfo(string unitNo);
        //插入商品单位
        [OperationContract]
        W82RetMsg InsertUnitInfo(string unitNo, string unitName);
        //修改供应商信息
        [OperationContract]
        W82RetMsg EditSupInfo(string[] editColumns, W82HLSupInfo newSupInfo);
        //删除供应商信息
        [OperationContract]
        W82RetMsg DeleteSupInfo(string supNo);
        //插入供应商信息
        [OperationContract]
        W82RetMsg InsertSupInfo(W82HLSupInfo supInfo);
        //修改商品信息
        [OperationContract]
        W82RetMsg EditItemInfo(string[] editColumns, W82ItemInfo newItem);
        //插入商品信息
        [OperationContract]
        W82RetMsg InsertItemInfo(W82ItemInfo itemInfo);
        //插入多个商品信息
        [OperationContract]
        W82RetMsg InsertItemInfos(W82ItemInfo[] itemInfos);
        //删除商品信息
        [OperationContract]
        W82RetMsg DeleteItemInfo(string itemNo);
        //插入入库单信息
        [OperationContract]
        W82RetMsg InsertInOrderInfo(W82ReturnOrderInfo inStockOrderInfo);

        //登录分店根据分店编号获取分店最近一个月的销售流水
        [OperationContract]
        W82SaleFlow[] GetBranchSaleFlows(decimal comNo);
        //登录分店根据分店编号获取分店最近一个月的支付流水
        [OperationContract]
        W82PayFlow[] GetBranchPayFlows(decimal comNo);
        //获取指定时间范围内的入库单记录
        [OperationContract]
        W82InOrderInfo[] GetInStockOrders(DateTime startDate, DateTime endDate);
        //获取指定时间范围内的出库单记录
        [OperationContract]
        W82ReturnOrderInfo[] GetReturnOrders(DateTime startDate, DateTime endDate);



        //获取会员卡信息
        [OperationContract]
        W82SaveCardInfo GetVipCardInfo(string cardId);

        //获取会员卡信息
        [OperationContract]
        W82RetMsg TYGetOneVipCardInfo(out W82PublicVipInfo vipInfo, string cardID);

        //获取会员卡信息压缩版
        [OperationContract]
        W82RetMsg TYGetVipCardInfo(out byte[] data, string where, bool isCompress, string endDate);

        //添加会员卡信息
        [OperationContract]
        W82RetMsg TYInsertIntoVipCardInfo(W82PublicVipInfo vipInfo);

        /// <summary>
        /// TYInsertIntoVipCardInfo takes a W82PublicVipInfo, but this variant takes every field as
        /// a plain string, including birthday, startDate and endDate. The date format is therefore
        /// decided by whatever parses these strings, not by DataContract DateTime serialization.
        /// </summary>
        [OperationContract]
        W82RetMsg TYDatetimeInsertIntoVipCardInfo(string cardID, string typeID, string vipName, string sex, string birthday, string vip_idno, string mobileNo, string startDate, string endDate);

        //会员卡编辑
        [OperationContract]
        W82RetMsg EditVipCardInfo(string[] eidtColumns, W82PublicVipInfo newCardInfo);


        //会员卡登陆
        [OperationContract]
        W82RetMsg VipLogin(string cardId, string passWord, int pwdType);
        //会员卡积分支付
        [OperationContract]
        W82RetMsg VipIntegralPay(string accountID, string cardID, string voucherNo, DateTime payDate, string branchNo, string posID, decimal payInt, decimal payAmount);
        //获取储值卡卡片的最后一次消费记录
        [OperationContract]
        W82RetMsg GetVipCardPayFlow(out W82VipCardPayFlow[] payflows, string cardID);
        //储值卡积分支付(2015-5-11改为带有操作员)
        [OperationContract]
        W82RetMsg VipIntegralPay2(string accountID, string cardID, string voucherNo, DateTime payDate, string branchNo, string posID, decimal payInt, decimal payAmount,string operID);


        /// <summary>
        /// Returns a bare string with no W82RetMsg wrapper. Any status must therefore travel inside
        /// the string itself or as a fault.
        /// </summary>
        [OperationContract]
        string GetOptionInfo(string systemId);


        //提交订单
        [OperationContract]
        W82OrderResult SubmitOrderAndPay(string orderID, string title, decimal amount, string orderDesc, int payType, string userBarcode, string branchNo, string terminalID);

        //提交订单并跟据金额支付
        [OperationContract]
        W82PartialOrderResult SubmitPartialOrder(string orderID, string title, decimal amount, string orderDesc, string branchNo, string terminalID);

        //订单查询
        [OperationContract]
        W82QueryResult QueryOrder(string orderid ) ;

        //订单撤销
        [OperationContract]
        W82CancelResult CancelOrder(string orderid ) ;

        //订单退款
        [OperationContract]
        W82RefundResult RefundOrder(string srcOrderid, decimal amount, string refundReason);


        //支付宝当面付打包
        //本次交易20150526修改后由客户端给出支付条码交易


        //提交订单
        [OperationContract]
        W82OrderResult Alipay2SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString);

        //提交订单并跟据金额支付
        [OperationContract]
        W82PartialOrderResult Alipay2SubmitPartialOrder(string sheetNo, string subject, decimal amount, string cashierNo, string branchNo, string terminalID, string itemString);

        //订单查询
        [OperationContract]
        W82QueryResult Alipay2QueryOrder(string sheet_no);

        //订单撤销
        [OperationContract]
        W82CancelResult Alipay2CancelOrder(string orderid);

        //订单退款
        [OperationContract]
        W82RefundResult Alipay2RefundOrder(string trandNo, string sheetNo, decimal amount);

        //微信当面付打包
        //本次交易20150528修改后由客户端给出支付条码交易


        //提交订单
        [OperationContract]
        W82OrderResult Wechat1SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID);


        //订单查询
        [OperationContract]
        W82QueryResult Wechat1QueryOrder(string trandNo, string sheetNo);


        //订单撤销
        [OperationContract]
        W82CancelResult Wechat1CancelOrder(string trandNo, string sheetNo);

        //订单退款
        [OperationContract]
        W82RefundResult Wechat1RefundOrder(string trandNo, string sheetNo, decimal amount);




        #region 自有商城(代理PHP接口)


        /// <summary>
        /// Each ZY operation in this region opens with the same five strings: branchNo, terminalNo,
        /// verData, shopData and timeData. The later parameters vary by call and add user, card,
        /// proof, address, cart or service data.
        /// </summary>
        [OperationContract]
        QUALEVEXLoginUser ZYLoginIn(string branchNo, string terminalNo, string verData, string shopData, string timeData);
        /// <summary>
        /// Logout takes only the five common strings and returns W82RetMsg, while ZYLoginIn returns
        /// QUALEVEXLoginUser.
        /// </summary>
        [OperationContract]
        W82RetMsg ZYLoginOut(string branchNo, string terminalNo, string verData, string shopData, string timeData);
        /// <summary>
        /// ZYSubmitTrade and ZYRegeditUser share an identical eleven-parameter list. Only the
        /// operation name tells them apart on the wire.
        /// </summary>
        [OperationContract]
        W82RetMsg ZYSubmitTrade(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string proofData, string addressData, string cartData, string serviceData);
        [OperationContract]
        W82RetMsg ZYRegeditUser(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string proofData, string addressData, string cartData, string serviceData);
        /// <summary>
        /// After the five common strings, this call adds only userData, cardData and addressData,
        /// with no proof, cart or service data.
        /// </summary>
        [OperationContract]
        W82RetMsg ZYGetEUserInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string addressData);
        /// <summary>
        /// Adds a single userData string to the five common strings.
        /// </summary>
        [OperationContract]
        W82RetMsg ZYResCustomerPwd(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData);
        /// <summary>
        /// Takes ten parameters: ZYSubmitTrade's list without serviceData.
        /// </summary>
        [OperationContract]
        W82RetMsg ZYSubmitReturnRecord(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string proofData, string addressData, string cartData);
        /// <summary>
        /// This operation and the next carry no parameter beyond the five common strings.
        /// </summary>
        [OperationContract]
        W82RetMsg ZYChangeCasherPwd(string branchNo, string terminalNo, string verData, string shopData, string timeData);
        [OperationContract]
        W82RetMsg ZYAddOrModifyCasherInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData);
        /// <summary>
        /// This operation and the next each add only cartData to the five common strings.
        /// </summary>
        [OperationContract]
        W82RetMsg ZYAddStorageInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string cartData);
        [OperationContract]
        W82RetMsg ZYAddGoodsStocksInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string cartData);
        #endregion

        //退货计算(传进接受退货的结构化数据，但返回结构化数据)
        [OperationContract]
        CalculatorReturnOrderInfo ZYReturnCalculator(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string addressData, string cartData);



        //获取某一供应商指定商品的进出流水明细(不含入库单流水)
        [OperationContract]
        W82SupItemInOutFlow[] GetItemInOutFlowOfSup(string supNo, DateTime startDate, DateTime endDate);


        //获取总公司商品资料
        [OperationContract]
        W82ItemInfo[] GetItemInfo(int itemIndex);

        //获取总公司商品图片
        /// <returns>返回图片字节和量词</returns>
        [OperationContract]
        W82RetItemImageMsg GetItemImage(string itemNo);



        //插入共采大单据表
        [OperationContract]
        W82RetMsg InsertCoBigBuySheet(W82CoBigBuySheet sheet);
        //获取共采大单据表
        [OperationContract]
        W82RetMsg GetCoBigBuySheetByOne(out byte[] data, bool isCompress, string startDate, string endDate);



        //获取参数表备份一个月的数据
        [OperationContract]
        W82ParameterInfo[] GetParameterInfo(int type);

        /// <summary>
        /// 获取VIP会员信息a
        /// </summary>
        [OperationContract]
        byte[] GetVIPInfoOfFile(string operDate);


        //获取商品类别信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetALLClassInfo(out byte[] data, bool isCompress, string endDate);
        //删除商品类别信息
        [OperationContract]
        W82RetMsg TYDeleteClassInfo(string classNo);
        //编辑商品类别信息
        [OperationContract]
        W82RetMsg TYUpdateClassInfo(string classNo, string[] editColumns, W82TYClassInfo newClassInfo);
        //假数据(引导服务器生成元数据结构体)
        [OperationContract]
        W82TYClassInfo TYFakeGetClassInfo();


        //获取商品单位信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetALLUnitInfo(out byte[] data, bool isCompress, string endDate);
        //删除商品单位信息
        [OperationContract]
        W82RetMsg TYDeleteUnitInfo(string unitNo);
        //编辑商品单位信息
        [OperationContract]
        W82RetMsg TYUpdateUnitInfo(string unitNo, string[] editColumns, W82TYUnitInfo newUnitInfo);
        //假数据(引导服务器生成元数据结构体)
        [OperationContract]
        W82TYUnitInfo TYFakeGetUnitInfo();


        //获取商品单位信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetAllBrandInfo(out byte[] data, bool isCompress, string endDate);
        //删除商品单位信息
        [OperationContract]
        W82RetMsg TYDeleteBrandInfo(string brandNo);
        //编辑商品单位信息
        [OperationContract]
        W82RetMsg TYUpdateBrandInfo(string brandNo, string[] editColumns, W82TYBrandInfo newBrandInfo);
        //假数据(引导服务器生成元数据结构体)
        [OperationContract]
        W82TYBrandInfo TYFakeGetBrandInfo();


        //获取商品单位信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetAllSupInfo(out byte[] data, bool isCompress, string endDate);
        //删除商品单位信息
        [OperationContract]
        W82RetMsg TYDeleteSupInfo(string supNo);
        //编辑商品单位信息
        [OperationContract]
        W82RetMsg TYUpdateSupInfo(string supNo, string[] editColumns, W82HLSupInfo newSupInfo);
        //假数据(引导服务器生成元数据结构体)
        [OperationContract]
        W82HLSupInfo TYFakeGetSupInfo();


        //获取商品单位信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetAllItemInfo(out byte[] data, bool isCompress, string endDate);
        //删除商品单位信息
        [OperationContract]
        W82RetMsg TYDeleteItemInfo(string itemNo);
        //编辑商品单位信息
        [OperationContract]
        W82RetMsg TYUpdateItemInfo(string itemNo, string[] editColumns, W82ItemInfo newItemInfo);
        //假数据(引导服务器生成元数据结构体)
        [OperationContract]
        W82ItemInfo TYFakeGetItemInfo();


        //获取商品规格价格信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetAllItemSpecInfo(out byte[] data, bool isCompress, string endDate);
        /// <summary>
        /// An out byte[] carries no type information. W82TYSpecPriceInfo reaches the WSDL and
        /// generated client proxies only through this return type, so removing the operation
        /// removes that generated class.
        /// </summary>
        [OperationContract]
        W82TYSpecPriceInfo TYFakeGetItemSpecInfo();


        //获取商品单位信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetAllItemStockInfo(out byte[] data, bool isCompress, string endDate);
        /// <summary>
        /// Pairs with TYGetAllItemStockInfo above. W82BranchStock also appears in the signatures of
        /// GetBranchStock and GetBranchStocks.
        /// </summary>
        [OperationContract]
        W82BranchStock TYFakeGetItemStockInfo();


        //获取往来往来单位信息(压缩数据)
        [OperationContract]
        W82RetMsg TYGetAllCustInfo(out byte[] data, bool isCompress, string endDate);
        //删除商品单位信息
        [OperationContract]
        W82RetMsg TYDeleteCustInfo(string custNo);
        //编辑商品单位信息
        [OperationContract]
        W82RetMsg TYUpdateCustInfo(string custNo, string[] editColumns, W82CustInfo newCustInfo);
        //假数据(引导服务器生成元数据结构体)
        [OperationContract]
        W82CustInfo TYFakeGetCustInfo();

        //根据具体操作流水获取销售单据和销售流水
        [OperationContract]
        string TYGetSaleflowsByOneFlow(string branchNO, string flowNO);
        //根据具体操作流水获取销售单据和销售流水
        [OperationContract]
        W82SaleFlow TYFakeGetSaleflow(string branchNO, string flowNO);

        //扫付商家上传付款流水
        [OperationContract]
         W82RetMsg UpLoadMerchantSalePayflow(W82ShopsSaleflow[] flows);
        //联名卡公司根据流水号获取对应的流水记录 vip.branch
        [OperationContract]
        W82RetMsg GetSaleFlowOfFlowNo(out W82ItemSaleFlow[] saleflows, string flowNo);

        //插入总部服务器和分店服务器(形成销售订货特别单据)
        [OperationContract]
        W82RetMsg TYGetBaseSaleSheetByOne(out byte[] data, bool isCompress, string startDate, string endDate);
        //插入总部服务器和分店服务器(形成销售订货特别单据)
        [OperationContract]
        W82RetMsg TYGetBaseSaleSheetByTwo(out string data, string startDate, string endDate);
        /// <summary>
        /// WCF returns out parameters in the reply message, so the client gets both the W82RetMsg
        /// and data. The client's prior value of data is never sent.
        /// </summary>
        [OperationContract]
        W82RetMsg TYGetBaseSaleSheetBySheetNo(out string data, string sheetNo);
        //获取基本特别销售训兼明细表
        [OperationContract]
        W82CoSaleSheet TYFakeGetBaseSaleSheet();
        //插入总部服务器和分店服务器(形成销售订货特极单据)
        [OperationContract]
        W82RetMsg TYInsertBaseSaleSheetInfo(string sheetInfo,ref string sheetNo);
        /// <summary>
        /// The ref sheetNo is serialized in both the request and the reply, so whatever value the
        /// service leaves in it replaces the caller's. TYInsertBaseSaleSheetInfo has the same
        /// signature and differs only by name.
        /// </summary>
        [OperationContract]
        W82RetMsg TYInsertBaseSaleSheetByOne(string sheetInfo,ref string sheetNo);


        #region 会员积分抵现
        //收银员登录
        [OperationContract]
        W82RetMsg LJCashierLogin(string casherNo, string cashierPWD,ref string token);
        //会员注册
        [OperationContract]
        W82RetMsg LJUserRegister(string token, string mobile);
        //获取会员信息
        [OperationContract]
        W82RetMsg LJGerUserInfo(string token, string mobile);
        //获取会员积分密钥
        [OperationContract]
        W82RetMsg LJGetCheckID(string token, string mobile);
        //会员密钥验证
        [OperationContract]
        W82RetMsg LJCheckID(string token, string mobile, string checkID, string userWriteID);
        //会员D密钥验证
        [OperationContract]
        W82RetMsg LJCheckDKey(string token, string userID, string userWriteID);
        //会员积分抵现
        [OperationContract]
        W82RetMsg LJSubmitOrder(string token, string mobile, string checkID,string key,  string summery, string items);
        #endregion
        #region 会员卡流水
        /// <summary>
        /// Unlike JCCardFlowInsert, which returns W82RetMsg, this lookup returns W82NewRetMsg and
        /// takes a single string key.
        /// </summary>
        [OperationContract]
        W82NewRetMsg JCGetVipCardID(string cardIDorMobileNo);
        /// <summary>
        /// operNumber and changeNum are int while changePrice is decimal, so this signature cannot
        /// carry fractional quantities.
        /// </summary>
        [OperationContract]
        W82RetMsg JCCardFlowInsert(string branchNo, string flowNo, string jCCardNo, string itemNo, string actionType, int operNumber, string itemNoChange, int changeNum, decimal changePrice, string operName);
        #endregion

        #region 数据查询
        /// <summary>
        /// The sql string passes through the contract unchanged. The nested List&lt;string&gt;
        /// reply is serialized as an array of string arrays, so svcutil-generated clients see
        /// string[][] unless configured to map collections to List.
        /// </summary>
        [OperationContract]
        List<List<string>> SelectDataManage(string sql);
        #endregion

        #region 打折券
        /// <summary>
        /// The DZQ operations take items, payments and sales as single strings (itemStr, payString,
        /// saleString) rather than data contracts. Their formats are defined only by the
        /// implementation's parsing.
        /// </summary>
        [OperationContract]
        W82NewRetMsg DZQGetdzqCalc(string branchNo, string vipNo, string itemStr);
        /// <summary>
        /// Returns W82RetMsg, whereas the two calls around it return W82NewRetMsg.
        /// </summary>
        [OperationContract]
        W82RetMsg DZQUsedzqCalc(string branchNo, string flowNo, string dzqNo);
        [OperationContract]
        W82NewRetMsg DZQCreateCalc(string branchNo, string payString, string saleString, string vipNo);
        #endregion

        #region Json通信方式
        /// <summary>
        /// 获取储值卡绑定信息
        /// </summary>
        [OperationContract]
        string GetSaveCardInfoOfJson(string cardID);

        /// <summary>
        /// 储值卡消费并返回结果
        /// </summary>
        [OperationContract]
        string SaveCardPayAndResult(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd,bool isResult);



        /// <summary>
        /// Mirrors the six parameters of SaveCardCharge and adds isResult, but returns a string
        /// instead of W82RetMsg. SaveCardPayAndResult does the same for SaveCardPay, with payDate
        /// also turned into a string.
        /// </summary>
        [OperationContract]
        string SaveCardChargeAndResult(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo, bool isResult);


        /// <summary>
        /// This query and the following ones take their date range as strings and return a string,
        /// so no DateTime serialization applies and the date format is set by the implementation.
        /// </summary>
        [OperationContract]
        string GetSaveCardInfoBySend(string startDate, string endDate);
        [OperationContract]
        string GetSaveCardInfoByEdit(string startDate, string endDate);
        /// <summary>
        /// The numeric suffix in this name and the next two is part of the operation name that
        /// clients bind to. Renaming changes the wire action.
        /// </summary>
        [OperationContract]
        string GetCardSaleFlowOf20150410(string cardID, string startDate, string endDate);
        [OperationContract]
        string GetSaveCardAddMoneyFlowOf20150410(string cardID, string startDate, string endDate);
        [OperationContract]
        string GetSaveCardReplaceLog20150410(string startDate, string endDate);



        /// <summary>
        /// W82NewSaveCardSaleFlow, W82SaveCardAddMoneyFlow and W82ReplaceCardLog appear in no other
        /// signature in this contract. These three fake operations are what put those types into
        /// metadata for clients.
        /// </summary>
        [OperationContract]
        W82NewSaveCardSaleFlow TYFakeGetW82NewSaveCardSaleFlow();
        [OperationContract]
        W82SaveCardAddMoneyFlow TYFakeGetW82SaveCardAddMoneyFlow();
        [OperationContract]
        W82ReplaceCardLog TYFakeGetW82ReplaceCardLog();
        /// <summary>
        /// W82SaveCardInfo and W82NewRetMsg already appear elsewhere, for example in
        /// GetSaveCardInfo and JCGetVipCardID.
        /// </summary>
        [OperationContract]
        W82SaveCardInfo TYFakeW82SaveCardInfo();
        [OperationContract]
        W82NewRetMsg TYFakeGetNewRetMsg();

        #endregion

        /// <summary>
        /// Parameterless, with a byte[] reply, so the same message-size limits as other byte-array
        /// replies apply.
        /// </summary>
        [OperationContract]
        byte[] GetOnline();
        //获取指定分店的item_plu表一个月的数据
        [OperationContract]
        W82NewRetMsg GetItemPlu(string guid, string itemNo);

        #region 百度钱包
        //百度钱包支付打包

        //提交订单
        [OperationContract]
        W82OrderResult BestPaySubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString);
        /// <summary>
        /// BestPay query, refund and reverse key on sheetNo alone. Wechat1QueryOrder, by contrast,
        /// takes both a trade number and a sheet number.
        /// </summary>
        [OperationContract]
        W82QueryResult BestPayQueryOrder(string sheetNo);
        /// <summary>
        /// Refund and reverse share the same signature and result type, so only the operation name
        /// selects which action is requested.
        /// </summary>
        [OperationContract]
        W82RefundResult BestPayRefundOrder(string sheetNo, decimal orderAmount);
        /// <summary>
        /// Reverse returns W82RefundResult, not the W82CancelResult used by the other gateways'
        /// cancel operations.
        /// </summary>
        [OperationContract]
        W82RefundResult BestPayReverseOrder(string sheetNo, decimal orderAmount);
        #endregion

        #region 联动优势
        //联动优势扫付打包
        //提交订单
        [OperationContract]
        W82OrderResult UMPaySubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString);
        /// <summary>
        /// The UMPay set mirrors BestPay. Its submit has the same parameters, including
        /// attachAmount, and its query, refund and reverse take only sheetNo.
        /// </summary>
        [OperationContract]
        W82QueryResult UMPayQueryOrder(string sheetNo);
        [OperationContract]
        W82RefundResult UMPayRefundOrder(string sheetNo, decimal orderAmount);

        [OperationContract]
        W82RefundResult UMPayReverseOrder(string sheetNo, decimal orderAmount);

 


        /// <summary>
        /// Takes a single orderDate string and returns W82RefundResult.
        /// </summary>
        [OperationContract]
        W82RefundResult UMPayGetOrderDetail(string orderDate);


        #endregion
        //纳华融云算支付
        //提交订单
        [OperationContract]
        W82OrderResult NaHuaSuanSubmitOrder(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString);
        /// <summary>
        /// NaHuaSuan's submit has no attachAmount. The set also adds a cancel that returns
        /// W82CancelResult.
        /// </summary>
        [OperationContract]
        W82QueryResult NaHuaSuanQueryOrder(string sheetNo);
        [OperationContract]
        W82RefundResult NaHuaSuanRefundOrder(string sheetNo, decimal orderAmount);


        [OperationContract]
        W82CancelResult NaHuaSuanCancelOrder(string sheetNo);

        /// <summary>
        /// Sync passes createTime and payTime as strings along with four separate decimal amounts.
        /// Arguments are bound by position in C# callers, so the amount order must be kept.
        /// </summary>
        [OperationContract]
        W82OrderResult NaHuaSuanSyncOrder(string sheetNo, string vipMobile, string createTime,string payTime, decimal otherAmount, decimal nahuasuanAmount, decimal totalAmount, decimal payAmount, string itemString);


        //外部接口错误返回错误代码UploadError0000-9999
        [OperationContract]
        DCResult UploadClasses(ClassRequest request);
        //外部接口错误返回错误代码UploadError0000-9999
        [OperationContract]
        DCResult UploadSuppliers(SupplierRequest request);
        //外部接口错误返回错误代码UploadError0000-9999
        [OperationContract]
        DCResult UploadItems(ItemRequest request);


        //云云平台上传销售流水
        //外部接口错误返回错误代码UploadError0000-9999
        [OperationContract]
        DCResult UploadJxcflows(JxcflowRequest request);
        //外部接口错误返回错误代码UploadError0000-9999
        [OperationContract]
        DCResult UploadUnapprovedJxcflows(JxcflowUnapproveRequest request);
        //外部接口错误返回错误代码UploadError0000-9999
        [OperationContract]
        DCResult UploadStock(StockRequest request);


        //微信钱包
        [OperationContract]
        W82NewRetMsg GetHMACMD5(string key, string content);
        //微信正式接口
        [OperationContract]
        W82OrderResult Wechat2SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID,string[] otherParameters);

        /// <summary>
        /// Wechat3 replaces Wechat2's string[] otherParameters with a single itemInfo string; all
        /// other parameters match.
        /// </summary>
        [OperationContract]
        W82OrderResult Wechat3SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID, string itemInfo);

        /// <summary>
        /// Has the same parameter list as Wechat2SubmitOrderAndPay.
        /// </summary>
        [OperationContract]
        W82OrderResult OKSubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID, string[] otherParameters);

        /// <summary>
        /// Takes sheetNo before trandNo, the reverse of Wechat1QueryOrder. Both are strings, so
        /// swapped arguments compile without error.
        /// </summary>
        [OperationContract]
        W82QueryResult OKQueryOrder(string sheetNo, string trandNo);


        /// <summary>
        /// Like SubmitPartialOrder, this partial submit has no userBarcode. The spelling of the
        /// name is part of the wire action clients bind to.
        /// </summary>
        [OperationContract]
        W82PartialOrderResult Wechat1SubmitPartialOrdery(string sheetNO, string subject, decimal sheetAmt, string branchNo, string terminalID, string[] otherParameters);

        /// <summary>
        /// Differs from Wechat1SubmitPartialOrdery only by taking an itemInfo string instead of
        /// string[] otherParameters.
        /// </summary>
        [OperationContract]
        W82PartialOrderResult Wechat2SubmitPartialOrdery(string sheetNO, string subject, decimal sheetAmt, string branchNo, string terminalID, string itemInfo);

        /// <summary>
        /// Carries both the pay sheet number and a separate refund sheet number, with sheetAmount
        /// and refundAmount passed apart. This lets the refund amount be stated independently of
        /// the sheet total.
        /// </summary>
        [OperationContract]
        W82RefundResult Wechat1RefundOrder2(string wechatTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo, decimal sheetAmount, decimal refundAmount);

        /// <summary>
        /// Takes four identifiers: the gateway refund and trade numbers plus both sheet numbers.
        /// </summary>
        [OperationContract]
        W82QueryResult Wechat1QueryRefundOrder(string wechatRefundTrandNo, string wechatTrandNo, string tigerPaySheetNO, string tigerRefundSheetNo);

        /// <summary>
        /// Has a single amount, unlike Wechat1RefundOrder2, which separates the sheet amount from
        /// the refund amount.
        /// </summary>
        [OperationContract]
        W82RefundResult Alipay2RefundOrder2(string alypayTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo, decimal amount);


        /// <summary>
        /// Takes three identifiers and has no gateway refund number, unlike
        /// Wechat1QueryRefundOrder.
        /// </summary>
        [OperationContract]
        W82QueryResult Alipay2QueryRefundOrder(string alypayTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo);

        /// <summary>
        /// 获取网关支付版本号
        /// </summary>
        [OperationContract]
        string GetMiddleWareVersionNo();


     

        /// <summary>
        /// 华微聚合支付提交订单并支付
        /// </summary>
        /// <param name="parameters">如="oid=15112514284172202&amt=0.02&bodyt=wxpay&uid=15112514362079826"</param>
        [OperationContract]
        W82NewRetMsg HwgzfPay(string url, string parameters);

        //检查商品条码的重量(是否超重)
        [OperationContract]
        W82RetMsg CheckItemWeight(string itemNo, decimal weight, string[] parameters);

        //获取某指定公司某分店某POS的处理状态
        [OperationContract]
        W82RetMsg GetDataTransActionState(string branchNo, string posID, string[] parameters);


        #region 无人超市API

        /// <summary>
        /// The first three NoCashierStore operations share a guid, and all four end with string[]
        /// parameters. Each returns its own result type.
        /// </summary>
        [OperationContract]
        NoCashierStoreBindItemNoResultInfo NoCashierStoreEpcBindItemNo(string guid, string epc, string itemNo, int itemType, string[] parameters);

        /// <summary>
        /// epcs is one string, in contrast to the single epc in the bind call, so its inner format
        /// is set by the implementation. payType is an int.
        /// </summary>
        [OperationContract]
        NoCashierStoreResultInfo NoCashierStoreGetItemOrPay(string guid, string epcs, int payType, string[] parameters);

        /// <summary>
        /// Looks up pay state by guid and tradeNo.
        /// </summary>
        [OperationContract]
        NoCashierStorePayResultInfo NoCashierStoreGetPayState(string guid, string tradeNo, string[] parameters);

        /// <summary>
        /// Takes branchNo and posID instead of guid and carries a bool isLogin rather than using
        /// separate operations.
        /// </summary>
        [OperationContract]
        NoCashierStoreLoginOutResultInfo NoCashierStoreLoginOut(string branchNo, string posID, bool isLogin, string[] parameters);

        /// <summary>
        /// content travels as a byte[] in the request, so the service binding's
        /// maxReceivedMessageSize and maxArrayLength limit how much can be sent.
        /// </summary>
        [OperationContract]
        W82RetMsg CreateCertImage(string parameters, byte[] content);

        #endregion

        #region  聚合支付
        /// <summary>
        /// Puts branchNo before cashierNo, while Alipay2SubmitOrderAndPay has cashierNo before
        /// branchNo. Both are strings, so a swap compiles silently.
        /// </summary>
        [OperationContract]
        W82OrderResult TigerPaySubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string cashierNo, string terminalID, string itemString, string[] otherParameters);

        /// <summary>
        /// This query and the refund calls below take trandNo before sheetNo.
        /// </summary>
        [OperationContract]
        W82QueryResult TigerPayQueryOrder(string trandNo, string sheetNo, string[] otherParameters);

        /// <summary>
        /// Passes the refund amount as a decimal along with both identifiers.
        /// </summary>
        [OperationContract]
        W82RefundResult TigerPayRefundOrder(string trandNo, string sheetNo, decimal amount, string[] otherParameters);

        /// <summary>
        /// The refund query takes no refund sheet number, unlike Wechat1QueryRefundOrder.
        /// </summary>
        [OperationContract]
        W82QueryResult TigerPayQueryRefundOrder(string trandNo, string sheetNo, string[] otherParameters);

        #endregion

        /// <summary>
        /// time is passed as a string, and extra values go in a string[].
        /// </summary>
        [OperationContract]
        W82RetMsg SendVipNotice(string sendType, string branchNo, string vipNo, string flowNo, decimal amount, decimal integral, string time, string[] otherParameters);

        #region 会员通知
        /// <summary>
        /// WCF rejects two operations with the same name in one contract, so this variant needs its
        /// own name. It replaces the string[] with three named strings and one otherParameters
        /// string.
        /// </summary>
        [OperationContract]
        W82RetMsg SendVipNotice1(string sendType, string branchNo, string vipNo, string flowNo, decimal amount, decimal integral,
      string time, string other1, string other2, string other3, string otherParameters);

        #endregion

        #region   联拓运算支付
        /// <summary>
        /// Every YunPay operation takes payTime as a string. The partial submit has no barcode.
        /// </summary>
        [OperationContract]
        W82PartialOrderResult YunPaySubmitPartialOrdery(string sheetNo, string subject, decimal amount, string branchNo, string terminalID, string payTime, string[] otherParameters);

        /// <summary>
        /// Names its parameters sheetNO and sheetAmt, but position, not name, binds C# callers to
        /// them.
        /// </summary>
        [OperationContract]
        W82OrderResult YunPaySubmitOrderAndPay(string sheetNO, string subject, decimal sheetAmt, string userBarCode, string branchNo,
            string terminalID, string payTime, string[] otherParameters);

        /// <summary>
        /// Queries by sheetNo and payTime only, without a trade number.
        /// </summary>
        [OperationContract]
        W82QueryResult YunPayQueryOrder(string sheetNo, string payTime, string[] otherParameters);

        /// <summary>
        /// The cancel takes an amount, unlike the other gateways' cancel operations, which take
        /// only identifiers.
        /// </summary>
        [OperationContract]
        W82CancelResult YunPayCancelOrder(string trandNo, string sheetNo, string payTime, decimal amount, string[] otherParameters);

        [OperationContract]
        W82RefundResult YunPayRefundOrder(string trandNo, string sheetNo, string payTime, decimal amount, string[] otherParameters);

        #endregion

        #region   Tiger软件加密
        //Tiger软件加密
        [OperationContract]
        string LanvaViadog(int codeLength, string codes);
        #endregion


        #region 微信小程序
        /// <summary>
        /// All three parameters are strings and so is the reply. SetItemPluInfo has the same
        /// signature, so only the operation name chooses between reading and writing.
        /// </summary>
        [OperationContract]
        string GetItemPluInfo(string itemno, string parameter, string itemsubno);

        [OperationContract]
        string SetItemPluInfo(string itemno, string parameter, string itemsubno);
        #endregion

        //订单确认

        [OperationContract]
        W82RetMsg OrderApprove(string branchNo, string orderNo, string other);

        #region 通用获取Post方式Json调用接口
        /// <summary>
        /// CheckFilesInfo and GetOtherAction share the same content, par1 and par2 string
        /// parameters and return strings.
        /// </summary>
        [OperationContract]
        string CheckFilesInfo(string content, string par1, string par2);

        [OperationContract]
        String GetOtherAction(string content, string par1, string par2);

        /// <summary>
        /// Returns W82RetItemImageMsg, the same type as GetItemImage.
        /// </summary>
        [OperationContract]
        W82RetItemImageMsg GetImage(string type, string key, string par1, string par2);

        #endregion
        #region 金电聚合支付
        /// <summary>
        /// Takes eight strings, including url and encoding, and returns W82NewRetMsg.
        /// </summary>
        [OperationContract]
        W82NewRetMsg JSBankPort(string type, string url, string data1, string data2,
        string data3, string data4, string data5, string encoding);

        #endregion

        #region 通联卡积分抵现
        /// <summary>
        /// The leading underscore is needed because C# identifiers cannot begin with a digit. The
        /// published operation names include it.
        /// </summary>
        [OperationContract]
        _168Result_auth_info _168CashierLogin(string store_no, string secret, string par1, string par2);

        /// <summary>
        /// _168GetVip and _168VipPay both take an auth_code string, and the login returns
        /// _168Result_auth_info.
        /// </summary>
        [OperationContract]
        _168Result_getvip_info _168GetVip(string branch_no, string auth_code, string barcode, string par1, string par2);

        /// <summary>
        /// amt is a decimal, and order_no is passed alongside the barcode.
        /// </summary>
        [OperationContract]
        _168Result_vippay_info _168VipPay(string branch_no, string auth_code, string barcode, decimal amt, string order_no, string par1, string par2);
        #endregion


        #region 开票

        /// <summary>
        /// Returns W82RetInvoic and passes three extra strings after the body.
        /// </summary>
        [OperationContract]
        W82RetInvoic SendInvoic(string branch_no, string flow_no, decimal amount, string body, string par1, string par2, string par3);

        #endregion

        #region 预备会员

        //获取预备会员信息
        [OperationContract]
        W82ZBLVipInfo ZBLGetVipInfo(string shopId, string mobile_no);


        //保存预备会员信息
        [OperationContract]
        W82RetMsg ZBLSaveVipInfo(string cardNumber, string typeId, string typeName, string vipName, int vipSex, string vipBirthday, string mobileNo, string vipTel, string vipEmail,
       int grade, string vipZip, string vipAddress, string vipStartDate, string vipEndDate, int shopId, string branchNo, string branchName,
       string operId, string operName, string operDate);

        //获取订单信息
        [OperationContract]
        W82ZBLSavOrderInfo ZBLSaveOrderInfo(string branch_no, string flow_no);


        //插入订单信息明细
        [OperationContract]
        W82RetMsg ZBLPay(string branch_no, string flow_no, string shop_id, string mobile_no, decimal sale_amt, string details,
       string other1, string other2, string other3);

        /// <summary>
        /// Uses the same branch, flow and shop identifiers as ZBLPay, without mobile_no, sale_amt
        /// or details.
        /// </summary>
        [OperationContract]
        W82QueryResult ZBLPayQuery(string branch_no, string flow_no, string shop_id,
            string other1, string other2, string other3);
        #endregion

        /// <summary>
        /// The three TigerAction operations share one ten-parameter list: type, seven strings and
        /// two byte arrays. They differ only in reply form. Both byte arrays count toward request
        /// size limits.
        /// </summary>
        [OperationContract]
        byte[] TigerActionBackByte(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9);

        /// <summary>
        /// Same parameters as TigerActionBackByte, with a string reply.
        /// </summary>
        [OperationContract]
        string TigerActionBackJson(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9);

        /// <summary>
        /// Same parameters again, also with a string reply; only the operation name tells it apart
        /// from TigerActionBackJson.
        /// </summary>
        [OperationContract]
        string TigerActionBackStr(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9);

    }
}
