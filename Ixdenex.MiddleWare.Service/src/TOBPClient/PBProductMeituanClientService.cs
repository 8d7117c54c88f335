/*
 * Connects a Meituan client base class to this system and records Meituan sales and refunds as
 * big-buy sheets. One shared instance holds the HTTP, JSON, logging and database helpers that the
 * base class reads through its overridden properties. When the base class passes in a branch, the
 * options and a Meituan order or refund, the matching write-off method builds a sheet master, one
 * detail line per item and a single pay record. It saves the sheet with
 * ItemInOutHelper.InsertCoBigBuySheet and turns the returned state into an AjaxResult. The global
 * helper must be set up before the class is first used, because the constructor reads it to build
 * the database provider.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.TOBPService.Client;
using IxdenexResource = Ixdenex.HttpWebApi.IxdenexResource;

namespace Ixdenex.MiddleWare.Service.TOBPClient
{
    public class PBProductMeituanClientService : MeituanClientServiceBase
    {
        /// <summary>
        /// Created once, when the class is first initialized; the constructor is private, so this
        /// is the only instance.
        /// </summary>
        private static PBProductMeituanClientService instance = new PBProductMeituanClientService();
        private MeituanDbProvider dbProvider;
        /// <summary>
        /// The same logger object goes to the database provider in the constructor. Field
        /// initializers run before the constructor body, so it is already set when the provider is
        /// built.
        /// </summary>
        private ITOBPClientLogger logger = new MeituanLogger();
        private TOBPJsonSerializer serializer = new TOBPJsonSerializer();
        private TOBPHttpImpl http = new TOBPHttpImpl();

        /// <summary>
        /// The provider gets this method rather than one connection, so each call it makes goes
        /// back to the global DB helper.
        /// </summary>
        private static IDbConnection GetConnection()
        {
            return GlobalHelper._Global.GetDBHelper().GetConnection();
        }

        public static PBProductMeituanClientService Instance
        {
            get { return instance; }
        }

        private PBProductMeituanClientService()
        {
            // The product type from the global middleware arguments is fixed here for the life of
            // the singleton.
            this.dbProvider = new MeituanDbProvider(GetConnection, logger, GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
        }

        protected override IHttpImpl HttpImpl
        {
            get { return http; }
        }

        protected override IJsonSerializer JsonSerializer
        {
            get { return serializer; }
        }

        protected override IMeituanDbProvider DbProvider
        {
            get { return dbProvider; }
        }

        protected override ITOBPClientLogger Logger
        {
            get { return logger; }
        }

        /// <summary>
        /// The ConcurrentDictionary constructor copies the source pairs, so later changes to source
        /// are not seen, and a null source throws.
        /// </summary>
        protected override IDictionary<TKey, TValue> CreateConcurrentDictionary<TKey, TValue>(IDictionary<TKey, TValue> source)
        {
            return new ConcurrentDictionary<TKey, TValue>(source);
        }

        /// <summary>
        /// Salesman name taken from a resource string; the refund sheet's reciever_id below uses
        /// the same resource.
        /// </summary>
        protected override string DefaultWriteOffSaleMan
        {
            get { return Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_Model_00012_0; }
        }

        protected override AjaxResult WriteOffMeituanOrderToSystem(TOBPBranchInfo branch, MeituanClientOptions options, MeituanOrder mtOrder)
        {
            // Start empty so the Length checks below never see null when the order fields are
            // missing.
            string tel = "";
            string address = "";

            List<W82CoBigBuySheetDetail> details = new List<W82CoBigBuySheetDetail>();
            // A null or empty item array leaves details empty; the sheet is still inserted and its
            // pay record still carries the full order total.
            var items = mtOrder.GetDetails(this.JsonSerializer);
            if (items != null && items.Length > 0)
            {
                foreach (var item in items)
                {
                    // The line amount is the paid price times quantity; for example, 2 units at
                    // 12.50 give 25.00.
                    W82CoBigBuySheetDetail detail = new W82CoBigBuySheetDetail
                    {
                        item_no = item.sku_id,
                        sale_price = item.original_price,
                        real_price = item.actual_price,
                        buy_qnty = item.quantity,
                        sale_money = item.actual_price * item.quantity
                    };
                    details.Add(detail);
                }
            }

            // The sheet's tel field is filled from recipient_name and cut to at most 5 characters,
            // so a 7-character name keeps only its first 5.
            if (mtOrder.recipient_name != null)
            {
                tel = mtOrder.recipient_name;
            }
            if (tel.Length > 5)
            {
                tel = tel.Substring(0, 5);
            }
            // Address is cut to its first 40 characters.
            if (mtOrder.order_shipping_address != null)
            {
                address = mtOrder.order_shipping_address;
            }
            if (address.Length > 40)
            {
                address = address.Substring(0, 40);
            }

            // Meituan times are seconds added to the 1970-01-01 epoch in its local-time form, so
            // 86400 gives the epoch plus one day. order_date and require_deliver_date both come
            // from order_send_time, and other1 keeps the Meituan order id so the sheet can be
            // traced back.
            W82CoBigBuySheet sheet = new W82CoBigBuySheet
            {
                SheetMaster = new W82CoBigBuySheetMaster
                {
                    actual_deliver_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(mtOrder.order_completed_time),
                    address = address,
                    approve_flag = true,
                    approve_id = IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_Model_00022_0,
                    branch_no = branch.branch_no,
                    oper_id = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_Model_00022_0,
                    oper_date = DateTime.Now,
                    order_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(mtOrder.order_send_time),
                    other1 = mtOrder.order_id.ToString(),
                    paid_amount = 0,
                    saleman_no = options.AutoWriteOffSaleMan,
                    other2 = "From Meituan",
                    require_deliver_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(mtOrder.order_send_time),
                    sale_way = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03244_MeituanConsumer,
                    reciever_id = options.AutoWriteOffSaleMan,
                    other3 = "",
                    sheet_no = "",
                    tel = tel,
                    vip_card = ""
                },
                SheetDetails = details.ToArray(),
                Payrecords = new[]{new W82CoBigBuyPayrecord{
                        coin_no = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_SheetMaster_290000_11,
                        coin_rate = 1.0m,
                        line_no = 1,
                        oper_id = options.AutoWriteOffSaleMan,
                        oper_date = DateTime.Now,
                        pay_amt = mtOrder.total,
                        pay_way = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03245_OnlinePay,
                        sale_way = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03244_MeituanConsumer,
                        sheet_no = "",
                        memo = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03246_DeliveryReceived
                    }}
            };

            // State true returns success; otherwise the message from the insert becomes the
            // failure text.
            W82RetMsg msg = ItemInOutHelper.InsertCoBigBuySheet(sheet, true);
            if (msg.State)
            {
                return AjaxResult.CreateSucced();
            }
            else
            {
                return AjaxResult.CreateFaild(msg.Msg);
            }
        }

        #region 美团退款单自动核算

        /// <summary>
        /// Builds a refund sheet from the part-refund list. The list is read without a null check,
        /// so it must be non-null; an empty array gives no details and a pay amount of 0.
        /// </summary>
        protected override AjaxResult WriteOffMeituanRefundOrderToSystem(TOBPBranchInfo branch, MeituanClientOptions options, MeituanRefundOrder mtOrder)
        {
            List<W82CoBigBuySheetDetail> details = new List<W82CoBigBuySheetDetail>();
            var items = mtOrder.wmAppRetailForOrderPartRefundList;
            decimal oldRefundAmount = 0;
            // Each line is priced at refund_price times count, with the original price kept as
            // sale_price.
            for (int x = 0; x < items.Length; x++)
            {
                var item = items[x];
                W82CoBigBuySheetDetail detail = new W82CoBigBuySheetDetail
                {
                    item_no = item.sku_id,
                    sale_price = item.price,
                    real_price = item.refund_price,
                    buy_qnty = item.count,
                    sale_money = item.refund_price * item.count
                };
                details.Add(detail);
            }
            // The pay amount is the sum of the line amounts rather than an order total; lines of
            // 3×5 and 1×10 give 25.
            oldRefundAmount = details.Sum(detail => detail.sale_money);

            // Refund times use the same epoch conversion: utime sets the actual deliver date, and
            // ctime sets both the order and required dates. other1 holds the refund id, and tel
            // holds the original order id, which links the refund to its sale.
            W82CoBigBuySheet sheet = new W82CoBigBuySheet
            {
                SheetMaster = new W82CoBigBuySheetMaster
                {
                    actual_deliver_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(mtOrder.utime),
                    address = "",
                    approve_flag = true,
                    approve_id = IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_Model_00022_0,
                    branch_no = branch.branch_no,
                    oper_id = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_Model_00022_0,
                    oper_date = DateTime.Now,
                    order_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(mtOrder.ctime),
                    other1 = mtOrder.refund_id.ToString(),
                    paid_amount = 0,
                    saleman_no = options.AutoWriteOffSaleMan,
                    other2 = "From Meituan",
                    require_deliver_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(mtOrder.ctime),
                    sale_way = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03244_MeituanConsumer,
                    reciever_id = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_Model_00012_0,
                    other3 = "",
                    sheet_no = "",
                    tel = mtOrder.order_id.ToString(),
                    vip_card = "",
                },
                SheetDetails = details.ToArray(),
                Payrecords = new[]{new W82CoBigBuyPayrecord{
                        // Same single online pay record as for sales, but with the summed refund
                        // amount.
                        coin_no = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.RalriTix_Client_SheetMaster_290000_11,
                        coin_rate = 1.0m,
                        line_no = 1,
                        oper_id = options.AutoWriteOffSaleMan,
                        oper_date = DateTime.Now,
                        pay_amt = oldRefundAmount,
                        pay_way = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03245_OnlinePay,
                        sale_way = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03244_MeituanConsumer,
                        sheet_no = "",
                        memo = Ixdenex.HttpWebApi.IxdenexResource.IxdenexResource.HttpWebApi_LanguageXml_11.Total_03246_DeliveryReceived
                    }
                }
            };

            // Same result mapping as the sale path: insert state true means success, otherwise the
            // insert message is passed back.
            W82RetMsg msg = ItemInOutHelper.InsertCoBigBuySheet(sheet, true);
            if (msg.State)
            {
                return AjaxResult.CreateSucced();
            }
            else
            {
                return AjaxResult.CreateFaild(msg.Msg);
            }
        }

        #endregion
    }
}
