namespace Tiger.Utility
{
    /// <summary>
    /// Stand-in for the maker's licence decryption (010 CheckRegister.CheckSoftDelayInfo reads a
    /// soft-delay licence through it). The maker's key is not part of this product, so nothing
    /// can be decrypted: it always refuses (no columns), and the licence check stays closed.
    /// </summary>
    public static class Encyption
    {
        public static string[] RSADecryptData(string encryptedData)
        {
            return null;
        }
    }
}
