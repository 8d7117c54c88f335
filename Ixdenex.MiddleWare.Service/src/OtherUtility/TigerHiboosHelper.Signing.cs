/*
 * Builds a signed parameter string for requests and sets up the shared static state the signing
 * uses. Sign hashes, with MD5, the UTF-8 bytes of the app secret, app id, body and a tick count,
 * with the secret again at the end. It then appends each byte of that hash to a second parameter
 * string that carries the same fields. The static constructor creates the shared builder and MD5
 * instance that Sign uses. Every fixed text piece comes from GetString by numeric id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Dapper;
using Tiger.Utility.DbAccess;
using System.Data;
using SysDecimal = System.Decimal;
using System.Data.SqlClient;
using System.Linq;
using Ixdenex.Global;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 海博项目同步接口，定时同步门店商品价格与库存
    /// </summary>
    public static partial class TigerHiboosHelper
    {
        #region Methods
        /// <summary>
        /// 生成Hiboos请求的签名
        /// </summary>
        /// <param name="body">请求数据体</param>
        /// <returns>带签名的请求参数串</returns>
        private static string Sign(object body)
        {
            DateTime now = DateTime.Now;
            // One tick value feeds both the hashed string and the sent string, so the two carry
            // the same tick count.
            long ticks = now.Ticks;

            // sb is a single static builder shared by every call, so it is emptied before the
            // hashed input is built.
            sb.Clear();
            sb.Append(cache.Config.AppSecrect);
            sb.Append(GetString(220736)).Append(cache.Config.AppId).Append(GetString(220752)).Append(body).Append(GetString(220768)).Append(ticks);
            sb.Append(cache.Config.AppSecrect);
            byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
            byte[] hash = md5.ComputeHash(bytes);

            // The hashed input has already been turned into bytes, so the builder can be cleared
            // and reused for the output.
            sb.Clear();
            // The sent string carries the body after passing it through UrlEncodeBody, while
            // the hash was taken over the unaltered body.
            sb.Append(GetString(220736)).Append(cache.Config.AppId).Append(GetString(220752)).Append(UrlEncodeBody(body)).Append(GetString(220768)).Append(ticks);
            sb.Append(GetString(220794));
            int i = 0;
            while (i < hash.Length)
            {
                // The hash bytes go in array order, each formatted with the text at id 136246.
                sb.Append(hash[i].ToString(GetString(136246)));
                i++;
            }
            return sb.ToString();
        }

        static TigerHiboosHelper()
        {
            // Maps the keys 0 through 6 to their texts.
            TigerHiboosHelper.priceMap = new Dictionary<int, string>
            {
                { 0, GetString(220810) },
                { 1, GetString(220834) },
                { 2, GetString(220858) },
                { 3, GetString(220870) },
                { 4, GetString(220882) },
                { 5, GetString(220894) },
                { 6, GetString(220906) }
            };
            TigerHiboosHelper.sb = new StringBuilder();
            // The runtime runs this constructor before any static member is used, so sb and md5
            // exist before Sign first runs.
            TigerHiboosHelper.md5 = new MD5CryptoServiceProvider();
            TigerHiboosHelper.CurrentStep = TigerHiboosHelper.Step.GetConfig;
            TigerHiboosHelper.dbUpdatedFlag = false;
        }

        private static string GetString(int id)
        {
            return HiddenText.Get(id);
        }
        #endregion
    }
}
