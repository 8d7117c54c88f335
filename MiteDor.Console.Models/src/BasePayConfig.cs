using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 支付配置
    /// </summary>
    public abstract class BasePayConfig
    {
        /// <summary>
        /// 支付渠道id
        /// </summary>
        private string PayId;

        /// <summary>
        /// 获取商户号
        /// </summary>
        /// <returns></returns>
        public abstract string GetMerchantId();

        /// <summary>
        /// The channel id sits in a private field with no matching property, so it can only be read
        /// or changed through these two methods.
        /// </summary>
        public void SetPayId(string payid)
        {
            PayId = payid;
        }

        /// <summary>
        /// Returns null until SetPayId has been called on this instance.
        /// </summary>
        public string GetPayId()
        {
            return PayId;
        }

        /// <summary>
        /// 流水号，用于排序
        /// </summary>
        public string serial_no { get; set; }

        /// <summary>
        /// 唯一id
        /// </summary>
        public string guid { get; set; }
        /// <summary>
        /// 公司编号
        /// </summary>
        public int com_no { get; set; }
        /// <summary>
        /// 优先级
        /// </summary>
        public int priority { get; set; }
        /// <summary>
        /// 所属机构
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string child_no { get; set; }
        /// <summary>
        /// 支付宝最大优先级
        /// </summary>
        public bool zfb_max_priority { get; set; }
        /// <summary>
        /// Same kind of flag as zfb_max_priority, kept separately for the wx channel.
        /// </summary>
        public bool wx_max_priority { get; set; }
        /// <summary>
        /// Same kind of flag as zfb_max_priority, kept separately for the ysf channel.
        /// </summary>
        public bool ysf_max_priority { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public long last_edit_time { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public long create_time { get; set; }
        /// <summary>
        /// 是否已经提交进件
        /// </summary>
        public bool upload_item { get; set; }
        /// <summary>
        /// 启用状态
        /// </summary>
        public bool use_state { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public bool approve_flag { get; set; }
        /// <summary>
        /// 商户有效期
        /// </summary>
        public string valid_date { get; set; }
    }
}
