/*
 * Static helpers on the partial ElementaryHelper class that delete and update supplier and item
 * rows, and that read full item, spec-price and branch-stock lists through
 * GlobalHelper._Global.GetDBHelper(). Each method returns a W82RetMsg whose State reports success
 * and whose Msg holds a text from Ixdenex.Base.Language.GetData, sometimes followed by exception
 * details. The two update methods build their statement from language texts and the requested
 * column names, and they read each value from the new object through reflection. The three read
 * methods map every row with Get(reader), binary-serialize the list, optionally gzip it, and
 * return the bytes through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Reflection;

using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
    partial class ElementaryHelper
    {
        /// <summary>
        /// 删除供应商信息
        /// </summary>
        public static W82RetMsg TYDeleteCustInfo(object custNo)
        {
            W82RetMsg w82Ret = new W82RetMsg();

            // Only null is rejected here. Any other value, including an empty string, goes on to
            // the delete.
            if(custNo==null)
            {
                w82Ret.State = false;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1060290);
                return w82Ret;
            }

            try
            {
                // The affected-row count is not checked, so a number that matches no USUPPLIER row
                // still produces State true.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("delete from USUPPLIER where CustNO = @CustNO", new SqlParameter[] { new SqlParameter("@CustNO", custNo) });
                w82Ret.State = true;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1058718);

                return w82Ret;
            }
            catch(Exception)
            {
                // The exception detail is dropped. The caller gets only the fixed failure text,
                // unlike the item delete, which appends ex.ToString().
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1060400);
                w82Ret.State = false;
                return w82Ret;
            }


        }

        /// <summary>
        /// 修改供应商信息
        /// </summary>
        public static W82RetMsg TYUpdateCustInfo(object custNo, object editColumns, W82CustInfo newSupInfo)
        {
            W82RetMsg w82Ret = new W82RetMsg();
            // The Count() check casts editColumns to IEnumerable<string>, so any non-null value
            // that is not a string sequence throws here before a result is built.
            if (custNo == null || editColumns == null || ((IEnumerable<string>)editColumns).Count() == 0)
            {
                w82Ret.State = false;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1060504);
                return w82Ret;
            }

            // The statement starts from a language text. Each column adds a fragment, the closing
            // text is appended after the loop, and the key parameter is added last.
            string sql = Ixdenex.Base.Language.GetData(1060888) ;
            List<SqlParameter> param = new List<SqlParameter>();
            Type newtype = newSupInfo.GetType();
            // editColumns must be a string[], not just any string sequence. Each name must match a
            // public property of newSupInfo's runtime type. The cast and reflection sit outside
            // the try, so failures here reach the caller instead of a failed W82RetMsg.
            foreach (string column in (string[])editColumns)
            {
                PropertyInfo propertyInfo = newtype.GetProperty(column);
                object columnValue = propertyInfo.GetValue(newSupInfo, null);
                // The column name is placed directly into the statement text, between two fixed
                // language fragments, and again as the suffix of its parameter name.
                sql =sql+ Ixdenex.Base.Language.GetData(1049668) + column.ToString()  +Ixdenex.Base.Language.GetData(1049694)+ column.ToString() ;
                // For bool properties, the value's string form ("True"/"False") is parsed back,
                // and the parameter gets one of two language texts instead of the boolean itself.
                if (propertyInfo.PropertyType == typeof(bool))
                {
                    param.Add(new SqlParameter(Ixdenex.Base.Language.GetData(31242) + column.ToString(), Convert.ToBoolean(columnValue.ToString()) ? Ixdenex.Base.Language.GetData(25976) : Ixdenex.Base.Language.GetData(23866)));
                    continue;
                }
                // Other values are sent as strings: null becomes "", and an int 5 becomes "5". The
                // parameter name is the GetData(31242) prefix followed by the column name.
                param.Add(new SqlParameter(Ixdenex.Base.Language.GetData(31242) + column.ToString(), columnValue == null ? "" : columnValue.ToString()));
            }

            sql = sql + Ixdenex.Base.Language.GetData(1060972);

            // The key parameter is added after all column parameters, and it binds the caller's
            // custNo unchanged.
            param.Add(new SqlParameter(Ixdenex.Base.Language.GetData(1060598), custNo));
           

            try
            {
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, param.ToArray());
                w82Ret.State = true;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1049882);
            }
            catch (Exception ex)
            {
                w82Ret.State = false;
                // On failure, the full exception text is appended to the fixed message, so Msg can
                // carry stack details.
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1059000) + ex.ToString();
            }

            return w82Ret;
        }

        /// <summary>
        /// 获取所有商品信息
        /// </summary>
        public static W82RetMsg TYGetAllItemInfo(out byte[] data, bool isCompress, object endDate)
        {
            W82RetMsg w82Ret = new W82RetMsg();
            List<W82ItemInfo> itemInfos = new List<W82ItemInfo>();

            try
            {
                // The connection is opened here and disposed at the end of the block.
                // Serialization happens afterward, with no open connection.
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection() as IDbConnection)
                {

                    conn.Open();

                    string sql = Ixdenex.Base.Language.GetData(1061022) ;
                    SqlParameter param = null;

                    // A non-null endDate switches to a different statement and binds endDate as a
                    // parameter named by GetData(28506).
                    if (endDate != null)
                    {
                        sql = Ixdenex.Base.Language.GetData(1061066);
                        param = new SqlParameter(Ixdenex.Base.Language.GetData(28506), endDate);
                    }

                    // Without a parameter, the reader overload gets null instead of an empty
                    // array.
                    using (IDataReader reader = param == null ? GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, sql, null) : GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, sql, param))
                    {
                        while (reader.Read())
                        {
                            W82ItemInfo temp = new W82ItemInfo();
                            // Get(reader) returns the populated object, and that returned object,
                            // not the fresh instance, is what gets stored.
                            temp = (W82ItemInfo)(temp.Get(reader));
                            itemInfos.Add(temp);
                        }
                    }
                }

                if (isCompress)
                {
                    // Compression applies to the serialized bytes, so the receiver must decompress
                    // before deserializing. The isCompress flag is the only signal of which form
                    // was sent.
                    data = (byte[])JsonTools.GZipCompression(itemInfos.BinarySerialize(), System.IO.Compression.CompressionMode.Compress);
                }
                else
                {
                    data = (byte[])itemInfos.BinarySerialize();
                }
                // On success, Msg stays unset. Callers should check State, because on failure data
                // is null.
                w82Ret.State = true;
                return w82Ret;
            }
            catch (Exception)
            {
                data = null;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1061202) ;
                w82Ret.State = false;
                return w82Ret;
            }

        }

        /// <summary>
        /// 删除商品
        /// </summary>
        public static W82RetMsg TYDeleteItemInfo(object itemNo)
        {
            W82RetMsg w82Ret = new W82RetMsg();

            if(itemNo == null)
            {
                w82Ret.State = false;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1061222);
                return w82Ret;
            }

            try
            {
                // As with suppliers, only null is rejected, and the row count is not checked.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("delete from INITEM where ITEMNO = @ITEMNO", new SqlParameter[] { new SqlParameter("@ITEMNO", itemNo) });
                w82Ret.State = true;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1058718);

                return w82Ret;
            }
            catch (Exception ex)
            {
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1061318)+ ex.ToString();
                w82Ret.State = false;
                return w82Ret;
            }
        }

        /// <summary>
        /// 修改商品信息
        /// </summary>
        public static W82RetMsg TYUpdateItemInfo(object itemNo, object editColumns, object newItemInfo)
        {
            W82RetMsg w82Ret = new W82RetMsg();
            // This validation matches the supplier update: a null key, null columns, or an empty
            // column list returns a failure without touching the database.
            if (itemNo == null || editColumns == null || ((IEnumerable<string>)editColumns).Count() == 0)
            {
                w82Ret.State = false;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1061410);
                return w82Ret;
            }

            string sql = Ixdenex.Base.Language.GetData(1061342);


            List<SqlParameter> param = new List<SqlParameter>();

            Type newtype = newItemInfo.GetType();
            // The same reflection rules apply as for suppliers. newItemInfo is typed object, so
            // its runtime type decides which properties exist.
            foreach (string column in (string[])editColumns)
            {
                PropertyInfo propertyInfo = newtype.GetProperty(column);
                object columnValue = propertyInfo.GetValue(newItemInfo, null);
                sql =sql+ Ixdenex.Base.Language.GetData(1049668) + column.ToString() +Ixdenex.Base.Language.GetData(1049694)+ column.ToString() ;
                if (propertyInfo.PropertyType == typeof(bool))
                {
                    param.Add(new SqlParameter(Ixdenex.Base.Language.GetData(31242)+column.ToString(), Convert.ToBoolean(columnValue.ToString()) ? Ixdenex.Base.Language.GetData(25976) : Ixdenex.Base.Language.GetData(23866)));
                    continue;
                }
                param.Add(new SqlParameter(Ixdenex.Base.Language.GetData(31242)+column.ToString(), columnValue == null ? "" : columnValue.ToString()));
            }

            sql = sql + Ixdenex.Base.Language.GetData(1061456);

            // The item key is bound last, under the name given by GetData(222960).
            param.Add(new SqlParameter(Ixdenex.Base.Language.GetData(222960), itemNo));

            try
            {
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, param.ToArray());
                w82Ret.State = true;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1049882);
            }
            catch (Exception ex)
            {
                w82Ret.State = false;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1059000) + ex.ToString();
            }

            return w82Ret;
        }

        /// <summary>
        /// 获取所有商品的规格变价信息
        /// </summary>
        public static W82RetMsg TYGetAllItemSpecInfo(out byte[] data, bool isCompress, object endDate)
        {
            W82RetMsg w82Ret = new W82RetMsg();
            List<W82TYSpecPriceInfo> specPriceList = new List<W82TYSpecPriceInfo>();

            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection() as IDbConnection)
                {
                    conn.Open();

                    string sql = Ixdenex.Base.Language.GetData(1061506);

                    SqlParameter param = null;
                    if (endDate != null)
                    {
                        // The dated statement text is a format string that receives the current
                        // local time and the GetData(32060) text as arguments {0} and {1}. endDate
                        // is still bound separately as a parameter.
                        sql = String.Format(Ixdenex.Base.Language.GetData(1061680), DateTime.Now, Ixdenex.Base.Language.GetData(32060));
                        param = new SqlParameter(Ixdenex.Base.Language.GetData(28506), endDate);
                    }

                    using (IDataReader reader = param == null ? GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, sql, null) : GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, sql, param))
                    {
                        while (reader.Read())
                        {
                            W82TYSpecPriceInfo temp = new W82TYSpecPriceInfo();
                            temp = (W82TYSpecPriceInfo)(temp.Get(reader));
                            specPriceList.Add(temp);
                        }
                    }
                }

                if (isCompress)
                {
                    data = (byte[])JsonTools.GZipCompression(specPriceList.BinarySerialize(), System.IO.Compression.CompressionMode.Compress);
                }
                else
                {
                    data = (byte[])specPriceList.BinarySerialize();
                }

                w82Ret.State = true;
                return w82Ret;
            }
            catch (Exception)
            {
                // Every failure during the read, mapping or serialization stage ends here with
                // data null and a fixed message.
                data = null;
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1061202);
                w82Ret.State = false;
                return w82Ret;
            }
        }

        /// <summary>
        /// Reads the stock rows for every branch into W82BranchStock objects and returns them
        /// serialized, and optionally gzip-compressed, through data.
        /// </summary>
        public static W82RetMsg TYGetAllItemStockInfo(out byte[] data, bool isCompress, object endDate)
        {
            W82RetMsg w82Ret = new W82RetMsg();
            List<W82BranchStock> branchStocks = new List<W82BranchStock>();

            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection() as IDbConnection)
                {
                    conn.Open();

                    string sql = Ixdenex.Base.Language.GetData(1061942);
                    
                    // No parameter is bound here. When endDate is null, the GetData(1064940) text
                    // is appended. Otherwise, endDate's string form is concatenated directly onto
                    // the statement.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, sql + (endDate == null ? Ixdenex.Base.Language.GetData(1064940) : endDate), null))
                    {
                        while (reader.Read())
                        {
                            W82BranchStock temp = new W82BranchStock();
                            temp = (W82BranchStock)(temp.Get(reader));
                            branchStocks.Add(temp);
                        }
                    }
                }

                if (isCompress)
                {
                    data = (byte[])JsonTools.GZipCompression(branchStocks.BinarySerialize(), System.IO.Compression.CompressionMode.Compress);
                }
                else
                {
                    data = (byte[])branchStocks.BinarySerialize();
                }

                w82Ret.State = true;
                return w82Ret;
            }
            catch (Exception)
            {
                data = null;
                // This method uses its own failure text, so callers can tell a stock-read failure
                // from an item-read or spec-read failure.
                w82Ret.Msg = Ixdenex.Base.Language.GetData(1064964);
                w82Ret.State = false;
                return w82Ret;
            }
        }
    }
}
