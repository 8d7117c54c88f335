/*
 * Saves one customer record as a single parameterized insert or update on ba_cust, chosen by
 * action. Execute deserializes content, fills defaults, checks the record through validate, then
 * stamps the operator and time. It then uses reflection over the nested ba_cust class to build the
 * column, parameter and SET lists from every non-null property. The command runs through
 * DataService.ExecuteDataSet. Each return path yields a serialized TigerResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Globals.Result;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using TigerPay.Models;
using System.Reflection;
using System.ServiceModel.Web;

namespace ObmeNia.Service.Request
{
    public class ba_cust_edit_request : base_request, ObmeNia.Service.InterFace.IRequest
    {
        public string content { get; set; }
        public string action { get; set; }

        public string Execute()
        {
            ba_cust obj = JsonConvert.DeserializeObject<ba_cust>(content);

            // An empty action means insert ("1"); "2" means update. Any other value leaves
            // commandtext empty.
            if (string.IsNullOrEmpty(action))
            {
                action = "1";
            }

            // A null other2 becomes "" so the null filter in the property loop does not skip it,
            // and it is always written.
            if (string.IsNullOrEmpty(obj.other2) || obj.other2 == "")
            {
                obj.other2 = "";
            }

            string msg = "";
            // validate reads the action field, so the default above must be set first.
            if (!validate(obj, out msg))
            {
                TigerResult<string> error = new TigerResult<string>(false, msg);
                error.ErrKey = "ValidateError";
                return JsonConvert.SerializeObject(error);
            }

            // The pym value comes from at most the first 8 characters of the name; a 10-character
            // name uses characters 0 to 7. Length is safe here because validate rejects an empty
            // name.
            string pymSource = obj.cust_name;
            if (obj.cust_name.Length > 8)
            {
                pymSource = obj.cust_name.Substring(0, 8);
            }

            obj.pym = PymUtility.GetPYString(pymSource);
            obj.oper_id = oper_id;

            // The format gives a 14-character timestamp string.
            obj.oper_date = DateTime.Now.ToString("yyyyMMddHHmmss");
            obj.display_flag = "1";

            if (string.IsNullOrEmpty(obj.payment_mode))
            {
                obj.payment_mode = "1";
            }
            if (string.IsNullOrEmpty(obj.payment_term))
            {
                obj.payment_term = "1";
            }
            if (string.IsNullOrEmpty(obj.payment_day))
            {
                obj.payment_day = "1";
            }

            List<DbParameter> parameters = new List<DbParameter>();

            // The column list and the parameter list are filled in the same loop, so they stay in
            // the same order whatever order GetProperties returns.
            System.Reflection.PropertyInfo[] properties = typeof(ba_cust).GetProperties();

            string colName = "";
            string parameterNames = "";
            string setNames = "";

            foreach (var item in properties)
            {
                object value = item.GetValue(obj, null);
                // Null properties are left out entirely, so an update keeps the stored values for
                // fields absent from the JSON. Empty strings are still written.
                if (value == null)
                    continue;

                parameters.Add(ObmeNia.Service.Utility.Utility.CreateDbParameter(("@" + item.Name), value));

                if (colName != "")
                    colName += ",";
                colName += item.Name;

                if (parameterNames != "")
                    parameterNames += ",";
                parameterNames += ("@" + item.Name);

                if (setNames != "")
                    setNames += ",";
                // cust_no is the WHERE key, so it stays out of SET, but its @cust_no parameter is
                // still added for the WHERE clause.
                if (item.Name != "cust_no")
                    setNames += (item.Name + "=@" + item.Name);
            }

            string commandtext = "";

            if (action == "1")
            {
                commandtext = string.Format("insert into ba_cust({0}) VALUES ({1})", colName, parameterNames);
            }

            if (action == "2")
            {
                // cust_no is not required by validate for updates; a missing value matches no row.
                commandtext = string.Format("Update ba_cust set {0} WHERE cust_no=@cust_no", setNames);
            }

            TigerResult<DataSet> result = DataService.ExecuteDataSet(dbHelper, commandtext, parameters.ToArray());
            if (result.Result)
            {
                // The command's result must include a first table whose first row has ErrKey and
                // ErrParms columns. "OK" means success, and ErrParms becomes the message.
                if (result.Data.Tables[0].Rows[0]["ErrKey"].ToString() == "OK")
                {
                    return JsonConvert.SerializeObject(new TigerResult<string>(true, result.Data.Tables[0].Rows[0]["ErrParms"].ToString()));
                }
                else
                {
                    // The message names the operation: 新增 for action "1", 修改 otherwise.
                    return JsonConvert.SerializeObject(new TigerResult<string>(string.Format("操作失败，请联系管理员：{0}", action == "1" ? "新增" : "修改")));
                }
            }
            else
            {
                // A failed execution is passed back unchanged.
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Later checks overwrite msg, so when both fail the name message is reported. cust_no is
        /// required only for inserts.
        /// </summary>
        private bool validate(ba_cust obj, out string msg)
        {
            msg = "";
            if (action == "1" && string.IsNullOrEmpty(obj.cust_no)) msg = "客户编号不能为空";
            if (string.IsNullOrEmpty(obj.cust_name)) msg = "客户名称不能为空";

            if (!string.IsNullOrEmpty(msg))
                return false;

            return true;
        }

        public string RequestName()
        {
            return "ba_cust_edit";
        }

        /// <summary>
        /// Property names double as column and parameter names, so renaming a property changes the
        /// generated SQL.
        /// </summary>
        public class ba_cust
        {
            public string cust_no { get; set; }
            public string pym { get; set; }
            public string cust_name { get; set; }
            public string region_no { get; set; }
            public string cust_type { get; set; }
            public string cust_linkman { get; set; }
            public string cust_address { get; set; }
            public string cust_tel { get; set; }
            public string mobile_no { get; set; }
            public string cust_zip { get; set; }
            public string cust_email { get; set; }
            public string cust_fax { get; set; }
            public string cust_account_bank { get; set; }
            public string cust_account_no { get; set; }
            public string cust_tax_no { get; set; }
            public string payment_mode { get; set; }
            public string payment_term { get; set; }
            public string payment_day { get; set; }
            public string display_flag { get; set; }
            public string oper_id { get; set; }
            public string oper_date { get; set; }
            public string remark1 { get; set; }
            public string other2 { get; set; }
        }
    }
}
