/*
 * Checks registration codes against serial numbers, waits for dependent Windows services, and
 * saves and reads Alipay installment ("FQ") settings. Both check methods take a three-digit value
 * from registration-code positions 3, 7 and Length-5, rebuild the expected code from serial digits
 * and that value, and compare strings. CheckSerailRegister also folds a dash-prefixed
 * four-character serial suffix into the arithmetic and appends it. The settings methods store
 * values in an Expand7 column keyed by Code, in a table chosen by
 * _MiddleWareArgs.Product.ProductType. Get loads the four AliPay-FQ codes into a dictionary; Save
 * writes a code-to-value dictionary back in one transaction.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Diagnostics;
using Newtonsoft.Json;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.Product;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Business
{
    public partial class GlobalHelper
    {
        ///<summary>
        /// 根据自助POS的注册码，判断 序列号是否可以注册激活
        ///</summary>
        ///<param name="serialNo"> 被验证的序列号 </param>
        ///<param name="rigeterNo"> 被验证的注册码 </param>
        ///<param name="msg"> 错误消息 </param>
        ///<returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckSerailRegisterBySelfPos(string serialNo, string rigeterNo, ref Message msg)
        {
            // Any exception, such as a too-short serial or registration code, is caught below,
            // reported through msg, and turns into false.
            try
            {
                // 从注册码中取出校验数字
                int num1 = rigeterNo.Substring(3, 1).ToInt() - 2;
                // Digits 3 and 7 are stored shifted by 2 and 6; subtracting and wrapping below 0
                // undoes that, e.g. digit '1' gives 1-2=-1, wrapped to 9.
                int num2 = rigeterNo.Substring(7, 1).ToInt() - 6;
                num1 = num1 < 0 ? num1 + 10 : num1;
                num2 = num2 < 0 ? num2 + 10 : num2;
                // The three-digit code is the character at Length-5 followed by num1 and num2,
                // e.g. "0","1","2" gives "012", which Convert.ToUInt32 turns into 12.
                uint code = Convert.ToUInt32($"{rigeterNo.Substring(rigeterNo.Length - 5, 1)}{num1}{num2}");

                // PadLeft restores a leading zero dropped by the conversion ("012" again). pass23
                // and pass24 re-apply the +2 and +6 shifts, so (9+2)%10=1 puts the original digit
                // back at positions 3 and 7 of the rebuilt code.
                string codeText = code.ToString().PadLeft(3, '0');
                string pass22 = codeText.Substring(0, 1);
                string pass23 = ((codeText.Substring(1, 1).ToInt() + 2) % 10).ToString();
                string pass24 = ((codeText.Substring(2, 1).ToInt() + 6) % 10).ToString();

                // Serial characters 1-2 are prefixed to the code without its padding, e.g. "12"
                // and 12 give 1212, but "12" and 391 give 12391.
                uint decodeKey = Convert.ToUInt32(serialNo.Substring(1, 2) + code.ToString());
                long b = serialNo.Substring(3, 4).ToInt() + decodeKey;
                // Up to four digits from index 8 are used; when the serial is 12 characters or
                // shorter, everything from index 8 to the end is used instead.
                long c = serialNo.Substring(8, serialNo.Length > 12 ? 4 : serialNo.Length - 8).ToInt() + decodeKey;
                long d = (b + c + 5) * (b + c + 5);
                d += 333;
                // d is padded to 11 digits and reversed, so padding zeros end up at the end; a d
                // longer than 11 digits is kept whole.
                string e = new string(d.ToString().PadLeft(11, '0').Reverse().ToArray());

                // Serial characters 5, 7 and 9 end up in the order 9, 7, 5.
                string pass2 = serialNo.Substring(5, 1) + serialNo.Substring(7, 1) + serialNo.Substring(9, 1);
                pass2 = new string(pass2.Reverse().ToArray());

                // The layout is pass2 (indices 0-2), pass23 (3), three digits of e (4-6), pass24
                // (7), then the rest of e.
                string pass11 = pass2 + pass23 + e.Substring(0, 3) + pass24 + e.Substring(3, e.Length - 3);
                // A leading zero of the three-digit code is not appended, so such codes are one
                // character shorter.
                if (pass22 != "0")
                    pass11 = pass11 + pass22;

                // The comparison is ordinal and case-sensitive.
                if (!pass11.Equals(rigeterNo))
                {
                    msg.AddMessageEnd("序列号与注册码不匹配");
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg.AddMessageEnd("验证序列号注册码出错：" + ex.ToString());
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckSerailRegister(string serialNo, string rigeterNo, ref int num)
        {
            // num is assigned only once the code value is extracted, so earlier failures leave the
            // caller's value unchanged.
            try
            {
                // 密码1：序列号末尾 5 位
                string pass1 = serialNo.Substring(serialNo.Length - 5, 5);
                // The serial must end with "-" plus four characters; that suffix is split off, and
                // the rest is treated like a self-POS serial.
                if (!pass1.StartsWith("-"))
                {
                    LogHelper.WriteLog("信息", "序列号格式错误");
                    return false;
                }
                pass1 = pass1.Substring(1, 4);
                string serialNo1 = serialNo.Substring(0, serialNo.Length - 5);

                // Each suffix character i adds its value times 100^(i+1); a character at or above
                // 'A' counts as (c-'A'+10). For example, "1A02" gives 1*100 + 10*10000 + 0 +
                // 2*100000000 = 200100100.
                long decodeKey = 0;
                for (int i = 0; i < 4; i++)
                {
                    if (pass1.ToCharArray()[i] >= 'A')
                        decodeKey += Convert.ToInt64((pass1.ToCharArray()[i] - 'A' + 10) * Math.Pow(100, i + 1));
                    else
                        decodeKey += Convert.ToInt64(pass1.Substring(i, 1).ToInt() * Math.Pow(100, i + 1));

                }

                // 从注册码中取出校验数字
                int num1 = rigeterNo.Substring(3, 1).ToInt() - 2;
                int num2 = rigeterNo.Substring(7, 1).ToInt() - 6;
                num1 = num1 < 0 ? num1 + 10 : num1;
                num2 = num2 < 0 ? num2 + 10 : num2;
                int num3 = $"{ rigeterNo.Substring(rigeterNo.Length - 5, 1)}{num1}{num2}".ToInt();
                // The three-digit value is handed to the caller before validation, so it is
                // available even when the codes do not match.
                num = num3;

                string codeText = num3.ToString().PadLeft(3, '0');
                string pass22 = codeText.Substring(0, 1);
                string pass23 = ((codeText.Substring(1, 1).ToInt() + 2) % 10).ToString();
                string pass24 = ((codeText.Substring(2, 1).ToInt() + 6) % 10).ToString();

                // This is the same key construction as in the self-POS check, using the serial
                // without its suffix.
                int serialKey = (serialNo1.Substring(1, 2) + num3.ToString()).ToInt();
                long b = serialNo1.Substring(3, 4).ToInt() + serialKey;
                long c = serialNo1.Substring(8, serialNo1.Length > 12 ? 4 : serialNo1.Length - 8).ToInt() + serialKey;
                long d = (b + c + 5) * (b + c + 5);
                // Adding the suffix key makes the digits of e depend on the suffix, so the same
                // base serial with another suffix expects a different code.
                d = d + 333 + decodeKey;
                string e = d.ToString().PadLeft(11, '0');
                e = new string(e.Reverse().ToArray());

                // 密码2 从序列号里面获取
                string pass2 = serialNo1.Substring(5, 1) + serialNo1.Substring(7, 1) + serialNo1.Substring(9, 1);
                pass2 = new string(pass2.Reverse().ToArray());

                string pass11 = pass2 + pass23 + e.Substring(0, 3) + pass24 + e.Substring(3, e.Length - 3);
                if (pass22 != "0")
                    pass11 = pass11 + pass22;
                // The expected code ends with the four suffix characters themselves.
                pass11 = pass11 + pass1;

                if (!pass11.Equals(rigeterNo))
                    return false;

            }
            catch (Exception e)
            {
                // Errors are only logged; the caller sees false, the same as for a mismatch.
                LogHelper.WriteLog("错误", "验证序列号注册码出错：" + e.ToString());
                return false;
            }
            return true;
        }


        ///<summary>
        /// 查询涉及到的服务是否创建好，以免，查询到不全的数据
        ///</summary>
        ///<param name="timeout"> 超时时间 </param>
        ///<returns> true 全部服务准备完毕，false,尚且有服务没有准备完全 </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool WaitingServiceDependsRun(long timeout)
        {
            IEnumerable<ServiceController> qurs;
            ServiceController svc;
            string strMsg;
            bool result;
            try
            {
                // One stopwatch covers every service, so timeout is a total budget in
                // milliseconds, not a per-service wait.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                ServiceController[] services = ServiceController.GetServices();
                if (services != null)
                {
                    // _serviceDepends maps service names to the text used in log messages; an
                    // empty map yields true at once.
                    foreach (string svcName in _serviceDepends.Keys)
                    {
                        qurs = from s in services where s.ServiceName == svcName select s;

                        // A service that is not installed ends the whole check with false after a
                        // one-second pause, without looking at the remaining services.
                        if (qurs == null || qurs.Count() <= 0)
                        {
                            strMsg = $" 没有安装 服务  [{_serviceDepends[svcName]}] ";
                            LogHelper.WriteLog("信息", strMsg);
                            System.Threading.Thread.Sleep(1000);
                            result = false;
                            return result;
                        }

                        svc = qurs.First();
                        // Already-running services pass without sleeping. Otherwise the status is
                        // polled every 200 ms, and Refresh is needed because a ServiceController
                        // caches its Status.
                        while (svc.Status != ServiceControllerStatus.Running)
                        {
                            System.Threading.Thread.Sleep(200);
                            svc.Refresh();
                            // The timeout is only checked after a sleep, so the actual wait can
                            // exceed it by up to one poll interval.
                            if (stopwatch.ElapsedMilliseconds > timeout)
                            {
                                strMsg = $" 服务 [{_serviceDepends[svcName]}] 不能启动 ";
                                LogHelper.WriteLog("信息", strMsg);
                                result = false;
                                return result;
                            }
                        }
                    }
                }
                result = true;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("信息", $"检查服务服务器状态：--{e.ToString()}");
                result = false;
            }
            return result;
        }

        /// <summary>
        ///  保存支付宝分期设置
        /// </summary>
        /// <param name="paras"> 要保存的数据 </param>
        /// <returns> 保存的结果 </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public W82RetMsg SaveAlipayFQSetting(Dictionary<string, string> paras)
        {
            // The transaction is opened only after the SQL is built, so failures during building
            // need no rollback.
            MSSqlDbExecutor dbHelper = this.GetDBHelper();

            IDbTransaction dbtrans = null;
            IDbConnection dbConn = null;

            try
            {

                StringBuilder sqlBuilder = new StringBuilder();
                List<IDbDataParameter> sqlParams = new List<IDbDataParameter>();
                int index = 0;

                // Each key gets one UPDATE with numbered parameter names (@Code0/@Expand70,
                // @Code1/@Expand71, ...), so all statements can run as a single batch without name
                // clashes.
                foreach (var key in paras.Keys)
                {
                    string codeParam = "@Code" + index;
                    string valueParam = "@Expand7" + index;
                    index++;

                    // Bubi and QianMi update their payment tables; other products update
                    // SYS_KindInfo by Code alone, without the Tablename = 'PayFlow' filter that
                    // the read uses.
                    switch (_MiddleWareArgs.Product.ProductType)
                   {

                        case ProductType.Bubi:
                        {
                                sqlBuilder.Append($" UPDATE [dbo].[BIZ_OrderPayChannel] SET [Expand7] = {valueParam} WHERE [Code] ={codeParam}");
                                break;
                        }
                        case ProductType.QianMi:
                        {
                                sqlBuilder.Append($" UPDATE [dbo].[EC_PaymentSet] SET [Expand7] = {valueParam} WHERE [Code] ={codeParam}");
                                break;
                        }
                        default:
                        {
                                sqlBuilder.Append($" UPDATE SYS_KindInfo SET Expand7 = {valueParam} WHERE Code={codeParam} ");
                                break;
                        }


                    }

                    sqlParams.Add(new SqlParameter(codeParam, key));
                    // A null value is stored as an empty string; a code with no matching row
                    // updates nothing and raises no error.
                    sqlParams.Add(new SqlParameter(valueParam, paras[key] ?? string.Empty));
                }

                dbtrans = dbHelper.GetTransaction();
                // The connection is captured here so the finally block can still release it after
                // Commit or Rollback.
                dbConn = dbtrans.Connection;

                dbHelper.ExecuteNonQuery(dbtrans, sqlBuilder.ToString(), sqlParams.ToArray());
                dbtrans.Commit();
                return new W82RetMsg
                {
                    State = true,
                    Msg = " 支付宝 花呗分期设置保存成功 "
                };
            }
            catch (Exception e)
            {
                // 回滚事务操作
                try
                {
                    // Rollback errors are swallowed so the original exception text is what reaches
                    // the caller.
                    if (dbtrans != null)
                        dbtrans.Rollback();
                }
                catch
                {
                    // no operation
                }

                try
                {
                    if (dbtrans != null)
                        dbtrans.Rollback();
                }
                catch
                {
                    // no operation
                }

                return new W82RetMsg
                {
                    State = false,
                    Msg = " 保存支付宝分期设置出错:" + e.ToString()
                };
            }
            finally
            {
                // This runs on success and on failure; dbConn and dbtrans are still null if the
                // failure came before GetTransaction.
                DestroyTrans(dbConn, dbtrans);
            }
        }

        /// <summary>
        /// 查询支付宝相关的配置
        /// </summary>
        /// <param name="paras"> 出参，查询出来的数据 </param>
        /// <returns> 响应的结果 </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Ixdenex.MiddleWare.Models.W82RetMsg GetAlipayFQSetting(ref Dictionary<string, string> paras)
        {
            try
            {
                var dbHelper = this.GetDBHelper();
                string sql = string.Empty;
                // Each product reads the same four codes from the table that SaveAlipayFQSetting
                // writes for that product.
                switch (_MiddleWareArgs.Product.ProductType)
                {
                    case ProductType.Bubi:
                        sql = " SELECT [Code],[Expand7] FROM [dbo].[BIZ_OrderPayChannel] WHERE [Code] IN ('AliPay-FQ-3','AliPay-FQ-6','AliPay-FQ-9','AliPay-FQ-12') ";

                        break;
                    case ProductType.QianMi:
                        sql = " SELECT [Code],[Expand7] FROM [dbo].[EC_PaymentSet] WHERE [Code] IN ('AliPay-FQ-3','AliPay-FQ-6','AliPay-FQ-9','AliPay-FQ-12') ";
                        break;
                    default:
                        sql = " SELECT Code,Expand7  FROM SYS_KindInfo WHERE Tablename = 'PayFlow'  AND  Code IN ('AliPay-FQ-3','AliPay-FQ-6','AliPay-FQ-9','AliPay-FQ-12') ";
                        break;
                }

                // The caller's dictionary is cleared and refilled in place; codes absent from the
                // table are simply missing from it.
                paras.Clear();
                // 获取  支付宝 花呗分期的配置信息
                using (IDataReader reader = (IDataReader)dbHelper.ExecuteReader(sql.ToString(), null))
                {

                    while (reader.Read())
                    {
                        // Codes and values are trimmed. A duplicate code makes Add throw, which
                        // ends the read with State false and the dictionary partly filled.
                        paras.Add(reader[0].ToString().Trim(), reader[1].ToString().Trim());
                    }
                }

                return new W82RetMsg
                {
                    State = true,
                    Msg = " 支付宝分期支付配置读取成功 "
                };
            }

            catch (Exception e)
            {
                // The error text includes the full exception, stack trace included, for the caller
                // to show or log.
                return new W82RetMsg
                {
                    State = false,
                    Msg = " 读取支付相配置出错：" + e.ToString()
                };

            }
        }
    }
}
