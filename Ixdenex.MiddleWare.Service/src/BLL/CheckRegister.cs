/*
 * Works out at startup which features and how many concurrent terminals this middleware service
 * may serve, then tracks the terminals that use it. The static constructor reads the product
 * serial and register numbers, checks them, and turns a 16-character flag string into RightsInfo
 * switches and a license count; if every check fails, it falls back to a decrypted extension
 * record. ApplyUsersMiddleWare admits terminals against that count, ClearTestUser removes one, and
 * a background thread runs CheckUsersNum every ten minutes to drop idle ones. All three lock the
 * same UsersDic dictionary, and all later calls depend on the values the constructor sets.
 */
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 注册检查类
    /// </summary>
    public partial class CheckRegister
    {
        /// <summary>
        /// Online terminals keyed by "branch terminal" with spaces removed from both parts; the
        /// dictionary itself is the lock object for every method that reads or changes it.
        /// </summary>
        private static Dictionary<string, OnlineInfo> UsersDic;
        public static RightsInfo UserRights;
        public static RightsInfo OpenRights;
        /// <summary>
        /// Maximum number of distinct terminals admitted at once; zero makes ApplyUsersMiddleWare
        /// refuse every caller, and it stays zero if the constructor throws before assigning it.
        /// </summary>
        public static int licenseCount;
        /// <summary>
        /// 软件狗是否是体验版本
        /// </summary>
        static bool IsSystemTrial;
        /// <summary>
        /// The 16-character flag string finally used for UserRights, or a fixed default string when
        /// it contains no '1'.
        /// </summary>
        public static string _RightsStr;
        public static string _serialNo;//旧的序列号
        public static string _MainSerialNo;//新的序列号
        public const string IxdenexOcsURL = "http://license.example:8010/MiddleWareOtherAction/GetMiddleWareOtherAction?serial_no=";
        static CheckUsers cks;
        /// <summary>
        /// 检查是否注册
        /// </summary>
        static CheckRegister()
        {
            UsersDic = new Dictionary<string, OnlineInfo>();
            UserRights = new RightsInfo();
            OpenRights = new RightsInfo();
            try
            {
                string b = "";
                // The option is a string of '0'/'1' flags read by position; for example "101" pads
                // to "0000000000000101", which turns on only UMPay (index 13) and YunPay (index
                // 15). Characters past the sixteenth are never read.
                string c = GlobalHelper._Global.GetSysOptionValue("MW-MD-RIGHT", "").ToLower();
                if (!string.IsNullOrEmpty(c))
                {
                    c = c.PadLeft(16, '0');
                    OpenRights.CoinPurses = (c.Substring(0, 1) == "1" ? true : false);
                    OpenRights.Sweepstake = (c.Substring(1, 1) == "1" ? true : false);
                    OpenRights.IntegralPay = (c.Substring(2, 1) == "1" ? true : false);
                    OpenRights.SaveCardPay = (c.Substring(3, 1) == "1" ? true : false);
                    OpenRights.SendSms = (c.Substring(4, 1) == "1" ? true : false);
                    OpenRights.ZYESale = (c.Substring(5, 1) == "1" ? true : false);
                    OpenRights.Alipay = (c.Substring(6, 1) == "1" ? true : false);
                    OpenRights.WechatPay = (c.Substring(7, 1) == "1" ? true : false);
                    OpenRights.LJEVip = (c.Substring(8, 1) == "1" ? true : false);
                    OpenRights.Other = (c.Substring(9, 1) == "1" ? true : false);
                    OpenRights.NewWechatPay = (c.Substring(10, 1) == "1" ? true : false);
                    OpenRights.BestPay = (c.Substring(11, 1) == "1" ? true : false);
                    OpenRights.NaHuanSuan = (c.Substring(12, 1) == "1" ? true : false);
                    OpenRights.UMPay = (c.Substring(13, 1) == "1" ? true : false);
                    OpenRights.OkPay = (c.Substring(14, 1) == "1" ? true : false);
                    OpenRights.YunPay = (c.Substring(15, 1) == "1" ? true : false);
                }
                // These three payment switches end up on whatever the option says.
                OpenRights.WechatPay = true;
                OpenRights.Alipay = true;
                OpenRights.NewWechatPay = true;

                _MainSerialNo = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
                string registerNo = ProductUtility.GetProductRegisterNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
                string type = "";
                CheckRegistionResult1 result;
                // With no serial or register number the product runs as a trial, and every one of
                // the 16 user rights is switched on.
                if (string.IsNullOrEmpty(_MainSerialNo) || string.IsNullOrEmpty(registerNo))
                {
                    CheckRegistionResult1 ret = default(CheckRegistionResult1);
                    ret.IsSystemTrial = true;
                    ret.IsRegistion = false;
                    result = ret;
                    b = "1111111111111111";
                }
                else
                {
                    // The value-added product is looked up with the code "01", and its serial and
                    // register numbers are checked as a pair.
                    _serialNo = ProductUtility.ValueAddSoftGetSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType, "01");
                    type = ProductUtility.ValueAddSoftGetRegisterNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType, "01");
                    result = ProductUtility.ValueAddSoftCheckRegistion1(_serialNo, type);
                    // If the option is missing, the current time is the default, so the age
                    // computed below is about zero and the registration is kept.
                    string lastDate = GlobalHelper._Global.GetSysOptionValue("MW-MD-RIGHT-DATE", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    if (result.IsRegistion)
                    {
                        // A registration is kept only if the rights date is at most 20 days old;
                        // at 25 days, for example, the result is cleared, and the final branch
                        // below then tries the extension record.
                        if (string.IsNullOrEmpty(lastDate) || (DateTime.Now - DateTime.Parse(lastDate)).TotalDays > 20)
                        {
                            result.IsSystemTrial = false;
                            result.IsRegistion = false;
                            result.LicenseCount = 0;
                        }
                        else
                        {
                            // When registered, the user rights come from the same stored flag
                            // string as OpenRights.
                            b = GlobalHelper._Global.GetSysOptionValue("MW-MD-RIGHT", "").ToLower();
                        }
                    }
                    else if (!string.IsNullOrEmpty(_serialNo) && !string.IsNullOrEmpty(type))
                    {
                        // Fallback check on the serial joined to the last four characters of the
                        // register number; licenseCount is filled by reference. A register number
                        // shorter than four characters throws here, and the outer catch handles
                        // it.
                        result.IsRegistion = GlobalHelper._Global.CheckSerailRegister(_serialNo + "-" + type.Substring(type.Length - 4, 4), type, ref licenseCount);
                        result.LicenseCount = licenseCount;
                        // The last four register characters are read as hex and written in binary,
                        // so "C0A1" becomes 49313 and then "1100000010100001", turning on
                        // CoinPurses and Sweepstake first. Short results such as "11111111" from
                        // "00FF" are left-padded below.
                        b = Convert.ToString(Convert.ToInt32(type.Substring(type.Length - 4, 4), 16), 2);
                    }
                }

                // Padding to 16 places the flags at the right-hand indices, so a shorter binary
                // string switches on only the later rights.
                b = b.PadLeft(16, '0');
                if (!string.IsNullOrEmpty(b))
                {
                    UserRights.CoinPurses = (b.Substring(0, 1) == "1" ? true : false);
                    UserRights.Sweepstake = (b.Substring(1, 1) == "1" ? true : false);
                    UserRights.IntegralPay = (b.Substring(2, 1) == "1" ? true : false);
                    UserRights.SaveCardPay = (b.Substring(3, 1) == "1" ? true : false);
                    UserRights.SendSms = (b.Substring(4, 1) == "1" ? true : false);
                    UserRights.ZYESale = (b.Substring(5, 1) == "1" ? true : false);
                    UserRights.Alipay = (b.Substring(6, 1) == "1" ? true : false);
                    UserRights.WechatPay = (b.Substring(7, 1) == "1" ? true : false);
                    UserRights.LJEVip = (b.Substring(8, 1) == "1" ? true : false);
                    UserRights.Other = (b.Substring(9, 1) == "1" ? true : false);
                    UserRights.NewWechatPay = (b.Substring(10, 1) == "1" ? true : false);
                    UserRights.BestPay = (b.Substring(11, 1) == "1" ? true : false);
                    UserRights.NaHuanSuan = (b.Substring(12, 1) == "1" ? true : false);
                    UserRights.UMPay = (b.Substring(13, 1) == "1" ? true : false);
                    UserRights.OkPay = (b.Substring(14, 1) == "1" ? true : false);
                    UserRights.YunPay = (b.Substring(15, 1) == "1" ? true : false);
                }
                // The license count is chosen in order: a registered count wins, then a trial gets
                // 1000, then a valid extension record gives its count and marks the system as a
                // trial, and otherwise the count is zero.
                IsSystemTrial = result.IsSystemTrial;
                if (result.IsRegistion)
                {
                    licenseCount = result.LicenseCount;
                }
                else if (result.IsSystemTrial)
                {
                    licenseCount = 1000;
                }
                else
                {
                    SoftDelayInfo delay = CheckSoftDelayInfo(ProductUtility.ValueAddSoftGetExpireData(GlobalHelper._Global.GetDBHelper(), "01"));
                    if (delay != null)
                    {
                        licenseCount = delay.LicenseCount;
                        IsSystemTrial = true;
                    }
                    else
                    {
                        licenseCount = 0;
                    }
                }
                _RightsStr = b.Contains("1") ? b : "0000000050000000";

                // The monitoring thread starts only when initialization reaches this point; any
                // earlier exception skips it and leaves the default rights and count.
                Thread d = (new Thread(ThreadCheckUsers));
                d.Start();
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("服務初始化", "初始化出错:" + ex.ToString());
            }
        }
        /// <summary>
        /// 获取当前连接数
        /// </summary>
        /// <returns></returns>
        public static List<OnlineInfo> GetOnLineInfo()
        {
            // Returns a snapshot list taken without the lock.
            return UsersDic.Values.ToList();
        }
        /// <summary>
        /// 检查延期的数据
        /// </summary>
        /// <param name="encryptedData"></param>
        /// <returns></returns>
        public static SoftDelayInfo CheckSoftDelayInfo(string encryptedData)
        {
            // Returns null when there is no record to check, so the caller falls through to a
            // license count of zero.
            if (string.IsNullOrEmpty(encryptedData))
            {
                return null;
            }
            // After decryption, index 0 is the customer name, index 1 the print title and index 3
            // the limit date; a shorter array throws, and the catch turns that into null.
            string[] cols = Tiger.Utility.Encyption.RSADecryptData(encryptedData);
            SoftDelayInfo info = new SoftDelayInfo();
            try
            {
                info.CustomerName = cols[0].TrimEnd(new char[] { });
                info.PosPrintTitle = cols[1].TrimEnd(new char[] { });
                info.LicenseCount = 1000;
                DateTime limitedDate = new DateTime(2000, 1, 1);
                // If parsing fails, TryParse sets limitedDate to DateTime.MinValue, which is
                // earlier than today, so the record is rejected.
                DateTime.TryParse(cols[3], out limitedDate);
                if (limitedDate < DateTime.Now.Date)
                    return null;
                DateTime date = DateTime.Now.Date;
                // A record is accepted only if its limit date is from today to 30 days ahead; a
                // date 10 days ahead is accepted, while one 45 days ahead or yesterday returns
                // null.
                if (date.AddDays(30) < limitedDate)
                    return null;
                info.LimitedDate = limitedDate;
                return info;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 定时检查在线用户
        /// </summary>
        private static void ThreadCheckUsers()
        {
            try
            {
                while (true)
                {
                    // The delegate is created once and reused; each pass starts CheckUsersNum
                    // asynchronously, so a slow cleanup does not delay the ten-minute sleep.
                    if (cks == null)
                    {
                        cks = new CheckUsers(CheckUsersNum);
                    }
                    cks.BeginInvoke(null, null);
                    Thread.Sleep(10 * 60 * 1000);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 检查办公人数
        /// </summary>
        public static void CheckUsersNum()
        {
            List<string> outdata;

            // Locking the shared dictionary keeps admissions and removals from running during the
            // sweep.
            Dictionary<string, OnlineInfo> _users = UsersDic;
            lock (_users)
            {
                outdata = new List<string>();
                // Idle keys are collected first and removed afterwards, because removing from a
                // Dictionary while enumerating it throws. A terminal idle more than 3 hours frees
                // its slot.
                foreach (string key in UsersDic.Keys)
                {
                    TimeSpan ts = DateTime.Now - UsersDic[key].EndUserDate;
                    if (ts.TotalHours > 3)
                    {
                        outdata.Add(key);
                    }
                }
                for (var i = 0; i < outdata.Count; i++)
                {
                    UsersDic.Remove(outdata[i]);
                }
            }
        }
        /// <summary>
        ///清理测试机
        /// </summary>
        /// <param name="branchNo">门店</param>
        /// <param name="terminalNo">机器号</param>
        public static void ClearTestUser(string branchNo, string terminalNo)
        {
            try
            {
                Dictionary<string, OnlineInfo> _users = UsersDic;
                //排它性加锁
                lock (_users)
                {
                    // Builds the key the same way as ApplyUsersMiddleWare, so that "0 1" and "02"
                    // both map to "01 02"; an unknown key does nothing.
                    string key = branchNo.Replace(" ", "") + " " + terminalNo.Replace(" ", "");
                    if (UsersDic.ContainsKey(key))
                    {
                        UsersDic.Remove(key);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 进入使用状态
        /// </summary>
        /// <param name="branchNo">门店</param>
        /// <param name="terminalNo">机器号</param>
        /// <param name="errMsg">提示消息</param>
        /// <returns></returns>
        public static bool ApplyUsersMiddleWare(string branchNo, string terminalNo, ref string errMsg)
        {
            Dictionary<string, OnlineInfo> _users = UsersDic;
            bool ret;

            //排它性加锁
            lock (_users)
            {
                // Zero means no registration, no trial and no valid extension, so no terminal is
                // admitted.
                if (licenseCount == 0)
                {
                    errMsg = "免费版本，不提供后台服务。请购买完整版本";
                    ret = false;
                }
                else
                {
                    try
                    {
                        string key = branchNo.Replace(" ", "") + " " + terminalNo.Replace(" ", "");
                        OnlineInfo info;

                        // A terminal already present is refreshed and admitted even when the count
                        // is full; only new keys count against the limit. For example, with
                        // licenseCount 5 and five entries, a known terminal passes and a sixth is
                        // refused.
                        if (UsersDic.TryGetValue(key, out info))
                        {
                            info.EndUserDate = DateTime.Now;
                            ret = true;
                        }
                        else if (UsersDic.Count >= licenseCount)
                        {
                            errMsg = "超出最大办公数，请购买对应许可证";
                            if (IsSystemTrial)
                            {
                                errMsg = "体验版本超出最大办公数，请购买完整版本";
                            }
                            ret = false;
                        }
                        else
                        {
                            info = new OnlineInfo();
                            info.BranchNo = branchNo;
                            info.TerminalNo = terminalNo;
                            info.EndUserDate = DateTime.Now;
                            UsersDic.Add(key, info);
                            ret = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The returned error text comes from the logging helper's return value.
                        errMsg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ApplyUsersMiddleWare", "出错:" + ex.ToString());
                        ret = false;
                    }

                }
                return ret;
            }
        }


        public static bool GetNewRegisterInfo(string type, out string errMsg)
        {
            bool regist = false;
            errMsg = "";
            // The main serial number set by the constructor is required; without it the check
            // fails at once.
            if (string.IsNullOrEmpty(_MainSerialNo))
            {
                errMsg = "驗證碼為空";
                return false;
            }
            try
            {
                // The query uses the serial without its first three characters, and the response
                // is AES-decrypted and its last character removed before parsing.
                string tmpResult = HttpHelper.GetHttp(IxdenexOcsURL + _MainSerialNo.Substring(3), GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                tmpResult = MD5Helper.AesDecrypt(tmpResult, "AES_KEY_PLACEHOLDER", false);
                tmpResult = tmpResult.Substring(0, tmpResult.Length - 1);//多一个结尾符号 删掉
                // The text after the type code, cut at the next ';', is expected to begin with a
                // 10-character yyyy-MM-dd end date, which EndDate checks.
                int nIndex = tmpResult.IndexOf(type);
                if (nIndex > 0)
                {
                    tmpResult = tmpResult.Substring(nIndex);
                    if (tmpResult.Contains(";"))
                    {
                        tmpResult = tmpResult.Split(';')[0];
                    }
                    regist = EndDate(tmpResult.Substring(type.Length, 10), out errMsg);
                    if (regist)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                return false;
            }
            finally
            {
                // Runs on every exit path, so a failure without a specific message gets the
                // generic authorization-error text.
                if (!regist && errMsg == "")
                {
                    errMsg = "授權碼錯誤或過期";
                }
            }
        }
        private static bool EndDate(object strEndDate, out string errMsg)
        {
            errMsg = "";
            // Fixed-width yyyy-MM-dd strings sort in date order, so an ordinal comparison works
            // like a date comparison; an end date equal to today still passes.
            if (string.CompareOrdinal(DateTime.Now.ToString("yyyy-MM-dd"), (string)strEndDate) > 0)
            {
                errMsg = "日期超过订购截至日";
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
