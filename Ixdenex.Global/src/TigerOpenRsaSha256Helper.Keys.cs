using System;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace Ixdenex.Global
{
    public static partial class TigerOpenRsaSha256Helper
    {
        /// <summary>
        /// Reads an RSA public key given as Base64 DER (X.509 SubjectPublicKeyInfo); null when the
        /// text is no such key.
        /// </summary>
        private static AsymmetricKeyParameter GetPublicKeyFromBase64(string publicKeyBase64)
        {
            try
            {
                return PublicKeyFactory.CreateKey(Convert.FromBase64String(publicKeyBase64));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads an RSA private key given as Base64 DER, PKCS#8 or PKCS#1; null when the text is no
        /// such key.
        /// </summary>
        private static AsymmetricKeyParameter GetPrivateKeyFromBase64(string privateKeyBase64)
        {
            byte[] der;
            try
            {
                der = Convert.FromBase64String(privateKeyBase64);
            }
            catch
            {
                return null;
            }
            try
            {
                return PrivateKeyFactory.CreateKey(der);
            }
            catch
            {
            }
            try
            {
                RsaPrivateKeyStructure k = RsaPrivateKeyStructure.GetInstance(der);
                return new RsaPrivateCrtKeyParameters(k.Modulus, k.PublicExponent, k.PrivateExponent,
                    k.Prime1, k.Prime2, k.Exponent1, k.Exponent2, k.Coefficient);
            }
            catch
            {
                return null;
            }
        }
    }
}
