using System;
namespace CylaNex.Model
{ 
    /// <summary>
	/// 实体类W83VipCardInfo
	/// </summary>
	[ObjectDoc("W83VipCardInfo", "class", "会员卡信息对象", ObjectDocForeColor.Blue, 22, typeof(W83VipCardInfo))]
	[Gallatra("pos_vip_info", "vip", null, true, true, true, true)]
	[TigerV26("vip_account_info", "vip", null, true, true, true, true)]
	[TigerV25("vip_account_info", "vip", null, true, true, true, true)]
	[TigerV61("vip_account_info", "vip", null, true, true, true, true)]
	public class W83VipCardInfo
	{
		#region field

		/// <summary>
		/// CardID
		/// </summary>
		[ObjectDoc("CardID", "string", "  会员卡号 char(20) not null primary key；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("card_id", "card_id", "", true, true, true, true, true, 18)] 
		public string CardID { get; set; }
		/// <summary>
		/// TypeID
		/// </summary>
		[ObjectDoc("TypeID", "string", "  会员类别编号 char(2) not null ；", ObjectDocForeColor.Black, 18, typeof(string))] 
		[Gallatra("card_type", "type_id", "01", true, true, true, true, true, 22)] 
		[TigerV26("type_id", "type_id", "01", true, true, true, true, true, 22)] 
		[TigerV61("type_id", "type_id", "01", true, true, true, true, true, 22)] 
		public string TypeID { get; set; }
		/// <summary>
		/// VipName
		/// </summary>
		[ObjectDoc("VipName", "string", "  会员姓名 char(20)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vip_name", "vip_name", "", true, true, true, true)] 
		public string VipName { get; set; }
		/// <summary>
		/// VipSex
		/// </summary>
		[ObjectDoc("VipSex", "string", "  会员性别 char(2)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vip_sex", "vip_sex", "男", true, true, true, true)] 
		public string VipSex { get; set; }
		/// <summary>
		/// VipRegionNo
		/// </summary>
		[ObjectDoc("VipRegionNo", "string", "  会员区域 char(4)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vipregion_no", "vipregion_no", "01", true, true, true, true)] 
		public string VipRegionNo { get; set; }
		/// <summary>
		/// VipAddress
		/// </summary>
		[ObjectDoc("VipAddress", "string", "  会员区域 varchar(80)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vip_add", "vip_add", "", true, true, true, true)] 
		public string VipAddress { get; set; }
		/// <summary>
		/// VipZip
		/// </summary>
		[ObjectDoc("VipZip", "string", "  会员邮编 char(10)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vip_zip", "vip_zip", "", true, true, true, true)] 
		public string VipZip { get; set; }
		/// <summary>
		/// VipTel
		/// </summary>
		[ObjectDoc("VipTel", "string", "  会员电话 varchar(30)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vip_tel", "vip_tel", "", true, true, true, true)] 
		public string VipTel { get; set; }
		/// <summary>
		/// VipEmail
		/// </summary>
		[ObjectDoc("VipEmail", "string", "  会员邮箱 varchar(50)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vip_email", "vip_email", "", true, true, true, true)] 
		public string VipEmail { get; set; }
		/// <summary>
		/// VipTax
		/// </summary>
		[ObjectDoc("VipTax", "decimal", "  会员会费 numeric(14,4)  null ；", ObjectDocForeColor.Black, 18, typeof(decimal))]
		[DefaultCustom("vip_tax", "vip_tax", "0", true, true, true, true)] 
		public decimal VipTax { get; set; }
		/// <summary>
		/// VipConsAmt
		/// </summary>
		[ObjectDoc("VipConsAmt", "decimal", "  累计消费金额 numeric(14,4)  null ；", ObjectDocForeColor.Black, 18, typeof(decimal))]
		[DefaultCustom("vip_cons_amt", "vip_cons_amt", "0", true, true, true, true)] 
		public decimal VipConsAmt { get; set; }
		/// <summary>
		/// VipAdjustIntegral
		/// </summary>
		[ObjectDoc("VipAdjustIntegral", "decimal", "  冲减积分 numeric(14,4)  null ；", ObjectDocForeColor.Black, 18, typeof(decimal))]
		[DefaultCustom("vip_adjust_integral", "vip_adjust_integral", "0", true, true, true, true)] 
		public decimal VipAdjustIntegral { get; set; }
		/// <summary>
		/// VipTotalIntegral
		/// </summary>
		[ObjectDoc("VipTotalIntegral", "decimal", "  结余积分 numeric(14,4)  null ；", ObjectDocForeColor.Black, 18, typeof(decimal))]
		[DefaultCustom("vip_total_integral", "vip_total_integral", "", true, true, true, true)] 
		public decimal VipTotalIntegral { get; set; }
		/// <summary>
		/// VipConsCount
		/// </summary>
		[ObjectDoc("VipConsCount", "decimal", "  累计消费次数 numeric(14,4)  null ；", ObjectDocForeColor.Black, 18, typeof(decimal))]
		[DefaultCustom("vip_cons_count", "vip_cons_count", "0", true, true, true, true)] 
		public decimal VipConsCount { get; set; }
		/// <summary>
		/// OperID
		/// </summary>
		[ObjectDoc("OperID", "string", "  操作员编号 char(20)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("oper_id", "oper_id", "1001", true, true, true, true)] 
		public string OperID { get; set; }
		/// <summary>
		/// OperDate
		/// </summary>
		[ObjectDoc("OperDate", "DateTime", "  操作日期 datetime  null ；", ObjectDocForeColor.Black, 18, typeof(DateTime))]
		[DefaultCustom("oper_date", "oper_date", "", true, true, true, true)] 
		public string OperDate { get; set; }
		/// <summary>
		/// VipStartDate
		/// </summary>
		[ObjectDoc("VipStartDate", "DateTime", "  会员生效时间 datetime  null ；", ObjectDocForeColor.Black, 18, typeof(DateTime))]
		[DefaultCustom("vip_start_date", "vip_start_date", "", true, true, true, true)] 
		public string VipStartDate { get; set; }
		/// <summary>
		/// VipEndDate
		/// </summary>
		[ObjectDoc("VipEndDate", "DateTime", "  会员结束时间 datetime  null ；", ObjectDocForeColor.Black, 18, typeof(DateTime))]
		[DefaultCustom("vip_end_date", "vip_end_date", "", true, true, true, true)] 
		public string VipEndDate { get; set; }
		/// <summary>
		/// MobileNo
		/// </summary>
		[ObjectDoc("OperID", "string", "  手机号码 char(25)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("mobile_no", "mobile_no", "", true, true, true, true)] 
		public string MobileNo { get; set; }
		/// <summary>
		/// VipBirthday
		/// </summary>
		[ObjectDoc("VipBirthday", "DateTime", "  会员生日 datetime  null ；", ObjectDocForeColor.Black, 18, typeof(DateTime))]
		[DefaultCustom("vip_birthday", "vip_birthday", "", true, true, true, true)] 
		public string VipBirthday { get; set; }
		/// <summary>
		/// VipIdno
		/// </summary>
		[ObjectDoc("VipIdno", "string", "  身份证号 char(20)  null ；", ObjectDocForeColor.Black, 18, typeof(string))]
		[DefaultCustom("vip_idno", "vip_idno", "", true, true, true, true)] 
		public string VipIdno { get; set; }
		/// <summary>
		/// VipStatus
		/// </summary>
		[ObjectDoc("VipStatus", "string", "  会员状态 char(1) not null 0为正常 1为无效 2为挂失；", ObjectDocForeColor.Black, 24, typeof(string))]
		[Gallatra("card_status", "vip_status", "0", true, true, true, true, true, 22)] 
		[TigerV26("vip_status", "vip_status", "1", true, true, true, true, true, 22)] 
		[TigerV61("vip_status", "vip_status", "1", true, true, true, true, true, 22)] 
		public string VipStatus { get; set; }
		#endregion
	}
}
