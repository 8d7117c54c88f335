/*
 * Stores and reads back images for one item number in a ba_item_image table, and the direction
 * property picks the action: save or replace one image, delete one, read one, or read all through
 * a stored procedure. Execute checks and trims item_no, then builds SQL that passes item_no as a
 * parameter and formats index in as an integer. It runs that SQL through DataService with the
 * dbHelper prepared by SetDbHelper. Images arrive as base64 text and go back out as base64 with a
 * PNG data URL prefix, and every outcome is returned as a JSON-serialised TigerResult string.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Callers fill the public properties and then call Execute, and RequestName gives the name
    /// this request is known by.
    /// </summary>
    public class ba_item_image_request : base_request, IRequest
    {
        /// <summary>
        /// Each image returned by the single and full queries takes this shape, pairing a slot
        /// number with a data URL string.
        /// </summary>
        public class item_image
        {
            public int index { get; set; }
            public string image64 { get; set; }
        }

        /// <summary>
        /// 品号
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 方向{ 0:竖封面; 1:竖内容; 2:横封面; 3:横内容 } 
        /// </summary>
        public int index { get; set; }
        /// <summary>
        /// 图片字符流
        /// </summary>
        public string image64 { get; set; }
        /// <summary>
        /// 操作类型{ 0:保存; 1:删除; 2:查询单张; 3:查询全部 }
        /// </summary>
        public int direction { get; set; }
        /// <summary>
        /// Every path returns JSON: a failed check or an unknown direction gives Result false, and
        /// any exception is caught, logged and returned as a failure that carries its message.
        /// </summary>
        public string Execute()
        {
            string sql;
            List<SqlParameter> parameters;

            // This must run before any DataService call, because each call below is given
            // dbHelper.
            SetDbHelper();

            try
            {
                if (string.IsNullOrEmpty(item_no))
                {
                    return JsonConvert.SerializeObject(new TigerResult<string>(false, "品号不能为空！") { ErrKey = "" });
                }

                // The trim comes after the empty check, so an item_no of only spaces passes that
                // check and is then matched as an empty string; "  A01 " becomes "A01".
                item_no = item_no.Trim();
                sql = string.Empty;
                parameters = new List<SqlParameter>();

                // direction picks the action, and index picks the image slot within the item.
                switch (direction)
                {
                    case 0:
                        {
                            if (string.IsNullOrEmpty(image64))
                            {
                                return JsonConvert.SerializeObject(new TigerResult<string>(false, "图片数据不能为空！") { ErrKey = "" });
                            }

                            // Only the exact "data:image/png;base64," prefix is removed. Any other
                            // data URL prefix stays in the text, which makes FromBase64String
                            // throw a FormatException that the catch below handles.
                            byte[] image = Convert.FromBase64String(image64.Replace("data:image/png;base64,", ""));
                            if (image == null)
                            {
                                return JsonConvert.SerializeObject(new TigerResult<string>(false, "取图片数据失败！") { ErrKey = "" });
                            }

                            // This is an upsert keyed on item_no and index: a row that exists has
                            // its image replaced, and otherwise a row is inserted. With index 2,
                            // the text reads "[index] = 2" in all three places.
                            sql = string.Format("IF EXISTS(SELECT 1 FROM ba_item_image WHERE item_no = @item_no AND [index] = {0}) UPDATE ba_item_image SET image = @image WHERE item_no = @item_no AND [index] = {0} ELSE INSERT INTO ba_item_image (item_no,[index],image) VALUES(@item_no, {1}, @image)", index, index);
                            parameters.Add((SqlParameter)Utility.Utility.CreateDbParameter("@item_no", item_no));
                            parameters.Add((SqlParameter)Utility.Utility.CreateDbParameter("@image", image));

                            // The result from ExecuteNonQuery is serialised and returned as it is.
                            return JsonConvert.SerializeObject(DataService.ExecuteNonQuery(dbHelper, sql, parameters.ToArray()));
                        }
                    case 1:
                        {
                            sql = string.Format("DELETE FROM ba_item_image WHERE item_no = @item_no AND [index] = {0}", index);
                            parameters.Add((SqlParameter)Utility.Utility.CreateDbParameter("@item_no", item_no));

                            return JsonConvert.SerializeObject(DataService.ExecuteNonQuery(dbHelper, sql, parameters.ToArray()));
                        }
                    case 2:
                        {
                            sql = string.Format("SELECT image FROM ba_item_image WHERE item_no = @item_no AND [index] = {0}", index);
                            parameters.Add((SqlParameter)Utility.Utility.CreateDbParameter("@item_no", item_no));

                            // A failed query is reported with the error message of the query
                            // itself.
                            TigerResult<byte[]> imageResult = DataService.ExecuteScalar<byte[]>(dbHelper, sql, parameters.ToArray());
                            if (!imageResult.Result)
                            {
                                return JsonConvert.SerializeObject(new TigerResult<string>(false, imageResult.ErrMessage) { ErrKey = "" });
                            }

                            // A slot with no stored image counts as success, with Data set to an
                            // empty string instead of an item_image object.
                            if (imageResult.Data == null)
                            {
                                return JsonConvert.SerializeObject(new TigerResult<string>(true, "") { ErrKey = "", Result = true, Data = "" });
                            }

                            // Putting the prefix back makes the output match the format that the
                            // save path accepts.
                            string base64 = Convert.ToBase64String(imageResult.Data);
                            return JsonConvert.SerializeObject(new TigerResult<item_image>(true, "")
                            {
                                ErrKey = "",
                                Result = true,
                                Data = new item_image { index = index, image64 = "data:image/png;base64," + base64 }
                            });
                        }
                    case 3:
                        {
                            // Only the first row of the first table from getItemImage is read
                            // below, taking its columns image1 to image4.
                            sql = "EXEC getItemImage @item_no";
                            parameters.Add((SqlParameter)Utility.Utility.CreateDbParameter("@item_no", item_no));

                            TigerResult<DataSet> dataResult = DataService.ExecuteDataSet(dbHelper, sql, parameters.ToArray());
                            if (!dataResult.Result)
                            {
                                return JsonConvert.SerializeObject(new TigerResult<item_image>(false, dataResult.ErrMessage) { ErrKey = "" });
                            }

                            if (dataResult.Data != null && dataResult.Data.Tables.Count > 0 && dataResult.Data.Tables[0].Rows.Count > 0)
                            {
                                List<item_image> images = new List<item_image>();

                                // as byte[] turns a DBNull column into null, so empty slots are
                                // skipped below.
                                byte[] image1 = dataResult.Data.Tables[0].Rows[0]["image1"] as byte[];
                                byte[] image2 = dataResult.Data.Tables[0].Rows[0]["image2"] as byte[];
                                byte[] image3 = dataResult.Data.Tables[0].Rows[0]["image3"] as byte[];
                                byte[] image4 = dataResult.Data.Tables[0].Rows[0]["image4"] as byte[];

                                if (image1 != null)
                                {
                                    // The slot numbers come from the column names, not from the
                                    // index property. A row with only image2 and image4 filled
                                    // gives two entries, numbered 2 and 4.
                                    images.Add(new item_image { index = 1, image64 = "data:image/png;base64," + Convert.ToBase64String(image1) });
                                }
                                if (image2 != null)
                                {
                                    images.Add(new item_image { index = 2, image64 = "data:image/png;base64," + Convert.ToBase64String(image2) });
                                }
                                if (image3 != null)
                                {
                                    images.Add(new item_image { index = 3, image64 = "data:image/png;base64," + Convert.ToBase64String(image3) });
                                }
                                if (image4 != null)
                                {
                                    images.Add(new item_image { index = 4, image64 = "data:image/png;base64," + Convert.ToBase64String(image4) });
                                }

                                return JsonConvert.SerializeObject(new TigerResult<List<item_image>>(true, "") { ErrKey = "", Result = true, Data = images });
                            }

                            // A result with no table or no rows still counts as success, with Data
                            // null instead of an empty list.
                            return JsonConvert.SerializeObject(new TigerResult<List<item_image>>(true, "") { ErrKey = "", Result = true, Data = null });
                        }
                    default:
                        // Any direction outside 0 to 3 ends here.
                        return JsonConvert.SerializeObject(new TigerResult<string>(false, "未知方向！") { ErrKey = "" });
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without its stack trace.
                Logs.Error("ba_item_image_request", ex.Message);
                return JsonConvert.SerializeObject(new TigerResult<string>(false, ex.Message) { ErrKey = "" });
            }
        }

        public string RequestName()
        {
            return "ba_item_image";
        }
    }
}
