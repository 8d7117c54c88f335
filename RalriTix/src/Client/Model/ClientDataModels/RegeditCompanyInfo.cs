/*
 * Serializable registration record holding serial numbers, a company name, registration and
 * validity dates, and a count.
 */
using System;

namespace RalriTix.Client.Model.ClientDataModels
{
    [Serializable]
    public class RegeditCompanyInfo
    {
        public string MainSerialNo { get; set;}
        public string RegeditSerialNo { get; set; }
        public string RegeditNo { get; set; }
        public string CompanyName { get; set; }
        public DateTime RegeditDate { get; set; }
        public DateTime ValidDate { get; set; }
        public int RegeditNumber { get; set; }
        /// <summary>
        /// Stored as text and not parsed here, so a value that breaks the stated format is kept as
        /// it is.
        /// </summary>
        public string OffLineValidDate { get; set; }//离线激活的有效日期，格式为：yyyy-MM-dd
    }
}
