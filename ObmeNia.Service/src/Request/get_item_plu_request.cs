/*
 * Fetches an item's PLU value from a remote HTTP service and returns the outcome as a serialized
 * IxdenexResult JSON string. Any failure becomes an error result rather than an exception: an HTTP
 * error text, a response with no "plus" key, or a thrown exception that is logged. The itemPlu
 * class instead reads the item's name and location from the price-tag database when it is
 * constructed.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Ixdenex.Models.Werp;

namespace ObmeNia.Service.Request
{
    public class get_item_plu_request : base_request, InterFace.IRequest
    {
        public string item_no { get; set; }

        /// <summary>
        /// The item_no value is appended directly as the id query value, and the call always
        /// returns a JSON string, never null.
        /// </summary>
        public string Execute()
        {
            string data = null;
            Dictionary<string, string> js;
            string result = null;
            try
            {
                data = HttpHelper.GetHttp("http://itemservice.example/Board/ServiceApi/GetItemPlu?id=" + item_no, false);
                // A response containing the text "HTTP" is taken as a failed call rather than
                // JSON, so an error result is returned before any parsing is tried.
                if (data.Contains("HTTP"))
                {
                    result = JsonConvert.SerializeObject(new IxdenexResult<string>("") { ErrKey = "IC_API服务器异常" });
                    return result;
                }
                // The body must be a flat JSON object whose values all read as strings; any other
                // shape throws and ends in the catch block.
                js = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);

                // Only the "plus" entry is used; when it is missing, a failure result with a fixed
                // message is returned instead.
                if (js.ContainsKey("plus"))
                {
                    result = JsonConvert.SerializeObject(new IxdenexResult<string>(js["plus"])
                    { ErrKey = "IC_API服务器异常" });
                }
                else
                {
                    result = JsonConvert.SerializeObject(new IxdenexResult<string>(false, "查询商品失败") { ErrKey = "IC_API服务器异常" });

                }
            }
            catch (Exception e)
            {
                // The exception message is both logged and sent back as the failure text of the
                // result.
                Logs.Error("获取item PLU信息", e.Message);
                result = JsonConvert.SerializeObject(new IxdenexResult<string>(false, e.Message)
                { ErrKey = "IC_API服务器异常" });
            }

            return result;
        }

        public string RequestName()
        {
            return "IC_API服务器异常";
        }
    }
    /// <summary>
    /// Fills its fields from the first PLU row of the given item number when constructed.
    /// </summary>
    public class itemPlu
    {
        public string itemNo { get; set; }
        public string itemName { get; set; }
        public string pym { get; set; }
        public string size { get; set; }
        public string unit { get; set; }
        public string address { get; set; }

        /// <summary>
        /// If no rows are found or any exception occurs, itemNo keeps the value passed in and the
        /// other fields stay null.
        /// </summary>
        public itemPlu(string itemNo)
        {
            this.itemNo = itemNo;
            List<t_plu_item> itemPlu;
            try
            {
                using (var db = new werp_pricetagEntities())
                {
                    itemPlu = commonHelper.GetItemPlu(db,this.itemNo);
                }

                if (itemPlu.Count == 0)
                {
                    return;
                }
                else
                {
                    // Only the first row is read; itemNo is replaced with the stored item_no, and
                    // address takes the row's name column.
                    this.itemNo = itemPlu[0].item_no;
                    this.itemName = itemPlu[0].chinese_name;
                    this.address = itemPlu[0].name;
                    return;
                }

            }
            catch 
            {
            }
        }
    }
}
