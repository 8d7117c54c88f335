using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Nested helper classes the SOAP operations of MiddleWareBase call on their own class (see
    /// MiddleWareBase.ServiceGates.cs for the gates). Store logic whose body is not part of this
    /// source and whose callers do not show it fails with NotSupportedException naming itself; the
    /// operations catch and log it.
    /// </summary>
    public partial class MiddleWareBase
    {
        /// <summary>The log file the generic actions are written to.</summary>
        private static class MiddleWareConfigs
        {
            public static readonly string FileName = "TigerAction";
        }

        /// <summary>Continues a suspended payment; its body is not part of this source.</summary>
        private static string PayContinue(string par1, string par2, string par3)
        {
            throw new NotSupportedException("MiddleWareBase.PayContinue");
        }

        /// <summary>
        /// Stand-in: hands a redeemed coupon on to the maker's coupon cloud, not reachable from here;
        /// the upload is logged as not done (it runs on its own thread, so it must not throw).
        /// </summary>
        private static void UploadUsedDzq(string branchNo, string dzqNo)
        {
            GlobalHelper.Logger.LogInfo("UploadUsedDzq", "coupon cloud not available: " + branchNo + " " + dzqNo + " not uploaded");
        }

        /// <summary>The store's application settings as the WeChat vip notice reads them.</summary>
        private class ApplicationInfo
        {
            private static readonly ApplicationInfo instance = new ApplicationInfo();

            public static ApplicationInfo getInstance()
            {
                return instance;
            }

            /// <summary>The store's WeChat vip id: the system option WXVipId ("" when unset).</summary>
            public string GetWXVipId()
            {
                return GlobalHelper._Global.GetSysOptionValue("WXVipId", "");
            }
        }

        /// <summary>The middleware database, as the order check reads it.</summary>
        private static class DbHelper
        {
            public static bool Exists(string sql, IDbDataParameter[] parameters)
            {
                object obj = GlobalHelper._Global.GetDBHelper().ExecuteScalar(sql, parameters ?? new IDbDataParameter[0]);
                return obj != null && obj != DBNull.Value;
            }
        }

        /// <summary>
        /// Stand-in: the soft dog (a USB key these machines lack) that encrypts the register codes;
        /// without it nothing is encrypted (null), which the caller answers with an empty code.
        /// </summary>
        private static class SoftDog2
        {
            public static byte[] Encrypt(Ixdenex.MiddleWare.Business.GlobalHelper global, int codeLength, byte[] codes)
            {
                return null;
            }
        }

        /// <summary>The middleware's own file, action and image lookups; bodies not part of this source.</summary>
        private static class MiddleWareBLL
        {
            public static string CheckFilesInfo(string content, string par1, string par2)
            {
                throw new NotSupportedException("MiddleWareBLL.CheckFilesInfo");
            }

            public static string GetOtherAction(string par1, string par2)
            {
                throw new NotSupportedException("MiddleWareBLL.GetOtherAction");
            }

            public static W82RetItemImageMsg GetSysImage(string key)
            {
                throw new NotSupportedException("MiddleWareBLL.GetSysImage");
            }
        }

        /// <summary>
        /// A form POST answering the reply's text: Ixdenex.Global.HttpHelper's, whose timeout is the
        /// three minutes (180000 ms) its one caller asks for.
        /// </summary>
        private static class HttpRequstHelper
        {
            public static string PostWebRequest(string url, string data, int timeout)
            {
                return Ixdenex.Global.HttpHelper.PostWebRequest(url, data, Encoding.UTF8);
            }
        }

        /// <summary>Packs a text as the single entry of a password-protected zip.</summary>
        private static class ZipComHelper
        {
            public static object ZipDeCompLeTXT(string password, string text)
            {
                using (MemoryStream output = new MemoryStream())
                {
                    using (ZipOutputStream zip = new ZipOutputStream(output))
                    {
                        zip.Password = password;
                        zip.PutNextEntry(new ZipEntry("data.txt"));
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        zip.Write(bytes, 0, bytes.Length);
                        zip.CloseEntry();
                    }
                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// The password the middleware and its clients share for zipped replies: the maker's secret,
        /// not part of this source; without it nothing is zipped (the caller logs and answers null).
        /// </summary>
        private static class RetHander
        {
            public static string GetZipPassword()
            {
                throw new NotSupportedException("RetHander.GetZipPassword");
            }
        }
    }
}
