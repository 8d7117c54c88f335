using System;
using System.Text;

namespace ObmeNia.Service.Utility
{
    /// <summary>Text kept as Base64 (report templates in the database).</summary>
    public static class ImageConver
    {
        public static string Base64StringToString(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
