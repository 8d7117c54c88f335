/*
 * Maps database query results into item and sale-sheet model objects, and builds a few related
 * values for stock-out and payment handling. InitItemInfo fills a W82ItemInfo from any IDataRecord
 * by matching column names. The public InitDataInfo walks every row of every table in a DataSet
 * and hands each row to the private DataRow overload, which reads a fixed set of columns through
 * CreateSqlHelper.SetVal. GetOutStockSplitOrderNo builds a sheet number inside a transaction on
 * the supplied executor from a code, the current year-month and a stored-procedure sequence.
 * WritePaySaleFlow sends a log entry and a sale sheet, as built by InitJsunLogInfo and
 * InitSheetInfo, to a handler as JSON and writes the reply to the HTTP response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Tiger.NewHandler.Handler;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class ItemInOutHelper
    {
        /// <summary>
        /// 初始化商品信息
        /// </summary>
        /// <param name="drError"></param>
        /// <returns></returns>
        public W82ItemInfo InitItemInfo(IDataRecord drError)
        {
            // Any property whose column is absent from the record keeps its default value, so
            // partial queries are accepted.
            W82ItemInfo item = new W82ItemInfo();
            // Fields are matched by column name rather than position, so the column order of the
            // query does not matter.
            for (int i = 0; i < drError.FieldCount; i++)
            {
                switch (drError.GetName(i))
                {
                    case "item_no":
                        // String columns go through ToString, so a DBNull value becomes an empty
                        // string rather than null.
                        item.item_no = drError[i].ToString();
                        break;
                    case "item_name":
                        item.item_name = drError[i].ToString();
                        break;
                    case "item_subname":
                        item.item_subname = drError[i].ToString();
                        break;
                    case "item_size":
                        item.item_size = drError[i].ToString();
                        break;
                    case "item_son_no":
                        item.item_son_no = drError[i].ToString();
                        break;
                    case "item_son_qty":
                        // Numeric columns are parsed from their string form; DBNull gives an empty
                        // string and decimal.Parse then throws FormatException, so these columns
                        // must hold non-null values.
                        item.item_son_qty = decimal.Parse(drError[i].ToString());
                        break;
                    case "sup_no":
                        item.sup_no = drError[i].ToString();
                        break;
                    case "sale_type":
                        item.sale_type = drError[i].ToString();
                        break;
                    case "vip_price":
                        item.vip_price = decimal.Parse(drError[i].ToString());
                        break;
                    case "sale_price":
                        item.sale_price = decimal.Parse(drError[i].ToString());
                        break;
                    case "grade":
                        item.grade = drError[i].ToString();
                        break;
                    case "po_min_qty":
                        item.po_min_qty = decimal.Parse(drError[i].ToString());
                        break;
                    case "sale_tax":
                        item.sale_tax = decimal.Parse(drError[i].ToString());
                        break;
                    case "product_area":
                        item.product_area = drError[i].ToString();
                        break;
                    case "shelf_day":
                        // GetInt32 needs the column to hold a 32-bit integer; DBNull or another
                        // numeric type throws here instead of being converted.
                        item.shelf_day = drError.GetInt32(i);
                        break;
                    case "stop_buy":
                        // The direct cast needs a boolean value; DBNull or a numeric flag throws
                        // InvalidCastException.
                        item.stop_buy = (bool)drError[i];
                        break;
                    case "unit_no":
                        item.unit_no = drError[i].ToString();
                        break;
                    case "weight_flag":
                        item.weight_flag = drError[i].ToString();
                        break;
                    case "oper_id":
                        item.oper_id = drError[i].ToString();
                        break;
                    case "in_stock_unit":
                        item.in_stock_unit = drError[i].ToString();
                        break;
                    case "in_stock_factor":
                        item.in_stock_factor = decimal.Parse(drError[i].ToString());
                        break;
                    case "in_stock_size":
                        item.in_stock_size = drError[i].ToString();
                        break;
                    case "stock_flag":
                        item.stock_flag = (bool)drError[i];
                        break;
                    case "in_price":
                        item.in_price = decimal.Parse(drError[i].ToString());
                        break;
                    case "sub_price_flag":
                        item.sub_price_flag = (bool)drError[i];
                        break;
                    case "pym":
                        item.pym = drError[i].ToString();
                        break;
                    case "waste_rate":
                        item.waste_rate = decimal.Parse(drError[i].ToString());
                        break;
                    case "other1":
                        item.other1 = drError[i].ToString();
                        break;
                    case "other2":
                        item.other2 = drError[i].ToString();
                        break;
                    case "num1":
                        item.num1 = decimal.Parse(drError[i].ToString());
                        break;
                    case "num2":
                        item.num2 = decimal.Parse(drError[i].ToString());
                        break;
                    case "num3":
                        item.num3 = decimal.Parse(drError[i].ToString());
                        break;
                    case "num4":
                        item.num4 = decimal.Parse(drError[i].ToString());
                        break;
                    case "num5":
                        item.num5 = decimal.Parse(drError[i].ToString());
                        break;
                    case "flag2":
                        item.flag2 = (bool)drError[i];
                        break;
                    // Columns with any other name are ignored.
                    default:
                        break;
                }
            }
            return item;
        }

        /// <summary>
        /// 根据查询数据集创建回调
        /// </summary>
        /// <param name="dsTemp"></param>
        /// <returns></returns>
        public W82ItemInfo[] InitDataInfo(DataSet dsTemp)
        {
            // Rows from all tables go into one list, in table order and then row order; a DataSet
            // with no tables or no rows yields an empty array.
            List<W82ItemInfo> itemInfoList = new List<W82ItemInfo>();
            for (int m = 0; m < dsTemp.Tables.Count; m++)
            {
                foreach (DataRow dataRow in dsTemp.Tables[m].Rows)
                {
                    // Overload resolution picks the private DataRow version below, so this is not
                    // a recursive call.
                    itemInfoList.Add(InitDataInfo(dataRow));
                }
            }
            return itemInfoList.ToArray();
        }

        /// <summary>
        /// 根据查询数据行创建回调
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private W82ItemInfo InitDataInfo(DataRow dr)
        {
            // Unlike InitItemInfo, this overload reads every field by column name through the
            // DataRow indexer, so a missing column throws ArgumentException instead of being
            // skipped. Each value passes through CreateSqlHelper.SetVal with a type hint, is
            // turned into a trimmed string, and numeric fields are parsed back with decimal.Parse
            // or int.Parse, which throw when that text is not a valid number. Boolean fields are
            // true only when the text equals "true", ignoring case.
            W82ItemInfo item = new W82ItemInfo();
            // A null row yields an item whose fields all keep their defaults, not an exception.
            if (dr == null)
            {
                return item;
            }
            //商品信息
            //商品编号
            item.item_no = CreateSqlHelper.SetVal(dr["item_no"], "Str").ToString().Trim();
            //商品名称
            item.item_name = CreateSqlHelper.SetVal(dr["item_name"], "Str").ToString().Trim();
            //商品规格
            item.item_size = CreateSqlHelper.SetVal(dr["item_size"], "Str").ToString().Trim();
            //条码
            item.item_son_no = CreateSqlHelper.SetVal(dr["item_son_no"], "Str").ToString().Trim();
            //数量
            item.item_son_qty = decimal.Parse(CreateSqlHelper.SetVal(dr["item_son_qty"], "Decimal").ToString().Trim());
            //商品别名
            item.item_subname = CreateSqlHelper.SetVal(dr["item_subname"], "Str").ToString().Trim();
            //供应商
            item.sup_no = CreateSqlHelper.SetVal(dr["sup_no"], "Str").ToString().Trim();
            //计价方式 0--普通商品 1--码单  3--礼品卡 9--计量商品
            item.sale_type = CreateSqlHelper.SetVal(dr["sale_type"], "Str").ToString().Trim();
            //会员价
            item.vip_price = decimal.Parse(CreateSqlHelper.SetVal(dr["vip_price"], "Decimal").ToString().Trim());
            //现价
            item.sale_price = decimal.Parse(CreateSqlHelper.SetVal(dr["sale_price"], "Decimal").ToString().Trim());
            //商品等级
            item.grade = CreateSqlHelper.SetVal(dr["grade"], "Str").ToString().Trim();
            //配送下限
            item.po_min_qty = decimal.Parse(CreateSqlHelper.SetVal(dr["po_min_qty"], "Decimal").ToString().Trim());
            //销售税率
            item.sale_tax = decimal.Parse(CreateSqlHelper.SetVal(dr["sale_tax"], "Decimal").ToString().Trim());
            //商品产地
            item.product_area = CreateSqlHelper.SetVal(dr["product_area"], "Str").ToString().Trim();
            //保质期天数
            item.shelf_day = int.Parse(CreateSqlHelper.SetVal(dr["shelf_day"], "Str").ToString().Trim());
            //禁止进货
            item.stop_buy = CreateSqlHelper.SetVal(dr["stop_buy"], "Bool").ToString().Trim().ToLower() == "true";
            //大小单位换算
            item.unit_no = CreateSqlHelper.SetVal(dr["unit_no"], "Str").ToString().Trim();
            //计重标志
            item.weight_flag = CreateSqlHelper.SetVal(dr["weight_flag"], "Str").ToString().Trim();
            //经办人
            item.oper_id = CreateSqlHelper.SetVal(dr["oper_id"], "Str").ToString().Trim();

            //进货单位
            item.in_stock_unit = CreateSqlHelper.SetVal(dr["in_stock_unit"], "Str").ToString().Trim();
            //箱规 进货单位与小单位关系
            item.in_stock_factor = decimal.Parse(CreateSqlHelper.SetVal(dr["in_stock_factor"], "Decimal").ToString().Trim());
            //进货规格
            item.in_stock_size = CreateSqlHelper.SetVal(dr["in_stock_size"], "Str").ToString().Trim();
            //库存商品
            item.stock_flag = CreateSqlHelper.SetVal(dr["stock_flag"], "Bool").ToString().Trim().ToLower() == "true";
            //进价
            item.in_price = decimal.Parse(CreateSqlHelper.SetVal(dr["in_price"], "Decimal").ToString().Trim());
            //减币标志
            item.sub_price_flag = CreateSqlHelper.SetVal(dr["sub_price_flag"], "Bool").ToString().ToLower() == "true";
            //缩写
            item.pym = CreateSqlHelper.SetVal(dr["pym"], "Str").ToString().Trim();
            //损耗率
            item.waste_rate = decimal.Parse(CreateSqlHelper.SetVal(dr["waste_rate"], "Decimal").ToString().Trim());

            // Fields that InitItemInfo can fill, such as other1, num1 to num5 and flag2, are not
            // read here and stay at their defaults.
            return item;
        }

        /// <summary>
        /// 根据编号生成进出货单
        /// </summary>
        /// <param name="strSheetNo"></param>
        /// <returns></returns>
        public string GetOutStockNotes(string strSheetNo)
        {
            // Returns the given sheet number unchanged; no lookup or generation takes place.
            return strSheetNo;
        }

        /// <summary>
        /// 获取出货单拆分单号(AG00712042211010101)
        /// </summary>
        /// <param name="dbs"></param>
        /// <returns></returns>
        public string GetOutStockSplitOrderNo(DbExecutor dbs)
        {
            // The transaction is opened on the executor's own connection and is passed to both the
            // code lookup and the stored-procedure call, so both run inside it.
            IDbTransaction tran = null;
            tran = dbs.DbConnection.BeginTransaction();
            //门店编号
            string strForderNo = W82AppParamHandler.GetCoCode(tran, dbs);
            // The procedure receives the two-digit year followed by the two-digit month, and the
            // fixed header "AG".
            IDbDataParameter[] cmdParms = new SqlParameter[] {
                                        new SqlParameter("@date", DateTime.Now.ToString("yyMM")),
                                        new SqlParameter("@strheader", "AG")};
            // The scalar result is parsed as an int and left-padded with zeros to eight
            // characters; a result of 42 becomes "00000042", and a value already longer than eight
            // digits is kept whole.
            string strForderNoTemp = int.Parse(dbs.ExecuteScalar(tran, "Uspsp_SheetNoBuilder", cmdParms).ToString()).ToString().PadLeft(8, '0');
            // Commits after both reads have completed, before the number is assembled.
            tran.Commit();
            // The number is the code, then the year-month, then the eight-digit sequence; for
            // example, code "X1" with sequence 42 gives "X1", the four year-month digits, then
            // "00000042".
            return strForderNo + DateTime.Now.ToString("yyMM") + strForderNoTemp;
        }

        /// <summary>
        /// 写入支付、外销、营销流水
        /// </summary>
        /// <param name="coJsunReqLog"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public string WritePaySaleFlow(
                W82CoJsunReqLog coJsunReqLog,
                W82CoSaleSheetMain sheet)
        {
            // Both objects are serialized with JsonTools.JavaObjectToJson and passed as strings,
            // and the handler's returned string becomes this method's result.
            string ret = ObmeNiaHandler.WritePaySaleFlow(JsonTools.JavaObjectToJson(coJsunReqLog), JsonTools.JavaObjectToJson(sheet));
            // Writes the same result to the current HTTP response, so the method must run inside a
            // request; outside one HttpContext.Current is null and this line throws
            // NullReferenceException.
            System.Web.HttpContext.Current.Response.Write(ret);
            return ret;
        }

        /// <summary>
        /// 返回jsun日志实体
        /// </summary>
        /// <param name="jsunNo"></param>
        /// <returns></returns>
        public W82CoJsunReqLog InitJsunLogInfo(string jsunNo)
        {
            // The entry is filled in as a successful request with fixed type, codes and
            // descriptions; nothing here checks the actual outcome.
            W82CoJsunReqLog jsunLog = new W82CoJsunReqLog();
            jsunLog.is_succ = 1;
            jsunLog.req_code = jsunNo;
            jsunLog.req_desc = "smsPay";
            // req_id is the integer before the first underscore: "123_abc" gives 123. With no
            // underscore, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException, and
            // a non-numeric prefix makes Convert.ToInt32 throw FormatException.
            jsunLog.req_id = Convert.ToInt32(jsunNo.Substring(0, jsunNo.IndexOf("_")));
            // No sheet numbers are attached to the entry.
            jsunLog.req_sheetno_list = string.Empty;
            jsunLog.req_time = DateTime.Now;
            jsunLog.req_type = "103";
            jsunLog.resp_code = "000000";
            jsunLog.resp_desc = "receiveSuccess";
            // resp_id repeats the same prefix that was parsed for req_id.
            jsunLog.resp_id = Convert.ToInt32(jsunNo.Substring(0, jsunNo.IndexOf("_")));
            // req_time and resp_time come from two separate clock reads, so they can differ
            // slightly.
            jsunLog.resp_time = DateTime.Now;
            return jsunLog;
        }

        /// <summary>
        /// 根据数据表创建终端提交单据信息
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public W82CoSaleSheetMain InitSheetInfo(IDataRecord dr)
        {
            // A null record returns a sheet whose fields all keep their defaults.
            W82CoSaleSheetMain item = new W82CoSaleSheetMain();
            if (dr == null)
            {
                return item;
            }
            // Every column is read by name, so the record must contain all thirteen columns used
            // here. Decimal and int fields are parsed from their string form and throw
            // FormatException when the value is DBNull or is not a number.
            item.abate_money = decimal.Parse(dr["abate_money"].ToString());
            item.co_no = dr["co_no"].ToString();
            item.order_id = dr["order_id"].ToString();
            item.pay_id = int.Parse(dr["pay_id"].ToString());
            item.pay_name = dr["pay_name"].ToString();
            item.real_pay_money = decimal.Parse(dr["real_pay_money"].ToString());
            item.sale_early_money = decimal.Parse(dr["sale_early_money"].ToString());
            item.sale_money = decimal.Parse(dr["sale_money"].ToString());
            item.sale_qnty = decimal.Parse(dr["sale_qnty"].ToString());
            // The timestamp goes through ToString and then DateTime.Parse, both using the current
            // culture's format, so text that the current culture cannot read would throw.
            item.sale_time = DateTime.Parse(dr["sale_time"].ToString());
            item.sell_way = dr["sell_way"].ToString();
            // String columns holding DBNull become empty strings rather than null.
            item.sheet_no = dr["sheet_no"].ToString();
            item.sheet_note2 = dr["sheet_note2"].ToString();
            return item;
        }
    }
}
