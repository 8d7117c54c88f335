/*
 * Holds one SQL update step and writes its index and SQL text to a memory stream or reads them
 * back; Remark is not written or read.
 */
using Ixdenex.eShop.Abstracts.Rpc;
using System.IO;

namespace Ixdenex.eShop.DbSchema.Models
{
    public class SqlUpdateInfo
    {
        public int ExecuteIndex { get; set; }
        public string UpdateSQL { get; set; }
        public string Remark { get; set; }

        public void Serialize(MemoryStream ms)
        {
            ms.WriteInt32(ExecuteIndex);
            ms.WriteString(UpdateSQL);
        }


        /// <summary>
        /// Fields are read in the same order Serialize writes them, index first and then SQL, so
        /// the two methods must change together.
        /// </summary>
        public static SqlUpdateInfo Deserialize(MemoryStream ms)
        {
            int idx = ms.ReadInt32();
            string sql = (string)ms.ReadString();

            SqlUpdateInfo ret = new SqlUpdateInfo();
            ret.ExecuteIndex = (int)idx;
            ret.UpdateSQL = (string)sql;
            return ret;

        }

    }
}
