namespace ObmeNia.Service.Tool
{
    public partial class PriceTag2Image
    {
        /// <summary>A hidden text of the tag drawing (see HiddenText).</summary>
        private static string GetText(int id)
        {
            return HiddenText.Get(id);
        }
    }
}
