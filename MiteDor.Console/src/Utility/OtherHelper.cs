namespace MiteDor.Console.Utility
{
    public static class OtherHelper
    {
        /// <summary>
        /// Pay type of a customer's payment code by its first two digits: 10-15 WeChat ("wx"),
        /// 25-30 Alipay ("zfb"), 62 UnionPay ("yp"); any other code gives "".
        /// </summary>
        public static string GetPayType(string userBarcode)
        {
            if (string.IsNullOrEmpty(userBarcode) || userBarcode.Length < 2) return "";
            switch (userBarcode.Substring(0, 2))
            {
                case "10":
                case "11":
                case "12":
                case "13":
                case "14":
                case "15":
                    return "wx";
                case "25":
                case "26":
                case "27":
                case "28":
                case "29":
                case "30":
                    return "zfb";
                case "62":
                    return "yp";
                default:
                    return "";
            }
        }
    }
}
