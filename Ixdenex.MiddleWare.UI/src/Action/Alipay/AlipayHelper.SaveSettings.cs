/*
 * Saves the Alipay settings held in _AlipayInfo to the database and fetches a token for them.
 * SaveAlipaySetting builds one SQL batch from numbered text fragments returned by
 * Global.Language.ToString, choosing the fragment set by product type, and runs that batch in a
 * single transaction that is either committed or rolled back. GeToken reads a reply from a URL
 * built from the local setting for the entry's Platform and splits it on semicolons. When the
 * reply's status is positive, GeToken stores the returned Token and TokenTime back on _AlipayInfo.
 * SaveAlipaySetting writes those same two fields when UseToken is set, so a fetched token reaches
 * the database only through a later save.
 */
using AopSdk;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Tiger.Utility;
namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    partial class AlipayHelper
    {
        /// <summary>
        /// 支付宝开启
        /// </summary>
        /// <returns></returns>
        public bool SaveAlipaySetting(ref string message)
        {

            // The executor is fetched before the try block, so an exception here goes to the
            // caller instead of being turned into a message.
            MSSqlDbExecutor _MSSqlDbExecutor = GlobalHelper._Global.GetDBHelper();
            // Both start as null so the finally block can pass them on even when the method
            // returns before a transaction is opened.
            IDbTransaction _MiddlewareTaskDb = null;
            IDbConnection _MiddlewareTaskCon = null;

            try
            {
                // Every fragment goes into one builder and is executed as a single batch, so all
                // statements share one transaction and one commit.
                StringBuilder _SQLBUilder = new StringBuilder();

                // There are three fragment sets: FactoryFinal, Mall, and every other product type.
                // Each set writes Id, AppId, Token, UseToken, an optional TokenTime, Platform,
                // IsEnable, Remarkes and IsDeleted in that order, and the sets differ only in the
                // fragment keys they use.
                if (GlobalHelper._Global._MiddleWareArgs.ProductType == Tiger.Utility.Product.ProductType.FactoryFinal)
                {
                    _SQLBUilder.Append(Global.Language.ToString(300210));
                    _SQLBUilder.Append(Global.Language.ToString(300366));
                    _SQLBUilder.Append(Global.Language.ToString(300528));
                    _SQLBUilder.Append(Global.Language.ToString(300646));
                    _SQLBUilder.Append(Global.Language.ToString(300964));
                    _SQLBUilder.Append(Global.Language.ToString(301192));
                    _SQLBUilder.Append(Global.Language.ToString(301378));
                    _SQLBUilder.Append(Global.Language.ToString(301562));
                    _SQLBUilder.Append(Global.Language.ToString(301764));
                    _SQLBUilder.Append(Global.Language.ToString(301964));
                    _SQLBUilder.Append(Global.Language.ToString(067226));
                    // String values pass through EscapeSqlValue before they are inserted. If
                    // _AlipayInfo is not an Alipay, the as-cast yields null and the resulting
                    // NullReferenceException is handled by the catch below.
                    _SQLBUilder.Append(Global.Language.ToString(302076, EscapeSqlValue((_AlipayInfo as Alipay).Id)));
                    _SQLBUilder.Append(Global.Language.ToString(302194));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(302304, EscapeSqlValue((_AlipayInfo as Alipay).AppId)));
                    _SQLBUilder.Append(Global.Language.ToString(302412));
                    _SQLBUilder.Append(Global.Language.ToString(067606));

                    _SQLBUilder.Append(Global.Language.ToString(302524));
                    _SQLBUilder.Append(Global.Language.ToString(302630));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(302746));
                    _SQLBUilder.Append(Global.Language.ToString(302860));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(302972));
                    _SQLBUilder.Append(Global.Language.ToString(303082));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(303204));
                    _SQLBUilder.Append(Global.Language.ToString(303316));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(303428, EscapeSqlValue((_AlipayInfo as Alipay).Token)));
                    _SQLBUilder.Append(Global.Language.ToString(303534));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    // UseToken is written as the number 1 or 0. IsEnable and IsDeleted are written
                    // as one of two looked-up fragments, 065178 for true and 070570 for false.
                    _SQLBUilder.Append(Global.Language.ToString(303654, (_AlipayInfo as Alipay).UseToken ? 1 : 0));
                    _SQLBUilder.Append(Global.Language.ToString(303770));
                    // When UseToken is false, the batch carries no TokenTime value at all.
                    if ((_AlipayInfo as Alipay).UseToken)
                    {
                        _SQLBUilder.Append(Global.Language.ToString(067606));
                        _SQLBUilder.Append(Global.Language.ToString(303888, EscapeSqlValue((_AlipayInfo as Alipay).TokenTime)));
                    }

                    _SQLBUilder.Append(Global.Language.ToString(316934));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(317040, EscapeSqlValue((_AlipayInfo as Alipay).Platform)));
                    _SQLBUilder.Append(Global.Language.ToString(304002));
                    _SQLBUilder.Append(Global.Language.ToString(067606));

                    _SQLBUilder.Append(Global.Language.ToString(304124, (_AlipayInfo as Alipay).IsEnable ? Global.Language.ToString(065178) : Global.Language.ToString(070570)));
                    _SQLBUilder.Append(Global.Language.ToString(317140));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(317248, EscapeSqlValue((_AlipayInfo as Alipay).Remarkes)));
                    _SQLBUilder.Append(Global.Language.ToString(304250));
                    _SQLBUilder.Append(Global.Language.ToString(067606));

                    _SQLBUilder.Append(Global.Language.ToString(317358));
                    _SQLBUilder.Append(Global.Language.ToString(304672));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(304790, (_AlipayInfo as Alipay).IsDeleted ? Global.Language.ToString(065178) : Global.Language.ToString(070570)));
                }
                else if (GlobalHelper._Global._MiddleWareArgs.ProductType == Tiger.Utility.Product.ProductType.Mall)
                {
                    // The Mall set uses its own keys throughout, and it repeats fragment 074312
                    // where the other two sets repeat 067606.
                    _SQLBUilder.Append(Global.Language.ToString(305148));
                    _SQLBUilder.Append(Global.Language.ToString(305270));
                    _SQLBUilder.Append(Global.Language.ToString(305416));
                    _SQLBUilder.Append(Global.Language.ToString(305560));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(305674, EscapeSqlValue((_AlipayInfo as Alipay).Id)));
                    _SQLBUilder.Append(Global.Language.ToString(305820));

                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(305944));
                    _SQLBUilder.Append(Global.Language.ToString(306076));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(306188, EscapeSqlValue((_AlipayInfo as Alipay).AppId)));
                    _SQLBUilder.Append(Global.Language.ToString(306320));
                    _SQLBUilder.Append(Global.Language.ToString(074312));

                    _SQLBUilder.Append(Global.Language.ToString(306434));
                    _SQLBUilder.Append(Global.Language.ToString(306560));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(306678));
                    _SQLBUilder.Append(Global.Language.ToString(306816));
                    _SQLBUilder.Append(Global.Language.ToString(074312));

                    _SQLBUilder.Append(Global.Language.ToString(306930));
                    _SQLBUilder.Append(Global.Language.ToString(307064));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(307178, EscapeSqlValue((_AlipayInfo as Alipay).Token)));
                    _SQLBUilder.Append(Global.Language.ToString(307304));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(307426, (_AlipayInfo as Alipay).UseToken ? 1 : 0));
                    _SQLBUilder.Append(Global.Language.ToString(307564));
                    if ((_AlipayInfo as Alipay).UseToken)
                    {
                        _SQLBUilder.Append(Global.Language.ToString(074312));
                        _SQLBUilder.Append(Global.Language.ToString(307684, EscapeSqlValue((_AlipayInfo as Alipay).TokenTime)));
                    }
                    _SQLBUilder.Append(Global.Language.ToString(317454));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(317562, EscapeSqlValue((_AlipayInfo as Alipay).Platform)));
                    _SQLBUilder.Append(Global.Language.ToString(308076));
                    _SQLBUilder.Append(Global.Language.ToString(074312));

                    _SQLBUilder.Append(Global.Language.ToString(308200, (_AlipayInfo as Alipay).IsEnable ? Global.Language.ToString(065178) : Global.Language.ToString(070570)));
                    _SQLBUilder.Append(Global.Language.ToString(317682));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(317792, EscapeSqlValue((_AlipayInfo as Alipay).Remarkes)));
                    _SQLBUilder.Append(Global.Language.ToString(308356));
                    _SQLBUilder.Append(Global.Language.ToString(074312));

                    _SQLBUilder.Append(Global.Language.ToString(317930));
                    _SQLBUilder.Append(Global.Language.ToString(308580));
                    _SQLBUilder.Append(Global.Language.ToString(074312));
                    _SQLBUilder.Append(Global.Language.ToString(308700, (_AlipayInfo as Alipay).IsDeleted ? Global.Language.ToString(065178) : Global.Language.ToString(070570)));
                }
                else
                {
                    // This fallback covers every product type other than FactoryFinal and Mall. It
                    // reuses many of the FactoryFinal keys but has its own opening fragments and
                    // its own value-carrying keys.
                    _SQLBUilder.Append(Global.Language.ToString(309104));
                    _SQLBUilder.Append(Global.Language.ToString(309222));
                    _SQLBUilder.Append(Global.Language.ToString(309586));
                    _SQLBUilder.Append(Global.Language.ToString(301964));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(309948, EscapeSqlValue((_AlipayInfo as Alipay).Id)));
                    _SQLBUilder.Append(Global.Language.ToString(303082));
                    _SQLBUilder.Append(Global.Language.ToString(067606));

                    _SQLBUilder.Append(Global.Language.ToString(310068));
                    _SQLBUilder.Append(Global.Language.ToString(302194));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(310184, EscapeSqlValue((_AlipayInfo as Alipay).AppId)));
                    _SQLBUilder.Append(Global.Language.ToString(302412));
                    _SQLBUilder.Append(Global.Language.ToString(067606));

                    _SQLBUilder.Append(Global.Language.ToString(310298));
                    _SQLBUilder.Append(Global.Language.ToString(302630));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(310408));
                    _SQLBUilder.Append(Global.Language.ToString(302860));
                    _SQLBUilder.Append(Global.Language.ToString(067606));

                    _SQLBUilder.Append(Global.Language.ToString(310526));
                    _SQLBUilder.Append(Global.Language.ToString(303316));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(310640, EscapeSqlValue((_AlipayInfo as Alipay).Token)));
                    _SQLBUilder.Append(Global.Language.ToString(303534));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(310750, (_AlipayInfo as Alipay).UseToken ? 1 : 0));
                    _SQLBUilder.Append(Global.Language.ToString(303770));
                    if ((_AlipayInfo as Alipay).UseToken)
                    {
                        _SQLBUilder.Append(Global.Language.ToString(067606));
                        _SQLBUilder.Append(Global.Language.ToString(310870, EscapeSqlValue((_AlipayInfo as Alipay).TokenTime)));
                    }
                    _SQLBUilder.Append(Global.Language.ToString(316934));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(318046, EscapeSqlValue((_AlipayInfo as Alipay).Platform)));
                    _SQLBUilder.Append(Global.Language.ToString(304002));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(311050, (_AlipayInfo as Alipay).IsEnable ? Global.Language.ToString(065178) : Global.Language.ToString(070570)));
                    _SQLBUilder.Append(Global.Language.ToString(317140));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(318150, EscapeSqlValue((_AlipayInfo as Alipay).Remarkes)
                        ));
                    _SQLBUilder.Append(Global.Language.ToString(304250));
                    _SQLBUilder.Append(Global.Language.ToString(067606));

                    _SQLBUilder.Append(Global.Language.ToString(318264));
                    _SQLBUilder.Append(Global.Language.ToString(304672));
                    _SQLBUilder.Append(Global.Language.ToString(067606));
                    _SQLBUilder.Append(Global.Language.ToString(311180, (_AlipayInfo as Alipay).IsDeleted ? Global.Language.ToString(065178) : Global.Language.ToString(070570)));
                }

                // The check runs after the SQL is built but before any transaction is opened. If
                // it fails, the method returns false with whatever message BranchOpenAlipay set,
                // and nothing is executed. When UseToken is false, the && short-circuits and
                // BranchOpenAlipay is not called.
                if ((_AlipayInfo as Alipay).UseToken && !BranchOpenAlipay((_AlipayInfo as Alipay).TokenTime, ref message))
                {
                    return false;
                }
                // The connection is kept separately from the transaction so that the finally block
                // can hand both to ReturnDbObj.
                _MiddlewareTaskDb = _MSSqlDbExecutor.GetDbObj;
                _MiddlewareTaskCon = _MiddlewareTaskDb.Connection;
                // If any statement in the batch throws, the commit below is skipped and the catch
                // rolls the transaction back.
                _MSSqlDbExecutor.ExecuteSQL(_MiddlewareTaskDb, _SQLBUilder.ToString());
                _MiddlewareTaskDb.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that message reports the original exception
                // rather than the rollback failure.
                try
                {
                    if (_MiddlewareTaskDb != null)
                        _MiddlewareTaskDb.Rollback();
                }
                catch { }
                // The full Exception.ToString text, stack trace included, is placed into fragment
                // 056066 and handed back through message.
                message = Global.Language.ToString(056066, ex.ToString());
                return false;
            }
            finally
            {
                // This runs on every path, including the early return after BranchOpenAlipay,
                // where both arguments are still null.
                MSSqlDbExecutor.ReturnDbObj(_MiddlewareTaskCon, _MiddlewareTaskDb);
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; for example,
        /// it's becomes it''s. A null value returns null, and non-strings are converted with
        /// ToString first.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 获取支付宝的Token
        /// </summary>
        /// <returns></returns>
        public bool GeToken(ref string message)
        {
            try
            {

                // Reads the local setting for the entry's Platform, converts it with ToString and
                // places it into fragment 318364. If GetSettingValue returns null, the ToString
                // call throws and the catch below reports it.
                string AlipayUrl = Global.Language.ToString(318364, LocalSetting.settingInstance.GetSettingValue((_AlipayInfo as Alipay).Platform, Global.Language.ToString(318472)).ToString());

                if (AlipayUrl == null)
                {
                    AlipayUrl = "";
                }
                // getUrl receives the middleware arguments, the built URL and 180000. A null or
                // empty result is rejected just below with fragment 318492.
                AlipayUrl = LocalSettingHelper.getUrl(GlobalHelper._Global._MiddleWareArgs, AlipayUrl, 180000);

                if (String.IsNullOrEmpty(AlipayUrl))
                {
                    message = Global.Language.ToString(318492);
                    return false;
                }

                // The text checked from here on is AlipayUrl with fragment 318472 appended, the
                // same key that was passed to GetSettingValue.
                string returnmsg = AlipayUrl + Global.Language.ToString(318472);
                string[] arrayList;

                // A reply that lacks fragment 237470 is rejected, and the text itself is echoed
                // back through fragment 318574.
                if (!returnmsg.Contains(Global.Language.ToString(237470)))
                {
                    message = Global.Language.ToString(318574, returnmsg);
                    return false;
                }
                if (String.IsNullOrEmpty(returnmsg))
                {
                    message = Global.Language.ToString(318632);
                    return false;
                }

                // The reply must split on ';' into exactly five parts. For example,
                // "s:1;t:abc;tt:99;m:ok;" gives five parts, the last one empty. Parts 0 to 3 are
                // read below, and part 4 is only counted.
                arrayList = returnmsg.Split(';');
                if (arrayList.Count() != 5)
                {
                    message = Global.Language.ToString(318574, returnmsg);
                    return false;
                }

                // Each of the first four parts is split on ':' and its second piece is taken, so
                // "t:abc" yields "abc" and "t:a:b" yields only "a". A part with no colon throws
                // IndexOutOfRangeException, which the catch reports. The status counts as true
                // only when it equals fragment 065178.
                bool _Status = arrayList[0].Split(':')[1] == Global.Language.ToString(065178);
                string _Token = arrayList[1].Split(':')[1];
                string _TokenTime = arrayList[2].Split(':')[1];
                // message takes the fourth part's value before the status is tested, so a false
                // status still hands the reply's own text to the caller.
                message = arrayList[3].Split(':')[1];

                if (!_Status)
                {
                    return false;
                }
                (_AlipayInfo as Alipay).TokenTime = _TokenTime;
                (_AlipayInfo as Alipay).Token = _Token;
                // Token and TokenTime are replaced only when the status is true. These are the
                // values SaveAlipaySetting writes when UseToken is set.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a malformed reply part or a missing Platform setting, is
                // reported through fragment 318760 with the full exception text.
                message = Global.Language.ToString(318760, ex.ToString());
                return false;
            }
        }
    }
}
