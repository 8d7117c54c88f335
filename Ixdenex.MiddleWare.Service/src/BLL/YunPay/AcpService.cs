/*
 * Signs an outgoing UnionPay form, posts it, and checks the signature on the parsed reply. Sign
 * and Validate build the same canonical text: the pairs sorted ordinally by name and joined as k=v
 * with '&'. That text is hashed to hex SHA-256, and the ASCII bytes of the hex are what RSA signs.
 * The signing key is read from the PFX file on first use and kept in a static field that every
 * later call shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Ixdenex.MiddleWare.Models;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Ixdenex.MiddleWare.Service.BLL.YunPay
{
    /// <summary>
    /// Signing, sending and checking of the UnionPay gateway's form messages as YunPayHelper calls
    /// them (Sign, Post, Validate), with the Cert holder beside it. Messages are the gateway's
    /// RSA-SHA256 form: the values sorted by name as "k=v&amp;...", its lower-case hex SHA-256 signed
    /// with the store's PFX certificate (Config: SignCertPath, SignCertPwd), certId the certificate's
    /// serial number. A reply is taken as valid when its signature verifies against the certificate
    /// it carries.
    /// </summary>
    public static class AcpService
    {
        /// <summary>
        /// Filled by the first GetSignCert call and never reset, so a changed certificate file or
        /// password takes effect only when the process starts again.
        /// </summary>
        private static Cert signCert;

        /// <summary>
        /// Changes the caller's dictionary in place. certId is set before the text is built, so it
        /// is covered by the signature. Any old signature is removed, so it stays out of the signed
        /// text. The new Base64 signature is added last.
        /// </summary>
        public static void Sign(Dictionary<string, string> data, Encoding encoding)
        {
            Cert cert = GetSignCert();
            data["certId"] = cert.certId;
            data.Remove("signature");
            // The RSA input is the hex text, not the raw hash: the 32-byte SHA-256 becomes 64 hex
            // characters, and those 64 ASCII bytes go to SignSha256WithRsa with the certificate's
            // private key.
            byte[] digest = Encoding.ASCII.GetBytes(Sha256Hex(CreateLinkString(data), encoding));
            data["signature"] = Convert.ToBase64String(Ixdenex.Global.MD5Helper.SignSha256WithRsa(cert.key, digest));
        }

        /// <summary>
        /// Only the values are URL-encoded; keys go out as they are, and a null value is sent as
        /// empty. Pairs keep the dictionary's own order, which need not be sorted.
        /// </summary>
        public static Dictionary<string, string> Post(Dictionary<string, string> data, string url, Encoding encoding)
        {
            string body = string.Join("&", data.Select(p => p.Key + "=" + WebUtility.UrlEncode(p.Value ?? "")));
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded;charset=" + encoding.WebName;
            // Timeout is in milliseconds, so the call waits up to 60 s. A failed connection or an
            // error status raises a WebException that reaches the caller.
            request.Timeout = 60000;
            byte[] bytes = encoding.GetBytes(body);
            request.ContentLength = bytes.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                // The reply is read with the same encoding that was named in the request's
                // charset.
                return ParseResponse(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Does not throw. When the signature or the certificate is missing, it returns at once
        /// with only Msg set. A parse, validity-date or Base64 error is caught and turned into
        /// State false with the exception text.
        /// </summary>
        public static W82RetMsg Validate(Dictionary<string, string> data, Encoding encoding)
        {
            W82RetMsg ret = new W82RetMsg();
            try
            {
                string signature, certText;
                if (!data.TryGetValue("signature", out signature) || !data.TryGetValue("signPubKeyCert", out certText))
                {
                    ret.Msg = "应答报文缺少签名或验签证书";
                    return ret;
                }
                X509Certificate cert = new X509CertificateParser().ReadCertificate(Encoding.ASCII.GetBytes(certText));
                // CheckValidity throws when the present time falls outside the certificate's
                // validity period; the catch below turns that into a failed result.
                cert.CheckValidity();
                // A copy, so removing signature leaves the caller's dictionary untouched.
                // signPubKeyCert stays in and is part of the verified text.
                var signed = new Dictionary<string, string>(data);
                signed.Remove("signature");
                byte[] digest = Encoding.ASCII.GetBytes(Sha256Hex(CreateLinkString(signed), encoding));
                ISigner verifier = SignerUtilities.GetSigner("SHA256withRSA");
                verifier.Init(false, cert.GetPublicKey());
                // Verifies over the same ASCII hex digest that Sign produces. Changing how one
                // side builds its input without the other makes every check fail.
                verifier.BlockUpdate(digest, 0, digest.Length);
                ret.State = verifier.VerifySignature(Convert.FromBase64String(signature));
                ret.Msg = ret.State ? "" : "验签失败";
            }
            catch (Exception ex)
            {
                ret.State = false;
                ret.Msg = "验签异常：" + ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Takes the first alias that holds a private key. certId is the serial number as decimal
        /// text. A null password is tried as empty. A store with no key entry throws, and the
        /// exception reaches the caller of Sign.
        /// </summary>
        private static Cert GetSignCert()
        {
            if (signCert != null)
            {
                return signCert;
            }
            using (var stream = File.OpenRead(Config._YunPaySettingInfo.SignCertPath))
            {
                var store = new Pkcs12Store(stream, (Config._YunPaySettingInfo.SignCertPwd ?? "").ToCharArray());
                foreach (string alias in store.Aliases)
                {
                    if (store.IsKeyEntry(alias))
                    {
                        X509Certificate x509 = store.GetCertificate(alias).Certificate;
                        signCert = new Cert { key = store.GetKey(alias).Key, cert = x509, certId = x509.SerialNumber.ToString() };
                        return signCert;
                    }
                }
            }
            throw new InvalidOperationException("签名证书中没有私钥");
        }

        private static string CreateLinkString(Dictionary<string, string> data)
        {
            // The ordinal sort puts upper-case names before lower-case ones ('Z' comes before
            // 'a'). Values are joined raw, not URL-encoded as in Post, and a null value adds
            // nothing after '='.
            return string.Join("&", data.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        }

        private static string Sha256Hex(string text, Encoding encoding)
        {
            return Ixdenex.Global.MD5Helper.GetSHA256HashFromByte(encoding.GetBytes(text));
        }

        /// <summary>"k=v&amp;k={a=b&amp;c=d}" into its pairs; braces keep their inner '&amp;'.</summary>
        private static Dictionary<string, string> ParseResponse(string text)
        {
            var result = new Dictionary<string, string>();
            int depth = 0, start = 0;
            // The loop runs one step past the end so the last pair is emitted without a trailing
            // '&'. Example: "a=1&b={x=2&y=3}&c=" gives a="1", b="{x=2&y=3}" and c="".
            for (int i = 0; i <= text.Length; i++)
            {
                if (i < text.Length && text[i] == '{') depth++;
                if (i < text.Length && text[i] == '}') depth--;
                if (i == text.Length || (text[i] == '&' && depth == 0))
                {
                    string pair = text.Substring(start, i - start);
                    int eq = pair.IndexOf('=');
                    // A pair without '=', or with an empty name, is dropped. Only the first '='
                    // splits, so a value may contain '='. A repeated name keeps its last value.
                    if (eq > 0)
                    {
                        result[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                    }
                    start = i + 1;
                }
            }
            return result;
        }
    }
}
