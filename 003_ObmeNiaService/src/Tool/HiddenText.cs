namespace ObmeNia.Service.Tool
{
    /// <summary>
    /// Stand-in for the texts the first commit keeps hidden behind numbers (GetText(n),
    /// LanguageHelper.GetLanguage(n)): they are not decoded; each number stands for itself as
    /// "#n", a text that equals no real value.
    /// </summary>
    public static class HiddenText
    {
        public static string Get(int id)
        {
            return "#" + id;
        }
    }
}
