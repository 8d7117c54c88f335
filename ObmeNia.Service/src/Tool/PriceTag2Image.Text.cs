namespace ObmeNia.Service.Tool
{
    public partial class PriceTag2Image
    {
        /// <summary>A hidden text of the tag drawing (stand-in: Globals' Crypto.Resources.EmbeddedCrypto).</summary>
        private static string GetText(int id)
        {
            return (string)Crypto.Resources.EmbeddedCrypto.ReadEmbeddedString(id);
        }
    }
}
