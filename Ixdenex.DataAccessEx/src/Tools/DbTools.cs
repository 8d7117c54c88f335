/*
 * Maps attributed entity types to SQL table names, update table names and column lists, and turns
 * query output into data the caller can keep. Column and table names come from the Globals
 * ColumnAttribute and TableAttribute through reflection; GetAllColName and GetFromSql fall back on
 * GetTableName. Parameters are built per DatabaseType, and a DbDataReader is copied into a
 * DataTable and then closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Reflection;
using Globals;
using Ixdenex.DataAccessEx.Common;


namespace Ixdenex.DataAccessEx.Tools
{
	/// <summary>
	/// 数据库
	/// </summary>
	public static class DbTools
	{

		/// <summary>
		/// Shared by every GetRandomNum call.
		/// </summary>
		private static System.Random rnd = new System.Random();


		public static System.Data.Common.DbParameter CreateDbParameter(DatabaseType _dType, string name, string dbtype, object val)
		{
			// SQLSERVER_OLEDB and any type not listed get null.
			switch (_dType)
			{
				case DatabaseType.SQLSERVER_OLEDB:
					return null;
				case DatabaseType.MSSQL:
					if (dbtype != "image")
					{
						return new SqlParameter(name, val);
					}
					else
					{
						// The image overload sets input direction, nullable, precision and scale
						// 0, and uses the parameter name as the source column.
						return new SqlParameter(name, SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, Convert.ToByte(0), Convert.ToByte(0), name, System.Data.DataRowVersion.Current, val);
					}
				case DatabaseType.SQLITE:
					return new SQLiteParameter(name, val);
			}
			return null;
		}
		public static string GetRandomNum(int len)
		{
			StringBuilder strR = null;
			if (len <= 0)
			{
				throw new Exception("数字不能小于等于0!");
			}
			strR = new StringBuilder();
			// The first digit is drawn from 1–9 so the string never starts with zero; for len 4
			// the result is a four-digit string such as "3071".
			strR.Append(rnd.Next(1, 10));
			for (int i = 0; i < len - 1; i++)
			{
				strR.Append(rnd.Next(0, 10));
			}
			return strR.ToString();
		}

		//将读取器对象转换为DataTable，因为如果这里返回DbDataReader对象，实际上与DataReader无差别，查询完关闭连接将无法访问数据。所以选择使用DataTable
		internal static DataTable ReaderToTable(this object reader, object TableName)
		{
			DataTable ret = new DataTable();
			try
			{
				DataColumn col = null;
				DataRow row = null;
				// Columns whose name is already in the table are skipped, so a query returning two
				// "Id" columns yields one "Id" column.
				for (int i = 0; i <= (reader as DbDataReader).FieldCount - 1; i++)
				{
					col = new DataColumn();
					col.ColumnName = (reader as DbDataReader).GetName(i);
					col.DataType = (reader as DbDataReader).GetFieldType(i);
					if (!ret.Columns.Contains(col.ColumnName))
					{
						ret.Columns.Add(col);
					}
				}
				while ((reader as DbDataReader).Read())
				{
					row = ret.NewRow();
					for (int i = 0; i <= ret.Columns.Count - 1; i++)
					{
						// Values are read by column name, not by position, because duplicate-named
						// columns were dropped and positions can differ.
						row[i] = (reader as DbDataReader)[ret.Columns[i].ColumnName];
					}
					ret.Rows.Add(row);
				}
				// An empty name becomes "Table".
				if ((string)TableName == "")
				{
					ret.TableName = "Table";
				}
				else
				{
					ret.TableName = (string)TableName;
				}
				// Marks the filled rows as unchanged, so they do not show as added.
				ret.AcceptChanges();
			}
			catch (Exception ex)
			{
				//记录错误日志
				LogUtils.Error(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType, "DbContext.GetDataTable|构建Datatable出错", ex);
				throw;
			}
			finally
			{
				//关闭读取器
				(reader as DbDataReader).Close();
			}
			// When an error is logged, it is rethrown to the caller instead of returning a
			// partly filled or empty table.
			return ret;
		}
		//SqlParameter数组 转成 需要进行数据传给K3的字符串LIST
		internal static List<string> SqlParamsToListstr(this object sqlParams)
		{
			List<string> ret = new List<string>();

			if (sqlParams != null)
			{
				// The argument must be an IDbDataParameter array, or the cast throws.
				foreach (IDbDataParameter idp in (IDbDataParameter[])sqlParams)
				{
					string tempvalue = "";
					if (idp.Value == null)
					{
						// A null value is written as the text "null"; a parameter named @id
						// holding 5 gives "@id=5".
						tempvalue = "null";//无参数
					}
					else
					{
						tempvalue = idp.Value.ToString();
					}
					ret.Add(idp.ParameterName + "=" + tempvalue);
				}
			}
			return ret;
		}
		
		internal static string GetFromSql(Type _type, ref bool exitsRelation)
		{
			// A public GetEntityRelation method on the entity means a joined FROM clause is needed
			// instead of a single table.
			MethodInfo methodInfo = _type.GetMethod("GetEntityRelation");
			if (methodInfo != null)
			{
				exitsRelation = true;
				// Needs a public parameterless constructor; the relation's ToString becomes the
				// FROM text.
				object objInstance = Activator.CreateInstance(_type);
				EntityRelation entityRelation = (EntityRelation)methodInfo.Invoke(objInstance, null);
				return entityRelation.ToString(); //获取关系
			}
			else
			{
				exitsRelation = false;
				return GetTableName(_type);//这里就是获取一个表名
			}
		}
		public static string GetPrimaryColName(Type type)
		{
			PropertyInfo[] ps = type.GetProperties();
			// Returns the column name of the first property found whose ColumnAttribute has
			// IsPrimary set; null when none does.
			for (int i = 0; i < ps.Length; i++)
			{
                object[] cs1 = ps[i].GetCustomAttributes(false);
                for (int j = 0; j < cs1.Length; j++)
				{
					if (cs1[j] is Globals.Attributes.ColumnAttribute)
					{
						if (((Globals.Attributes.ColumnAttribute)cs1[j]).IsPrimary)
						{
							return (((Globals.Attributes.ColumnAttribute)cs1[j]).ColumnName);
						}
					}
				}
			}
			return null;
		}
		public static string[] GetAllColName(Type _type, DatabaseType _dtype)
		{
			List<string> list = new List<string>();
			string tablename = "";
			string colname = "";
			PropertyInfo[] ps = _type.GetProperties();
			for (int i = 0; i < ps.Length; i++)
            {
                object[] cs1 = ps[i].GetCustomAttributes(false);
                for (int j = 0; j < cs1.Length; j++)
				{
					if (cs1[j] is Globals.Attributes.ColumnAttribute)
					{
						// OnlyLocal columns are included only for SQLITE and skipped for every
						// other database.
						if (((Globals.Attributes.ColumnAttribute)cs1[j]).OnlyLocal)
						{
							if (_dtype != DatabaseType.SQLITE)
							{
								continue;
							}
						}
						colname = ((Globals.Attributes.ColumnAttribute)cs1[j]).ColumnName;
						string coltablename = ((Globals.Attributes.ColumnAttribute)cs1[j]).TableName;
						if (!string.IsNullOrEmpty(coltablename))//这里要进行关联条件查询
						{
							// "CURRENT_TABLE" means the entity's own table, looked up at most once
							// per call: with table "Orders" and column "Id" the entry is
							// "Orders.Id".
							if (coltablename == "CURRENT_TABLE")
							{
								if (tablename == "")
								{
									tablename = GetTableName(_type);
								}
								coltablename = tablename;
							}
							colname = coltablename + "." + colname;
						}

						list.Add(colname);
					}
				}
			}
			return list.ToArray();
		}

		public static string GetTableName(Type type)
		{
			// The first TableAttribute wins; a type without one gives null.
			object[] objs1 = type.GetCustomAttributes(false);

			for (int i = 0; i < objs1.Length; i++)
			{
				if (objs1[i] is Globals.Attributes.TableAttribute)
				{
					return ((Globals.Attributes.TableAttribute)objs1[i]).TableName;
				}
			}

			return null;
		}

        //这里是表名字段作为特殊功能-用于扩展了特殊的更新表名
        public static string GetUpdateTableName(Type type)
        {
            string updatetablename = null;
            object[] objs1 = type.GetCustomAttributes(false);

            for (int i = 0; i < objs1.Length; i++)
            {
                //根据特性进行匹配 
                if (objs1[i] is Globals.Attributes.TableAttribute)
                {
                    updatetablename = ((Globals.Attributes.TableAttribute)objs1[i]).UpdateTableName;
                    break;
                }
            }

            // An empty or missing UpdateTableName falls back to the normal table name.
            if (string.IsNullOrEmpty(updatetablename))
            {
                updatetablename = GetTableName(type);//这种情况就是更新表名为空时候
            }

            return updatetablename;
        }
	}
}
