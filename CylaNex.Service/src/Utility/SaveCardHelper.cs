/*
 * Sends stored-value card payments and top-ups to the pr_cs_card_pay and pr_cs_card_charge
 * procedures, then turns their @res and @info outputs into a bool and a message. Each public entry
 * point reads the product type from the service arguments and lets only a fixed set of numeric
 * types through. It then hands the call to a private method that builds the SQL parameters. A
 * payment runs inside a transaction taken from DBHelper, which this class commits or rolls back
 * according to the result code. A top-up is sent without one, leaving its transaction to the
 * procedure. Both paths report failure through msg and a false return, never by throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CylaNex.Service;
using Tiger.Utility;

namespace CylaNex.Service.Utility
{
    public class SaveCardHelper
    {
        /// <summary>
        /// 储值卡账户支付
        /// 2014-08-01
        /// </summary>
        /// <param name="accountId">账户代码</param>
        /// <param name="cardId">卡编码</param>
        /// <param name="payDate">付款日期</param>
        /// <param name="voucherNo">凭证号(入库为库存单号,出库为销售单)</param>
        /// <param name="branchNo">门店代码</param>
        /// <param name="payAmt">支付金额</param>
        /// <param name="residualAmount">剩余金额</param>
        /// <param name="pwd">卡密码,如果当前卡是磁卡则密码为空或NULL</param>
        /// <param name="msg">[输出]结果信息</param>
        /// <returns></returns>
        public static bool SaveCardPay(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd, ref string msg)
        {
            // The enum is compared as an int, so the check below depends on its numeric values,
            // not on its member names.
            int productType = (int)APIController.LoadServiceArgs().Product.ProductType;


            // Any other type, for example 5 or 13, gets false and a fixed message without the
            // database being touched.
            if ((productType >= 1 && productType <= 4) ||
                productType == 11 ||
                productType == 12 ||
                productType == 14 ||
                productType == 15 ||
                productType == 31 ||
                productType == 100)
            {
                // On both success and failure, msg ends up holding the text that SavingCardPay
                // takes from the procedure.
                return SavingCardPay(accountId, cardId, payDate, voucherNo, branchNo, payAmt, residualAmount, pwd, ref msg);
            }
            else
            {
                msg = "软件暂不支持";
                return false;
            }
        }

        /// <summary>
        /// 储值卡账户充值
        /// 2014-08-01
        /// </summary>
        /// <param name="operID">操作员</param>
        /// <param name="cardID">卡编码</param>
        /// <param name="addAmount">充值金额</param>
        /// <param name="realAmount">实收金额</param>
        /// <param name="ResidualAmount">剩余金额</param>
        /// <param name="branchNo">门店代码</param>
        /// <param name="msg">[输出]结果信息</param>
        /// <returns></returns>
        public static bool SaveCardCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo, ref string msg)
        {
            int productType = (int)APIController.LoadServiceArgs().Product.ProductType;

            // Uses the same set of types as SaveCardPay, so a type allowed to pay is also allowed
            // to top up.
            if ((productType >= 1 && productType <= 4) ||
                 productType == 11 ||
                 productType == 12 ||
                 productType == 14 ||
                 productType == 15 ||
                 productType == 31 ||
                 productType == 100)
            {
                // ResidualAmount must be the balance expected after the top-up, e.g. stored 100
                // plus 50 gives 150; any other value makes the procedure return code 42.
                return VipAccountCharge(operID,cardID,addAmount,realAmount,ResidualAmount,branchNo, ref msg);
            }
            else
            {
                msg = "软件暂不支持";
                return false;
            }
        }

        /// <summary>
        /// 储值卡付款 成功返回true(WEBShop) 2010-11-27
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="cardId"></param>
        /// <param name="payDate"></param>
        /// <param name="voucherNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="payAmt"></param>
        /// <param name="residualAmount"></param>
        /// <param name="pwd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static bool SavingCardPay(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd, ref string msg)
        {
            // Declared outside the try so the catch can tell whether a transaction was obtained.
            // An exception thrown earlier, such as a null cardId hitting Trim, leaves it null and
            // skips the rollback.
            SqlTransaction sqlTran = null;
            try
            {
                //卡号
                SqlParameter cardIdParam = new SqlParameter("@card_id", SqlDbType.Char, cardId.Trim().Length);
                // The size is set to the trimmed length, so the char value is sent without
                // padding.
                cardIdParam.SqlValue = cardId.Trim();
                //付款金额
                SqlParameter payAmtParam = new SqlParameter("@pay_amt", SqlDbType.Decimal);
                payAmtParam.SqlValue = payAmt;
                //卡密码
                string password = (pwd ?? "").Trim();
                // A null pwd becomes an empty string; the procedure compares it only when
                // SAVECARD_PASS is 1 and the amount reaches SAVECARD_SAMT_PASS.
                SqlParameter pwdParam = new SqlParameter("@pwd", SqlDbType.Char, password.Length);
                pwdParam.SqlValue = password;
                //凭证号
                SqlParameter voucherNoParam = new SqlParameter("@voucher_no", SqlDbType.Char, 14);
                voucherNoParam.SqlValue = voucherNo.Trim();
                //付款日期
                SqlParameter payDateParam = new SqlParameter("@pay_date", SqlDbType.DateTime);
                payDateParam.SqlValue = payDate;
                //门店代码
                SqlParameter branchNoParam = new SqlParameter("@branch_no", SqlDbType.Char, 6);
                branchNoParam.SqlValue = branchNo.Trim();
                //剩余金额
                SqlParameter residualAmtRaram = new SqlParameter("@residual_amt", SqlDbType.Decimal);
                // Filled by the procedure with the balance it re-reads after the deduction.
                residualAmtRaram.Direction = ParameterDirection.Output;

                SqlParameter resParam = new SqlParameter("@res", SqlDbType.Int);
                resParam.Direction = ParameterDirection.Output;
                SqlParameter infoParam = new SqlParameter("@info", SqlDbType.VarChar, 512);
                infoParam.Direction = ParameterDirection.Output;


                //获取事务
                sqlTran = DBHelper.GetTransaction();

                // The order here differs from the exec text, but a text command binds parameters
                // by name, so the order has no effect.
                SqlParameter[] Params = new SqlParameter[] { cardIdParam, payAmtParam, pwdParam, voucherNoParam, payDateParam, residualAmtRaram, resParam, infoParam, branchNoParam };

                //执行
                DBHelper.ExecuteNonQuery(sqlTran, "exec pr_cs_card_pay @card_id,@pay_amt,@pwd,@voucher_no,@pay_date,@branch_no,@residual_amt output,@info output,@res output", Params);

                // Read before the result check, so msg carries the procedure's text in every case,
                // e.g. the low-balance message that comes with code 32.
                msg = infoParam.SqlValue.ToString().Trim();

                // Any non-zero code rolls back. This also undoes a flow row that was inserted
                // before a later step failed with code 7.
                if (resParam.SqlValue.ToString() != "0")
                {
                    sqlTran.Rollback();
                    return false;
                }
                // Only here do the flow row and the balance deduction become permanent, and the
                // updlock on the card row is released.
                sqlTran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // ex.ToString puts the exception type, message and stack trace into msg.
                msg = "付款失败,错误信息：" + ex.ToString();
                if (sqlTran != null)
                {
                    sqlTran.Rollback();
                }
                return false;
            }
        }

        /// <summary>
        /// 账户充值 (WebShop) 2010-03-10
        /// </summary>
        /// <param name="operID"></param>
        /// <param name="cardID"></param>
        /// <param name="addAmount"></param>
        /// <param name="realAmount"></param>
        /// <param name="residualAmount"></param>
        /// <param name="branchNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static bool VipAccountCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal residualAmount, string branchNo, ref string msg)
        {
            //操作员
            SqlParameter operIdParam = new SqlParameter("@oper_id", SqlDbType.Char, 20);
            operIdParam.SqlValue = operID;
            //卡ID
            SqlParameter cardIDParam = new SqlParameter("@card_id", SqlDbType.VarChar, 20);
            cardIDParam.SqlValue = cardID;
            //充值金额
            SqlParameter addAmtParam = new SqlParameter("@add_amt", SqlDbType.Decimal);
            addAmtParam.SqlValue = addAmount;
            //实收金额
            SqlParameter realAmtParam = new SqlParameter("@real_amt", SqlDbType.Decimal);
            realAmtParam.SqlValue = realAmount;
            //剩余金额
            SqlParameter residualAmtParam = new SqlParameter("@residual_amt", SqlDbType.Decimal);
            residualAmtParam.SqlValue = residualAmount;
            //门店代码
            SqlParameter branchNoParam = new SqlParameter("@branch_no", SqlDbType.VarChar,20);
            branchNoParam.SqlValue = branchNo;
            //返回信息
            SqlParameter infoParam = new SqlParameter("@info", SqlDbType.VarChar, 255);
            infoParam.Direction = ParameterDirection.Output;
            //处理结果
            SqlParameter resParam = new SqlParameter("@res", SqlDbType.Int);
            resParam.Direction = ParameterDirection.Output;

            SqlParameter[] Params = new SqlParameter[] { operIdParam, cardIDParam, addAmtParam, realAmtParam, residualAmtParam, branchNoParam, infoParam, resParam };

            try
            {
                // No transaction is passed. The procedure begins, commits or rolls back its own,
                // so nothing here has to be undone on failure.
                bool rows = DBHelper.ExecuteNonQuery("exec pr_cs_card_charge @oper_id,@card_id,@add_amt,@real_amt,@residual_amt,@branch_no,@info output,@res output", Params);

                msg = infoParam.SqlValue.ToString().Trim();

                // Codes 21, 22, 41, 42 and 7 all come back as false; only the text in msg tells
                // them apart.
                if (resParam.SqlValue.ToString() != "0")
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Reached when the call itself throws, e.g. on a connection failure. The
                // procedure's own result codes never lead here.
                msg = "充值失败,错误信息：" + ex.ToString();
                return false;
            }
        }
    }
}
