/*
 * Creates, edits and deletes item records in the ba_item table from JSON, either one item passed
 * in itemobj or arrays of items read from .json files in the serial's item upload folder. Execute
 * picks the source, Correcting fills defaults (and possibly a generated item_no) on each item, and
 * DataOper turns every item into SQL text through add, update or delete, sends the whole batch as
 * one script and reads the per-statement status rows. Execute must set the database helper and
 * DynamicGenerateItemNo before anything else, since Correcting, add and getItemNo depend on both.
 */
using Globals.Result;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 建立資料定義檔 api : api/Item/Create
    /// 回傳建立成功的資料
    /// ={"code":0,"data":{}}
    /// </summary>
    public class ba_item_create_request : base_request, IRequest
    {
        /// <summary>
        /// Search pattern for files inside the item upload folder; when empty Execute replaces it
        /// with "*.json", so the property itself is overwritten.
        /// </summary>
        public string filename { get; set; }
        /// <summary>
        /// JSON text of a single ItemCreate; when it is non-empty the upload folder is not read at
        /// all.
        /// </summary>
        public string itemobj { get; set; }
        /// <summary>
        /// Branch used only by the sort_no statements in DataOper; add, update and delete do not
        /// take it.
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// Only Execute sets this, and only to true when GenerateItemNoType is exactly "1".
        /// </summary>
        public bool DynamicGenerateItemNo { get; private set; }
        public string GenerateItemNoType { get; set; }

        /// <summary>
        /// Returns serialized JSON text: the DataOper result for a single item, the first failing
        /// result when processing files, an empty string when every file succeeded (or none
        /// matched), or an error result with ErrKey "alert" for any exception.
        /// </summary>
        public string Execute()
        {
            string result;
            string context;

            // Must run first because Correcting may call getItemNo, which uses dbHelper before
            // DataOper does.
            SetDbHelper();
            DynamicGenerateItemNo = GenerateItemNoType == "1";
            string[] filenames;

            try
            {
                // A single item is wrapped in a list so it goes through the same Correcting and
                // DataOper path as a file's array.
                if (!string.IsNullOrEmpty(itemobj))
                {
                    List<ItemCreate> arrItem = new List<ItemCreate>();
                    arrItem.Add(JsonConvert.DeserializeObject<ItemCreate>(itemobj));
                    Correcting(arrItem);
                    result = JsonConvert.SerializeObject(DataOper(arrItem));
                }
                else
                {
                    //获取指定路径
                    context = Utility.Utility.getCurrentPath(serial_no, "\\Files\\Upload") + "\\item";
                    if (string.IsNullOrEmpty(filename))
                    {
                        filename = "*.json";
                    }
                    // A missing folder makes GetFiles throw, which ends up in the catch block
                    // below as an "alert" result.
                    filenames = Directory.GetFiles(context, filename);
                    for(int i =0; i < filenames.Length; i++)
                    {
                        //db_path 資料檔案路徑
                        string db_path = filenames[i];
                        // Files already renamed with the completed suffix are skipped, so
                        // rerunning the request only processes files that have not succeeded yet.
                        if (Path.GetFileName(db_path).EndsWith("_已完成.json"))
                        {
                            continue;
                        }
                                                
                        // file 資料檔案 全名
                        var fileName = db_path;
                        // 取得 file 實體
                        var fileInfo = new FileInfo(fileName);
                        // 讀取檔案內容
                        var itemContext = File.ReadAllText(db_path);
                        // Each file must hold a JSON array of items; one file is one batch and one
                        // database script.
                        List<ItemCreate> items = JsonConvert.DeserializeObject<List<ItemCreate>>(itemContext);
                        Correcting(items);
                        TigerResult<string> result_back = DataOper(items);
                        // Only a fully successful batch renames its file, so a failed file keeps
                        // its name and is picked up again on the next run.
                        if(result_back.Result)
                        {
                            //修改完成檔名
                            var savePath = context + "\\" + fileInfo.Name.Replace(".json", "_已完成.json");

                            // 更改檔名
                            fileInfo.MoveTo(savePath);
                        }
                        else
                        {
                            // Stops at the first failing file: files before it are already
                            // renamed, files after it are left untouched for a later run.
                            return JsonConvert.SerializeObject(result_back);
                        }
                    }
                    result = "";
                }
            }
            catch(Exception ex)
            {
                // Deserialization errors, file errors and failures inside getItemNo all arrive
                // here, so a bad file aborts the whole request.
                Logs.Error("檢查欄位", ex.Message);
                TigerResult<string> tr = new TigerResult<string>(false, ex.Message);
                tr.ErrKey = "alert";
                result = JsonConvert.SerializeObject(tr);
            }

            return result;
        }

        /// <summary>
        /// Builds one SQL script for the list, then maps the returned DataSet to a TigerResult: the
        /// first status row that is not "1" becomes the error message, otherwise an empty success
        /// result.
        /// </summary>
        private TigerResult<string> DataOper(List<ItemCreate> items)
        {
            StringBuilder sb = new StringBuilder();

            foreach (ItemCreate obj in items)
            {
                if (obj.state == "A")
                {
                    sb.AppendLine(add(obj));
                }

                if (obj.state == "M")
                {
                    sb.AppendLine(update(obj));
                }

                if (obj.state == "D")
                {
                    sb.AppendLine(delete(obj));
                }

                // Gives this item the sort number and clears the same number from every other item
                // in the branch, so within a branch a sort_no ends up on one item only. Example:
                // item A001 with sort_no 5 takes 5 and any other item in that branch holding 5
                // gets null.
                if (obj.state != "D" && !string.IsNullOrEmpty(obj.sort_no))
                {
                    sb.AppendLine(String.Format(
                        @"
                        update ba_item set sort_no = '{2}' where item_no = '{0}' and branch_no = '{1}';
                        update ba_item set sort_no = null where isnull(sort_no,'') = '{2}' and branch_no = '{1}' and item_no <> '{0}';", SqlArgs(obj.item_no, branch_no, obj.sort_no, oper_id)));
                }
            }

            // Every statement built for the batch is sent as one script, and success is read from
            // the ErrMsg column of the first row of each returned result. A value of "1" means
            // success; anything else is passed back as the error text. Statements that return no
            // result (deletes, sort numbers) add nothing to check.
            TigerResult<DataSet> result = DataService.ExecuteDataSet(dbHelper, sb.ToString());
            if (result.Result)
            {
                foreach (DataTable table in result.Data.Tables)
                {
                    // Only the first row of each table is read; a table with no rows throws here
                    // and is reported by Execute's catch block.
                    if (table.Rows[0]["ErrMsg"].ToString() != "1")
                    {
                        return new TigerResult<string>(false, table.Rows[0]["ErrMsg"].ToString());
                    }
                }
                return new TigerResult<string>("");
            }
            else
            {
                // Database-level failures keep their ErrKey so the caller sees the same key as the
                // data layer.
                return new TigerResult<string>(false, result.ErrMessage) { ErrKey = result.ErrKey };
            }
        }

        /// <summary>
        /// Returns an exec statement for pg_ba_item_add with 43 arguments, placeholders {0} to
        /// {42}; their order must match the argument list below or String.Format misplaces values
        /// or throws.
        /// </summary>
        private string add(ItemCreate obj)
        {
            // With no generation type the returned text is a serialized error result instead of an
            // exec statement.
            if (string.IsNullOrEmpty(GenerateItemNoType))
            {
                TigerResult<string> result2 = new TigerResult<string>(false, "牌號必須自動產生");
                result2.ErrKey = "alert";
                return JsonConvert.SerializeObject(result2);
            }
            string script = @"exec pg_ba_item_add
                                        @item_no = '{0}',
                                        @item_name = '{1}',
                                        @item_subno = '{2}',
                                        @item_subname = '{3}',
                                        @class_no = '{4}',
                                        @brand_no = '{5}',
                                        @sup_no = '{6}',
                                        @item_size = '{7}',
                                        @unit_no = '{8}',
                                        @base_price = '{9}',
                                        @in_price = '{10}',
                                        @sale_price = '{11}',
                                        @vip_price = '{12}',
                                        @product_area = '{13}',
                                        @oper_id = '{14}',
                                        @weight_flag = '{15}',
                                        @grade = '{16}',
                                        @init_qty = '{17}',
                                        @sale_type = '{18}',
                                        @counter_no = '{19}',
                                        @shelf_day = '{20}',
                                        @buy_cycle = '{21}',
                                        @arrive_cycle = '{22}',
                                        @buy_tax = '{23}',
                                        @sale_tax = '{24}',
                                        @bind_flag = '{25}',
                                        @item_son_no = '{26}',
                                        @item_son_qty = '{27}',
                                        @flag1 = '{28}',
                                        @flag2 = '{29}',
                                        @stock_flag = '{30}',
                                        @sub_price_flag = '{31}',
                                        @changepx_flag = '{32}',
                                        @branch_buy = '{33}',
                                        @other1 = '{34}',
                                        @other2 = '{35}',
                                        @num1 = '{36}',
                                        @num2 = '{37}',
                                        @num3 = '{38}',
                                        @num4 = '{39}',
                                        @num5 = '{40}',
                                        @flag3 = '{41}',
                                        @flag5='{42}'";

            // Runs for every added item when generation is on, so a number set earlier by
            // Correcting or supplied in the JSON is replaced by a fresh one.
            if (DynamicGenerateItemNo)
            {
                obj.item_no = getItemNo(obj.class_no, obj.sup_no, obj.item_subno);
            }

            // The short name is the first 8 characters of item_name: "ABCDEFGHIJ" gives
            // "ABCDEFGH", while an empty, null or up to 8 character name is copied as it is.
            obj.item_subname = string.IsNullOrEmpty(obj.item_name) || obj.item_name.Length <= 8
                ? obj.item_name
                : obj.item_name.Substring(0, 8);

            // String.Format writes null values as empty text, so a missing field is sent as ''.
            return String.Format(script, SqlArgs(
                obj.item_no,
                obj.item_name,
                obj.item_subno,
                obj.item_subname,
                obj.class_no,
                obj.brand_no,
                obj.sup_no,
                obj.item_size,
                obj.unit_no,
                obj.base_price,
                obj.in_price,
                obj.sale_price,
                obj.vip_price,
                obj.product_area,
                oper_id,
                obj.weight_flag,
                obj.grade,
                obj.init_qty,
                obj.sale_type,
                obj.counter_no,
                obj.shelf_day,
                obj.buy_cycle,
                obj.arrive_cycle,
                obj.buy_tax,
                obj.sale_tax,
                obj.bind_flag,
                obj.item_son_no,
                obj.item_son_qty,
                obj.flag1,
                obj.flag2,
                obj.stock_flag,
                obj.sub_price_flag,
                obj.changepx_flag,
                obj.branch_buy,
                obj.other1,
                obj.other2,
                obj.num1,
                obj.num2,
                obj.num3,
                obj.num4,
                obj.num5,
                obj.flag3,
                obj.flag5));
        }

        /// <summary>
        /// Same shape as add but against pg_ba_item_edit and without weight_flag, so from grade
        /// onward every placeholder is one lower than in add, ending at {41} for 42 arguments.
        /// Unlike add it keeps item_subname as supplied.
        /// </summary>
        private string update(ItemCreate obj)
        {
            string script = @"exec pg_ba_item_edit
                                        @item_no = '{0}',
                                        @item_name = '{1}',
                                        @item_subno = '{2}',
                                        @item_subname = '{3}',
                                        @class_no = '{4}',
                                        @brand_no = '{5}',
                                        @sup_no = '{6}',
                                        @item_size = '{7}',
                                        @unit_no = '{8}',
                                        @base_price = '{9}',
                                        @in_price = '{10}',
                                        @sale_price = '{11}',
                                        @vip_price = '{12}',
                                        @product_area = '{13}',
                                        @oper_id = '{14}',
                                        @grade = '{15}',
                                        @init_qty = '{16}',
                                        @sale_type = '{17}',
                                        @counter_no = '{18}',
                                        @shelf_day = '{19}',
                                        @buy_cycle = '{20}',
                                        @arrive_cycle = '{21}',
                                        @buy_tax = '{22}',
                                        @sale_tax = '{23}',
                                        @bind_flag = '{24}',
                                        @item_son_no = '{25}',
                                        @item_son_qty = '{26}',
                                        @flag1 = '{27}',
                                        @flag2 = '{28}',
                                        @stock_flag = '{29}',
                                        @sub_price_flag = '{30}',
                                        @changepx_flag = '{31}',
                                        @branch_buy = '{32}',
                                        @other1 = '{33}',
                                        @other2 = '{34}',
                                        @num1 = '{35}',
                                        @num2 = '{36}',
                                        @num3 = '{37}',
                                        @num4 = '{38}',
                                        @num5 = '{39}',
                                        @flag3 = '{40}',
                                        @flag5 = '{41}'";

            return String.Format(script, SqlArgs(
                obj.item_no, //0
                obj.item_name, //1
                obj.item_subno, //2
                obj.item_subname,  //3
                obj.class_no, //4
                obj.brand_no, //5
                obj.sup_no,//6
                obj.item_size, //7
                obj.unit_no,
                obj.base_price,
                obj.in_price,
                obj.sale_price,
                obj.vip_price,
                obj.product_area,
                oper_id,
                obj.grade,
                obj.init_qty,
                obj.sale_type,
                obj.counter_no,
                obj.shelf_day,
                obj.buy_cycle,
                obj.arrive_cycle,
                obj.buy_tax,
                obj.sale_tax,
                obj.bind_flag,
                obj.item_son_no,
                obj.item_son_qty,
                obj.flag1,
                obj.flag2,
                obj.stock_flag,
                obj.sub_price_flag,
                obj.changepx_flag,
                obj.branch_buy,
                obj.other1,
                obj.other2,
                obj.num1,
                obj.num2,
                obj.num3,
                obj.num4,
                obj.num5,
                obj.flag3,
                obj.flag5));
        }

        /// <summary>
        /// Produces no result table, so DataOper has no status row to check for deletes.
        /// </summary>
        private string delete(ItemCreate obj)
        {
            string script = @"delete from ba_item where item_no = '{0}'";

            return String.Format(script, SqlArgs(obj.item_no));
        }

        /// <summary>
        /// Changes the items in place before DataOper: empty state becomes "A" (add), and empty
        /// base, in, sale and vip prices become "0".
        /// </summary>
        private void Correcting(List<ItemCreate> items)
        {
            foreach (ItemCreate item in items)
            {
                // An item_no is generated here only when it is missing and generation type "1" is
                // set; otherwise an empty item_no is passed on unchanged.
                if (string.IsNullOrEmpty(item.item_no) && DynamicGenerateItemNo)
                {
                    item.item_no = getItemNo(item.class_no, item.sup_no, item.item_subno);
                }

                if (string.IsNullOrEmpty(item.state))
                {
                    item.state = "A";
                }

                if (string.IsNullOrEmpty(item.base_price))
                {
                    item.base_price = "0";
                }

                if (string.IsNullOrEmpty(item.in_price))
                {
                    item.in_price = "0";
                }

                if (string.IsNullOrEmpty(item.sale_price))
                {
                    item.sale_price = "0";
                }

                if (string.IsNullOrEmpty(item.vip_price))
                {
                    item.vip_price = "0";
                }
            }
        }

        /// <summary>
        /// Asks the pg_ba_item_bianhao procedure for a new item number from class, supplier and
        /// sub-number; it runs immediately, outside the batch script.
        /// </summary>
        private string getItemNo(string class_no, string sup_no, string item_subno)
        {
            string script = @"exec pg_ba_item_bianhao '{0}','{1}','{2}'";
            script = String.Format(script, SqlArgs(class_no, sup_no, item_subno));

            // A null or non-string scalar gives null, which String.Format later writes as an empty
            // item_no.
            return dbHelper.ExecuteScalar(script) as string;
        }

        /// <summary>
        /// Doubles single quotes in string arguments so they stay inside the quoted literals of the
        /// templates; for example "O'Neil" becomes "O''Neil". The params array itself is changed
        /// and returned, and non-string values pass through untouched.
        /// </summary>
        private static object[] SqlArgs(params object[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                string text = values[i] as string;
                if (text != null)
                {
                    values[i] = text.Replace("'", "''");
                }
            }

            return values;
        }

        /// <summary>
        /// Returns the class name as the request's identifier.
        /// </summary>
        public string RequestName()
        {
            return "ba_item_create_request";
        }
    }
}
