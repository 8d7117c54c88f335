/*
 * Checks two parts of the ZenbeRia abstractions: that SystemLoader's module and function
 * catalogues agree for each category, and that BaseSearchRequest turns a page number and size into
 * Skip and Take.
 */
using System.Linq;
using Ixdenex.ZenbeRia.Abstracts.Models;
using Ixdenex.ZenbeRia.Abstracts.System;
using Ixdenex.ZenbeRia.SystemModels;
using Xunit;

namespace Store.Tests
{
    public class ZenbeRiaAbstractsTests
    {
        [Fact]
        public void SystemLoader_BuildsEachCategoryCatalogue_FromTheEnumAttributes()
        {
            foreach (var category in new[] { SysCategory.gallatra, SysCategory.weberp })
            {
                var modules = SystemLoader.GetAllModules(category);
                var functions = SystemLoader.GetAllFunctions(category);

                var create = functions[FunctionId.ItemCreate];
                Assert.Equal(ModuleId.BasicInfo, create.ModuleId);
                Assert.Equal("商品新增", create.Name);
                Assert.True((create.Button & ZenbeRiaButton.Create) != 0);
                Assert.True((create.Edition & ZenbeRiaEdition.SingleStore) != 0);
                // The function catalogue and its module's own list must hold one instance, keyed
                // there by the enum's int value.
                Assert.Same(create, modules[ModuleId.BasicInfo].Functions[(int)FunctionId.ItemCreate]);

                // No ButtonAttribute: every button.
                Assert.Equal(ZenbeRiaButton.All, functions[FunctionId.Cancel].Button);
                Assert.All(functions.Values, f => Assert.True(modules.ContainsKey(f.ModuleId)));
                // Every function has a known module, and the module lists together hold as many
                // functions as the catalogue.
                Assert.Equal(modules.Values.Sum(m => m.Functions.Count), functions.Count);
            }
        }

        [Fact]
        public void Paging_ClampsPageToOne()
        {
            // Page 0 counts as page 1, so Skip is 0; page 3 of 20 skips (3 - 1) × 20 = 40.
            Assert.Equal(0, new BaseSearchRequest { Page = 0, PageSize = 20 }.Skip);
            var page3 = new BaseSearchRequest { Page = 3, PageSize = 20 };
            Assert.Equal(40, page3.Skip);
            Assert.Equal(20, page3.Take);
        }
    }
}
