/*
 * Holds one batch of center data (its download type, the previous and new es_download_point
 * markers, the rows as a DataTable, the destination table name and bulk-copy column mappings) and
 * writes it to or reads it back from a MemoryStream. Serialize and Deserialize must keep the same
 * field order, since the stream carries no field names. Mappings go out as a count followed by one
 * string pair per mapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.eShop.Abstracts.Rpc;

namespace Ixdenex.eShop.DbSchema.Models
{
    public class DownloadData
    {
        public CenterDataDownloadType DataType { get; set; }

        public es_download_point PreviousEdp { get; set; }

        public es_download_point NewEdp { get; set; }

        public DataTable Data { get; set; }

        public string DestTableName { get; set; }

        public List<SqlBulkCopyColumnMapping> ColumnMappings { get; private set; }

        public DownloadData()
        {
            ColumnMappings = new List<SqlBulkCopyColumnMapping>();
        }

        //序列化方法
        public void Serialize(MemoryStream ms)
        {
            ms.WriteInt32((int)DataType);
            ms.WriteComplexObject(PreviousEdp);
            ms.WriteComplexObject(NewEdp);
            ms.WriteDataTable(Data);
            ms.WriteString(DestTableName);
            // A null mapping list is written as count 0, so Deserialize returns an empty list,
            // never null.
            ms.WriteInt32(ColumnMappings == null ? 0 : ColumnMappings.Count);

            if (ColumnMappings != null)
            {
                foreach (var columnMapping in ColumnMappings)
                {
                    // Each pair is written destination first, then source.
                    // SqlBulkCopyColumnMapping takes (source, destination), which is why
                    // Deserialize swaps the two strings when it builds each mapping.
                    ms.WriteString(columnMapping.DestinationColumn);
                    ms.WriteString(columnMapping.SourceColumn);
                }
            }
        }

        public static DownloadData Deserialize(MemoryStream ms)
        {
            DownloadData downloadData = new DownloadData();
            downloadData.DataType = (CenterDataDownloadType)ms.ReadInt32();
            downloadData.PreviousEdp = ms.ReadComplexObject<es_download_point>();
            downloadData.NewEdp = ms.ReadComplexObject<es_download_point>();
            downloadData.Data = ms.ReadDataTable();
            downloadData.DestTableName = ms.ReadString();
            int columnMappingCount = ms.ReadInt32();

            // A count of zero or less adds nothing, leaving the empty list the constructor
            // created.
            if (columnMappingCount > 0)
            {
                for (int i = 0; i < columnMappingCount; i++)
                {
                    string destinationColumn = ms.ReadString();
                    string sourceColumn = ms.ReadString();
                    downloadData.ColumnMappings.Add(new SqlBulkCopyColumnMapping(sourceColumn,
                                                                                destinationColumn));
                }
            }

            return downloadData;
        }
    }
}
