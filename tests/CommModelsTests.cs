/*
 * Checks the sync model registry and entities. Every SyncObjectType must have a loader entry with
 * an entity type, a table and a direction, and each edition picks its own upload and download
 * sets. A sync entity must survive a protobuf round trip through the default runtime model, and a
 * courier track JSON reply must read into its typed locations.
 */
using System;
using System.IO;
using System.Linq;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.SyncModels;
using ProtoBuf.Meta;
using Xunit;

namespace Store.Tests
{
    public class CommModelsTests
    {
        [Fact]
        public void EverySyncObjectTypeLoadsWithItsEntityAndTable()
        {
            var loaded = SyncObjectTypeLoader.GetUploadObjectTypes().Concat(SyncObjectTypeLoader.GetDownloadObjectTypes()).ToList();
            var all = Enum.GetValues(typeof(SyncObjectType)).Cast<SyncObjectType>().ToList();
            // Both sides are sorted, so the upload and download lists together must hold each enum
            // value exactly once; a missing type or one listed twice changes the sequence.
            Assert.Equal(all.OrderBy(a => a), loaded.Select(a => a.ObjectType).OrderBy(a => a));
            var shop = SyncObjectTypeLoader.GetUpload(SyncObjectType.Shop);
            Assert.Equal(typeof(Shop), shop.EntityType);
            Assert.Equal("esc_shop", shop.TableName);
            Assert.Equal(SyncDirection.Download, SyncObjectTypeLoader.GetDownload(SyncObjectType.Operator).Direction);
        }

        [Fact]
        public void UploadAndDownloadSetsFollowTheEdition()
        {
            // The purchase edition uploads only options, shops and warehouses; others upload all.
            var purchase = SyncObjectTypeLoader.GetUploadObjectTypesByVersion(VersionFlag.TigerForGoodsUp).Select(a => a.ObjectType);
            Assert.Equal(new[] { SyncObjectType.Option, SyncObjectType.Shop, SyncObjectType.Warehouse }, purchase.OrderBy(a => a).ToArray());
            // TigerShop uploads as many types as the full upload list.
            Assert.Equal(SyncObjectTypeLoader.GetUploadObjectTypes().Count(), SyncObjectTypeLoader.GetUploadObjectTypesByVersion(VersionFlag.TigerShop).Count());
            // An edition with no download set yields null rather than an empty sequence.
            Assert.Null(SyncObjectTypeLoader.GetDownloadObjectTypesByVersion(VersionFlag.WeiXiaoDianPiFa));
            Assert.NotNull(SyncObjectTypeLoader.GetDownloadObjectTypesByVersion(VersionFlag.TigerShop));
        }

        [Fact]
        public void SyncEntityTravelsThroughTheRegisteredProtobufModel()
        {
            // The result is discarded. The call is made before serializing so that the loader has
            // set up Warehouse in RuntimeTypeModel.Default.
            SyncObjectTypeLoader.GetUpload(SyncObjectType.Warehouse);
            var w = new Warehouse { TenantId = "T1", ShopNo = "01", WarehouseNo = "W9", WarehouseName = "主仓", Enabled = true, ModifyTime = new DateTime(2024, 5, 6, 7, 8, 9) };
            Warehouse back;
            using (var ms = new MemoryStream())
            {
                RuntimeTypeModel.Default.Serialize(ms, w);
                // Rewind the stream first, or Deserialize would start reading at its end.
                ms.Position = 0;
                back = (Warehouse)RuntimeTypeModel.Default.Deserialize(ms, null, typeof(Warehouse));
            }
            // The entity's interface reads map onto its fields: GetKey gives WarehouseNo,
            // GetTenantId gives TenantId and GetUpdateTime gives ModifyTime.
            Assert.Equal("W9", back.GetKey());
            Assert.Equal("T1", back.GetTenantId());
            Assert.Equal("主仓", back.WarehouseName);
            Assert.True(back.Enabled);
            Assert.Equal(w.ModifyTime, back.GetUpdateTime());
        }

        [Fact]
        public void CourierTrack_ReadsItsListOfLocations()
        {
            // Json.NET matches the camel-case keys to the properties without regard to case; the
            // coordinates stay strings.
            var track = Newtonsoft.Json.JsonConvert.DeserializeObject<Ixdenex.eShopCore.CommModels.Domain.Kdn.KdnCourierTrackData>(
                "{\"kdnOrderCode\":\"K1\",\"locations\":[{\"longitude\":\"120.1\",\"latitude\":\"30.2\",\"uploadTime\":\"2024-05-06 07:08:09\"},{\"longitude\":\"120.3\",\"latitude\":\"30.4\",\"uploadTime\":\"2024-05-06 07:09:09\"}]}");
            Assert.Equal(2, track.Locations.Count);
            Assert.Equal("30.4", track.Locations[1].Latitude);
        }
    }
}
