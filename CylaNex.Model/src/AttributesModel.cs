/*
 * Declares the mapping attribute that ties model classes and properties to database tables and
 * columns, along with four subclasses declared next to it that add no behaviour of their own.
 * Constructor arguments fill private backing properties, and several public properties share one
 * backing value. A column name set through a constructor, DbName or TableName is therefore what
 * CoulumnsName returns. In the same way, the alias is shared by FieldName, TableAlias, LogicName
 * and AliasName. The select, update, delete and insert flags come from the constructors, and the
 * LogicName setter can also switch on select and insert. A numeric code stored at construction
 * becomes a validation message only when IsNotNullMsg is read.
 */
using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 要做映射处理的属性特性
    /// </summary>
    public class DefaultCustomAttribute : Attribute
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public DefaultCustomAttribute() { }
        /// <summary>
        /// 只给出数据列名的映射特性，其余用命名参数
        /// </summary>
        public DefaultCustomAttribute(string columnsName) { _coulumnsName = columnsName; }
        /// <summary>
        /// 短形式：数据列名与关系表名，查询、更新、删除、插入都用到此属性
        /// </summary>
        public DefaultCustomAttribute(string columnsName, string aliasName)
            : this(columnsName, aliasName, null, true, true, true, true) { }
        /// <summary>数据库数据列名（同 CoulumnsName）</summary>
        public string DbName { get { return _coulumnsName; } set { _coulumnsName = value; } }
        /// <summary>关系字段名（同 AliasName）</summary>
        public string FieldName { get { return _aliasName; } set { _aliasName = value; } }
        /// <summary>
        /// 逻辑字段名（同 AliasName）。命名参数写法（W83SaleFlow、W83PayFlow 等）以它声明一个映射列：
        /// 未给出数据列名时它也是数据列名，该列参与查询与插入。
        /// </summary>
        public string LogicName { get { return _aliasName; } set { _aliasName = value; _coulumnsName = _coulumnsName ?? value; _isSelect = _isInsert = true; } }
        /// <summary>是否必录（同 IsNotNull）</summary>
        public bool IsRequired { get { return _isNotNull; } set { _isNotNull = value; } }
        /// <summary>
        /// These auto-properties are separate from the constructor-filled backing values.
        /// PrimaryKey and IsPrimaryKey are distinct values, and so are AutoIncrement and
        /// IsAutoNumber, so setting one of a pair as a named argument leaves the other false.
        /// </summary>
        public string Comment { get; set; }
        public bool PrimaryKey { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool AutoIncrement { get; set; }
        public bool IsAutoNumber { get; set; }
        public bool ReadOnly { get; set; }
        public bool IsTransient { get; set; }
        /// <summary>表名（类上的特性，同 CoulumnsName）</summary>
        public string TableName { get { return _coulumnsName; } set { _coulumnsName = value; } }
        /// <summary>表别名（类上的特性，同 AliasName）</summary>
        public string TableAlias { get { return _aliasName; } set { _aliasName = value; } }
        /// <summary>
        /// Plain flags that only named arguments can set; each one is false unless given.
        /// </summary>
        public bool IsLoadBefore { get; set; }
        public bool IsSaveBefore { get; set; }
        public bool IsLoadAfter { get; set; }
        public bool IsSaveAfter { get; set; }
        public bool IsLoadFieldRelation { get; set; }
        /// <summary>
        /// 初始化一个映射特性，该特性就是用来映射从SQL查询出来数据的。
        /// </summary>
        /// <param name="columnsName">数据库数据列名(表名.数据列名)</param>
        /// <param name="aliasName">关系表名(要与sql语句一至)</param>
        /// <param name="defaultValue">此属性的默认值，如果不填则为null</param>
        /// <param name="isSelect">查询的时候是否查询此属性</param>
        /// <param name="isUpdate">更新的时候是否要去除此属性(一般用于主键的更新，如果你主键的更新用到主键的话，则此属性为true)</param>
        /// <param name="isDelete">删除的时候是否用到此属性</param>
        /// <param name="isInsert">插入的时候是否用到此属性</param>
        /// <param name="isNotNull">此属性是否允许为空</param>
        /// <param name="isNotNullMsg">此属性被判断不允许为空时被捕获要输出的内容</param>
        public DefaultCustomAttribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert, bool isNotNull
            , int isNotNullMsg)
        {
            // This is the only constructor that sets the not-null flag and the message code.
            // WorkDate in the sales master passes true and 12, so its IsNotNullMsg later returns
            // the billing-date message.
            _aliasName = aliasName;

            _coulumnsName = columnsName;

            _defaultValue = defaultValue;

            _isSelect = isSelect;

            _isUpdate = isUpdate;

            _isDelete = isDelete;

            _isInsert = isInsert;

            _isNotNull = isNotNull;

            _isNotNullMsg = isNotNullMsg;
        }

        /// <summary>
        /// 初始化一个映射特性，该特性就是用来映射从SQL查询出来数据的。
        /// </summary>
        /// <param name="columnsName">数据库数据列名(表名.数据列名)</param>
        /// <param name="aliasName">关系表名(要与sql语句一至)</param>
        /// <param name="defaultValue">此属性的默认值，如果不填则为null</param>
        /// <param name="isSelect">查询的时候是否查询此属性</param>
        /// <param name="isUpdate">更新的时候是否要去除此属性(一般用于主键的更新，如果你主键的更新用到主键的话，则此属性为true)</param>
        /// <param name="isDelete">删除的时候是否用到此属性</param>
        /// <param name="isInsert">插入的时候是否用到此属性</param>
        public DefaultCustomAttribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert)
        {
            // This form leaves the not-null flag false and the message code 0, so IsNotNullMsg
            // returns the general text. The two-argument constructor ends up here with a null
            // default and all four operation flags true.
            _aliasName = aliasName;

            _coulumnsName = columnsName;

            _defaultValue = defaultValue;

            _isSelect = isSelect;

            _isUpdate = isUpdate;

            _isDelete = isDelete;

            _isInsert = isInsert;
        }
        /// <summary>
        /// 关系表名
        /// </summary>
        public string AliasName
        {
            get { return this._aliasName; }
        }
        /// <summary>
        /// Backing store shared by AliasName, FieldName, TableAlias and LogicName. Writing through
        /// any of the three setters changes what all four properties return.
        /// </summary>
        private string _aliasName { get; set; }
        /// <summary>
        /// 数据库数据列名(数据库.表名.数据列名)
        /// </summary>
        public string CoulumnsName
        {
            get { return this._coulumnsName; }
        }
        /// <summary>
        /// Backing store shared by CoulumnsName, DbName and TableName. The LogicName setter fills
        /// it only while it is still null: LogicName = "pay_no" with no column name gives both
        /// names "pay_no", but a column name already present, including "", keeps its value.
        /// </summary>
        private string _coulumnsName { get; set; }
        /// <summary>
        /// 此属性的默认值
        /// </summary>
        public string DefaultValue
        {
            get { return this._defaultValue; }
            set { this._defaultValue = value; }
        }
        private string _defaultValue { get; set; }
        /// <summary>
        /// 查询的时候是否查询此属性
        /// </summary>
        public bool IsSelect
        {
            get { return this._isSelect; }
        }
        /// <summary>
        /// Set by the constructors and switched on by the LogicName setter. The parameterless and
        /// single-string constructors leave it false.
        /// </summary>
        private bool _isSelect { get; set; }
        /// <summary>
        /// 更新的时候是否去除此属性
        /// </summary>
        public bool IsUpdate
        {
            get { return this._isUpdate; }
        }
        /// <summary>
        /// Written only by the constructors, so attributes built with the parameterless or
        /// single-string constructor report false here.
        /// </summary>
        private bool _isUpdate { get; set; }
        /// <summary>
        /// 删除的时候是否用到此属性
        /// </summary>
        public bool IsDelete
        {
            get { return this._isDelete; }
        }
        private bool _isDelete { get; set; }
        /// <summary>
        /// 插入的时候是否去除此属性
        /// </summary>
        public bool IsInsert
        {
            get { return this._isInsert; }
        }
        private bool _isInsert { get; set; }
        /// <summary>
        /// 此属性是否允许为空
        /// </summary>
        public bool IsNotNull
        {
            get { return this._isNotNull; }
        }
        /// <summary>
        /// Shared with IsRequired, whose setter is the named-argument way to change this value.
        /// </summary>
        private bool _isNotNull { get; set; }
        /// <summary>
        /// 此属性被判断不允许为空时被捕获要输出的内容
        /// </summary>
        public string IsNotNullMsg
        {
            get {
                // Maps the stored code to a fixed message. For example, 11 gives the
                // customer-number message used by CustNo, and 14 gives the store-number message
                // used by BranchNo.
                switch (this._isNotNullMsg)
                {
                    case 1:return "商品货号不允许为空！";
                    case 2: return "商品条码不允许为空！";
                    case 3: return "商品名称不允许为空！";
                    case 4: return "类别编号不允许为空！";
                    case 5: return "品牌编号不允许为空！";
                    case 6: return "类别名称不允许为空！";
                    case 7: return "单位编号不允许为空！";
                    case 8: return "单位名称不允许为空！";
                    case 9: return "品牌名称不允许为空！";
                    case 11: return "客户编号不允许为空！";
                    case 12: return "开单日期不允许为空！";
                    case 13: return "生效日期不允许为空！";
                    case 14: return "门店编号不允许为空！";
                    case 15: return "行号不允许为空！";
                    case 16: return "实际送货日期不允许为空！";
                    case 17: return "顾客姓名不允许为空！";
                    case 18: return "卡号不允许为空！";
                    case 19: return "帐号不允许为空！";
                    case 20: return "供应商编号不允许为空！";
                    case 21: return "供应商名称不允许为空！";
                    case 22: return "卡类别不允许为空！";
                    case 23: return "参数信息不完整。";
                    case 24: return "会员状态不允许为空。";
                    // Code 0 (the value when no code was passed), code 10 and anything outside 1
                    // to 24 all reach this general message.
                    default: return "提供的数据不符合条件。";
                }
            }
        }
        private int _isNotNullMsg { get; set; }
    }
    /// <summary>
    /// 所有产品中要做映射处理的属性特性
    /// </summary>
    public class GallatraAttribute : DefaultCustomAttribute
    {
        /// <summary>
        /// Adds no state: each constructor forwards its arguments unchanged to the matching base
        /// constructor. Only the seven- and nine-argument forms exist, so the type differs from
        /// DefaultCustomAttribute only by being a distinct attribute type.
        /// </summary>
        public GallatraAttribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert, bool isNotNull
            , int isNotNullMsg)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert, isNotNull, isNotNullMsg)
        { }

        public GallatraAttribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert) { }
    }
    /// <summary>
    /// V2.6要做映射处理的属性特性
    /// </summary>
    public class TigerV26Attribute : DefaultCustomAttribute
    {
        /// <summary>
        /// The same pass-through as GallatraAttribute, with no other constructors declared.
        /// </summary>
        public TigerV26Attribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert, bool isNotNull
            , int isNotNullMsg)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert, isNotNull, isNotNullMsg)
        { }

        public TigerV26Attribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert) { }
    }
    /// <summary>
    /// V2.5要做映射处理的属性特性
    /// </summary>
    public class TigerV25Attribute : DefaultCustomAttribute
    {
        public TigerV25Attribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert, bool isNotNull
            , int isNotNullMsg)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert, isNotNull, isNotNullMsg)
        { }

        public TigerV25Attribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert) { }
    }
    /// <summary>
    /// V6.1要做映射处理的属性特性
    /// </summary>
    public class TigerV61Attribute : DefaultCustomAttribute
    {
        public TigerV61Attribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert, bool isNotNull
            , int isNotNullMsg)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert, isNotNull, isNotNullMsg)
        { }

        public TigerV61Attribute(string columnsName
            , string aliasName, string defaultValue
            , bool isSelect, bool isUpdate, bool isDelete, bool isInsert)
            : base(columnsName, aliasName, defaultValue, isSelect, isUpdate, isDelete, isInsert) { }
    }
}
