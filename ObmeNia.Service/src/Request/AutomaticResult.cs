/*
 * Pairs a string with an integer. Both are set by the constructor and stay writable afterwards.
 */
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    internal class AutomaticResult
    {
        /// <summary>
        /// Stores both arguments as given, with no check for null or range.
        /// </summary>
        public AutomaticResult(string item1, int item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        /// <summary>
        /// 当前单号
        /// </summary>
        public string Item1 { get; set; }
        /// <summary>
        /// 尾号
        /// </summary>
        public int Item2 { get; set; }
    }
}
