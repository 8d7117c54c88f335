/*
 * Checks parts of the eShop abstractions library with values built in memory: channel tokens turn
 * into text and back, sync SQL scripts and version numbers are looked up per object type, entity
 * properties are read through reflected accessors, and the MySQL batch writer escapes text. Each
 * test asserts exact outputs and needs no database or shared state.
 */
using System;
using System.Linq;
using Ixdenex.Abstracts;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.Abstracts.DbBatchTools;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.SyncModels;
using Xunit;

namespace Store.Tests
{
    public class EShopAbstractsTests
    {
        [Fact]
        public void ChannelTokenTextRoundTripsWithItsCategory()
        {
            var token = new EShopChannelToken("K42") { SaasFlag = true, IsSingleTenant = false, Type = ChannelCategory.Sync };
            // ToString must carry the tenant key, both flags and the category, because TryParse
            // gives back all four. A bare key such as "K42" does not parse.
            Assert.True(EShopChannelToken.TryParse(token.ToString(), out var back));
            Assert.Equal("K42", back.TenantKey);
            Assert.True(back.SaasFlag);
            Assert.False(back.IsSingleTenant);
            Assert.Equal(ChannelCategory.Sync, back.Type);
            Assert.False(EShopChannelToken.TryParse("K42", out _));
        }

        [Fact]
        public void SyncScriptsAndAccessorsFollowTheEntity()
        {
            var sql = SyncEntityVersionAccessor.GetReplaceSql(SyncObjectType.ItemUnit);
            Assert.Equal("replace into esc_item_unit (TenantId,UnitNo,UnitName,Enabled,CreatorId,CreateTime,ModifierId,ModifyTime) values (@TenantId,@UnitNo,@UnitName,@Enabled,@CreatorId,@CreateTime,@ModifierId,@ModifyTime);", sql);
            // Shop has an upload version of "1" but no download version, so the two lookups can
            // differ for the same object type.
            Assert.Equal("1", SyncEntityVersionAccessor.GetUploadVersion(SyncObjectType.Shop));
            Assert.Throws<NotSupportedException>(() => SyncEntityVersionAccessor.GetDownloadVersion(SyncObjectType.Shop));

            var accessor = MssqlSyncEntityAccessor.Get(typeof(ItemResource));
            var res = new ItemResource { Id = "r1", Path = "/img/a.png", Sort = 3 };
            var path = accessor.Properties.Single(p => p.Property.Name == "Path");
            Assert.Equal("/img/a.png", path.Accessor.GetValue(res));
            var type = accessor.Properties.Single(p => p.Property.Name == "ResourceType");
            // ResourceType is an enum or nullable enum whose underlying type is byte. For Sort, a
            // plain int, UnderlyingType is the property type itself.
            Assert.True(type.IsEnumOrNullableEnumType);
            Assert.Equal(typeof(byte), type.UnderlyingType);
            Assert.Equal(typeof(int), accessor.Properties.Single(p => p.Property.Name == "Sort").UnderlyingType);
        }

        // A synced text value with a quote or a backslash stays one MySQL string literal.
        [Fact]
        public void MysqlBatchTextEscapesQuotesAndBackslashesInValues()
        {
            var path = MysqlSyncEntityAccessor.Get(typeof(ItemResource)).Properties.Single(p => p.Property.Name == "Path");
            var sb = new System.Text.StringBuilder();
            path.Writer.Write(path, sb, "C:\\img\\\"a\".png");
            // The input C:\img\"a".png is written as "C:\\img\\\"a\".png": every backslash is
            // doubled, every quote gets a backslash, and the whole value is wrapped in double
            // quotes.
            Assert.Equal("\"C:\\\\img\\\\\\\"a\\\".png\"", sb.ToString());
        }
    }
}
