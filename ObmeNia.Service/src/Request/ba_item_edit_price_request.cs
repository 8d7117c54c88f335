/*
 * Changes an item's purchase and sale price with a parameterized SQL update and returns the
 * outcome as JSON. Execute first rejects a non-positive sale price with a serialized failure
 * result. It then builds the parameters both updates share and picks the target table from
 * branch_no. It relies on oper_id and dbHelper from base_request.
 */
using Globals.Result;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ObmeNia.Service.Utility;
using MSSQL = System.Data.SqlClient;

namespace ObmeNia.Service.Request
{
    public class ba_item_edit_price_request : base_request, InterFace.IRequest
    {
        /// <summary>
        /// 进价
        /// </summary>
        public decimal in_price { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal sale_price { get; set; }

        /// <summary>
        /// 门店号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string item_no { get; set; }

        public string Execute()
        {
            // Zero is rejected as well as negatives, so a sale_price of 0 fails here. in_price is
            // not checked at all.
            if (sale_price <= 0)
            {
                IxdenexResult<string> _result = new IxdenexResult<string>(false, "商品价格不能小于0！");
                _result.ErrKey = "商品价格不能小于0！";
                return JsonConvert.SerializeObject(_result);
            }
            var parameters = new List<SqlParameter>() {
                Utility.Utility.CreateDbParameter("@item_no", item_no),
                Utility.Utility.CreateDbParameter("@OPER_ID", oper_id),
                Utility.Utility.CreateDbParameter("@IN_PRICE", in_price),
                Utility.Utility.CreateDbParameter("@SALE_PRICE", sale_price),
            };
            string sql = "";
            // Branch "00" updates BA_ITEM_LIST for item_no with no branch filter. Any other value,
            // null included, updates the per-branch row and adds @branch_no only on this path.
            if (branch_no != "00")
            {
                parameters.Add(Utility.Utility.CreateDbParameter("@branch_no", branch_no));
                sql = "update ba_item_data set IN_PRICE=@IN_PRICE,SALE_PRICE=@SALE_PRICE,modi_user=@OPER_ID,modi_date=getdate() where item_no=@item_no and branch_no=@branch_no";
            }
            else
            {
                sql = "update BA_ITEM_LIST set IN_PRICE=@IN_PRICE,SALE_PRICE=@SALE_PRICE,IN_DATE=getdate(),OPER_ID=@OPER_ID where item_no=@item_no";
            }
            // The object returned by ExecuteNonQuery is serialized as-is into the response.
            return JsonConvert.SerializeObject(dbHelper.ExecuteNonQuery(sql, parameters.ToArray()));
        }

        public string RequestName()
        {
            return "ba_item_update";
        }
    }
}
