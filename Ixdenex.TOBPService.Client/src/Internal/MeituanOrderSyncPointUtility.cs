/*
 * Converts an order sync checkpoint between a time plus cursor and a single text of the form time,
 * "||", cursor. Building writes the time to whole seconds. Parsing reads it back and leaves the
 * caller's values unchanged when the text is empty, has no separator, or has a time part that does
 * not parse.
 */
using System;

namespace Ixdenex.TOBPService.Client.Internal
{
    /// <summary>
    /// 美团订单同步点工具类
    /// </summary>
    internal static class MeituanOrderSyncPointUtility
    {
        /// <summary>
        /// Only the first element is used, both for the Contains check and for joining.
        /// </summary>
        static string[] OrderSyncStateSpliter = new string[] { "||" };

        /// <summary>
        /// 解析 order_sync_point 字符串为时间与游标
        /// </summary>
        /// <param name="order_sync_point">如 "2023-11-10 15:15:00||10"</param>
        /// <param name="time">输出时间，解析失败时不修改</param>
        /// <param name="vernier">输出游标，解析失败时不修改</param>
        public static void ParseOrderSyncPoint(string order_sync_point, ref DateTime time, ref string vernier)
        {
            if (string.IsNullOrEmpty(order_sync_point) || !order_sync_point.Contains(OrderSyncStateSpliter[0]))
                return;

            // Empty pieces are dropped, so "2023-11-10 15:15:00||" yields a single entry and the
            // cursor comes back as "". Any segments after the second are ignored.
            var arr = order_sync_point.Split(OrderSyncStateSpliter, StringSplitOptions.RemoveEmptyEntries);
            DateTime parsedTime;
            if (arr.Length >= 1 && DateTime.TryParse(arr[0], out parsedTime))
            {
                time = parsedTime;
                // Time and cursor are assigned together, so the cursor changes only when the time
                // parsed.
                vernier = arr.Length >= 2 ? arr[1] : "";
            }
        }

        /// <summary>
        /// 根据时间与游标生成 order_sync_point 字符串
        /// </summary>
        public static string BuildOrderSyncPointText(DateTime time, string vernier)
        {
            // Fractions of a second and the DateTimeKind are lost here, so a round trip through
            // ParseOrderSyncPoint gives back only whole seconds.
            string timeText = time.ToString("yyyy-MM-dd HH:mm:ss");
            if (vernier == null) vernier = "";
            return timeText + OrderSyncStateSpliter[0] + vernier;
        }
    }
}
