/*
 * Converts one hiboos order, read through dynamic members, into a W82CoBigBuySheet with a master,
 * one detail per kept order line and a single payment record, and returns it in an
 * OrderConvertResult along with the item-unit lookup. ConvertOrder first trims the header fields
 * and normalises the line list. It then resolves units and weights through the connection and the
 * shared cache. Finally it prices the lines in one of three ways, chosen by
 * cache.Setting.SplitByPayment, by whether a default line was used, and by order.isOmsCreate. Each
 * failed check is logged and returned with Succed = false, but exceptions are caught only around
 * the original-sheet lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Dapper;
using Tiger.NewHandler;
using System.Data;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    using Ixdenex.MiddleWare.Business;
    using Newtonsoft.Json;

    public static partial class TigerHiboosHelper
    {
        /// <summary>
        /// cn must be an IDbConnection and order.realitems an array of hiboosOrderItem, or the
        /// run-time casts fail. Money fields on the order are in hundredths, so they are divided by
        /// 100 throughout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static OrderConvertResult ConvertOrder(dynamic cn, dynamic order)
        {
            OrderConvertResult result;
            //是否使用默认商品代替明细
            bool useDefaultItem = false;
            W82CoBigBuySheet sheet = new W82CoBigBuySheet();
            DateTime orderDate = hiboosDateToWms(order.endTime);
            string sale_way;
            string tel;
            string memo;
            string address;
            string[] itemList;
            Dictionary<string, ItemUnitInfo> dicItemUnit;
            // Order payment converted from hundredths; it is used as the paid amount and in the
            // memo for non-OMS orders.
            decimal realPaymentSum;
            decimal totalAmount = 0;
            decimal paid_amt = 0;
            string err;
            string sql;

            #region 组织单头
            sale_way = order.isOmsCreate ? "O2O" : "WEB";
            tel = string.Concat(order.phoneAreaCode, order.memberPhone);
            // Concat turns null parts into empty strings. The phone is cut to 10 characters only
            // when its GBK byte count is over 20, so a 12-digit number (12 bytes) is kept whole.
            if (tel != null && tel.Length > 10 && Encoding.GetEncoding("GBK").GetByteCount(tel) > 20)
            {
                tel = tel.Substring(0, 10);
            }
            address = order.destination;
            // The address is capped at 40 characters, not bytes.
            if (address != null && address.Length > 40)
            {
                address = address.Substring(0, 40);
            }
            #endregion

            #region 整理商品明细
            // All() is also true on an empty list. So an OMS-created order with no lines, or with
            // only zero-quantity lines, is replaced by one default-barcode line.
            if (order.isOmsCreate && ((IEnumerable<hiboosOrderItem>)order.realitems).All(i => i.realQuantity == 0))
            {
                // Without a configured default barcode there is nothing to put on the sheet, so
                // the order fails.
                if (string.IsNullOrEmpty(cache.Setting.DefaultItemBarcode))
                {
                    err = "门店:" + order.shopCode + ",订单:" + order.orderCode + ",明细为空且没有设置默认商品";
                    FileLogHelper.OtherLog("TigerHiboosService.OrderService", err, "");
                    result = new OrderConvertResult();
                    result.Succed = false;
                    result.ErrorMsg = err;
                    return result;
                }
                // The default line is priced at payment, or at totalFee when payment is 0, and has
                // quantity 1.
                long payment = (long)order.payment == 0 ? (long)order.totalFee : (long)order.payment;
                order.realitems = new hiboosOrderItem[]
                {
                    new hiboosOrderItem
                    {
                        barCode = cache.Setting.DefaultItemBarcode,
                        realQuantity = 1d,
                        tagPrice = payment,
                        realPayment = payment
                    }
                };
                useDefaultItem = true;
            }
            else if (((IEnumerable<hiboosOrderItem>)order.realitems).Any(i => i.realQuantity == 0))
            {
                // Other orders just drop their zero-quantity lines, which keeps the divisions by
                // qty below from hitting zero.
                order.realitems = ((IEnumerable<hiboosOrderItem>)order.realitems).Where(i => i.realQuantity != 0).ToArray();
            }
            #endregion

            // Detail slots line up by index with the filtered realitems.
            sheet.SheetDetails = new W82CoBigBuySheetDetail[((Array)order.realitems).Length];

            #region 找到商品名称,价格,还有unitCode..
            // The barcodes become the :Items list. Results are keyed by item_no, so a barcode is
            // found in the loop below only if it equals an item_no.
            itemList = ((IEnumerable<hiboosOrderItem>)order.realitems).Select(i => i.barCode + "").ToArray();

            sql = @"SELECT
	iu.ITEM_NO,
	coulList [0].UNIT_NO AS UNIT_NO1,
	coulList [1].BARCODE AS barcode_code2,
	coulList [1].UNIT_NO AS UNIT_NO2,
	coulList [1].QTY AS QTY2,
	coulList [2].BARCODE AS barcode_code1,
	coulList [2].UNIT_NO AS UNIT_NO3,
	coulList [2].QTY AS QTY1
FROM
	(
		SELECT
			*
		FROM
			WMS_CO_BIGBUY_ITEM_UNIT
		WHERE
			ITEM_NO IN :Items
	) iu PIVOT (
		MAX (tb.QTY1) FOR tb.RowFlag IN (
			[barcode_code1],
			[UNIT_NO2],
			[UNIT_NO3],
			[QTY1]
		)
	) AS PivotTable";

            // ToDictionary throws if the query returns the same item_no twice.
            dicItemUnit = ((IDbConnection)cn).Query<ItemUnitInfo>(sql, new { Items = itemList })
                .ToDictionary(i => i.item_no, i => i);
            #endregion

            realPaymentSum = (decimal)order.payment / 100.0M;

            #region 组织单身
            int index = 0;
            while (index < ((Array)order.realitems).Length)
            {
                hiboosOrderItem item = (hiboosOrderItem)order.realitems[index];
                ItemUnitInfo info;
                // One unknown barcode fails the whole order.
                if (!dicItemUnit.TryGetValue(item.barCode, out info))
                {
                    err = "门店:" + order.shopCode + ",订单:" + order.orderCode + ",没有找到商品名称异常, itemId: " + item.barCode;
                    FileLogHelper.OtherLog("TigerHiboosService.OrderService", err, "");
                    result = new OrderConvertResult();
                    result.Succed = false;
                    result.ErrorMsg = err;
                    return result;
                }

                decimal qty;
                decimal orgPrice;
                if (info.is_weight)
                {
                    int weight;
                    // Weight is looked up by barcode_code2 in the shared cache. On a miss the map
                    // is reloaded once from the database and stored back in the cache before
                    // giving up.
                    if (!cache.WeightMaps.TryGetValue(info.barcode_code2, out weight))
                    {
                        cache.WeightMaps = RefreshWeightMaps(cn);
                        if (!cache.WeightMaps.TryGetValue(info.barcode_code2, out weight))
                        {
                            err = "门店:" + order.shopCode + ",订单:" + order.orderCode + ",获取商品重量异常，barcode：" + info.barcode_code2 + info.item_name + ", barcode：" + info.barcode_code1;
                            FileLogHelper.OtherLog("TigerHiboosService.OrderService", err, "");
                            result = new OrderConvertResult();
                            result.Succed = false;
                            result.ErrorMsg = err;
                            return result;
                        }
                    }
                    // Weighed lines turn realQuantity into a count of units. For example,
                    // realQuantity 2 with weight 500 gives 2*1000/500 = 4, and a tagPrice of 1200
                    // then gives orgPrice 12/4 = 3.
                    qty = Convert.ToDecimal((Convert.ToDouble(item.realQuantity) * 1000) / ((double)weight));
                    orgPrice = (decimal)item.tagPrice / 100 / qty;
                }
                else
                {
                    qty = (decimal)item.realQuantity;
                    orgPrice = (decimal)item.tagPrice / 100;   //吊牌价
                }

                // amount is what the line was paid, so sale_price = amount / qty can be below
                // org_price for a discounted line.
                decimal amount = (decimal)item.realPayment / 100;
                sheet.SheetDetails[index] = new W82CoBigBuySheetDetail
                {
                    item_no = item.barCode,
                    buy_qnty = qty,
                    org_price = orgPrice,
                    sale_price = amount / qty,
                    sale_money = amount
                };
                totalAmount += amount;
                index++;
            }
            #endregion

            #region 实收金额
            // With splitting off, or with a default line, details keep their own amounts and
            // paid_amt is simply their total.
            if (!cache.Setting.SplitByPayment || useDefaultItem)
            {
                paid_amt = totalAmount;
            }
            else if (order.isOmsCreate)
            {
                try
                {
                    // other1 is filled with the order code in the master below, so this finds the
                    // sheet from an earlier conversion of the source order. With % on both sides,
                    // LIKE also matches codes that merely contain it.
                    sql = "SELECT sheet_no FROM wms_co_bigbuy_master WHERE branch_no = :branch_no AND other1 LIKE :order_code";
                    string[] sheetNos = ((IDbConnection)cn).Query<string>(sql, new { branch_no = (string)order.shopCode, order_code = (string)("%" + order.sourceOrderCode + "%") }).ToArray();
                    if (sheetNos.Length == 0)
                    {
                        err = "没有找到原销售单:" + order.sourceOrderCode;
                        FileLogHelper.OtherLog("TigerHiboosService.OrderService", "查找原销售单", err);
                        result = new OrderConvertResult();
                        result.Succed = false;
                        result.ErrorMsg = err;
                        return result;
                    }

                    string sheetNo = null;
                    if (sheetNos.Length == 1)
                    {
                        sheetNo = sheetNos[0];
                    }
                    else
                    {
                        // When several sheets match, each order_json is deserialized and the first
                        // whose sourceOrderCode is exactly equal wins. Rows whose JSON can't be
                        // read are skipped.
                        sql = "SELECT sheet_no AS [Key], order_json AS [Value] FROM wms_co_bigbuy_master WHERE branch_no = :branch_no AND other1 LIKE :order_code";
                        KeyValuePair<string, string>[] pairs = ((IDbConnection)cn).Query<KeyValuePair<string, string>>(sql, new { branch_no = (string)order.shopCode, order_code = (string)("%" + order.sourceOrderCode + "%") }).ToArray();
                        foreach (KeyValuePair<string, string> pair in pairs)
                        {
                            try
                            {
                                if (JsonConvert.DeserializeObject<hiboosOrder>(pair.Value).sourceOrderCode == (string)order.sourceOrderCode)
                                {
                                    sheetNo = pair.Key;
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (sheetNo == null)
                        {
                            err = "原订单:" + order.sourceOrderCode + ",匹配到多张销售单:" + string.Join(",", sheetNos) + ",无法确定原销售单";
                            FileLogHelper.OtherLog("TigerHiboosService.OrderService", "查找原销售单", err);
                            result = new OrderConvertResult();
                            result.Succed = false;
                            result.ErrorMsg = err;
                            return result;
                        }
                    }

                    sql = "SELECT item_no, unit_price, qty, real_amt FROM wms_co_bigbuy_detail WHERE sheet_no = :sheet_no";
                    buysheetDetail[] orgDetails = ((IDbConnection)cn).Query<buysheetDetail>(sql, new { sheet_no = sheetNo }).ToArray();
                    for (int detailIndex = 0; detailIndex < sheet.SheetDetails.Length; detailIndex++)
                    {
                        W82CoBigBuySheetDetail detail = sheet.SheetDetails[detailIndex];
                        // Only the first original line for an item is used.
                        buysheetDetail orgDetail = orgDetails.FirstOrDefault(d => d.item_no == detail.item_no);
                        if (orgDetail == null)
                        {
                            err = "原订单:" + order.sourceOrderCode + ",原销售单中没有商品:" + detail.item_no;
                            FileLogHelper.OtherLog("TigerHiboosService.OrderService", "查找原销售单", err);
                            result = new OrderConvertResult();
                            result.Succed = false;
                            result.ErrorMsg = err;
                            return result;
                        }
                        // Each line takes the original unit price. When its quantity equals the
                        // original, the original real_amt is copied exactly; otherwise the amount
                        // is qty * unit_price.
                        sheet.SheetDetails[detailIndex].sale_price = orgDetail.unit_price;
                        decimal detailAmount = detail.buy_qnty == orgDetail.qty ? orgDetail.real_amt : detail.buy_qnty * orgDetail.unit_price;
                        sheet.SheetDetails[detailIndex].sale_money = detailAmount;
                        paid_amt += detailAmount;
                    }
                }
                catch (Exception e)
                {
                    // Any exception in the lookup, including database errors, becomes a failed
                    // result carrying the full exception text.
                    FileLogHelper.ErrorLog("查找原销售单异常", e);
                    result = new OrderConvertResult();
                    result.Succed = false;
                    result.ErrorMsg = "查找原销售单异常：" + e.ToString();
                    return result;
                }
            }
            else
            {
                paid_amt = realPaymentSum;
                // For non-OMS orders, realPaymentSum is spread over the lines in proportion to
                // their amounts. rate is 0 when the lines total 0, which makes every price 0.
                decimal rate = totalAmount == 0 ? 0 : realPaymentSum / totalAmount;
                decimal detailSum = 0;
                for (int detailIndex = 0; detailIndex < sheet.SheetDetails.Length; detailIndex++)
                {
                    W82CoBigBuySheetDetail detail = sheet.SheetDetails[detailIndex];
                    // The *100 factors cancel out, leaving amount * rate / qty. That is rounded to
                    // two decimals by formatting and parsing back in the current culture.
                    decimal price = decimal.Parse((detail.sale_money * 100 * rate / (detail.buy_qnty * 100)).ToString("0.00"));
                    sheet.SheetDetails[detailIndex].sale_price = price;
                    sheet.SheetDetails[detailIndex].sale_money = price * detail.buy_qnty;
                    detailSum += price * detail.buy_qnty;
                }

                #region 单身每种商品实收金额差额算在最后一项
                // Rounding residue goes to the last line. For example, payment 10.00 over three
                // 4.00 lines gives prices of 3.33 each and a sum of 9.99, so the last line becomes
                // 3.34 and the sheet totals exactly 10.00.
                decimal realAmountDiff = paid_amt - detailSum;
                if (realAmountDiff != 0 && sheet.SheetDetails.Length > 0)
                {
                    var lastItem = sheet.SheetDetails[sheet.SheetDetails.Length - 1];
                    decimal lastAmount = lastItem.sale_money + realAmountDiff;
                    lastItem.sale_money = lastAmount;
                    lastItem.sale_price = lastAmount / lastItem.buy_qnty;
                }
                #endregion
            }
            #endregion

            #region 备注
            memo = "";
            // Only non-OMS orders get a memo. It shows the order payment when not splitting,
            // otherwise the line total, plus any coupon and points discounts converted from
            // hundredths.
            if (!order.isOmsCreate)
            {
                if (!cache.Setting.SplitByPayment)
                {
                    memo = "订单金额:" + realPaymentSum.ToString("0.00");
                }
                else
                {
                    memo = "商品金额:" + totalAmount.ToString("0.00");
                }
                if (order.couponAmount > 0)
                {
                    memo += " 优惠互动卷:" + ((decimal)order.couponAmount / 100.0M).ToString("0.00");
                }
                if (order.formatDiscount > 0)
                {
                    memo += " 优惠积分:" + ((decimal)order.formatDiscount / 100.0M).ToString("0.00");
                }
            }
            #endregion

            #region 单头
            // All three dates use the order end time. other1 holds the order code that later
            // OMS-created orders search for, and paid_amount stays 0 because the payment goes into
            // Payrecords.
            sheet.SheetMaster = new W82CoBigBuySheetMaster()
            {
                actual_deliver_date = orderDate,
                require_deliver_date = orderDate,
                order_date = orderDate,
                address = address,
                approve_flag = false,
                approve_id = "1001",
                branch_no = order.shopCode,       //机构号
                oper_id = "1001",         //制单人
                oper_date = DateTime.Now,
                other1 = order.orderCode,
                paid_amount = 0,
                saleman_no = "9999",
                other2 = "OMS",
                sale_way = sale_way,
                reciever_id = "9999",
                other3 = memo,
                sheet_no = "",
                tel = tel,
                vip_card = "",
            };
            #endregion

            #region 收款记录
            // A single NET payment line carries the whole paid_amt, whichever pricing mode
            // produced it.
            sheet.Payrecords = new W82CoBigBuyPayrecord[]
            {
                new W82CoBigBuyPayrecord
                {
                    coin_no = "RMB",
                    coin_rate = 1,
                    line_no = 1,
                    oper_id = "9999",
                    oper_date = DateTime.Now,
                    pay_amt = paid_amt,
                    pay_way = "NET",
                    sale_way = sale_way,
                    memo = Convert.ToString(order.payTypeName)
                }
            };
            #endregion

            result = new OrderConvertResult();
            result.Succed = true;
            result.Sheet = sheet;
            // The item-unit dictionary, keyed by item_no, is returned together with the sheet.
            result.ItemDic = dicItemUnit;
            return result;
        }
    }
}
