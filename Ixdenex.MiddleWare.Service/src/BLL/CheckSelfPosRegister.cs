/*
 * Keeps a per-type licence count in SelfPosRegiditNumber and admits online terminals against it.
 * CheckRegedit reads the product serial and register number, checks them online, fills the counts
 * from stored or returned registrations, then sleeps and calls itself again. ApplyUsersMiddleWare
 * compares a terminal's request with that count and records the terminal in UsersDic while holding
 * a lock on it. CheckUsersNum drops terminals whose last request is more than three hours old, and
 * ThreadCheckUsers runs it every ten minutes. CheckUserRegedit checks a register number against a
 * serial by arithmetic and yields the licence count; all state is static and shared by these loops
 * and callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;
using RalriTix.Client.Model.ClientDataModels;
using RalriTix.ClientModels;
using CheckOnlineRegistionResult = Ixdenex.Abstracts.Product.CheckOnlineRegistionResult;

namespace Ixdenex.MiddleWare.Service.BLL
{
   public partial class CheckSelfPosRegister
   {
       /// <summary>
       /// Terminals currently holding a licence, grouped by type. ApplyUsersMiddleWare locks on
       /// this dictionary object while adding or refreshing entries, and CheckUsersNum removes
       /// stale ones.
       /// </summary>
       private static Dictionary<SelfPosType, List<OnlineInfo>> UsersDic;
       //key为type，value为授权总数
       private static Dictionary<SelfPosType, int> SelfPosRegiditNumber;
       /// <summary>
       /// Raised with a null sender from CheckRegedit, and only when the WriteCheckLog system
       /// option is non-empty.
       /// </summary>
       internal static event EventHandler OMCChanged;

       /// <summary>
       /// 授权号对乱象
       /// </summary>
       public static Dictionary<SelfPosType, int> RegisterInfos { get { return SelfPosRegiditNumber; } }
       /// <summary>
       /// 加密锁序列号
       /// </summary>
       public static string Serial;
        /// <summary>
        /// Types whose counts may be overwritten from the newer register lookup, and whose presence
        /// in the counts raises OMCChanged.
        /// </summary>
        private static List<SelfPosType> omcTypes = new List<SelfPosType>()
        {
            SelfPosType.AGRICULTURALMARKE, SelfPosType.INSTOREADVERTISING, SelfPosType.OPERATIONALMONITOR,
        };
       /// <summary>
       /// Created on the first ThreadCheckUsers pass and reused on every later pass.
       /// </summary>
       private static CheckUsers cks;
       private static bool ReGetRegedit;

       /// <summary>
       /// Each pass ends by sleeping and calling itself again: 30 minutes after a successful or
       /// unregistered check, 10 minutes after a failed online check or an exception. Because of
       /// this the call does not return, and it keeps running on whichever thread calls it.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       private static void CheckRegedit(bool isWriteLog = false)
       {
           StringBuilder sqlBuilder = null;
           try
           {
               string mSerial = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
               string regNo = ProductUtility.GetProductRegisterNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
               // A missing serial, a missing register number or a serial of "0" counts as
               // unregistered.
               if (string.IsNullOrEmpty(mSerial) || string.IsNullOrEmpty(regNo) || mSerial.Equals("0"))//表示未注册
               {
                   // Clear comes first because Dictionary.Add throws on a duplicate key. Eight
                   // types get 999. INSTOREADVERTISING and OPERATIONALMONITOR are left out, so
                   // ApplyUsersMiddleWare refuses those types.
                   SelfPosRegiditNumber.Clear();
                   SelfPosRegiditNumber.Add(SelfPosType.OMC, 999);
                   SelfPosRegiditNumber.Add(SelfPosType.SMARTPOS, 999);
                   SelfPosRegiditNumber.Add(SelfPosType.CMC, 999);
                   SelfPosRegiditNumber.Add(SelfPosType.DataCollection, 999);
                   SelfPosRegiditNumber.Add(SelfPosType.Entertainment, 999);
                   SelfPosRegiditNumber.Add(SelfPosType.PRS, 999);
                   SelfPosRegiditNumber.Add(SelfPosType.MTM, 999);
                   SelfPosRegiditNumber.Add(SelfPosType.AGRICULTURALMARKE, 999);
                   // Appending "" turns a null option value into "", so a missing option and an
                   // empty one both suppress the event.
                   if ((GlobalHelper._Global.GetSysOptionValue("WriteCheckLog", "") + "") != "") OMCChanged?.Invoke(null, EventArgs.Empty);
                   Thread.Sleep(1000 * 60 * 30);
                   CheckRegedit();
               }
               else
               {
                   Serial = mSerial;
                   // Fetched on every pass, but its values are only applied further down when
                   // WriteCheckLog is set. The lookup is keyed by SelfPosType.
                   var newResult = NewOcsHelper.GetNewOcsRegister(mSerial, NewOcsHelper.NewOcsProductType.OperationalMonitor, NewOcsHelper.NewOcsProductType.AgriculturalMarke, NewOcsHelper.NewOcsProductType.InStoreAdvertising);
                   ResultInfo registerInfo = Tiger.NewHandler.Tools.RalriTixHelper.GetTigerOnLineRegister(mSerial, 1);
                   if (isWriteLog) Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("查看注册信息", mSerial + "-" + JsonTools.JavaObjectToJson(registerInfo));
                   // A false State skips all count updates and retries after 10 minutes, keeping
                   // the previous counts.
                   if (registerInfo.State)
                   {
                       // When the online check reports success, counts come from the locally
                       // stored rows. Otherwise they come from the company list carried in
                       // registerInfo.Value.
                       if ((registerInfo.Message + "") == "注册成功")
                       {
                           using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader("SELECT RegeditSerialNo, RegeditNo FROM RegeditCompanyInfo", null))
                           {
                               SelfPosRegiditNumber.Clear();
                               while (reader.Read())
                               {
                                   // Dashes are stripped so that the serial has the form
                                   // CheckUserRegedit parses.
                                   string regSerial = reader["RegeditSerialNo"].ToString().Trim().Replace("-", "");
                                   // The decrypted text is a comma-separated list of "Name:value"
                                   // fields. Only the ValidDate and RegeditNo fields are used.
                                   string[] validDates = MD5Helper.DecryptRSA(reader["RegeditNo"].ToString().Trim(), "RSA_KEY_PLACEHOLDER").Split(',');
                                   bool flag = false;
                                   string regedit = "";
                                   for (int i = 0; i < validDates.Length; i++)
                                   {
                                       string info = validDates[i];
                                       // The row is kept if any ValidDate field is later than now.
                                       // An unparsable date throws, which abandons the whole pass
                                       // and moves to the catch block.
                                       if (info.Contains("ValidDate:") && DateTime.Parse(info.Replace("ValidDate:", "")) > DateTime.Now)
                                       {
                                           flag = true;
                                       }
                                       if (info.Contains("RegeditNo:"))
                                       {
                                           regedit = info.Replace("RegeditNo:", "");
                                       }
                                   }
                                   if (!flag)
                                       continue;
                                   // LicenseCount is used whether or not the check result is true.
                                   CheckOnlineRegistionResult result = CheckUserRegedit(regSerial, regedit);
                                   // The key is the serial's first three characters, upper-cased.
                                   // Substring throws on a serial shorter than three characters.
                                   // Two rows that map to the same type make Add throw, which also
                                   // ends the pass in the catch block.
                                   switch (regSerial.Substring(0, 3).ToUpper())
                                   {
                                       case "D09":
                                           SelfPosRegiditNumber.Add(SelfPosType.CMC, result.LicenseCount);
                                           break;
                                       case "fdbfe716":
                                           SelfPosRegiditNumber.Add(SelfPosType.OMC, result.LicenseCount);
                                           break;
                                       case "am":
                                           SelfPosRegiditNumber.Add(SelfPosType.SMARTPOS, result.LicenseCount);
                                           break;
                                       case "dlq":
                                           SelfPosRegiditNumber.Add(SelfPosType.DataCollection, result.LicenseCount);
                                           break;
                                       case "nwr":
                                           SelfPosRegiditNumber.Add(SelfPosType.Entertainment, result.LicenseCount);
                                           break;
                                       case "smm":
                                           SelfPosRegiditNumber.Add(SelfPosType.PRS, result.LicenseCount);
                                           break;
                                       case "acc":
                                           SelfPosRegiditNumber.Add(SelfPosType.MTM, result.LicenseCount);
                                           break;
                                       case "ca08530e":
                                           SelfPosRegiditNumber.Add(SelfPosType.AGRICULTURALMARKE, result.LicenseCount);
                                           break;
                                       default:
                                           break;
                                   }
                               }
                           }
                       }
                       else
                       {
                           // The as cast yields null when Value is not this list type, and the
                           // existing counts are then left as they are.
                           List<RegeditCompanyInfo> companyInfos = registerInfo.Value as List<RegeditCompanyInfo>;
                           if (companyInfos != null)
                           {
                               SelfPosRegiditNumber.Clear();
                               sqlBuilder = new StringBuilder();
                               foreach (RegeditCompanyInfo companyInfo in companyInfos)
                               {
                                   CheckOnlineRegistionResult result = CheckUserRegedit(companyInfo.RegeditSerialNo, companyInfo.RegeditNo);
                                   // An entry is kept only if its register number decodes to
                                   // exactly RegeditNumber and ValidDate is still in the future.
                                   // For example, a decoded count of 5 against a RegeditNumber of
                                   // 6 is skipped.
                                   if (result.LicenseCount != companyInfo.RegeditNumber || !(companyInfo.ValidDate > DateTime.Now))
                                       continue;
                                   // Single quotes are doubled because the values are placed
                                   // inside SQL string literals.
                                   string safeSerial = (companyInfo.RegeditSerialNo + "").Replace("'", "''");
                                   // Each kept serial's stored row is replaced. OffLineValidDate
                                   // is saved as RegeditNo, which is the column the success branch
                                   // later decrypts.
                                   sqlBuilder.Append("DELETE FROM RegeditCompanyInfo WHERE RegeditSerialNo='" + safeSerial + "';");
                                   sqlBuilder.Append(string.Format("INSERT INTO RegeditCompanyInfo(RegeditSerialNo,RegeditNo) VALUES('{0}','{1}');", safeSerial, (companyInfo.OffLineValidDate + "").Replace("'", "''")));
                                   // This branch takes its counts from RegeditNumber, not from the
                                   // decoded result.
                                   switch (companyInfo.RegeditSerialNo.Substring(0, 3).ToUpper())
                                   {
                                       case "D09":
                                           SelfPosRegiditNumber.Add(SelfPosType.CMC, companyInfo.RegeditNumber);
                                           break;
                                       case "fdbfe716":
                                           SelfPosRegiditNumber.Add(SelfPosType.OMC, companyInfo.RegeditNumber);
                                           break;
                                       case "am":
                                           SelfPosRegiditNumber.Add(SelfPosType.SMARTPOS, companyInfo.RegeditNumber);
                                           break;
                                       case "dlq":
                                           SelfPosRegiditNumber.Add(SelfPosType.DataCollection, companyInfo.RegeditNumber);
                                           break;
                                       case "nwr":
                                           SelfPosRegiditNumber.Add(SelfPosType.Entertainment, companyInfo.RegeditNumber);
                                           break;
                                       case "smm":
                                           SelfPosRegiditNumber.Add(SelfPosType.PRS, companyInfo.RegeditNumber);
                                           break;
                                       case "acc":
                                           SelfPosRegiditNumber.Add(SelfPosType.MTM, companyInfo.RegeditNumber);
                                           break;
                                       case "ca08530e":
                                           SelfPosRegiditNumber.Add(SelfPosType.AGRICULTURALMARKE, companyInfo.RegeditNumber);
                                           break;
                                       default:
                                           break;
                                   }
                               }
                               // All the delete and insert statements run as one batch, and only
                               // when at least one entry was kept.
                               if (sqlBuilder.Length > 0)
                                   GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sqlBuilder.ToString(), null);
                           }
                       }
                       if ((GlobalHelper._Global.GetSysOptionValue("WriteCheckLog", "") + "") != "")
                       {
                           // For each type in omcTypes that is present in the newer lookup, the
                           // lookup's value replaces or adds the count.
                           if (newResult != null && newResult.Count > 0 && newResult.Keys.Any(t => omcTypes.Contains(t)))
                           {
                               omcTypes.ForEach(t => {
                                   int value;
                                   if (newResult.TryGetValue(t, out value))
                                   {
                                       if (SelfPosRegiditNumber.ContainsKey(t))
                                           SelfPosRegiditNumber[t] = value;
                                       else
                                           SelfPosRegiditNumber.Add(t, value);
                                   }
                               });
                           }
                           if (SelfPosRegiditNumber.Any(t => omcTypes.Contains(t.Key)))
                           {
                               OMCChanged?.Invoke(null, EventArgs.Empty);
                           }
                       }
                       // Counts stay as set until the next pass, 30 minutes later.
                       Thread.Sleep(1000 * 60 * 30);
                       CheckRegedit();
                   }
                   else
                   {
                       Thread.Sleep(1000 * 60 * 10);
                       CheckRegedit();
                   }
               }
           }
           catch (Exception e)
           {
               // The pending SQL batch, if one was started, is logged with the exception, so the
               // log shows what was about to be written.
               string msgInfo = "";
               if (sqlBuilder != null)
                   msgInfo = sqlBuilder.ToString();
               Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("后台检查授权信息", string.Format("{0}{1}堆栈信息:{2}", e, Environment.NewLine, msgInfo));
               Thread.Sleep(1000 * 60 * 10);
               CheckRegedit();
           }
       }

       /// <summary>
       /// BeginInvoke runs CheckUsersNum asynchronously and is not awaited. The method then sleeps
       /// for ten minutes and calls itself, so the loop occupies its thread for as long as that
       /// thread runs.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       private static void ThreadCheckUsers()//纠正定时器
       {
           if (cks == null)
               cks = new CheckUsers(CheckUsersNum);
           cks.BeginInvoke(null, null);
           Thread.Sleep(10 * 60 * 1000);
           ThreadCheckUsers();
       }

       [MethodImpl(MethodImplOptions.NoInlining)]
       public CheckSelfPosRegister()
       {
       }
       /// <summary>
       /// Embedded fields are taken from fixed positions: characters 2–5 hold the licence count and
       /// 8–9, 12–13 and 16–17 hold three two-digit numbers. The register number must be at least
       /// 18 characters long.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       /// <summary>
       /// 权限验证 
       /// </summary>
       /// <param name="serial">加密锁序列号</param>
       /// <param name="regedit">授权号</param>
       /// <returns></returns>
       public static CheckOnlineRegistionResult CheckUserRegedit(string serial, string regedit)
       {
           CheckOnlineRegistionResult result;
           try
           {
               var num = 0;
               string registerDateNum = regedit.Substring(8, 2);
               string registerAuth = regedit.Substring(12, 2);
               string techDate = regedit.Substring(16, 2);
               num = int.Parse(regedit.Substring(2, 4));
               // Each removal shifts later positions left, so the four calls drop exactly those
               // embedded fields. For example, original positions 8–9 become 4–5 once the four
               // count digits are gone, and original 12–13 become 6–7 after the next removal.
               regedit = regedit.Remove(2, 4).Remove(4, 2).Remove(6, 2).Remove(8, 2);
               // The remaining digits, minus terms built from the serial and the embedded fields,
               // must equal the serial without its first character. The serial must therefore be
               // numeric after that character.
               long value = long.Parse(regedit) - 123456789L - long.Parse(serial.Substring(serial.Length - 5, 5)) * long.Parse(techDate + registerAuth + registerDateNum) - num * 1000000 - num * long.Parse(serial.Substring(1, serial.Length - 1)) - long.Parse(registerDateNum + registerAuth + techDate);
               // The parsed date is discarded. The call only throws when the three embedded
               // numbers, joined with dashes, do not form a date, which sends the check to the
               // catch block.
               DateTime.Parse(int.Parse(registerDateNum) + "-" + int.Parse(registerAuth) + "-" + int.Parse(techDate));
               if (value == long.Parse(serial.Substring(1, serial.Length - 1)))
               {
                   result = new CheckOnlineRegistionResult();
                   result.CheckResult = true;
                   result.LicenseCount = num;
               }
               else
               {
                   result = new CheckOnlineRegistionResult();
                   result.CheckResult = false;
               }
           }
           catch (System.Exception ex)
           {
               // Any parse, range or format failure returns a new result with neither CheckResult
               // nor LicenseCount assigned.
               result = new CheckOnlineRegistionResult();
           }
           return result;
       }

       /// <summary>
       /// Stale terminals are collected first and removed in a second loop, because removing items
       /// from a List while a foreach runs over it throws InvalidOperationException.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static void CheckUsersNum()
       {
           try
           {
               //保存在线用户分组
               //将在线时间大于3小时的用户踢下
               Dictionary<SelfPosType, List<string>> dic = new Dictionary<SelfPosType, List<string>>();
               foreach (SelfPosType type in UsersDic.Keys)
               {
                   if (!dic.ContainsKey(type))
                   {
                       dic.Add(type, new List<string>());
                   }
                   foreach (OnlineInfo info in UsersDic[type])
                   {
                       // EndUserDate is refreshed on every successful ApplyUsersMiddleWare call,
                       // so only terminals silent for over three hours are dropped.
                       if ((System.DateTime.Now - info.EndUserDate).TotalHours > 3)
                       {
                            dic[type].Add(info.BranchNo + "_" + info.TerminalNo);
                        }
                   }
               }
               foreach (SelfPosType type in dic.Keys)
               {
                   foreach (string value in dic[type])
                   {
                       // The key is split back into branch and terminal. RemoveAll removes every
                       // entry matching that pair.
                       UsersDic[type].RemoveAll(t => t.BranchNo == value.Split('_')[0] && t.TerminalNo == value.Split('_')[1]);
                   }
               }
           }
           catch (System.Exception ex)
           {
               //纠正定时器失败不写入日志信息
           }
       }

       /// <summary> 
       /// 申请在线用户的授权 
       /// </summary>
       /// <param name="type">授权模块</param>
       /// <param name="branchNo">分公司编号</param>
       /// <param name="terminalNo">位置号</param>
       /// <param name="errMsg">错误信息</param>
       /// <returns></returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
       public static bool ApplyUsersMiddleWare(SelfPosType type, string branchNo, string terminalNo, ref string errMsg)
       {
           // The lock is taken on the dictionary object itself, and the finally block releases it
           // on every return path, including the early ones.
           Dictionary<SelfPosType, List<OnlineInfo>> dic = UsersDic;
           Monitor.Enter(dic);

           try
           {
               int count = 0;
               // An absent type or a zero count refuses the request. Each refusal also starts a
               // new thread that runs CheckRegedit with logging on; that thread keeps looping
               // after its first refresh.
               if (!(SelfPosRegiditNumber.TryGetValue(type, out count)) || count == 0)
               {
                   new Thread(new ThreadStart(() =>
                   {
                       CheckSelfPosRegister.ReGetRegedit = true;
                       CheckSelfPosRegister.CheckRegedit(true);
                   })).Start();
                   errMsg = "没有授权，请通知IT人员扫描二维码购买授权！";
                   return false;
               }
               try
               {
                   string onlineKey = branchNo.Replace("_", "") + "_" + terminalNo.Replace("_", "");
                   OnlineInfo old;

                   if (!UsersDic.ContainsKey(type))
                   {
                       UsersDic.Add(type, new List<OnlineInfo>());
                   }
                   // A terminal is identified by its exact branchNo and terminalNo pair. Only a
                   // new pair counts against the limit: with a count of 2 and two terminals
                   // online, a third is refused, while either of the first two may re-apply
                   // successfully.
                   if (!UsersDic[type].Exists(t => t.BranchNo == branchNo && t.TerminalNo == terminalNo))
                   {
                       if (UsersDic[type].Count >= count)
                       {
                           errMsg = "已达到最大授权数";
                           return false;
                       }
                       OnlineInfo info = new OnlineInfo();
                       info.BranchNo = branchNo;
                       info.TerminalNo = terminalNo;
                       info.EndUserDate = System.DateTime.Now;
                       UsersDic[type].Add(info);
                   }
                   else if ((old = UsersDic[type].FirstOrDefault(t=>t.BranchNo == branchNo && t.TerminalNo == terminalNo)) != null)
                   {
                       old.EndUserDate = System.DateTime.Now;
                   }
                   return true;
               }
               catch (System.Exception ex)
               {
                   // The message returned to the caller is the log writer's return value turned
                   // into a string.
                   errMsg = (Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("申请在线用户授权失败", "错误描述：" + ex.ToString())) + "";
                   return false;
               }
           }
           finally
           {
               Monitor.Exit(dic);
           }
       }
   }
}
