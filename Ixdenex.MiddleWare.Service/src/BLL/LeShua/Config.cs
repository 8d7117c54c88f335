/*
 * Holds process-wide configuration in static fields and fills them once through the static
 * constructor, which sets defaults, creates the branch map and the status list, and then calls
 * LoadData. LoadData picks a query by product type, reads the NOUPLOADITEM option, and turns each
 * row into a branch-to-merchant entry before setting ConfigState. GetMchID reads that map and uses
 * a wildcard entry when the branch is missing. DoMainTest gathers upload outcomes into TestLogs
 * and checks them in groups of two. The collections must exist before LoadData runs, because
 * LoadData clears the map without a null check.
 */
using System;
using System.Collections.Generic;

using System.Data;


using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;
namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>
    /// [数据库配置读取辅助类]
    /// 1.负责读取数据库对应的配置
    /// </summary>
    public partial class Config
    {
        #region 公共属性
        /// <summary>
        /// 当前使用的网址
        /// </summary>
        public static string NetWork;
        /// <summary>
        /// 编码内容（由系统配置）
        /// </summary>
        public static string Charset;
        /// <summary>
        /// 首次配置是否成功
        /// </summary>
        public static bool ConfigState = false;
        /// <summary>
        /// 无需上传的商品构成
        /// </summary>
        public static bool NoUploadItem = false;
        /// <summary>
        /// 所有门店对应的商户编号
        /// </summary>
        private static Dictionary<string,string> BranchMchids = null;

        #endregion

        #region 私有属性
        /// <summary>
        /// 收集的上传状态，用于自动切换主备网址
        /// </summary>
        private static List<bool> TestLogs = null;
        /// <summary>
        /// 备份网址
        /// </summary>
        private static string lastNetWork;
        #endregion

        #region 公共方法
        /// <summary>
        /// 加载数据库数据
        /// </summary>
        /// <returns>返回加载成功状态</returns>
        public static bool LoadData(ref string msg)
        {
            // Any exception is logged and returned through msg with false. This includes a
            // duplicate key from Dictionary.Add. On failure, ConfigState stays unchanged and the
            // map keeps whatever rows were added before the error.
            try
            {
                string sql = "";
                //乐刷不是官方版本，需要调整为测试地址
                Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                // Only the LSGf_pro product type uses the first query key; every other product
                // type uses the test query.
                if (productType == Tiger.Utility.Product.ProductType.LSGf_pro)
                {
                    sql = GetPulic("1.1.20150526_WisdomRetail__Select_WX_BillInfo_16S");    //官方
                }
                else
                {
                    sql = GetPulic("1.1.20150702_WisdomRetail__Select_WX_BillInfo_16S_Test"); //非官方
                }
   
                //获取各门店商户号集合
                BranchMchids.Clear();
                //获取不能上传清分的商品构成列表
                NoUploadItem = GlobalHelper._Global.GetSysOptionValue("NOUPLOADITEM", "") == "1";
                //获取所有门店参数
                DataTable table = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null).Tables[0];
                // Each BranchNo is trimmed and has a configured substring removed before it
                // becomes a key, and Remark becomes the value. Two rows that end up with the same
                // key make Add throw, which the catch below handles.
                foreach (DataRow dr in table.Rows)
                {
                    BranchMchids.Add(dr["BranchNo"].ToString().Trim().Replace(GetPulic("1.1.20150525_WisdomRetail__SM_TAHL__MCHID"), ""), dr["Remark"].ToString().Trim());
                }
                //初始化成功
                ConfigState = true;
                return true;
            }
            catch (Exception ex)
            {
                msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ERR_MW_Config_LoadData", GetPulic("1.1.20130619_46937__载入配置文件时发生异常，系统配置：=>>") + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 获取门店对应的商户编号，若为主机则查找主机对应的商户编号
        /// 用于区分品牌下不同门店使用不同的商户编号
        /// </summary>
        /// <param name="branch">门店换好</param>
        /// <returns>对应的商户编号</returns>
        public static string GetMchID(string branch)
        {
            try
            {
                // A null map and an empty map both throw. Callers therefore get an exception
                // instead of an empty merchant number when loading filled nothing.
                if (BranchMchids == null)
                {
                    throw new Exception(GetPulic("1.1.20150525_WisdomRetail__BranchMchids_INIT_ERR"));
                }
                if (BranchMchids.Count == 0)
                {
                    throw new Exception(GetPulic("1.1.20150525_WisdomRetail__BranchMchids_INIT_ERR"));
                }

                string mchID = string.Empty;

                // This is an exact lookup with the default ordinal, case-sensitive comparer, so
                // keys must match the stripped BranchNo values exactly.
                if (BranchMchids.ContainsKey(branch))
                {
                    mchID = BranchMchids[branch];
                }
                else
                {
                    // A branch with no entry of its own falls back to the wildcard entry; without
                    // that entry the call throws with the branch in the message.
                    if (BranchMchids.ContainsKey(GetPulic("0.0.Any_MID")))
                    {
                        mchID = BranchMchids[GetPulic("0.0.Any_MID")];
                    }
                    else
                    {
                        throw new Exception(GetPulic("1.1.20150525_WisdomRetail__BRANCH_MID_ERR_FORMAT{")
                            + branch
                            + GetPulic("1.1.20150525_WisdomRetail__BRANCH_MID_ERR_FORMAT}"));
                    }
                }

                // This can still be an empty string when the matching row's Remark was blank.
                return mchID;
            }
            catch (Exception ex)
            {
                // Lookup failures reach the caller as exceptions, so callers must catch them.
                throw ex;
            }
        }
        /// <summary>
        /// 自动切换网址
        /// 收集到2次以上的上传状态后，若其中有失败，则切换主备网址
        /// </summary>
        /// <param name="state">上传状态</param>
        public static void DoMainTest(bool state)
        {
            try
            {
                //将本次上传状态收集起来
                TestLogs.Add(state);

                // Example: a first call with false only stores it; a second call with true makes
                // the count 2, the stored false triggers the branch, and the list is cleared. Two
                // successes just clear the list.
                if (TestLogs.Count > 1)
                {
                    //存在失败时，切换主备网址
                    if (TestLogs.FindAll(o => o == false).Count > 0)
                    {
                        if (NetWork == "URL_TEST")
                        {
                            NetWork = "URL_TEST";
                        }
                        else
                        {
                            NetWork = "URL_TEST";
                        }
                    }
                    //清空测试队列
                    TestLogs.Clear();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers never see an exception from this
                // method.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(GetPulic("1.1.20130619_46937_ERR_MW_Config_DoMainTest"), "切换网址时发生异常：" + ex.ToString());
            }
        }
        #endregion

        #region 垃圾方法
        /// <summary>
        /// 构造函数（私有【static】）
        /// </summary>
        static Config()
        {
            NetWork = "URL_TEST";
            Charset = GetPulic("1.1.20131017_18470_WXPay_gb2312");

            NoUploadItem = false;
            // The collections are created before LoadData because LoadData calls Clear and Add on
            // them directly.
            BranchMchids = new Dictionary<string, string>();
            TestLogs = new List<bool>();
            //备份网址
            lastNetWork = "URL_TEST";
            string msg = "";
            // The result is ignored here; after a failure ConfigState stays false, and callers can
            // check it.
            LoadData(ref msg);
        }

        #endregion

        /// <summary>
        /// Has no effect on state, since every field is static and is set by the static
        /// constructor.
        /// </summary>
        public Config()
        {
        }
    }
}
