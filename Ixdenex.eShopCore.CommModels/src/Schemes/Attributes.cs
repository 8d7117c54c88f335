/*
 * Two field attributes that attach display data to enum values: PersListAttribute carries the list
 * or export text and ColorDefineAttribute the front-end color class. Each value is set once by the
 * constructor and is read-only afterward.
 */
using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 枚举值在列表（导出/显示）中的文字。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PersListAttribute : Attribute
    {
        public PersListAttribute(string text) { Text = text; }
        public string Text { get; }
    }

    /// <summary>
    /// 枚举值在前端显示的颜色类别（info、gray、warning ...）。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ColorDefineAttribute : Attribute
    {
        public ColorDefineAttribute(string color) { Color = color; }
        public string Color { get; }
    }
}
