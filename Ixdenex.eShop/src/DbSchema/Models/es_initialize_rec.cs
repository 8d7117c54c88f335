/*
 * Plain record noting that one InitializeCenterDataType was initialized for an organization, with
 * the time it was updated. Its Description attributes are empty strings, unlike those in
 * es_download_point.
 */
using System;

namespace Ixdenex.eShop.DbSchema.Models
{
    // 初始化数据 记录
    public class es_initialize_rec
    {
        /// <summary>
        /// 机构编号
        /// </summary>
        [System.ComponentModel.Description("")]
        public int org_id { get; set; }
        /// <summary>
        /// 初始化记录类型
        /// </summary>
        [System.ComponentModel.Description("")]
        public InitializeCenterDataType record_type { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        [System.ComponentModel.Description("")]
        public DateTime update_time { get; set; }

        public es_initialize_rec() { }
    }
}
