/*
 * Supplies the list of registration fields for a version: a shared base of two entries, plus
 * either the customer field for wholesale versions or the member fields for all other versions,
 * ordered by integer code.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;

namespace Ixdenex.eShopCore.Components
{
    public static class VipRegisterFieldService
    {
        /// <summary>
        /// Base entries included for every version; the integer value is the field's code and also
        /// sets its sort position.
        /// </summary>
        private static List<ObjectKeyValue<int>> keyValues = new List<ObjectKeyValue<int>> 
        { 
            new ObjectKeyValue<int>("姓名", 0),
            new ObjectKeyValue<int>("手机号", 3)
        };

        private static List<ObjectKeyValue<int>> vipRegisterFields = new List<ObjectKeyValue<int>> 
        { 
            new ObjectKeyValue<int>("身份证", 1),
            new ObjectKeyValue<int>("生日", 2),
            new ObjectKeyValue<int>("邮箱", 4),
            new ObjectKeyValue<int>("性别", 5),
            new ObjectKeyValue<int>("支付密码", 6),
            new ObjectKeyValue<int>("门店", 7),
            new ObjectKeyValue<int>("地址", 8),
        };

        private static List<ObjectKeyValue<int>> customerRegisterFields = new List<ObjectKeyValue<int>> 
        { 
            new ObjectKeyValue<int>("客户编号", 9),
        };

        /// <summary>
        /// 获取注册字段
        /// </summary>
        public static List<ObjectKeyValue<int>> GetRegisterFields(VersionFlag version)
        {
            // Copies the base list so that AddRange never changes the shared static lists.
            var result = new List<ObjectKeyValue<int>>(keyValues);
            if (version == VersionFlag.WeiXiaoDianPiFa || version == VersionFlag.TigerPaiMaiPiFa)
            {
                result.AddRange(customerRegisterFields);
            }
            else
            {
                result.AddRange(vipRegisterFields);
            }
            // Sorted by code. For example, a wholesale version yields codes 0, 3 and 9, and any
            // other version yields codes 0 through 8.
            return result.OrderBy(t => t.Value).ToList();
        }
    }
}
