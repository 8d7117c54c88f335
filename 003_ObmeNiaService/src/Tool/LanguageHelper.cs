namespace ObmeNia.Service.Tool
{
    /// <summary>
    /// Numbered texts of the batch-sale query; hidden in the first commit (see HiddenText).
    /// </summary>
    public static class LanguageHelper
    {
        public static string GetLanguage(int id)
        {
            return HiddenText.Get(id);
        }
    }
}
