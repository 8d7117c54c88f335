/*
 * Creates a big-total sales sheet inside one database transaction: it reserves the next sheet
 * number, validates the master, writes the master, detail and payment rows, and can post the sheet
 * through W80SyncHelper and mark it approved. The sheet number comes from a counter row in
 * W82_SHEET_NO. How that row is found depends on the SHEET_NO_MODE system parameter: "1" keeps one
 * running counter, and any other value keeps one counter per server date. Every write runs on the
 * same transaction, so the counter update and the inserts commit together.
 */
using System;
using Tiger.Utility;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
  public partial class ItemInOutHelper
  {
    #region 大总（查询/新增/修改/删除）

    ///

    /// 大总新建单据
    ///

    [MethodImpl(MethodImplOptions.NoInlining)]

    public static W82RetMsg InsertCoBigBuySheet(W82CoBigBuySheet sheet, bool approve = false)
    {
      W82RetMsg ret = new W82RetMsg();

      // Declared outside the try so the catch block can dispose it.
      IDbTransaction tran = null;

      // Set before each stage so the log shows the last stage reached when an exception is caught.
      string step = "";

      // Shared by all inserts and cleared after each statement, so at catch time it holds only the
      // parameters of the statement being built or run.
      List<SqlParameter> parms = new List<SqlParameter>();

      try
      {

        using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
        {

          step = "100035";

          conn.Open();

          // Stays -1 when no counter row is read, which the check below treats as "no row yet".
          int index = -1;

          tran = conn.BeginTransaction();

          step = "100036";

          object mode = GlobalHelper._Global.GetDBHelper().ExecuteScalar(tran, "SELECT param_value FROM W82_SYS_PARAM WHERE param_code = 'SHEET_NO_MODE'", null);

          if (mode == null)

          {

            ret.State = false;

            ret.Msg = "读取系统参数失败";

            tran.Rollback();

            return ret;

          }

          #region 获取编号

          object count;

          if (mode.ToString().Trim() == "1")

          {

            count = GlobalHelper._Global.GetDBHelper().ExecuteScalar(tran, "SELECT max_no FROM W82_SHEET_NO WHERE sheet_type = 'CO_BIG_BUY'", null);

          }

          else

          {

            // In per-date mode the counter row is matched on the server date formatted yyyy-MM-dd.
            count = GlobalHelper._Global.GetDBHelper().ExecuteScalar(tran, "SELECT max_no FROM W82_SHEET_NO WHERE sheet_type = 'CO_BIG_BUY' AND oper_date = '" + W80SyncHelper.GetServerDate().ToString("yyyy-MM-dd") + "'", null);

          }

          if (count != null)

          {

            index = Convert.ToInt32(count.ToString());

          }

          // With no counter row, mode "1" fails. Any other mode inserts a row for today with
          // max_no 0, so index goes from -1 to 0 and the first number of the day ends in 0000.
          if (index == -1)

          {

            step = "100037";

            if (mode.ToString().Trim() == "1")

            {

              ret.State = false;

              ret.Msg = "读取单据编号失败";

              tran.Rollback();

              return ret;

            }

            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(tran, "INSERT INTO W82_SHEET_NO (sheet_type, max_no, oper_date) VALUES ('CO_BIG_BUY', 0, CONVERT(VARCHAR(10), GETDATE(), 120))", null);

          }

          index++;

          // The counter wraps to keep the suffix four digits: a stored 9999 becomes 10000 and then
          // 1, giving "0001".
          if (index > 9999)

          {

            index = 1;

          }

          step = "100038";

          if (mode.ToString().Trim() == "1")

          {

            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(tran, "UPDATE W82_SHEET_NO SET max_no = " + index + " WHERE sheet_type = 'CO_BIG_BUY'", null);

          }

          else

          {

            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(tran, "UPDATE W82_SHEET_NO SET max_no = " + index + " WHERE sheet_type = 'CO_BIG_BUY' AND oper_date = '" + W80SyncHelper.GetServerDate().ToString("yyyy-MM-dd") + "'", null);

          }

          // The count variable is reused here to hold the sheet prefix.
          count = GlobalHelper._Global.GetDBHelper().ExecuteScalar(tran, "SELECT param_value FROM W82_SYS_PARAM WHERE param_code = 'SHEET_PREFIX'", null);

          if (count == null || string.IsNullOrEmpty(count.ToString()))

          {

            ret.State = false;

            ret.Msg = "读取单据前缀失败";

            tran.Rollback();

            return ret;

          }

          string prefix = count.ToString().Trim();

          // The number is "DZ", then the prefix, then yyMMdd, then the index padded to four
          // digits. For example, prefix "A" and index 7 give "DZA", the six date digits, and
          // "0007".
          string sheetnoTemp = "DZ" + prefix + W80SyncHelper.GetServerDate().ToString("yyMMdd") + index.ToString().PadLeft(4, '0');

          #endregion

          #region 检查

          W82CoBigBuySheetMaster master = sheet.SheetMaster;

          // CheckSheetMaster writes its error text into ret.Msg through the ref argument.
          ret.State = CheckSheetMaster(master, ref ret.Msg);

          if (ret.State == false)

          {

            return ret;

          }

          #endregion

          #region 写表

          master.sheet_no = sheetnoTemp.Trim();

          // The client's approve_flag is cleared, so the master row is always inserted unapproved.
          // Only the UPDATE after a successful post sets it.
          bool approveflag = master.approve_flag;

          master.saleman_no = string.IsNullOrEmpty(master.saleman_no) ? "0000" : master.saleman_no.Trim();

          master.other3 = string.IsNullOrEmpty(master.other3) ? "PDA" : master.other3.Trim();

          if (approveflag)

          {

            master.approve_flag = false;

          }

          step = "100039";

          // GetInsertSql is given parms by reference, and what it adds is passed with the
          // statement.
          string sql = "INSERT INTO W82_CO_BIG_BUY_SHEET " + CreateSqlHelper.GetInsertSql((object)master, ref parms) + " ";

          GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(tran, sql, parms.ToArray());

          parms.Clear();

          List<object> detailList = new List<object>();

          List<object> payList = new List<object>();

          // Each detail is checked before its insert. detailList keeps the fields later posted:
          // qty from buy_qnty, price from sale_price and amt from sale_money.
          for (int i = 0; i < sheet.SheetDetails.Count(); i++)

          {

            ret.State = CheckSheetDetail(sheet.SheetDetails[i], ref ret.Msg);

            if (ret.State == false)

            {

              return ret;

            }

            step = "100040";

            detailList.Add(new
            {
              item_no = sheet.SheetDetails[i].item_no,
              qty = sheet.SheetDetails[i].buy_qnty,
              price = sheet.SheetDetails[i].sale_price,
              memo = "",
              amt = sheet.SheetDetails[i].sale_money,
              dis_amt = sheet.SheetDetails[i].dis_amt
            });

            // Stamping the generated number links each detail row to the master.
            sheet.SheetDetails[i].sheet_no = sheetnoTemp.Trim();

            sql = "INSERT INTO W82_CO_BIG_BUY_DETAIL " + CreateSqlHelper.GetInsertSql(sheet.SheetDetails[i], ref parms) + " ";

            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(tran, sql, parms.ToArray());

            parms.Clear();

          }

          parms.Clear();

          for (int k = 0; k < sheet.Payrecords.Count(); k++)

          {

            step = "100041";

            sheet.Payrecords[k].sheet_no = sheetnoTemp.Trim();

            sql = "INSERT INTO W82_CO_BIG_BUY_PAYRECORD " + CreateSqlHelper.GetInsertSql((object)sheet.Payrecords[k], ref parms) + " ";

            // One post entry per payment record. It copies branch, phone, sale way and salesman
            // from the master and formats the delivery date as text.
            payList.Add(new
            {
              branch_no = sheet.SheetMaster.branch_no,
              trans_type = "DZ",
              memo = sheet.Payrecords[k].memo,
              pay_way = sheet.Payrecords[k].pay_way,
              pay_amt = sheet.Payrecords[k].pay_amt,
              flag = 0,
              card_no = "",
              deliver_date = sheet.SheetMaster.actual_deliver_date.ToString("yyyy-MM-dd HH:mm:ss"),
              tel = sheet.SheetMaster.tel,
              address = "",
              sheet_no = sheetnoTemp,
              vip_no = "",
              saleman_no = sheet.SheetMaster.saleman_no,
              oper_id = "",
              sale_way = sheet.SheetMaster.sale_way,
              other1 = ""
            });

            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(tran, sql, parms.ToArray());

            parms.Clear();

          }

          ret.State = true;

          ret.Msg = "保存成功";

          if (approve)

          {

            // The lists are sent as JSON, and the response is serialized back to text. Success is
            // judged only by whether that text contains "true". Otherwise the text becomes the
            // returned message.
            string result = JsonConvert.SerializeObject(W80SyncHelper.PostCoBigBuySheet(JsonConvert.SerializeObject(payList), JsonConvert.SerializeObject(detailList)));

            if (!result.Contains("true"))

            {

              ret.State = false;

              ret.Msg = result;

              return ret;

            }

            // Approval is written on the same transaction after a successful post, then committed
            // with the inserts.
            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(tran, "UPDATE W82_CO_BIG_BUY_SHEET SET approve_flag = 1 WHERE sheet_no = @sheet_no", new IDbDataParameter[] { new SqlParameter("@sheet_no", sheetnoTemp) });

            tran.Commit();

            return ret;

          }

          // Without approve, the sheet is committed with approve_flag false.
          tran.Commit();

          W82RetMsg retMsg = ret;

          return retMsg;

          #endregion

        }

      }

      catch (Exception ex)

      {

        // Builds "sql_parms:" followed by name=value pairs separated by commas, from whatever
        // parms still holds.
        string parmsValue = "";

        if (parms.Count > 0)

        {

          parmsValue = parmsValue + Environment.NewLine + "sql_parms:";

          for (int i = 0; i < parms.Count; i++)

          {

            if (i > 0)

            {

              parmsValue = parmsValue + ",";

            }

            parmsValue = parmsValue + string.Format("{0}={1}", parms[i].ParameterName, parms[i].Value);

          }

        }

        // The log entry has the step code, a line break, the parameter list and the full
        // exception.
        LogHelper.WriteLog("ItemInOutHelper", string.Format("标记:{0}{1}{2}出现错误:{3}", new object[] { step, Environment.NewLine, parmsValue, ex }));

        ret.State = false;

        ret.Msg = "保存订单出错！错误：" + ex.ToString();

        // The transaction is disposed here, and the connection is disposed by the using block.
        if (tran != null) tran.Dispose();

      }

      return ret;
    }

    #endregion
  }
}
