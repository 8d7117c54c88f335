namespace ObmeNia.Service.Utility
{
    public partial class Utility
    {
        private static string DesEncrypt(string text, string key)
        {
            return MD5Helper.EncryptDES(text, key);
        }

        /// <summary>Text of a DES cipher; a text that is not one decrypts to empty.</summary>
        private static string DesDecrypt(string cipher, string key)
        {
            try
            {
                return MD5Helper.DecryptDES(cipher, key);
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }
}
