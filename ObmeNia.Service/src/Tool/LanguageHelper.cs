namespace ObmeNia.Service.Tool
{
    /// <summary>
    /// Numbered texts of the batch-sale query; hidden in the code (stand-in: Globals' Crypto.Resources.EmbeddedCrypto).
    /// </summary>
    public static class LanguageHelper
    {
        public static string GetLanguage(int id)
        {
            return (string)Crypto.Resources.EmbeddedCrypto.ReadEmbeddedString(id);
        }
    }
}
