/*
 * Checks that a supplier code and name pair exists. Execute trims both properties, selects
 * matching supplicert rows with quotes doubled, and turns the DataService result into a
 * TigerResult JSON string. A failed query is serialized as DataService returned it, an empty row
 * list becomes a failure with a message, and any row gives success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using Globals.Result;
using ObmeNia.Service;


namespace ObmeNia.Service.Request
{
    /// <summary>
    /// suppliert信息验证
    /// </summary>
   public class ba_suppliert_verify_request:base_request, IRequest
   {
        public string sup_name { get; set; }
        public string sup_no { get; set; }

        /// <summary>
        /// Success here means a supplier matches both code and name; no
        /// match yields a failure result with an empty ErrKey.
        /// </summary>
        public string Execute()
        {
            // Both properties must be set before Execute, because Trim on a null value throws;
            // padded input is compared in its trimmed form.
            sup_name = sup_name.Trim();
            sup_no = sup_no.Trim();
            string sql = string.Format(@"select  *
                                            from  supplicert 
                                            where sup_no='{0}'
                                            and sup_name='{1}' 
                                            ", this.sup_no.Replace("'", "''"), this.sup_name.Replace("'", "''"));
            // r.Result reports whether the query itself ran, apart from whether any row matched.
            var r = DataService.GetDataForSql<List<supplicert_info>>(dbHelper, sql);
            if (r.Result)
            {
                // A non-empty row list is the only path that returns true.
                if (r.Data != null && r.Data.Count > 0)
                {
                    return JsonConvert.SerializeObject(new TigerResult<string>(true, ""));
                }
                else
                {
                    var res = new TigerResult<string>(false,"未匹配到记录！");
                    res.ErrKey = "";
                    return JsonConvert.SerializeObject(res);
                }
            }
            else
            {
                // The query's own result, with whatever error details it carries, passes through
                // unchanged.
                return JsonConvert.SerializeObject(r);
            }
        }

        public string RequestName()
        {
            return "suppliert信息验证";
        }
        public class sup_verify
        {
            public string sup_no { get; set; }
            public string sup_name { get; set; }
        }
   }




}
