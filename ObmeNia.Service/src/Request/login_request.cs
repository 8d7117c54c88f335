/*
 * Handles a login: checks the input, looks up the operator by id and encrypted password, and then,
 * unless running as middleware, checks the licence data held in Connection.ocss (edition listed,
 * points, expiry date) before it builds the user payload. Every path in Execute returns a
 * TigerResult serialized to JSON. Errors either carry a fixed "sys.login_failure" key or a key
 * from CreateErrorKey, which depends on the verifying field. When verifying matches the
 * querystring_3 resource value, several failures become "sys.verify_ok" successes. getTerminal
 * reads and advances a per-device terminal code in TerminalSeq, and SqlValue doubles single quotes
 * in values placed into SQL text.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Request.system;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    public class login_request : base_request, IRequest
    {
        private string _user;
        private string _passwd;
        private string _model;
        private string _verifying;
        private string _verifysign;
        private string _brand_no;
        private List<string> NotVerifysign;
        public string user { get => _user; set => _user = value; }
        public string password { get => _passwd; set => _passwd = value; }
        public string model { get => _model; set => _model = value; }
        /// <summary>
        /// Always false for this request; Execute itself registers the session through
        /// SessionManager once the login succeeds.
        /// </summary>
        public override bool VerifySession { get => false; }
        public string verifying { get => _verifying; set => _verifying = value; }
        public string verifysign { get => _verifysign; set => _verifysign = value; }
        public string brand_no { get => _brand_no; set => _brand_no = value; }

        /// <summary>
        /// Runs the login as a chain of guards, and each failed guard returns at once. Input guards
        /// come first, then the user lookup, branch binding and licence checks, the rights check
        /// and the signature requirement. The payload is built last. The order matters: later steps
        /// read results.Data, edition and funcMap, which earlier steps produce.
        /// </summary>
        public string Execute()
        {
            string script;
            // A non-empty user value overrides any oper_id already set on the request, so the
            // later checks and queries use it.
            if (!string.IsNullOrEmpty(user))
            {
                oper_id = user;
            }
            if (string.IsNullOrEmpty(oper_id) || string.IsNullOrEmpty(password))
            {
                TigerResult<string> err = new TigerResult<string>(false, "帐号密码不为空");
                err.ErrKey = "sys.login_failure";
                return JsonConvert.SerializeObject(err);
            }
            if (string.IsNullOrEmpty(uuid))
            {
                TigerResult<string> err = new TigerResult<string>(false, "未定义企业编号请联系管理员！");
                err.ErrKey = ("sys.login_failure");
                return JsonConvert.SerializeObject(err);
            }
            // The query compares the stored password with the encrypted form, so the plain
            // password never goes into the SQL text; only oper_id is escaped through SqlValue.
            string encryptedPassword = Utility.Utility.EncyptPass(password, false);
            script = string.Format(Logs.GetStringByKey("querystring_1"), SqlValue(oper_id), encryptedPassword);
            try
            {
                TigerResult<user> results = DataService.GetDataForSql<user>(dbHelper, script);
                if (results.Result)
                {
                    // The lookup can succeed with no row or a different operator; both count as a
                    // failed login, and the reply does not say which.
                    if (results.Data == null || results.Data.oper_id != oper_id)
                    {
                        TigerResult<string> err = new TigerResult<string>(false, "sys.login_failure");
                        err.ErrKey = "sys.login_failure";
                        return JsonConvert.SerializeObject(err);
                    }
                    // A user with no edition falls back to the first licensed entry's version;
                    // this indexes ocss before the empty-list check further down.
                    if (string.IsNullOrEmpty(results.Data.edition))
                    {
                        results.Data.edition = Connection.ocss[0].version;
                    }
                    // Branch binding is checked only when the client sends brand_no. The verify
                    // request returns -1 when the client cannot be bound to this login id and 0
                    // when the customer code for the branch is wrong; any other value lets the
                    // login continue.
                    if (!string.IsNullOrEmpty(brand_no))
                    {
                        ba_branch_verify_request request = new ba_branch_verify_request();
                        request.branch_no = brand_no;
                        request.oper_id = oper_id;
                        request.serial_no = serial_no;
                        request.uuid = uuid;
                        request.SetDbHelper();
                        TigerResult<int> verifyResult = request.Realize();
                        if (verifyResult.Data == -1)
                        {
                            TigerResult<string> err = new TigerResult<string>(false, "您的登录客户端不能与登陆的ID绑定");
                            err.ErrKey = CreateErrorKey();
                            return JsonConvert.SerializeObject(err);
                        }
                        if (verifyResult.Data == 0)
                        {
                            TigerResult<string> err = new TigerResult<string>(false, $"{oper_id}您选择用户组编号下与您这个连线档配置点对应的客户名编码信息有误,请重新检查客户名编码[{brand_no}]配置");
                            err.ErrKey = CreateErrorKey();
                            return JsonConvert.SerializeObject(err);
                        }
                    }
                    // The normalized edition replaces the stored value, and every later comparison
                    // (the ocss lookup, points, function filtering) uses this normalized form.
                    string edition = Connection.GetEdition(results.Data.edition);
                    results.Data.edition = edition;
                    // Licence checks apply only outside middleware mode; in middleware mode
                    // control goes straight to the rights check.
                    if (!ConnectionSetting.IsMiddleWare)
                    {
                        if (Connection.ocss == null || Connection.ocss.Count == 0)
                        {
                            TigerResult<string> err = new TigerResult<string>(false, "连线档对应的终端编号为空！");
                            err.ErrKey = CreateErrorKey();
                            return JsonConvert.SerializeObject(err);
                        }
                        if (!Connection.ocss.Exists(t => t.version == edition))
                        {
                            TigerResult<string> err = new TigerResult<string>(false, string.Format(Logs.GetStringByKey("login_title_3"), oper_id, results.Data.edition));
                            err.ErrKey = (CreateErrorKey());
                            return JsonConvert.SerializeObject(err);
                        }
                        // The points allowed for the edition are passed to ValidataPoints with
                        // this device's serial_no, uuid and model, and a failure message from that
                        // call is sent on unchanged under a CreateErrorKey key.
                        int points = Connection.GetPoints(edition);
                        TigerResult<String> result = ObmeNia.Service.Utility.Utility.ValidataPoints(serial_no, edition, uuid, model, points, string.Format(Logs.GetStringByKey("login_title_2"), results.Data.oper_user, results.Data.oper_id));
                        if (!result.Result)
                        {
                            TigerResult<string> err = new TigerResult<string>(false, result.ErrMessage);
                            err.ErrKey = CreateErrorKey();
                            return JsonConvert.SerializeObject(err);
                        }
                        // A branch_no equal to the querystring_6 resource value, after trimming,
                        // is replaced by the querystring_5 value; getpower later checks branch_no
                        // against that same value.
                        if (results.Data.branch_no.Trim() == Logs.GetStringByKey("querystring_6"))
                        {
                            results.Data.branch_no = Logs.GetStringByKey("querystring_5");
                        }
                        results.Data.valid_date = Connection.ocss.FirstOrDefault(t => t.version == edition).valid_date.ToString();
                        string version_name = "";
                        // Each version name is appended after a separator, so the string starts
                        // with one separator. Substring(1, ...) drops that first character,
                        // turning a separator-prefixed list into a plain joined list.
                        Connection.ocss.ForEach(x => version_name = version_name + Logs.GetStringByKey("querystring_8") + x.version_name);
                        results.Data.version_name = version_name != "" ? version_name.Substring(1, version_name.Length - 1) : "";
                        // Days are counted from today's midnight to the stored valid date. For
                        // example, a valid date 12 days ahead gives 12, which sets the warning
                        // Tag. A date 3 days past gives -3: the Tag is set first, but the next
                        // check then returns the expiry error.
                        TimeSpan span = Convert.ToDateTime(results.Data.valid_date) - DateTime.Now.Date;
                        double days = span.TotalDays;
                        if (days <= 30)
                        {
                            results.Tag = string.Format("距离到期时间还有{0}天，到期后无法正常登录系统！", Convert.ToInt32(days));
                        }
                        if (days < 0)
                        {
                            TigerResult<string> err2 = new TigerResult<string>(false, "您好，已到期，无法正常登录系统！");
                            err2.ErrKey = CreateErrorKey();
                            return JsonConvert.SerializeObject(err2);
                        }
                    }
                    // An operator with no granted functions cannot log in even with the right
                    // password, and this check runs in both middleware and licensed modes.
                    Dictionary<string, string> funcMap = Utility.Utility.GetUserFuncs(dbHelper, oper_id);
                    if (funcMap == null || funcMap.Count == 0)
                    {
                        TigerResult<string> err = new TigerResult<string>(false, string.Format(Logs.GetStringByKey("login_title_1"), oper_id));
                        err.ErrKey = CreateErrorKey();
                        return JsonConvert.SerializeObject(err);
                    }
                    // When the configured cusper value equals the querystring_3 resource value,
                    // the client must send verifysign; without it the login fails.
                    TigerResult<cusperinfo> results3 = DataService.GetDataForSql<cusperinfo>(dbHelper, Logs.GetStringByKey("querystring_7"));
                    if (results3 != null && results3.Data != null && !string.IsNullOrEmpty(results3.Data.cusper)
                        && results3.Data.cusper == Logs.GetStringByKey("querystring_3") && string.IsNullOrEmpty(verifysign))
                    {
                        TigerResult<string> err = new TigerResult<string>(false, "缺少验签信息，请联系管理员！");
                        err.ErrKey = "sys.login_failure";
                        return JsonConvert.SerializeObject(err);
                    }
                    // The full user payload (options, functions, review flags, terminal) is built
                    // only for a normal login. In verifying mode it is skipped, and the user
                    // record is still returned and the session still marked.
                    if (string.IsNullOrEmpty(verifying))
                    {
                        // Each system option overwrites the user field only when a value is found,
                        // so an empty option leaves the user's own value in place.
                        string itemRepeat = Utility.Utility.GetSystemOptionValue(dbHelper, "itemRepeat", Logs.GetStringByKey("querystring_4"));
                        if (!string.IsNullOrEmpty(itemRepeat))
                        {
                            results.Data.itemRepeat = itemRepeat;
                        }
                        string use_2unit_flag = Utility.Utility.GetSystemOptionValue(dbHelper, "use_2unit_flag", Logs.GetStringByKey("querystring_4"));
                        if (!string.IsNullOrEmpty(use_2unit_flag))
                        {
                            results.Data.use_2unit_flag = use_2unit_flag;
                        }
                        // Functions are limited to those in the operator's funcMap and ordered by
                        // sort_no, then limited again by edition. An edition "a_b" is split on '_'
                        // and only functions whose func_version contains "b" are kept.
                        List<app_func_list> funcs = SystemFuncService.GenarateFunc().Where(t => funcMap.Keys.Contains(t.func_id)).OrderBy(t => t.sort_no).ToList();
                        string[] _temp_edition; _temp_edition = edition.Split('_');
                        funcs = funcs.Where(t => t.func_version.Contains(_temp_edition[1])).ToList();
                        Logs.Error("user_login", string.Format(Logs.GetStringByKey("querystring_2"), serial_no, _temp_edition[1]));
                        TigerResult<List<ReviewFlagEntity>> reviewFlags = Utility.Utility.GetReviewFlags(dbHelper, oper_id);
                        // A failed review-flag lookup is returned as its own result rather than
                        // wrapped into a login error.
                        if (!reviewFlags.Result)
                        {
                            return JsonConvert.SerializeObject(reviewFlags);
                        }
                        results.Data.review_flags = reviewFlags.Data.ToArray();
                        // Only function classes that hold at least one kept function are sent,
                        // ordered by their own sort_no.
                        results.Data.func_clss = SystemFuncService.GenarateFuncCls().Where(t => funcs.Select(f => f.func_cls).Contains(t.func_cls_id)).OrderBy(t => t.sort_no).ToArray();
                        results.Data.funcs = funcs.ToArray();
                        // getTerminal also writes the next terminal code back to TerminalSeq, so
                        // each full login advances the stored code.
                        results.Data.terminal = getTerminal();
                        Utility.Utility.GetClsforUser(dbHelper, serial_no, oper_id, true);
                    }
                    // The session for uuid is marked only after every check has passed; all
                    // earlier returns leave it untouched.
                    SessionManager.Instance.AddOrUpdateSession(uuid, true);
                    return JsonConvert.SerializeObject(results);
                }
                else
                {
                    // When the user lookup fails in verifying mode, the reply is a success with
                    // "sys.verify_ok" instead of a login error.
                    if (!string.IsNullOrEmpty(verifying) && verifying == Logs.GetStringByKey("querystring_3"))
                    {
                        TigerResult<string> err = new TigerResult<string>(true, "");
                        err.ErrKey = ("sys.verify_ok");
                        return JsonConvert.SerializeObject(err);
                    }
                    if (string.IsNullOrEmpty(results.ErrKey))
                    {
                        TigerResult<string> err = new TigerResult<string>(false, Logs.GetStringByKey("login_title_4"));
                        err.ErrKey = "sys.login_failure";
                        return JsonConvert.SerializeObject(err);
                    }
                    // Errors keyed by the querystring_4 or querystring_9 resource values are
                    // returned exactly as the data service produced them; every other key is
                    // rewrapped below as "sys.login_failure".
                    if (results.ErrKey == Logs.GetStringByKey("querystring_4") || results.ErrKey == Logs.GetStringByKey("querystring_9"))
                    {
                        return JsonConvert.SerializeObject(results);
                    }
                    // For the querystring_3 key, the service's own message is replaced by the
                    // generic failure key before wrapping.
                    if (results.ErrKey == Logs.GetStringByKey("querystring_3"))
                    {
                        results.ErrMessage = "sys.login_failure";
                    }
                    TigerResult<string> err3 = new TigerResult<string>(false, results.ErrMessage);
                    err3.ErrKey = "sys.login_failure";
                    return JsonConvert.SerializeObject(err3);
                }
            }
            catch (Exception ex)
            {
                Logs.Error("user_login", ex.ToString());
                // The condition reduces to "verifying is not the querystring_3 value". In that
                // case the exception text comes back as a failure; in verifying mode the same text
                // comes back as a success with "sys.verify_ok".
                if (string.IsNullOrEmpty(verifying) || (!string.IsNullOrEmpty(verifying) && verifying != Logs.GetStringByKey("querystring_3")))
                {
                    TigerResult<string> err = new TigerResult<string>(false, ex.ToString());
                    err.ErrKey = "sys.login_failure";
                    return JsonConvert.SerializeObject(err);
                }
                else
                {
                    TigerResult<string> err = new TigerResult<string>(true, ex.ToString());
                    err.ErrKey = ("sys.verify_ok");

                    return JsonConvert.SerializeObject(err);
                }

            }

        }
        private VerifysignEntity GetVerifysign(string edition)
        {
            DbHelper dbHelper;
            VerifysignEntity verifysign ;
            List<string> _machinerys;
            string script;
            if (ConnectionSetting.IsMiddleWare)
            {
                return null;
            }
            dbHelper = ConnectionSetting.OnlineSourceDB;
            verifysign = new VerifysignEntity();
            _machinerys = new List<string>();
            if (!NotVerifysign.Contains(serial_no))
            {
                script = string.Format("select machinery from versionCtr where W1='{0}' and version='{1}' ", SqlValue(serial_no), SqlValue(edition));
                TigerResult<DataTable> result = DataService.GetDataForSql<DataTable>(dbHelper, script);
                if (!result.Result)
                {
                    return null;
                }
                IEnumerator enumerator = result.Data.Rows.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        DataRow line = (DataRow)enumerator.Current;
                        string name = line["machinery"].ToString();
                        if (name != null && name != "")
                        {
                            _machinerys.Add(MD5Helper.EncryptDES(name, "CHANGEME"));
                        }
                    }
                }
                finally
                {
                    if (enumerator is IDisposable disposable) disposable.Dispose();
                }
            }
            verifysign.LastUpdateDateTime = MD5Helper.EncryptDES(DateTime.Now.ToString(), "CHANGEME");
            verifysign.Machinerys = _machinerys;
            return verifysign;
        }

        /// <summary>
        /// Picks the error key by mode: "sys.error_formulate_verify_info" when verifying matches
        /// the querystring_3 value, otherwise "sys.error_outside_verify_info". The licence and
        /// rights failures in Execute use this key.
        /// </summary>
        private string CreateErrorKey()
        {
            string framework = "";
            if (!string.IsNullOrEmpty(verifying) && verifying == Logs.GetStringByKey("querystring_3"))
            {
                framework = "sys.error_formulate_verify_info";
            }
            else
            {
                framework = "sys.error_outside_verify_info";
            }
            return framework;
        }
        /// <summary>
        /// Returns the terminal code for this uuid and serial_no and stores the next one. When
        /// exactly two rows match, the first row's code is returned unchanged and nothing is
        /// written. Otherwise the single row's code (or "A0" when there is none) is advanced and
        /// written back.
        /// </summary>
        private string getTerminal()
        {
            string script;
            script = string.Format("select terminal from TerminalSeq where uuid ='{0}' and serial_no='{1}'", SqlValue(uuid), SqlValue(serial_no));
            TigerResult<DataTable> result = DataService.GetDataForSql<DataTable>(ConnectionSetting.OnlineSourceDB, script);
            String temp = "";
            String str = "";
            if (result.Result)
            {
                // Only counts of 2 and 1 are handled; any other count leaves temp empty, so the
                // code falls back to "A0".
                if (result.Data.Rows.Count == 2)
                {
                    return result.Data.Rows[0]["terminal"].ToString();
                }
                if (result.Data.Rows.Count == 1)
                {
                    temp = result.Data.Rows[0]["terminal"].ToString();
                }
            }
            if (temp == null || temp == "")
            {
                str = "A0";
            }
            else
            {
                // The second character is read as the digit, so the stored code must have at least
                // two characters with a digit in position two. For example, "A3" becomes "A4".
                int i = Convert.ToInt32(temp.Substring(1, 1));
                if (i < 9)
                {
                    String a = temp.Substring(0, 1);
                    str = a + (i + 1).ToString();
                }
                else
                {
                    // After digit 9 the letter is advanced by one ASCII code: "A9" gives 'B',
                    // followed by the querystring_4 resource value in place of the digit.
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    byte[] next = new byte[] { (byte)(encoding.GetBytes(temp.Substring(0, 1))[0] + 1) };
                    str = encoding.GetString(next) + Logs.GetStringByKey("querystring_4");
                }
            }
            // The update matches on the same uuid and serial_no as the select, so when no row
            // exists it changes nothing, yet the computed code is still returned.
            script = string.Format("update TerminalSeq set terminal='{2}' where uuid ='{0}' and serial_no='{1}'", SqlValue(uuid), SqlValue(serial_no), SqlValue(str));
            DataService.ExecuteNonQuery(ConnectionSetting.OnlineSourceDB, script);
            return str;
        }

        /// <summary>
        /// Builds the operator's rights list: each right is mapped through the edition filter
        /// below, then its value is adjusted by the pick group, the branch and the licensed
        /// editions. The checks run in order, so a later one can override an earlier value.
        /// </summary>
        private List<power> getpower(string branch_no)
        {
            string pickGroup = Utility.Utility.GetPickGroupforUser(dbHelper, serial_no, oper_id);
            List<power> results = new List<power>();
            foreach (var p in Utility.Utility.GetUserRights(dbHelper, oper_id))
            {
                var h = getpower(p.func, p.value);
                // The picking right comes from pick-group membership rather than the stored value:
                // no pick group gives the querystring_4 value, and any pick group gives the
                // querystring_3 value.
                if (h.func == func.picking && pickGroup == "")
                {
                    h.value = Logs.GetStringByKey("querystring_4");
                }
                if (h.func == func.picking && pickGroup != "")
                {
                    h.value = Logs.GetStringByKey("querystring_3");
                }
                // For a branch_no that does not contain the querystring_5 value, rights still
                // equal to the querystring_3 value are lowered: purchase becomes the
                // querystring_10 value, and demand, distribution tasks, pick-separation and car
                // loading become the querystring_4 value.
                if (!branch_no.Contains(Logs.GetStringByKey("querystring_5")) && h.value == Logs.GetStringByKey("querystring_3"))
                {
                    if (h.func == func.purchase)
                    {
                        h.value = Logs.GetStringByKey("querystring_10");
                    }
                    if (h.func == func.demand)
                    {
                        h.value = Logs.GetStringByKey("querystring_4");
                    }
                    if (h.func == func.distri_task)
                    {
                        h.value = Logs.GetStringByKey("querystring_4");
                    }
                    if (h.func == func.dtbt_pick_sep)
                    {
                        h.value = Logs.GetStringByKey("querystring_4");
                    }
                    if (h.func == func.dtbt_load_car)
                    {
                        h.value = Logs.GetStringByKey("querystring_4");
                    }
                }
                // Without a Distribution_W58 licence, purchase is always set to the querystring_10
                // value, whatever the checks above decided.
                if (h.func == func.purchase && Connection.ocss.Where(t => t.version == version.Distribution_W58.ToString()).Count() == 0)
                {
                    h.value = Logs.GetStringByKey("querystring_10");
                }
                results.Add(h);
            }
            return results;
        }
        /// <summary>
        /// Keeps a right only if at least one licensed edition allows it. Distribution_W58 is
        /// checked first, then Sale_W57, then WarehouseOperator_W56. A right allowed by none
        /// becomes func.note with the same value.
        /// </summary>
        private power getpower(func point, string value)
        {
            if (Connection.ocss.Where(t => t.version == version.Distribution_W58.ToString()).Count() > 0)
            {
                if (point == default(func) || point == func.demand || point == func.purchase || point == func.purchase_rpt || point == func.purchase_in || point == func.purchase_validata_in || point == func.distri_task || point == func.picking || point == func.dtbt_pick_sep || point == func.dtbt_load_car || point == func.invty_make || point == func.branch_recpt || point == func.item_add || point == func.item_edit || point == func.item_edit_price || point == func.item_rpt || point == func.collect)
                    return new power(point, value);
            }
            if (Connection.ocss.Where(t => t.version == version.Sale_W57.ToString()).Count() > 0)
            {
                if (point == func.item_add || point == func.item_rpt || point == func.purchase || point == func.purchase_rpt || point == func.invty_make || point == func.item_edit || point == func.item_edit_price || point == func.posSaleBatch || point == func.posSale || point == func.clock || point == func.in_common || point == func.collect || point == func.allocate)
                    return new power(point, value);
            }
            if (Connection.ocss.Where(t => t.version == version.WarehouseOperator_W56.ToString()).Count() > 0)
            {
                if (point == func.item_add || point == func.item_rpt || point == func.purchase || point == func.purchase_rpt || point == func.invty_make || point == func.item_edit || point == func.item_edit_price || point == func.in_common || point == func.collect || point == func.allocate)
                    return new power(point, value);
            }
            return new power(func.note, value);
        }
        /// <summary>
        /// The same name is used as the tag in this request's log entries.
        /// </summary>
        public string RequestName()
        {
            return "user_login";
        }

        /// <summary>
        /// Converts rights to the m/power pairs returned to clients, dropping every func.note
        /// entry, which getpower uses for rights no licensed edition allows.
        /// </summary>
        private m_power[] powerConvert(List<power> powers)
        {
            List<m_power> ms = new List<m_power>();
            foreach (power tmp in powers)
            {
                if (tmp.func != func.note)
                {
                    ms.Add(new m_power() { m = tmp.func.ToString(), power = tmp.value });
                }
            }
            return ms.ToArray();
        }
        private void UpdateDataBase()
        {
           
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null is
        /// returned as null.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
