/*
 * Row holding one tenant's license for one edition, with a license count, a start date, an expiry
 * date and a renew flag stored as an int.
 */
using System;

using Ixdenex.ZenbeRia.SystemModels;

namespace Ixdenex.ZenbeRia.DbModels
{
    public class mbc_license
    {
        public string tenant_key { get; set; }
        public ZenbeRiaEdition mbc_edition { get; set; }

        /// <summary>
        /// false: 每日开始生权限,每日修改上限值 
        /// true: 保持原状(生成时修改)
        /// </summary>
        public int auto_renew_flag { get; set; }

        /// <summary> license数量 </summary>
        public int license_cnt { get; set; }
        /// <summary>
        /// When unset, start_date and expire_date both default to DateTime.MinValue.
        /// </summary>
        public DateTime start_date { get; set; }
        public DateTime expire_date { get; set; }
    }
}
