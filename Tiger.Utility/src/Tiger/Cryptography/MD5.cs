namespace Tiger.Cryptography
{
    /// <summary>
    /// MD5 of a UTF-8 text as lower-case hex, as the middleware's pay helpers sign with it; the hash
    /// is Ixdenex.Abstracts.HashUtility's, here on an MD5 of the call's own (HashUtility's shared one
    /// is not safe on concurrent pay calls).
    /// </summary>
    public static class MD5
    {
        public static string Encrypt(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return Ixdenex.Abstracts.HashUtility.GetMd5(text ?? "", null, md5);
            }
        }
    }
}
