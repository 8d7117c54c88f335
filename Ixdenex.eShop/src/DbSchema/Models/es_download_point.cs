/*
 * Plain record of a download position for one organization and record type. It stores the ID and
 * date of the last record downloaded, plus the time the marker was updated. last_recrod_date is
 * nullable, so a marker can exist without a last record date, while update_time always holds a
 * value. DownloadData carries a previous and a new copy of this record.
 */
using System;

namespace Ixdenex.eShop.DbSchema.Models
{
    // 下载位置标记表
    public class es_download_point
    {
        /// <summary>
        /// 机构编号 
        /// </summary>
        [System.ComponentModel.Description("机构编号")]
        public int org_id { get; set; }
        /// <summary>
        /// 记录类型 
        /// </summary>
        [System.ComponentModel.Description("记录类型")]
        public CenterDataDownloadType record_type { get; set; }
        /// <summary>
        /// 上次下载的最后一条记录的ID
        /// </summary>
        [System.ComponentModel.Description("上次下载的最后一条记录的ID")]
        public string lastId { get; set; }
        /// <summary>
        /// 上次下载的最后一条记录的日期 
        /// </summary>
        [System.ComponentModel.Description("上次下载最后一条记录的日期")]
        public DateTime? last_recrod_date { get; set; }
        /// <summary>
        /// 更新时间 
        /// </summary>
        [System.ComponentModel.Description("更新时间")]
        public DateTime update_time { get; set; }

        public es_download_point()
        {
        }
    }
    
}
