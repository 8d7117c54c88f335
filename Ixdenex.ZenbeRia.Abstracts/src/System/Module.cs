/*
 * Describes menu modules the same way functions are described. ModuleDesc holds a module's base
 * attribute, its editions, and internal lists of per-system overrides and disabled categories.
 * CreateModule resolves it for one system category: it returns null when that category is
 * disabled, and otherwise builds a Module with an empty Functions dictionary and applies any Name
 * and ImageId overrides. Edition and Button attributes carry the flags that mark a module or
 * function.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts;

using Ixdenex.ZenbeRia.SystemModels;

namespace Ixdenex.ZenbeRia.Abstracts.System
{
    /// <summary>
    /// A resolved module; its Functions dictionary starts empty and is filled by the caller.
    /// </summary>
    public class Module
    {
        public Module(ModuleId id)
        {
            Id = id;
        }
        public ModuleId Id { get; }
        public string Name { get; set; }
        public string ImageId { get; set; }
        public ZenbeRiaEdition Edition { get; set; }
        public Dictionary<int, Function> Functions { get; set; }
        public SystemType[] Includes { get; set; }
        public SystemType[] Excludes { get; set; }
        public string F_Icon { get; set; }
        public string F_Href { get; set; }
    }
    /// <summary>
    /// Marks editions; without an argument it defaults to Net365.
    /// </summary>
    public class EditionAttribute : Attribute
    {
        public EditionAttribute(ZenbeRiaEdition editions = ZenbeRiaEdition.Net365)
        {
            Editions = editions;
        }
        public ZenbeRiaEdition Editions { get; }
    }

    /// <summary>
    /// Marks the buttons a function offers.
    /// </summary>
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(ZenbeRiaButton buttons)
        {
            Buttons = buttons;
        }
        public ZenbeRiaButton Buttons { get; }
    }

    /// <summary>
    /// Its override and disabled lists are internal, so only code in this assembly can fill them.
    /// </summary>
    public class ModuleDesc
    {
        private List<SystemModuleAttribute> systemModules = new List<SystemModuleAttribute>(2);
        private List<SysCategory> disabledSystems = new List<SysCategory>(2);
        public ModuleDesc(ModuleId id, ZenbeRiaEdition edtions, ModuleAttribute attr)
        {
            Attribute = attr;
            Editions = edtions;
            Id = id;
        }
        public ModuleId Id { get; }
        public ZenbeRiaEdition Editions { get; }
        public ModuleAttribute Attribute { get; }
        public SystemType[] Includes { get; set; }
        public SystemType[] Excludes { get; set; }
        internal List<SystemModuleAttribute> SystemModules { get { return systemModules; } }
        internal List<SysCategory> DisabledSystems { get { return disabledSystems; } }
        /// <summary>
        /// The Disabled flag on SystemModuleAttribute is not read here; only DisabledSystems can
        /// make this return null.
        /// </summary>
        public Module CreateModule(SysCategory system, ZenbeRiaEdition edtion)
        {
            // Same bitwise rule as for functions: any overlap with a disabled entry returns null.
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
            // F_Icon and F_Href are not set here and stay null.
            var mod = new Module(Id)
            {
                Name = Attribute.Name,
                ImageId = Attribute.ImageId,
                Functions = new Dictionary<int, Function>(),
                Excludes = Excludes,
                Edition = edtion,
                Includes = Includes
            };
            // Only Name and ImageId can be overridden, and later matching entries overwrite
            // earlier ones.
            foreach (var f in systemModules)
            {
                if ((f.Systems & system) > 0)
                {
                    if (!string.IsNullOrEmpty(f.Name))
                    {
                        mod.Name = f.Name;
                    }
                    if (!string.IsNullOrEmpty(f.ImageId))
                    {
                        mod.ImageId = f.ImageId;
                    }
                }
            }
            return mod;
        }
    }
    /// <summary>
	/// 模块
	/// </summary>
    public class ModuleAttribute : Attribute
    {
        /// <summary>
		/// 模块名称
		/// </summary>
        public string Name { get; set; }

        /// <summary>
		/// 模块图标
		/// </summary>
        public string ImageId { get; set; }
        public ModuleAttribute(string name, string imageId = null)
        {
            Name = name;
            ImageId = imageId;
        }
    }
    /// <summary>
    /// 针对系统类型的模块显示
    /// </summary>
    public class SystemModuleAttribute : Attribute
    {
        /// <param name="systems">使用按位 取反 进行标注哪些系统不使用该模块</param>
        public SystemModuleAttribute(SysCategory systems)
        {
            Systems = systems;
        }

        /// <summary>
        /// 使用按位 取反 进行标注哪些系统不使用该模块
        /// </summary>
        public SysCategory Systems { get; set; }

        /// <summary>
        /// 指示该模块是否禁用
        /// </summary>
        public bool Disabled { get; set; }


        /// <summary>
        /// 功能名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 图片名称
        /// </summary>
        public string ImageId { get; set; }

        /// <summary>
        /// Systems is not considered, so an entry that only sets Systems counts as empty.
        /// </summary>
        public bool CheckIsEmpty()
        {
            //Disabled==false表示除了Disabled没有按照系统要求定义的
            return Disabled == false && string.IsNullOrEmpty(this.Name) && string.IsNullOrEmpty(this.ImageId);
        }
    }
}
