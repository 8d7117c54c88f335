/*
 * Handles a print request for one sheet. It checks the sheet number, maps the sheet type code to a
 * SheetTypes value, records the print through the usp_print_sheet stored procedure, and can then
 * forward the job for immediate printing. Every result is returned as a JSON-serialized
 * TigerResult. For immediate printing, middleware mode hands the content back to the caller.
 * Otherwise the content is wrapped in an XML envelope and posted to the print service through
 * PrintHelper.
 */
using System;
using Globals.Result;
using Ixdenex.DataAccessEx;
using System.Data.SqlClient;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using ObmeNia.Service.EntityClasses;

namespace ObmeNia.Service.Request
{
    public class print_center_request : base_request, IRequest
    {
        public string sheet_no { get; set; }

        public string branch_no { get; set; }

        public string sheet_type { get; set; }

        public bool immediately { get; set; }

        public string Execute()
        {
            var sql = string.Empty;
            SheetTypes type;
            SqlParameter[] parameters;
            var stype = sheet_type;
            // A null or empty sheet number is rejected before any database call.
            if (string.IsNullOrEmpty(sheet_no))
            {
                return JsonConvert.SerializeObject(new TigerResult<string>(false, "err.illegal_parameter") { ErrKey = "print_center_request" });
            }
            sql = "usp_print_sheet";
            // Codes not listed below, including null, keep this default value and are still sent
            // to the procedure, so "XX" yields (int)default(SheetTypes), which is 0.
            type = default(SheetTypes);
            switch (stype)
            {
                case "CG":
                    type = SheetTypes.CG;
                    break;
                case "RI":
                    type = SheetTypes.RI;
                    break;
                case "XS":
                    type = SheetTypes.XS;
                    break;
                case "PD":
                    type = SheetTypes.PD;
                    break;
                case "PO":
                    type = SheetTypes.PO;
                    break;
                case "IO":
                    type = SheetTypes.IO;
                    break;
                case "AP":
                    type = SheetTypes.AP;
                    break;
                case "CGTH":
                    type = SheetTypes.CGTH;
                    break;
                case "SS":
                    type = SheetTypes.SS;
                    break;
                default:
                    break;
            }
            parameters = new[] { 
                     Utility.Utility.CreateDbParameter("@sheet_no",sheet_no),
                     Utility.Utility.CreateDbParameter("@sheet_type",(int)type),
                     Utility.Utility.CreateDbParameter("@print_count",0),
                     Utility.Utility.CreateDbParameter("@oper_id",oper_id),
                     Utility.Utility.CreateDbParameter("@branch_no",branch_no),
                     Utility.Utility.CreateDbParameter("@today",DateTime.Today)
                };

            // The procedure runs whether or not immediate printing is requested, and its outcome
            // is not checked.
            dbHelper.ExecuteNonQuery(sql, parameters);
            if (!immediately)
            {
                return JsonConvert.SerializeObject(new TigerResult<bool>(true));
            }
            // For sheet_no "A1" and type XS this gives "sheet_no=A1&sheet_type=" followed by the
            // integer value of SheetTypes.XS.
            string content = "sheet_no=" + sheet_no + "&sheet_type=" + ((int)type).ToString();
            if (ConnectionSetting.IsMiddleWare)
            {
                // In middleware mode nothing is posted; the caller receives the content in
                // ErrMessage under ErrKey "print_data" and is left to do the printing.
                return JsonConvert.SerializeObject(new TigerResult<string>(true, "print_service") { ErrKey = "print_data", ErrMessage = content });
            }
            // serial_no is not declared in this class and is placed in the envelope as it stands.
            string postdata = string.Format(@"<DATA><serial_no>{0}</serial_no><content>{1}</content></DATA>", serial_no, content);
            var result = string.Empty;
            string message = string.Empty;
            // The boolean result and message are not used. Only a response body exactly equal to
            // "error" produces a failure result; if the post itself fails, result stays empty and
            // success is returned.
            PrintHelper.HttpWebRequestPost(PrintHelper.RemotePrintUrl, postdata, ref message, ref result);
            if (result == "error")
            {
                return JsonConvert.SerializeObject(new TigerResult<string>(false, "print_service") { ErrKey = "error" });
            }
            return JsonConvert.SerializeObject(new TigerResult<bool>(true));
        }

        public string RequestName()
        {
            return "print_center_request";
        }
    }
}
