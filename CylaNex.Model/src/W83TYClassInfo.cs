using System;

namespace CylaNex.Model
{
    /// <summary> 
    /// 商品类别实体类
    /// </summary> 
    [ObjectDoc("W83TYClassInfo", "class", "类别信息对象", "Blue", 22, "", typeof(W83TYClassInfo))]
    [DefaultCustom("ba_cls_info", "class", null, true, false, false, false)]
    public class W83TYClassInfo
    {
        /// <summary>
        /// class_no char(12) not null
        /// 类别编号(char(12) not null primary key)
        /// </summary>
        [ObjectDoc("ClassNo", "string", " 类别编号(char(12) not null primary key)", "Black", 18, "", typeof(string))]
        [DefaultCustom("class_no", "class_no", "", true, false, false, false, true, 4)]
        public string ClassNo { get; set; }

        /// <summary>
        /// class_name varchar(20) not null
        /// 类别名称(varchar(20) not null)
        /// </summary>
        [ObjectDoc("ClassName", "string", " 类别名称(varchar(20) not null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("class_name", "class_name", "", true, true, true, true, true, 6)]
        public string ClassName { get; set; }

        /// <summary>
        ///  vip_pricerate numeric(8,0) null
        /// 会员价扣点(numeric(8,0) null)
        /// </summary>
        [ObjectDoc("VipPricerate", "decimal", " 会员价扣点 numeric(8,0) null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("vip_pricerate", "vip_pricerate", "0", true, true, true, true)]
        public decimal VipPricerate { get; set; }

        /// <summary>
        /// vip_spec_pricerate numeric(8,0) null
        /// 特价扣点 numeric(8,0) null
        /// </summary>
        [ObjectDoc("VipSpecPricerate", "decimal", " 特价扣点 numeric(8,0) null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("vip_spec_pricerate", "vip_spec_pricerate", "0", true, true, true, true)]
        public decimal VipSpecPricerate { get; set; }

        /// <summary>
        /// vip_centrate numeric(8,0) null
        /// numeric(8,0) null
        /// </summary>
        [ObjectDoc("VipCentrate", "decimal", " numeric(8,0) null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("vip_centrate", "vip_centrate", "0", true, true, true, true)]
        public decimal VipCentrate { get; set; }

        /// <summary>
        /// vip_spec_centrate numeric(8,0) null
        /// numeric(8,0) null
        /// </summary>
        [ObjectDoc("VipSpecCentrate", "decimal", " numeric(8,0) null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("vip_spec_centrate", "vip_spec_centrate", "0", true, true, true, true)]
        public decimal VipSpecCentrate { get; set; }

        /// <summary>
        /// remark varchar(50) null
        /// 备注 (varchar(50))
        /// </summary>
        [ObjectDoc("Remark", "string", " 备注 (varchar(50))", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark", "remark", "", true, true, true, true)]
        public string Remark { get; set; }

        /// <summary>
        /// display_flag char(1) not null
        ///  是否禁用 (char(1)not null)
        /// </summary>
        [ObjectDoc("DisplayFlag", "bool", " 是否禁用 (char(1)not null)", "Black", 18, "", typeof(bool))]
        [DefaultCustom("display_flag", "display_flag", "true", true, true, true, true)]
        public bool DisplayFlag { get; set; }

        /// <summary>
        /// oper_id varchar(20) null
        /// 操作人编号 (varchar(20))
        /// </summary>
        [ObjectDoc("OperID", "string", " 操作人编号 (varchar(20))", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, true, true, true)]
        public string OperID { get; set; }

        /// <summary>
        /// oper_date datetime null
        ///  操作日期 (datetime)
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", " 操作日期 (datetime)", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", null, true, true, true, true)]
        public DateTime OperDate { get; set; }

        /// <summary>
        /// flag1 char(1) not null
        /// 查询权限(返回0=无权(未焊卡),1=有权)
        /// </summary>
        [DefaultCustom("flag1", "flag1", "true", true, true, true, true)]
        public bool Flag1 { get; set; }

        /// <summary>
        /// flag2 char(1) not null
        /// 修改权限
        /// </summary>
        [DefaultCustom("flag2", "flag2", "true", true, true, true, true)]
        public bool Flag2 { get; set; }

        /// <summary>
        /// flag3 char(1) not null
        /// 新增权限
        /// </summary>
        [DefaultCustom("flag3", "flag3", "true", true, true, true, true)]
        public bool Flag3 { get; set; }

        /// <summary>
        /// fresh_flag char(1) null
        ///  是否生鲜类 (char(1))
        ///  是否生鲜类 (0=不是,1=是)
        /// </summary>
        [ObjectDoc("FreshFlag", "bool", " 是否生鲜类 (char(1))", "Black", 18, "", typeof(bool))]
        [DefaultCustom("fresh_flag", "fresh_flag", "false", true, true, true, true)]
        public bool FreshFlag { get; set; }

        /// <summary>
        /// 预估品项数
        /// </summary>
        [DefaultCustom("estimate_item_cnt", "estimate_item_cnt", "0", true, true, true, true)]
        public int EstimateItemCnt { get; set; }

        /// <summary>
        /// 已录入品项数
        /// </summary>
        [DefaultCustom("input_item_cnt", "input_item_cnt", "0", true, true, true, true)]
        public int InputItemCnt { get; set; }

        /// <summary>
        /// 已报废品项数
        /// </summary>
        [DefaultCustom("void_item_cnt", "void_item_cnt", "0", true, true, true, true)]
        public int VoidItemCnt { get; set; }

        /// <summary>
        /// 当季品项数
        /// </summary>
        [DefaultCustom("season_item_cnt", "season_item_cnt", "0", true, true, true, true)]
        public int SeasonItemCnt { get; set; }
    }
}
