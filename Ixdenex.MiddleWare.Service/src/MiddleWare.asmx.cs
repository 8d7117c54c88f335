/*
 * Partial service class whose operations are exposed over both ASMX (routed by SOAP action) and
 * WCF, where each call gets a fresh instance under PerCall. Every instance first makes sure the
 * database exists and runs an RSA self-test. UpdateDataBase brings the schema up to date in three
 * stages (plain SQL scripts, then stored procedures, then functions), skipping entries at or below
 * the stored sys_version and saving the highest applied version at the end. Public operations
 * first check GlobalHelper.MustUpGrade; the payment calls also check registration and StopRights
 * before handing off to Handler.LQBHandler.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.Services;
using System.ServiceModel.Activation;
using System.ServiceModel.Configuration;
using System.Data;
using System.Management;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;
using Tiger.Utility;
using Tiger.Utility.DBUpdate;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.NewHandler;
using Handler = Tiger.NewHandler.Handler;

using System.Runtime.InteropServices;

namespace Ixdenex.MiddleWare.Service
{
    [System.Web.Services.Protocols.SoapRpcService(RoutingStyle = System.Web.Services.Protocols.SoapServiceRoutingStyle.SoapAction)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall
       , ConcurrencyMode = ConcurrencyMode.Multiple
       , IncludeExceptionDetailInFaults = true
       , UseSynchronizationContext = false)]
    [WCF_ExceptionBehaviour(typeof(WCF_ExceptionHandler))]
    [ServiceThrottling(999999, 999999, 999999)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class MiddleWareBase : IMiddleWare
    {
        /// <summary>
        /// Static, so these flags are shared by all per-call instances in the process rather than
        /// reset on each request.
        /// </summary>
        static bool tobpInitFlag = false;
        static bool hasHiboos;
        static bool hasMeituan;
        static bool hasEle;
        static bool hasSingleTOBPPlatform;


        #region 加密卡专用
        /// <summary>
        /// pbData is marshalled [In, Out], so the native call writes its result back into the
        /// caller's array in place.
        /// </summary>
        [DllImport("HAIDEBTN.DLL", EntryPoint = "RSAEncryptData")]
        public static extern long RSAEncryptData(byte[] pbPubKey, [In, Out] byte[] pbData);

        [DllImport("HAIDEBTN.DLL", EntryPoint = "RSADecryptData")]
        public static extern long RSADecryptData(byte[] pbPriKey, [In, Out] byte[] pbData);
        #endregion


        #region 构造函数
        /// <summary>
        /// Because the service is PerCall, this constructor runs on every request, repeating the
        /// database check and RSA test each time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MiddleWareBase()
        {
            MakeSureDBExisted();
            RsaHelper.TestRsa(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Test()
        {
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateDataBase()
        {
            return true;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateDataBase()
        {
            // Passes attempt number 1 explicitly, which allows one retry on failure.
            return UpdateDataBase(1);
        }

        /// <summary>
        /// number is the attempt count: 1 allows one retry after a failed stage, and any other
        /// value logs the failure and returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateDataBase(int number = 1)
        {
            // A failed connection test is logged and followed by a 5-second wait, but the update
            // still goes ahead.
            if (!GlobalHelper._Global.GetDBHelper().TestConnection())
            {
                GlobalHelper.Logger.SaveLog("UpdateDataBase", "库未更新，不能连接");
                System.Threading.Thread.Sleep(5000);
            }
            // int.Parse throws on a stored sys_version that is not an integer. A missing option
            // falls back to "0", so every definition with a version above 0 counts as pending.
            int zjj_upgrade = int.Parse(GlobalHelper._Global.GetSysOptionValue("sys_version", "0"));
            int DbMaxVersion = zjj_upgrade;
            string Message;

            // Removes already-applied scripts from the shared singleton list, so the list keeps
            // only pending ones. Example: sys_version 5 with script versions 3, 6 and 8 leaves 6
            // and 8 to run.
            Ixdenex.MiddleWare.Service.DBUpdate.SqlDefinitions.Instance.SqlList.RemoveAll(
                delegate (UpdateSqlInfo p)
                {
                    return zjj_upgrade >= p.Version;
                }
                );
            Message = "";
            if (Ixdenex.MiddleWare.Service.DBUpdate.SqlDefinitions.Instance.SqlList.Count > 0)
            {
                if (!ProductUtility.ExecuteDBUpdate(Ixdenex.MiddleWare.Service.DBUpdate.SqlDefinitions.Instance.SqlList, GlobalHelper._Global._MiddleWareArgs.DatabaseServer, GlobalHelper._Global._MiddleWareArgs.Product, out Message))
                {
                    // The retry restarts from the first stage and rereads sys_version. Because
                    // that value is saved only at the very end, stages that already succeeded are
                    // executed again.
                    if (number == 1)
                    {
                        System.Threading.Thread.Sleep(3000);
                        return UpdateDataBase(2);
                    }
                    GlobalHelper.Logger.SaveLog("UpdateDataBase", "SqlList:" + Message);
                    return false;
                }
                // Raises DbMaxVersion only if this stage went higher. Continuing the example,
                // scripts 6 and 8 make it 8, and a later procedure at version 7 leaves it at 8.
                if (Ixdenex.MiddleWare.Service.DBUpdate.SqlDefinitions.Instance.SqlList.Select(p => p.Version).Max() > DbMaxVersion)
                    DbMaxVersion = Ixdenex.MiddleWare.Service.DBUpdate.SqlDefinitions.Instance.SqlList.Select(p => p.Version).Max();
            }

            // The same filtering as for the scripts, applied to stored procedures against the same
            // starting zjj_upgrade.
            Ixdenex.MiddleWare.Service.DBUpdate.ProcDefinitions.Instance.Procdures.RemoveAll(
                delegate (ProcedureInfo p)
                {
                    return zjj_upgrade >= p.Version;
                }
                );
            if (Ixdenex.MiddleWare.Service.DBUpdate.ProcDefinitions.Instance.Procdures.Count > 0)
            {
                if (!ProductUtility.ExecuteDBUpdate(Ixdenex.MiddleWare.Service.DBUpdate.ProcDefinitions.Instance.Procdures, GlobalHelper._Global._MiddleWareArgs.DatabaseServer, GlobalHelper._Global._MiddleWareArgs.Product, out Message))
                {
                    if (number == 1)
                    {
                        System.Threading.Thread.Sleep(3000);
                        return UpdateDataBase(2);
                    }
                    GlobalHelper.Logger.SaveLog("UpdateDataBase", "Procdures:" + Message);
                    return false;
                }
                if (Ixdenex.MiddleWare.Service.DBUpdate.ProcDefinitions.Instance.Procdures.Select(p => p.Version).Max() > DbMaxVersion)
                    DbMaxVersion = Ixdenex.MiddleWare.Service.DBUpdate.ProcDefinitions.Instance.Procdures.Select(p => p.Version).Max();
            }

            // Functions run last, after scripts and procedures have both succeeded.
            Ixdenex.MiddleWare.Service.DBUpdate.FuncDefinitions.Instance.Functions.RemoveAll(
                delegate (FunctionInfo p)
                {
                    return zjj_upgrade >= p.Version;
                }
                );
            if (Ixdenex.MiddleWare.Service.DBUpdate.FuncDefinitions.Instance.Functions.Count > 0)
            {
                if (!ProductUtility.ExecuteDBUpdate(Ixdenex.MiddleWare.Service.DBUpdate.FuncDefinitions.Instance.Functions, GlobalHelper._Global._MiddleWareArgs.DatabaseServer, GlobalHelper._Global._MiddleWareArgs.Product, out Message))
                {
                    if (number == 1)
                    {
                        System.Threading.Thread.Sleep(3000);
                        return UpdateDataBase(2);
                    }
                    GlobalHelper.Logger.SaveLog("UpdateDataBase", "Functions:" + Message);
                    return false;
                }
                if (Ixdenex.MiddleWare.Service.DBUpdate.FuncDefinitions.Instance.Functions.Select(p => p.Version).Max() > DbMaxVersion)
                    DbMaxVersion = Ixdenex.MiddleWare.Service.DBUpdate.FuncDefinitions.Instance.Functions.Select(p => p.Version).Max();
            }

            // This point is reached only when all three stages succeed or had nothing pending. If
            // nothing was pending, the stored version is written back unchanged.
            GlobalHelper._Global.SetSysOptionValue("sys_version", DbMaxVersion.ToString());//开了真正有效的库后将版本更新。
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void TestConnection()
        {            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual byte[] GenerateCsvBySql(string sql, string key, int cacheMinutes)
        {
            try
            {
                // While an upgrade is required, an empty array is returned instead of running the
                // query.
                if (GlobalHelper.MustUpGrade)
                    return new byte[] { };

                return Business.DataResources.GenerateExcelBySql(sql, key, cacheMinutes);
            }
            catch (Exception ex)
            {
                // Errors are logged under "ErrorBySQL" and the caller receives an empty array, the
                // same as in the upgrade case, so a failure looks like no data.
                GlobalHelper.Logger.SaveLog("ErrorBySQL",
                    ex.ToString());
            }
            return new byte[] { };
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg SendSms(string branchNo, string terminalNo, string mobileNo, string sms)
        {
            // Apart from the upgrade gate, the caller receives a W82RetMsg left at its defaults.
            W82RetMsg retMsg = new W82RetMsg();
            if (GlobalHelper.MustUpGrade)
            {
                retMsg.Msg = "服务器需要升级";
                retMsg.State = false;
                return retMsg;
            }
            return retMsg;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg SendSmsOfDate(string branchNo, string terminalNo, string mobileNo, string date,string time,string sms)
        {
            // Follows the same pattern as SendSms: only the upgrade check sets Msg and State.
            W82RetMsg retMsg = new W82RetMsg();
            if (GlobalHelper.MustUpGrade)
            {
                retMsg.Msg = "服务器需要升级";
                retMsg.State = false;
                return retMsg;
            }
            return retMsg;
        }

        /// <summary>
        /// The checks run in a fixed order: upgrade, then registration or unregistered use allowed,
        /// then StopRights expiry, and only then the card operation. The first check that fails
        /// returns its own message.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg PayOrTopUP(string branchNo, string terminalNo, string trans_no, string lqb_pass, string cardId, string remark, decimal amount)
        {
            string msg = "";
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                if (GlobalHelper.MustUpGrade)
                {
                    retMsg = new W82RetMsg();
                    retMsg.Msg = "服务器需要升级";
                    retMsg.State = false;
                    return retMsg;
                }

                // Either flag is enough. An unregistered copy can still proceed when
                // allow_noregedit_use is set, but it is still subject to the StopRights date
                // below.
                if (CheckRegister.UserRights ||
                    GlobalHelper.allow_noregedit_use)
                {
                    // "授权过期" marks a StopRights date already in the past, while "授权已过期" below
                    // marks that neither the registration nor the unregistered-use flag allows
                    // access, so the two failures can be told apart.
                    if (GlobalHelper.StopRights < DateTime.Now)
                    {
                        retMsg = new W82RetMsg();
                        retMsg.State = false;
                        retMsg.Msg = "授权过期";
                        return retMsg;
                    }

                    retMsg = new W82RetMsg();
                    // The handler returns the success flag and fills msg through ref. msg is
                    // copied into Msg only after the try block completes.
                    retMsg.State = Handler.LQBHandler.PayOrTopUP(branchNo, terminalNo, trans_no, lqb_pass, cardId, remark, amount, ref msg);
                }
                else
                {
                    retMsg = new W82RetMsg();
                    retMsg.State = false;
                    retMsg.Msg = "授权已过期";
                    return retMsg;
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes back to the caller in Msg, and State stays at the
                // W82RetMsg default.
                retMsg = new W82RetMsg();
                retMsg.Msg = "服务器异常:" + ex.ToString();
                return retMsg;
            }
            // Msg is set here on both success and handler-reported failure, so the handler's
            // message reaches the caller either way.
            retMsg.Msg = msg;
            return retMsg;
        }
        
        /// <summary>
        /// Uses the same gate sequence as PayOrTopUP, then delegates the password change to
        /// Handler.LQBHandler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Ixdenex.MiddleWare.Models.W82RetMsg ModifyPayPassWord(string branchNo, string terminalNo, string cardId, string oldPwd, string newPwd)
        {
            string msg = "";
            W82RetMsg retMsg = new W82RetMsg();
            try
            {
                if (GlobalHelper.MustUpGrade)
                {
                    retMsg = new W82RetMsg();
                    retMsg.Msg = "服务器需要升级";
                    retMsg.State = false;
                    return retMsg;
                }

                if (CheckRegister.UserRights || 
                    GlobalHelper.allow_noregedit_use)
                {
                    // Expiry is checked only after the rights check passes, so an unregistered
                    // caller without allow_noregedit_use always gets the second message.
                    if (GlobalHelper.StopRights < DateTime.Now)
                    {
                        retMsg = new W82RetMsg();
                        retMsg.State = false;
                        retMsg.Msg = "授权过期";
                        return retMsg;
                    }
                    retMsg = new W82RetMsg();
                    // The handler may set msg even when it returns false. That text is passed
                    // through unchanged.
                    retMsg.State = Handler.LQBHandler.ModifyPayPassWord(branchNo, terminalNo, cardId, oldPwd, newPwd, ref msg);
                }
                else
                {
                    retMsg = new W82RetMsg();
                    retMsg.State = false;
                    retMsg.Msg = "授权已过期";
                    return retMsg;
                }
            }
            catch (Exception ex)
            {
                // As in PayOrTopUP, an exception replaces any partial result with a fresh message
                // carrying the exception text.
                retMsg = new W82RetMsg();
                retMsg.Msg = "服务器异常:" + ex.ToString();
                return retMsg;
            }
            retMsg.Msg = msg;
            return retMsg;
        }
        #endregion
    }
}
