namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 供应商
    /// </summary>
    public class supplicert_info
    {
        /// <summary>
        /// 供应商编号
        /// </summary>		
		public string sup_no { get; set; }
        /// <summary>
        /// 供应商名称
        /// </summary>		
		public string sup_name { get; set; }
        /// <summary>
        /// 区域名称
        /// </summary>		
		public string region_no { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>		
		public string payment_mode { get; set; }
        /// <summary>
        /// 付款期限
        /// </summary>		
		public string payment_term { get; set; }
        /// <summary>
        /// 付款结算日
        /// </summary>		
		public int payment_day { get; set; }
        /// <summary>
        /// 发票类型
        /// </summary>		
		public string voucher_type { get; set; }
        /// <summary>
        /// 应用状态0停用 1启用
        /// </summary>		
		public string state_use { get; set; }
        /// <summary>
        /// 快捷支付时标识0停用 1启用
        /// </summary>		
		public string state_pay { get; set; }
        /// <summary>
        /// 是否可退货 0不可 1可退
        /// </summary>		
		public string state_rtn { get; set; }
        /// <summary>
        /// 是否可采购0 不可 1可
        /// </summary>		
		public string state_buy { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>		
		public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>		
		public string oper_date { get; set; }
        /// <summary>
        /// 供货商类别：01原材料供应商
        /// </summary>		
		public string sup_type { get; set; }
        /// <summary>
        /// 首字母缩写
        /// </summary>		
		public string pym { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>		
		public string sup_linkman_b { get; set; }
        /// <summary>
        /// 地址
        /// </summary>		
		public string sup_address_b { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>		
		public string mobile_no { get; set; }
        /// <summary>
        /// 其他备注
        /// </summary>		
		public string other1 { get; set; }


        /// <summary>
        /// The request reads only sup_no, sup_name, region_no, sup_type, sup_linkman_b,
        /// sup_address_b, mobile_no and other1. It takes oper_id from the request itself and
        /// computes the initials, so oper_id and pym set here go unused.
        /// </summary>
        public supplicert_info(){
			
				// If the JSON omits other1, it stays "" rather than null. An explicit null in the
				// JSON still overrides this default.
				this.other1 ="";
						
        }

    }
}
