/*
 * Reads and writes VIP card records, choosing the view or statement by the product type in
 * GlobalHelper._Global._MiddleWareArgs. Each method builds a SQL string and runs it through the
 * helper from GlobalHelper._Global.GetDBHelper(). It reports the outcome in a W82RetMsg whose
 * State and Msg the caller checks, and row data goes out through an out parameter. The single-card
 * lookup maps one row, the bulk lookup turns every row into UTF-8 JSON bytes (optionally
 * GZip-compressed), and the insert runs a generated parameterised INSERT. Exceptions are logged
 * under "enterpriseService" and returned as State=false instead of being thrown.
 */
using System;
using Tiger.Utility;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 基础信息调用帮助类
    /// </summary>
    internal partial class ElementaryHelper
    {
        /// <summary>
        /// 获取单个VIP会员信息
        /// </summary>
        /// <param name="vipInfo">返回的结果数据</param>
        /// <param name="cardID">会员卡编号</param>
        /// <returns>返回结果</returns>
        public static W82RetMsg TYGetOneVipCardInfo(out W82PublicVipInfo vipInfo, object cardID)
        {
            var model = new W82RetMsg();
            var sql = "";

            // An empty card number returns at once with vipInfo null, before any database work.
            if (cardID.IsNullOrEmpty())
            {
                vipInfo = null;
                model.Msg = "会员卡号不能为空。";
                model.State = false;
                return model;
            }

            // The two groups of product types read from different views, v_vip_card_part_all or
            // v_vip_card_part_all_ex. Both queries keep only rows with state_type=1 and
            // prop_valid=1.
            switch (GlobalHelper._Global._MiddleWareArgs.ProductType)
            {
                case Tiger.Utility.Product.ProductType.TiGer:
                case Tiger.Utility.Product.ProductType.TiGermis:
                case Tiger.Utility.Product.ProductType.TigerLite:
                case Tiger.Utility.Product.ProductType.TigerIn:
                case Tiger.Utility.Product.ProductType.TigerLiteStandard:
                case Tiger.Utility.Product.ProductType.TigerLteMalayStandard:
                case Tiger.Utility.Product.ProductType.TigerLiteStandardRetail:
                case Tiger.Utility.Product.ProductType.Leopard:
                case Tiger.Utility.Product.ProductType.LeopardLite:
                    sql = "SELECT * FROM v_vip_card_part_all where state_type=1 and prop_valid=1 ";
                    break;
                case Tiger.Utility.Product.ProductType.LeopardSZL:
                case Tiger.Utility.Product.ProductType.LeopardLike:
                case Tiger.Utility.Product.ProductType.LeopardTest:
                case Tiger.Utility.Product.ProductType.beauty:
                case Tiger.Utility.Product.ProductType.CloudPhone:
                    sql = "SELECT * FROM v_vip_card_part_all_ex where state_type=1 and prop_valid=1 ";
                    break;
                default:
                    model.State = false;
                    model.Msg = "当前产品不支持此功能。";
                    break;
            }

            // The card number is matched against prop_code, not card_id, and each single quote is
            // doubled so it stays inside the SQL literal; for example A'1 becomes
            // prop_code='A''1'.
            sql += string.Format(" and prop_code='{0}'", cardID.ToString().Replace("'", "''"));

            var modelInfo = new W82PublicVipInfo();
            try
            {
                var PublicSqlHelper = GlobalHelper._Global.GetDBHelper();

                using (var connection = PublicSqlHelper.GetConnection())
                {
                    connection.Open();
                    using (var reader = PublicSqlHelper.ExecuteReader(connection, sql))
                    {
                        // Only the first row is read, and any further matching rows are ignored.
                        if (!reader.Read())
                        {
                            model.Msg = "未能查询到有权限的会员数据。";
                            model.State = false;
                        }
                        else
                        {
                            // The current reader row and the empty model go to
                            // CreateSqlHelper.cst, and its result, cast back, becomes the returned
                            // info.
                            modelInfo = (W82PublicVipInfo)CreateSqlHelper.cst(modelInfo, reader);
                            model.State = true;
                        }
                    }
                }

                // When no row matched, vipInfo is still the empty object created above rather than
                // null, so callers must test State, not nullness.
                vipInfo = modelInfo;
                return model;
            }
            catch (System.Exception ex)
            {
                // On any exception the out value is null and the caller gets only a generic
                // message; the details go to the log.
                LogHelper.LogError("enterpriseService", "Error:" + ex.ToString());

                vipInfo = null;
                model.Msg = "系统异常。";
                model.State = false;
                return model;
            }
        }

        /// <summary>
        /// 获取一卡通信息
        /// </summary>
        /// <param name="data">返回的结果数据</param>
        /// <param name="where">卡号，为空则返回全部</param>
        /// <param name="isCompress">是否进行GZip压缩</param>
        /// <param name="endDate">最后更新时间，因方法传递数据上层会循环传下线，所以为object类型，内部进行统一处理</param>
        /// <returns>返回结果</returns>
        public static W82RetMsg TYGetVipCardInfo(out byte[] data, object where, bool isCompress, object endDate)
        {
            var model = new W82RetMsg();
            var sql = "";

            switch (GlobalHelper._Global._MiddleWareArgs.ProductType)
            {
                case Tiger.Utility.Product.ProductType.TiGer:
                case Tiger.Utility.Product.ProductType.TiGermis:
                case Tiger.Utility.Product.ProductType.TigerLite:
                case Tiger.Utility.Product.ProductType.TigerIn:
                case Tiger.Utility.Product.ProductType.TigerLiteStandard:
                case Tiger.Utility.Product.ProductType.TigerLteMalayStandard:
                case Tiger.Utility.Product.ProductType.TigerLiteStandardRetail:
                case Tiger.Utility.Product.ProductType.Leopard:
                case Tiger.Utility.Product.ProductType.LeopardLite:
                    sql = "SELECT * FROM v_vip_card_part_all where state_type=1 and prop_valid=1 ";
                    break;
                case Tiger.Utility.Product.ProductType.LeopardSZL:
                case Tiger.Utility.Product.ProductType.LeopardLike:
                case Tiger.Utility.Product.ProductType.LeopardTest:
                case Tiger.Utility.Product.ProductType.beauty:
                case Tiger.Utility.Product.ProductType.CloudPhone:
                    sql = "SELECT * FROM v_vip_card_part_all_ex where state_type=1 and prop_valid=1 ";
                    break;
                default:
                    model.State = false;
                    model.Msg = "当前产品不支持此功能。";
                    break;
            }

            // Without a card number every qualifying card is returned; with one, the filter is on
            // card_id, unlike the single lookup, which uses prop_code.
            if (!where.IsNullOrEmpty())
            {
                sql += string.Format(" and card_id ='{0}'", (where + "").Replace("'", "''"));
            }

            // endDate arrives as object and becomes text by string concatenation, then is compared
            // as modify_date >= that text. Only cards changed at or after that moment are
            // included, so its string form must be one the database can compare with modify_date.
            if (!endDate.IsNullOrEmpty())
            {
                sql += string.Format(" and modify_date >='{0}'", (endDate + "").Replace("'", "''"));
            }

            // With no matching rows the list stays empty and serializes to [], so data is not null
            // on success.
            var models = new List<W82PublicVipInfo>();

            try
            {
                var PublicSqlHelper = GlobalHelper._Global.GetDBHelper();

                using (var connection = PublicSqlHelper.GetConnection())
                {
                    connection.Open();
                    using (var reader = PublicSqlHelper.ExecuteReader(connection, sql))
                    {
                        while (reader.Read())
                        {
                            W82PublicVipInfo modelInfo = new W82PublicVipInfo { };
                            modelInfo = (W82PublicVipInfo)CreateSqlHelper.cst(modelInfo, reader);
                            models.Add(modelInfo);
                        }
                    }
                }

                // Both branches serialize the whole list to JSON and encode it as UTF-8. With
                // isCompress true those bytes then pass through
                // Ixdenex.Global.JsonTools.GZipCompression in Compress mode, so the caller must
                // decompress before parsing.
                if (isCompress)
                {
                    data = Ixdenex.Global.JsonTools.GZipCompression(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(models)), CompressionMode.Compress);
                }
                else
                {
                    data = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(models));
                }

                // Msg is left unset on success; only State signals the result.
                model.State = true;
                return model;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("enterpriseService", "Error:" + ex.ToString());
                data = null;
                model.Msg = "系统异常。";
                model.State = false;
                return model;
            }
        }

        /// <summary>
        /// 写入vip卡发卡方信息
        /// </summary>
        /// <param name="vipInfo">数据对象</param>
        /// <returns>返回结果</returns>
        public static W82RetMsg TYInsertIntoVipCardInfo(W82PublicVipInfo vipInfo)
        {
            var model = new W82RetMsg { };

            List<System.Data.SqlClient.SqlParameter> paramters = new List<System.Data.SqlClient.SqlParameter>();
            string sql = "";
            // GetInsertSql fills paramters through ref and returns the text that follows "Insert
            // into", so the statement and its parameter list are built together from vipInfo.
            string pkKey = CreateSqlHelper.GetInsertSql(vipInfo, ref paramters);//插入的表名
            sql = @"Insert into  " + pkKey + @" ";

            try
            {
                // For the product types listed, the insert is wrapped in a transaction together
                // with an update; for any other product type only the plain INSERT runs.
                switch (GlobalHelper._Global._MiddleWareArgs.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.TiGer:
                    case Tiger.Utility.Product.ProductType.TiGermis:
                    case Tiger.Utility.Product.ProductType.TigerLite:
                    case Tiger.Utility.Product.ProductType.TigerLiteStandard:
                    case Tiger.Utility.Product.ProductType.TigerLteMalayStandard:
                    case Tiger.Utility.Product.ProductType.TigerLiteStandardRetail:
                    case Tiger.Utility.Product.ProductType.Leopard:
                    case Tiger.Utility.Product.ProductType.LeopardLite:
                        sql = "BEGIN TRAN; " + sql;
                        // Collapses the double spaces left by the concatenation above.
                        sql = sql.Replace("  ", " ");

                        // In ADO.NET a parameter whose Value is null is not sent with the command,
                        // so the statement would lack it; such values are set to an empty string
                        // instead.
                        var emptyParamters = paramters.Where(p => p.Value == null);
                        if (emptyParamters != null && emptyParamters.Count() > 0)
                        {
                            foreach (var emptyParamter in emptyParamters.ToList())
                            {
                                emptyParamter.Value = "";
                            }
                        }

                        // After the insert, the row in com_org_vip_card with the same card_id is
                        // marked prop_valid=1, using the same quote doubling as the reads. COMMIT
                        // TRAN then ends the transaction opened above.
                        sql += string.Format("; UPDATE com_org_vip_card SET prop_valid=1 WHERE card_id='{0}'; COMMIT TRAN;", (vipInfo.card_id + "").Replace("'", "''"));
                        break;
                }

                var PublicSqlHelper = GlobalHelper._Global.GetDBHelper();
                // The whole batch, with all its parameters, runs as one command.
                PublicSqlHelper.ExecuteNonQuery(sql, paramters.ToArray());
                model.State = true;
                model.Msg = "";
            }
            catch (Exception ex)
            {
                LogHelper.LogError("enterpriseService", "Insert Error:" + ex.ToString());
                model.State = false;
                // Unlike the read methods, the failure message returned to the caller includes the
                // full exception text.
                model.Msg = "系统异常。" + ex.ToString();
            }

            return model;
        }
    }
}
