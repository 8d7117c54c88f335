/*
 * Sends a text or byte payload as an HTTP POST and reads the response body back as a string, with
 * the print service base address taken from the PrintService app setting. RemotePrintUrl builds
 * the print endpoint from that address. The string overload encodes its text and delegates to the
 * byte overload, which does the actual request. Success or failure comes back as the return value,
 * and the response text or exception message is written into the ref arguments.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;
using Ixdenex.DataAccessEx;
using System.Configuration;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ObmeNia.Service.Request
{
    public static class PrintHelper
    {
        /// <summary>
        /// Guards the first load of remoteHost so that concurrent callers read the setting only
        /// once.
        /// </summary>
        private static object objLock = new object();
        private static string remoteHost;
        public static string RemoteHost
        {
            get
            {
                if (string.IsNullOrEmpty(remoteHost))
                {
                    lock (objLock)
                    {
                        // Second check inside the lock is needed because another thread may have
                        // filled the field while this one waited; if the setting is missing or
                        // empty, both checks stay true and config is re-read on every access.
                        if (string.IsNullOrEmpty(remoteHost))
                            remoteHost = ConfigurationManager.AppSettings["PrintService"];
                    }
                }
                return remoteHost;
            }
        }

        public static string RemotePrintUrl
        {
            get
            {
                return Path.Combine(RemoteHost, "prints");
            }
        }


        public static bool HttpWebRequestPost(string post_url, string param_data, ref string message, ref string result, Encoding encoding = null, Dictionary<string, string> headers = null)
        {
            // The same encoding is used both to encode the body and to decode the response.
            if (encoding == null)
            {
                encoding = Encoding.UTF8;
            }
            // Encoding here means the later ContentLength counts bytes, not characters.
            byte[] data = encoding.GetBytes(param_data);
            return HttpWebRequestPost(post_url, data, ref message, ref result, encoding, headers);
        }

        public static bool HttpWebRequestPost(string post_url, byte[] data, ref string message, ref string result, Encoding encoding = null, Dictionary<string, string> headers = null)
        {
            if (encoding == null)
            {
                encoding = Encoding.UTF8;
            }
            string ret_str = string.Empty;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream requestStream = null;
            StreamReader streamReader = null;
            try
            {
                byte[] postBytes = data;
                request = (HttpWebRequest)WebRequest.Create(new Uri(post_url));
                request.Method = "POST";
                request.Proxy = null;

                if (headers != null && headers.Count > 0)
                {
                    foreach (var header in headers)
                    {
                        request.Headers.Add(header.Key, header.Value);
                    }
                }

                // Disabling Expect100Continue sends the body without waiting for a 100 Continue
                // reply, and disabling Nagle sends small packets at once.
                request.ServicePoint.Expect100Continue = false;
                request.ServicePoint.UseNagleAlgorithm = false;
                request.ServicePoint.ConnectionLimit = 65500;
                // With write buffering off, ContentLength must be set before GetRequestStream is
                // called, as the next lines do.
                request.AllowWriteStreamBuffering = false;
                request.ContentType = "text/xml";
                request.ContentLength = postBytes.Length;

                using (requestStream = request.GetRequestStream())
                {
                    requestStream.Write(postBytes, 0, postBytes.Length);
                    requestStream.Close();
                }

                // GetResponse throws a WebException for error status codes, so those end up in the
                // catch block rather than in result.
                using (response = (HttpWebResponse)request.GetResponse())
                {
                    streamReader = new StreamReader(response.GetResponseStream(), encoding);
                    result = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    requestStream.Close();
                    requestStream.Dispose();
                    response.Close();
                    request.Abort();
                    // Nulling these makes the finally block skip closing the response and aborting
                    // the request a second time.
                    response = null;
                    request = null;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                // Only message is set on failure; result keeps whatever value the caller passed
                // in.
                message = ex.Message;
                return false;
            }
            finally
            {
                // Cleanup runs on both the success and failure paths, releasing whatever was
                // opened before an exception.
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader.Dispose();
                    streamReader = null;
                }
                if (requestStream != null)
                {
                    requestStream.Close();
                    requestStream.Dispose();
                    requestStream = null;
                }
                if (response != null)
                {
                    response.Close();

                    response = null;
                }
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }
            }
        }
    }
}
