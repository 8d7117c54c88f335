using System;

namespace CylaNex.Model
{ 
    /// <summary>
	/// 实体类W83VipCardAdjustIntergralFlow
	/// </summary>
	[ObjectDoc("W83VipCardAdjustIntergralFlow", "class", "会员卡积分冲减记录", ObjectDocForeColor.Blue, 22, typeof(W83VipCardAdjustIntergralFlow))] 
	[Gallatra("pos_card_addintegral_log", "flow", "", true, false, false, true)] 
	[TigerV26("vip_integral_adjust", "flow", "", true, false, false, true)] 
	[TigerV25("vip_integral_adjust", "flow", "", true, false, false, true)] 
	[TigerV61("vip_integral_adjust", "flow", "", true, false, false, true)] 
	public class W83VipCardAdjustIntergralFlow
	{
        #region field

        /// <summary>
		/// ComNo
		/// </summary>
		[ObjectDoc("ComNo", "int", "冲减流水号", ObjectDocForeColor.Black, 18, "[numeric](14, 0) IDENTITY (1, 1) NOT NULL", typeof(int))] 
		[DefaultCustom("com_no", "com_no", "", true, false, false, false)] 
		public int ComNo { get; set; }
		/// <summary>
		/// CardID
		/// </summary>
		[ObjectDoc("CardID", "string", "会员卡号", ObjectDocForeColor.Black, 18, "[char] (20) NOT NULL", typeof(string))] 
		[DefaultCustom("card_id", "card_id", "", true, false, false, true)] 
		public string CardID { get; set; }
		/// <summary>
		/// AddIntergral
		/// </summary>
		[ObjectDoc("AddIntergral", "decimal", "冲减积分", ObjectDocForeColor.Black, 18, "[numeric](14, 4) NOT NULL", typeof(decimal))] 
		[Gallatra("addintegral", "addintegral", "0", true, false, false, true)] 
		[TigerV26("(real_integral*db_no)", "addintegral", "0", true, false, false, true)] 
		[TigerV25("(real_integral*db_no)", "addintegral", "0", true, false, false, true)] 
		[TigerV61("(real_integral*db_no)", "addintegral", "0", true, false, false, true)] 
		public decimal AddIntergral { get; set; }
		/// <summary>
		/// OperID
		/// </summary>
		[ObjectDoc("OperID", "string", "操作人编号", ObjectDocForeColor.Black, 18, "[varchar] (10)  NULL", typeof(string))] 
		[DefaultCustom("oper_id", "oper_id", "", true, false, false, true)] 
		public string OperID { get; set; }
		/// <summary>
		/// OperDate
		/// </summary>
		[ObjectDoc("OperDate", "DateTime", "操作人日期", ObjectDocForeColor.Black, 18, "[datetime]  NULL", typeof(DateTime))] 
		[DefaultCustom("oper_date", "oper_date", "", true, false, false, true)] 
		public string OperDate { get; set; }
		/// <summary>
		/// IntergralLater
		/// </summary>
		[Gallatra("integral_later", "integral_later", "", false, false, false, true)] 
		[TigerV26("(init_integral-real_integral)", "integral_later", "0", false, false, false, true)] 
		[TigerV25("(init_integral-real_integral)", "integral_later", "0", false, false, false, true)] 
		[TigerV61("(init_integral-real_integral)", "integral_later", "0", false, false, false, true)] 
		public decimal IntergralLater { get; set; }
		/// <summary>
		/// AddType
		/// </summary>
		[ObjectDoc("AddType", "decimal", "冲减类型（1:冲减 2:奖励 3:转储值）", ObjectDocForeColor.Black, 18, "[numeric](14, 4)  NULL", typeof(decimal))] 
		[Gallatra("add_type", "add_type", "", true, false, false, true)] 
		[TigerV26("(case when trans_no='JL' then '2' when trans_no='CJ' then '1' end)", "add_type", "", true, false, false, true)] 
		[TigerV25("(case when trans_no='JL' then '2' when trans_no='CJ' then '1' end)", "add_type", "", true, false, false, true)] 
		[TigerV61("(case when trans_no='JL' then '2' when trans_no='CJ' then '1' end)", "add_type", "", true, false, false, true)] 
		public string AddType { get; set; }
		/// <summary>
		/// SavingId
		/// </summary>
		[Gallatra("saving_id", "saving_id", "", false, false, false, false)] 
		public string SavingID { get; set; }
		/// <summary>
		/// Num1
		/// </summary>
		[ObjectDoc("Num1", "decimal", "转储值金额", ObjectDocForeColor.Black, 18, "[decimal](14, 4)  NULL", typeof(decimal))] 
		[DefaultCustom("num1", "num1", "", true, false, false, true)] 
		public decimal Num1 { get; set; }
		/// <summary>
		/// Num2
		/// </summary>
		[Gallatra("num2", "num2", "", false, false, false, true)] 
		public decimal Num2 { get; set; }
		/// <summary>
		/// Num3
		/// </summary>
		[Gallatra("num3", "num3", "", false, false, false, true)] 
		public decimal Num3 { get; set; }
		/// <summary>
		/// Remark1
		/// </summary>
		[ObjectDoc("Remark1", "string", "冲减理由", ObjectDocForeColor.Black, 18, "[varchar] (30)  NULL", typeof(string))] 
		[Gallatra("remark1", "remark1", "", true, false, false, true)] 
		[TigerV26("other1", "remark1", "", true, false, false, true)] 
		[TigerV25("other1", "remark1", "", true, false, false, true)] 
		[TigerV61("other1", "remark1", "", true, false, false, true)] 
		public string Remark1 { get; set; }
		/// <summary>
		/// Remark2
		/// </summary>
		[ObjectDoc("Remark2", "string", "备注2", ObjectDocForeColor.Black, 18, "[varchar] (50)  NULL", typeof(string))] 
		[Gallatra("remark2", "remark2", "", false, false, false, true)] 
		[TigerV26("other2", "remark2", "", false, false, false, true)] 
		[TigerV25("other2", "remark2", "", false, false, false, true)] 
		[TigerV61("other2", "remark2", "", false, false, false, true)] 
		public string Remark2 { get; set; }
		/// <summary>
		/// Remark3
		/// </summary>
		[ObjectDoc("Remark3", "string", "备注3", ObjectDocForeColor.Black, 18, "[varchar] (100)  NULL", typeof(string))] 
		[Gallatra("remark3", "remark3", "", false, false, false, true)] 
		[TigerV26("other3", "remark3", "", false, false, false, true)] 
		[TigerV25("other3", "remark3", "", false, false, false, true)] 
		[TigerV61("other3", "remark3", "", false, false, false, true)] 
		public string Remark3 { get; set; }

		#endregion
	}
}
