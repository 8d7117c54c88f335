namespace Ixdenex.eShopCore.CommModels.Domain.CloudPay
{
    /// <summary>
    /// 请求模型基类
    /// </summary>
    public abstract class CloudPayRequestBase
    {
        /// <summary>
        /// 客户端唯一标识（商户号）
        /// </summary>
        public string tenant_id { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 终端编号
        /// </summary>
        public string terminal_id { get; set; }

        /// <summary>
        /// 操作员编号
        /// </summary>
        public string cashier_no { get; set; }

        /// <summary>
        /// 终端机标识，WEB/APP
        /// </summary>
        public TerminalType term_type { get; set; }

        /// <summary>
        /// 提交设备类型
        /// </summary>
        public SubmitDeviceType submit_dvc_type { get; set; }

        /// <summary>
        /// SDK版本
        /// </summary>
        public string client_vers { get; set; }
    }
}
