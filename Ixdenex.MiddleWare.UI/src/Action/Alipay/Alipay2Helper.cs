/*
 * Stores and reads the Alipay electronic waybill settings in the product database, and builds an
 * Alipay API client from configuration. Each database method reads the global product type to
 * choose its SQL. The Dys product skips the open and close steps. Every SQL statement, column name
 * and message comes from GetText by numeric id. The write methods build one batch of statements in
 * a StringBuilder and run it with a single ExecuteNonQuery. SaveAlipaySetting runs
 * BranchOpenAlipay first when branch mode is on, and then commits its own batch in a separate
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.Business;
using System.Xml.Serialization;
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Util;
using Aop.Api.Response;
using Newtonsoft.Json;
using RalriTix.Client.Model;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Process-wide single instance: the constructor is private, so callers reach the helper only
    /// through _AlipayHelper, and Reload swaps the instance.
    /// </summary>
    class Alipay2Helper
    {
        /// <summary>
        /// Created eagerly when the type is first used. It is stored as object, so _AlipayHelper
        /// casts it back on every read.
        /// </summary>
        private static object _alipayHelper = new Alipay2Helper();

        /// <summary>
        /// 重新加载配置文件
        /// </summary>
        public static void Reload()
        {
            // Building a new instance makes the constructor read Config again. Code that kept a
            // reference to the previous instance keeps its old client.
            _alipayHelper= new Alipay2Helper();
        }
        /// <summary>
        /// 获取支付宝版本。
        /// </summary>
        /// <returns>成功返回云购版本，否则返回空字符串。</returns>
        public static string GetVersion()
        {
            // Raw scalar from the database. It is null when the query returns no row.
            object versionValue;
            string strReturn;

            try
            {
                string sqlStr = "";
                // The product type picks the query text. Dys and every other non-Tiger type use
                // the same text id.
                Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                switch (productType)
                {
                    case Tiger.Utility.Product.ProductType.Tiger:
                        {
                            sqlStr = GetText(294500);
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.Dys:
                        {
                            sqlStr = GetText(294364);
                            break;
                        }
                    default:
                        {
                            sqlStr = GetText(294364);
                            break;
                        }
                }

                // ExecuteScalar returns the first column of the first row. Null, meaning no row,
                // is turned into an empty string below.
                versionValue = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteScalar(sqlStr);
                if (versionValue == null)
                {
                    return "";
                }

                strReturn = versionValue.ToString();
            }
            catch (Exception)
            {
                // Any failure, including a failed cast or connection, also yields an empty string.
                // Callers therefore cannot tell an error from a missing value.
                strReturn = "";
            }
            return strReturn;
        }
        /// <summary>
        /// 单实例
        /// </summary>
        public static Alipay2Helper _AlipayHelper
        {
            get { return (Alipay2Helper)_alipayHelper; }
        }

        /// <summary>
        /// 接受私有化配置
        /// </summary>
        public bool IsEdit;
        /// <summary>
        /// Client built in the constructor from Config values plus two GetText values. It is held
        /// as object.
        /// </summary>
        object AlipayClient;

        /// <summary>
        /// 构造实例，读取配置好的参数创建支付宝客户端。
        /// </summary>
        Alipay2Helper()
        {
            // Argument order follows the DefaultAopClient constructor: gateway URL, app id,
            // private key, format, two GetText values, Alipay public key, charset.
            if (AlipayClient == null)
                AlipayClient = new DefaultAopClient(Config.URL, Config.APPID, Config.RSA_RRIVATE_KEY, Config.FORMAT, GetText(93680), GetText(294642), Config.ALIPAY_PUBLIC_KEY, Config.CHARSET);
        }

        /// <summary>
        /// 获取加密存放的文本
        /// </summary>
        private static string GetText(int id)
        {
            // Central lookup for every stored text in this class, including SQL, column names,
            // prefixes and flag values. An id that does not resolve makes the caller fail inside
            // its own try block.
            return Ixdenex.MiddleWare.Service.HiddenText.Get(id);
        }

        /// <summary>
        /// 转义写入SQL语句的值
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal: O'Brien
            // becomes O''Brien. Null stays null, and string.Format then inserts it as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取支付宝分行列表
        /// </summary>
        /// <param name="branchs"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetBranchList(ref List<ListSource> branchs, ref string message)
        {
            // The list is replaced before the query runs. On failure the caller gets whatever was
            // added before the exception.
            branchs = new List<ListSource>();
            try
            {
                string sqlStr = "";
                Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // Query text chosen per product type. Tiger, Dys and the rest each use their own
                // id.
                switch (productType)
                {
                    case Tiger.Utility.Product.ProductType.Tiger:
                        {
                            sqlStr = GetText(65226);
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.Dys:
                        {
                            sqlStr = GetText(65392);
                            break;
                        }
                    default:
                        {
                            sqlStr = GetText(65546);
                            break;
                        }
                }
                DataSet dataSet = (DataSet)((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteDataSet(sqlStr);

                // A leading entry is always added first, ahead of any database rows.
                branchs.Add(new ListSource { Name = GetText(65694), Value = GetText(65706) });

                // With zero or one row, only the leading entry is returned. With two or more rows,
                // every row follows it. For example, 3 rows give 4 entries.
                if (dataSet.Tables[0].Rows.Count < 2)
                {
                    return true;
                }

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    // Name and Value come from two columns and are trimmed. A DBNull cell becomes
                    // an empty string through ToString.
                    branchs.Add(new ListSource { Name = dr[GetText(17860)].ToString().Trim(), Value = dr[GetText(17812)].ToString().Trim() });
                }
                return true;
            }
            catch (Exception ex)
            {
                // The message is a stored prefix plus the full exception text, stack trace
                // included.
                message = GetText(65716) + ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// 开通支付宝电子面单 云购
        /// </summary>
        /// <param name="url"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool BranchOpenAlipay(string url, ref string message)
        {
            // The concrete MS SQL executor is required here. The cast throws outside the try block
            // if the helper is a different type.
            Tiger.Utility.DbAccess.MSSqlDbExecutor DbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction DBTransaction = null;
            IDbConnection DBConnection = null;
            try
            {
                Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                StringBuilder stbSQL = new StringBuilder();
                // The product type decides which statement batch is built. Dys leaves without
                // touching the database.
                switch (productType)
                {
                    case Tiger.Utility.Product.ProductType.Tiger:
                        {
                            // The company id is read before the transaction begins, on its own
                            // connection. A null result becomes an empty string.
                            object compIdValue = ((DbExecutor)DbHelper).ExecuteScalar(GetText(51924));
                            string compId = compIdValue == null ? "" : compIdValue.ToString();

                            // Each statement is preceded by the same separator text. The literal 1
                            // is concatenated as the character "1" between two stored texts.
                            stbSQL.Append(GetText(52074));
                            // string.Format with no arguments returns the text unchanged only if
                            // it has no placeholders. A {0} in it would throw FormatException,
                            // which is caught below.
                            stbSQL.Append(string.Format(GetText(294652) + 1 + GetText(59410)));
                            stbSQL.Append(GetText(52074));
                            // The escaped url fills the {0} placeholder of the composed text.
                            stbSQL.Append(string.Format(GetText(294958) + 1 + GetText(59410), EscapeSql(url)));
                            stbSQL.Append(GetText(52074));
                            stbSQL.Append(string.Format(GetText(295580) + 1 + GetText(59410)));
                            stbSQL.Append(GetText(52074));
                            stbSQL.Append(GetText(295896) + 1 + GetText(59410));
                            stbSQL.Append(GetText(52074));
                            stbSQL.Append(string.Format(GetText(296504) + 1 + GetText(59410)));
                            stbSQL.Append(GetText(52074));
                            // Concat joins the escaped company id, the integer 1 and three stored
                            // texts into the last statement.
                            stbSQL.Append(string.Concat(GetText(53434), EscapeSql(compId), GetText(60684), 1, GetText(59410)));

                            break;
                        }
                    case Tiger.Utility.Product.ProductType.Dys:
                        {
                            // Returns success with no SQL run and message unchanged. The finally
                            // block still runs with both transaction variables null.
                            return true;
                        }
                    default:
                        {
                            // Non-Tiger, non-Dys products read their company id with a different
                            // query, then build their batch with a different separator text.
                            object compIdValue = ((DbExecutor)DbHelper).ExecuteScalar(GetText(54076));
                            string compId = compIdValue == null ? "" : compIdValue.ToString();

                            stbSQL.Append(GetText(54218));
                            stbSQL.Append(string.Format(GetText(296812) + 1 + GetText(59410)));
                            stbSQL.Append(GetText(54218));
                            stbSQL.Append(GetText(297122) + 1 + GetText(59410));
                            stbSQL.Append(GetText(54218));
                            stbSQL.Append(string.Format(GetText(297640) + 1 + GetText(59410)));
                            stbSQL.Append(GetText(54218));
                            stbSQL.Append(string.Format(GetText(297938) + 1 + GetText(59410), EscapeSql(url)));
                            stbSQL.Append(GetText(54218));
                            stbSQL.Append(string.Format(GetText(61672) + 1 + GetText(59410)));
                            stbSQL.Append(GetText(54218));
                            // AppendFormat puts the escaped company id into the {0} placeholder of
                            // the final statement.
                            stbSQL.AppendFormat(GetText(82388) + 1 + GetText(59410), EscapeSql(compId));
                            break;
                        }
                }
                // The transaction is opened only after the whole batch is built. The batch runs as
                // one command and is committed together.
                DBTransaction = (IDbTransaction)((DbExecutor)DbHelper).GetTransaction();
                DBConnection = (IDbConnection)DBTransaction.Connection;
                ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(DBTransaction, stbSQL.ToString());
                DBTransaction.Commit();

                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the message reports the original exception, not
                // the rollback failure.
                try
                {
                    if (DBTransaction != null)
                        DBTransaction.Rollback();
                }
                catch
                { }
                message = GetText(62514) + ex.ToString();
                return false;
            }
            finally
            {
                // Runs on every path, including the early Dys return. It receives whatever
                // connection and transaction were obtained, possibly null.
                Business.GlobalHelper.DestroyTrans(DBConnection, DBTransaction);
            }
        }
        /// <summary>
        ///  获取数据库中设置的支付宝参数
        /// </summary>
        /// <param name="alipay"></param>
        /// <returns></returns>
        public bool GetDatabaseAlipayInfo(out AlipaySettingInfo alipay, ref string message)
        {
            // Always assigned first, so the out parameter is set even if the body throws.
            alipay = new AlipaySettingInfo();
            try
            {
                //取得支付宝链接
                alipay.MiddleWareUrl = ((Business.GlobalHelper)GlobalHelper._Global).GetSysOptionValue(GetText(13250), "");
                // One stored substring is stripped from the branch URL option. Replace removes
                // every occurrence.
                alipay.BranchMiddleWareUrl = ((Business.GlobalHelper)GlobalHelper._Global).GetSysOptionValue(GetText(13288), "").Replace(GetText(56972), "");

                string sqlStr = "";
                Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (productType == Tiger.Utility.Product.ProductType.Tiger)
                {
                    sqlStr = GetText(298460);
                }
                else
                {
                    sqlStr = GetText(298658);
                }
                // Rows are processed in query order, so a later row with the same name overwrites
                // an earlier value.
                foreach (DataRow dr in ((DataSet)((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteDataSet(sqlStr)).Tables[0].Rows)
                {
                    // A row whose name contains the marker text becomes a branch token. Its key is
                    // the name with the marker removed, so with marker M, a row named M42 yields
                    // key 42. A second row giving the same key makes Dictionary.Add throw.
                    if (dr[GetText(64646)].ToString().Trim().Contains(GetText(298846)))
                    {
                        // The dictionary is created only when a token row exists. Otherwise
                        // BranchTokens stays null.
                        if (alipay.BranchTokens == null)
                        {
                            alipay.BranchTokens = new Dictionary<string, string>();
                        }
                        alipay.BranchTokens.Add(dr[GetText(64646)].ToString().Trim().Replace(GetText(298846), ""), dr[GetText(64690)].ToString().Trim());
                        continue;
                    }

                    // All other rows are matched by exact trimmed name. Names that match none of
                    // the branches are ignored.
                    string itemName = dr[GetText(64646)].ToString().Trim();
                    if (itemName == GetText(298872))
                    {
                        alipay.AlipayAppID = dr[GetText(64690)].ToString().Trim();
                    }
                    else if (itemName == GetText(298902))
                    {
                        alipay.AlipayAccount = dr[GetText(64690)].ToString().Trim();
                    }
                    else if (itemName == GetText(40290))
                    {
                        // Two stored substrings are removed from the URL value before it is kept.
                        // The branch URL below is handled the same way.
                        alipay.MiddleWareUrl = dr[GetText(64690)].ToString().Trim().Replace(GetText(14336), "").Replace(GetText(65154), "");
                    }
                    else if (itemName == GetText(298974))
                    {
                        alipay.BranchMiddleWareUrl = dr[GetText(64690)].ToString().Trim().Replace(GetText(14336), "").Replace(GetText(65154), "");
                    }
                    else if (itemName == GetText(298934))
                    {
                        // This flag compares the trimmed value. The three flags below compare the
                        // raw value, so surrounding spaces make them false.
                        alipay.IsOpenBranch = dr[GetText(64690)].ToString().Trim() == GetText(11268);
                    }
                    else if (itemName == GetText(299012))
                    {
                        // The compared text, id 65178, is the same text SaveAlipaySetting writes
                        // for a true flag. Saved flags therefore read back as true.
                        alipay.IsUserMainBranch = dr[GetText(64690)].ToString() == GetText(65178);
                    }
                    else if (itemName == GetText(299054))
                    {
                        alipay.IsMiniMch = dr[GetText(64690)].ToString() == GetText(65178);
                    }
                    else if (itemName == GetText(299092))
                    {
                        alipay.NoUploadItem = dr[GetText(64690)].ToString() == GetText(65178);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                message = GetText(299136) + ex.ToString();
                // On failure, a fresh default object replaces any partially filled one.
                alipay = new AlipaySettingInfo();
                return false;
            }
        }

        /// <summary>
        ///  禁用支付宝电子面单
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CloseAlipay(ref string message)
        {
            try
            {
                // The batch differs per product type. Dys returns early without running SQL.
                StringBuilder stbSQL = new StringBuilder();
                Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                switch (productType)
                {
                    case Tiger.Utility.Product.ProductType.Tiger:
                        {
                            // The Tiger batch is five stored texts, one of them built with the
                            // literal 1 placed between two stored texts.
                            stbSQL.Append(GetText(52074));
                            stbSQL.Append(string.Format(GetText(299180) + 1 + GetText(61974)));
                            stbSQL.Append(GetText(299484));
                            stbSQL.Append(GetText(299594));
                            stbSQL.Append(GetText(63310));
                            break;
                        }
                    case Tiger.Utility.Product.ProductType.Dys:
                        // Dys returns success without SQL and leaves message unchanged.
                        return true;
                    default:
                        {
                            // The default batch uses its own separator and texts, and reuses text
                            // 297640, which BranchOpenAlipay also uses.
                            stbSQL.Append(GetText(54218));
                            stbSQL.Append(string.Format(GetText(297640) + 1 + GetText(61974)));
                            stbSQL.Append(GetText(299836));
                            stbSQL.Append(GetText(299940));
                            stbSQL.Append(GetText(64134));
                            break;
                        }
                }
                ((DbExecutor)((Business.GlobalHelper)GlobalHelper._Global).GetDBHelper()).ExecuteNonQuery(stbSQL.ToString());
                // On success the message is overwritten with a stored result text. It runs without
                // an explicit transaction.
                message = GetText(300170);
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the message here is the bare exception text with no
                // stored prefix.
                message = ex.ToString();
                return false;
            }
        }

        /// <summary>
        ///  保存支付宝电子面单参数
        /// </summary>
        /// <param name="alipay"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SaveAlipaySetting(AlipaySettingInfo alipay, ref string message)
        {
            // The cast to the MS SQL executor is outside the try block, as in BranchOpenAlipay.
            MSSqlDbExecutor DbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction DBTransaction = null;
            IDbConnection DBConnection = null;
            try
            {
                StringBuilder stbSQL = new StringBuilder();
                Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // Each product type gets its own statement texts. Dys and the default case reuse
                // several of the same ids.
                switch (productType)
                {
                    case Tiger.Utility.Product.ProductType.Dys:
                        {
                            // Dys batch: ten fixed leading texts, then value statements separated
                            // by text 67606 once the first value is added.
                            stbSQL.Append(GetText(300210));
                            stbSQL.Append(GetText(300366));
                            stbSQL.Append(GetText(300528));
                            stbSQL.Append(GetText(300646));
                            stbSQL.Append(GetText(300964));
                            stbSQL.Append(GetText(301192));
                            stbSQL.Append(GetText(301378));
                            stbSQL.Append(GetText(301562));
                            stbSQL.Append(GetText(301764));
                            stbSQL.Append(GetText(301964));

                            stbSQL.Append(GetText(67226));
                            // User-supplied strings go through EscapeSql before they fill the {0}
                            // placeholder.
                            stbSQL.AppendFormat(GetText(302076), EscapeSql(alipay.MiddleWareUrl));
                            stbSQL.Append(GetText(302194));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(302304), EscapeSql(alipay.AlipayAppID));
                            stbSQL.Append(GetText(302412));
                            stbSQL.Append(GetText(67606));

                            stbSQL.Append(GetText(302524));
                            stbSQL.Append(GetText(302630));
                            stbSQL.Append(GetText(67606));
                            stbSQL.Append(GetText(302746));
                            stbSQL.Append(GetText(302860));
                            stbSQL.Append(GetText(67606));
                            stbSQL.Append(GetText(302972));
                            stbSQL.Append(GetText(303082));
                            stbSQL.Append(GetText(67606));
                            stbSQL.Append(GetText(303204));
                            stbSQL.Append(GetText(303316));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(303428), EscapeSql(alipay.AlipayAccount));
                            stbSQL.Append(GetText(303534));
                            stbSQL.Append(GetText(67606));
                            // IsOpenBranch is written as 1 or 0. The other flags are written as
                            // one of two stored texts.
                            stbSQL.AppendFormat(GetText(303654), alipay.IsOpenBranch ? 1 : 0);
                            stbSQL.Append(GetText(303770));
                            // The branch URL statement is added only when branch mode is on. When
                            // it is off, the stored branch URL is left as it is.
                            if (alipay.IsOpenBranch)
                            {
                                stbSQL.Append(GetText(67606));
                                stbSQL.AppendFormat(GetText(303888), EscapeSql(alipay.BranchMiddleWareUrl));
                            }

                            stbSQL.Append(GetText(304002));
                            stbSQL.Append(GetText(67606));
                            // A true flag writes text 65178, the same value GetDatabaseAlipayInfo
                            // tests for. A false flag writes text 70570.
                            stbSQL.AppendFormat(GetText(304124), alipay.IsUserMainBranch ? GetText(65178) : GetText(70570));
                            stbSQL.Append(GetText(304250));
                            stbSQL.Append(GetText(67606));

                            stbSQL.Append(GetText(304356));
                            stbSQL.Append(GetText(304452));

                            // BranchTokens must be non-null. When it is null, the
                            // NullReferenceException is caught and the method returns false before
                            // any SQL runs. Each key and value is escaped into one statement.
                            foreach (string key in alipay.BranchTokens.Keys)
                            {
                                stbSQL.Append(GetText(67606));
                                stbSQL.Append(string.Format(GetText(304566) + EscapeSql(key) + GetText(304612), EscapeSql(alipay.BranchTokens[key])));
                            }

                            stbSQL.Append(GetText(304672));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(304790), alipay.IsMiniMch ? GetText(65178) : GetText(70570));
                            stbSQL.Append(GetText(304902));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(305026), alipay.NoUploadItem ? GetText(65178) : GetText(70570));

                            break;
                        }
                    case Tiger.Utility.Product.ProductType.Tiger:
                        {
                            // Tiger batch: four leading texts, with separator 74312 between value
                            // statements. Branch token statements use separator 75336.
                            stbSQL.Append(GetText(305148));
                            stbSQL.Append(GetText(305270));
                            stbSQL.Append(GetText(305416));
                            stbSQL.Append(GetText(305560));

                            stbSQL.Append(GetText(74312));
                            stbSQL.AppendFormat(GetText(305674), EscapeSql(alipay.MiddleWareUrl));
                            stbSQL.Append(GetText(305820));
                            stbSQL.Append(GetText(74312));
                            stbSQL.Append(GetText(305944));
                            stbSQL.Append(GetText(306076));
                            stbSQL.Append(GetText(74312));
                            stbSQL.AppendFormat(GetText(306188), EscapeSql(alipay.AlipayAppID));
                            stbSQL.Append(GetText(306320));
                            stbSQL.Append(GetText(74312));
                            stbSQL.Append(GetText(306434));
                            stbSQL.Append(GetText(306560));
                            stbSQL.Append(GetText(74312));
                            stbSQL.Append(GetText(306678));
                            stbSQL.Append(GetText(306816));
                            stbSQL.Append(GetText(74312));
                            stbSQL.Append(GetText(306930));
                            stbSQL.Append(GetText(307064));
                            stbSQL.Append(GetText(74312));
                            stbSQL.AppendFormat(GetText(307178), EscapeSql(alipay.AlipayAccount));
                            stbSQL.Append(GetText(307304));
                            stbSQL.Append(GetText(74312));
                            // Same 1 or 0 encoding as the Dys branch, built from Tiger-specific
                            // texts.
                            stbSQL.AppendFormat(GetText(307426), alipay.IsOpenBranch ? 1 : 0);
                            stbSQL.Append(GetText(307564));

                            if (alipay.IsOpenBranch)
                            {
                                stbSQL.Append(GetText(74312));
                                stbSQL.AppendFormat(GetText(307684), EscapeSql(alipay.BranchMiddleWareUrl));
                            }

                            stbSQL.Append(GetText(307820));

                            // One statement per branch token. An empty dictionary adds nothing,
                            // and a null one throws.
                            foreach (string key in alipay.BranchTokens.Keys)
                            {
                                stbSQL.Append(GetText(75336));
                                stbSQL.Append(string.Format(GetText(307940) + EscapeSql(key) + GetText(307982), EscapeSql(alipay.BranchTokens[key])));
                            }

                            stbSQL.Append(GetText(308076));
                            stbSQL.Append(GetText(74312));
                            stbSQL.AppendFormat(GetText(308200), alipay.IsUserMainBranch ? GetText(65178) : GetText(70570));
                            stbSQL.Append(GetText(308356));
                            stbSQL.Append(GetText(74312));
                            stbSQL.Append(GetText(308464));
                            stbSQL.Append(GetText(308580));
                            stbSQL.Append(GetText(74312));
                            stbSQL.AppendFormat(GetText(308700), alipay.IsMiniMch ? GetText(65178) : GetText(70570));
                            stbSQL.Append(GetText(308832));
                            stbSQL.Append(GetText(74312));
                            stbSQL.AppendFormat(GetText(308958), alipay.NoUploadItem ? GetText(65178) : GetText(70570));

                            break;
                        }
                    default:
                        {
                            // The default case shares separator 67606 and several statement ids
                            // with Dys, but fills values through its own format texts.
                            stbSQL.Append(GetText(309104));
                            stbSQL.Append(GetText(309222));
                            stbSQL.Append(GetText(309586));
                            stbSQL.Append(GetText(301964));

                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(309948), EscapeSql(alipay.MiddleWareUrl));
                            stbSQL.Append(GetText(303082));
                            stbSQL.Append(GetText(67606));
                            stbSQL.Append(GetText(310068));
                            stbSQL.Append(GetText(302194));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(310184), EscapeSql(alipay.AlipayAppID));
                            stbSQL.Append(GetText(302412));
                            stbSQL.Append(GetText(67606));
                            stbSQL.Append(GetText(310298));
                            stbSQL.Append(GetText(302630));
                            stbSQL.Append(GetText(67606));
                            stbSQL.Append(GetText(310408));
                            stbSQL.Append(GetText(302860));
                            stbSQL.Append(GetText(67606));
                            stbSQL.Append(GetText(310526));
                            stbSQL.Append(GetText(303316));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(310640), EscapeSql(alipay.AlipayAccount));
                            stbSQL.Append(GetText(303534));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(310750), alipay.IsOpenBranch ? 1 : 0);
                            stbSQL.Append(GetText(303770));
                            if (alipay.IsOpenBranch)
                            {
                                stbSQL.Append(GetText(67606));
                                stbSQL.AppendFormat(GetText(310870), EscapeSql(alipay.BranchMiddleWareUrl));
                            }

                            stbSQL.Append(GetText(304452));

                            // Same per-token statement as Dys except the closing text after the
                            // escaped key.
                            foreach (string key in alipay.BranchTokens.Keys)
                            {
                                stbSQL.Append(GetText(67606));
                                stbSQL.Append(string.Format(GetText(304566) + EscapeSql(key) + GetText(310988), EscapeSql(alipay.BranchTokens[key])));
                            }

                            stbSQL.Append(GetText(304002));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(311050), alipay.IsUserMainBranch ? GetText(65178) : GetText(70570));
                            stbSQL.Append(GetText(304672));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(311180), alipay.IsMiniMch ? GetText(65178) : GetText(70570));
                            stbSQL.Append(GetText(304902));
                            stbSQL.Append(GetText(67606));
                            stbSQL.AppendFormat(GetText(311296), alipay.NoUploadItem ? GetText(65178) : GetText(70570));
                            stbSQL.Append(GetText(304250));
                            stbSQL.Append(GetText(67606));

                            // The default batch ends with one more fixed text after the flags.
                            stbSQL.Append(GetText(311422));
                            break;
                        }
                }

                // Runs before this method opens its transaction. BranchOpenAlipay commits on its
                // own, so its changes stay if the batch below later fails. If it fails, its
                // message is kept and no settings are written.
                if (alipay.IsOpenBranch && !BranchOpenAlipay(alipay.BranchMiddleWareUrl, ref message))
                {
                    return false;
                }

                // The whole settings batch runs as one command in one transaction and is committed
                // together.
                DBTransaction = (IDbTransaction)DbHelper.GetTransaction();
                DBConnection = (IDbConnection)DBTransaction.Connection;
                ((DbExecutor)DbHelper).ExecuteNonQuery(DBTransaction, stbSQL.ToString());
             
                DBTransaction.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so the reported message comes from the original
                // exception.
                try
                {
                    if (DBTransaction != null)
                        DBTransaction.Rollback();
                }
                catch
                { }
                // The message is a stored prefix plus the full exception text.
                message = GetText(56066) + ex.ToString();
                return false;
            }
            finally
            {
                // Always releases the connection and transaction. Both are null when the method
                // returned or failed before the transaction opened.
                Business.GlobalHelper.DestroyTrans(DBConnection, DBTransaction);
            }
        }
    }
}
