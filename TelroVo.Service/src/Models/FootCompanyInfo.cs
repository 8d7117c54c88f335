using System;

namespace TelroVo.Service.Models
{
    /// <summary>
    /// 公司信息
    /// </summary>
    public class FootCompanyInfo
    {
        /// <summary>
        /// 租售编码
        /// </summary>
        public string TentenCode { get; set; }
        /// <summary>
        /// 租户名称
        /// </summary>
        public string TentenName { get; set; }
        /// <summary>
        /// 控制类型
        /// </summary>
        public int ControlType { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string OrganizeCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string OrganizeName { get; set; }
        /// <summary>
        /// 软件 轻松玩POS 轻松玩H5 轻松玩U-POS 轻松玩PC-POS或电信版 轻松玩平板点单
        /// </summary>
        public string Software { get; set; }
        /// <summary>
        /// 软件属性 SAAS
        /// </summary>
        public string SoftwareAttribute { get; set; }
        /// <summary>
        /// 上线版本
        /// </summary>
        public bool IsFinalVersion { get; set; }

        /// <summary>
        /// 起始日期
        /// </summary>
        public Nullable<DateTime> StartDate { get; set; }

        /// <summary>
        /// 失效日期
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// 剩余天数
        /// </summary>
        public int EndDay { get; set; }

        /// <summary>
        /// 云相余天数
        /// </summary>
        public int CloudendDay { get; set; }
        /// <summary>
        /// 终端总数
        /// </summary>
        public int OnlineCount { get; set; }
        /// <summary>
        /// 机构总数
        /// </summary>
        public int OrganizeOnlineCount { get; set; }
        /// <summary>
        /// 账户总数
        /// </summary>
        public int? AdminOnlineCount { get; set; }
        /// <summary>
        /// 门店POS机总数
        /// </summary>
        public int PosOnlineCount { get; set; }
    }

}
