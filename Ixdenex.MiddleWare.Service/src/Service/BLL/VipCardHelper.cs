/*
 * Member-card operations for the middleware: reading a card's profile, editing profile or account
 * fields, checking a login password, spending or adjusting integral points, listing card payments
 * and fetching an ID photo. Four of the public methods read
 * GlobalHelper._Global._MiddleWareArgs.Product.ProductType and route to a private worker. That
 * worker reads either T_VIPInfo directly or goes through the account procedures and T_VipAccount,
 * so one call shape serves several product families. Database access comes from
 * GlobalHelper._Global.GetDBHelper(), and failures are caught and returned as a result object with
 * State false and a message, rather than thrown. Most catch blocks take that message from
 * WriterErrorLogToDataBase.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler.Handler;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.Service.BLL
{
    /// <summary>
    /// 会员卡助手
    /// </summary>
    public class VipCardHelper
    {
        #region IntegralHelper

        #region GetVipCardInfoBy

        /// <summary>
        /// 获取会员卡信息
        /// </summary>
        /// <param name="cardId">会员卡号</param>
        public static W82SaveCardInfo GetVipCardInfo(string cardId)
        {
            // cardInfo starts empty and is filled in place through ref by the chosen worker; for a
            // product type with no case it only receives State false and a message.
            W82SaveCardInfo cardInfo = new W82SaveCardInfo();
            // Fashion is tested before the switch, so it reaches the T_Guest query even though the
            // switch below has no Fashion case.
            if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.Fashion)
                GetFashionVipCardInfo(ref cardInfo, cardId);
            else
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    // Both standard groups call the private two-argument overload that reads
                    // T_VIPInfo, not this public method.
                    case Tiger.Utility.Product.ProductType.Standard:                    
                    case Tiger.Utility.Product.ProductType.FS_Standard:
                    case Tiger.Utility.Product.ProductType.DP_Standard:
                    case Tiger.Utility.Product.ProductType.GZPC_Standard:
                    case Tiger.Utility.Product.ProductType.N_Standard:
                        GetVipCardInfo(ref cardInfo, (object)cardId);
                        break;
                    case Tiger.Utility.Product.ProductType.MACC_Standard:
                    case Tiger.Utility.Product.ProductType.Retailv3:
                    case Tiger.Utility.Product.ProductType.RetailWeb:
                    case Tiger.Utility.Product.ProductType.Healthcare_v3:
                        GetVipCardInfo(ref cardInfo, (object)cardId);
                        break;
                    // Account-based products read through sp_GetAccountInfo, which also fills
                    // CardType, BirthdayYL and AccountNo.
                    case Tiger.Utility.Product.ProductType.AccountOne_Standard:
                    case Tiger.Utility.Product.ProductType.MACCHelper:
                    case Tiger.Utility.Product.ProductType.MICOSStandard:
                    case Tiger.Utility.Product.ProductType.SXXC_Standard:
                    case Tiger.Utility.Product.ProductType.Catering:
                    case Tiger.Utility.Product.ProductType.RetailMultiMember:
                        GetVipAccountInfo(ref cardInfo, cardId);
                        break;
                    default:
                        cardInfo.State = false;
                        cardInfo.Message = "这个产品没有提供GetVipCardInfo方法，请联系易志捷服务部。";
                        break;
                }
            return cardInfo;
        }

        /// <summary>
        /// 获取会员卡信息
        /// </summary>
        /// <param name="cardInfo">会员卡对象</param>
        /// <param name="cardId">会员卡号</param>
        private static void GetVipCardInfo(ref W82SaveCardInfo cardInfo, object cardId)
        {
            // Any failure lands in the catch with State false, including a NULL in a column read
            // without an IsDBNull check.
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // Only rows with valid=1 are returned, so a cancelled card gets the same reply
                    // as a missing one; the card number is trimmed before binding.
                    using (IDataReader vipInfo = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "Select CardNo,CardName,Mobile,StartDate,EndDate,ResidualIntegral,Birthday from T_VIPInfo where CardNo=@CardNo and valid=1", new IDbDataParameter[]{ 
						        new SqlParameter("@CardNo",cardId.ToString().Trim())}))
                    {

                        // Only the first row is read; further rows with the same CardNo are
                        // ignored.
                        if (vipInfo.Read())
                        {
                            // CardNo and ResidualIntegral are read without null checks; the other
                            // fields keep whatever value the new object had when their column is
                            // NULL.
                            cardInfo.CardNo = vipInfo.GetString(0).Trim();
                            if (!vipInfo.IsDBNull(1))
                                cardInfo.CardName = vipInfo.GetString(1).Trim();
                            if (!vipInfo.IsDBNull(2))
                                cardInfo.Mobile = vipInfo.GetString(2).Trim();
                            if (!vipInfo.IsDBNull(3))
                                cardInfo.StartDate = vipInfo.GetDateTime(3);
                            if (!vipInfo.IsDBNull(4))
                                cardInfo.EndDate = vipInfo.GetDateTime(4);
                            // GetDecimal on a NULL integral throws, so such a card is reported
                            // through the catch rather than as zero points.
                            cardInfo.ResidualIntegral = vipInfo.GetDecimal(5);
                            if (!vipInfo.IsDBNull(6))
                                cardInfo.Birthday = vipInfo.GetDateTime(6);
                            // State is set only after every field read has succeeded.
                            cardInfo.State = true;
                        }
                        else
                        {
                            cardInfo.State = false;
                            cardInfo.Message = "该卡不存或者销卡!";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The string returned by the error logger becomes the caller-facing message.
                cardInfo.Message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005501", "错误描述:" + ex.ToString());
                cardInfo.State = false;
            }
        }

        /// <summary>
        /// 获取会员卡信息
        /// </summary>
        /// <param name="cardInfo">会员卡对象</param>
        /// <param name="cardId">会员卡号</param>
        private static void GetFashionVipCardInfo(ref W82SaveCardInfo cardInfo, object cardId)
        {
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // The left join keeps cards that have no T_Guest_Contact row; their Birthday
                    // comes back NULL and stays unset. Points is cast to money on the server.
                    using (IDataReader vipInfo = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "select M.CardNo,M.CardName,M.Mobile,M.StartDate,M.EndDate,cast(M.Points as money) as Points,D.Birthday from T_Guest as M left Join T_Guest_Contact as D on M.CardNo=D.CardNo where M.CardNo=@CardNo and M.valid=1", new IDbDataParameter[]{ 
						        new SqlParameter("@CardNo",cardId.ToString().Trim())}))
                    {
                        if (vipInfo.Read())
                        {
                            cardInfo.CardNo = vipInfo.GetString(0).Trim();
                            if (!vipInfo.IsDBNull(1))
                                cardInfo.CardName = vipInfo.GetString(1).Trim();
                            if (!vipInfo.IsDBNull(2))
                                cardInfo.Mobile = vipInfo.GetString(2).Trim();
                            if (!vipInfo.IsDBNull(3))
                                cardInfo.StartDate = vipInfo.GetDateTime(3);
                            if (!vipInfo.IsDBNull(4))
                                cardInfo.EndDate = vipInfo.GetDateTime(4);
                            // Convert.ToDecimal takes the money value through GetValue; a NULL
                            // Points arrives as DBNull, which cannot convert, so the call ends in
                            // the catch.
                            cardInfo.ResidualIntegral = Convert.ToDecimal(vipInfo.GetValue(5));
                            if (!vipInfo.IsDBNull(6))
                                cardInfo.Birthday = vipInfo.GetDateTime(6);
                            cardInfo.State = true;
                        }
                        else
                        {
                            cardInfo.State = false;
                            cardInfo.Message = "该卡不存或者销卡!";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cardInfo.Message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005501", "错误描述:" + ex.ToString());
                cardInfo.State = false;
            }
        }

        /// <summary>
        /// 获取会员卡信息
        /// </summary>
        /// <param name="cardInfo">会员卡对象</param>
        /// <param name="cardId">会员卡号</param>
        private static void GetVipAccountInfo(ref W82SaveCardInfo cardInfo, object cardId)
        {
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // Convert.ToString turns a null cardId into an empty string, and the number is
                    // not trimmed here, unlike the T_VIPInfo readers.
                    using (IDataReader vipInfo = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "exec sp_GetAccountInfo @CardNo", new IDbDataParameter[] { new SqlParameter("@CardNo", Convert.ToString(cardId)) }))
                    {

                        if (vipInfo.Read())
                        {
                            // State is set true before the fields are read; if a read throws, the
                            // catch resets it to false.
                            cardInfo.State = true;
                            // Column positions follow the procedure's result: 0 card number, 1
                            // name, 2 mobile, 3 and 4 dates, 5 card type, 6 birthday, 7
                            // BirthdayYL, 8 integral, 9 account number.
                            cardInfo.CardNo = vipInfo.GetString(0).Trim();
                            if (!vipInfo.IsDBNull(1)) cardInfo.CardName = vipInfo.GetString(1).Trim();
                            if (!vipInfo.IsDBNull(2)) cardInfo.Mobile = vipInfo.GetString(2).Trim();
                            if (!vipInfo.IsDBNull(3)) cardInfo.StartDate = vipInfo.GetDateTime(3);
                            if (!vipInfo.IsDBNull(4)) cardInfo.EndDate = vipInfo.GetDateTime(4);
                            if (!vipInfo.IsDBNull(5)) cardInfo.CardType = vipInfo.GetString(5).Trim();
                            if (!vipInfo.IsDBNull(6)) cardInfo.Birthday = vipInfo.GetDateTime(6);
                            if (!vipInfo.IsDBNull(7)) cardInfo.BirthdayYL = vipInfo.GetString(7).Trim();
                            if (!vipInfo.IsDBNull(9)) cardInfo.AccountNo = vipInfo.GetString(9).Trim();
                            // The integral at ordinal 8 is read last and without a null check, so
                            // a NULL there fails the whole lookup.
                            cardInfo.ResidualIntegral = vipInfo.GetDecimal(8);
                        }
                        else
                        {
                            cardInfo.State = false;
                            cardInfo.Message = "该卡不存或者销卡!";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cardInfo.Message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005501", "错误描述:" + ex.ToString());
                cardInfo.State = false;
            }
        }


        #endregion

        #region 绑定会员卡
        /// <summary>
        /// 绑定会员卡
        /// </summary>
        /// <param name="editColumns">要修改的字段</param>
        /// <param name="NewCardInfo">新的会员信息</param>
        /// <returns></returns>
        public static W82RetMsg EditVipCardInfo(string[] editColumns, W82PublicVipInfo NewCardInfo)
        {
            W82RetMsg retMsg = new W82RetMsg();
            // A card id and at least one column are both required; with an empty column list the
            // update would only touch UpdateTime.
            if (string.IsNullOrEmpty(NewCardInfo.card_id) || editColumns == null || editColumns.Count() == 0)
            {
                retMsg.State = false;
                retMsg.Msg = "修改参数不完整";
                return retMsg;
            }
            // Routing matches VipLogin; Fashion has no case here and takes the default branch.
            switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
            {
                case Tiger.Utility.Product.ProductType.Standard:
                case Tiger.Utility.Product.ProductType.MACC_Standard:
                case Tiger.Utility.Product.ProductType.DP_Standard:
                case Tiger.Utility.Product.ProductType.FS_Standard:
                case Tiger.Utility.Product.ProductType.GZPC_Standard:
                case Tiger.Utility.Product.ProductType.Retailv3:
                case Tiger.Utility.Product.ProductType.RetailWeb:
                case Tiger.Utility.Product.ProductType.N_Standard:
                case Tiger.Utility.Product.ProductType.Healthcare_v3:
                    return EditVipInfo(editColumns, NewCardInfo);
                case Tiger.Utility.Product.ProductType.AccountOne_Standard:
                case Tiger.Utility.Product.ProductType.MACCHelper:
                case Tiger.Utility.Product.ProductType.MICOSStandard:
                case Tiger.Utility.Product.ProductType.SXXC_Standard:
                case Tiger.Utility.Product.ProductType.Catering:
                case Tiger.Utility.Product.ProductType.RetailMultiMember:
                    return EditAccountInfo(editColumns, NewCardInfo);
                default:
                    retMsg.State = false;
                    retMsg.Msg = "这个产品没有提供GetVipCardInfo方法，请联系易志捷服务部。";
                    break;
            }
            return retMsg;
        }

        /// <summary>
        /// 修改会员基本信息
        /// </summary>
        /// <param name="editColumns"></param>
        /// <param name="NewCardInfo"></param>
        /// <returns></returns>
        private static W82RetMsg EditVipInfo(object editColumns, W82PublicVipInfo NewCardInfo)
        {
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                // The statement starts with the UpdateTime assignment so each listed column can be
                // appended with a leading comma.
                string editSql = @"Update T_VIPInfo set UpdateTime = getdate()";
                Type entity = NewCardInfo.GetType();
                List<SqlParameter> sqlParams = new List<SqlParameter>();
                // editColumns arrives as object and is cast back to string[]; anything else throws
                // inside the try and is reported as a failure.
                foreach (string temp in (string[])editColumns)
                {
                    // GetProperty matches the name exactly as passed, untrimmed; an unknown name
                    // returns null, the next line then throws, and the catch reports it.
                    System.Reflection.PropertyInfo info = entity.GetProperty(temp);
                    object objValue = info.GetValue(NewCardInfo, null);
                    // Example: columns {"Mobile","card_id"} build "Update T_VIPInfo set UpdateTime
                    // = getdate(), Mobile = @Mobile, CardNo = @card_id where CardNo = @CardNo".
                    // Only card_id is renamed, so every other property name must equal a T_VIPInfo
                    // column.
                    editSql += (", " + (temp.Trim() == "card_id" ? "CardNo" : temp.Trim()) + " = @" + temp.Trim());
                    // Booleans are bound as the strings "1" and "0". Every other value is bound as
                    // its trimmed string, and null becomes an empty string rather than a database
                    // NULL.
                    if (info.PropertyType == typeof(System.Boolean))
                    { 
                        sqlParams.Add(new SqlParameter("@" + temp.Trim(), bool.Parse(objValue.ToString()) ? "1" : "0"));
                    }
                    else
                    { 
                        sqlParams.Add(new SqlParameter("@" + temp.Trim(), objValue == null ? "" : objValue.ToString().Trim()));                      
                    }
                }
                // The WHERE clause and any card_id assignment both take NewCardInfo.card_id, so
                // listing card_id writes CardNo to the value it is matched on.
                editSql += " where CardNo = @CardNo ";
                sqlParams.Add(new SqlParameter("@CardNo", NewCardInfo.card_id));
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // State becomes true once the statement runs, whether or not any row matched
                    // the card number.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(conn, editSql, sqlParams.ToArray());
                    retMsg.State = true;
                }
            }
            catch (Exception ex)
            {
                retMsg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E1003150", "错误描述:" + ex.ToString());
                retMsg.State = false;
            }
            return retMsg;
        }
        /// <summary>
        /// 修改会员账户信息
        /// </summary>
        /// <param name="editColumns"></param>
        /// <param name="NewCardInfo"></param>
        /// <returns></returns>
        private static W82RetMsg EditAccountInfo(object editColumns, W82PublicVipInfo NewCardInfo)
        {
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                // Built the same way as EditVipInfo but against T_VipAccount. card_id is not
                // renamed here, so each listed name is used directly as a column.
                string editSql = @"Update T_VipAccount set UpdateTime = getdate()";
                Type entity = NewCardInfo.GetType();
                List<SqlParameter> sqlParams = new List<SqlParameter>();
                foreach (string temp in (string[])editColumns)
                {
                    System.Reflection.PropertyInfo info = entity.GetProperty(temp);
                    object objValue = info.GetValue(NewCardInfo, null);
                    editSql += ", " + temp.Trim() + " = @" + temp.Trim();
                    if (info.PropertyType == typeof(System.Boolean))
                    {
                        sqlParams.Add(new SqlParameter("@" + temp.Trim(), bool.Parse(objValue.ToString()) ? "1" : "0"));
                    }
                    else
                    {
                        sqlParams.Add(new SqlParameter("@" + temp.Trim(), objValue == null ? "" : objValue.ToString().Trim()));
                    }
                }
                editSql += " where CardNo = @CardNo ";
                sqlParams.Add(new SqlParameter("@CardNo", NewCardInfo.card_id));
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(conn, editSql, sqlParams.ToArray());
                    retMsg.State = true;
                    // Unlike EditVipInfo, a success message is returned as well.
                    retMsg.Msg = "更新成功";
                }
            }
            catch (Exception ex)
            {
                retMsg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E1003150", "错误描述:" + ex.ToString());
                retMsg.State = false;
            }
            return retMsg;
        }
        #endregion

        #region VipLogin
        /// <summary>
        /// Vip会员登陆方法
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="passWord"></param>
        /// <param name="pwdType"></param>
        /// <returns></returns>
        public static W82RetMsg VipLogin(string cardId, string passWord, int pwdType)
        {
            W82RetMsg retMsg = new W82RetMsg();
            switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
            {
                case Tiger.Utility.Product.ProductType.Standard:
                case Tiger.Utility.Product.ProductType.MACC_Standard:
                case Tiger.Utility.Product.ProductType.DP_Standard:
                case Tiger.Utility.Product.ProductType.FS_Standard:
                case Tiger.Utility.Product.ProductType.GZPC_Standard:
                case Tiger.Utility.Product.ProductType.Retailv3:
                case Tiger.Utility.Product.ProductType.RetailWeb:
                case Tiger.Utility.Product.ProductType.N_Standard:
                case Tiger.Utility.Product.ProductType.Healthcare_v3:
                    // The two paths number pwdType differently: the card path accepts 1 to 3, the
                    // account path 0 to 2.
                    return VipCardLogin(cardId, passWord, pwdType);

                case Tiger.Utility.Product.ProductType.AccountOne_Standard:
                case Tiger.Utility.Product.ProductType.MACCHelper:
                case Tiger.Utility.Product.ProductType.MICOSStandard:
                case Tiger.Utility.Product.ProductType.SXXC_Standard:
                case Tiger.Utility.Product.ProductType.Catering:
                case Tiger.Utility.Product.ProductType.RetailMultiMember:
                    return VipAccountLogin(cardId, passWord, pwdType);
                default:
                    retMsg.State = false;
                    retMsg.Msg = "这个产品没有提供GetVipCardInfo方法，请联系易志捷服务部。";
                    break;
            }
            return retMsg;
        }
        /// <summary>
        /// 会员卡登陆
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="passWord"></param>
        /// <param name="pwdType"></param>
        /// <returns></returns>
        private static W82RetMsg VipCardLogin(object cardId, object passWord, int pwdType)
        {
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    string pwdTypeColumn = "";
                    // Example: pwdType 2 selects CardPwdNo2; 0 or 4 leave the column empty, and
                    // the type error is returned before any query runs.
                    switch (pwdType)
                    {
                        case 1:
                            pwdTypeColumn = "CardPwd";//"1号密码",
                            break;
                        case 2:
                            pwdTypeColumn = "CardPwdNo2";//"2号密码",
                            break;
                        case 3:
                            pwdTypeColumn = "Password";//"邮箱登陆",
                            break;
                    }
                    if (string.IsNullOrEmpty(pwdTypeColumn))
                    {
                        retMsg.State = false;
                        retMsg.Msg = "未传入正确密码类型";
                        return retMsg;
                    }
                    //验证密码是否正确
                    object matched = GlobalHelper._Global.GetDBHelper().ExecuteScalar("select top 1 1 from T_VipInfo where CardNo=@CardNo and Valid = '1' and @pwd = " + pwdTypeColumn,
                    new SqlParameter[] { new SqlParameter("@CardNo", cardId.ToString().Trim()), new SqlParameter("@pwd", passWord.ToString().Trim()) });
                    // The query compares the trimmed password with the column chosen above, which
                    // can only be one of the three fixed names. It returns 1 for a valid card
                    // whose column matches; no row gives null, which is treated as a failed login.
                    if (matched == null || string.IsNullOrEmpty(matched.ToString().Trim()))
                    {
                        retMsg.State = false;
                        retMsg.Msg = "卡号不存在或者密码错误";
                        return retMsg;
                    }
                    retMsg.State = true;
                    retMsg.Msg = "登录成功";
                    return retMsg;
                }
            }
            catch (Exception ex)
            {
                retMsg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005501", "错误描述:" + ex.ToString());
                retMsg.State = false;
                return retMsg;
            }
        }

        /// <summary>
        /// Checks a password for account-based products through sp_VipAccountLogin, mapping pwdType
        /// 0, 1 and 2 to the same three column names that VipCardLogin maps from 1, 2 and 3.
        /// </summary>
        private static W82RetMsg VipAccountLogin(object cardId, object passWord, int pwdType)
        {
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    string pwdTypeColumn = "";

                    switch (pwdType)
                    {
                        case 0:
                            pwdTypeColumn = "CardPwd";//"1号密码",
                            break;
                        case 1:
                            pwdTypeColumn = "CardPwdNo2";//"2号密码",
                            break;
                        case 2:
                            pwdTypeColumn = "Password";//"邮箱登陆",
                            break;
                    }
                    if (string.IsNullOrEmpty(pwdTypeColumn))
                    {
                        retMsg.State = false;
                        retMsg.Msg = "未传入正确密码类型";
                        return retMsg;
                    }

                    //验证密码是否正确
                    object loginResult = GlobalHelper._Global.GetDBHelper().ExecuteScalar("exec sp_VipAccountLogin @CardNo, @pwd, " + pwdTypeColumn,
                    new SqlParameter[] { new SqlParameter("@CardNo", cardId.ToString().Trim()), new SqlParameter("@pwd", passWord.ToString().Trim()) });
                    // The column name is appended as the procedure's third argument. Success needs
                    // a non-null scalar whose string form is empty; a null result or any non-empty
                    // value gives the wrong-card-or-password reply.
                    if (loginResult != null && string.IsNullOrEmpty(loginResult.ToString()))
                    {
                        retMsg.State = true;
                        retMsg.Msg = "登录成功";
                        return retMsg;
                    }
                    retMsg.State = false;
                    retMsg.Msg = "卡号不存在或者密码错误";
                    return retMsg;
                }
            }
            catch (Exception ex)
            {
                retMsg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005501", "错误描述:" + ex.ToString());
                retMsg.State = false;
                return retMsg;
            }
        }

        #endregion

        #region VipIntegralPay
        /// <summary>
        /// vip会员积分支付
        /// </summary>
        /// <param name="accountID">账户号</param>
        /// <param name="cardID">会员卡号</param>
        /// <param name="voucherNo">凭证号</param>
        /// <param name="payDate">支付日期</param>
        /// <param name="branchNo">门店编号</param>
        /// <param name="posID">机台号</param>
        /// <param name="payInt">支付积分</param>
        /// <param name="payAmount">支付金额</param>
        /// <param name="operID">操作员号</param>
        /// <returns></returns>
        public static W82RetMsg VipIntegralPay(string accountID, string cardID, string voucherNo, DateTime payDate, string branchNo,
        string posID, decimal payInt, decimal payAmount, string operID)
        {
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                string errMsg = "";
                // Fashion is routed with the card products here, unlike GetVipCardInfo; accountID
                // and payDate are passed on only for account-based products.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.Standard:
                    case Tiger.Utility.Product.ProductType.FS_Standard:
                    case Tiger.Utility.Product.ProductType.Retailv3:
                    case Tiger.Utility.Product.ProductType.MACC_Standard:
                    case Tiger.Utility.Product.ProductType.RetailWeb:
                    case Tiger.Utility.Product.ProductType.DP_Standard:
                    case Tiger.Utility.Product.ProductType.N_Standard:
                    case Tiger.Utility.Product.ProductType.GZPC_Standard:
                    case Tiger.Utility.Product.ProductType.Healthcare_v3:
                    case Tiger.Utility.Product.ProductType.Fashion:
                        // The handler returns the success flag and fills errMsg through ref; that
                        // text becomes Msg whether the payment succeeded or not.
                        retMsg.State = LQBHandler.VipInfoIntegralPay(cardID, voucherNo, branchNo, posID, payInt, payAmount, operID, ref errMsg);
                        break;
                    case Tiger.Utility.Product.ProductType.AccountOne_Standard:
                    case Tiger.Utility.Product.ProductType.MACCHelper:
                    case Tiger.Utility.Product.ProductType.MICOSStandard:
                    case Tiger.Utility.Product.ProductType.SXXC_Standard:
                    case Tiger.Utility.Product.ProductType.Catering:
                    case Tiger.Utility.Product.ProductType.RetailMultiMember:
                        retMsg.State = LQBHandler.VipAccountInfoIntegralPay(accountID, cardID, payDate, voucherNo, branchNo, posID, payInt, payAmount, operID, ref errMsg);
                        break;
                    // The default branch returns at once, so Msg keeps the product message instead
                    // of being overwritten by the empty errMsg below.
                    default:
                        retMsg.State = false;
                        retMsg.Msg = "这个产品没有提供GetVipCardInfo方法，请联系易志捷服务部。";
                        return retMsg;
                }
                retMsg.Msg = errMsg;
                return retMsg;

            }
            catch (Exception ex)
            {
                // The catch builds a new result that carries only the logged message; State is not
                // set here.
                retMsg = new W82RetMsg() 
                {
                    Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005503", ex.ToString())
                };
                return retMsg;
            }
        } 
        #endregion

        #region GetVipCardPayFlow
        /// <summary>
        /// 获取会员卡交易记录
        /// </summary>
        /// <param name="payflows">交易记录</param>
        /// <param name="cardID">会员卡号</param>
        /// <returns></returns>
        public static W82RetMsg GetVipCardPayFlow(out W82VipCardPayFlow[] payflows, string cardID)
        {
            List<W82VipCardPayFlow> flows = new List<W82VipCardPayFlow>();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // A null cardID is bound as an empty string, so the procedure still runs.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "exec sp_GetCardPayment @CardNo", new IDbDataParameter[] { new SqlParameter("@CardNo", cardID ?? "") }))
                    {
                        // Each row becomes one flow. Columns 0 to 4 are read without null checks,
                        // so a NULL makes the whole call fail with payflows null.
                        while (reader.Read())
                        {
                            W82VipCardPayFlow flow = new W82VipCardPayFlow();
                            flow.BranchNo = reader.GetString(0).Trim();
                            flow.FlowNO = reader.GetString(1).Trim();
                            // VipNo is passed through untrimmed, while BranchNo and FlowNO are
                            // trimmed.
                            flow.VipNo = reader.GetString(2);
                            flow.PayDate = reader.GetDateTime(3);
                            flow.SaleAmount = reader.GetDecimal(4);
                            flows.Add(flow);
                        }
                    }
                }

	            // A card with no payments still gets State true and a zero-length array.
	            payflows =flows.ToArray();
				return new W82RetMsg(){ State=true};
            }
            catch (Exception ex)
            {
                // The out parameter must be set on every path; on failure callers get null, not an
                // empty array.
                payflows = null;
                return new W82RetMsg() { Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005601", @"错误描述:" + ex.ToString()) };
            }
        } 
        #endregion

        #region Edit_VipCardIntegral 修改会员卡积分
        /// <summary>
        /// 修改会员卡积分
        /// </summary>
        /// <param name="custID"></param>
        /// <param name="flowNo"></param>
        /// <param name="cardID">会员卡号或手机号</param>
        /// <param name="integral">修改积分</param>
        /// <returns></returns>
        public static W82NewRetMsg EditVipCardIntegral(string custID, string flowNo, string cardID, decimal integral)
        {
            // The cast runs before the try, so a helper of another type throws
            // InvalidCastException out of this method instead of returning a failed message.
            MSSqlDbExecutor SqlHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            // The transaction and connection are declared outside the try so the finally block can
            // hand them to DestroyTrans.
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                bool isMobile = false;
                #region 判断是手机号还是会员卡号
                // Example: "10000000000" (11 characters, leading 1) is first counted against
                // Mobile. Two or more valid cards with that number stop with an error, exactly one
                // switches to mobile matching, and zero falls through to treat it as a card
                // number.
                if (!string.IsNullOrEmpty(cardID) && cardID.Length == 11 && cardID.Substring(0, 1) == "1")
                {
                    object cardCount = SqlHelper.ExecuteScalar("select count(1) from T_VipInfo where Mobile=@CardNo and Valid='1'", new SqlParameter[] { new SqlParameter("@CardNo", cardID.Trim()) });
                    if (Convert.ToInt32(cardCount) > 1)
                    {
                        return new W82NewRetMsg()
                        {
                            State = false,
                            Message = "该手机号对应多个会员卡，请使用会员卡号！"
                        };
                    }
                    if (Convert.ToInt32(cardCount) == 1)
                    {
                        isMobile = true;
                    }
                }
                #endregion

                // The card-number check runs only when mobile matching was not chosen; a null
                // cardID reaches Trim here, and the exception ends in the catch.
                if (!isMobile && Convert.ToInt32(SqlHelper.ExecuteScalar("select count(1) from T_VipInfo where CardNo=@CardNo and Valid='1'", new SqlParameter[] { new SqlParameter("@CardNo", cardID.Trim()) })) == 0)
                {
                    return new W82NewRetMsg()
                    {
                        State = false,
                        Message = "系统中不存在这个会员卡号！"
                    };
                }

                // The condition picks the match column; both variants bind the same @CardNo
                // parameter, so the batch below works for either.
                string condition = isMobile ? "Mobile = @CardNo" : "CardNo = @CardNo";
                // The batch first inserts a history row joined to T_ArticleInfo on CustID and the
                // voucher number, taking branch and register from that record. It stores operator
                // 'SYS', type 3 and the points and balance held before the update. If no article
                // row matches, no history row is written, but the update still runs.
                string sql = "insert into T_VipAddHis(CardNo,CustID,HandleDate,OperID,HandleType,PaySource,ChangeIntegral,ChangeAmount,CurIntegral,CurBalance,Remark,BranchNo,POSID)";
                sql += " select v.CardNo, @CustID, getdate(), 'SYS', 3, '联动积分', @ChangeIntegral, 0, v.ResidualIntegral, v.CashBalance, @voubeleno, a.branch, a.cashno from T_ArticleInfo a, T_VipInfo v where a.CustID = @CustID and a.voubeleno = @voubeleno and v.Valid = '1' and v." + condition;
                // Adds the integral to the balance; a negative integral lowers it.
                sql += " update T_VipInfo set ResidualIntegral = ResidualIntegral + @ChangeIntegral where Valid = '1' and " + condition;
                // ExecuteScalar returns the first value of the first result set, which is this
                // select: 1 when a valid matching card exists, otherwise null.
                sql += " select top 1 1 from T_VipInfo where Valid = '1' and " + condition;

                // All three statements share this transaction, so they commit or roll back
                // together.
                trans = SqlHelper.GetTransaction();
                conn = trans.Connection;
                object ob = SqlHelper.ExecuteScalar(trans, sql, new SqlParameter[] {
                        new SqlParameter("@CardNo", cardID), 
                        new SqlParameter("@CustID", custID),
                        new SqlParameter("@voubeleno", flowNo),
                        new SqlParameter("@ChangeIntegral", integral)
                    });
                // The commit happens before ob is checked, so a null result still leaves the
                // update and any history row committed.
                trans.Commit();
                if (ob == null)
                {
                    return new W82NewRetMsg() { State = false, RetValue = "0", Message = "系统错误,修改积分异常！请联系服务部！" };
                }
                return new W82NewRetMsg() { State = true, RetValue = ob.ToString(), Message = "修改积分成功！" };
            }
            catch (Exception ex)
            {
                // If the failure came before GetTransaction, trans is null; the empty catch
                // absorbs that exception along with any rollback error.
                try { trans.Rollback(); }
                catch { }
                return new W82NewRetMsg()
                {
                    Message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("E7005501", "错误描述:" + ex.ToString())
                };
            }
            finally
            {
                // DestroyTrans runs on every path, including the early returns, when conn and
                // trans may still be null.
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        } 
        #endregion

        #region 获取会员二代身份证头像
        /// <summary>
        /// 获取会员二代身份证头像
        /// </summary>
        /// <param name="cardID"></param>
        /// <returns></returns>
        public static W82RetItemImageMsg GetVipImage(string cardID)
        {
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // The procedure's result is read by column name, so it must expose ItemImage1
                    // and UpdateTime.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "exec Sp_GetItemImgInfo @CardNo", new IDbDataParameter[] { new SqlParameter("@CardNo", cardID) }))
                    {
                        // The loop returns on its first row, so only one row is ever used; with no
                        // rows it falls through to the no-photo reply.
                        while (reader.Read())
                        {
                            W82RetItemImageMsg msg = new W82RetItemImageMsg();
                            msg.State = true;
                            msg.Message = "获取成功";
                            // When the image is DBNull, State stays true but ExistsImage and
                            // Image1Value are left unset.
                            if (!(reader["ItemImage1"] is System.DBNull))
                            {
                                // The as cast yields null instead of throwing when the column is
                                // not binary.
                                msg.Image1Value = reader["ItemImage1"] as byte[];
                                msg.ExistsImage = true;
                            }
                            // UpdateTime is returned as text; a DBNull value becomes an empty
                            // string.
                            msg.UpdateTime = reader["UpdateTime"].ToString().Trim();
                            return msg;
                        }
                    }
                    // With no row, only a message is set, and State is not assigned.
                    return new W82RetItemImageMsg() { Message = "该会员卡无头像！" };
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this catch returns ex.Message directly and writes no
                // database log.
                return new W82RetItemImageMsg()
                {
                    State = false,
                    Message = @"错误描述:" + ex.Message
                };
            }
        }
        #endregion

        #endregion
    }
}
