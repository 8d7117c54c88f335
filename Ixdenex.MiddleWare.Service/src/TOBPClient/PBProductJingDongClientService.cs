/*
 * Turns JingDong orders and refunds into the local big-buy sale sheet format and inserts them
 * through ItemInOutHelper, as the concrete JingDong client behind a single shared instance. The
 * private constructor builds the serializer, logger and HTTP helper, calls Init, then creates a
 * database provider that pulls connections from the global DB helper. The base class reaches these
 * objects through the overridden properties. Each write-off override maps product lines into
 * detail rows, scaling money values by 1/100, wraps them with a master record and one payment
 * record, and converts the insert result into an AjaxResult.
 */
using System.Runtime.CompilerServices;
using System.Data;
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.TOBPService.Client;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.Service.TOBPClient
{
    /// <summary>
    /// T3客户端的JingDong业务层接口
    /// </summary>
    public partial class PBProductJingDongClientService : JingDongClientServiceBase
    {

        #region SingleTon
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IDbConnection GetConnection()
        {
            // The global DB helper's connection is cast to IDbConnection, so this throws if that
            // helper returns some other type.
            return (IDbConnection)GlobalHelper._Global.GetDBHelper().GetConnection();
        }

        /// <summary>
        /// Built once when the type is initialised; the constructor is private, so Instance is the
        /// only way to reach the service.
        /// </summary>
        private static PBProductJingDongClientService instance = new PBProductJingDongClientService();
        public static PBProductJingDongClientService Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance; }
        }
        #endregion


        #region private helper variables
        /// <summary>
        /// These four fields are set only in the constructor and handed to the base class through
        /// the overridden properties below.
        /// </summary>
        private JingDongDbProvider dbProvider;
        private ITOBPClientLogger logger;
        private TOBPJsonSerializer serializer;
        private TOBPHttpImpl http;
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PBProductJingDongClientService()
        {
            serializer = new TOBPJsonSerializer();
            logger = new JingDongLogger();
            http = new TOBPHttpImpl();
            // Init runs after the serializer, logger and http helper exist but before dbProvider
            // is assigned, so during Init the DbProvider property still returns null.
            Init(this);
            // The GetConnection method itself is passed, not an open connection, so the provider
            // decides when to ask for one.
            dbProvider = new JingDongDbProvider(GetConnection, logger, GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
        }

        protected override IHttpImpl HttpImpl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return http; }
        }
        protected override IJsonSerializer JsonSerializer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return serializer; }
        }
        protected override IJingDongDbProvider DbProvider
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dbProvider; }
        }
        protected override ITOBPClientLogger Logger
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return logger; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDictionary<TKey, TValue> CreateConcurrentDictionary<TKey, TValue>(IDictionary<TKey, TValue> source)
        {
            // The new dictionary starts with a copy of every entry in source, and changes to it do
            // not touch source.
            return new ConcurrentDictionary<TKey, TValue>(source);
        }

        /// <summary>
        /// 默认核销业务员
        /// </summary>
        protected override string DefaultWriteOffSaleMan
        {
            // The value is read from the "Robot_NO" system option each time the property is used,
            // and falls back to an empty string when the option is unset.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GlobalHelper._Global.GetSysOptionValue("Robot_NO", ""); }
        }

        #region JingDong-Overrides
        /// <summary>
        /// 将订单写入系统
        /// </summary>
        /// <returns>写入结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override AjaxResult WriteOffJingDongOrderToSystem(TOBPBranchInfo branch, JingDongClientOptions options, JdOrderInfo jdOrder)
        {
            // Each JingDong product becomes one detail row, in the same order as orderProductList.
            List<W82CoBigBuySheetDetail> items = new List<W82CoBigBuySheetDetail>();

            List<JdOrderProduct> products = jdOrder.orderProductList;
            // A null or empty product list leaves items empty, but the sale sheet is still built
            // and inserted with no detail rows.
            if (products != null && products.Count > 0)
            {
                foreach (JdOrderProduct product in jdOrder.orderProductList)
                {
                    W82CoBigBuySheetDetail item = new W82CoBigBuySheetDetail();
                    item.item_no = product.localSkuId;//京东本身无货号，但jdSkuId与本系统中skuId的值意义相同
                    // JingDong prices are scaled down by 100, so a skuStorePrice of 1250 becomes
                    // 12.50.
                    item.sale_price = (decimal)product.skuStorePrice / 100;
                    item.real_price = (decimal)product.skuJdPrice / 100;
                    item.buy_qnty = product.skuCount;
                    // The line total is price times count, scaled by 100; for example 1250 × 3 =
                    // 3750 becomes 37.50.
                    item.sale_money = (decimal)(product.skuJdPrice * product.skuCount) / 100;

                    items.Add(item);
                }
            }

            //---------- 插入数据库 ---------
            string address = jdOrder.buyerFullAddress;
            if (address == null)
            {
                address = "";
            }

            // Addresses longer than 40 characters keep only their first 40, and a null address is
            // stored as an empty string.
            if (address.Length > 40)
            {
                address = address.Substring(0, 40);
                
            }

            string phone = jdOrder.buyerMobile;
            if (phone == null)
            {
                phone = "";
            }

            // The telephone field keeps at most its first 11 characters; shorter values pass
            // unchanged.
            if (phone.Length > 11)
            {
                phone = phone.Substring(0, 11);

            }

            // The master stores the JingDong order id in other1 and uses the delivery confirmation
            // time as both the actual and the required deliver date. The robot name option goes
            // into other2.
            W82CoBigBuySheet sheet = new W82CoBigBuySheet()
            {
                //Header
                SheetMaster = new W82CoBigBuySheetMaster()
                {
                    actual_deliver_date = jdOrder.deliveryConfirmTime,
                    address = address,
                    approve_flag = true,
                    approve_id = "jd",
                    branch_no = branch.branch_no,
                    oper_id = "jd",
                    oper_date = DateTime.Now,
                    order_date = jdOrder.orderPurchaseTime,
                    other1 = jdOrder.orderId.ToString(),
                    paid_amount = 0,
                    saleman_no = options.AutoWriteOffSaleMan,
                    other2 = GlobalHelper._Global.GetSysOptionValue("Robot_Name", ""),
                    require_deliver_date = jdOrder.deliveryConfirmTime,
                    sale_way = "零售",
                    reciever_id = options.AutoWriteOffSaleMan,
                    other3 = "",
                    sheet_no = "",
                    tel = phone,
                    vip_card = "",
                },
                SheetDetails = items.ToArray(),
                Payrecords = new W82CoBigBuyPayrecord[]
                {
                    new W82CoBigBuyPayrecord()  {
                        // There is a single payment line. Its amount comes from
                        // orderBuyerPayableMoney scaled by 100, not from the detail totals, so the
                        // two can differ.
                        coin_no = "0",
                        coin_rate = 1,
                        line_no = 1,
                        oper_id = options.AutoWriteOffSaleMan,
                        oper_date = DateTime.Now,
                        pay_amt = ((decimal)jdOrder.orderBuyerPayableMoney / 100),
                        pay_way = "货到付款",
                        sale_way =  "零售" ,
                        sheet_no = "",
                        memo = "京东订单"
                    }
                }
            };
            // A true State maps to success. Any other result passes the helper's Msg through as
            // the failure text.
            var ret = ItemInOutHelper.InsertCoBigBuySheet(sheet, true);
            if (ret.State)
            {
                return AjaxResult.CreateSucced();
            }
            else
            {
                return AjaxResult.CreateFaild(ret.Msg);
            }
        }

        /// <summary>
        /// 将退货订单插入到系统中
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="options"></param>
        /// <param name="jdOrder"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override AjaxResult WriteOffJingDongRefundOrderToSystem(TOBPBranchInfo branch, JingDongClientOptions options, JdOrderInfo jdOrder)
        {
            // Detail rows are built the same way as in the sale write-off, with the same scaling
            // by 100.
            List<W82CoBigBuySheetDetail> items = new List<W82CoBigBuySheetDetail>();

            IEnumerable<JdOrderProduct> products = jdOrder.orderProductList;
            // Only a null list is skipped. An empty list gives no detail rows, so the refund
            // payment amount becomes 0.
            if (products != null)
            {
                foreach (JdOrderProduct product in jdOrder.orderProductList)
                {
                    W82CoBigBuySheetDetail item = new W82CoBigBuySheetDetail();
                    item.item_no = product.localSkuId;//京东本身无货号，但jdSkuId与本系统中skuId的值意义相同
                    item.sale_price = (decimal)product.skuStorePrice / 100;
                    item.real_price = (decimal)product.skuJdPrice / 100;
                    item.buy_qnty = product.skuCount;
                    item.sale_money = (decimal)(product.skuJdPrice * product.skuCount) / 100;

                    items.Add(item);
                }
            }

            //---------- 插入数据库 ---------

            decimal payAmount = items.Sum(p => p.sale_money);
            DateTime signTime = DateTime.Parse("2000-01-01");

            // The refund master uses the cancel time for both deliver dates, leaves the address
            // empty, and puts the order id into tel as well as other1. The receiver is set to a
            // fixed account name instead of the write-off salesman.
            W82CoBigBuySheet sheet = new W82CoBigBuySheet()
            {
                //Header
                SheetMaster = new W82CoBigBuySheetMaster()
                {
                    actual_deliver_date = jdOrder.orderCancelTime,
                    address = "",
                    approve_flag = true,
                    approve_id = "jd",
                    branch_no = (string)branch.branch_no,
                    oper_id = "jd",
                    oper_date = DateTime.Now,
                    order_date = jdOrder.orderPurchaseTime,
                    other1 = jdOrder.orderId.ToString(),
                    paid_amount = 0,
                    saleman_no = options.AutoWriteOffSaleMan,
                    other2 = "退款",
                    require_deliver_date = jdOrder.orderCancelTime,
                    sale_way = "退货",
                    reciever_id = "日常账户",
                    other3 = "",
                    sheet_no = "",
                    tel = jdOrder.orderId.ToString(),
                    vip_card = "",
                },
                SheetDetails = items.ToArray(),
                Payrecords = new W82CoBigBuyPayrecord[]
                {
                    new W82CoBigBuyPayrecord()  {
                        // The refund amount is the sum of the detail sale_money values; for
                        // example, lines of 37.50 and 12.00 give 49.50.
                        coin_no = "0",
                        coin_rate = 1,
                        line_no = 1,
                        oper_id = options.AutoWriteOffSaleMan,
                        oper_date = DateTime.Now,
                        pay_amt = payAmount,
                        pay_way = "货到付款",
                        sale_way =  "退货" ,
                        sheet_no = "",
                        memo = "京东订单"
                    }
                }
            };
            // The refund is inserted through the same helper and flag as the sale, and only the
            // sale_way and amounts mark it as a return.
            var ret = ItemInOutHelper.InsertCoBigBuySheet(sheet, true);
            if (ret.State)
            {
                return AjaxResult.CreateSucced();
            }
            else
            {
                // On failure the helper's Msg is returned unchanged, so callers see the database
                // layer's own error text.
                return AjaxResult.CreateFaild(ret.Msg);
            }
        }


        #endregion
    }
}
