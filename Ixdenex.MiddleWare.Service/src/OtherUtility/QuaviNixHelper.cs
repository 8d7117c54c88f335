/*
 * Connects an external member and coupon service, reached through a configured base URL, to the
 * local database. The static constructor reads the service settings once and starts a thread that
 * reloads the coupon-type cache every three minutes. GetCoupon, GetCoupons and GetCouponType read
 * that cache. Most public methods decrypt a JSON payload with MD5Helper.AesDecrypt and aes_key
 * into one of the private parameter classes, run SQL through the shared DB helper, and return a
 * JSON string with success and message fields rather than throwing. GetCardID and UseCouponNotice
 * log their errors and rethrow instead. Coupon ids are built from the current time, a random
 * number and the shared flow_no counter.
 */
namespace Ixdenex.MiddleWare.Service.OtherUtility 
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Web;
    using Ixdenex.Global;
    using Ixdenex.MiddleWare.Business;
    using Ixdenex.MiddleWare.Business.LogService;
    using Tiger.Utility.DbAccess;

    /// <summary>
    /// All state is static, so every caller shares one configuration, one coupon cache and one flow
    /// counter. The first access to any member runs the static constructor, which loads all three.
    /// </summary>
    public class QuaviNixHelper
    {
        /// <summary>
        /// Passed as the second argument to UP_quavinix_member_sync when a member is synced. It
        /// stays empty until the static constructor reads the QUAVINIX_VIP_TYPE option.
        /// </summary>
        public static string vip_type;
        /// <summary>
        /// Key given to every MD5Helper.AesDecrypt and AesEncrypt call in this class, so the remote
        /// side must use the same value.
        /// </summary>
        public static string aes_key;
        /// <summary>
        /// Base URL for the get_user_backs and coupon-use calls. UseCouponNotice returns at once
        /// while it is empty.
        /// </summary>
        public static string quavinix_url;
        /// <summary>
        /// Cache keyed by coupon_type_no. LoadCouponType writes it on the reload thread, and
        /// request methods read it. A coupon request whose type is not a key here fails.
        /// </summary>
        private static Dictionary<string, coupon_type> coupon_types;
        private static Random random;
        /// <summary>
        /// Counter appended to generated coupon ids. It is incremented before use and reset to 0
        /// when it reaches 9999, so ids carry 1 through 9998 and then 0 after a wrap.
        /// </summary>
        private static int flow_no;
        /// <summary>
        /// Inserts one coupon_log row with CREATE_TIME taken from the database server clock, not
        /// from this process.
        /// </summary>
        private static string sql;
        private static string coupons_sql;
        private static string sqlGetExchangeItemList;
        private static string sqlGetHasExchangeItemList;
        private static string sqlExchangeItem;
        private static string sqlExchangeCoupon;
        private static string sqlGetExchangeItemDetail;

        static QuaviNixHelper()
        {
            vip_type = "";
            aes_key = "";
            quavinix_url = "";
            coupon_types = new Dictionary<string, coupon_type>();
            random = new Random();
            flow_no = 0;
            sql = @"insert into coupon_log (id,card_id,coupon_no,CREATE_TIME,valid_begin_time,valid_end_time) 
                    values (@id,@card_id,@coupon_no,getdate(),@begin_time,@end_time)";
            coupons_sql = @"insert into coupon_log (id,card_id,coupon_no,CREATE_TIME,valid_begin_time,valid_end_time) 
                    select item as id, @card_id as card_id,'' as coupon_no, getdate() as CREATE_TIME, @begin_time, @end_time from dbo.Fn_Split(@ids,',')";
            // Returns two result sets: first the rows numbered by ascending exchange_points whose
            // rowNum lies between @offset and @limit inclusive, then the total count of matching
            // items. Callers read Tables[0] for the page and Tables[1] for the total.
            sqlGetExchangeItemList = "select * from (select ROW_NUMBER() over (order by exchange_points) as rowNum, * from dbo.exchange_item where item_name like @itemName) t where rowNum between @offset and @limit order by rowNum select count(*) from dbo.exchange_item where item_name like @itemName";
            // Same paging shape as the list query, but over one mobile number's exchange log,
            // newest first. Columns are aliased to the names the caller reads (exchange_time,
            // item_path, card_no, card_pwd), and item_pic is returned twice.
            sqlGetHasExchangeItemList = "select * from (select ROW_NUMBER() over (order by l.create_time desc) as rowNum, i.sub_item_no,i.item_name,l.create_time as exchange_time,i.item_pic,i.item_pic as item_path,l.awards_no as card_no,l.awards_password as card_pwd,i.item_type from exchange_item_cust_log as l with(nolock) join exchange_item as i with(nolock) on l.sub_item_no = i.sub_item_no where i.item_name like @itemName and l.mobile_no = @mobileNo) t where rowNum between @offset and @limit order by rowNum select count(*) from exchange_item_cust_log as l with(nolock) join exchange_item as i with(nolock) on l.sub_item_no = i.sub_item_no where i.item_name like @itemName and l.mobile_no = @mobileNo";
            // Runs UP_exchange_item_new with 0 as the third argument. The coupon variant below
            // differs only by passing 1, and ExchangeItem chooses between them by exchangeType.
            // set nocount on stops row-count messages from mixing with the output parameters.
            sqlExchangeItem = "set nocount on exec [UP_exchange_item_new] @mobileNo,@subItemNo,0,@errorCode output,@errorText output";
            sqlExchangeCoupon = "set nocount on exec [UP_exchange_item_new] @mobileNo,@subItemNo,1,@errorCode output,@errorText output";
            // Two result sets from one round trip: the item row, then its images ordered by
            // image_type and order_index. GetExchangeItemDetail splits the images by type.
            sqlGetExchangeItemDetail = @"select sub_item_no,item_name,item_pic as image_path,msg_tip as exchange_tip,item_desc,item_type from exchange_item where sub_item_no = @subItemNo
                    select image_type,order_index,item_path from exchange_item_image where sub_item_no = @subItemNo order by image_type,order_index";
            try
            {
                // The loop never ends. It reloads the cache, then sleeps three minutes. The first
                // load runs right after the thread starts, so until it finishes the cache is empty
                // and coupon requests report failure.
                var thread = new Thread(() =>
                {
                    while (true)
                    {
                        LoadCouponType();
                        Thread.Sleep(TimeSpan.FromMinutes(3));
                    }
                });

                // Settings come from the system option table, with empty strings as defaults, so a
                // missing option leaves the matching field empty.
                vip_type = GlobalHelper._Global.GetSysOptionValue("QUAVINIX_VIP_TYPE", "");
                aes_key = GlobalHelper._Global.GetSysOptionValue("QUAVINIX_AES_KEY", "");
                quavinix_url = GlobalHelper._Global.GetSysOptionValue("QUAVINIX_URL", "");

                // The thread is started only after all three options are read. If reading them
                // throws, the thread never starts, the cache stays empty, and the error is only
                // logged.
                thread.Start();
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("GuandDianHelper", ex.ToString());
            }
        }

        /// <summary>
        /// Fills four bytes from a cryptographic generator, reads them as an unsigned 32-bit
        /// integer and reduces it modulo maxValue, so the result lies in 0 to maxValue−1. With
        /// maxValue 999999 it returns at most 999998. maxValue must be positive: 0 makes the modulo
        /// divide by zero.
        /// </summary>
        private static int NextRandomNumber(int maxValue)
        {
            var buffer = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(buffer);
            }
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
        }

        /// <summary>
        /// Shortens charslen one step per recursive call until the ASCII byte count of the first
        /// charslen characters is at most maxlen, then returns that length. ASCII encoding writes
        /// one byte for each ordinary character, so a 25-character name with maxlen 20 recurses
        /// five times and returns 20. A name already within the limit returns its own length
        /// unchanged.
        /// </summary>
        private static int GetCharsLenByMaxAsciiLen(char[] chars, int charslen, int maxlen)
        {
            if (Encoding.ASCII.GetByteCount(chars, 0, charslen) > maxlen)
            {
                return GetCharsLenByMaxAsciiLen(chars, charslen - 1, maxlen);
            }
            else
            {
                return charslen;
            }
        }
        
        /// <summary>
        /// Decodes base64 UTF-8 content whose last ten characters are an expiry time in seconds
        /// since 1970 and whose rest is forwarded to the remote get_user_backs API. It then syncs
        /// the returned member through UP_quavinix_member_sync and returns JSON whose token is the
        /// trimmed user field. Every failure comes back as JSON with success false; nothing is
        /// thrown to the caller.
        /// </summary>
        public static string GetUser(string content)
        {
            try
            {
                 // A string that is not valid base64 lands in the catch below, which logs it and
                 // returns the raw input in the message.
                 content = Encoding.UTF8.GetString(Convert.FromBase64String(content));
            }
            catch
            {
                var r = string.Format("数据解码失败:{0}", content);
                Logger.WriteErrorLog("QuaviNixHelper.GetCardID", r);
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = r
                });
            }
            
            // At least eleven characters are required, so at least one character remains in front
            // of the ten-digit timestamp.
            if (content.Length <= 10)
            {
                var r = string.Format("无效的数据格式:{0}", content);
                Logger.WriteErrorLog("QuaviNixHelper.GetCardID", r);
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = r
                });
            }
            
            try
            {
                // Parsing fails, and the outer catch answers, if the last ten characters are not
                // digits.
                var time = long.Parse(content.Substring(content.Length - 10));

                // 1970年1月1日开始的秒数
                var beginTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

                // The 1970 origin is converted to local time, so the expiry is compared with local
                // DateTime.Now. An expiry earlier than now means the code has expired.
                if (beginTime.AddSeconds(time) < DateTime.Now)
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = "二维码已过期",
                    });
                }

                // The part before the timestamp is placed into the query string as it is, with no
                // URL encoding.
                var postDataStr = content.Substring(0, content.Length - 10);
                //返回结果
                var get_user_backs_par_dict = JsonTools.JavaJsonToObject<Dictionary<string, object>>(HttpHelper.GetHttp($"{quavinix_url}/api/get_user_backs?content={postDataStr}",
                  true, 180000));

                // Only a code of "200" counts as success. In any other case the remote message is
                // returned, and if the response has no message key the lookup throws into the
                // outer catch.
                if (!get_user_backs_par_dict.ContainsKey("code")
                    || get_user_backs_par_dict["code"].ToString() != "200")
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = get_user_backs_par_dict["message"].ToString()
                    });
                }

                if (!get_user_backs_par_dict.ContainsKey("data")
                    || get_user_backs_par_dict["data"] == null)
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = "积分兑换专用-通讯失败:" + get_user_backs_par_dict["message"].ToString()
                    });
                }

                // Serializes the data value back to JSON and parses it again to get a dictionary
                // of its own fields, which replaces the outer response.
                get_user_backs_par_dict = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(get_user_backs_par_dict["data"]));

                // QUAVINIX_USER holds the base URL for a remote member sync, and QUAVINIX_SYNC
                // must be "1" to turn it on. Its default "2" leaves it off.
                var ip = GlobalHelper._Global.GetSysOptionValue("QUAVINIX_USER", "");
                var syncFlag = GlobalHelper._Global.GetSysOptionValue("QUAVINIX_SYNC", "2");

                // The display name is the ip field when it is present and non-null, otherwise the
                // user field. A response without an ip key throws here.
                var name = get_user_backs_par_dict["ip"] == null
                    ? get_user_backs_par_dict["user"].ToString().Trim()
                    : get_user_backs_par_dict["ip"].ToString().Trim();
                // Cuts the name to at most 20 characters as measured by ASCII byte count before it
                // goes into the sync call.
                var chars = name.ToCharArray();
                var len = GetCharsLenByMaxAsciiLen(chars, name.Length, 20);
                if (len != chars.Length)
                {
                    name = new string(chars, 0, len);
                }

                // Arguments in order are user, vip_type, name and child. Single quotes in the
                // three response values are doubled so they stay inside their SQL string literals.
                var syncSql = string.Format("exec UP_quavinix_member_sync '{0}','{1}','{2}','{3}'",
                    get_user_backs_par_dict["user"].ToString().Trim().Replace("'", "''"),
                    vip_type,
                    name.Replace("'", "''"),
                    get_user_backs_par_dict["child"].ToString().Trim().Replace("'", "''"));

                // When remote sync is on, the same SQL text is URL-encoded and posted with
                // from=quavinix. The local execution below runs in either case.
                if (!string.IsNullOrEmpty(ip) && syncFlag == "1")
                {
                    string token = HttpHelper.PostWebRequest(ip + "/api/sync_member",
                        "sql=" + HttpUtility.UrlEncode(syncSql) + "&from=quavinix",
                        Encoding.UTF8, true,
                        "application/x-www-form-urlencoded");

                    if (!token.Contains(token))
                    {
                        return JsonTools.JavaObjectToJson(new
                        {
                            success = false,
                            message = "同步会员信息失败:" + token
                        });
                    }
                }

                // Runs the member sync on the local database whether or not the remote post
                // happened. An error here goes to the catch, so no token is returned.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(syncSql, new IDbDataParameter[0]);

                return JsonTools.JavaObjectToJson(new
                {
                    success = true,
                    message = "",
                    token = get_user_backs_par_dict["user"].ToString().Trim()
                });
            }
            catch (Exception ex)
            {
                // Logged under the GetCardID tag, and only the exception message goes back to the
                // caller.
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetCardID", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = ex.Message
                });
            }
        }

        /// <summary>
        /// Follows the same decode, expiry check, remote lookup and member sync as GetUser, but
        /// returns the bare trimmed user string and signals every failure by throwing. There is no
        /// length check and no 20-character name cut, and the remote post passes false as its
        /// fourth argument.
        /// </summary>
        public static string GetCardID(string content)
        {
            try
            {
                content = Encoding.UTF8.GetString(Convert.FromBase64String(content));

                // Content shorter than ten characters makes Substring throw. Like every error in
                // this method, it is logged and rethrown.
                var time = long.Parse(content.Substring(content.Length - 10));

                // 1970年1月1日开始的秒数
                var beginTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

                if (beginTime.AddSeconds(time) < DateTime.Now)
                {
                    // An expired code is raised as an exception, so callers see it the same way as
                    // a transport failure.
                    throw new Exception("二维码已过期");
                }

                content = content.Substring(0, content.Length - 10);

                //返回结果
                var get_user_backs_par_dict = JsonTools.JavaJsonToObject<Dictionary<string, object>>(HttpHelper.GetHttp($"{quavinix_url}/api/get_user_backs?content={content}",
                    true, 180000));

                if (!get_user_backs_par_dict.ContainsKey("code")
                    || get_user_backs_par_dict["code"].ToString() != "200")
                {
                    throw new Exception(get_user_backs_par_dict["message"].ToString());
                }

                if (!get_user_backs_par_dict.ContainsKey("data")
                    || get_user_backs_par_dict["data"] == null)
                {
                    throw new Exception("积分兑换专用-通讯失败:" + get_user_backs_par_dict["message"].ToString());
                }

                get_user_backs_par_dict = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(get_user_backs_par_dict["data"]));

                var ip = GlobalHelper._Global.GetSysOptionValue("QUAVINIX_USER", "");
                var syncFlag = GlobalHelper._Global.GetSysOptionValue("QUAVINIX_SYNC", "2");

                // Same argument order and quote doubling as in GetUser, except the name is used at
                // full length.
                var syncSql = string.Format("exec UP_quavinix_member_sync '{0}','{1}','{2}','{3}'",
                    get_user_backs_par_dict["user"].ToString().Trim().Replace("'", "''"),
                    vip_type,
                    (get_user_backs_par_dict["ip"] == null
                        ? get_user_backs_par_dict["user"].ToString().Trim()
                        : get_user_backs_par_dict["ip"].ToString().Trim()).Replace("'", "''"),
                    get_user_backs_par_dict["child"].ToString().Trim().Replace("'", "''"));

                if (!string.IsNullOrEmpty(ip) && syncFlag == "1")
                {
                    string token = HttpHelper.PostWebRequest(ip + "/api/sync_member",
                        "sql=" + HttpUtility.UrlEncode(syncSql) + "&from=quavinix",
                        Encoding.UTF8, false,
                        "application/x-www-form-urlencoded");

                    if (!token.Contains(token))
                    {
                        return JsonTools.JavaObjectToJson(new
                        {
                            success = false,
                            message = "同步会员信息失败:" + token
                        });
                    }
                }

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(syncSql, new IDbDataParameter[0]);

                return get_user_backs_par_dict["user"].ToString().Trim();
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetCardID", ex.ToString());
                // Callers must handle the rethrown exception; the database log entry is written
                // before it leaves.
                throw ex;
            }
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte in input order, so {0x0A, 0xFF} becomes "0aff"
        /// and an empty array gives an empty string.
        /// </summary>
        public static string bytesToHexStr(byte[] bcd)
        {
            StringBuilder s = new StringBuilder();
            byte[] bytes = bcd;
            for (int i = 0; i < bytes.Length; i++)
            {
                byte v = bytes[i];
                s.Append(v.ToString("x2"));
            }
            return s.ToString().ToLower();
        }

        /// <summary>
        /// content is a comma-separated list of coupon numbers. The query finds the card of a
        /// coupon_log row whose coupon_no is in that list, then hands off to the three-argument
        /// overload. Wrapping both sides in commas makes the match exact: for "A1,B2" the list
        /// becomes ",A1,B2," and coupon_no "B2" is sought as ",B2,", so "B" alone does not match.
        /// </summary>
        public static void UseCouponNotice(string branch_no, string content)
        {
            if (string.IsNullOrEmpty(quavinix_url)) return;

            object coupon_id = GlobalHelper._Global.GetDBHelper().ExecuteScalar(
                "select top 1 card_id from coupon_log where charindex(',' + coupon_no + ',', ',' + @coupons + ',') > 0",
                new IDbDataParameter[] { new SqlParameter("coupons", content) });
            // No matching row, or an empty card_id, means no notice is sent and nothing is logged.
            if (coupon_id != null && !coupon_id.ToString().Equals(""))
            {
                UseCouponNotice(branch_no, coupon_id.ToString(), content);
            }

        }

        /// <summary>
        /// Finds a coupon_log id for the card, builds JSON with that id, the branch and the coupon
        /// array, base64-encodes it and encrypts it with aes_key. The encrypted result is then
        /// turned from base64 into lowercase hex and posted as the content field. Elapsed time and
        /// the response are logged.
        /// </summary>
        public static void UseCouponNotice(string branch_no, string card_id, string content)
        {
            try
            {
                // A card with no coupon_log row ends the method quietly with no request.
                object coupon_id = GlobalHelper._Global.GetDBHelper().ExecuteScalar(
                    "select top 1 id from coupon_log where card_id = @card_id",
                    new IDbDataParameter[] { new SqlParameter("card_id", card_id) });

                if (coupon_id == null || coupon_id.ToString().Equals("")) return;

                // The coupons array comes from splitting content on commas, so "A1,B2" is sent as
                // two elements. The encrypted result must be valid base64, because the next line
                // decodes it.
                content = MD5Helper.AesEncrypt(Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                {
                    id = coupon_id.ToString(),
                    branch_no = branch_no,
                    coupons = content.Split(',')
                }))), aes_key, true);
                // The remote side receives hex text, not base64: two characters per encrypted
                // byte.
                content = bytesToHexStr(Convert.FromBase64String(content));

                DateTime now = DateTime.Now;
                var jsonData = HttpHelper.JsonPostWebRequest($"{quavinix_url}/api/coupons/use_coupon/log", JsonTools.JavaObjectToJson(new { content = content }), Encoding.UTF8, true);
                TimeSpan s = DateTime.Now.Subtract(now);

                // Seconds are written with three decimals, for example "0.500" for half a second,
                // next to the card and the coupon_log id.
                Logger.WriteTOBPLog("UseCouponNotice", string.Format("card_id:{0},id:{1},seconds:{2}", card_id, coupon_id, s.TotalSeconds.ToString("F3")), jsonData);
            }
            catch (Exception ex)
            {
                // Rethrowing means the single-argument overload also passes the error on to its
                // caller.
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetCardID", ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Reads every coupon_type row and builds a coupon_type for each, attaching the matching
        /// branch names and restricted items. The cache is then brought in line: types no longer
        /// present are removed and the rest are added or replaced. Any exception stops the load and
        /// is logged, and the cache keeps what it held.
        /// </summary>
        private static void LoadCouponType()
        {
            try
            {
                var types = new List<coupon_type>();

                // Numeric columns are parsed from their text. A NULL becomes an empty string that
                // fails to parse, which aborts the whole load into the catch.
                foreach (DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet("select * from coupon_type with(nolock)", new IDbDataParameter[0]).Tables[0].Rows)
                {
                    // String columns map NULL to an empty string. The two limit flags become true
                    // only when the column text is exactly "2", so "1" or NULL give false.
                    types.Add(new coupon_type
                    {
                        allow_reuse = int.Parse(dr["allow_reuse"].ToString()),
                        cash_dsct_flag = int.Parse(dr["cash_dsct_flag"].ToString()),
                        dsct_rate = decimal.Parse(dr["dsct_rate"].ToString()),
                        limit_sale_price = decimal.Parse(dr["limit_sale_price"].ToString()),
                        max_offset_amt = decimal.Parse(dr["max_offset_amt"].ToString()),
                        paychah_need_over_amt = decimal.Parse(dr["paychah_need_over_amt"].ToString()),
                        cash_amt = decimal.Parse(dr["cash_amt"].ToString()),
                        valid_active_way = int.Parse(dr["valid_active_way"].ToString()),
                        valid_day = int.Parse(dr["valid_day"].ToString()),
                        branch_list = dr["branch_list"] is DBNull ? "" : dr["branch_list"].ToString(),
                        coupon_describe = dr["coupon_describe"] is DBNull ? "" : dr["coupon_describe"].ToString(),
                        coupon_name = dr["coupon_name"] is DBNull ? "" : dr["coupon_name"].ToString(),
                        coupon_type_no = dr["coupon_type_no"] is DBNull ? "" : dr["coupon_type_no"].ToString(),
                        fix_end_time = dr["fix_end_time"] is DBNull ? "" : dr["fix_end_time"].ToString(),
                        fix_start_time = dr["fix_start_time"] is DBNull ? "" : dr["fix_start_time"].ToString(),
                        limit_begin_time = dr["limit_begin_time"] is DBNull ? "" : dr["limit_begin_time"].ToString(),
                        limit_end_time = dr["limit_end_time"] is DBNull ? "" : dr["limit_end_time"].ToString(),
                        limit_item_type = dr["limit_item_type"] is DBNull ? "" : dr["limit_item_type"].ToString(),
                        limit_week = dr["limit_week"] is DBNull ? "" : dr["limit_week"].ToString(),
                        limit_specpx_item = !(dr["limit_specpx_item"] is DBNull) && dr["limit_specpx_item"].ToString().Equals("2"),
                        limit_vippx_item = !(dr["limit_vippx_item"] is DBNull) && dr["limit_vippx_item"].ToString().Equals("2")
                    });
                    // The object just added is taken back from the list so its branch and item
                    // lists can be filled in place.
                    var coupon_type = types.Last();
                    
                    // branch_list is a comma-separated list of branch numbers, matched exactly
                    // with the same comma wrapping used for coupons. When it is empty,
                    // branch_lists stays null.
                    if (!string.IsNullOrEmpty(coupon_type.branch_list))
                    {
                        coupon_type.branch_lists = new List<coupon_type_branch_item>();
                        foreach (DataRow dr2 in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(
                            "select branch_no, branch_name from branch_info where charindex(',' + branch_no + ',', ',' + @branch_list + ',') > 0",
                            new IDbDataParameter[] { new SqlParameter("branch_list", coupon_type.branch_list) }).Tables[0].Rows)
                        {
                            coupon_type.branch_lists.Add(new coupon_type_branch_item
                            {
                                branch_no = dr2["branch_no"].ToString().Trim(),
                                branch_name = dr2["branch_name"].ToString()
                            });
                        }
                    }
                    // limit_item_type picks the item_info column that coupon_type_item.item_no is
                    // compared with: "1" item_no, "2" or "3" item_clsno, "4" or "5" item_brand.
                    // The same value also filters coupon_type_item.limit_type, so "2" and "3"
                    // share a join but read different rows. Any other value leaves pm_limit_item
                    // null.
                    if (!string.IsNullOrEmpty(coupon_type.limit_item_type))
                    {
                        var type = "";
                        switch (coupon_type.limit_item_type)
                        {
                            case "1":
                                type = "select i.item_no, i.item_name from item_info i join coupon_type_item c on c.item_no = i.item_no where c.coupon_type_no = @coupon_type_no and c.limit_type = @limit_item_type";
                                break;
                            case "2":
                            case "3":
                                type = "select i.item_no, i.item_name from item_info i join coupon_type_item c on c.item_no = i.item_clsno where c.coupon_type_no = @coupon_type_no and c.limit_type = @limit_item_type";
                                break;
                            case "4":
                            case "5":
                                type = "select i.item_no, i.item_name from item_info i join coupon_type_item c on c.item_no = i.item_brand where c.coupon_type_no = @coupon_type_no and c.limit_type = @limit_item_type";
                                break;
                        }
                        if (!string.IsNullOrEmpty(type))
                        {
                            coupon_type.pm_limit_item = new List<coupon_type_limit_item>();
                            foreach (DataRow dr2 in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(type, new SqlParameter[] { new SqlParameter("coupon_type_no", coupon_type.coupon_type_no), new SqlParameter("limit_item_type", coupon_type.limit_item_type) }).Tables[0].Rows)
                            {
                                coupon_type.pm_limit_item.Add(new coupon_type_limit_item
                                {
                                    item_no = (dr2["item_no"] is DBNull ? "" : dr2["item_no"].ToString().Trim()),
                                    item_name = (dr2["item_name"] is DBNull ? "" : dr2["item_name"].ToString().Trim())
                                });
                            }
                        }
                    }

                    // Collects the cached keys not found among the loaded types into a list first,
                    // so removing them does not change the dictionary while its key collection is
                    // being enumerated.
                    foreach (string str in (from p in coupon_types.Keys
                        where !types.Exists(delegate(coupon_type t)
                        {
                            return p == t.coupon_type_no;
                        })
                        select p).ToList())
                    {
                        coupon_types.Remove(str);
                    }
                    // Inserts new coupon types and replaces existing entries with the freshly
                    // loaded objects, so readers see the new list instances.
                    foreach (coupon_type item in types)
                    {
                        if (!coupon_types.ContainsKey(item.coupon_type_no))
                        {
                            coupon_types.Add(item.coupon_type_no, item);
                        }
                        else
                        {
                            coupon_types[item.coupon_type_no] = item;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("加载优惠券类型异常:", ex.ToString());
            }
        }

        /// <summary>
        /// Serializes a snapshot of the cached values. An empty cache still gives success true with
        /// an empty coupons array.
        /// </summary>
        public static string GetCouponType()
        {
            try
            {
                return JsonTools.JavaObjectToJson(new
                {
                    success = true,
                    message = "",
                    coupons = coupon_types.Select(p => p.Value).ToArray()
                });
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetCouponType", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = "加载优惠券类型异常:" + ex.Message
                });
            }
        }
        
        /// <summary>
        /// Decrypts a request naming a cached coupon type and a card, computes the validity window
        /// from the type's valid_active_way, and inserts one coupon_log row with a newly generated
        /// id. The id is returned as coupon_no. An unknown type or an unreadable payload gives
        /// success false with the raw content.
        /// </summary>
        public static string GetCoupon(string content)
        {
            try
            {
                get_coupon_par get_coupon_par_oj = JsonTools.JavaJsonToObject<get_coupon_par>(MD5Helper.AesDecrypt(content, aes_key, false));
                if (get_coupon_par_oj != null &&
                    coupon_types.ContainsKey(get_coupon_par_oj.coupon_type))
                {
                    DateTime validBeginDateTime = DateTime.Now;
                    DateTime t = DateTime.Now;
                    coupon_type coupon_type = coupon_types[get_coupon_par_oj.coupon_type];
                    DateTime dateTime;
                    // Worked with valid_day 3 at 10:00 on day D. Way 1 starts now and ends at
                    // 23:59:59 on D+3. Way 2 starts at 10:00 on D+1 and ends at 23:59:59 on D+4.
                    // Way 3 moves the start forward by 7 minus the weekday number (Sunday is 0),
                    // so Wednesday moves 4 days and Sunday a full 7. Way 4 starts at midnight of D
                    // and ends at 23:59:59 on D+3. Way 5 uses the fixed times. Any other value
                    // leaves both ends at now.
                    switch (coupon_type.valid_active_way)
                    {
                        case 1:
                            dateTime = validBeginDateTime.AddDays(coupon_type.valid_day);
                            // Taking the next day's midnight and subtracting one second gives the
                            // last second of the end day.
                            t = dateTime.AddDays(1).Date.AddSeconds(-1);
                            break;
                        case 2:
                            validBeginDateTime = DateTime.Now.AddDays(1);
                            dateTime = validBeginDateTime.AddDays(coupon_type.valid_day);
                            t = dateTime.AddDays(1).Date.AddSeconds(-1);
                            break;
                        case 3:
                            validBeginDateTime = DateTime.Now.AddDays(7 - (int)DateTime.Now.DayOfWeek);
                            dateTime = validBeginDateTime.AddDays(coupon_type.valid_day);
                            t = dateTime.AddDays(1).Date.AddSeconds(-1);
                            break;
                        case 4:
                            // Today's date is formatted and parsed back with a zero time, so the
                            // start is midnight today. This depends on DateTime.Parse accepting
                            // the yyyy-MM-dd text in the current culture.
                            validBeginDateTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
                            dateTime = validBeginDateTime.AddDays(coupon_type.valid_day);
                            t = dateTime.AddDays(1).Date.AddSeconds(-1);
                            break;
                        case 5:
                            // Fixed start and end come from strings in the cached row. Empty or
                            // unparseable text throws into the catch.
                            validBeginDateTime = DateTime.Parse(coupon_type.fix_start_time);
                            t = DateTime.Parse(coupon_type.fix_end_time);
                            break;
                    }

                    // Shared counter step. It wraps to 0 at 9999, matching GetCoupons.
                    flow_no++;
                    if (flow_no == 9999)
                    {
                        flow_no = 0;
                    }
                    // The id joins, with no separators, the current time in the culture's default
                    // format, a random number from 0 to 999998 and the flow number. With random 42
                    // and flow 7 it ends in "427", so its length varies with the culture and the
                    // numbers.
                    string id = $"{DateTime.Now}{NextRandomNumber(999999)}{flow_no}";
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, new SqlParameter[]
                    {
                        new SqlParameter("id", id),
                        new SqlParameter("card_id", get_coupon_par_oj.card_id),
                        new SqlParameter("coupon_no", get_coupon_par_oj.coupon_type),
                        new SqlParameter("begin_time", validBeginDateTime),
                        new SqlParameter("end_time", t)
                    });

                    return JsonTools.JavaObjectToJson(new
                    {
                        success = true,
                        message = "",
                        coupon_no = id
                    });
                }
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = "领取异常：" + content
                });
            }
            catch (Exception ex)
            {
                // Decryption, parse and insert errors all end up here, logged with their message
                // returned.
                GlobalHelper.WriterErrorLogToDataBase("领取优惠券异常:", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = "领取优惠券异常:" + ex.Message
                });
            }
        }

        /// <summary>
        /// Generates par.number ids for a cached coupon type, inserts them inside one transaction
        /// in batches of 300 through coupons_sql, and returns the whole id list. A failure in any
        /// batch rolls back every batch.
        /// </summary>
        public static string GetCoupons(string content)
        {
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                var par = JsonTools.JavaJsonToObject<get_coupons_par>(MD5Helper.AesDecrypt(content, aes_key, false));
                if (par != null &&
                    coupon_types.ContainsKey(par.coupon_type))
                {
                    DateTime t = DateTime.Now;
                    DateTime t2 = DateTime.Now;
                    coupon_type coupon_type = coupon_types[par.coupon_type];
                    DateTime p;

                    // Same five validity rules as GetCoupon, with t as the start and t2 as the
                    // last valid second.
                    switch (coupon_type.valid_active_way)
                    {
                        case 1:
                            p = t.AddDays(coupon_type.valid_day);
                            p = p.AddDays(1).Date;
                            t2 = p.AddSeconds(-1);
                            break;
                        case 2:
                            t = DateTime.Now.AddDays(1);
                            p = t.AddDays(coupon_type.valid_day);
                            p = p.AddDays(1).Date;
                            t2 = p.AddSeconds(-1);
                            break;
                        case 3:
                            t = DateTime.Now.AddDays(7 - (int)DateTime.Now.DayOfWeek);
                            p = t.AddDays(coupon_type.valid_day);
                            p = p.AddDays(1).Date;
                            t2 = p.AddSeconds(-1);
                            break;
                        case 4:
                            t = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
                            p = t.AddDays(coupon_type.valid_day);
                            p = p.AddDays(1).Date;
                            t2 = p.AddSeconds(-1);
                            break;
                        case 5:
                            t = DateTime.Parse(coupon_type.fix_start_time);
                            t2 = DateTime.Parse(coupon_type.fix_end_time);
                            break;
                    }
                    List<string> ret_nos = new List<string>();
                    // Ids are generated in memory first, so the clock and the random part differ
                    // from one id to the next. A number of zero or less creates none.
                    for (int i = 0; i < par.number; i++)
                    {
                        flow_no++;
                        if (flow_no == 9999)
                        {
                            flow_no = 0;
                        }
                        string p_id = $"{DateTime.Now}{NextRandomNumber(999999)}{flow_no}";
                        ret_nos.Add(p_id);
                    }
                    var dbHelper = GlobalHelper._Global.GetDBHelper();
                    // The connection is captured from the transaction so the finally block can
                    // release both, whichever path is taken.
                    trans = dbHelper.GetTransaction();
                    conn = trans.Connection;
                    int skip = 0;
                    // skip counts batches. For 650 ids the loop runs three times, taking ids
                    // 0–299, 300–599 and 600–649, and stops once skip×300 reaches 900. Each batch
                    // is joined with commas plus a trailing comma. Because this is a do/while
                    // loop, an empty list still runs once with "," as @ids.
                    do
                    {
                        List<string> batch = ret_nos.Skip(skip * 300).Take(300).ToList();
                        dbHelper.ExecuteNonQuery(
                            trans,
                            coupons_sql,
                            new SqlParameter[]
                            {
                                new SqlParameter("ids", string.Join(",", batch.ToArray()) + ","),
                                new SqlParameter("card_id", par.coupon_type),
                                new SqlParameter("begin_time", t),
                                new SqlParameter("end_time", t2)
                            });
                        ++skip;
                    }
                    while (skip * 300 < ret_nos.Count);
                    // Commits only after every batch succeeds, so the response never lists ids
                    // that were not stored.
                    trans.Commit();
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = true,
                        message = "",
                        ids = ret_nos
                    });
                }
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = "领取异常：" + par.coupon_type
                });
            }
            catch (Exception ex)
            {
                // Errors during rollback are swallowed so the original exception is the one logged
                // and returned.
                try
                {
                    if (trans != null)
                        trans.Rollback();
                }
                catch
                {
                }
                GlobalHelper.WriterErrorLogToDataBase("领取优惠券失败:", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = "领取优惠券失败:" + ex.Message
                });
            }
            finally
            {
                // Runs on every exit, including the success return after commit.
                GlobalHelper.DestroyTrans(conn, trans);
            }
        }

        /// <summary>
        /// Sets card_id on every coupon_log row with the given coupon_no. Zero matching rows still
        /// reports success.
        /// </summary>
        public static string BindCoupon(string content)
        {
            try
            {
                var par = JsonTools.JavaJsonToObject<bind_coupon_par>(MD5Helper.AesDecrypt(content, aes_key, false));

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE coupon_log SET card_id = @card_id WHERE coupon_no = @coupon_no",
                        new SqlParameter[]
                        {
                            new SqlParameter("card_id", par.card_id),
                            new SqlParameter("coupon_no", par.coupon_no)
                        });
                return JsonTools.JavaObjectToJson(new { success = true, message = "" });
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.BindCoupon", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"绑定卡片失败:{ex.Message}"
                });
            }
        }
        
        /// <summary>
        /// Looks up a member's points by mobile number through SP_GetQuavinixIntegral. When the
        /// text contains a decimal point, trailing zeros and then a trailing point are trimmed:
        /// "120.50" becomes "120.5" and "120.00" becomes "120". Text with no point, such as "100",
        /// is left unchanged.
        /// </summary>
        public static string GetVipIntegral(string content)
        {
            if (content == null)
            {
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"[异常错误：参数为空]"
                });
            }
            try
            {
                get_vipintegral_par par = JsonTools.JavaJsonToObject<get_vipintegral_par>(MD5Helper.AesDecrypt(content, aes_key, false));
                if (par == null)
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = $"获取会员积分接口解析参数错误:{content}"
                    });
                }
                // The connection is opened here for the scalar call and closed in the finally
                // block, on the early return and on the normal return alike.
                IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection();
                try
                {
                    var user = GlobalHelper._Global.GetDBHelper().ExecuteScalar(connection, "SP_GetQuavinixIntegral", new SqlParameter[]
                    {
                            new SqlParameter("mobileNo", par.mobileNo)
                    });
                    if (user == null)
                    {
                        return JsonTools.JavaObjectToJson(new
                        {
                            success = false,
                            message = $"获取会员积分接口返回数据为空:{par.mobileNo}"
                        });
                    }
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = true,
                        message = "",
                        integral = user.ToString().IndexOf(".") > -1 ? user.ToString().TrimEnd(new char[] { '0' }).TrimEnd(new char[] { '.' }) : user.ToString()
                    });
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetVipIntegral", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"获取会员积分异常:{ex.Message}"
                });
            }
        }
        
        /// <summary>
        /// Pages are 1-based and inclusive: offset = pageSize×(pageNum−1)+1 and limit =
        /// pageNum×pageSize, so pageNum 2 with pageSize 10 returns rows 11 to 20. itemName is
        /// wrapped in % for a contains match, and a null itemName gives "%%", which matches every
        /// non-null name.
        /// </summary>
        public static string GetExchangeItemList(string content)
        {
            if (content == null)
            {
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"[异常错误：参数为空]"
                });
            }
            try
            {
                get_exchange_item_par par = JsonTools.JavaJsonToObject<get_exchange_item_par>(MD5Helper.AesDecrypt(content, aes_key, false));
                if (par == null)
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = $"获取可兑换礼品列表接口解析参数错误:{content}"
                    });
                }
                IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection();
                try
                {
                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, sqlGetExchangeItemList, new SqlParameter[] {
                        new SqlParameter("offset", par.pageSize * (par.pageNum - 1) + 1),
                        new SqlParameter("limit", par.pageNum * par.pageSize),
                        new SqlParameter("itemName", $"%{par.itemName}%")
                    });
                    // Only the first result set is checked here. The total is read from the second
                    // set further down.
                    if (ds == null || ds.Tables.Count == 0 || ds.Tables[0] == null) return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = "获取可兑换礼品列表接口返回数据为空"
                    });
                    // exchange_item is selected with *, so it must have each of these columns or
                    // the projection throws when it runs.
                    var out_list = from dr in ds.Tables[0].Rows.Cast<DataRow>()
                                   select new
                                   {
                                       sub_item_no = dr["sub_item_no"],
                                       item_name = dr["item_name"],
                                       item_short_tips = dr["item_short_tips"],
                                       exchange_points = dr["exchange_points"],
                                       item_pic = dr["item_pic"],
                                       item_type = dr["item_type"],
                                       valid_begin_time = dr["valid_begin_time"],
                                       valid_end_time = dr["valid_end_time"]
                                   };
                    // total is the first cell of the count result set, so clients get the full
                    // match count, not just the page size.
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = true,
                        message = "",
                        data = new
                        {
                            total = ds.Tables[1].Rows[0][0],
                            items = out_list.ToArray()
                        }
                    });
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetExchangeItemList", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"获取可兑换礼品列表异常:{ex.Message}"
                });
            }
        }
        
        /// <summary>
        /// exchangeType 0 runs the item variant, and any other value runs the coupon variant.
        /// Success means errorCode came back NULL or 0. On failure the procedure's errorText is
        /// logged and returned. All paths set result, and the method returns it once at the end.
        /// </summary>
        public static string ExchangeItem(string content)
        {
            var db = GlobalHelper._Global.GetDBHelper();
            string result = null;
            string errmsg = null;
            try
            {
                exchange_item_par exchange_item_par_oj = JsonTools.JavaJsonToObject<exchange_item_par>(MD5Helper.AesDecrypt(content, aes_key, false));
                if (exchange_item_par_oj == null)
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = $"礼品兑换接口解析参数错误:{content}"
                    });
                }

                // Output parameters are sized varchar(20) and varchar(255); text from the
                // procedure longer than that is cut off.
                SqlParameter outPutParam = new SqlParameter("outItemNo", SqlDbType.VarChar, 20);
                outPutParam.Direction = ParameterDirection.Output;

                SqlParameter errorTextParam = new SqlParameter("errorText", SqlDbType.VarChar, 255);
                errorTextParam.Direction = ParameterDirection.Output;

                SqlParameter errorCodeParam = new SqlParameter("errorCode", SqlDbType.Int);
                errorCodeParam.Direction = ParameterDirection.Output;

                db.ExecuteNonQuery(exchange_item_par_oj.exchangeType == 0 ?
                    sqlExchangeItem : sqlExchangeCoupon,
                    new IDbDataParameter[]
                    {
                        new SqlParameter("mobileNo", exchange_item_par_oj.mobileNo),
                        new SqlParameter("subItemNo", exchange_item_par_oj.subItemNo),
                        errorTextParam, errorCodeParam, outPutParam
                    });

                // A NULL errorCode, where the procedure never set it, counts as success just as 0
                // does.
                if (errorCodeParam.Value == DBNull.Value || (int)errorCodeParam.Value == 0)
                {
                    result = JsonTools.JavaObjectToJson(new
                    {
                        success = true,
                        message = $"{(exchange_item_par_oj.exchangeType == 0 ? "兑换" : "领取")}成功",
                        outItemNo = outPutParam.Value as string
                    });
                }
                else
                {
                    // The as cast turns a NULL errorText into null, so the message then ends right
                    // after the prefix.
                    errmsg = errorTextParam.Value as string;

                    GlobalHelper.WriterErrorLogToDataBase("兑换礼品失败:", errmsg);

                    result = JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = "兑换礼品失败:" + errmsg
                    });
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("兑换礼品失败:", ex.ToString());
                result = JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"兑换礼品失败:{ex.Message}"
                });
            }

            return result;
        }
        
        /// <summary>
        /// Lists the items a mobile number has already exchanged, newest first, using the same
        /// 1-based inclusive paging and contains filter as GetExchangeItemList. Card number and
        /// password come from the exchange log row.
        /// </summary>
        public static string GetHasExchangeItemList(string content)
        {
            if (content == null)
            {
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"[异常错误：参数为空]"
                });
            }
            try
            {
                get_has_exchange_item_par par = JsonTools.JavaJsonToObject<get_has_exchange_item_par>(MD5Helper.AesDecrypt(content, aes_key, false));
                if (par == null)
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = $"获取已兑换礼品列表接口解析参数错误:{content}"
                    });
                }
                IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection();
                try
                {
                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, sqlGetHasExchangeItemList, new SqlParameter[] {
                        new SqlParameter("offset", par.pageSize * (par.pageNum - 1) + 1),
                        new SqlParameter("limit", par.pageNum * par.pageSize),
                        new SqlParameter("itemName", $"%{par.itemName}%"),
                        new SqlParameter("mobileNo", par.mobileNo)
                    });
                    if (ds == null || ds.Tables.Count == 0 || ds.Tables[0] == null) return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = "获取已兑换礼品列表接口返回数据为空"
                    });
                    var out_list = from dr in ds.Tables[0].Rows.Cast<DataRow>()
                                   select new
                                   {
                                       sub_item_no = dr["sub_item_no"],
                                       item_name = dr["item_name"],
                                       item_pic = dr["item_pic"],
                                       item_type = dr["item_type"],
                                       exchange_time = dr["exchange_time"],
                                       item_path = dr["item_path"],
                                       card_no = dr["card_no"],
                                       card_pwd = dr["card_pwd"]
                                   };
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = true,
                        message = "",
                        data = new
                        {
                            total = ds.Tables[1].Rows[0][0],
                            items = out_list.ToArray()
                        }
                    });
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetHasExchangeItemList", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"获取已兑换礼品列表异常:{ex.Message}"
                });
            }
        }
        
        /// <summary>
        /// Returns one item's details plus its images. image_type 0 goes to item_images and 1 to
        /// show_images, each ordered by order_index; other image types are left out. An unknown
        /// subItemNo still gives success true, with detail null and empty image arrays.
        /// </summary>
        public static string GetExchangeItemDetail(string content)
        {
            if (content == null)
            {
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"[异常错误：参数为空]"
                });
            }
            try
            {
                get_exchange_item_detail_par par = JsonTools.JavaJsonToObject<get_exchange_item_detail_par>(MD5Helper.AesDecrypt(content, aes_key, false));
                if (par == null)
                {
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = $"获取单个礼品详情接口解析参数错误:{content}"
                    });
                }
                IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection();
                try
                {
                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, sqlGetExchangeItemDetail, new SqlParameter[] {
                        new SqlParameter("subItemNo", par.subItemNo)
                    });
                    // Both result sets must be present, since images are read from the second.
                    if (ds == null || ds.Tables.Count < 2 || ds.Tables[0] == null) return JsonTools.JavaObjectToJson(new
                    {
                        success = false,
                        message = "获取单个礼品详情接口返回数据为空"
                    });
                    // FirstOrDefault makes detail null when no exchange_item row matches.
                    var item = (from dr in ds.Tables[0].Rows.Cast<DataRow>()
                                select new
                                {
                                    sub_item_no = dr["sub_item_no"],
                                    item_name = dr["item_name"],
                                    image_path = dr["image_path"],
                                    exchange_tip = dr["exchange_tip"],
                                    item_desc = dr["item_desc"],
                                    item_type = dr["item_type"]
                                }).FirstOrDefault();
                    var imgs = (from dr in ds.Tables[1].Rows.Cast<DataRow>()
                               select new
                               {
                                   // Convert.ToInt32 throws on a NULL image_type or order_index,
                                   // which fails the whole request through the outer catch.
                                   image_type = Convert.ToInt32(dr["image_type"]),
                                   order_index = Convert.ToInt32(dr["order_index"]),
                                   item_path = dr["item_path"]
                               }).ToList();
                    return JsonTools.JavaObjectToJson(new
                    {
                        success = true,
                        message = "",
                        item = new
                        {
                            detail = item,
                            item_images = (from i in imgs
                                    where i.image_type == 0
                                    orderby i.order_index
                                    select i.item_path).ToArray(),
                            show_images = (from i in imgs
                                    where i.image_type == 1
                                    orderby i.order_index
                                    select i.item_path).ToArray()
                        }
                    });
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("QuaviNixHelper.GetExchangeItemDetail", ex.ToString());
                return JsonTools.JavaObjectToJson(new
                {
                    success = false,
                    message = $"获取单个礼品详情异常:{ex.Message}"
                });
            }
        }
        /// <summary>
        /// Cached shape of one coupon_type row, serialized as it stands by GetCouponType. The
        /// scalar properties come from same-named columns, while branch_lists and pm_limit_item are
        /// built by LoadCouponType from other tables.
        /// </summary>
        private class coupon_type
        {
            public string coupon_type_no { get; set; }
            public string coupon_name { get; set; }
            public string coupon_describe { get; set; }
            public int cash_dsct_flag { get; set; }
            public int allow_reuse { get; set; }
            public decimal dsct_rate { get; set; }
            public decimal max_offset_amt { get; set; }
            public decimal cash_amt { get; set; }
            public decimal paychah_need_over_amt { get; set; }
            /// <summary>
            /// Number of days added to the start to reach the last valid day, for valid_active_way
            /// 1 to 4.
            /// </summary>
            public int valid_day { get; set; }
            /// <summary>
            /// Selects the validity rule in GetCoupon and GetCoupons, from 1 to 5. Other values
            /// leave both ends of the window at the current time.
            /// </summary>
            public int valid_active_way { get; set; }
            /// <summary>
            /// Parsed with DateTime.Parse only when valid_active_way is 5.
            /// </summary>
            public string fix_start_time { get; set; }
            public string fix_end_time { get; set; }
            /// <summary>
            /// Comma-separated branch numbers, matched exactly against branch_info.
            /// </summary>
            public string branch_list { get; set; }
            /// <summary>
            /// Null when branch_list is empty.
            /// </summary>
            public List<coupon_type_branch_item> branch_lists { get; set; }
            public string limit_week { get; set; }
            public string limit_begin_time { get; set; }
            public string limit_end_time { get; set; }
            public decimal limit_sale_price { get; set; }
            /// <summary>
            /// True only when the source column text is "2".
            /// </summary>
            public bool limit_specpx_item { get; set; }
            public bool limit_vippx_item { get; set; }
            /// <summary>
            /// Values "1" to "5" choose the join column for pm_limit_item.
            /// </summary>
            public string limit_item_type { get; set; }            
            /// <summary>
            /// Null unless limit_item_type is one of the recognised values.
            /// </summary>
            public List<coupon_type_limit_item> pm_limit_item { get; set; }
        }

        private class coupon_type_branch_item
        {
            public string branch_no { get; set; }
            public string branch_name { get; set; }
        }

        private class coupon_type_limit_item
        {
            public string item_no { get; set; }
            public string item_name { get; set; }
        }

        /// <summary>
        /// Decrypted request for GetCoupon. coupon_type must be a cache key, and card_id is stored
        /// on the new coupon_log row.
        /// </summary>
        private class get_coupon_par
        {
            public string coupon_type { get; set; }
            public string card_id { get; set; }
        }

        private class get_coupons_par
        {
            public string coupon_type { get; set; }
            /// <summary>
            /// How many coupon ids GetCoupons generates and inserts.
            /// </summary>
            public int number { get; set; }
        }

        /// <summary>
        /// Decrypted request for BindCoupon: every row with coupon_no gets card_id.
        /// </summary>
        private class bind_coupon_par
        {
            public string coupon_no { get; set; }

            public string card_id { get; set; }
        }

        private class get_vipintegral_par
        {
            public string mobileNo { get; set; }
        }
        
        private class get_exchange_item_par
        {
            public string itemName { get; set; }

            /// <summary>
            /// 1-based page index. pageNum 1 starts at row 1.
            /// </summary>
            public int pageNum { get; set; }

            public int pageSize { get; set; }
        }

        private class exchange_item_par
        {
            public string mobileNo { get; set; }

            public string subItemNo { get; set; }

            /// <summary>
            /// 0 selects the item procedure call; any other value selects the coupon call.
            /// </summary>
            public int exchangeType { get; set; }
        }

        /// <summary>
        /// Decrypted request for GetHasExchangeItemList. The history is limited to mobileNo and
        /// uses the same paging fields as the plain item list.
        /// </summary>
        private class get_has_exchange_item_par
        {
            public string mobileNo { get; set; }

            public string itemName { get; set; }

            public int pageNum { get; set; }

            public int pageSize { get; set; }
        }

        private class get_exchange_item_detail_par
        {
            public string subItemNo { get; set; }
        }
    }
}
