/*
 * Holds one filter condition as plain data: an attribute name and a value compared by a
 * ConditionSymbols operator, joined to neighbouring conditions by a Relation. It enforces nothing
 * itself.
 */
namespace CylaNex.Model
{
    /// <summary>
    /// Being a struct, a Conditions is copied on assignment, so a condition read out of a List has
    /// to be written back after changing it. default(Conditions) has null strings and zero-valued
    /// enums.
    /// </summary>
    [ObjectDoc("Conditions", "struct", "条件对象", "Blue", 22, "", typeof(Conditions))]
    public struct Conditions
        {
            /// <summary>
            /// 要筛选对象属性的属性名(区分大小写)
            /// </summary>
            [ObjectDoc("AttributeName", "string", "要筛选对象属性的属性名(区分大小写)", "Black", 18, "", typeof(string))]
            public string AttributeName { get; set; }
            /// <summary>
            /// 获取数据的条件的值
            /// </summary>
            [ObjectDoc("Value", "string", "获取数据的条件的值", "Black", 18, "", typeof(string))]
            public string Value { get; set; }
            /// <summary>
            /// 列与值的关系(转换为json后值为ConditionSymbols的常量值)
            /// </summary>
            [ObjectDoc("Symbols", "ConditionSymbols", "列与值的关系(转换为json后值为ConditionSymbols的常量值)", "Black", 18, "", typeof(ConditionSymbols))]
            public ConditionSymbols Symbols { get; set; }
            /// <summary>
            /// 与其他条件的关系(转换为json后值为Relation的常量值)
            /// </summary>
            [ObjectDoc("Relation", "Relation", "与其他条件的关系(转换为json后值为Relation的常量值)", "Black", 18, "", typeof(Relation))]
            public Relation Relation { get; set; }
        }
}
