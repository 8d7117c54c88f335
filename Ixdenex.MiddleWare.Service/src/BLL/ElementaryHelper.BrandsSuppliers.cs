/*
 * Brand, supplier and customer master data is read from ct_Brand, ct_Supply and ct_cust, and brand
 * and supplier rows are deleted or partly updated, all through static methods that report their
 * outcome in a W82RetMsg. The three fetch methods follow one path: open a connection, apply
 * session parameters, select rows whose loaded column is null (optionally limited by Max_Date),
 * map each reader row onto a model with PopulateToManyFields, then serialize the list to JSON
 * bytes, compressed on request. The update methods build a SET clause from a caller-given column
 * list and read the matching property values from the model by reflection. No state is kept
 * between calls; each method asks GlobalHelper for the connection string itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Reflection;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;
using Dapper;
using System.Data;
using Tiger.Utility;
using System.IO.Compression;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 基础信息数据业务层
    /// </summary>
    partial class ElementaryHelper
    {       
        #region 方法

        /// <summary>
        /// 拉取品牌基础资料
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYGetAllBrandInfo(out byte[] data, bool isCompress, object endDate)
        {
            //实例化返回值
            W82RetMsg retVal = new W82RetMsg();
            //用来存储从数据库根据条件查询出来的品牌集合
            List<W82TYBrandInfo> retInfoList = new List<W82TYBrandInfo>();

            // Any exception from connecting, reading, mapping or serializing lands in the catch
            // below, so the caller gets State false instead of a thrown error.
            try
            {
                //连接数据库
                using (System.Data.IDbConnection DapperDbConntion = DapperORM.DapperDbHelper.SQLDbConnection(GlobalHelper._Global.GetConnectionString()))
                {
                    //从数据库查询品牌信息     
                    DapperORM.DapperDbHelper.SetSessionParam(DapperDbConntion);
                    //sql
                    string sqlWhere = @"select brand_id brandNo,brand_filt brandCode,brand_name brandName 
                                                from [dbo].[ct_Brand]
                                                where loaded is null  ";
                    //条件
                    SqlParameter endDatePara = null;
                    // With a null endDate every not-yet-loaded brand is returned; otherwise only
                    // rows whose Max_Date is at or before endDate. Here the whole query is
                    // replaced rather than appended to, but it ends up with the same filter the
                    // supplier and customer fetches build by appending.
                    if (endDate != null)
                    {
                        sqlWhere = @"select brand_id brandNo,brand_filt brandCode,brand_name brandName 
                                                        from [dbo].[ct_Brand]
                                                        where loaded is null  and Max_Date <= @modifyTime";

                        // The parameter name has to match @modifyTime in the SQL text above.
                        endDatePara = new SqlParameter("@modifyTime", endDate);
                    }
                    //请求品牌集合数据
                    using (IDataReader oRead = endDatePara == null
                                                        ? DapperORM.DapperDbHelper.ExecuteSqlDataReader(GlobalHelper._Global.GetConnectionString(), DapperDbConntion, sqlWhere, null)
                                                        : DapperORM.DapperDbHelper.ExecuteSqlDataReader(GlobalHelper._Global.GetConnectionString(), DapperDbConntion, sqlWhere, endDatePara))
                    {
                        //循环添加集合
                        while (oRead.Read())
                        {
                            // The instance returned by PopulateToManyFields replaces the fresh
                            // one, so the list holds whatever that call returns.
                            W82TYBrandInfo retInfo = new W82TYBrandInfo();
                            retInfo = retInfo.PopulateToManyFields(oRead);
                            retInfoList.Add(retInfo);
                        }
                    }
                }       
                //如果压缩      
                if (isCompress)
                {
                    // The serialized JSON is compressed before it is handed back; without
                    // isCompress the serialized bytes go out unchanged.
                    data = JsonTools.Compression(ConvertJson.Serialize(retInfoList), CompressionMode.Compress);
                }
                else
                {
                    data = ConvertJson.Serialize(retInfoList);
                }

                // Msg is left unset on success, so State is the only success signal.
                retVal.State = true;
                return retVal;
            }
            catch (Exception)
            {
                // The out parameter must be assigned on every path, so the catch sets it to null.
                // The exception is discarded, which means Msg carries no cause.
                data = null;
                retVal.Msg = "同步品牌供应集合失败!";
                retVal.State = false;
                return retVal;
            }
        }

        /// <summary>
        /// 删除品牌信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYDeleteBrandInfo(object brandNo)
        {
            W82RetMsg retVal = new W82RetMsg();

            // The null check sits outside the try, so a missing key returns a failure without
            // opening any database work.
            if (brandNo == null)
            {
                retVal.Msg = "删除品牌信息時參數為空!";
                retVal.State = false;
                return retVal;
            }
            try
            {
                // Every ct_Brand row with this brand_id is removed. The affected row count is not
                // read, so a key that matches no row still ends in State true.
                DapperORM.DapperDbHelper.ExecuteSql(GlobalHelper._Global.GetConnectionString(), "delete from [dbo].[ct_Brand] where brand_id=@brandNo", new SqlParameter("@brandNo", brandNo));
                retVal.Msg = "成功刪除共通配置複雜情報";
                retVal.State = true;
                return retVal;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is placed in Msg.
                retVal.Msg = "刪除品牌信息異常，原因：" + ex.ToString();
                retVal.State = false;
                return retVal;
            }
        }

        /// <summary>
        /// 品牌信息创建或更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYUpdateBrandInfo(object brandNo, object editColumns, W82TYBrandInfo newBrandInfo)
        {
            W82RetMsg retVal = new W82RetMsg();

            // editColumns is expected to be a string[] of names that are both ct_Brand columns and
            // W82TYBrandInfo properties. An empty list is refused because it would leave an empty
            // SET clause.
            if (brandNo == null || editColumns == null || ((IEnumerable<string>)editColumns).Count() == 0)
            {
                retVal.State = false;
                retVal.Msg = "更新品牌信息时参数为空!";
                return retVal;
            }

            #region sql语句
            string SQL = @"update [dbo].[ct_Brand] set ";

            foreach (var item in (string[])editColumns)
            {
                // Each name serves as both column and parameter; e.g. {"brand_name","loaded"}
                // gives "update [dbo].[ct_Brand] set brand_name=@brand_name,loaded=@loaded,"
                // before trimming.
                SQL += string.Format(@"{0}=@{0},", item);
            }
            #endregion

            Type newInfoType = newBrandInfo.GetType();
            List<SqlParameter> paramList = new List<SqlParameter>();
            for (int i = 0; i < ((string[])editColumns).Length; i++)
            {
                string propertyName = ((string[])editColumns)[i];

                // The property is found by the exact column name, so column names must match the
                // model's property names with the same case.
                PropertyInfo propertyInfo = newInfoType.GetProperty(propertyName);
                object value = propertyInfo.GetValue(newBrandInfo, null);

                // String properties send null as an empty string. Any other type is turned into a
                // bool: only a value whose ToString is exactly "False" gives false, and any other
                // text gives true.
                if (propertyInfo.PropertyType == typeof(String))
                    paramList.Add(new SqlParameter("@" + propertyName, value == null ? "" : value.ToString()));
                else
                    paramList.Add(new SqlParameter("@" + propertyName, value.ToString().Equals("False") ? false : true));

            }

            // Removes the trailing comma left by the loop before the WHERE clause is added.
            SQL = SQL.TrimEnd(',');
            SQL += " where brand_id=@brandNo";

            // The key parameter is added last and matches @brandNo in the WHERE clause. The order
            // of parameters does not matter because they are bound by name.
            paramList.Add(new SqlParameter("@brandNo", brandNo));

            try
            {
                DapperORM.DapperDbHelper.ExecuteSql(GlobalHelper._Global.GetConnectionString(), SQL, paramList.ToArray());
                retVal.State = true;
                retVal.Msg = "更新共通配置複雜情報";
            }
            catch (Exception ex)
            {
                retVal.State = false;
                retVal.Msg = "品牌信息更新异常，原因：" + ex.ToString();
            }
            // Both outcomes fall through to one return, so State and Msg are always set before the
            // caller sees them.
            return retVal;
        }


        /// <summary>
        /// 拉取供应商数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYGetAllSupInfo(out byte[] data, bool isCompress, object endDate)
        {
            W82RetMsg retVal = new W82RetMsg();
            List<W82HLSupInfo> retInfoList = new List<W82HLSupInfo>();

            try
            {
                using (System.Data.IDbConnection DapperDbConntion = DapperORM.DapperDbHelper.SQLDbConnection(GlobalHelper._Global.GetConnectionString()))
                {
                    DapperORM.DapperDbHelper.SetSessionParam(DapperDbConntion);
                    // supCurrency is selected as an empty string literal, and Supply_id, loaded
                    // and remarks are also returned under their own names for the mapper.
                    string sqlWhere = @"select Sup_id supNo,Supply_filt supCode,Supply_name supName,tel supPhone,'' supCurrency,Supply_id,loaded,remarks from ct_Supply where loaded is null ";

                    SqlParameter endDatePara = null;
                    // Unlike the brand fetch, the date filter is appended to the base query. The
                    // leading line break keeps it separated from the first WHERE condition.
                    if (endDate != null)
                    {
                        sqlWhere += @"
                                                       and Max_Date <= @modifyTime";
                        endDatePara = new SqlParameter("@modifyTime", endDate);
                    }
                    // The reader is opened on the connection that just had its session parameters
                    // set, so both using blocks must stay nested in this order.
                    using (IDataReader oRead = endDatePara == null
                                               ? DapperORM.DapperDbHelper.ExecuteSqlDataReader(GlobalHelper._Global.GetConnectionString(), DapperDbConntion, sqlWhere, null)
                                               : DapperORM.DapperDbHelper.ExecuteSqlDataReader(GlobalHelper._Global.GetConnectionString(), DapperDbConntion, sqlWhere, endDatePara))
                    {
                        while (oRead.Read())
                        {
                            W82HLSupInfo retInfo = new W82HLSupInfo();
                            retInfo = retInfo.PopulateToManyFields(oRead);
                            retInfoList.Add(retInfo);
                        }
                    }
                }

                if (isCompress)
                {
                    data = JsonTools.Compression(ConvertJson.Serialize(retInfoList), CompressionMode.Compress);
                }
                else
                {
                    data = ConvertJson.Serialize(retInfoList);
                }

                retVal.State = true;
                return retVal;
            }
            catch (Exception)
            {
                // As in the brand fetch, data is nulled so the out contract holds, and the message
                // text is the same one the brand fetch uses.
                data = null;
                retVal.Msg = "同步品牌供应集合失败!";
                retVal.State = false;
                return retVal;
            }
        }

        /// <summary>
        /// 删除供应商信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYDeleteSupInfo(object supNo)
        {
            W82RetMsg retVal = new W82RetMsg();

            // A null key is rejected before the delete is issued.
            if (supNo == null)
            {
                retVal.Msg = "刪除供應商信息时參數為空!";
                retVal.State = false;
                return retVal;
            }
            try
            {
                // Every ct_supply row with this sup_id is deleted. As with brands, a key matching
                // no row still reports success.
                DapperORM.DapperDbHelper.ExecuteSql(GlobalHelper._Global.GetConnectionString(), "delete from [dbo].ct_supply where sup_id=@supNo", new SqlParameter("@supNo", supNo));
                retVal.State = true;
                retVal.Msg = "成功刪除共通配置複雜情報";
                return retVal;
            }
            catch (Exception)
            {
                // Unlike the brand delete, no exception detail is added to this message.
                retVal.Msg = "刪除供應商信息異常!";
                retVal.State = false;
                return retVal;
            }
        }

        /// <summary>
        /// 供应商信息创建或更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYUpdateSupInfo(object supNo, object editColumns, W82HLSupInfo newSupInfo)
        {
            W82RetMsg retVal = new W82RetMsg();

            // The same rules as the brand update apply: a string[] of names that are both
            // ct_Supply columns and W82HLSupInfo properties, and at least one entry.
            if (supNo == null || editColumns == null || ((IEnumerable<string>)editColumns).Count() == 0)
            {
                retVal.State=false;
                retVal.Msg = "更新供应商信息时参数为空!";
                return retVal;
            }

            string SQL = @"update [dbo].ct_Supply set ";          

            foreach (var item in (string[])editColumns)
            {
                // Builds "col=@col," per name, e.g. {"tel"} gives "update [dbo].ct_Supply set
                // tel=@tel,".
                SQL += string.Format(@"{0}=@{0},", item);
            }

            Type newInfoType = newSupInfo.GetType();
            List<SqlParameter> paramList = new List<SqlParameter>();

            for (int i = 0; i < ((string[])editColumns).Length; i++)
            {
                string propertyName = ((string[])editColumns)[i];

                PropertyInfo propertyInfo = newInfoType.GetProperty(propertyName);
                object value = propertyInfo.GetValue(newSupInfo, null);

                // String values map null to an empty string. Other types become false only when
                // their text is exactly "False".
                if(propertyInfo.PropertyType==typeof(String))
                   paramList.Add(new SqlParameter("@" + propertyName, value == null ? "" : value.ToString()));
                else
                   paramList.Add(new SqlParameter("@" + propertyName, value.ToString().Equals("False")?false:true));

            }

            // Trimming the final comma and then appending the WHERE clause has to happen in this
            // order.
            SQL = SQL.TrimEnd(',');
            SQL += " where sup_id=@supNo";

            paramList.Add(new SqlParameter("@supNo", supNo));

            try
            {
                DapperORM.DapperDbHelper.ExecuteSql(GlobalHelper._Global.GetConnectionString(), SQL, paramList.ToArray());
                retVal.State = true;
                retVal.Msg = "更新共通配置複雜情報";
            }
            catch (Exception ex)
            {
                retVal.State = false;
                // The failure message reuses the brand update's text, with the exception appended.
                retVal.Msg = "品牌信息更新异常，原因：" + ex.ToString();
            }
            return retVal;
        }


        /// <summary>
        /// 获取客户集合
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYGetAllCustInfo(out byte[] data, bool isCompress, object endDate)
        {
            W82RetMsg retVal = new W82RetMsg();
            List<W82CustInfo> retInfoList = new List<W82CustInfo>();

            try
            {

               
                using (System.Data.IDbConnection DapperDbConntion = DapperORM.DapperDbHelper.SQLDbConnection(GlobalHelper._Global.GetConnectionString()))
                {
                    DapperORM.DapperDbHelper.SetSessionParam(DapperDbConntion);
                    // The aliased columns are followed by *, so each row also carries every
                    // ct_cust column. cust_id therefore appears as custNo, as custId and under its
                    // own name for PopulateToManyFields to draw on.
                    string sqlWhere = @"select cust_id custNo,cust_filt custCode,cust_name custName,busi_gift groupNo,cust_id custId,* FROM ct_cust where loaded is null ";
                                                

                    SqlParameter endDatePara = null;
                    if (endDate != null)
                    {
                        // Appends the same Max_Date cut-off used for brands and suppliers when
                        // endDate is given.
                        sqlWhere += @" and Max_Date <= @modifyTime";

                        endDatePara = new SqlParameter("@modifyTime", endDate);
                    }
                    using (IDataReader oRead = endDatePara == null
                                                        ? DapperORM.DapperDbHelper.ExecuteSqlDataReader(GlobalHelper._Global.GetConnectionString(), DapperDbConntion, sqlWhere, null)
                                                        : DapperORM.DapperDbHelper.ExecuteSqlDataReader(GlobalHelper._Global.GetConnectionString(), DapperDbConntion, sqlWhere, endDatePara))
                    {
                        while (oRead.Read())
                        {
                            W82CustInfo retInfo = new W82CustInfo();
                            retInfo = retInfo.PopulateToManyFields(oRead);
                            retInfoList.Add(retInfo);
                        }
                    }
                }

                // Output follows the same serialize-then-optionally-compress path as the other
                // fetches, so callers decode all three the same way.
                if (isCompress)
                {
                    data = JsonTools.Compression(ConvertJson.Serialize(retInfoList), CompressionMode.Compress);
                }
                else
                {
                    data = ConvertJson.Serialize(retInfoList);
                }

                retVal.State = true;
                return retVal;
            }
            catch (Exception)
            {
                // On any failure data is null and State is false. The exception itself is not
                // reported.
                data = null;
                retVal.Msg = "同步会员资料时发生异常!";
                retVal.State = false;
                return retVal;
            }
        }

        #endregion


    }
}
