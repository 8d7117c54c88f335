/*
 * Defines two enums: comparison operators for key/value conditions and the relation that joins
 * conditions. Each Chinese-named member has an English alias with the same constant value.
 */
using System;

namespace CylaNex.Model
{
    /// <summary>
    /// Several names share each value, so turning a value back into a name (for example with
    /// ToString) may give either spelling.
    /// </summary>
    [ObjectDoc("ConditionSymbols", "enum", "键值关系枚举", ObjectDocForeColor.Blue, 22, typeof(System.Enum))]
	public enum ConditionSymbols
	{ 
        [ObjectDoc("等于", "", "等于（常量值为0）")]
		等于 = 0, 
        [ObjectDoc("不等于", "", "不等于（常量值为1）")]
		不等于 = 1,
        [ObjectDoc("大于", "", "大于（常量值为2）")]
		大于 = 2, 
        [ObjectDoc("大于等于", "", "大于等于（常量值为3）")]
		大于等于 = 3, 
        [ObjectDoc("小于", "", "小于（常量值为4）")]
		小于 = 4, 
        [ObjectDoc("小于等于", "", "小于等于（常量值为5）")]
		小于等于 = 5, 
        [ObjectDoc("含有", "", "含有（常量值为6）")]
		含有 = 6, 
        // 服务代码中使用的英文名（与上面的常量值相同）
        Equal = 0, EqualSign = 0, NotEqual = 1, GreaterThan = 2, EgreaterThan = 3, LessThan = 4, ElessThan = 5, Like = 6,
	}
    
    /// <summary>
    /// The and and AND members are both 0; the or and OR members are both 1.
    /// </summary>
    [ObjectDoc("Relation", "enum", "并列关系枚举", ObjectDocForeColor.Blue, 22, typeof(System.Enum))]
	public enum Relation
	{ 
        [ObjectDoc("and", "", "和（常量值为0）")]
		and = 0, 
        [ObjectDoc("or", "", "或者（常量值为1）")]
		or = 1, 
        // 服务代码中使用的英文名（与上面的常量值相同）
        AND = 0, OR = 1,
	}
}
