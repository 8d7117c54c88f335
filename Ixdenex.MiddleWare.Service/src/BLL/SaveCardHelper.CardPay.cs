/*
 * Stored-value card operations: editing card columns, charging a card payment, and looking up a
 * payment voucher number. Each public method first reads the configured product type and, for any
 * type outside its accepted list (the same fifteen types in all three methods), returns the "not
 * supported" language message. EditSaveCardInfo builds a parameterized UPDATE of t_customercard
 * from tab-separated names and values and runs it in a transaction. SaveCardPay hands off to
 * SavingCardPay, which calls the stored procedure tb_Savecard_payNew in a transaction and commits
 * or rolls back based on its return code. GetSaveCardPayVoucher reads one value from
 * tb_Savecard_payVoucher on a plain connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 储值卡公共业务操作
    /// </summary>
    public partial class SaveCardHelper
    {
        /// <summary>
        /// 更改储值卡信息
        /// </summary>
        /// <param name="columnsNames">列名集</param>
        /// <param name="columnsValues">列值集</param>
        /// <param name="cardID">卡号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg EditSaveCardInfo(string columnsNames, string columnsValues, string cardID)
        {
            W82RetMsg ret = new W82RetMsg();
            string[] arrColumnsNames;
            string[] arrColumnsValues;

            string getSql = "";
            List<SqlParameter> parameters = new List<SqlParameter>();
            MSSqlDbExecutor dataAccess = null;
            IDbTransaction trans = null;
            IDbConnection conn = null;

            // Empty inputs are rejected before splitting; this message is literal text, while
            // every later message is looked up through GetLangValue.
            if (CheckHelper.IsDBNullOrEmpty(columnsNames) || CheckHelper.IsDBNullOrEmpty(columnsValues))
            {
                ret.State = false;
                ret.Msg = "Column names and values must be specified.";
                return ret;
            }

            if (CheckHelper.IsDBNullOrEmpty(cardID))
            {
                ret.State = false;
                ret.Msg = StringHelper.GetLangValue("cm_yh.Ls.parmCarIdNotEmput");
                return ret;
            }

            // Names and values are paired by position, e.g. "name\tphone" with "Tom\t123" sets
            // name=Tom and phone=123. A trailing tab produces an extra empty element that still
            // counts in the length comparison below.
            arrColumnsNames = columnsNames.Split('\t');
            arrColumnsValues = columnsValues.Split('\t');

            if (arrColumnsNames == null || arrColumnsNames.Count() == 0)
            {
                ret.State = false;
                ret.Msg = StringHelper.GetLangValue("cm_yh.Ls.coloumnNameNotNull"); //必须指定字段名称
                return ret;
            }

            if (arrColumnsValues == null || arrColumnsValues.Count() == 0)
            {
                ret.State = false;
                ret.Msg = StringHelper.GetLangValue("cm_yh.Ls.coloumnValueNotNull");//必须指定字段值
                return ret;
            }

            // Counts must match exactly: "a\tb" with "1" stops here even though the card ID is
            // valid.
            if (arrColumnsNames.Count() != arrColumnsValues.Count())
            {
                ret.State = false;
                ret.Msg = StringHelper.GetLangValue("cm_yh.Ls.coloumnNotEqualValue");
                return ret;
            }

            getSql = "update ";

            ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.GetProductType();

            // Both accepted groups target the same table, so the split only separates supported
            // types from the default branch.
            switch (productType)
            {
                case ProductType.TigerBaseEdition:
                case ProductType.TigerPlusEdition:
                case ProductType.TigerOptionEdition:
                case ProductType.TigerFBTEdition:
                case ProductType.TigerSCReportEdition:
                case ProductType.TSMK3Edition:
                case ProductType.TigerSCMDEdition:
                case ProductType.TigerNewRestaurant:
                case ProductType.TigerNewRestaurantStand:
                    {
                        getSql += "t_customercard set ";
                        break;
                    }
                case ProductType.TigerTSMEdition:
                case ProductType.TigerSettlement:
                case ProductType.TigerPlusK3Edition:
                case ProductType.TigerRETEdition:
                case ProductType.RestaurantEdition:
                case ProductType.TelroVoPlusKPlusEdition:
                    {
                        getSql += "t_customercard set ";
                        break;
                    }
                default:
                    {
                        ret.State = false;
                        ret.Msg = StringHelper.GetLangValue("v_screensaver.menu.recount");//暂不支持该功能
                        return ret;
                    }
            }

            parameters = new List<SqlParameter>();

            for (int i = 0; i < arrColumnsNames.Count(); i++)
            {
                // An empty name is skipped together with the value at the same index, so "a\t\tb"
                // with "1\t2\t3" updates a=1 and b=3.
                if (CheckHelper.IsDBNullOrEmpty(arrColumnsNames[i]))
                {
                    continue;
                }
                // Column names go into the SQL text itself, because parameters can carry only
                // values and not identifiers, so each name must pass the identifier pattern; one
                // failing name aborts the whole update with the column-name message.
                if (!IsSafeColumnName(arrColumnsNames[i]))
                {
                    ret.State = false;
                    ret.Msg = StringHelper.GetLangValue("cm_yh.Ls.coloumnNameNotNull");
                    return ret;
                }
                // The parameter name reuses the column name, so "phone" becomes "phone=@phone,"
                // with parameter @phone. A column literally named cardid would produce a second
                // @cardid beside the one added for the WHERE clause.
                getSql += arrColumnsNames[i] + "=@" + arrColumnsNames[i] + ",";

                parameters.Add(new SqlParameter("@" + arrColumnsNames[i], arrColumnsValues[i]));
            }

            parameters.Add(new SqlParameter("@cardid", StringHelper.ConvertToStr(cardID)));

            // Drops the trailing comma, e.g. "update t_customercard set a=@a,b=@b," becomes
            // "...b=@b" before the card filter is appended.
            getSql = getSql.Substring(0, getSql.Length - 1);
            getSql = getSql + " where cardid=@cardid";

            // This call sits outside the try, so an exception here reaches the caller instead of
            // being turned into a failed W82RetMsg.
            dataAccess = GlobalHelper._Global.GetDBHelper();

            try
            {
                // The connection is taken from the transaction so the finally block can close both
                // even if execution fails after this point.
                trans = dataAccess.BeginConnection();
                conn = trans.Connection;

                dataAccess.ExecuteNonQueryTransaction(trans, getSql, parameters.ToArray());
                trans.Commit();
                return ret;
            }
            catch (Exception err)
            {
                // Errors from Rollback are swallowed so that the original exception text,
                // including its stack trace from ToString, is what the caller receives.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch
                { }
                ret.Msg = StringHelper.GetLangValue("cm_yh.Ls.editCarIdErrorParms") + err.ToString();

                ret.State = false;

                return ret;
            }
            finally
            {
                // Runs on every path out of the try, including the return right after Commit.
                DbExecutor.CloseDbConnection(conn, trans);
            }
        }

        /// <summary>
        /// The name must start with a letter or underscore and continue with letters, digits or
        /// underscores: "card_no" passes, "1col", "a b" and "a;b" fail.
        /// </summary>
        private static bool IsSafeColumnName(string columnName)
        {
            return Regex.IsMatch(columnName, "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        /// <summary>
        /// 储值卡消费
        /// </summary>
        /// <param name="payAmt">消费金额</param>
        /// <param name="residualAmount">剩余金额</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg SaveCardPay(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd)
        {
            W82RetMsg ret = new W82RetMsg();

            // The accepted types match those in EditSaveCardInfo and GetSaveCardPayVoucher.
            ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.GetProductType();
            switch (productType)
            {
                case ProductType.TigerBaseEdition:
                case ProductType.TigerPlusEdition:
                case ProductType.TigerOptionEdition:
                case ProductType.TigerFBTEdition:
                case ProductType.TigerSCReportEdition:
                case ProductType.TSMK3Edition:
                case ProductType.TigerTSMEdition:
                case ProductType.TigerSettlement:
                case ProductType.TigerSCMDEdition:
                case ProductType.TigerPlusK3Edition:
                case ProductType.TigerRETEdition:
                case ProductType.RestaurantEdition:
                case ProductType.TigerNewRestaurant:
                case ProductType.TigerNewRestaurantStand:
                case ProductType.TelroVoPlusKPlusEdition:
                    {
                        // The string arguments are passed on as objects; SavingCardPay converts
                        // them with ConvertToStr where it builds Char parameters.
                        return SavingCardPay(accountId, cardId, payDate, voucherNo, branchNo, payAmt, residualAmount, pwd);
                    }
                default:
                    {
                        ret.State = false;
                        ret.Msg = StringHelper.GetLangValue("v_screensaver.menu.recount");//暂不支持该功能
                        break;
                    }
            }

            return ret;
        }

        /// <summary>
        /// 储值卡消费
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static W82RetMsg SavingCardPay(object accountId, object cardId, object payDate, object voucherNo, object branchNo, decimal payAmt, decimal residualAmount, object pwd)
        {
            MSSqlDbExecutor dataAccess = null;
            IDbTransaction trans = null;
            IDbConnection conn = null;
            W82RetMsg ret = new W82RetMsg();

            dataAccess = GlobalHelper._Global.GetDBHelper();

            try
            {
                // The Char size equals the actual string length, so the card ID and password are
                // declared at exactly their own length.
                SqlParameter parmCardid = new SqlParameter("@cardid", System.Data.SqlDbType.Char, StringHelper.ConvertToStr(cardId).Length);
                parmCardid.Value = StringHelper.ConvertToStr(cardId);

                SqlParameter parmConsume = new SqlParameter("@Consume", System.Data.SqlDbType.Decimal);
                parmConsume.Value = payAmt;

                SqlParameter parmPwd = new SqlParameter("@Pwd", System.Data.SqlDbType.Char, StringHelper.ConvertToStr(pwd).Length);
                parmPwd.Value = StringHelper.ConvertToStr(pwd);

                // Voucher number and branch number are declared with fixed Char sizes of 14 and 6.
                SqlParameter parmVoucherNo = new SqlParameter("@VouchNo", System.Data.SqlDbType.Char, 14);
                parmVoucherNo.Value = StringHelper.ConvertToStr(voucherNo);

                SqlParameter parmPayDate = new SqlParameter("@PayDate", System.Data.SqlDbType.DateTime);
                // payDate is assigned as the caller's raw string; conversion to DateTime is left
                // to the SqlClient parameter when the command runs.
                parmPayDate.Value = payDate;

                SqlParameter parmBranchNo = new SqlParameter("@BReNo", System.Data.SqlDbType.Char, 6);
                parmBranchNo.Value = StringHelper.ConvertToStr(branchNo);

                // @OutResidual, @Retcode and @Msg are filled by the procedure; only @Retcode and
                // @Msg are read afterwards.
                SqlParameter parmResidualAmount = new SqlParameter("@OutResidual", System.Data.SqlDbType.Decimal);
                parmResidualAmount.Direction = System.Data.ParameterDirection.Output;

                SqlParameter parmRetcode = new SqlParameter("@Retcode", System.Data.SqlDbType.Int);
                parmRetcode.Direction = System.Data.ParameterDirection.Output;

                SqlParameter parmRetVal = new SqlParameter("@Msg", System.Data.SqlDbType.VarChar, 512);
                parmRetVal.Direction = System.Data.ParameterDirection.Output;

                trans = dataAccess.BeginConnection();
                conn = trans.Connection;

                // The array order differs from the declaration order, so binding relies on the
                // parameter names.
                SqlParameter[] sqlParameters = { parmCardid, parmConsume, parmPwd, parmVoucherNo, parmPayDate, parmResidualAmount, parmRetcode, parmRetVal, parmBranchNo };
                dataAccess.ExecuteNonQueryTransaction(trans, "tb_Savecard_payNew", sqlParameters);

                // The procedure's message is kept whether the charge succeeds or fails.
                ret.Msg = StringHelper.ConvertToStr(parmRetVal.Value.ToString());

                // A return code of 0 means the procedure refused the charge, so the transaction is
                // rolled back. Any other value commits; if @Retcode comes back as DBNull, its
                // ToString is "" and not "0", so that case also commits.
                if (parmRetcode.Value.ToString() == "0")
                {
                    trans.Rollback();
                    ret.State = false;
                    return ret;
                }

                ret.State = true;
                trans.Commit();
                return ret;
            }
            catch (Exception err)
            {
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch
                { }
                // Unlike EditSaveCardInfo, State is not assigned here, so it keeps whatever value
                // W82RetMsg starts with.
                ret.Msg = StringHelper.GetLangValue("cm_yh.Ls.editCarIdErrorParms") + err.ToString();

                return ret;
            }
            finally
            {
                DbExecutor.CloseDbConnection(conn, trans);
            }
        }

        /// <summary>
        /// 获取储值卡消费单号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82NewRetMsg GetSaveCardPayVoucher(string voucherNo, string branchNo)
        {
            // State false and RetValue "0" are the defaults that every failure path returns
            // unchanged, so callers see "0" unless a row was read.
            W82NewRetMsg ret = new W82NewRetMsg();
            ret.State = false;
            ret.RetValue = "0";

            ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.GetProductType();
            switch (productType)
            {
                case ProductType.TigerBaseEdition:
                case ProductType.TigerPlusEdition:
                case ProductType.TigerOptionEdition:
                case ProductType.TigerFBTEdition:
                case ProductType.TigerSCReportEdition:
                case ProductType.TSMK3Edition:
                case ProductType.TigerTSMEdition:
                case ProductType.TigerSettlement:
                case ProductType.TigerSCMDEdition:
                case ProductType.TigerPlusK3Edition:
                case ProductType.TigerRETEdition:
                case ProductType.RestaurantEdition:
                case ProductType.TigerNewRestaurant:
                case ProductType.TigerNewRestaurantStand:
                case ProductType.TelroVoPlusKPlusEdition:
                    break;
                default:
                    {
                        ret.Message = StringHelper.GetLangValue("v_screensaver.menu.recount");//暂不支持该功能
                        return ret;
                    }
            }

            try
            {
                // These parameters take their type from the string values; no fixed sizes are
                // declared, unlike in SavingCardPay.
                SqlParameter VouchNo = new SqlParameter("@VouchNo", StringHelper.ConvertToStr(voucherNo));
                SqlParameter BranchNo = new SqlParameter("@BReNo", StringHelper.ConvertToStr(branchNo));
                // A separate connection without a transaction is used because this only reads;
                // both using blocks dispose the connection and reader on every exit.
                using (IDbConnection dbConn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    dbConn.Open();
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(dbConn, "tb_Savecard_payVoucher", VouchNo, BranchNo))
                    {
                        // Only the first column of the first row is read, as a 64-bit integer,
                        // e.g. 1024 gives RetValue "1024"; a column of another type throws and is
                        // handled by the catch below.
                        if (reader.Read())
                        {
                            ret.State = true;
                            ret.RetValue = reader.GetInt64(0).ToString();
                        }
                        else
                        {
                            ret.Message = StringHelper.GetLangValue("cm_yh.Ls.notFindRecord");     //没有找到符合条件的单据
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is both logged and appended to the returned message,
                // while RetValue stays "0".
                LogHelper.WriteToLog("GetSaveCardPayVoucher Error", "分店号" + StringHelper.ConvertToStr(ex.ToString()));
                ret.Message = StringHelper.GetLangValue("cm_yh.Ls.getSaveIdErrorParms") + StringHelper.ConvertToStr(ex.ToString());
            }

            return ret;
        }
    }
}
