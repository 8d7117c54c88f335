/*
 * Builds, once and lazily, a catalogue of modules and their functions for each SysCategory by
 * reading the ModuleId and FunctionId enum fields and their attributes through reflection. Init
 * first turns every attributed field into a ModuleDesc or FunctionDesc. Then, for each category,
 * it asks those descriptors to create the Module and Function objects and hangs each function on
 * its module. AllFunctions guards Init with a volatile flag and a lock, and the two Get methods
 * flatten its result into dictionaries keyed by id. The catalogue is one shared, mutable
 * dictionary returned as is to every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.ZenbeRia.SystemModels;

namespace Ixdenex.ZenbeRia.Abstracts.System
{
    public static class SystemLoader
    {
        /// <summary>
        /// Volatile so the unlocked check in AllFunctions cannot see true before the writes that
        /// filled the dictionary.
        /// </summary>
        private static volatile bool initFlag = false;
        private static readonly object initLock = new object();
        /// <summary>
        /// The outer key is the SysCategory value as an int; the inner dictionary built by
        /// LoadEditionModules only ever gets key 0, holding all modules for that category.
        /// </summary>
        private static Dictionary<int, Dictionary<int, Module[]>> allFunctionsDic = new Dictionary<int, Dictionary<int, Module[]>>();

        private static void Init()
        {
            // The flag is set only after the catalogue is complete, and any partial content left
            // by an earlier failed attempt is cleared first. Callers hold initLock while running Init.
            if (initFlag) return;
            allFunctionsDic.Clear();

            var moduleIdType = typeof(ModuleId);
            var functionIdType = typeof(FunctionId);
            var systemCatType = typeof(SysCategory);
            var editionType = typeof(ZenbeRiaEdition);

            var moduleDescs = new List<ModuleDesc>();
            var functionDescs = new List<FunctionDesc>();

            // Runs once per category after both descriptor lists are complete. Null results from
            // CreateModule or CreateFunction are left out, and a repeated module id makes
            // Dictionary.Add throw.
            Dictionary<int, Module[]> LoadEditionModules(SysCategory system)
            {
                var editions = new Dictionary<int, Module[]>();
                var allModuleDic = new Dictionary<ModuleId, Module>();
                foreach (var moduleDesc in moduleDescs)
                {
                    var module = moduleDesc.CreateModule(system, moduleDesc.Editions);
                    if (module != null)
                    {
                        allModuleDic.Add(module.Id, module);
                    }
                }
                var allfunctions = new List<Function>();
                foreach (var functionDesc in functionDescs)
                {
                    var function = functionDesc.CreateFunction(system, functionDesc.Editions, functionDesc.Buttons);
                    if (function != null)
                    {
                        allfunctions.Add(function);
                    }
                }
                // Functions are attached only after every module exists; a function whose ModuleId
                // produced no module for this category makes the indexer throw
                // KeyNotFoundException.
                foreach (var allfunction in allfunctions)
                {
                    allModuleDic[allfunction.ModuleId].Functions.Add((int)allfunction.Id, allfunction);
                }

                editions.Add(0, allModuleDic.Values.ToArray());
                return editions;
            }
            #region 获取分类
            var systemCategories = new List<SysCategory>();
            var addons = new List<ZenbeRiaEdition>();
            // GetFields on an enum also returns the instance field value__, whose type is the
            // underlying integer, so the IsEnum filter keeps only the named values.
            foreach (var editionInfo in editionType.GetFields().Where(a => a.FieldType.IsEnum))
            {
                var edition = (ZenbeRiaEdition)Enum.Parse(editionType, editionInfo.Name);
                addons.Add(edition);
            }
            foreach (var catInfo in systemCatType.GetFields().Where(a => a.FieldType.IsEnum))
            {
                var cat = (SysCategory)Enum.Parse(systemCatType, catInfo.Name);
                systemCategories.Add(cat);
            }
            #endregion
            #region 获取所有模块
            foreach (var moduleField in moduleIdType.GetFields().Where(a => a.FieldType.IsEnum))
            {
                // ModuleId fields without ModuleAttribute are skipped quietly, whereas a
                // FunctionId field without FunctionAttribute stops Init with an exception.
                var attr = moduleField.GetCustomAttributes(typeof(ModuleAttribute), false).FirstOrDefault() as ModuleAttribute;
                var edition = moduleField.GetCustomAttributes(typeof(EditionAttribute), false).FirstOrDefault() as EditionAttribute;
                if (attr != null)
                {
                    // With no EditionAttribute, the default is ZenbeRiaEdition.旗舰版.
                    var moduleDesc = new ModuleDesc((ModuleId)Enum.Parse(moduleIdType, moduleField.Name), edition == null ? ZenbeRiaEdition.旗舰版 : edition.Editions, attr);
                    var systemAttrs = moduleField.GetCustomAttributes(typeof(SystemModuleAttribute), false).Select(a => a as SystemModuleAttribute);
                    foreach (var systemAttr in systemAttrs)
                    {
                        // Empty attributes are ignored; a Disabled one contributes only its
                        // Systems value, while the others are kept whole in SystemModules.
                        if (systemAttr.CheckIsEmpty()) continue;
                        if (systemAttr.Disabled)
                        {
                            moduleDesc.DisabledSystems.Add(systemAttr.Systems);
                        }
                        else
                        {
                            moduleDesc.SystemModules.Add(systemAttr);
                        }
                    }
                    // Only the first ExcludeSystemsAttribute and the first IncludeSystemsAttribute
                    // are read; a field may have neither.
                    var excludeAttr = moduleField.GetCustomAttributes(typeof(ExcludeSystemsAttribute), false).FirstOrDefault() as ExcludeSystemsAttribute;
                    if (excludeAttr != null)
                    {
                        moduleDesc.Excludes = excludeAttr.Systems;
                    }
                    var includeAttr = moduleField.GetCustomAttributes(typeof(IncludeSystemsAttribute), false).FirstOrDefault() as IncludeSystemsAttribute;
                    if (includeAttr != null)
                    {
                        moduleDesc.Includes = includeAttr.Systems;
                    }
                    moduleDescs.Add(moduleDesc);
                }
            }
            #endregion
            #region 获取所有功能
            foreach (var methodField in functionIdType.GetFields().Where(a => a.FieldType.IsEnum))
            {

                var attr = methodField.GetCustomAttributes(typeof(FunctionAttribute), false).FirstOrDefault() as FunctionAttribute;
                var edition = methodField.GetCustomAttributes(typeof(EditionAttribute), false).FirstOrDefault() as EditionAttribute;
                var buttonAttr = methodField.GetCustomAttributes(typeof(ButtonAttribute), false).FirstOrDefault() as ButtonAttribute;
                if (attr == null)
                {
                    // Throwing here leaves initFlag false, so the exception reaches the caller of
                    // AllFunctions, and the next access clears and retries the whole build.
                    throw new Exception($"FunctionId的所有枚举值必须定义FunctionAttribute");
                }
                // The defaults are 旗舰版 when no EditionAttribute is present, and ZenbeRiaButton.All
                // when no ButtonAttribute is present.
                var functionDesc = new FunctionDesc((FunctionId)Enum.Parse(functionIdType, methodField.Name),
                    edition == null ? ZenbeRiaEdition.旗舰版 : edition.Editions, attr, buttonAttr == null ? ZenbeRiaButton.All : buttonAttr.Buttons);
                var systemAttrs = methodField.GetCustomAttributes(typeof(SystemFunctionAttribute), false).Select(a => a as SystemFunctionAttribute);
                foreach (var systemAttr in systemAttrs)
                {
                    if (systemAttr.CheckIsEmpty()) continue;
                    // For functions, a disabled entry is marked by ModuleId.None rather than by a
                    // Disabled flag as for modules.
                    if (systemAttr.ModuleId == ModuleId.None)
                    {
                        functionDesc.DisabledSystems.Add(systemAttr.Systems);
                    }
                    else
                    {
                        functionDesc.SystemFunctions.Add(systemAttr);
                    }
                }
                var excludeAttr = methodField.GetCustomAttributes(typeof(ExcludeSystemsAttribute), false).FirstOrDefault() as ExcludeSystemsAttribute;
                if (excludeAttr != null)
                {
                    functionDesc.Excludes = excludeAttr.Systems;
                }
                var includeAttr = methodField.GetCustomAttributes(typeof(IncludeSystemsAttribute), false).FirstOrDefault() as IncludeSystemsAttribute;
                if (includeAttr != null)
                {
                    functionDesc.Includes = includeAttr.Systems;
                }
                functionDescs.Add(functionDesc);

            }
            #endregion
            #region 加载所有模块及功能
            // Every SysCategory gets an entry, even one for which no module was created.
            foreach (var category in systemCategories)
            {
                var dic = LoadEditionModules(category);
                allFunctionsDic.Add((int)category, dic);
            }
            #endregion
            initFlag = true;
        }
        public static Dictionary<int, Dictionary<int, Module[]>> AllFunctions
        {
            get
            {
                // Double-checked: two threads may both see false and queue on the lock. The first
                // builds the catalogue, and the second then returns at Init's own flag check.
                if (!initFlag)
                {
                    lock (initLock)
                    {
                        Init();
                    }
                }
                // The live shared dictionary is returned, so a caller that changes it changes it
                // for everyone.
                return allFunctionsDic;
            }
        }

        public static Dictionary<ModuleId, Module> GetAllModules(SysCategory cateogry)
        {
            // A SysCategory value that is not a declared enum name, such as a cast integer, has no
            // entry and throws KeyNotFoundException.
            var lst = AllFunctions[(int)cateogry].Values.SelectMany(a => a);

            var hashset = new HashSet<ModuleId>();
            var dic = new Dictionary<ModuleId, Module>();
            foreach (var module in lst)
            {
                // The set keeps the first module seen for each id, so if several inner keys held
                // the same module id, only the earliest would be returned; as built, only key 0
                // exists.
                if (hashset.Add(module.Id))
                {
                    dic.Add(module.Id, module);
                }
            }
            return dic;
        }
        public static Dictionary<FunctionId, Function> GetAllFunctions(SysCategory category)
        {
            // Flattens every module of the category into its functions; each item below is a
            // Function, and the first one seen for each FunctionId is kept.
            var lst = AllFunctions[(int)category].Values.SelectMany(a => a).SelectMany(a => a.Functions.Values);

            var hashset = new HashSet<FunctionId>();
            var dic = new Dictionary<FunctionId, Function>();
            foreach (var module in lst)
            {
                if (hashset.Add(module.Id))
                {
                    dic.Add(module.Id, module);
                }
            }
            return dic;
        }
    }
}
