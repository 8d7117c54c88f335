/*
 * Loads e-sale contact settings once from a database table into a private static ESaleInfo, then
 * exposes static entry points that take terminal and request data strings and return a result
 * object. The static constructor fills _ESaleInfo before any member of the class is first used, so
 * every public method sees whatever that single load produced. Each public method builds a fresh
 * result object and returns it from inside a try block. Its catch path logs the exception to the
 * database under a method tag and fills in an error message. GetObjectToString renders an object's
 * properties into one string by reflection.
 */
using System;
using System.Data;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL.ESale
{
    public static class ESaleHelper
    {
        /// <summary>
        /// e销联络信息
        /// </summary>
        private static ESaleInfo _ESaleInfo;

        /// <summary>
        /// Runs once per application domain, before the first access to any static member, so the
        /// settings table is read a single time and never refreshed while the process runs.
        /// </summary>
        static ESaleHelper()
        {
            // The bool result is discarded here, so a failed load does not stop the type from
            // initialising; callers just see an ESaleInfo whose fields were never set.
            GetESaleInfo();
        }

        /// <summary>
        /// 获取e销联络信息
        /// </summary>
        /// <returns></returns>
        private static bool GetESaleInfo()
        {
            try
            {
                // The field is replaced before the query runs. If reading fails partway,
                // _ESaleInfo keeps the values assigned before the exception rather than being null
                // or holding an older load.
                _ESaleInfo = new ESaleInfo();
                // Nested using blocks dispose the reader before the connection it reads from, and
                // both are released even when GetString throws.
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    // The connection is opened explicitly before ExecuteReader receives it, so the
                    // reader runs on this already-open connection.
                    conn.Open();
                    // Rows with a null ShopName are excluded in SQL. Every remaining row is
                    // treated as a key/value pair: column 1 is the key and column 0 the value.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(
                        conn, string.Format("select * from {0} where ShopName is not null", TableNames.ESaleInfo)))
                    {
                        // Rows are applied in reader order, so if two rows carry the same key, the
                        // later row's value overwrites the earlier one.
                        while (reader.Read())
                        {
                            // The key is lower-cased and trimmed so that matching ignores case and
                            // surrounding spaces. For example, a row whose column 1 is " ShopID "
                            // becomes "shopid" and sets ShopID from column 0. GetString throws if
                            // column 1 is DB null; the catch then ends the whole load.
                            string reamrk = reader.GetString(1).ToLower().Trim();
                            // Only four keys are recognised, and any other key falls to the
                            // default branch and is ignored.
                            switch (reamrk)
                            {
                                case "hxposurl":
                                    _ESaleInfo.HXPosUrl = reader.GetString(0);
                                    break;

                                case "hxlogionurl":
                                    _ESaleInfo.HXLogionUrl = reader.GetString(0);
                                    break;

                                case "shopid":
                                    _ESaleInfo.ShopID = reader.GetString(0);
                                    break;

                                case "shopauthcode":
                                    _ESaleInfo.ShopAuthCode = reader.GetString(0);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
                // True means every selected row was read without an exception, including the case
                // where the query returned no rows at all.
                return true;
            }
            catch (Exception ex)
            {
                // Failure is recorded in the database log with the full exception text, and the
                // method reports false instead of throwing.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:GetESaleInfo", "Ex:" + ex.ToString());
                return false;
            }
        }

       
        /// <summary>
        /// The try body returns a newly constructed QUALEVEXLoginUser, so callers receive whatever
        /// defaults that type gives its Message and State members. The input strings do not affect
        /// the result.
        /// </summary>
        public static QUALEVEXLoginUser LoginIn(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            QUALEVEXLoginUser ret = new QUALEVEXLoginUser();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:LoginIn", "Ex:" + ex.ToString());
                // The failure result differs from the default one by carrying this message and a
                // State of false.
                ret.Message = "服务器端处理异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 登出
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <returns></returns>
        public static W82RetMsg LoginOut(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            // As with the other W82RetMsg methods, the value handed back is a new instance with
            // default Msg and State; the parameters are not read.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                // The log tag names the method for the database error log, and the message below
                // is what the caller sees.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("EOSalesHelper:LoginOut", "ex:" + ex.ToString());
                ret.Msg = "服务器端处理登出异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 提交订单
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <returns></returns>
        public static W82RetMsg SubmitTrade(string branchNo, string terminalNo, string verData, string shopData, string timeData,
            string userData, string cardData, string proofData, string addressData, string cartData, string serviceData)
        {
            // Both the normal and the failure path return this same instance. Only the failure
            // path writes Msg and State into it.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:SubmitTrade", "Ex:" + ex.ToString());
                ret.Msg = "服务器端处理提交订单异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 注册用户
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="userData"></param>
        /// <param name="cardData"></param>
        /// <param name="proofData"></param>
        /// <param name="addressData"></param>
        /// <param name="cartData"></param>
        /// <param name="serviceData"></param>
        /// <returns></returns>
        public static W82RetMsg RegeditUser(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string proofData, string addressData, string cartData, string serviceData)
        {
            // Every input string is accepted unread, and the default W82RetMsg is returned as
            // built.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:RegeditUser", "Ex:" + ex.ToString());

                ret.Msg = "服务器端处理注册用户异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 根据Userid或者手机号获取信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="userData"></param>
        /// <param name="cardData"></param>
        /// <param name="addressData"></param>
        /// <returns></returns>
        public static W82RetMsg GetEUserInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string addressData)
        {
            // The returned object holds only the defaults from W82RetMsg's construction.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:GetEUserInfo", "Ex:" + ex.ToString());
                ret.Msg = "服务器端处理根据Userid或者手机号获取信息异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 重置用户密码
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="userData"></param>
        /// <returns></returns>
        public static W82RetMsg ResCustomerPwd(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData)
        {
            // The result is produced without reading userData or any other parameter.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:ResCustomerPwd", "Ex:" + ex.ToString());
                ret.Msg = "服务器端处理重置用户密码异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 返回计算值
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="userData"></param>
        /// <param name="cardData"></param>
        /// <param name="addressData"></param>
        /// <param name="cartData"></param>
        /// <returns></returns>
        public static CalculatorReturnOrderInfo ReturnCalculator(string branchNo, string terminalNo, string verData, string shopData, string timeData,
            string userData, string cardData, string addressData, string cartData)
        {
            // Callers get a default CalculatorReturnOrderInfo from the try path.
            CalculatorReturnOrderInfo ret = new CalculatorReturnOrderInfo();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                // Unlike the W82RetMsg methods, this path logs the exception text without the
                // "Ex:" prefix and sets only Message on the result.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:ReturnCalculator", ex.ToString());
                ret.Message = "服务器端返回计算值异常了";

                return ret;
            }
        }

        /// <summary>
        /// 申请退货
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="userData"></param>
        /// <param name="cardData"></param>
        /// <param name="proofData"></param>
        /// <param name="addressData"></param>
        /// <param name="cartData"></param>
        /// <returns></returns>
        public static W82RetMsg SubmitReturnRecord(string branchNo, string terminalNo, string verData, string shopData, string timeData,
            string userData, string cardData, string proofData, string addressData, string cartData)
        {
            // The default W82RetMsg built here is the result on the normal path.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:SubmitReturnRecord", "Ex:" + ex.ToString());
                // Any exception here leaves the caller with State false and this fixed message
                // text.
                ret.Msg = "服务器端处理重置用户密码异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 修改收银员密码
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <returns></returns>
        public static W82RetMsg ChangeCasherPwd(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            // No parameter is read; the fresh W82RetMsg is the whole result on the normal path.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:ChangeCasherPwd", "Ex:" + ex.ToString());
                ret.Msg = "服务器端处理修改收银员密码异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 新增或者修改收银员信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <returns></returns>
        public static W82RetMsg AddOrModifyCasherInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            // The default result built here goes back to the caller unchanged.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:AddOrModifyCasherInfo", "Ex:" + ex.ToString());
                ret.Msg = "服务器端处理收银员信息异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 盘点仓库信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="cartData"></param>
        /// <returns></returns>
        public static W82RetMsg AddStorageInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string cartData)
        {
            // cartData and the other inputs are not consulted before the fresh result is returned.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:AddStorageInfo", "Ex:" + ex.ToString());
                ret.Msg = "服务器端处理盘点仓库信息异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 盘点仓库商品信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="terminalNo"></param>
        /// <param name="verData"></param>
        /// <param name="shopData"></param>
        /// <param name="timeData"></param>
        /// <param name="cartData"></param>
        /// <returns></returns>
        public static W82RetMsg AddGoodsStocksInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string cartData)
        {
            // The caller receives this new instance with its defaults.
            W82RetMsg ret = new W82RetMsg();
            try
            {
                return ret;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:AddGoodsStocksInfo", "Ex:" + ex.ToString());
                ret.Msg = "服务器端处理盘点仓库商品信息异常了";
                ret.State = false;
                return ret;
            }
        }

        /// <summary>
        /// 转换对象
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool GetObjectToString(object obj, ref string val)
        {
            try
            {
                // The ref argument is overwritten at the start, so whatever the caller passed in
                // is lost even if the method later fails.
                val = "获取对象转String:{";
                // GetProperties() with no flags returns the public properties, and their order is
                // not guaranteed to match declaration order. A null obj throws here, which the
                // catch turns into false with val holding only the opening text.
                var pros = obj.GetType().GetProperties();
                for (int i = 0; i < pros.Length; i++)
                {
                    var pro = pros[i];
                    // An indexed property makes GetValue with a null index array throw. The method
                    // then returns false, with val holding the pairs built so far.
                    var value = pro.GetValue(obj, null);
                    // Each property adds one name/value pair with a trailing full-width comma, and
                    // a null value adds nothing after the label. For example, properties Name="A"
                    // and Qty=2 give 获取对象转String:{属性：Name，值：A，属性：Qty，值：2，}.
                    val += "属性：" + pro.Name + "，值：" + value + "，";
                }
                // The closing brace is appended only when every property has been read, so a
                // string without it shows that reflection stopped early.
                val += "}";
                return true;
            }
            catch (Exception ex)
            {
                // On failure the exception goes to the database log, and the false return tells
                // the caller that val is incomplete.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ESaleHelper:GetObjectToString", "Ex:" + ex.ToString());
                return false;
            }
        }
    }
}
