/*
 * Reads product image data and parameter-table values from the database. Both methods take a
 * connection from the database helper on GlobalHelper._Global, open it, run a command through that
 * helper's ExecuteReader, and map the rows into model objects. GetItemImage looks up one item by
 * number and always returns a message object instead of throwing. GetParameterInfo picks one of
 * three fixed SQL texts by type code and returns an array, or null after logging an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class ItemInOutHelper
    {
        /// <summary>
        /// 获取商品图
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetItemImageMsg GetItemImage(string itemNo)
        {
            // Stays at its default value until a row is read.
            W82RetItemImageMsg items = default;
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "TBc_GetSingleItemImage", new IDbDataParameter[] { new SqlParameter("@Item_No", itemNo) }))
                    {
                        // Only the first row is used, because the return at the end of the loop
                        // body leaves the method at once.
                        while (reader.Read())
                        {
                            W82RetItemImageMsg msg = default;
                            msg.State = true;
                            msg.Message = "获取商品图片成功";
                            items = msg;
                            // Each of the four image columns is copied only when it is not null.
                            // ExistsImage becomes true if any one of them has data. For example,
                            // if only Bitmap3 is set, ExistsImage is true and the other three
                            // image values stay unset.
                            if (!(reader["Bitmap1"] is DBNull))
                            {
                                items.Image1Value = reader["Bitmap1"] as byte[];
                                items.ExistsImage = true;
                            }
                            if (!(reader["Bitmap2"] is DBNull))
                            {
                                items.Image2Value = reader["Bitmap2"] as byte[];
                                items.ExistsImage = true;
                            }
                            if (!(reader["Bitmap3"] is DBNull))
                            {
                                items.Image3Value = reader["Bitmap3"] as byte[];
                                items.ExistsImage = true;
                            }
                            if (!(reader["Bitmap4"] is DBNull))
                            {
                                items.Image4Value = reader["Bitmap4"] as byte[];
                                items.ExistsImage = true;
                            }
                            // A DBNull in Update_Time gives an empty string here instead of
                            // throwing.
                            items.UpdateTime = reader["Update_Time"].ToString();
                            return items;
                        }
                    }
                }
                // Reached when the command returns no rows. State is not assigned here.
                return new W82RetItemImageMsg() { Message = "商品图不存在" };
            }
            catch (Exception e)
            {
                // Any exception, including a failure to open the connection, becomes a failed
                // message that carries the exception text. Nothing is logged on this path.
                return new W82RetItemImageMsg() { State = false, Message = "网络异常(异常原包，请查看错误日志)：" + e.Message };
            }
        }

        /// <summary>
        /// 获取参数表中的信息
        /// </summary>
        /// <param name="type">类型1：地区信息   2:账套年月   3：注册信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82ParameterInfo[] GetParameterInfo(int type)
        {
            try
            {
                List<W82ParameterInfo> infos = new List<W82ParameterInfo>();
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    string sqlStr = "";
                    switch (type)
                    {
                        case 1://地区信息
                            sqlStr = "SELECT Parameter_No,Parameter_Name from TBC_Parameter where Parameter_No like 'LOC%' order by Parameter_No asc";
                            break;
                        case 2://账套年月
                            // Style 23 formats the date as yyyy-mm-dd, and varchar(7) cuts it to
                            // yyyy-mm. This single column fills only ParameterNo.
                            sqlStr = "select CONVERT(varchar(7),Begin_Date,23) from TBC_ERPConfig";
                            break;
                        case 3://注册信息
                            // Only the first two columns are read below: Key_Value goes into
                            // ParameterNo and MachineCode goes into ParameterName. The isnull
                            // defaults keep GetString from ever meeting a null.
                            sqlStr = "SELECT isnull(Key_Value,'') AS Key_Value,isnull(MachineCode,'') AS MachineCode,isnull(LicenseNum,0) AS LicenseNum,isnull(LicenseNumMax,0) AS LicenseNumMax,isnull(LicenseType,0) AS LicenseType,isnull(CASE_ID,0) AS CASE_ID FROM TBC_Register";
                            break;
                        default:
                            // An unknown type skips the query, so the method returns an empty
                            // array rather than null.
                            sqlStr = null;
                            break;
                    }
                    if (!string.IsNullOrWhiteSpace(sqlStr))
                    {
                        using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, sqlStr, new IDbDataParameter[0]))
                        {
                            while (reader.Read())
                            {
                                W82ParameterInfo info = new W82ParameterInfo();
                                if (!reader.IsDBNull(0))
                                {
                                    info.ParameterNo = reader.GetString(0);//值
                                }
                                // The FieldCount check covers type 2, whose result has only one
                                // column.
                                if (reader.FieldCount > 1 && !reader.IsDBNull(1))
                                {
                                    info.ParameterName = reader.GetString(1);//名称
                                }
                                infos.Add(info);
                            }
                        }
                    }
                }
                return infos.ToArray();
            }
            catch (Exception ex)
            {
                // The full exception is logged and null is returned. Callers must therefore tell
                // null (failure) apart from an empty array (no rows or an unknown type).
                new TigerLogger(typeof(ItemInOutHelper)).E("异常GetErrLogStr", "异常1:" + ex.ToString());
                return null;
            }
        }
    }
}
