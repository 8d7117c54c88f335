/*
 * Holds one total per report column, keyed by column name; Add stores only the first value given
 * for each key, and TotalDic exposes the same dictionary instance.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Report
{
    /// <summary>
	/// 报表的列合计
	/// </summary>
    public class ReportTotal
    {
        private Dictionary<string, decimal> totalDic = new Dictionary<string, decimal>();

        /// <summary>
        /// 统计js对象类型的实例Total
        /// </summary>
        public Dictionary<string, decimal> TotalDic
        {
            get { return totalDic; }
        }

        /// <summary>
        /// 添加一个统计列， 存在key就不用添加。
        /// </summary>
        /// <param name="key">NotNull</param>
        /// <returns></returns>
        public bool Add(string key, decimal value)
        {
            // A repeated key keeps its first value: Add("Qty", 5) and then Add("Qty", 3) leaves 5,
            // not 8.
            if (!totalDic.ContainsKey(key))
            {
                totalDic.Add(key, value);
            }

            // Returns true whether or not the key was new.
            return true;
        }
    }
}
