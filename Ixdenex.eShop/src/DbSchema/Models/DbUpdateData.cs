/*
 * Packs database version numbers, update SQL lists, database object lists and trigger SQL strings
 * into one object that can be written to and rebuilt from a MemoryStream. Serialize writes four
 * Int32 versions, then five count-prefixed sections in a fixed order. It hands each element to
 * SqlUpdateInfo, DbObject or the Rpc Extensions string writer. Deserialize reads the same sections
 * back in the same order, so the two methods must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.eShop.DbSchema.Models
{
	public class DbUpdateData
	{
		List<SqlUpdateInfo> _eShopUpdateSqls;
		List<SqlUpdateInfo> _mainUpdateSqls;
		List<DbObject> _eshopDbObjects;
		List<DbObject> _mainDbObjects;
		int _eshopDbVer;
		int _maxEshopDbVer;
		int _mainDbVer;
		int _maxMainDbVer;
		List<String> _triggerSqls;

		public List<SqlUpdateInfo> EShopUpdateSqls { get => _eShopUpdateSqls; set => _eShopUpdateSqls = value; }
		public List<SqlUpdateInfo> MainUpdateSqls { get => _mainUpdateSqls; set => _mainUpdateSqls = value; }
		public List<DbObject> EshopDbObjects { get => _eshopDbObjects; set => _eshopDbObjects = value; }
		public List<DbObject> MainDbObjects { get => _mainDbObjects; set => _mainDbObjects = value; }

		public int EshopDbVer { get => _eshopDbVer; set => _eshopDbVer = value; }
		public int MaxEshopDbVer { get => _maxEshopDbVer; set => _maxEshopDbVer = value; }
		public int MainDbVer { get => _mainDbVer; set => _mainDbVer = value; }
		public int MaxMainDbVer { get => _maxMainDbVer; set => _maxMainDbVer = value; }
		public List<string> TriggerSqls { get => _triggerSqls; set => _triggerSqls = value; }
	  
		/// <summary>
		/// Layout is EshopDbVer, MaxEshopDbVer, MainDbVer, MaxMainDbVer, then EShopUpdateSqls,
		/// MainUpdateSqls, EshopDbObjects, MainDbObjects and TriggerSqls, each written as a count
		/// followed by its elements.
		/// </summary>
		public void Serialize(System.IO.MemoryStream ms)
		{

			//着地期間のバージョン
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, EshopDbVer);
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, MaxEshopDbVer);

			//更新期間のバージョン
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, MainDbVer);
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, MaxMainDbVer);


			// A null list is written as count 0 with no elements, so on the wire it looks the same
			// as an empty list; e.g. null here and two MainUpdateSqls give 0, then 2 and two item
			// records.
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, EShopUpdateSqls == null ? 0 : EShopUpdateSqls.Count);
			if (this.EShopUpdateSqls != null)
			{
				foreach (var item in EShopUpdateSqls)
					item.Serialize(ms);
			}

			//main更新期間の更新SQL文
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, MainUpdateSqls == null ? 0 : MainUpdateSqls.Count);
			if (this.MainUpdateSqls != null)
			{
				foreach (var item in MainUpdateSqls)
					item.Serialize(ms);
			}


			//着地期間のDBオブジェクト更新SQL文
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, EshopDbObjects == null ? 0 : EshopDbObjects.Count);
			if (this.EshopDbObjects != null)
			{
				foreach (var item in EshopDbObjects)
					item.Serialize(ms);
			}

			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt32(ms, MainDbObjects == null ? 0 : MainDbObjects.Count);
			if (this.MainDbObjects != null)
			{
				foreach (var item in MainDbObjects)
					item.Serialize(ms);
			}

			// The trigger count is written as Int16, unlike the Int32 counts above, so Deserialize
			// must read it with ReadInt16.
			Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteInt16(ms, (Int16)(TriggerSqls == null ? 0 : TriggerSqls.Count));
			if (this.TriggerSqls != null)
			{
				foreach (var item in TriggerSqls)
					Ixdenex.eShop.Abstracts.Rpc.Extensions.WriteString(ms, item);
			}
		}

		/// <summary>
		/// Reads fields in exactly the order Serialize wrote them; any mismatch shifts every later
		/// read.
		/// </summary>
		public static DbUpdateData Deserialize(System.IO.MemoryStream ms)
		{
			var r = new DbUpdateData();
			r.EshopDbVer = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);
			r.MaxEshopDbVer = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);

			//更新期間のバージョン
			r.MainDbVer = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);
			r.MaxMainDbVer = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);

			int cnt;
			cnt = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);
			var sqlList = new List<SqlUpdateInfo>();
			// A zero or negative count skips the loop and leaves the list empty.
			if (cnt > 0)
			{ 
			  for (int i=0;i<cnt;i++)
				sqlList.Add((SqlUpdateInfo)Ixdenex.eShop.DbSchema.Models.SqlUpdateInfo.Deserialize(ms));
			}
			// Every list property is given a new list, never null, so a null list written by
			// Serialize comes back as an empty list.
			r.EShopUpdateSqls = sqlList;


			//main更新期間の更新SQL文
			cnt = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);
			var sqlList2 = new List<SqlUpdateInfo>();
			if (cnt > 0)
			{
				for (int i = 0; i < cnt; i++)
					sqlList2.Add((SqlUpdateInfo)Ixdenex.eShop.DbSchema.Models.SqlUpdateInfo.Deserialize(ms));
			}
			r.MainUpdateSqls = sqlList2;

			//着地期間のデータベース・オブジェクト更新SQL文
			cnt = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);
			var objList = new List<DbObject>();
			if (cnt > 0)
			{
				for (int i = 0; i < cnt; i++)
					objList.Add((DbObject)Ixdenex.eShop.DbSchema.Models.DbObject.Deserialize(ms));
			}
			r.EshopDbObjects = objList;


			cnt = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt32(ms);
			var objList2 = new List<DbObject>();
			if (cnt > 0)
			{
				for (int i = 0; i < cnt; i++)
					objList2.Add((DbObject)Ixdenex.eShop.DbSchema.Models.DbObject.Deserialize(ms));
			}
			r.MainDbObjects = objList2;

			// Read as Int16 to match the writer.
			cnt = Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadInt16(ms);
			var strList = new List<string>();
			if (cnt>0) {
			for (int i = 0; i < cnt; i++)
				strList.Add((string)Ixdenex.eShop.Abstracts.Rpc.Extensions.ReadString(ms));
			}
			r.TriggerSqls = strList;



			return r;
		}
	}
}
