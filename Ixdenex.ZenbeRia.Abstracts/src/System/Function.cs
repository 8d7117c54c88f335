/*
 * Describes menu functions and the attributes that define them. FunctionDesc holds a function's
 * base attribute plus lists of per-system overrides and disabled system categories. CreateFunction
 * turns it into a Function for one system category: it returns null if that category is disabled,
 * and otherwise copies the base values and lets each matching SystemFunctionAttribute overwrite
 * the non-empty fields. UserFuncButtonAuthorize is a flat record of per-function button
 * permissions.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts;

using Ixdenex.ZenbeRia.SystemModels;

namespace Ixdenex.ZenbeRia.Abstracts.System
{
    /// <summary>
    /// A resolved menu function for one system category and edition, as built by
    /// FunctionDesc.CreateFunction.
    /// </summary>
    public class Function
    {
        public Function(FunctionId id)
        {
            Id = id;
        }
        public FunctionId Id { get; }

        public ModuleId ModuleId { get; set; }

        public string Name { get; set; }

        public string ImageId { get; set; }

        public string Href { get; set; }

        public string Icon { get; set; }

        /// <summary>
        /// 菜单图标背景颜色
        /// </summary>
        public string ImgColor { get; set; }
        public SystemType[] Includes { get; set; }

        public SystemType[] Excludes { get; set; }

        public ZenbeRiaEdition Edition { get; set; }
        public ZenbeRiaButton Button { get; set; }
        /// <summary>
        /// Example: an id that prints as "X" with Name "Sales" gives "X[Sales]".
        /// </summary>
        public override string ToString()
        {
            return Id.ToString() + "[" + Name + "]";
        }
    }
    /// <summary>
    /// Template for one function; the two lists start empty and are filled through the public
    /// getters before CreateFunction is called.
    /// </summary>
    public class FunctionDesc
    {
        private List<SystemFunctionAttribute> systemFunctions = new List<SystemFunctionAttribute>(2);
        private List<SysCategory> disabledSystems = new List<SysCategory>(2);
        public FunctionDesc(FunctionId id, ZenbeRiaEdition edtions, FunctionAttribute attribute, ZenbeRiaButton button)
        {
            Id = id;
            Editions = edtions;
            Attribute = attribute;

            Buttons = button;
        }
        public FunctionId Id { get; }
        public ZenbeRiaEdition Editions { get; }
        public ZenbeRiaButton Buttons { get; set; }
        public FunctionAttribute Attribute { get; }
        /// <summary>
        /// Returns the live list itself, so additions made by callers change later CreateFunction
        /// results.
        /// </summary>
        public List<SystemFunctionAttribute> SystemFunctions { get { return systemFunctions; } }
        public List<SysCategory> DisabledSystems { get { return disabledSystems; } }
        public SystemType[] Includes { get; set; }
        public SystemType[] Excludes { get; set; }
        /// <summary>
        /// The edtion and button arguments are written into the result, not the descriptor's own
        /// Editions and Buttons.
        /// </summary>
        public Function CreateFunction(SysCategory system, ZenbeRiaEdition edtion, ZenbeRiaButton button)
        {
            // Any disabled entry that shares a bit with system blocks it: for a system A and a
            // disabled entry A|B, the result is null.
            if (disabledSystems.Count > 0)
            {
                foreach (var f in disabledSystems)
                {
                    if ((f & system) > 0)
                    {
                        return null;
                    }
                }
            }
            // Includes and Excludes are array references shared with the descriptor, not copies.
            var func = new Function(Id)
            {
                Name = Attribute.Name,
                ImageId = Attribute.ImageId,
                Href = Attribute.Href,
                ImgColor = Attribute.ImageColor,
                ModuleId = Attribute.ModuleId,
                Includes = Includes,
                Excludes = Excludes,
                Edition = edtion,
                Icon = Attribute.Icon,
                Button = button
            };
            // Overrides apply in list order, so when two matching entries both set a field, the
            // later one wins; null or empty strings keep the earlier value.
            foreach (var fattr in systemFunctions)
            {
                if ((fattr.Systems & system) > 0)
                {
                    if (!string.IsNullOrEmpty(fattr.Name))
                    {
                        func.Name = fattr.Name;
                    }
                    if (!string.IsNullOrEmpty(fattr.ImageId))
                    {
                        func.ImageId = fattr.ImageId;
                    }
                    if (!string.IsNullOrEmpty(fattr.Href))
                    {
                        func.Href = fattr.Href;
                    }
                    if (!string.IsNullOrEmpty(fattr.Icon))
                    {
                        func.Icon = fattr.Icon;
                    }
                    if (!string.IsNullOrEmpty(fattr.ImageColor))
                    {
                        func.ImgColor = fattr.ImageColor;
                    }
                    // ModuleId is overridden only when the override sets it; otherwise the base
                    // attribute's module stays.
                    if (fattr.ModuleId.HasValue)
                    {
                        func.ModuleId = fattr.ModuleId.Value;
                    }

                }
            }
            return func;
        }
    }
    /// <summary>
    /// Base definition of a function: its owning module, name, and optional image, plus settable
    /// colour, link, icon and edition.
    /// </summary>
    public class FunctionAttribute : Attribute
    {


        public FunctionAttribute(ModuleId moduleId, string name, string imageId = null)
        {
            this.ModuleId = moduleId;
            this.Name = name;
            this.ImageId = imageId;
            this.Edition = Edition;
        }

        public string Name { get; }

        public ModuleId ModuleId { get; }

        public string ImageId { get; }

        /// <summary>
        /// 菜单图标背景颜色
        /// </summary>
        public string ImageColor { get; set; }

        public string Href { get; set; }

        public string Icon { get; set; }

        public ZenbeRiaEdition Edition { get; set; }
    }



    /// <summary>
    /// Carries the system types to list as a function's Excludes.
    /// </summary>
    public class ExcludeSystemsAttribute : Attribute
    {
        private SystemType[] systems;

        public ExcludeSystemsAttribute(SystemType[] systems)
        {
            this.systems = systems;
        }

        public SystemType[] Systems { get { return systems; } }
    }
    /// <summary>
    /// Carries the system types to list as a function's Includes.
    /// </summary>
    public class IncludeSystemsAttribute : Attribute
    {
        private SystemType[] systems;

        public IncludeSystemsAttribute(SystemType[] systems)
        {
            this.systems = systems;
        }

        public SystemType[] Systems { get { return systems; } }
    }
    /// <summary>
    /// 针对系统类型的功能重新定义
    /// </summary>
    public class SystemFunctionAttribute : Attribute
    {
        /// <param name="systems">使用按位 取反 进行标注哪些系统不使用该功能</param>
        public SystemFunctionAttribute(SysCategory systems)
        {
            this.Systems = systems;
        }

        /// <summary>
        /// 使用按位 取反 进行标注哪些系统不使用该功能
        /// </summary>
        public SysCategory Systems { get; set; }

        public ModuleId? ModuleId { get; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 图片名称
        /// </summary>
        public string ImageId { get; }

        /// <summary>
        /// 菜单图标背景颜色
        /// </summary>
        public string ImageColor { get; set; }

        public string Href { get; set; }

        public string Icon { get; set; }




        /// <summary>
        /// True only when ModuleId, Name, ImageId, ImageColor and Href are all unset; Icon and
        /// Systems are not checked.
        /// </summary>
        public bool CheckIsEmpty()
        {
            return ModuleId == null && string.IsNullOrEmpty(this.Name) && string.IsNullOrEmpty(this.ImageId) && string.IsNullOrEmpty(this.ImageColor) && string.IsNullOrEmpty(this.Href);
        }
    }

    /// <summary>
    /// Per-function button permissions; each button is kept as a string, not as a bool.
    /// </summary>
    public class UserFuncButtonAuthorize
    {
        public string func_id { get; set; }
        public string func_name { get; set; }
        public string open { get; set; }
        public string edit { get; set; }
        public string saveas { get; set; }
        public string print { get; set; }
        public string approve { get; set; }
        public string unapprove { get; set; }
        public string setup { get; set; }
    }
}
