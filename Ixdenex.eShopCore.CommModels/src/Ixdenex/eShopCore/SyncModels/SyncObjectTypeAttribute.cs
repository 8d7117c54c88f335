/*
 * Attribute on SyncObjectType enum fields that describes one sync table: its direction, entity and
 * key types, table and column names, and whether the key is double. The enum value is not a
 * constructor argument. SyncObjectTypeLoader sets it later through the explicit
 * ISyncObjectTypeMetaChanger interface, so ObjectType holds its default until that call.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.SyncModels
{
    public class SyncObjectTypeAttribute : System.Attribute,ISyncObjectTypeMeta,ISyncObjectTypeMetaChanger
    {
        public SyncObjectTypeAttribute(SyncDirection direction,KeyCompositeType keyCompositeType, Type entityType,Type keyType, string tableName, string updateTimeColumnName, string tenantIdColumnName, string keyColumnName)
        {
            this.Direction = direction;
            this.TableName = tableName;
            this.UpdateTimeColumnName = updateTimeColumnName;
            this.EntityType = entityType;
            this.KeyType = keyType;
            this.TenantIdColumnName = tenantIdColumnName;
            this.KeyColumnName = keyColumnName;
            // Only KeyCompositeType.DoubleKey yields true; every other value counts as a single
            // key.
            this.isDoubleKey = keyCompositeType == KeyCompositeType.DoubleKey;
        }

        private string desc = null;

        public string Description
        {
            get
            {
                // With no Description set, the table name is returned instead.
                return desc??this.TableName;
            }
            set
            {
                desc = value;
            }
        }

        private SyncObjectType objectType;

        public SyncDirection Direction { get; private set; }

        public string TableName { get; private set; }

        public Type EntityType { get; private set; }

        public Type EntityListType
        {
            // Built by reflection on each read; entity type X gives List<X>.
            get { return typeof(List<>).MakeGenericType(EntityType); }
        }
        public Type KeyType { get; private set; }
        public string TenantIdColumnName { get; private set; }

        public string KeyColumnName { get; private set; }

        public string UpdateTimeColumnName { get; private set; }




        SyncObjectType ISyncObjectTypeMeta.ObjectType
        {
            get { return this.objectType; }
        }

        private bool isDoubleKey = false;

        public bool IsDoubleKey
        {
            get { return isDoubleKey; }
        }

        /// <summary>
        /// Explicit implementation keeps this setter off the public surface; it is reachable only
        /// through a cast to the interface.
        /// </summary>
        void ISyncObjectTypeMetaChanger.SetObjectType(SyncObjectType type)
        {
            this.objectType = type;
        }
    }
}
