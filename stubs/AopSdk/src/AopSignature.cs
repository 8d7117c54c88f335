// Stand-in for the Alipay SDK's RSA signing (Aop.Api.Util); not the vendor's code. Keys are Base64 text (PEM headers allowed): the private key PKCS#8 or PKCS#1,
// the public key X.509 SubjectPublicKeyInfo. RSA2 signs with SHA256withRSA, RSA with SHA1withRSA.
using System;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace Aop.Api.Util
{
    public static class AopSignature
    {
        /// <summary>
        /// Takes the private key only as text, whereas the SDK's own signing call can also read it
        /// from a key file when asked to.
        /// </summary>
        public static string Sign(string content, string privateKey, string charset, string signType)
        {
            var signer = SignerUtilities.GetSigner(Algorithm(signType));
            signer.Init(true, ReadPrivateKey(privateKey));
            var data = Encoding.GetEncoding(charset).GetBytes(content);
            signer.BlockUpdate(data, 0, data.Length);
            return Convert.ToBase64String(signer.GenerateSignature());
        }

        public static bool Verify(string content, string sign, string publicKey, string charset, string signType)
        {
            var signer = SignerUtilities.GetSigner(Algorithm(signType));
            signer.Init(false, PublicKeyFactory.CreateKey(KeyBytes(publicKey)));
            var data = Encoding.GetEncoding(charset).GetBytes(content);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.VerifySignature(Convert.FromBase64String(sign));
        }

        private static string Algorithm(string signType)
        {
            return "RSA".Equals(signType, StringComparison.OrdinalIgnoreCase) ? "SHA1withRSA" : "SHA256withRSA";
        }

        private static byte[] KeyBytes(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new AopException("no RSA key is set");
            var sb = new StringBuilder();
            foreach (var line in key.Split('\n'))
                if (!line.StartsWith("-----"))
                    sb.Append(line.Trim());
            return Convert.FromBase64String(sb.ToString());
        }

        private static AsymmetricKeyParameter ReadPrivateKey(string key)
        {
            var bytes = KeyBytes(key);
            var seq = (Asn1Sequence)Asn1Object.FromByteArray(bytes);
            // PKCS#1 RSAPrivateKey starts with version 0 then the modulus (9 items); PKCS#8 wraps it.
            if (seq.Count == 9)
            {
                var k = RsaPrivateKeyStructure.GetInstance(seq);
                return new RsaPrivateCrtKeyParameters(k.Modulus, k.PublicExponent, k.PrivateExponent,
                    k.Prime1, k.Prime2, k.Exponent1, k.Exponent2, k.Coefficient);
            }
            return PrivateKeyFactory.CreateKey(bytes);
        }
    }
}
