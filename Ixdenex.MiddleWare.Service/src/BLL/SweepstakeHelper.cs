/*
 * Asks the database for a random prize for one sale by calling the stored procedure
 * dbo.Up_Get_RandPrize with the shop, flow number, amount, member type and paid amount. The
 * procedure's scalar result becomes the return value, and its text output parameter is passed back
 * through errorMsg. The caller gets the parsed number, 1 when the scalar is not a whole number, or
 * -1 after any exception, which is first logged to the database.
 */
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;

using System;
using System.Data;
using System.Data.SqlClient;

namespace Ixdenex.MiddleWare.Service.BLL
{
    internal class SweepstakeHelper
    {
        #region 获取随机奖品

        /// <summary>
        /// 获取红包奖品
        /// </summary>
        /// <param name="errorMsg">错误消息</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="flowNo">流水号</param>
        /// <param name="amount">实际消费金额</param>
        /// <param name="vipType">会员类型</param>
        /// <returns></returns>
        public static long GetRandPrize(ref string errorMsg, object branchNo, object flowNo, decimal amount, object vipType, decimal payAmount)
        {
            long sCoupon = 0;

            try
            {
                using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    // The output parameter is a fixed-width NChar(50), so its value comes back
                    // padded with spaces, which is why it is trimmed below.
                    SqlParameter outRandPrize = new SqlParameter();
                    outRandPrize.ParameterName = "outRandPrize";
                    outRandPrize.SqlDbType = SqlDbType.NChar;
                    outRandPrize.Size = 50;
                    outRandPrize.Direction = ParameterDirection.Output;

                    // ExecuteScalar yields the first column of the first row; the output parameter
                    // is read only after the call has run.
                    object outRandPrize1 = GlobalHelper._Global.GetDBHelper().ExecuteScalar(connection, "dbo.Up_Get_RandPrize",
                    new SqlParameter("@ShopNo", branchNo), new SqlParameter("@flowno", flowNo), new SqlParameter("@Amount", amount), new SqlParameter("@vipType", vipType), new SqlParameter("@payamount", payAmount), outRandPrize);

                    errorMsg = outRandPrize.Value.ToString().Trim();

                    sCoupon = 1;

                    // For example, a scalar of "25" returns 25, while "abc" or an empty string
                    // returns 1. A null scalar throws on ToString and ends in the catch, which
                    // returns -1.
                    if (long.TryParse(outRandPrize1.ToString(), out sCoupon))
                    {
                        return sCoupon;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            catch (Exception e)
            {
                // The log entry is filed under the "FinishSaleService-FinishSale" label.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("FinishSaleService-FinishSale", "ERROR:" + e.ToString());

                return -1;
            }
        }
        #endregion
    }
}
