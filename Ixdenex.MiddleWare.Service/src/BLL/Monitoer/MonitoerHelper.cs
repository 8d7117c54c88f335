/*
 * Static data-access helpers for a monitoring and display service: options, templates and their
 * item lists, screen and template properties, stored images, paged item lookups, price pages, and
 * dashboard statistics for sales, payments, guests and members. Each method runs a named procedure
 * or SQL text through the shared helper from GlobalHelper._Global.GetDBHelper(). It maps rows of
 * the first returned table into MonitoerInfo models and wraps them in a MonitoerResult whose
 * Result is true on every path that returns. No state is kept between calls. GetPayWay and
 * GetSaleAmtTotal first call GetDiscountRate to scale amounts. Errors are rethrown, except in
 * GetNoTigerMonitoerData, which logs and returns a W82NewRetMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using MonitoerInfo = Ixdenex.MiddleWare.Models.MonitoerInfo;

namespace Ixdenex.MiddleWare.Service.BLL.Monitoer
{
    /// <summary>
    /// Holds only static methods and no fields, so its methods can be called in any order and from
    /// any caller; each one fetches the database helper afresh and caches nothing between calls.
    /// </summary>
    public class MonitoerHelper
    {
        /// <summary>
        /// 获得参数
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetOption(string key)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_option";
                SqlParameter sqlp_key = new SqlParameter("@con_option_key", key);
                
                // Only the first table of the returned data set is read; the option key is sent as
                // @con_option_key to m_get_option.
                DataTableCollection dataTableCollection = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, sqlp_key).Tables;
                
                // The loop returns on its first row, so at most one option is mapped even when
                // several rows come back for the key.
                foreach (DataRow dr in dataTableCollection[0].Rows)
                {
                    result = new MonitoerInfo.MonitoerResult();
                    result.Result = true;
                    result.Message = "获得参数成功！";
                    MonitoerInfo.omc_option omc_option = new MonitoerInfo.omc_option();
                    omc_option.option_key = dr["option_key"].ToString().Trim();
                    omc_option.option_name = dr["option_name"].ToString().Trim();
                    omc_option.option_val = dr["option_val"].ToString().Trim();
                    // val_desc is the only column here with an explicit null check; a null
                    // option_key, option_name, option_val or timestamp still becomes an empty
                    // string, because DBNull.ToString returns an empty string.
                    omc_option.val_desc = dr["val_desc"] is DBNull == true ? "" : dr["val_desc"].ToString().Trim();
                    omc_option.timestamp = dr["timestamp"].ToString().Trim();
                    // update_time is parsed and re-rendered as yyyy-MM-dd HH:mm:ss, so a null
                    // column (empty text) or unparsable value throws a FormatException, which the
                    // catch block passes on to the caller.
                    DateTime update_time = DateTime.Parse(dr["update_time"].ToString());
                    omc_option.update_time = update_time.ToString("yyyy-MM-dd HH:mm:ss");
                    result.Data = omc_option;

                    return result;
                }
                // With no rows the result still has Result true and Data is not assigned, so a
                // caller has to tell a missing option apart by Data or Message, not by Result.
                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得参数失败--没有数据2！";
                return result;
            }
            catch (Exception ex)
            {
                // Any database or parse error reaches the caller as an exception; nothing is
                // logged or converted here, and the same holds for every method below except
                // GetNoTigerMonitoerData.
                throw ex;
            }

        }

        /// <summary>
        /// 获得模板
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetTemplate(int com_no)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_template";
                SqlParameter sqlp_com_no = new SqlParameter("@con_com_no", com_no);
                // m_get_template is looked up by com_no, and as in GetOption only the first row of
                // the first table is used.
                DataTableCollection dataTableCollection = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, sqlp_com_no).Tables;
                
                foreach (DataRow dr in dataTableCollection[0].Rows)
                {
                    result = new MonitoerInfo.MonitoerResult();
                    result.Result = true;
                    result.Message = "获得参数成功！";
                    MonitoerInfo.omc_template omc = new MonitoerInfo.omc_template();
                    // template_key, template_val and template_type fall back to an empty string or
                    // 0 on null; com_no has no such guard, so a null com_no makes int.Parse throw
                    // on the empty text.
                    omc.template_key = dr["template_key"] is DBNull == true ? (string)"" : dr["template_key"].ToString().Trim();
                    omc.com_no = int.Parse(dr["com_no"].ToString().Trim());
                    omc.template_val = dr["template_val"] is DBNull == true ? "" : dr["template_val"].ToString().Trim();
                    // template_name is copied without Trim, unlike the other text columns, so
                    // trailing padding from the database is kept.
                    omc.template_name = dr["template_name"].ToString();
                    omc.template_type = dr["template_type"] is DBNull == true ? 0 : int.Parse(dr["template_type"].ToString().Trim());
                    omc.timestamp = dr["timestamp"].ToString().Trim();
                    DateTime update_time = DateTime.Parse(dr["update_time"].ToString());
                    omc.update_time = update_time.ToString("yyyy-MM-dd HH:mm:ss");
                    result.Data = omc;

                    return result;
                }
                // Without a row the result keeps Result true and no Data, with the no-data message
                // below; the same shape is used by GetTemplateByScreenNo.
                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得参数失败--没有数据1！";
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Maps a row exactly like GetTemplate(int) but finds it by screen number through
        /// m_get_template_by_screen_no; a change to the omc_template mapping has to be repeated
        /// here and in the parameterless GetTemplate.
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetTemplateByScreenNo(string screen_no)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_template_by_screen_no";
                SqlParameter sqlp_screen_no = new SqlParameter("@con_screen_no", screen_no);
                DataTableCollection dataTableCollection = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, sqlp_screen_no).Tables;

                foreach (DataRow dr in dataTableCollection[0].Rows)
                {
                    result = new MonitoerInfo.MonitoerResult();
                    result.Result = true;
                    result.Message = "获得参数成功！";
                    MonitoerInfo.omc_template omc = new MonitoerInfo.omc_template();
                    omc.template_key = dr["template_key"] is DBNull == true ? (string)"" : dr["template_key"].ToString().Trim();
                    omc.com_no = int.Parse(dr["com_no"].ToString().Trim());
                    omc.template_val = dr["template_val"] is DBNull == true ? "" : dr["template_val"].ToString().Trim();
                    omc.template_name = dr["template_name"].ToString();
                    omc.template_type = dr["template_type"] is DBNull == true ? 0 : int.Parse(dr["template_type"].ToString().Trim());
                    omc.timestamp = dr["timestamp"].ToString().Trim();
                    DateTime update_time = DateTime.Parse(dr["update_time"].ToString());
                    omc.update_time = update_time.ToString("yyyy-MM-dd HH:mm:ss");
                    result.Data = omc;

                    return result;
                }
                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得参数失败--没有数据1！";
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 给模板添加内容项
        /// </summary>
        public static MonitoerInfo.MonitoerResult AddTmeplateItem(int template_no,string item_nos)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // One helper instance serves both the delete and the insert batch that follows.
                var handle = GlobalHelper._Global.GetDBHelper();

                // Every existing item of the template is removed first, so the call replaces the
                // template's item list rather than appending to it; passing the current list plus
                // new items is how items are added.
                string sql = "delete omc_template_item where template_no=@con_template_no";
                SqlParameter sqlp_template_no = new SqlParameter("@con_template_no", template_no);
                handle.ExecuteNonQuery(sql, sqlp_template_no);

                // item_nos is a comma-separated list and Distinct drops repeats, e.g. "A1,B2,A1"
                // gives A1 and B2 and two inserts. Entries are not trimmed, so "A1, B2" stores "
                // B2" with its leading space, and an empty string splits into one empty entry that
                // is still inserted.
                var itemNos = item_nos.Split(',').Distinct();
                var sbSql = new StringBuilder();
                var itemParams = new List<SqlParameter>();
                int index = 0;
                foreach (var item in itemNos)
                {
                    // template_no is an int and goes into the text directly, while each item value
                    // gets its own numbered parameter. With template_no 7 and two items the batch
                    // holds values(7,@con_item_no0) and values(7,@con_item_no1) on separate lines.
                    sbSql.AppendLine(string.Format("insert into omc_template_item(template_no,item_no) values({0},@con_item_no{1})", template_no, index));
                    itemParams.Add(new SqlParameter("@con_item_no" + index, item));
                    index++;
                }

                // All inserts are sent as one batch in a single ExecuteNonQuery call together with
                // the matching parameter array built in the loop.
                handle.ExecuteNonQuery(sbSql.ToString(), itemParams.ToArray());

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "添加模板内容项成功！";
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得所有商品大类
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetItemClass()
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_item_class";
                // m_get_item_class takes no parameters; each row of the first table becomes one
                // ItemClass, with null class_no or class_name mapped to an empty string.
                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name);

                List<MonitoerInfo.ItemClass> itemClassList = new List<MonitoerInfo.ItemClass>();
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                    MonitoerInfo.ItemClass itemClass = new MonitoerInfo.ItemClass();
                    itemClass.class_no = dr["class_no"] is DBNull == true ? (string)"" : dr["class_no"].ToString().Trim();
                    itemClass.class_name = dr["class_name"] is DBNull == true ? (string)"" : dr["class_name"].ToString().Trim();
                    itemClassList.Add(itemClass);
                }

                // An empty table still gives Result true, with an empty list in Data rather than
                // null.
                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得所有商品大类成功！";
                result.Data = itemClassList;

                return result;
            }
            catch (Exception ex)   
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获得模板内容属性
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetTemplateProperty(string template_no)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_template_property";
                
                // template_no is passed as a string here, while AddTmeplateItem and GetSelectItem
                // take it as an int.
                SqlParameter sqlp_template_no = new SqlParameter("@con_template_no", template_no);
                
                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name,sqlp_template_no);

                MonitoerInfo.TemplateProperty templateProperty = null;
                // Each row overwrites templateProperty, so with several rows the last one is
                // returned; with no rows Data is null.
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                    templateProperty = new MonitoerInfo.TemplateProperty();
                    // Numeric columns are read through their text and int.Parse, so a null becomes
                    // 0 and any non-integer text throws.
                    templateProperty.template_no = dr["template_no"] is DBNull == true ? 0 : int.Parse(dr["template_no"].ToString().Trim());
                    templateProperty.item_range_type = dr["item_range_type"] is DBNull == true ? 0 : int.Parse(dr["item_range_type"].ToString().Trim());
                    templateProperty.item_range_value = dr["item_range_value"] is DBNull == true ? (string)"" : dr["item_range_value"].ToString().Trim();
                    templateProperty.caption = dr["caption"] is DBNull == true ? (string)"" : dr["caption"].ToString().Trim();
                    // Each image number is wrapped in int?, but a null column becomes 0 rather
                    // than null, so callers see 0 where no image is set.
                    templateProperty.image1_no = new int?(dr["image1_no"] is DBNull == true ? 0 : int.Parse(dr["image1_no"].ToString().Trim()));
                    templateProperty.image2_no = new int?(dr["image2_no"] is DBNull == true ? 0 : int.Parse(dr["image2_no"].ToString().Trim()));
                    templateProperty.image3_no = new int?(dr["image3_no"] is DBNull == true ? 0 : int.Parse(dr["image3_no"].ToString().Trim()));
                    templateProperty.image4_no = new int?(dr["image4_no"] is DBNull == true ? 0 : int.Parse(dr["image4_no"].ToString().Trim()));
                    templateProperty.image5_no = new int?(dr["image5_no"] is DBNull == true ? 0 : int.Parse(dr["image5_no"].ToString().Trim()));
                    
                }

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "添加模板内容项成功！";
                result.Data = templateProperty;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获得屏端属性
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetScreenProperty(string screen_no)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_screen_property";

                SqlParameter sqlp_screen_no = new SqlParameter("@con_screen_no", screen_no);

                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, sqlp_screen_no);

                MonitoerInfo.ScreenProperty screenProperty = null;
                // As in GetTemplateProperty, the last row wins and an empty result leaves Data
                // null.
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                    screenProperty = new MonitoerInfo.ScreenProperty();
                    screenProperty.screen_no = dr["screen_no"] is DBNull == true ? (string)"" : dr["screen_no"].ToString().Trim();
                    // Image numbers and business_star map null to 0, and text columns map null to
                    // an empty string, so only a missing row gives a null object.
                    screenProperty.business_license_image_no = new int?(dr["business_license_image_no"] is DBNull == true ? 0 : int.Parse(dr["business_license_image_no"].ToString().Trim()));
                    screenProperty.head_image_no = new int?(dr["head_image_no"] is DBNull == true ? 0 : int.Parse(dr["head_image_no"].ToString().Trim()));
                    screenProperty.merchant_name = dr["merchant_name"] is DBNull == true ? (string)"" : dr["merchant_name"].ToString().Trim();
                    screenProperty.booth_no = dr["booth_no"] is DBNull == true ? (string)"" : dr["booth_no"].ToString().Trim();
                    screenProperty.booth_title = dr["booth_title"] is DBNull == true ? (string)"" : dr["booth_title"].ToString().Trim();
                    screenProperty.business_star = dr["business_star"] is DBNull == true ? 0 : int.Parse(dr["business_star"].ToString().Trim());
                }

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "添加模板内容项成功！";
                result.Data = screenProperty;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 获得I图片数据
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetImages(int image_no)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_images";
                SqlParameter sqlp_image_no = new SqlParameter("@con_com_no", image_no);
                
                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name,sqlp_image_no);

                byte[] image = null;
                // Only the image column of the last row is kept; a null column or no rows at all
                // leaves image null.
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                   // The cast assumes the column holds binary data; a value of any other type
                   // makes the cast throw InvalidCastException.
                   image = (byte[]) (dr["image"] is DBNull == true ? null : dr["image"]);
                }

                // Data is a Base64 string, e.g. the bytes 1, 2, 3 become "AQID"; without an image
                // it is the empty string, never null.
                string imgStr = string.Empty;
                if (image != null)
                {
                    imgStr = Convert.ToBase64String(image);
                }

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "添加模板内容项成功！";
                result.Data = imgStr;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得选中的商品数据
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetSelectItem(int template_no)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_select_item";

                SqlParameter sqlp_template_no = new SqlParameter("@con_template_no", template_no);

                // Returns the classes tied to one template through m_get_select_item, mapped the
                // same way as GetItemClass, with an empty list when nothing matches.
                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, sqlp_template_no);
                List<MonitoerInfo.ItemClass> itemClassList = new List<MonitoerInfo.ItemClass>();
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                    MonitoerInfo.ItemClass itemClass = new MonitoerInfo.ItemClass();
                    itemClass.class_no = dr["class_no"] is DBNull == true ? (string)"" : dr["class_no"].ToString().Trim();
                    itemClass.class_name = dr["class_name"] is DBNull == true ? (string)"" : dr["class_name"].ToString().Trim();
                    itemClassList.Add(itemClass);
                }

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得所有商品大类成功！";
                result.Data = itemClassList;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获得模板明细
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetItems(int pageIndex,int pageSize,string sqlWhere)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // Every '@' in sqlWhere is turned into a single quote before sending, e.g.
                // item_no=@1001@ becomes item_no='1001'; a literal '@' cannot get through. Null or
                // empty text is passed unchanged.
                if (!string.IsNullOrEmpty(sqlWhere))
                {
                    sqlWhere = sqlWhere.Replace("@", "'");
                }

                // Output parameter for the total row count across all pages; its value is read
                // back into TotalCount after the call returns.
                SqlParameter output = new SqlParameter("@con_totalCount", System.Data.SqlDbType.Int);
                output.Direction = System.Data.ParameterDirection.Output;
                SqlParameter sqlp_totalCount = output;

                List<SqlParameter> paramList = new List<SqlParameter>();
                // The paging procedure is shared: the source name m_item is sent as a value along
                // with page index, page size and the where text, and GetItemFulls reuses it with
                // another source.
                paramList.Add(new SqlParameter("@con_tableName", "m_item"));
                paramList.Add(new SqlParameter("@con_pageIndex", pageIndex));
                paramList.Add(new SqlParameter("@con_pageSize", pageSize));
                paramList.Add(new SqlParameter("@con_sqlWhere", sqlWhere));
                // The output parameter has to stay the fifth entry, because TotalCount is read
                // back through paramList[4].
                paramList.Add(sqlp_totalCount);
                
               
                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("m_get_paging_record", paramList.ToArray());

                MonitoerInfo.PageResult pageResult = new MonitoerInfo.PageResult();
                List<MonitoerInfo.omc_template_item> omc_template_itemList = new List<MonitoerInfo.omc_template_item>();
                // row_no counts from 0 within the returned page only, so the first row of every
                // page gets 0 regardless of pageIndex.
                int rn = 0;
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                    MonitoerInfo.omc_template_item itemClass = new MonitoerInfo.omc_template_item();
                    itemClass.row_no = rn++;
                    itemClass.item_no = dr["item_no"] is DBNull == true ? (string)"" : dr["item_no"].ToString().Trim();
                    itemClass.item_name = dr["item_name"] is DBNull == true ? (string)"" : dr["item_name"].ToString().Trim();
                    omc_template_itemList.Add(itemClass);
                }

                pageResult.Data = omc_template_itemList;
                // The unboxing cast throws if the output value comes back as DBNull instead of an
                // int.
                pageResult.TotalCount = (int)paramList[4].Value;

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得所有商品大类成功！";
                result.Data = pageResult;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获得模板明细详情,包含外部帐商品
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetItemFulls (int pageIndex, int pageSize, string sqlWhere)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                if (!string.IsNullOrEmpty(sqlWhere))
                {
                    sqlWhere = sqlWhere.Replace("@", "'");
                }

                SqlParameter output = new SqlParameter("@con_totalCount", System.Data.SqlDbType.Int);
                output.Direction = System.Data.ParameterDirection.Output;
                SqlParameter sqlp_totalCount = output;

                List<SqlParameter> paramList = new List<SqlParameter>();
                // Same paging call and where handling as GetItems, but over m_item_full and mapped
                // to omc_template_item_full without a row number.
                paramList.Add(new SqlParameter("@con_tableName", "m_item_full"));
                paramList.Add(new SqlParameter("@con_pageIndex", pageIndex));
                paramList.Add(new SqlParameter("@con_pageSize", pageSize));
                paramList.Add(new SqlParameter("@con_sqlWhere", sqlWhere));
                // paramList[4] is again the output count read after the call, so the add order
                // must be kept.
                paramList.Add(sqlp_totalCount);


                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("m_get_paging_record", paramList.ToArray());

                MonitoerInfo.PageResult pageResult = new MonitoerInfo.PageResult();
                List<MonitoerInfo.omc_template_item_full> dataList = new List<MonitoerInfo.omc_template_item_full>();
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                    MonitoerInfo.omc_template_item_full itemFull = new MonitoerInfo.omc_template_item_full();
                    itemFull.item_subno = dr["item_subno"] is DBNull == true ? (string)"" : dr["item_subno"].ToString().Trim();
                    itemFull.item_no = dr["item_no"] is DBNull == true ? (string)"" : dr["item_no"].ToString().Trim();
                    itemFull.item_name = dr["item_name"] is DBNull == true ? (string)"" : dr["item_name"].ToString().Trim();
                    itemFull.class_name = dr["class_name"] is DBNull == true ? (string)"" : dr["class_name"].ToString().Trim();
                    // A null update_time is replaced by the current local time rather than left
                    // empty, so such rows look freshly updated.
                    itemFull.update_time = dr["update_time"] is DBNull == true ? DateTime.Now : DateTime.Parse(dr["update_time"].ToString().Trim());

                    dataList.Add(itemFull);
                }

                pageResult.Data = dataList;
                pageResult.TotalCount = (int)paramList[4].Value;

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得所有商品大类成功！";
                result.Data = pageResult;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获得模板(用于监控模板)
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetTemplate()
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                string sp_name = "m_get_template_for_monitor";
               
                // m_get_template_for_monitor takes no parameters; unlike GetTemplate(int), every
                // row is mapped and the whole list is returned.
                var O = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name);

                List<MonitoerInfo.omc_template> dataList = new List<MonitoerInfo.omc_template>();
                foreach (DataRow dr in O.Tables[0].Rows)
                {
                    
                    MonitoerInfo.omc_template omc = new MonitoerInfo.omc_template();
                    omc.template_key = dr["template_key"] is DBNull == true ? (string)"" : dr["template_key"].ToString().Trim();
                    // template_type, com_no and update_time are parsed without null checks, so a
                    // null in any of them on any row makes the whole call throw.
                    omc.template_type = int.Parse(dr["template_type"].ToString().Trim());
                    omc.com_no = int.Parse(dr["com_no"].ToString().Trim());
                    // timestamp is not read in this overload, so those list items carry no
                    // timestamp.
                    omc.template_name = dr["template_name"].ToString().Trim();
                    omc.template_val = dr["template_val"].ToString().Trim();
                    DateTime update_time = DateTime.Parse(dr["update_time"].ToString());
                    omc.update_time = update_time.ToString("yyyy-MM-dd HH:mm:ss");

                    dataList.Add(omc);
                    
                }

                // A non-empty list is returned in Data; an empty one gives Result true with no
                // Data and the no-data message.
                if (dataList.Count()>0)
                {
                   result = new MonitoerInfo.MonitoerResult();
                    result.Result = true;
                    result.Message = "获得参数成功！";
                    result.Data = dataList;
                    return result;
                }
                else
                {

                    result = new MonitoerInfo.MonitoerResult();
                    result.Result = true;
                    result.Message = "获得参数失败--没有数据2！";
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 删除参数
        /// </summary>
        public static MonitoerInfo.MonitoerResult DelOption(string key)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // Deletes by key with inline SQL; Data is true whether or not any row matched the
                // key.
                string sql = "delete m_option where option_key=@con_option_key";
                SqlParameter sqlp_option_key = new SqlParameter("@con_option_key", key);

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, sqlp_option_key);

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Data = true;
                result.Message = "操作成功！";
                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        public static MonitoerInfo.MonitoerResult DelTemplate(int com_no)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // Removes every omc_template row with the given com_no; only omc_template is named
                // in this statement.
                string sql = "delete omc_template where com_no=@con_com_no";
                SqlParameter sqlp_com_no = new SqlParameter("@con_com_no", com_no);

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, sqlp_com_no);

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Data = true;
                result.Message = "操作成功！";
                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 添加模板
        /// </summary>
        public static MonitoerInfo.MonitoerResult AddTemplate(string template_name,int template_type)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // omc_add_template is run as a non-query and nothing is read back, so the result
                // carries no Data and no new template number.
                var sql = "omc_add_template";

                // update_time is the server's local clock at call time, not a value supplied by
                // the caller.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql,
                    new SqlParameter("@con_template_name", template_name),
                    new SqlParameter("@con_template_type", template_type),
                    new SqlParameter("@con_update_time", DateTime.Now));

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "操作成功！";
                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        public static MonitoerInfo.MonitoerResult SetOption(string option_key,string option_name,string option_val)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // m_set_option receives key, name, value and the current local time; Data is not
                // set on success.
                var sql = "m_set_option";

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql,
                    new SqlParameter("@con_option_key", option_key),
                    new SqlParameter("@con_option_name", option_name),
                    new SqlParameter("@con_option_val", option_val),
                    new SqlParameter("@con_update_time", DateTime.Now));

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "操作成功！";
                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 设置模板
        /// </summary>
        public static MonitoerInfo.MonitoerResult SetTemplate(int com_no, int template_type, string template_key, string template_name, string template_val)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // All five template fields and the current local time go to m_set_template in one
                // non-query call; Data is not set on success.
                var sql = "m_set_template";

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql,
                    new SqlParameter("@con_com_no", com_no),
                    new SqlParameter("@con_template_key", template_key),
                    new SqlParameter("@con_template_type", template_type),
                    new SqlParameter("@con_template_val", template_val),
                    new SqlParameter("@con_template_name", template_name),
                    new SqlParameter("@con_update_time", DateTime.Now));

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "操作成功！";
                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 获取各门店
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetBranchInfo(string key)
        {
            MonitoerInfo.MonitoerResult result;
            try
            {
                // Plain SQL text reading every branch in t_branch with no filter.
                var sql = @"select branch_no,branch_name from t_branch a";
                var dataSetBranchs = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql);

                List<MonitoerInfo.branch_info> branchs = new List<MonitoerInfo.branch_info>();
                foreach (DataRow row in dataSetBranchs.Tables[0].Rows)
                {
                    // branch_no and branch_name are trimmed, and a null in either becomes an empty
                    // string through ToString.
                    branchs.Add(new MonitoerInfo.branch_info
                    {
                        branch_no = (string)row["branch_no"].ToString().Trim(),
                        branch_name = (string)row["branch_name"].ToString().Trim()

                    });
                }

                result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "获得参数成功！";
                result.Data = branchs;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取采购入库统计
        /// </summary>
        /// <param name="branch_no">当前门店</param>
        /// <param name="branch_list">门店列表</param>
        public static MonitoerInfo.MonitoerResult GetPurchaseOrder(DateTime begin_date, DateTime end_date, string branch_no, string branch_list)
        {
            try
            {
                var sp_name = @"m_mntr_get_purchase_order";
                // Dates are turned into text with DateRangeUtil.ToString2 before sending; the
                // later statistics methods do the same, except GetAddVipCount and the two top-10
                // methods, which take the date text as given.
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表

                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);

                // A null data set or one with no tables returns a zero summary, here with
                // total_amount and total_count also set to 0.
                if ((dataSet == null || dataSet.Tables == null) || (dataSet.Tables == null || dataSet.Tables.Count <= 0))
                {
                    var result1 = new MonitoerInfo.MonitoerResult();
                    result1.Result = true;
                    result1.Message = "返回数据为空";
                    result1.Data = new MonitoerInfo.omc_purchase_order
                    {
                        incoming_amount = 0,
                        incoming_count = 0,
                        received_amount = 0,
                        received_count = 0,
                        total_amount = 0,
                        total_count = 0
                    };

                    return result1;
                }


                // The first row is mapped and returned at once; total_amount and total_count are
                // not assigned from it.
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    var result = new MonitoerInfo.MonitoerResult();
                    result.Result = true;
                    result.Message = "获得采购入库统计成功！";
                    result.Data = new MonitoerInfo.omc_purchase_order
                    {
                        incoming_amount = decimal.Parse(row["incoming_amount"].ToString().Trim()),
                        incoming_count = int.Parse(row["incoming_count"].ToString().Trim()),
                        received_amount = decimal.Parse(row["received_amount"].ToString().Trim()),
                        received_count = int.Parse(row["received_count"].ToString().Trim())
                    };

                    return result;
                }

                // A table without rows gives a zero summary in which only the incoming and
                // received fields are set.
                var result2 = new MonitoerInfo.MonitoerResult();
                result2.Result = true;
                result2.Message = "返回数据为空";
                result2.Data = new MonitoerInfo.omc_purchase_order
                {
                    incoming_amount = 0,
                    incoming_count = 0,
                    received_amount = 0,
                    received_count = 0
                };

                return result2;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得支付方式统计
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetPayWay(DateTime begin_date, DateTime end_date, int top, string branch_no, string branch_list, string oper_id,int discount = 0)
        {
            // The discount rate is fetched before the statistics query; with discount left at 0
            // the rate is 1 and amounts pass through unchanged.
            try
            {
                //获得折扣比率
                decimal discount_rate = GetDiscountRate(oper_id, discount);

                var sp_name = @"m_mntr_get_pay_way";
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_top = new SqlParameter("@con_top", top);    //前几
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                var pra_oper_id = new SqlParameter("@con_oper_id", oper_id);    //当前操作员，用于计算折扣权限的作用

                // @con_oper_id goes to the procedure as well as to GetDiscountRate, so the
                // operator takes part in both steps.
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_begin_date, pra_end_date, 
                    pra_top, pra_branch_no, pra_branch_list,pra_oper_id);
                List<MonitoerInfo.omc_pay_way> payWays = new List<MonitoerInfo.omc_pay_way>();
                // A null data set or one without tables yields an empty list rather than an error.
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // Each pay_amount is scaled by the rate, e.g. 200.00 with a rate of 0.85
                        // is reported as 170.00; pay_name is trimmed.
                        payWays.Add(new MonitoerInfo.omc_pay_way
                        {
                            pay_amount = decimal.Parse(row["pay_amount"].ToString().Trim())*discount_rate,
                            pay_name = (string)row["pay_name"].ToString().Trim()
                        });
                    }
                }


                // Result is true and Data holds the list on every path that does not throw,
                // whether or not rows came back.
                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = payWays;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取各门店销售额
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetBranchSale(DateTime begin_date, DateTime end_date, int top, string branch_no, string branch_list)
        {
            try
            {
                // Takes the same date, top and branch parameters as GetPayWay but no operator or
                // discount, so sale amounts are returned unscaled.
                var sp_name = @"m_mntr_get_branch_sale";
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_top = new SqlParameter("@con_top", top);    //前几
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_begin_date, pra_end_date, pra_top, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_branch_sale> payWays = new List<MonitoerInfo.omc_branch_sale>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // One omc_branch_sale per row, kept in the order the procedure returns
                        // them; sale_amount is parsed without a null check.
                        payWays.Add(new MonitoerInfo.omc_branch_sale
                        {
                            sale_amount = decimal.Parse(row["sale_amount"].ToString().Trim()),
                            branch_name = (string)row["branch_name"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = payWays;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得客户汇总
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetGuestTotal(string type, DateTime begin_date, DateTime end_date, string branch_no, string branch_list)
        {
            try
            {
                // The type argument is passed through unchecked, and each row's type column labels
                // its group in the result.
                var sp_name = @"m_mntr_get_guest_total";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_guest_total> guest_totals = new List<MonitoerInfo.omc_guest_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        guest_totals.Add(new MonitoerInfo.omc_guest_total
                        {
                            sale_price = decimal.Parse(row["sale_amt"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim(),
                            sale_times = int.Parse(row["sale_times"].ToString().Trim())
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = guest_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得客户小时汇总
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetGuestHourTotal(DateTime begin_date, DateTime end_date, string branch_no, string branch_list)
        {
            try
            {
                // Same procedure and row mapping as GetGuestTotal with the type fixed to hour, so
                // callers need not pass it.
                var sp_name = @"m_mntr_get_guest_total";
                var pra_type = new SqlParameter("@con_type", "hour");    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_guest_total> guest_totals = new List<MonitoerInfo.omc_guest_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        guest_totals.Add(new MonitoerInfo.omc_guest_total
                        {
                            sale_price = decimal.Parse(row["sale_amt"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim(),
                            sale_times = int.Parse(row["sale_times"].ToString().Trim())
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = guest_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 会员与非会员现况比较图
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetGuestVipCompareTotal(string type,string flag, DateTime begin_date, DateTime end_date, string branch_no, string branch_list)
        {
            try
            {
                // flag is sent next to type as @con_flag; each row gives cust_total and vip_total
                // as decimals for one type label.
                var sp_name = @"m_mntr_get_guest_vip_compare_total";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_flag = new SqlParameter("@con_flag", flag);    //会员还是非会员 Y为有会员，N为没有会员
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,pra_flag,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_guest_vip_compare_total> compare_totals = new List<MonitoerInfo.omc_guest_vip_compare_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        compare_totals.Add(new MonitoerInfo.omc_guest_vip_compare_total
                        {
                            cust_total = decimal.Parse(row["cust_total"].ToString().Trim()),
                            vip_total = decimal.Parse(row["vip_total"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = compare_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 销售额统计
        /// </summary>
        public static MonitoerInfo.MonitoerResult GetSaleAmtTotal(string type, DateTime begin_date, DateTime end_date, string branch_no, string branch_list,string oper_id, int discount = 0)
        {
            // As in GetPayWay, the discount rate is fetched first and then applied to every
            // returned sale_amt.
            try
            {
                //获得折扣比率
                decimal discount_rate = GetDiscountRate(oper_id, discount);

                var sp_name = @"m_mntr_get_sale_amt_total";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                var pra_oper_id = new SqlParameter("@con_oper_id", oper_id);    //当前操作员，用于计算折扣权限的作用
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list, pra_oper_id);
                List<MonitoerInfo.omc_sale_amt_total> sale_amt_totals = new List<MonitoerInfo.omc_sale_amt_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // For example, a sale_amt of 1000 with a stored rate of 90 gives a factor
                        // of 0.90, so 900 is reported.
                        sale_amt_totals.Add(new MonitoerInfo.omc_sale_amt_total
                        {
                            sale_amt = decimal.Parse(row["sale_amt"].ToString().Trim())*discount_rate,
                            type = (string)row["type"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = sale_amt_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得折扣比率
        /// </summary>
        private static decimal GetDiscountRate(object oper_id, int discount = 0)
        {
            // Starts at 1, so amounts stay unchanged unless a non-zero rate is read.
            decimal discount_rate = 1;
            // With discount 0, the default for both callers, no query is run at all and 1 is
            // returned.
            if (discount == 0)
            {
                return discount_rate;
            }

            string sql = "";
            DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql,
                new SqlParameter("@con_oper_id", oper_id));
            // Null and table-count checks guard the data set; a table with no rows keeps the rate
            // at 1.
            if ((dataSet != null && dataSet.Tables != null) && dataSet.Tables.Count > 0)
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // The stored value is a percentage, so 85 becomes 0.85; if several rows come
                    // back the last one wins, and non-numeric text throws.
                    discount_rate = decimal.Parse(row[""].ToString()) / 100;
                }
            }

            // A stored rate of 0 is treated as no discount, so amounts are not zeroed out.
            if (discount_rate == 0)
            {
                discount_rate = 1;
            }
            return discount_rate;
        }

        public static MonitoerInfo.MonitoerResult GetYHTotal(string type, DateTime begin_date, DateTime end_date, string branch_no, string branch_list)
        {
            try
            {

                // Same parameters as GetGuestTotal; each row yields a yh_amt and its type label,
                // without discount scaling.
                var sp_name = @"m_mntr_get_yh_total";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_yh_total> sale_amt_totals = new List<MonitoerInfo.omc_yh_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        sale_amt_totals.Add(new MonitoerInfo.omc_yh_total
                        {
                            yh_amt = decimal.Parse(row["yh_amt"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = sale_amt_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static MonitoerInfo.MonitoerResult GetPSTotal(string type, DateTime begin_date, DateTime end_date, string branch_no, string branch_list)
        {
            try
            {

                // Rows carry two quantities, ps_qty and yh_qty, per type label, both parsed as
                // decimal without null checks.
                var sp_name = @"m_mntr_get_ps_total";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_ps_total> ps_totals = new List<MonitoerInfo.omc_ps_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        ps_totals.Add(new MonitoerInfo.omc_ps_total
                        {
                            ps_qty = decimal.Parse(row["ps_qty"].ToString().Trim()),
                            yh_qty = decimal.Parse(row["yh_qty"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = ps_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static MonitoerInfo.MonitoerResult GetPSAmountTotal(string type, DateTime begin_date, DateTime end_date, string branch_no, string branch_list)
        {
            try
            {

                // Amount counterpart of GetPSTotal: each row gives ps_amt and yh_amt for one type
                // label.
                var sp_name = @"m_mntr_get_ps_amount_total";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", DateRangeUtil.ToString2(begin_date)); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", DateRangeUtil.ToString2(end_date));    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_ps_amount_total> ps_amount_totals = new List<MonitoerInfo.omc_ps_amount_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        ps_amount_totals.Add(new MonitoerInfo.omc_ps_amount_total
                        {
                            ps_amt = decimal.Parse(row["ps_amt"].ToString().Trim()),
                            yh_amt = decimal.Parse(row["yh_amt"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = ps_amount_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static MonitoerInfo.MonitoerResult GetAddVipCount(string type, string begin_date, string end_date, string branch_no, string branch_list)
        {
            try
            {

                var sp_name = @"m_mntr_get_add_vip_total";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                // Dates arrive as strings and are sent as given; ToString on a string returns the
                // same text, and a null date throws NullReferenceException before any query runs.
                var pra_begin_date = new SqlParameter("@con_begin_date", begin_date.ToString()); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", end_date.ToString());    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                // The result starts at zero with an empty type; each row overwrites vip_count, so
                // the last row's count is returned and no rows leaves 0.
                MonitoerInfo.omc_new_vip_total omc_sale_new_vip_total = new MonitoerInfo.omc_new_vip_total
                {
                    type = "",
                    vip_count = 0
                };
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        omc_sale_new_vip_total.vip_count = int.Parse(row["vip_count"].ToString().Trim());
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = omc_sale_new_vip_total;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static MonitoerInfo.MonitoerResult GetSaleItemTotalTop10(string type, string begin_date, string end_date, string branch_no, string branch_list)
        {
            try
            {

                // Rows map to omc_sale_amt_total with the item label in type; this method keeps
                // every row in the order returned and does not sort or limit them itself.
                var sp_name = @"m_mntr_get_sale_item_total_top10";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", begin_date.ToString()); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", end_date.ToString());    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列表
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_sale_amt_total> omc_sale_amt_totals = new List<MonitoerInfo.omc_sale_amt_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        omc_sale_amt_totals.Add(new MonitoerInfo.omc_sale_amt_total
                        {
                            sale_amt = decimal.Parse(row["sale_amt"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = omc_sale_amt_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static MonitoerInfo.MonitoerResult GetSaleClsTotalTop10(string type, string begin_date, string end_date, string branch_no, string branch_list)
        {
            try
            {

                // Same shape and parameters as GetSaleItemTotalTop10, over
                // m_mntr_get_sale_cls_total_top10.
                var sp_name = @"m_mntr_get_sale_cls_total_top10";
                var pra_type = new SqlParameter("@con_type", type);    //类型，day ,month, hour
                var pra_begin_date = new SqlParameter("@con_begin_date", begin_date.ToString()); //开始时间
                var pra_end_date = new SqlParameter("@con_end_date", end_date.ToString());    //结束时间
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_branch_list = new SqlParameter("@con_branch_list", branch_list);    //门店列
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_type,
                    pra_begin_date, pra_end_date, pra_branch_no, pra_branch_list);
                List<MonitoerInfo.omc_sale_amt_total> omc_sale_amt_totals = new List<MonitoerInfo.omc_sale_amt_total>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        omc_sale_amt_totals.Add(new MonitoerInfo.omc_sale_amt_total
                        {
                            sale_amt = decimal.Parse(row["sale_amt"].ToString().Trim()),
                            type = (string)row["type"].ToString().Trim()
                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = omc_sale_amt_totals;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static MonitoerInfo.MonitoerResult GetPriceShow(int template_no, int page, int pagesize, string branch_no, string display_spec_price)
        {
            try
            {

                // Returns one page of price rows for a template and branch; display_spec_price is
                // passed through as given.
                var sp_name = @"m_get_price_show";
                var pra_template_no = new SqlParameter("@con_template_no", template_no);    
                var pra_page = new SqlParameter("@con_page", page); //当前所属行数
                var pra_pagesize = new SqlParameter("@con_pagesize", pagesize);    //查多少行取多少行，-1表示取当前页一页
                var pra_branch_no = new SqlParameter("@con_branch_no", branch_no);      //当前门店
                var pra_display_spec_price = new SqlParameter("@con_display_spec_price", display_spec_price);    //传Y表示输出特价,传N或空表示不输出特价
                var pra_total_page = new SqlParameter("@con_total_page",System.Data.SqlDbType.Int);
                pra_total_page.Direction = ParameterDirection.Output;
                
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sp_name, pra_template_no,
                    pra_page, pra_pagesize, pra_branch_no, pra_display_spec_price,pra_total_page);
                List<MonitoerInfo.omc_price_show> omc_price_shows =
                    new List<MonitoerInfo.omc_price_show>();
                if ((dataSet != null && dataSet.Tables != null) && (dataSet.Tables != null && dataSet.Tables.Count > 0))
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // item_name is not trimmed, and each price column maps null to 0.00, so a
                        // missing price and a stored zero look the same to callers.
                        omc_price_shows.Add(new MonitoerInfo.omc_price_show
                        {
                            item_name = row["item_name"].ToString(),
                            sale_price = row["sale_price"] is DBNull == true ? 0.00m: decimal.Parse(row["sale_price"].ToString().Trim()),
                            spec_price = row["spec_price"] is DBNull == true ? 0.00m : decimal.Parse(row["spec_price"].ToString().Trim()),
                            vip_price = row["vip_price"] is DBNull == true ? 0.00m : decimal.Parse(row["vip_price"].ToString().Trim()),

                        });
                    }
                }


                var result = new MonitoerInfo.MonitoerResult();
                result.Result = true;
                result.Message = "返回数据为空";
                result.Data = omc_price_shows;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }        

        /// <summary>
        /// Turns whatever columns A_GetMysqlData returns for data_flag and the time range into a
        /// JSON array with one object per row, keyed by column name.
        /// </summary>
        public static W82NewRetMsg GetNoTigerMonitoerData(string data_flag, string start_time, string end_time)
        {
            try
            {
                var dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(
                "A_GetMysqlData",
                        new SqlParameter("@con_begin_date", start_time),
                        new SqlParameter("@con_end_date", end_time),
                        new SqlParameter("@con_data_flag", data_flag));

                Dictionary<string, string> dcColumn = new Dictionary<string, string>();

                // Column names and CLR type names are taken once from the first table and decide
                // how every value in that column is converted.
                foreach (var dataColumn in dataSet.Tables[0].Columns )
                {
                    dcColumn.Add((dataColumn as System.Data.DataColumn).ColumnName, (dataColumn as System.Data.DataColumn).DataType.Name);
                }
                List<Object> listRetJson = new List<Object>();
               
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    Dictionary<string, Object> dcJson = new Dictionary<string, object>();
                    foreach (string key in dcColumn.Keys)
                    {

                        // Only String, Decimal, Int32, Boolean, Int64 and DateTime columns are
                        // emitted; a column of any other type, such as Double or Guid, is left out
                        // of each row's object entirely.
                        if (dcColumn[key]== "String")
                        {
                            if( row[key] is DBNull==true )
                                dcJson.Add(key, "");
                            else
                                dcJson.Add(key, row[key].ToString().Trim());

                        }
                        else if (dcColumn[key] == "Decimal")
                        {
                            // Numeric nulls become 0, Boolean nulls false, and String or DateTime
                            // nulls an empty string, so emitted columns never hold null.
                            if (row[key] is DBNull == true)
                                dcJson.Add(key, 0);
                            else
                                dcJson.Add(key, decimal.Parse(row[key].ToString()));

                        }
                        else if (dcColumn[key] == "Int32")
                        {
                            if (row[key] is DBNull == true)
                                dcJson.Add(key, 0);
                            else
                                dcJson.Add(key, int.Parse(row[key].ToString().Trim()));

                        }
                        else if (dcColumn[key] == "Boolean")
                        {
                            if (row[key] is DBNull == true)
                                dcJson.Add(key, false);
                            else
                                dcJson.Add(key, bool.Parse(row[key].ToString().Trim()));

                        }
                        else if (dcColumn[key] == "Int64")
                        {
                            if (row[key] is DBNull == true)
                                dcJson.Add(key, 0);
                            else
                                dcJson.Add(key, Int64.Parse(row[key].ToString().Trim()));

                        }
                        else if (dcColumn[key] == "DateTime")
                        {
                            // DateTime values are re-rendered as yyyy-MM-dd HH:mm:ss by parsing
                            // their own ToString text.
                            if (row[key] is DBNull == true)
                                dcJson.Add(key, "");
                            else
                                dcJson.Add(key, DateTime.Parse(row[key].ToString().Trim()).ToString("yyyy-MM-dd HH:mm:ss"));
                        }

                    }

                    listRetJson.Add(dcJson);
                }

                // State is set to true only on this path; the exception path leaves it at its
                // default.
                W82NewRetMsg retJson = new W82NewRetMsg();
                retJson.State = true;
                retJson.Message = "成功获得非样例数据";
                // The whole list is serialized into one JSON string in RetValue by
                // Ixdenex.Global.JsonTools.JavaObjectToJson.
                retJson.RetValue = Ixdenex.Global.JsonTools.JavaObjectToJson(listRetJson);

                return retJson;
            }
            catch (Exception ex)
            {

                // Unlike the other methods, errors are logged to the database and returned instead
                // of rethrown; the returned message carries only ex.Message and no RetValue.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("MonitoerHelper.GetNoTigerMonitoerData", "发生异常" + ex.ToString());
                return new W82NewRetMsg { 
                    Message = "发生异常" + ex.Message
                };
            }
          
        }

       
    }
}
