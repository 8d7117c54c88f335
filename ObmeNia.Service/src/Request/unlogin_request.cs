/*
 * Checks an operator id and password against user_table and returns the outcome as a
 * JSON-serialized TigerResult. Execute encrypts the password with Utility.EncyptPass and escapes
 * oper_id before building the SQL text. It then maps the DataService result onto a response. Two
 * specific ErrKey values pass through unchanged, and every other outcome becomes a result whose
 * ErrKey is E_PASS. Session verification is switched off for this request through VerifySession.
 */
using System;
using System.Linq;
using Globals.Result;
using ObmeNia.Service.InterFace;
using Newtonsoft.Json;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class unlogin_request : base_request, IRequest
    {
        private string _oper_id;
        private string _password;
        /// <summary>
        /// unlogin时需要跳过session检查
        /// </summary>
        public override bool VerifySession
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return false; }
        }

        /// <summary>
        /// Execute reads both properties, so they must be set before it runs.
        /// </summary>
        public string oper_id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _oper_id; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _oper_id = value; }
        }
        public string password
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _password; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _password = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Execute()
        {
            string passWordEncry = Utility.Utility.EncyptPass(password, false);
            // Each backslash is doubled and each single quote is doubled before the value goes
            // inside the quoted literal, so ab'c becomes ab''c. A null id stays null, which
            // string.Format writes as an empty string, giving Oper_id = ''.
            string safeOperId = oper_id == null ? null : oper_id.Replace("\\", "\\\\").Replace("'", "''");
            string sql = string.Format(@"select * from user_table where Oper_id = '{0}' and Password = '{1}'", safeOperId, passWordEncry);

            string message = null;

            // Exceptions thrown by the query or by the result handling are caught below and
            // returned as an E_PASS failure carrying the exception message.
            try
            {
                TigerResult<user> result = DataService.GetDataForSql<user>(dbHelper, sql);

                //result的Result == true，登陆账户通过
                if (result.Result)
                {
                    // A successful query with no data means no row matched the id and password
                    // pair, and the user is asked to enter them again.
                    if (result.Data == null)
                    {
                        TigerResult<string> value = new TigerResult<string>(false, @"账号密码错误请重新输入");
                        value.ErrKey = "E_PASS";

                        message = JsonConvert.SerializeObject(value);
                    }
                    else
                    {
                        // A matching row is answered with a result that wraps a new
                        // VerifysignEntity, and it is still tagged with ErrKey E_PASS.
                        TigerResult<VerifysignEntity> value = new TigerResult<VerifysignEntity>(new VerifysignEntity());

                        value.ErrKey = "E_PASS";

                        message = JsonConvert.SerializeObject(value);
                    }
                }
                else if (string.IsNullOrEmpty(result.ErrKey))
                {
                    TigerResult<string> value = new TigerResult<string>(false, @"此账户必须在安全环境登陆");
                    value.ErrKey = "E_PASS";

                    message = JsonConvert.SerializeObject(value);
                }
                else if (result.ErrKey == "E_IsFashionUser")
                {
                    message = JsonConvert.SerializeObject(result);
                }
                else if (result.ErrKey == "E_LOGIN_FORCE_OTHER_SYS")
                {
                    message = JsonConvert.SerializeObject(result);
                }
                else
                {
                    //非独立署名机器的账号登陆独立署名机器
                    if (result.ErrKey == "1003")
                    {
                        result.ErrMessage = @"此账户已在安全环境使用,请联系管理员";
                    }

                    TigerResult<string> value = new TigerResult<string>(false, result.ErrMessage);
                    value.ErrKey = "E_PASS";

                    message = JsonConvert.SerializeObject(value);
                }
            }
            catch (Exception e)
            {
                TigerResult<string> result = new TigerResult<string>(false, e.Message);

                result.ErrKey = "E_PASS";

                message = JsonConvert.SerializeObject(result);
            }

            return message;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string RequestName()
        {
            return "unlogin_request";
        }

    }
}
