using System;

namespace CylaNex.Model
{
    /// <summary>
    /// Unit entity mapped to table ba_unit_info; the second DefaultCustom argument is "unit" rather
    /// than the table name, matching the short-name pattern of the brand and class entities. UnitNo
    /// and UnitName both carry the extra flag with ordinals 7 and 8, which continue the sequence
    /// used by other entities' key fields, so keep those numbers unique across entities.
    /// DisplayFlag defaults to "1" here, whereas the brand and class entities use "true".
    /// </summary>
    [ObjectDoc("W83TYUnitInfo", "class", "单位信息对象", "Blue", 22, "", typeof(W83TYUnitInfo))]
    [DefaultCustom("ba_unit_info", "unit", null, true, true, true, true)]
    public class W83TYUnitInfo
    {
        /// <summary>
        /// unit_no char(4) not null primary key
        /// 单位编号 char(4) not null primary key
        /// </summary>
        [ObjectDoc("UnitNo", "string", " 单位编号 char(4) not null primary key", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_no", "unit_no", "", true, true, true, true, true, 7)]
        public string UnitNo { get; set; }

        /// <summary>
        ///unit_name char(4) not null primary key
        ///单位名称 char(4) not null primary key
        /// </summary>
        [ObjectDoc("UnitName", "string", " 单位名称 char(4) not null primary key", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_name", "unit_name", "", true, true, true, true, true, 8)]
        public string UnitName { get; set; }

        /// <summary>
        /// display_flag not null bit(1) 
        /// 是否禁用 char(1) not null
        /// </summary>
        [ObjectDoc("DisplayFlag", "bool", " 是否禁用 char(1) not null", "Black", 18, "", typeof(bool))]
        [DefaultCustom("display_flag", "display_flag", "1", true, true, true, true)]
        public bool DisplayFlag { get; set; }

        /// <summary>
        /// memo varchar(50) null
        /// 备注 varchar(50)  null 
        /// </summary>
        [ObjectDoc("Memo", "string", " 备注 varchar(50)  null ", "Black", 18, "", typeof(string))]
        [DefaultCustom("memo", "memo", "", true, true, true, true)]
        public string Memo { get; set; }

        /// <summary>
        ///oper_id char(20) null
        /// 操作人编号 char(20)  null 
        ///  存储操作人编号 (from user_code)
        /// </summary>
        [ObjectDoc("OperID", "string", " 操作人编号 char(20)  null ", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, true, true, true)]
        public string OperID { get; set; }

        /// <summary>
        /// oper_date datatime null
        ///  操作人编号 datetime  null 
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", " 操作人编号 datetime  null ", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", null, true, true, true, true)]
        public DateTime OperDate { get; set; }
    }
}
