/*
 * Describes a database view, function or procedure by its name, run order and creation SQL, and
 * round-trips it through a MemoryStream. Serialize writes a type byte and then Name, ExecuteIndex
 * and CreateSQL. Deserialize reads them back in that same order, using the type byte to pick which
 * subclass to create.
 */
using System;
using Ixdenex.Abstracts;
using Ixdenex.eShop.Abstracts.Rpc;

namespace Ixdenex.eShop.DbSchema.Models
{
    public abstract class DbObject
    {
        public abstract DbObjectType ObjectType { get; }
        public string Name { get; set; }

        public int ExecuteIndex { get; set; }

        public string CreateSQL { get; set; }

        public abstract string GetRiskFreeDeleteSQL();

        public string Remark { get; set; }

        /// <summary>
        /// Upper-cases the MD5 text of CreateSQL, so hashes always have one letter case when
        /// compared.
        /// </summary>
        public string GetCreateSQLMD5()
        {
            return
                HashUtility.GetMd5(CreateSQL).ToUpper();
        }

        /// <summary>
        /// Remark is not written, so it comes back null after Deserialize.
        /// </summary>
        public void Serialize(System.IO.MemoryStream ms)
        {
            ms.WriteByte((byte)this.ObjectType);
            ms.WriteString(this.Name);
            ms.WriteInt32(this.ExecuteIndex);
            ms.WriteString(this.CreateSQL);
        }

        public static DbObject Deserialize(System.IO.MemoryStream ms)
        {
            // The type byte must come first. Only View, Function and Procedure are accepted, and
            // any other value throws NotSupportedException.
            DbObjectType objType = (DbObjectType)ms.ReadByte();

            DbObject o = null;
            switch (objType)
            {
                case DbObjectType.View:
                    {
                        o = new ViewInfo();
                        break;
                    }
                case DbObjectType.Function:
                    {
                        o = new FunctionInfo();
                        break;
                    }
                case DbObjectType.Procedure:
                    {
                        o = new ProcedureInfo();
                        break;
                    }
                default:
                    {
                        throw new NotSupportedException();
                    }
            }

            o.Name = ms.ReadString();
            o.ExecuteIndex = ms.ReadInt32();
            o.CreateSQL = ms.ReadString();

            return o;
        }
    }

}
