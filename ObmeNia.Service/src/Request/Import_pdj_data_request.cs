/*
 * Turns a JSON sheet posted in content into one INSERT per detail row for IE_PDJD_DTL and runs
 * them together through DataService.ExecuteNonQuery, returning the serialized result. Execute
 * first validates the sheet and fills in its defaults. It then stores valid_date in
 * sheet_valid_date, which add reads for every row, so that field must be set before the detail
 * loop. All rows from one call share a single flow number taken from the clock.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Globals ;
using Globals.Result ;
using ObmeNia.Service.InterFace;
using ObmeNia.Service;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Models;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 移动端请求处理类
    /// </summary>
    public class Import_pdj_data_request : base_request, IRequest
    {
        public string content { get; set; }

        /// <summary>
        /// Instance state shared between Execute and add; each Execute call overwrites it before
        /// any row is built.
        /// </summary>
        private string sheet_valid_date;
       

        public string Execute()
        {
            if (!string.IsNullOrEmpty(content))
            {
                SetDbHelper();

                SheetInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<SheetInfo>(content);
                // The tick count has more than ten digits, so only its last ten are kept: a tick
                // string ending in 0012345678 gives "0012345678", with leading zeros kept because
                // it stays text.
                string flow_no = DateTime.Now.Ticks.ToString();
                if (flow_no.Length > 10)
                {
                    flow_no = flow_no.Substring(flow_no.Length - 10, 10);
                }
                int i = 1;
               
                StringBuilder sql = new  StringBuilder();

                info.oper_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // A missing branch is the only header check that stops the import, and it returns
                // before any SQL is built.
                if (string.IsNullOrEmpty(info.branch_no))
                {
                    TigerResult<string> branchResult = new TigerResult<string>(false, "S506");
                    branchResult.ErrKey = "e101";
                    return JsonConvert.SerializeObject(branchResult);
                }
                if (string.IsNullOrEmpty(info.oper_id))
                {
                    info.oper_id = oper_id;
                }
                if (string.IsNullOrEmpty(info.valid_date))
                {
                    // The default validity is seven days from now, in the same text form as the
                    // other dates.
                    info.valid_date = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss");
                }
                if (string.IsNullOrEmpty(info.work_date))
                {
                    info.work_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                if (!string.IsNullOrEmpty(info.cust_no))
                {
                    info.supcust_no = info.cust_no;
                }
                // This check runs after the cust_no check, so when both are given, sup_no ends up
                // in supcust_no.
                if (!string.IsNullOrEmpty(info.sup_no))
                {
                    info.supcust_no = info.sup_no;
                }
                sheet_valid_date = info.valid_date;
                foreach (SheetDetail de in info.Details)
                {
                    de.line_no = i.ToString();
                    // Only the item, quantity, price and other1 come from each detail. The branch
                    // and the terminal come from the sheet header, and the terminal is stored as
                    // MACHINE_NO.
                    sql.Append(add(flow_no, de.item_no, info.branch_no, info.terminal, de.real_qty, de.sale_price, de.other1));
                }

                    try
                    {
                        // All the inserts are joined into one command text and sent in a single
                        // call.
                        return JsonConvert.SerializeObject(ObmeNia.Service.Utility.DataService.ExecuteNonQuery(dbHelper, sql.ToString()));
                       

                    }
                    catch (Exception err)
                    {
                        throw err;
                    }

            }
            else
            {
                TigerResult<string> result = new TigerResult<string>(false, "S001");
                result.ErrKey = "e101";
                return JsonConvert.SerializeObject(result);
            }

        }

        /// <summary>
        /// 请求名
        /// </summary>
        /// <returns></returns>
        public string RequestName()
        {
            return "import_pdj_data";
        }


        /// <summary>
        /// Builds one insert for the import table. VALID_DATE is the sheet's valid_date, given or
        /// defaulted.
        /// </summary>
        private string add(string flow_no, string item_no, string branch_no, string machine_no, string qty1, string price1, string remark1)
        {
            return string.Format("INSERT INTO IE_PDJD_DTL(ITEM_NO, BRANCH_NO, REAL_QTY, SALE_PRICE, OTHER1, MACHINE_NO, FLOW_NO, VALID_DATE)VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}', '{7}')", SqlText(item_no), SqlText(branch_no), SqlText(qty1), SqlText(price1), SqlText(remark1), SqlText(machine_no), SqlText(flow_no), SqlText(sheet_valid_date));
        }
        /// <summary>
        /// The placeholder numbers follow the argument order, so {4} to {6} are qty1, price1 and
        /// remark1. Only rows whose CANCELED is '0' are changed.
        /// </summary>
        private string update(string flow_no, string item_no, string branch_no, string machine_no, string qty1, string price1, string remark1)
        {
            return string.Format("UPDATE IE_PDJD_DTL SET REAL_QTY='{4}',SALE_PRICE='{5}',OTHER1='{6}' where FLOW_NO='{0}' and ITEM_NO='{1}' and BRANCH_NO = '{2}' and MACHINE_NO = '{3}' and CANCELED='0'", SqlText(flow_no), SqlText(item_no), SqlText(branch_no), SqlText(machine_no), SqlText(qty1), SqlText(price1), SqlText(remark1));

        }
        /// <summary>
        /// A row is cancelled by setting the CANCELED flag, which keeps it in the table.
        /// </summary>
        private string delete(string flow_no, string item_no, string branch_no, string machine_no)
        {
            return string.Format("UPDATE IE_PDJD_DTL SET CANCELED='1' where FLOW_NO='{0}' and ITEM_NO='{1}' and BRANCH_NO='{2}'and MACHINE_NO = '{3}'", SqlText(flow_no), SqlText(item_no), SqlText(branch_no), SqlText(machine_no));

        }

        /// <summary>
        /// Doubles single quotes, so it's becomes it''s inside the quoted literal. Null stays null,
        /// which string.Format writes as empty text, giving ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
