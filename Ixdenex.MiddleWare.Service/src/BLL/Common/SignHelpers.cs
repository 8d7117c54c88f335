using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

// Signing helpers that the BLL pay files call by these names. Digest signatures are lower-case hex
// MD5 of the text joined to the key as "&key=..." (the form the other pay helpers of this folder
// use); certificate signatures are RSA with the store's key file.
namespace Ixdenex.MiddleWare.Service.BLL
{
    public static class Sign
    {
        /// <summary>FuYou: the signature of the parameter text.</summary>
        public static string sign(string text, string key)
        {
            return (text + "&key=" + key).MD5();
        }

        /// <summary>CCB: the signature of the parameter text.</summary>
        public static string MakeSign(string text, string key)
        {
            return (text + "&key=" + key).MD5();
        }
    }

    public static class SecureHelper
    {
        public static string MD5(string text)
        {
            return text.MD5();
        }
    }

    /// <summary>RSA signatures with a key file: PKCS#12 (with password), PEM, or PKCS#8 DER.</summary>
    internal static class KeyFileSigner
    {
        public static byte[] SignData(string keyPath, string password, string algorithm, byte[] data)
        {
            ISigner signer = SignerUtilities.GetSigner(algorithm);
            signer.Init(true, LoadPrivateKey(keyPath, password));
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        private static AsymmetricKeyParameter LoadPrivateKey(string keyPath, string password)
        {
            byte[] bytes = File.ReadAllBytes(keyPath);
            string ext = Path.GetExtension(keyPath).ToLowerInvariant();
            if (ext == ".pfx" || ext == ".p12")
            {
                var store = new Pkcs12Store(new MemoryStream(bytes), (password ?? "").ToCharArray());
                foreach (string alias in store.Aliases)
                {
                    if (store.IsKeyEntry(alias))
                    {
                        return store.GetKey(alias).Key;
                    }
                }
                throw new InvalidOperationException("证书中没有私钥：" + keyPath);
            }
            string text = Encoding.ASCII.GetString(bytes);
            if (text.Contains("-----BEGIN"))
            {
                object pem = new PemReader(new StringReader(text)).ReadObject();
                return pem is AsymmetricCipherKeyPair ? ((AsymmetricCipherKeyPair)pem).Private : (AsymmetricKeyParameter)pem;
            }
            return PrivateKeyFactory.CreateKey(bytes);
        }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL.BastPay
{
    /// <summary>BestPay: SHA1withRSA signature (Base64) with the certificate of the BestPay
    /// settings (BestPaySignPath beside the program, BestPaySignPwd).</summary>
    public static class SignHelper
    {
        public static bool sign(string source, Encoding encoding, ref string signValue, ref string message)
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetSysOptionValue("BestPaySignPath", "");
                string pwd = Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetSysOptionValue("BestPaySignPwd", "");
                signValue = Convert.ToBase64String(KeyFileSigner.SignData(path, pwd, "SHA1withRSA", encoding.GetBytes(source)));
                return true;
            }
            catch (Exception ex)
            {
                message = "签名失败：" + ex.Message;
                return false;
            }
        }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL.JSBank
{
    /// <summary>JSBank: SHA1withRSA signature with the key file of the JSBank settings
    /// (JSBankSignPath beside the program, JSBankSignPwd), returned as "base64Sig:" + Base64.</summary>
    public static class SignHelper
    {
        public static bool sign(string source, Encoding encoding, out string signValue, out string message)
        {
            signValue = "";
            message = "";
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetSysOptionValue("JSBankSignPath", "");
                string pwd = Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetSysOptionValue("JSBankSignPwd", "");
                signValue = "base64Sig:" + Convert.ToBase64String(KeyFileSigner.SignData(path, pwd, "SHA1withRSA", encoding.GetBytes(source)));
                return true;
            }
            catch (Exception ex)
            {
                message = "签名失败：" + ex.Message;
                return false;
            }
        }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL.UMPay
{
    /// <summary>UMPay (other mode): SHA1withRSA signature (Base64, UTF-8 text) with the private key
    /// file of the UMPay settings (PrivateKeyPath).</summary>
    public static class SignUtil
    {
        public static string sign(string text)
        {
            return Convert.ToBase64String(KeyFileSigner.SignData(Config._UMPaySettingInfo.PrivateKeyPath, "", "SHA1withRSA", Encoding.UTF8.GetBytes(text)));
        }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>Text checks and digests as the LeShua helpers call them through _Global.</summary>
    internal static class _Global
    {
        public static bool IsNullOrEmpty(object value)
        {
            return value.IsNullOrEmpty();
        }

        /// <summary>Lower-case hex MD5 (UTF-8) of the text: all 32 characters, or the middle 16 when length is 16.</summary>
        public static string Md5(string text, int length)
        {
            string hex = text.MD5();
            return length == 16 ? hex.Substring(8, 16) : hex;
        }
    }
}
