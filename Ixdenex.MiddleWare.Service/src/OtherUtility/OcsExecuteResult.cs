/*
 * Holds a case-insensitive string comparer for hashed collections and the shapes of an OCS
 * processing response. The response carries an integer result code, a message and a list of
 * product registration records. Each record gives the tenant, the main tenant, the product code, a
 * stored value amount, points and a validity period.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{

    internal class StringIgnoreCaseComparer : IEqualityComparer<string>
    {
        /// <summary>
        /// Pass this to a Dictionary or HashSet constructor so that keys such as "ABC" and "abc"
        /// count as the same key.
        /// </summary>
        public static StringIgnoreCaseComparer Instance { get; } = new StringIgnoreCaseComparer();

        // 存在这个类的唯一实例。

        private StringIgnoreCaseComparer()
        {
            
        }

        public bool Equals(string x, string y)
        {
            
            // Characters are compared by code value after case folding, so "Abc" equals "aBC"; two
            // nulls are equal, while null and non-null are not.
            return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            
            // Lowercasing before hashing lets strings that Equals treats as equal share a hash
            // code, e.g. "Key" and "KEY" both hash as "key".
            return obj.ToLower().GetHashCode();
        }
    }
    /// <summary>
    /// value holds the registration records and result the numeric processing outcome, with message
    /// as accompanying text.
    /// </summary>
    public class OcsExecuteResult
    {
        /// <summary>
        /// 产品注册信息
        /// </summary>
        public List<ProductRegisterInfo> value { get; set; }
        /// <summary>
        /// OCS处理结果
        /// </summary>
        public int result { get; set; }
        public string message { get; set; }
    }
    /// <summary>
    /// 产品注册详情
    /// </summary>
    public class ProductRegisterInfo
    {
        /// <summary>
        /// 商家ID
        /// </summary>
        public string TenantId { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string ProductNo { get; set; }
        /// <summary>
        /// 总商家ID
        /// </summary>
        public string MainTenantId { get; set; }
        /// <summary>
        /// 价值额度
        /// </summary>
        public int StoreQty { get; set; }
        /// <summary>
        /// 积分规则
        /// </summary>
        public int Points { get; set; }
        /// <summary>
        /// 有效期开始
        /// </summary>
        public DateTime BeginTime { get; set; }
        /// <summary>
        /// 有效期结束
        /// </summary>
        public DateTime EndTime { get; set; }
    }
}
