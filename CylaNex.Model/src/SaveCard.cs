/*
 * Describes a stored-value card (W83SaveCardInfo) and its top-up records (W83SaveCardAdjustAmount)
 * as two data classes that carry attributes and no logic. Each class attribute names a table and
 * an alias: card for the card class and flow for the record class. These are given for the
 * Gallatra, TigerV61, TigerV26 and TigerV25 mappings. Each property attribute pairs a select
 * expression with a result alias, a default argument and four boolean flags. The three Tiger
 * entries are identical wherever they appear, so a column change for those mappings has to be made
 * on all three lines. A property with only a DefaultCustom attribute has a single entry in place
 * of one per mapping, and ObjectDoc adds a name, documented type and description.
 */
using System;

namespace CylaNex.Model
{ 
    /// <summary>
    /// 储值卡信息对象(只允许获取)
    /// </summary>
    [ObjectDoc("W83SaveCardInfo", "class", "储值卡信息对象(只允许获取)", "Blue", 22, "",typeof(W83SaveCardInfo))]
    [Gallatra("pos_saving_card_info", "card", null, true, true, true, true)]
    [TigerV61("vip_account_info", "card", null, true, true, true, true)]
    [TigerV26("vip_account_info", "card", null, true, true, true, true)]
    [TigerV25("vip_account_info", "card", null, true, true, true, true)]
    public class W83SaveCardInfo
    {
        /// <summary>
        /// 卡号
        /// </summary>
        [ObjectDoc("CardNo", "string", "  卡号(char(20) not null primary key)；", "Black", 18, "",typeof(String))]
        [DefaultCustom("card_id", "card_id", "", true, true, true, true, true, 18)]
        public string CardNo { get; set; }
        /// <summary>
        /// In the Gallatra mapping the source is the literal '' rather than a column, so AccountNo
        /// comes back empty there. The other mappings read account_id.
        /// </summary>
        [ObjectDoc("AccountNo", "string", "  帐号(char(20) not null primary key)；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "account_id", "", true, false, false, false)]
        [TigerV61("account_id", "account_id", "", true, true, true, true, true, 19)]
        [TigerV26("account_id", "account_id", "", true, true, true, true, true, 19)]
        [TigerV25("account_id", "account_id", "", true, true, true, true, true, 19)]
        public string AccountNo { get; set; }
        /// <summary>
        /// The alias stays card_name in every mapping. Only the source column differs, user_name
        /// for Gallatra and vip_name for the others.
        /// </summary>
        [ObjectDoc("CardName", "string", "  名称(char(20)  null )；", "Black", 18, "",typeof(String))]
        [Gallatra("user_name", "card_name", "", true, true, true, true)]
        [TigerV61("vip_name", "card_name", "", true, true, true, true)]
        [TigerV26("vip_name", "card_name", "", true, true, true, true)]
        [TigerV25("vip_name", "card_name", "", true, true, true, true)]
        public string CardName { get; set; }
        /// <summary>
        /// Gallatra selects '' here, so CardType is empty there. The "1" argument applies to the
        /// other mappings as well.
        /// </summary>
        [ObjectDoc("CardType", "string", "  会员类别；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "card_type", "1", true, false, false, false)]
        [TigerV61("type_id", "card_type", "1", true, true, true, true)]
        [TigerV26("type_id", "card_type", "1", true, true, true, true)]
        [TigerV25("type_id", "card_type", "1", true, true, true, true)]
        public string CardType { get; set; }
        /// <summary>
        /// Gallatra selects the literal '' under alias tel, so VipTelphone is empty there, while
        /// the three Tiger entries read vip_tel. The alias tel is the same in every entry; only the
        /// select expression changes. Most Gallatra '' entries in this class use the flags true,
        /// false, false, false, as this one does. The exceptions are VipSex (true, true, true,
        /// false) and Workspace and LastUpgrade (all true). So the flags cannot be inferred from
        /// the '' expression alone and must be copied deliberately when adding a property.
        /// </summary>
        [ObjectDoc("VipTelphone", "string", "  电话；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "tel", "", true, false, false, false)]
        [TigerV61("vip_tel", "tel", "", true, true, true, true)]
        [TigerV26("vip_tel", "tel", "", true, true, true, true)]
        [TigerV25("vip_tel", "tel", "", true, true, true, true)]
        public string VipTelphone { get; set; }
        /// <summary>
        /// The Gallatra mapping selects '' while still passing "男" as the default argument, as the
        /// other mappings do.
        /// </summary>
        [ObjectDoc("VipSex", "string", "  性别；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "vip_sex", "男", true, true, true, false)]
        [TigerV61("vip_sex", "vip_sex", "男", true, true, true, true)]
        [TigerV26("vip_sex", "vip_sex", "男", true, true, true, true)]
        [TigerV25("vip_sex", "vip_sex", "男", true, true, true, true)]
        public string VipSex { get; set; }

        /// <summary>
        /// Gallatra passes null instead of "1" as the default argument and selects ''.
        /// </summary>
        [ObjectDoc("BirthdayType", "string", "  生日类型；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "birthday_type", null, true, false, false, false)]
        [TigerV61("birthday_type", "birthday_type", "1", true, true, true, true)]
        [TigerV26("birthday_type", "birthday_type", "1", true, true, true, true)]
        [TigerV25("birthday_type", "birthday_type", "1", true, true, true, true)]
        public string BirthdayType { get; set; }
        /// <summary>
        /// Gallatra reads user_idcard. The other mappings read vip_idno under the same alias.
        /// </summary>
        [ObjectDoc("VipIDNo", "string", "  身份证；", "Black", 18, "",typeof(String))]
        [Gallatra("user_idcard", "vip_idno", "", true, true, true, true)]
        [TigerV61("vip_idno", "vip_idno", "", true, true, true, true)]
        [TigerV26("vip_idno", "vip_idno", "", true, true, true, true)]
        [TigerV25("vip_idno", "vip_idno", "", true, true, true, true)]
        public string VipIDNo { get; set; }
        /// <summary>
        /// Mobile has one DefaultCustom entry in place of separate Gallatra and Tiger entries,
        /// reading mobile_no under the alias mobile_no with an empty default argument and all four
        /// flags true. The DefaultCustom on CardNo also carries a fifth flag and the number 18, and
        /// the Tiger entries of AccountNo carry a fifth flag and 19. This entry has neither, so
        /// those two trailing arguments appear only on CardNo and AccountNo in this class.
        /// </summary>
        [ObjectDoc("Mobile", "string", "  身份证；", "Black", 18, "",typeof(String))]
        [DefaultCustom("mobile_no", "mobile_no", "", true, true, true, true)]
        public string Mobile { get; set; }
        /// <summary>
        /// Gallatra reads card_start_date and the Tiger entries read vip_start_date, all under
        /// alias start_date with an empty default argument and every flag true. The property is a
        /// string while its ObjectDoc entry records DateTime, so the date arrives as text and any
        /// date comparison needs a parse first. EndDate, Birthday, LastDate, CreateDate,
        /// LastUpgrade and OperDate follow the same pattern of DateTime in ObjectDoc and string on
        /// the property.
        /// </summary>
        [ObjectDoc("StartDate", "DateTime", "  开始日期；", "Black", 18, "",typeof(DateTime))]
        [Gallatra("card_start_date", "start_date", "", true, true, true, true)]
        [TigerV61("vip_start_date", "start_date", "", true, true, true, true)]
        [TigerV26("vip_start_date", "start_date", "", true, true, true, true)]
        [TigerV25("vip_start_date", "start_date", "", true, true, true, true)]
        public string StartDate { get; set; }
        /// <summary>
        /// Gallatra reads card_end_date and the others vip_end_date, both aliased end_date.
        /// </summary>
        [ObjectDoc("EndDate", "DateTime", "  结束日期；", "Black", 18, "",typeof(DateTime))]
        [Gallatra("card_end_date", "end_date", "", true, true, true, true)]
        [TigerV61("vip_end_date", "end_date", "", true, true, true, true)]
        [TigerV26("vip_end_date", "end_date", "", true, true, true, true)]
        [TigerV25("vip_end_date", "end_date", "", true, true, true, true)]
        public string EndDate { get; set; }
        /// <summary>
        /// Selects '' for Gallatra, so Birthday is empty there.
        /// </summary>
        [ObjectDoc("Birthday", "DateTime", "  会员阳历生日；", "Black", 18, "",typeof(DateTime))]
        [Gallatra("''", "birthday", "", true, false, false, false)]
        [TigerV61("vip_birthday", "birthday", "", true, true, true, true)]
        [TigerV26("vip_birthday", "birthday", "", true, true, true, true)]
        [TigerV25("vip_birthday", "birthday", "", true, true, true, true)]
        public string Birthday { get; set; }
        /// <summary>
        /// Second birthday field kept beside Birthday. It is empty for Gallatra.
        /// </summary>
        [ObjectDoc("BirthdayYL", "string", "  会员阴历生日；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "birthdayyl", "", true, false, false, false)]
        [TigerV61("vip_birthday_yl", "birthdayyl", "", true, true, true, true)]
        [TigerV26("vip_birthday_yl", "birthdayyl", "", true, true, true, true)]
        [TigerV25("vip_birthday_yl", "birthdayyl", "", true, true, true, true)]
        public string BirthdayYL { get; set; }
        /// <summary>
        /// Mapped from vip_total_integral in the V mappings. Gallatra selects '', so no value is
        /// read there.
        /// </summary>
        [ObjectDoc("ResidualIntegral", "decimal", "  结余积分；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("''", "residual_integral", "0", true, false, false, false)]
        [TigerV61("vip_total_integral", "residual_integral", "0", true, true, true, true)]
        [TigerV26("vip_total_integral", "residual_integral", "0", true, true, true, true)]
        [TigerV25("vip_total_integral", "residual_integral", "0", true, true, true, true)]
        public decimal ResidualIntegral { get; set; }
        /// <summary>
        /// One DefaultCustom entry passes residual_amt through dbo.uf_enpty80 and aliases the
        /// result residual_amt, with default argument "0". AddAmount wraps its columns in the same
        /// function, while InitAmount, PaidAmount and the other amount columns are selected bare. A
        /// new amount column meant to be read the same way as this one therefore needs the wrapper
        /// written into its select expression. In W83SaveCardAdjustAmount, CResidualAmount reads
        /// c_residual_amount under the alias residual_amount, which differs from the alias
        /// residual_amt used here.
        /// </summary>
        [ObjectDoc("ResidualAmount", "decimal", "  余额；", "Black", 18, "",typeof(Decimal))]
        [DefaultCustom("dbo.uf_enpty80(residual_amt)", "residual_amt", "0", true, true, true, true)]
        public decimal ResidualAmount { get; set; }
        /// <summary>
        /// The column vipregion_no is aliased to region_no. It is empty for Gallatra.
        /// </summary>
        [ObjectDoc("VipRegionNo", "string", "  会员所在区域；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "region_no", "", true, false, false, false)]
        [TigerV61("vipregion_no", "region_no", "", true, true, true, true)]
        [TigerV26("vipregion_no", "region_no", "", true, true, true, true)]
        [TigerV25("vipregion_no", "region_no", "", true, true, true, true)]
        public string VipRegionNo { get; set; }
        /// <summary>
        /// Gallatra passes "" as the default argument where the V mappings pass "1", and its source
        /// is ''.
        /// </summary>
        [ObjectDoc("VipRegionNo", "string", "  ；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "accept_msg", "", true, false, false, false)]
        [TigerV61("accept_msg", "accept_msg", "1", true, true, true, true)]
        [TigerV26("accept_msg", "accept_msg", "1", true, true, true, true)]
        [TigerV25("accept_msg", "accept_msg", "1", true, true, true, true)]
        public string AcceptMessage { get; set; }
        /// <summary>
        /// Gallatra reads user_addr. The others read vip_add.
        /// </summary>
        [ObjectDoc("VipAddress", "string", "  会员地址；", "Black", 18, "",typeof(String))]
        [Gallatra("user_addr", "vip_add", "", true, true, true, true)]
        [TigerV61("vip_add", "vip_add", "", true, true, true, true)]
        [TigerV26("vip_add", "vip_add", "", true, true, true, true)]
        [TigerV25("vip_add", "vip_add", "", true, true, true, true)]
        public string VipAddress { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("VipZip", "string", "  会员邮编；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "vip_zip", "", true, false, false, false)]
        [TigerV61("vip_zip", "vip_zip", "", true, true, true, true)]
        [TigerV26("vip_zip", "vip_zip", "", true, true, true, true)]
        [TigerV25("vip_zip", "vip_zip", "", true, true, true, true)]
        public string VipZip { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("VipEmail", "string", "  会员邮箱；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "vip_email", "", true, false, false, false)]
        [TigerV61("vip_email", "vip_email", "", true, true, true, true)]
        [TigerV26("vip_email", "vip_email", "", true, true, true, true)]
        [TigerV25("vip_email", "vip_email", "", true, true, true, true)]
        public string VipEmail { get; set; }
        /// <summary>
        /// Every mapping passes "1001" as the default argument. Gallatra reads sale_man and the V
        /// mappings salesman_no.
        /// </summary>
        [ObjectDoc("SalesManNo", "string", "  所属业务员；", "Black", 18, "",typeof(String))]
        [Gallatra("sale_man", "sale_man", "1001", true, true, true, true)]
        [TigerV61("salesman_no", "sale_man", "1001", true, true, true, true)]
        [TigerV26("salesman_no", "sale_man", "1001", true, true, true, true)]
        [TigerV25("salesman_no", "sale_man", "1001", true, true, true, true)]
        public string SalesManNo { get; set; }
        /// <summary>
        /// Gallatra selects '' with an empty default, while the V mappings pass "1001".
        /// </summary>
        [ObjectDoc("ParentVip", "string", "  推荐人；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "parent_vip", "", true, false, false, false)]
        [TigerV61("parent_vip", "parent_vip", "1001", true, true, true, true)]
        [TigerV26("parent_vip", "parent_vip", "1001", true, true, true, true)]
        [TigerV25("parent_vip", "parent_vip", "1001", true, true, true, true)]
        public string ParentVip { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("Vehicle", "string", "  代步工具；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "vehicle", "", true, false, false, false)]
        [TigerV61("vehicle", "vehicle", "", true, true, true, true)]
        [TigerV26("vehicle", "vehicle", "", true, true, true, true)]
        [TigerV25("vehicle", "vehicle", "", true, true, true, true)]
        public string Vehicle { get; set; }

        /// <summary>
        /// Income is a string although its default argument "0" matches the decimal properties such
        /// as VipTax and Num1. A value read here is therefore text and needs parsing before any
        /// arithmetic. Gallatra selects '' under alias income with the same "0" default, leaving
        /// the property empty there, and the Tiger entries read the income column directly with
        /// every flag true.
        /// </summary>
        [ObjectDoc("Income", "string", "  收入；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "income", "0", true, false, false, false)]
        [TigerV61("income", "income", "0", true, true, true, true)]
        [TigerV26("income", "income", "0", true, true, true, true)]
        [TigerV25("income", "income", "0", true, true, true, true)]
        public string Income { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("Interests", "string", "  ；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "interests", "", true, false, false, false)]
        [TigerV61("interests", "interests", "", true, true, true, true)]
        [TigerV26("interests", "interests", "", true, true, true, true)]
        [TigerV25("interests", "interests", "", true, true, true, true)]
        public string Interests { get; set; }
        /// <summary>
        /// Selects '' for Gallatra, like the neighbouring fields, but with different boolean flags
        /// from them.
        /// </summary>
        [ObjectDoc("Workspace", "string", "  ；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "workspace", "", true, true, true, true)]
        [TigerV61("workspace", "workspace", "", true, true, true, true)]
        [TigerV26("workspace", "workspace", "", true, true, true, true)]
        [TigerV25("workspace", "workspace", "", true, true, true, true)]
        public string Workspace { get; set; }

        /// <summary>
        /// Every mapping uses alias card_status with a default argument of "1". The source is
        /// card_status for Gallatra and vip_status for the others.
        /// </summary>
        [ObjectDoc("VipStatus", "string", " 卡状态 ；", "Black", 18, "",typeof(String))]
        [Gallatra("card_status", "card_status", "1", true, true, true, true)]
        [TigerV61("vip_status", "card_status", "1", true, true, true, true)]
        [TigerV26("vip_status", "card_status", "1", true, true, true, true)]
        [TigerV25("vip_status", "card_status", "1", true, true, true, true)]
        public string VipStatus { get; set; }

        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("VipTax", "decimal", "  ；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("''", "vip_tax", "0", true, false, false, false)]
        [TigerV61("vip_tax", "vip_tax", "0", true, true, true, true)]
        [TigerV26("vip_tax", "vip_tax", "0", true, true, true, true)]
        [TigerV25("vip_tax", "vip_tax", "0", true, true, true, true)]
        public decimal VipTax { get; set; }
        /// <summary>
        /// Gallatra reads consum_amt directly. The V mappings read vip_cons_amt under the same
        /// alias.
        /// </summary>
        [ObjectDoc("VipConsAmount", "decimal", " 累计消费金额 ；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("consum_amt", "consum_amt", "0", true, true, true, true)]
        [TigerV61("vip_cons_amt", "consum_amt", "0", true, true, true, true)]
        [TigerV26("vip_cons_amt", "consum_amt", "0", true, true, true, true)]
        [TigerV25("vip_cons_amt", "consum_amt", "0", true, true, true, true)]
        public decimal VipConsAmount { get; set; }
        /// <summary>
        /// A count held as decimal. The source is consum_count for Gallatra and vip_cons_count for
        /// the others.
        /// </summary>
        [ObjectDoc("VipConsCount", "decimal", " 消费次数 ；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("consum_count", "consum_count", "0", true, true, true, true)]
        [TigerV61("vip_cons_count", "consum_count", "0", true, true, true, true)]
        [TigerV26("vip_cons_count", "consum_count", "0", true, true, true, true)]
        [TigerV25("vip_cons_count", "consum_count", "0", true, true, true, true)]
        public decimal VipConsCount { get; set; }

        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("VipAdjustIntegral", "decimal", " 冲减积分；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("''", "vip_adjust_integral", "0", true, false, false, false)]
        [TigerV61("vip_adjust_integral", "vip_adjust_integral", "0", true, true, true, true)]
        [TigerV26("vip_adjust_integral", "vip_adjust_integral", "0", true, true, true, true)]
        [TigerV25("vip_adjust_integral", "vip_adjust_integral", "0", true, true, true, true)]
        public decimal VipAdjustIntegral { get; set; }
        /// <summary>
        /// InitAmount uses a single DefaultCustom entry that reads init_amt under the same alias
        /// with default argument "0" and every flag true. Unlike ResidualAmount, it selects the
        /// column without the dbo.uf_enpty80 wrapper. Unlike PaidAmount just below, it has no
        /// Gallatra entry of its own selecting ''. The top-up records in W83SaveCardAdjustAmount
        /// carry their amount as addamt, a separate column from init_amt and from the add_amt read
        /// by AddAmount here.
        /// </summary>
        [ObjectDoc("InitAmount", "decimal", " 初始金额；", "Black", 18, "",typeof(Decimal))]
        [DefaultCustom("init_amt", "init_amt", "0", true, true, true, true)]
        public decimal InitAmount { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("PaidAmount", "decimal", " 付款金额；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("''", "paid_amt", "0", true, false, false, false)]
        [TigerV61("paid_amt", "paid_amt", "0", true, true, true, true)]
        [TigerV26("paid_amt", "paid_amt", "0", true, true, true, true)]
        [TigerV25("paid_amt", "paid_amt", "0", true, true, true, true)]
        public decimal PaidAmount { get; set; }
        /// <summary>
        /// Gallatra wraps card_amt and the others wrap add_amt, both aliased add_amt. It is declared
        /// string, so callers must parse it before doing any arithmetic.
        /// </summary>
        [ObjectDoc("AddAmount", "decimal", " 累计充值金额；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("dbo.uf_enpty80(card_amt)", "add_amt", "0", true, true, true, true)]
        [TigerV61("dbo.uf_enpty80(add_amt)", "add_amt", "0", true, true, true, true)]
        [TigerV26("dbo.uf_enpty80(add_amt)", "add_amt", "0", true, true, true, true)]
        [TigerV25("dbo.uf_enpty80(add_amt)", "add_amt", "0", true, true, true, true)]
        public string AddAmount { get; set; }

        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("LastDate", "DateTime", "  最后使用时间；", "Black", 18, "",typeof(DateTime))]
        [Gallatra("''", "last_date", "", true, false, false, false)]
        [TigerV61("last_date", "last_date", "", true, true, true, true)]
        [TigerV26("last_date", "last_date", "", true, true, true, true)]
        [TigerV25("last_date", "last_date", "", true, true, true, true)]
        public string LastDate { get; set; }
        /// <summary>
        /// In Gallatra this reads the other3 column. Other3 itself selects '' there, so that column
        /// only surfaces through PassWord.
        /// </summary>
        [ObjectDoc("PassWord", "string", "  密码；", "Black", 18, "",typeof(String))]
        [Gallatra("other3", "pwd", "", true, true, true, true)]
        [TigerV61("pwd", "pwd", "", true, true, true, true)]
        [TigerV26("pwd", "pwd", "", true, true, true, true)]
        [TigerV25("pwd", "pwd", "", true, true, true, true)]
        public string PassWord { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("Num1", "string", "  ；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("''", "num1", "0", true, false, false, false)]
        [TigerV61("num1", "num1", "0", true, true, true, true)]
        [TigerV26("num1", "num1", "0", true, true, true, true)]
        [TigerV25("num1", "num1", "0", true, true, true, true)]
        public decimal Num1 { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("Num2", "decimal", "  ；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("''", "num2", "0", true, false, false, false)]
        [TigerV61("num2", "num2", "0", true, true, true, true)]
        [TigerV26("num2", "num2", "0", true, true, true, true)]
        [TigerV25("num2", "num2", "0", true, true, true, true)]
        public decimal Num2 { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("Num3", "decimal", "  ；", "Black", 18, "",typeof(Decimal))]
        [Gallatra("''", "num3", "0", true, false, false, false)]
        [TigerV61("num3", "num3", "0", true, true, true, true)]
        [TigerV26("num3", "num3", "0", true, true, true, true)]
        [TigerV25("num3", "num3", "0", true, true, true, true)]
        public decimal Num3 { get; set; }
        /// <summary>
        /// Other1 reads the other1 column under the same alias through one DefaultCustom entry,
        /// with an empty default argument and all four flags true. Other3, by contrast, has
        /// per-mapping entries. In W83SaveCardAdjustAmount the Other1 property is per-mapping too,
        /// reading other1 for Gallatra and remark1 for the Tiger entries, so the same property name
        /// maps to different columns in the two classes.
        /// </summary>
        [ObjectDoc("Other1", "string", "  备注1；", "Black", 18, "",typeof(String))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { get; set; }
        /// <summary>
        /// Other2 has the same single-entry form and settings as Other1, reading other2 under alias
        /// other2 with an empty default argument. There is no Other2 property in
        /// W83SaveCardAdjustAmount; that class uses Remark1 to Remark3 instead.
        /// </summary>
        [ObjectDoc("Other2", "string", "  备注2；", "Black", 18, "",typeof(String))]
        [DefaultCustom("other2", "other2", "", true, true, true, true)]
        public string Other2 { get; set; }
        /// <summary>
        /// Empty for Gallatra because other3 is already mapped to PassWord there.
        /// </summary>
        [ObjectDoc("Other3", "string", "  备注3；", "Black", 18, "",typeof(String))]
        [Gallatra("''", "other3", "", true, false, false, false)]
        [TigerV61("other3", "other3", "", true, true, true, true)]
        [TigerV26("other3", "other3", "", true, true, true, true)]
        [TigerV25("other3", "other3", "", true, true, true, true)]
        public string Other3 { get; set; }


        /// <summary>
        /// CreateShoptype has no ObjectDoc attribute, unlike the properties around it, so it
        /// carries no display name or description. The Tiger entries read create_shoptype with
        /// default argument "I" and every flag true. Gallatra selects '' with an empty default
        /// argument and flags true, false, false, false, so the "I" default belongs only to the
        /// Tiger entries.
        /// </summary>
        [Gallatra("''", "create_shoptype", "", true, false, false, false)]
        [TigerV61("create_shoptype", "create_shoptype", "I", true, true, true, true)]
        [TigerV26("create_shoptype", "create_shoptype", "I", true, true, true, true)]
        [TigerV25("create_shoptype", "create_shoptype", "I", true, true, true, true)]
        public string CreateShoptype { get; set; }


        /// <summary>
        /// Gallatra reads branch_no and the V mappings create_branch, all aliased branch_no with a
        /// default argument of "00".
        /// </summary>
        [ObjectDoc("CreateBranch", "string", "  创建门店；", "Black", 18, "",typeof(String))]
        [Gallatra("branch_no", "branch_no", "00", true, true, true, true)]
        [TigerV61("create_branch", "branch_no", "00", true, true, true, true)]
        [TigerV26("create_branch", "branch_no", "00", true, true, true, true)]
        [TigerV25("create_branch", "branch_no", "00", true, true, true, true)]
        public string CreateBranch { get; set; }
        /// <summary>
        /// Gallatra reads oper_id here. OperID below also reads oper_id, so both properties carry
        /// the same column in that mapping.
        /// </summary>
        [ObjectDoc("CreateID", "string", "  创建人；", "Black", 18, "",typeof(String))]
        [Gallatra("oper_id", "create_id", "1001", true, true, true, true)]
        [TigerV61("create_id", "create_id", "1001", true, true, true, true)]
        [TigerV26("create_id", "create_id", "1001", true, true, true, true)]
        [TigerV25("create_id", "create_id", "1001", true, true, true, true)]
        public string CreateID { get; set; }
        /// <summary>
        /// Gallatra reads oper_date, which OperDate also reads.
        /// </summary>
        [ObjectDoc("CreateDate", "DateTime", "  创建时间；", "Black", 18, "",typeof(DateTime))]
        [Gallatra("oper_date", "create_date", "", true, true, true, true)]
        [TigerV61("create_date", "create_date", "", true, true, true, true)]
        [TigerV26("create_date", "create_date", "", true, true, true, true)]
        [TigerV25("create_date", "create_date", "", true, true, true, true)]
        public string CreateDate { get; set; }
        /// <summary>
        /// Selects '' for Gallatra.
        /// </summary>
        [ObjectDoc("LastUpgrade", "DateTime", "  ；", "Black", 18, "",typeof(DateTime))]
        [Gallatra("''", "last_upgrade", "", true, true, true, true)]
        [TigerV61("last_upgrade", "last_upgrade", "", true, true, true, true)]
        [TigerV26("last_upgrade", "last_upgrade", "", true, true, true, true)]
        [TigerV25("last_upgrade", "last_upgrade", "", true, true, true, true)]
        public string LastUpgrade { get; set; }
        /// <summary>
        /// OperID reads oper_id through one DefaultCustom entry with default argument "1001", the
        /// same default given to CreateID and SalesManNo. The Tiger entries of CreateID read
        /// create_id rather than oper_id. Any change to the oper_id column therefore affects OperID
        /// here and CreateID under Gallatra.
        /// </summary>
        [ObjectDoc("OperID", "string", "  操作人；", "Black", 18, "",typeof(String))]
        [DefaultCustom("oper_id", "oper_id", "1001", true, true, true, true)]
        public string OperID { get; set; }
        /// <summary>
        /// OperDate reads oper_date through one DefaultCustom entry with an empty default argument.
        /// It is a string here, whereas OperDate on W83SaveCardAdjustAmount below is a DateTime.
        /// Code that copies the value between the two classes must therefore convert it.
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", " 操作日期；", "Black", 18, "",typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public string OperDate { get; set; }
    } 




    /// <summary>
    /// 储值卡充值记录对象(只允许获取)
    /// </summary>
    [ObjectDoc("W83SaveCardAdjustAmount", "class", "储值卡充值记录对象(只允许获取)", "Blue", 22, "",typeof(W83SaveCardAdjustAmount))]
    [Gallatra("pos_saving_card_addmoney", "flow", null, true, true, true, true)]
    [TigerV61("sc_charge", "flow", null, true, true, true, true)]
    [TigerV26("sc_charge", "flow", null, true, true, true, true)]
    [TigerV25("sc_charge", "flow", null, true, true, true, true)]
    public class W83SaveCardAdjustAmount
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [ObjectDoc("FlowNo", "int", "流水号", "Black", 18, "[numeric](14, 0) IDENTITY (1, 1) NOT NULL",typeof(Int32))]
        [Gallatra("flow_no", "flow_no", "", true, false, false, false)]
        [TigerV26("com_no", "flow_no", "", true, false, false, false)]
        [TigerV61("com_no", "flow_no", "", true, false, false, false)]
        [TigerV25("com_no", "flow_no", "", true, false, false, false)]
        public int FlowNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [ObjectDoc("CardID", "string", "会员卡号", "Black", 18, "[char] (20)  NOT NULL",typeof(String))]
        [DefaultCustom("card_id", "card_id", "", true, false, false, false)]
        public string CardID { get; set; }

        /// <summary>
        /// 充值金额
        /// </summary>
        [ObjectDoc("AddAmount", "decimal", "充值金额", "Black", 18, "[decimal](14, 4) NOT NULL  DEFAULT (0)",typeof(Decimal))]
        [DefaultCustom("addamt", "addamt", "0", true, false, false, false)]
        public decimal AddAmount { get; set; }

        /// <summary>
        /// 操作员编号
        /// </summary>
        [ObjectDoc("OperID", "string", "操作员编号", "Black", 18, "[char] (20) NULL",typeof(String))]
        [DefaultCustom("oper_id", "oper_id", "", true, false, false, false)]
        public string OperID { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "操作日期", "Black", 18, "[datetime] NULL",typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, false, false, false)]
        public DateTime OperDate { get; set; }

        /// <summary>
        /// 充值备注
        /// </summary>
        [ObjectDoc("Other1", "string", "充值备注", "Black", 18, "[char] (20) NULL",typeof(String))]
        [Gallatra("other1", "other1", "", true, false, false, false)]
        [TigerV26("remark1", "other1", "", true, false, false, false)]
        [TigerV25("remark1", "other1", "", true, false, false, false)]
        [TigerV61("remark1", "other1", "", true, false, false, false)]
        public string Other1 { get; set; }

        /// <summary>
        /// 操作后余额
        /// </summary>
        [ObjectDoc("CResidualAmount", "decimal", "操作后余额", "Black", 18, "[numeric](14, 4) NOT NULL  DEFAULT (0)",typeof(Decimal))]
        [DefaultCustom("c_residual_amount", "residual_amount", "0", true, false, false, false)]
        public decimal CResidualAmount { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        [ObjectDoc("RealAmount", "decimal", "实付金额", "Black", 18, "[numeric](14, 4) NOT NULL  DEFAULT (0)",typeof(Decimal))]
        [DefaultCustom("real_amt", "real_amt", "0", true, false, false, false)]
        public decimal RealAmount { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        [ObjectDoc("BranchNo", "string", "门店编号", "Black", 18, "[char] (6) NULL",typeof(String))]
        [DefaultCustom("branch_no", "branch_no", "00", true, false, false, false)]
        public string BranchNo { get; set; }

        /// <summary>
        /// 提供积分的会员卡号(积分转储值有效)
        /// </summary>
        [ObjectDoc("VipCardID", "string", "提供积分的会员卡号(积分转储值有效)", "Black", 18, "[char] (6) NULL",typeof(String))]
        [Gallatra("vip_id", "vip_id", "", false, false, false, false)]
        [TigerV26("card_id", "vip_id", "", false, false, false, false)]
        [TigerV25("card_id", "vip_id", "", false, false, false, false)]
        [TigerV61("card_id", "vip_id", "", false, false, false, false)]
        public string VipCardID { get; set; }


        /// <summary>
        /// 扣减积分(积分转储值有效)
        /// </summary>
        [ObjectDoc("Num1", "decimal", "扣减积分(积分转储值有效)", "Black", 18, "[decimal](14, 4) NOT NULL  DEFAULT (0)",typeof(Decimal))]
        [DefaultCustom("num1", "num1", "0", true, false, false, false)]
        public decimal Num1 { get; set; }


        /// <summary>
        /// Num2 has only a DefaultCustom entry, reading num2 with default argument "0" and no
        /// ObjectDoc attribute. All four of its flags are false, the same as VipCardID, Num3,
        /// Remark2 and Remark3. Every other property of this class sets the first flag true, so
        /// these five differ from the rest in that flag.
        /// </summary>
        [DefaultCustom("num2", "num2", "0", false, false, false, false)]
        public decimal Num2 { get; set; }


        /// <summary>
        /// Num3 mirrors Num2: one DefaultCustom entry reading num3 with default argument "0", no
        /// ObjectDoc attribute and all flags false. Num1, by contrast, is documented and has its
        /// first flag true.
        /// </summary>
        [DefaultCustom("num3", "num3", "0", false, false, false, false)]
        public decimal Num3 { get; set; }

        
        /// <summary>
        /// 付款方式
        /// </summary>
        [ObjectDoc("Remark1", "string", "付款方式", "Black", 18, "[varchar] (30) NULL",typeof(String))]
        [Gallatra("remark1", "remark1", "", true, false, false, false)]
        [TigerV26("''", "remark1", "", true, false, false, false)]
        [TigerV25("''", "remark1", "", true, false, false, false)]
        [TigerV61("''", "remark1", "", true, false, false, false)]
        public string Remark1 { get; set; }

        /// <summary>
        /// Remark2 reads remark2 under the same alias with an empty default argument and all flags
        /// false. It uses a single DefaultCustom entry, unlike Remark1, whose per-mapping entries
        /// read remark1 for Gallatra and select '' for the Tiger entries.
        /// </summary>
        [DefaultCustom("remark2", "remark2", "", false, false, false, false)]
        public string Remark2 { get; set; }

        /// <summary>
        /// Remark3 has the same form as Remark2, reading remark3 under the same alias with no
        /// ObjectDoc attribute and all flags false.
        /// </summary>
        [DefaultCustom("remark3", "remark3", "", false, false, false, false)]
        public string Remark3 { get; set; }
    }


}
