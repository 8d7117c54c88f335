using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 品牌信息
    /// </summary>
    [ObjectDoc("W83TYBrandInfo", "class", "品牌信息对象", "Blue", 22, "", typeof(W83TYBrandInfo))]
    [DefaultCustom("ba_brand_info", "brand", null, true, true, true, true)]
    public class W83TYBrandInfo
    {
        /// <summary>
        /// brand_no char(12) not null primary key
        /// 品牌编号 char(12) not null primary key
        /// </summary>
        [ObjectDoc("UnitNo", "string", " 品牌编号 char(12) not null primary key", "Black", 18, "", typeof(string))]
        [DefaultCustom("brand_no", "brand_no", "", true, true, true, true, true, 5)]
        public string BrandNo { get; set; }

        /// <summary>
        ///brand_name varchar(20) not null primary key
        ///品牌名称 varchar(20) not null primary key
        /// </summary>
        [ObjectDoc("BrandName", "string", " 品牌名称 varchar(20) not null primary key", "Black", 18, "", typeof(string))]
        [DefaultCustom("brand_name", "brand_name", "", true, true, true, true, true, 6)]
        public string BrandName { get; set; }

        /// <summary>
        /// remark varchar(20) not null
        /// 备注 varchar(20) not null 
        /// </summary>
        [ObjectDoc("Remark", "string", " 备注 varchar(20) not null ", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark", "remark", "", true, true, true, true)]
        public string Remark { get; set; }

        /// <summary>
        /// display_flag char(1) not null
        ///  禁用标志 char(1)  not null 
        /// </summary>
        [ObjectDoc("DisplayFlag", "bool", " 是否禁用 char(1) not null", "Black", 18, "", typeof(bool))]
        [DefaultCustom("display_flag", "display_flag", "true", true, true, true, true)]
        public bool DisplayFlag { get; set; }

        /// <summary>
        ///oper_id char(20) null
        /// 操作人编号 char(20)  null 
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
