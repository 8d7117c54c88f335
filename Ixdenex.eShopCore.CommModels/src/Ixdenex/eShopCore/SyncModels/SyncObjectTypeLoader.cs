/*
 * The static constructor scans the named members of SyncObjectType. For each one it reads the
 * SyncObjectTypeAttribute and checks that the entity type implements ISyncEntity<>. It then
 * registers that type with protobuf-net's default RuntimeTypeModel, stamps the attribute with its
 * enum value, and files it in the upload or download dictionary. The Get methods then read only
 * these dictionaries, and the version methods narrow their lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf.Meta;
using Ixdenex.eShopCore.CommModels;

namespace Ixdenex.eShopCore.SyncModels
{
    public static class SyncObjectTypeLoader
    {

        private static Dictionary<SyncObjectType, SyncObjectTypeAttribute> uploadSyncObjectDic;

        private static Dictionary<SyncObjectType, SyncObjectTypeAttribute> downloadSyncObjectDic;

        static SyncObjectTypeLoader()
        {
            uploadSyncObjectDic = new Dictionary<SyncObjectType, SyncObjectTypeAttribute>();
            downloadSyncObjectDic = new Dictionary<SyncObjectType, SyncObjectTypeAttribute>();
            // ReverseMall uploads only Option, Shop and Warehouse; versions with no entry here
            // upload every registered type.
            uploadObjectsMap = new Dictionary<Ixdenex.eShopCore.CommModels.VersionFlag, SyncObjectType[]>();
            uploadObjectsMap.Add(VersionFlag.ReverseMall,
                new SyncObjectType[] { SyncObjectType.Option, SyncObjectType.Shop, SyncObjectType.Warehouse });

            Type enumType = typeof(SyncObjectType);
            Type interfaceType = typeof(ISyncEntity<>);
            // An enum's GetFields also returns its int backing field value__, which this filter
            // drops, leaving only the named members.
            foreach (var field in enumType.GetFields().Where(a => a.FieldType.IsEnum))
            {


                // A failure for one member is written to the console and skipped, so type
                // initialization goes on. That member is then missing from both dictionaries, and
                // GetUpload or GetDownload throw KeyNotFoundException for it.
                try
                {
                    string fieldName = field.Name;
                    var prop = field.GetCustomAttributes(typeof(SyncObjectTypeAttribute), false).FirstOrDefault() as SyncObjectTypeAttribute;
                    if (prop == null) throw new Exception("字段" + fieldName + "没有定义SyncObjectTypeAttribute特征");
                    Type entityType = prop.EntityType;
                    if (!entityType.GetInterfaces().Any(a => a.IsGenericType && a.GetGenericTypeDefinition() == interfaceType))
                    {
                        throw new Exception("类型" + enumType.Name + "的字段" + fieldName + "的SyncObjectTypeAttribute属性，定义EntityType为" + entityType.Name + ".但" + entityType.Name + "没有实现ISyncEntity<>接口");
                    }

                    // With default behaviour off, only the members added below are serialized.
                    MetaType mt = RuntimeTypeModel.Default.Add(entityType, false);
                    // Writable properties sorted by name get field numbers 1, 2, 3 in turn, so Id,
                    // Name and TenantId map to 1, 2 and 3. Adding or renaming a property shifts
                    // the numbers after it and changes the wire format between both ends.
                    var toAddProps = entityType.GetProperties().Where(a => a.CanWrite && a.CanWrite).OrderBy(a => a.Name);
                    int i = 0;
                    foreach (var propInfo in toAddProps)
                    {
                        mt.Add(++i, propInfo.Name);
                    }

                    // Recovers the enum value from the member name so it can be stamped onto the
                    // attribute.
                    SyncObjectType objType = (SyncObjectType)Enum.Parse(enumType, field.Name);
                    ((ISyncObjectTypeMetaChanger)prop).SetObjectType(objType);
                    // Any direction other than Upload goes to the download dictionary; Add throws
                    // on a repeated value, which the catch logs.
                    if (prop.Direction == SyncDirection.Upload)
                    {
                        uploadSyncObjectDic.Add(objType, prop);
                    }
                    else
                    {
                        downloadSyncObjectDic.Add(objType, prop);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }



        /// <summary>
        /// 上传版本和表的映射
        /// </summary>
        private static Dictionary<VersionFlag, SyncObjectType[]> uploadObjectsMap = null;


        public static ISyncObjectTypeMeta GetUpload(SyncObjectType type)
        {
            // The indexer throws KeyNotFoundException for unregistered types.
            return uploadSyncObjectDic[type];
        }

        public static IEnumerable<ISyncObjectTypeMeta> GetUploadObjectTypes()
        {
            return uploadSyncObjectDic.Values;
        }

        public static ISyncObjectTypeMeta GetDownload(SyncObjectType type)
        {
            return downloadSyncObjectDic[type];
        }

        public static IEnumerable<ISyncObjectTypeMeta> GetDownloadObjectTypes()
        {
            return downloadSyncObjectDic.Values;
        }

        public static IEnumerable<ISyncObjectTypeMeta> GetUploadObjectTypesByVersion(VersionFlag ver)
        {
            SyncObjectType[] types = null;
            var list = GetUploadObjectTypes();
            uploadObjectsMap.TryGetValue(ver, out types);
            if (types == null)
            {
                return list;
            }
            // The filter is deferred and runs each time the result is enumerated.
            return list.Where(t => types.Contains(t.ObjectType));
        }

        public static IEnumerable<ISyncObjectTypeMeta> GetDownloadObjectTypesByVersion(VersionFlag ver)
        {
            var list = GetDownloadObjectTypes();
            // These three versions get null, not an empty sequence, so callers must check for
            // null.
            if (ver == VersionFlag.MicroMember
                || ver == VersionFlag.MicroWholesale
                || ver == VersionFlag.IxdenexEshopWholesale)
                return null;
            return list;
        }

    }
}
