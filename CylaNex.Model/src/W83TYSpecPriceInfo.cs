/*
 * Holds one special-price rule for an item in a branch as a class mapped to table pm_spec_price.
 * Every load and save flag at the type and property level is false, in line with the query-only
 * type description. No property is flagged as a primary key; the header names branch, item and
 * special type as the query keys. The descriptions split the active period three ways: StartDate
 * and EndDate give the date range, Other1 and Other2 a daily hhmm window, and SpecWeekDay a set of
 * weekdays.
 */
using System;

namespace CylaNex.Model
{
      /* 描述-开始内码：特价信息对象
       * 内码        外码    名称                       类型    长度   是否必录 备注
       * 30102801	00000001	Branch_No      	仓库编号	char	6	     是	           查询主键
       * 30102802	00000002	ItemNo      	货号	char	13	     是	           查询主键
       * 30102804	00000003	SpecialType    	特价类型	char	1	     是	           查询主键
       * 30102806	00000006	Start_Date   	特价开始时间	datetime	8	     否    
       * 30102807	00000007	End_Date    	特价结束时间	datetime	8	     否	
       * 30102808	00000008	Old_Price    	旧价格	numeric	    14	     否	
       * 30102809	00000009	Spe_Price    	特价	numeric	    14	     否	
       * 30102810	00000010	Sale_Qty    	计划销售	numeric	    14	     否	
       * 30102811	00000011	Sold_Qty    	售出数量	numeric	    14	     否	
       * 30102812	00000012	Other1    	    其他1	varchar	20	     否		        生效开始时间 格式 hhmm
       * 30102813	00000013	Other2    	    其他2	varchar	20	     否		        结束时间 格式 hhmm
       * 30102814	00000014	Other3    	    其他3	varchar	20	     否              单号
       * 30102830	 	    Total_Spec_Qty	特价限量	numeric	    14	     否	
       * 30102831	 	    Spec_Need_Integral	特价所需积分	numeric	14	     否	
       * 30102832	 	    Spec_Week_Day	特价生效周期 	char	20	     否		        为1表示生效，第一位表示星期一第二位表示星期二…..
       * 30102833	 	    Num1     	    N天购买次数	    numeric	13	     否	           tigerdefault ((0))
       * 30102834	 	    Com_No  	    流水号          numeric	13	     否	           tigerdefault ((0))
       * 30102835	 	    Spec_Subject	特价主题	    char	20	     是	           
       * 描述-结束
       */
       [ObjectDoc( "W83TYSpecPriceInfo", "class", "特价信息对象(只允许查询)", "Blue", 22, "", typeof(W83TYSpecPriceInfo) )]
       [DefaultCustom( TableName = "pm_spec_price", TableAlias = " spec" ,IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
       public class W83TYSpecPriceInfo
       {
              /// <summary>
              /// Six-character branch code. Together with ItemNo and SpecialType, it forms the
              /// query key listed in the header.
              /// </summary>
              [ObjectDoc( "BranchNo", "string", "仓库编号 长度6char类型【不能为空】", "Black", 18, "", typeof(string) )]
              [DefaultCustom( "branch_no", LogicName = "brand_no", IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string BranchNo{get;set;}

              /// <summary>
              /// char(13) item code, the second part of the query key.
              /// </summary>
              [ObjectDoc( "ItemNo", "string", "货号 长度13char类型【不能为空】", "Black", 18, "", typeof(string) )]
              [DefaultCustom( LogicName = "item_no", IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string ItemNo{get;set;}


              /// <summary>
              /// One-character special-price type, the third part of the query key.
              /// </summary>
              [ObjectDoc( "SpecialType", "string", "特价类型 长度1char类型【不能为空】", "Black", 18, "", typeof(string) )]
              [DefaultCustom( LogicName = "special_type", IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string SpecialType{get;set;}

              /// <summary>
              /// Start of the date range, not flagged IsRequired. A new instance holds
              /// DateTime.MinValue until it is set, since DateTime cannot be null.
              /// </summary>
              [ObjectDoc( "StartDate", "DateTime", "特价开始时间", "Black", 18, "", typeof( DateTime ) )]
              [DefaultCustom( LogicName = "start_date", IsRequired = false, IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public DateTime StartDate{get;set;}

              /// <summary>
              /// End of the date range. Like StartDate, it holds DateTime.MinValue on a new
              /// instance.
              /// </summary>
              [ObjectDoc( "EndDate", "DateTime", "特价结束时间", "Black", 18, "", typeof( DateTime ) )]
              [DefaultCustom( LogicName = "end_date", IsRequired = false, IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public DateTime EndDate{get;set;}

              /// <summary>
              /// Price before the special price. For example, an old price of 20.0000 against a
              /// special price of 15.0000 gives a 5.0000 difference.
              /// </summary>
              [ObjectDoc( "OldPrice", "decimal", "旧价格 decimal(14,4)", "Black", 18, "", typeof(decimal) )]
              [DefaultCustom( LogicName = "old_price", IsRequired = false,   DefaultValue = "0" ,IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal OldPrice{get;set;}

              
              /// <summary>
              /// Special price, decimal(14,4), with a declared default of '0'. A new instance also
              /// holds 0, since the property has no initializer.
              /// </summary>
              [ObjectDoc( "SpePrice", "decimal", "特价 decimal(14,4)", "Black", 18, "", typeof(decimal) )]
              [DefaultCustom( LogicName = "spe_price", IsRequired = false,DefaultValue="0",IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal SpePrice{get;set;}

              
              /// <summary>
              /// Planned sale quantity, read together with SoldQty. For example, 100 planned and 37
              /// sold leaves a gap of 63.
              /// </summary>
              [ObjectDoc( "SpePrice", "decimal", "特价", "Black", 18, "", typeof(decimal) )]
              [DefaultCustom( LogicName = "sale_qty", IsRequired = false,DefaultValue="0" ,IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal SaleQty { get; set; }
              

              /// <summary>
              /// Quantity already sold under the rule, numeric(14,4), with a declared default of
              /// '0'.
              /// </summary>
              [ObjectDoc( "SoldQty", "decimal", "售出数量", "Black", 18, "", typeof(decimal) )]
              [DefaultCustom( LogicName = "sold_qty", IsRequired = false, DefaultValue = "0" , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal SoldQty{get;set;}

              
              /// <summary>
              /// Daily start time as hhmm text, for example "0930". Zero-padded four-digit strings
              /// compare in the same order as the times, so "0930" &lt; "1800" holds both as text
              /// and as time, while an unpadded "930" would sort after "1800".
              /// </summary>
              [ObjectDoc( "Other1", "string", "生效开始时间 格式 hhmm", "Black", 18, "", typeof(string) )]
              [DefaultCustom( LogicName = "other1", IsRequired = false, IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string Other1{get;set;}

              
              /// <summary>
              /// Daily end time in the same hhmm text form as Other1, for example "1800".
              /// </summary>
              [ObjectDoc( "Other2", "string", "结束时间 格式 hhmm", "Black", 18, "", typeof(string) )]
              [DefaultCustom( LogicName = "other2", IsRequired = false , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string Other2{get;set;}

              
              /// <summary>
              /// Holds a document number, varchar(20), allowed to be empty.
              /// </summary>
              [ObjectDoc( "Other3", "string", "单号 【长度20 varchar可以为空】", "Black", 18, "", typeof(string) )]
              [DefaultCustom( LogicName = "other3", IsRequired = false , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string Other3{get;set;}

              
              /// <summary>
              /// Total quantity limit for the special price. A new instance holds 0 rather than the
              /// declared DefaultValue, because the property has no initializer.
              /// </summary>
              [ObjectDoc( "TotalSpecQty", "decimal", "特价总数量", "Black", 18, "", typeof( decimal ) )]
              [DefaultCustom( LogicName = "total_spec_qty", IsRequired = false, DefaultValue = "999999" , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal TotalSpecQty{get;set;}

              
              /// <summary>
              /// Points needed to get the special price, with a declared default of '0'.
              /// </summary>
              [ObjectDoc( "SpecNeedIntegral", "decimal", "特价所需积分", "Black", 18, "", typeof( decimal ) )]
              [DefaultCustom( LogicName = "spec_need_integral", IsRequired = false, DefaultValue = "0" , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal SpecNeedIntegral{get;set;}

              
              /// <summary>
              /// One flag per position, starting with Monday, so "1111100" reads as Monday to
              /// Friday on and the weekend off. The declared default is the single character '1'.
              /// </summary>
              [ObjectDoc( "SpecWeekDay", "string", "特价生效周期（1表示生效，第一位表示星期一第二位表示星期二）", "Black", 18, "", typeof(string) )]
              [DefaultCustom( LogicName = "spec_week_day", IsRequired = false, DefaultValue = "1" , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string SpecWeekDay{get;set;}

              
              /// <summary>
              /// Purchase count over N days, with a declared default of '0'.
              /// </summary>
              [ObjectDoc( "Num1", "decimal", "N天购买次数", "Black", 18, "", typeof(decimal) )]
              [DefaultCustom( LogicName = "num1", IsRequired = false, DefaultValue = "0" , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal Num1{get;set;}


              /// <summary>
              /// Numeric value held as a decimal, with a declared default of '0'.
              /// </summary>
              [ObjectDoc( "ComNo", "decimal", "流水号", "Black", 18, "", typeof(decimal) )]
              [DefaultCustom( LogicName = "com_no", IsRequired = false, DefaultValue = "0" , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public decimal ComNo{get;set;}

              
              /// <summary>
              /// Special-price subject text, char(20) per the header. A new instance holds null.
              /// </summary>
              [ObjectDoc( "SpecSubject", "string", "流水号", "Black", 18, "", typeof(string) )]
              [DefaultCustom( LogicName = "spec_subject", IsRequired = false , IsSaveBefore=false,IsLoadAfter=false,IsLoadBefore=false,IsSaveAfter=false)]
              public string SpecSubject{get;set;}

             
       }
}
