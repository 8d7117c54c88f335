/*
 * Groups a BouncyCastle asymmetric key, a BouncyCastle X.509 certificate and a certificate id
 * string as public mutable fields.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Prng;
using System.Security.Cryptography;


namespace Ixdenex.MiddleWare.Service.BLL.YunPay
{
    public class Cert
    {
        public AsymmetricKeyParameter key;
        public X509Certificate cert;
        public string certId;
        /// <summary>
        /// Assigns nothing, so all three fields stay null until a caller sets them.
        /// </summary>
        public Cert()
        {
        }
    }
}
