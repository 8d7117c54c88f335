/*
 * Builds upload change sets from a local SQL Server database and applies downloaded rows to it
 * through Dapper, tracking per-tenant, per-type sync checkpoints in esc_syncpoint_record.
 * GenerateUploadChanged takes checkpoints, usually read by GetSyncPointExtra, and calls
 * GetSyncChangedRecords for each upload object type. It returns the changes with the checkpoints
 * moved forward, which UpdateSyncPointExtra then saves. GetSyncLocalDataDetailCompletedData splits
 * one change detail into batches of at most maxCount rows. SyncDownloadData runs the upsert from
 * GetDownloadSql for each downloaded row. Each method that touches the database opens its own
 * connection from DbUtil.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Linq.Expressions;
using System.Threading;
using Ixdenex.eShopCore.SyncModels;
using Ixdenex.eShopCore.CommModels.SyncModels;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.Middleware.Plugins.Components.LocalDbAccess;
using Ixdenex.Abstracts.Logging;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Ixdenex.Middleware.Plugins.Components
{
	public class LocalDataSyncService
	{
		/// <summary>
		/// 获取每种类型最近一次提交时间
		/// </summary>
		/// <param name="tenantId"></param>
		/// <param name="objectTypes"></param>
		/// <param name="direction"></param>
		/// <returns></returns>
		public async Task<List<SyncPointExtra>> GetSyncPointExtra(string tenantId, IEnumerable<SyncObjectType> objectTypes, SyncDirection direction)
		{
			return await Task.Factory.StartNew(() =>
			 {
				 using (var conn = DbUtil.CreateConnectionAndOpen())
				 {
					 // Dapper expands "in @ObjectType" into one parameter per element of
					 // objectTypes.
					 var sql = "select * from esc_syncpoint_record where TenantId=@TenantId and SyncDirection=@SyncDirection and ObjectType in @ObjectType;";
					 var param = new { TenantId = tenantId, SyncDirection = direction, ObjectType = objectTypes };
					 return conn.Query<SyncPointExtra>(sql, param).ToList();
				 }
			 });
		}

		/// <summary>
		/// 更新若干种类型最近一次提交时间
		/// </summary>
		/// <param name="extra"></param>
		/// <returns></returns>
		public async Task<bool> UpdateSyncPointExtra(List<SyncPointExtra> extra)
		{
			return await Task.Factory.StartNew(() =>
			 {
				 // sql1 upserts the checkpoint keyed on tenant, object type and direction. sql2
				 // then purges deleted-key records at or before the saved LastDeleteTime, so those
				 // deletes are not read again.
				 var sql1 = @"if not exists (select 1 from esc_syncpoint_record where TenantId=@TenantId and ObjectType=@ObjectType and SyncDirection=@SyncDirection)
	                                    insert into esc_syncpoint_record(TenantId,ObjectType,LastUpdateTime,LastDeleteTime,UpdateTime,SyncDirection)
							                   values(@TenantId,@ObjectType,@LastUpdateTime,@LastDeleteTime,getdate(),@SyncDirection)
                                    else
	                                    update esc_syncpoint_record set LastUpdateTime=@LastUpdateTime,LastDeleteTime=@LastDeleteTime,UpdateTime=getdate()
							                   where TenantId=@TenantId and SyncDirection=@SyncDirection and ObjectType=@ObjectType;";

				 var sql2 = "delete esc_deleted_keys where TenantId=@TenantId and ObjectType=@ObjectType and DeleteTime<=@LastDeleteTime;";
				 using (var conn = DbUtil.CreateConnectionAndOpen())
				 {
					 // Because a list is passed, Dapper runs the combined batch once per element
					 // of extra. The method returns true unless an exception escapes.
					 conn.Execute(sql1 + sql2, extra);
					 return true;
				 }
			 });
		}

		/// <summary>
		/// 根据最近一次上传时间生成上传对象
		/// </summary>
		/// <param name="ver"></param>
		/// <param name="tenantId"></param>
		/// <param name="points"></param>
		/// <returns></returns>
		public async Task<(SyncChangedMaster, List<SyncPointExtra>)> GenerateUploadChanged(VersionFlag ver, string tenantId, List<SyncPointExtra> points)
		{
			return await Task.Factory.StartNew(() =>
			 {
				 var changed = new SyncChangedMaster { TenantId = tenantId, Details = new List<SyncChangedDetail>() };

				 // A null list means no checkpoints exist yet, so every type starts with null
				 // times and its whole table is read.
				 if (points == null)
				 {
					 points = new List<SyncPointExtra>();    //新建上传
				 }
				 foreach (var meta in SyncObjectTypeLoader.GetUploadObjectTypesByVersion(ver))
				 {
					 //查询最近一次上传时间
					 var sp = points?.Where(t => t.ObjectType == meta.ObjectType).FirstOrDefault();
					 if (sp == null)
					 {
						 // The new checkpoint is appended, so the returned list also covers types
						 // seen for the first time.
						 sp = new SyncPointExtra { TenantId = tenantId, ObjectType = meta.ObjectType, SyncDirection = SyncDirection.Upload };
						 points?.Add(sp);
					 }

					 //根据最近一次上传时间获取上传对象
					 var chg = GetSyncChangedRecords(meta, sp);
					 if (chg != null)
					 {
						 // Deleted is null only when GetSyncChangedRecords found nothing. Any
						 // other result, even one with an empty Deleted array, sets SyncFlag.
						 if ((chg.Updated != null && chg.Updated.Count > 0) || (chg.Deleted != null))//有没有删除的记录都需要通知
						 {
							 changed.SyncFlag = true;
						 }
						 changed.Details.Add(chg);
						 // Both checkpoint times move to the database server's clock as read at
						 // the start of that type's query.
						 sp.LastUpdateTime = sp.LastDeleteTime = chg.UploadPointDate; //生产的上传时间点
					 }

					 System.Threading.Thread.Sleep(1);  //让系统有时间解决冲突
				 }

				 return (changed, points);
			 });
		}

		private SyncChangedDetail GetSyncChangedRecords(ISyncObjectTypeMeta meta, SyncPointExtra spex)
		{
			var param = new DynamicParameters();
			var s = new StringBuilder();
			// The first result set is the server's getdate(), which becomes the new checkpoint.
			// Times are then compared on one clock.
			s.AppendLine("select getdate();");
			s.Append("select KeyVal 'Key', DeleteTime 'Value'");
			s.Append(" from esc_deleted_keys");
			s.Append(" where TenantId=@TenantId and ObjectType=@ObjectType");
			param.Add("@TenantId", spex.TenantId);
			param.Add("@ObjectType", meta.ObjectType);
			// With no LastDeleteTime, every deleted key for this tenant and type is read.
			if (spex.LastDeleteTime != null)
			{
				s.Append(" and DeleteTime>=@DeleteTime");
				param.Add("@DeleteTime", spex.LastDeleteTime.Value);
			}
			s.AppendLine(";");


			DateTime now = default(DateTime);
			KeyValuePair<string, DateTime>[] deleted = null;
			Dictionary<int, object[]> updated = new Dictionary<int, object[]>();
			using (var conn = DbUtil.CreateConnectionAndOpen())
			{
				var reader = conn.QueryMultiple(s.ToString(), param);
				now = reader.ReadFirst<DateTime>();
				// Sorting by delete time makes the windows built below run in time order.
				deleted = reader.Read<KeyValuePair<string, DateTime>>().OrderBy(t => t.Value).ToArray();    //很多系统发现服务端与客户端毫秒没对齐
				StringBuilder b = null;
				DynamicParameters p = null;
				// When deletes exist, updated rows are cut into time windows that end at each
				// delete, so updates and deletes can be applied in order.
				if (deleted != null && deleted.Length > 0)
				{
					DateTime? dbtm = spex.LastDeleteTime;
					int len = deleted.Length + 1;
					Array.Resize(ref deleted, len);
					// An entry with an empty key and the server time closes the last window. This
					// makes deleted one longer than the number of real deletes.
					deleted[deleted.Length - 1] = new KeyValuePair<string, DateTime>("", now);
					for (int j = 0; j < deleted.Length; j++)
					{
						b = new StringBuilder();
						p = new DynamicParameters();
						// Table and column names come from meta as plain text. Only the values are
						// parameters.
						b.Append("select * from ").Append(meta.TableName).Append(" where ").Append(meta.UpdateTimeColumnName).Append("<=@DeleteTime");
						p.Add("@DeleteTime", deleted[j].Value);
						if (!string.IsNullOrEmpty(meta.TenantIdColumnName))
						{
							b.Append(" and ").Append(meta.TenantIdColumnName).Append("=@TenantId");
							p.Add("@TenantId", spex.TenantId);
						}
						if (dbtm != null)
						{
							b.Append(" and ").Append(meta.UpdateTimeColumnName).Append(">=@UpdateTime");
							// Only the first window starts 20 seconds before the checkpoint. Each
							// later window starts exactly at the previous delete time. For
							// example, with deletes at 10:00 and 10:05 and a checkpoint at 09:50,
							// the windows are 09:49:40–10:00, 10:00–10:05 and 10:05–now, stored
							// under keys 0, 1 and 2. Both bounds are inclusive, so a row on a
							// boundary lands in two windows.
							p.Add("@UpdateTime", dbtm.Value.AddSeconds(-20));    //处理时间戳对齐问题
						}
						b.AppendLine(";");
						var objs = conn.Query<dynamic>(b.ToString(), p).ToArray();
						// A window is added even when it has no rows, so keys in updated stay
						// equal to indexes in deleted.
						updated.Add(j, objs);
						dbtm = deleted[j].Value;
					}
				}
				else
				{
					b = new StringBuilder();
					p = new DynamicParameters();
					// Without deletes there is one query with no upper time bound, starting 20
					// seconds before LastUpdateTime when that is set.
					b.Append("select * from ").Append(meta.TableName).Append(" where 1=1");
					if (!string.IsNullOrEmpty(meta.TenantIdColumnName))
					{
						b.Append(" and ").Append(meta.TenantIdColumnName).Append("=@TenantId");
						p.Add("@TenantId", spex.TenantId);
					}
					if (spex.LastUpdateTime != null)
					{
						b.Append(" and ").Append(meta.UpdateTimeColumnName).Append(">=@UpdateTime");
						p.Add("@UpdateTime", spex.LastUpdateTime.Value.AddSeconds(-20));     //处理时间戳对齐问题
					}
					b.AppendLine(";");
					var objs = conn.Query<dynamic>(b.ToString(), p).ToArray();
					if (objs.Length > 0)
					{
						updated.Add(0, objs);
					}
				}
			}

			// A detail with no changes carries only the type and the time point. Its Updated and
			// Deleted stay unset.
			if (updated.Count == 0 && (deleted == null || deleted.Length == 0))
			{
				return new SyncChangedDetail
				{
					ObjectType = meta.ObjectType,
					UploadPointDate = now,
				};
			}

			return new SyncChangedDetail
			{
				ObjectType = meta.ObjectType,
				UploadPointDate = now,
				TenantId = spex.TenantId,
				Updated = updated,
				Deleted = deleted
			};
		}

		/// <summary>
		/// 获取完成的同步数据
		/// </summary>
		/// <returns></returns>
		public List<SyncLocalDataChangedDetail> GetSyncLocalDataDetailCompletedData(SyncChangedDetail detail,int maxCount = 1000)
		{
			// Null arrays count as zero. Updated itself must not be null, or Sum throws.
			var updatedCnt = detail.Updated.Sum(t => t.Value?.Length);
			int totalcnt = updatedCnt ?? 0;
			List<SyncLocalDataChangedDetail> details = new List<SyncLocalDataChangedDetail>();
			if (totalcnt > maxCount)
			{
				int syntime = 1;
				// Updated[i] is read by position 0..Count-1. This relies on keys being contiguous
				// from 0, as GetSyncChangedRecords builds them.
				for (int i = 0; i < detail.Updated?.Count; i++)
				{
					var len = detail.Updated[i]?.Length ?? 0;
					var vv = detail.Updated[i];

					if (len > maxCount)
					{
						// Rounds up. For example, 2500 rows with maxCount 1000 give cnt 3 and
						// chunks of 1000, 1000 and 500.
						var cnt = len / maxCount;
						if (len % maxCount > 0)
							cnt++;

						for (int j = 0; j < cnt; j++)
						{
							var d = new SyncLocalDataChangedDetail
							{
								TenantId = detail.TenantId,
								ObjectType = detail.ObjectType,
								UploadPointDate = detail.UploadPointDate,
								CurrSyncTime = syntime,
								MaxSyncTimes = 1,
								Deleted = new KeyValuePair<string, DateTime>[] { },
								Updated = new Dictionary<int, object[]>()
							};
							var pv = vv.Skip(j * maxCount).Take(maxCount).ToArray();
							if(pv!=null)
							d.Updated.Add(0, pv);
							if (detail.DeleteFlag)  //增量删除记录要与更新记录在一起合并
								d.Deleted = new KeyValuePair<string, DateTime>[] { detail.Deleted[i] };
							details.Add(d);
							syntime++;
						}
					}
					else
					{
						var d = new SyncLocalDataChangedDetail
						{
							TenantId = detail.TenantId,
							ObjectType = detail.ObjectType,
							UploadPointDate = detail.UploadPointDate,
							CurrSyncTime = syntime,
							MaxSyncTimes = 1,
							Deleted = new KeyValuePair<string, DateTime>[] { },
							Updated = new Dictionary<int, object[]>()
						};
						d.Updated.Add(0, vv);
						if (detail.DeleteFlag)  //增量删除记录要与更新记录在一起合并
							d.Deleted = new KeyValuePair<string, DateTime>[] { detail.Deleted[i] };
						details.Add(d);
						syntime++;
					}
				}
				if (details.Count > 1)
				{
					// CurrSyncTime counts from 1, and MaxSyncTimes becomes the total number of
					// batches for this detail.
					details.ForEach(t => t.MaxSyncTimes = details.Count);  //完成设置同步次数
				}
			}
			else
			{
				var d = new SyncLocalDataChangedDetail
				{
					TenantId = detail.TenantId,
					ObjectType = detail.ObjectType,
					UploadPointDate = detail.UploadPointDate,
					CurrSyncTime = 1,
					MaxSyncTimes = 1,
					Deleted = new KeyValuePair<string, DateTime>[] { }
				};
				if (detail.UpdateFlag)
				{
					// The dictionary is copied, so changes to the batch do not touch
					// detail.Updated.
					d.Updated = new Dictionary<int, object[]>(detail.Updated);
				}
				if (detail.DeleteFlag)
					d.Deleted = detail.Deleted;
                details.Add(d);
			}

			return details;
		}

		/// <summary>
		/// Column names that are bracketed in generated SQL. They are matched in lowercase.
		/// </summary>
		List<string> sqlKeys = new List<string>() { "lineno", "address", "status" };
		public string GetDownloadSql(ISyncObjectTypeMeta meta)
		{
			// Columns come from the public instance properties of EntityType. Parameter names are
			// the unbracketed property names.
			var cols = meta.EntityType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(t => t.Name).ToList();
			var colsPara = cols.Select(t => "@" + t).ToList();
			for (int i = 0; i < cols.Count; i++)
			{
				if (sqlKeys.Contains(cols[i].ToLower()))
				{
					cols[i] = "[" + cols[i] + "]";
				}
			}
			var s = new StringBuilder();


			// A double key matches on both the key column and the tenant column. The entity
			// therefore needs properties named exactly like those columns.
			if (meta.IsDoubleKey)
			{
				s.Append("if not exists (select 1 from " + meta.TableName + " where " + meta.KeyColumnName + "= @" + meta.KeyColumnName + " and " + meta.TenantIdColumnName + " = @" + meta.TenantIdColumnName + ")")
					.Append(" insert into ").Append(meta.TableName).Append(" (")
					.Append(string.Join(",", cols))
					.Append(")")
					.Append(" values (")
					.Append(string.Join(",", colsPara))
					.Append(");")
					.Append(Environment.NewLine);
				s.Append("else").Append(Environment.NewLine);
				s.Append(" update ").Append(meta.TableName).Append(" set ");
				for (int i = 0; i < cols.Count; i++)
				{
					// The update sets every column, including the key columns used in the where
					// clause.
					s.Append(cols[i]).Append(" = ").Append(colsPara[i]);
					if (i != cols.Count - 1)
					{
						s.Append(" , ");
					}
				}
                s.Append(" where ").Append(meta.KeyColumnName).Append(" = @").Append(meta.KeyColumnName).Append(" and ").Append(meta.TenantIdColumnName).Append(" = @").Append(meta.TenantIdColumnName);
			}
			else
			{
				s.Append("if not exists (select 1 from " + meta.TableName + " where " + meta.KeyColumnName + "= @" + meta.KeyColumnName + ")")
					.Append(" insert into ").Append(meta.TableName).Append(" (")
					.Append(string.Join(",", cols))
					.Append(")")
					.Append(" values (")
					.Append(string.Join(",", colsPara))
					.Append(");")
					.Append(Environment.NewLine);
				s.Append("else").Append(Environment.NewLine);
				s.Append(" update ").Append(meta.TableName).Append(" set ");
				for (int i = 0; i < cols.Count; i++)
				{
					s.Append(cols[i]).Append(" = ").Append(colsPara[i]);
					if (i != cols.Count - 1)
					{
						s.Append(" , ");
					}
				}
                s.Append(" where ").Append(meta.KeyColumnName).Append(" = @").Append(meta.KeyColumnName);
			}
			return s.ToString();
		}

		public async Task<bool> SyncDownloadData(ISyncObjectTypeMeta meta, DownloadRespones changed)
		{
			return await Task.Factory.StartNew(() =>
		   {
			   try
			   {
				   // An empty or missing Updated is treated as success, and no connection is
				   // opened.
				   if (changed.Updated == null || changed.Updated.Count == 0)
				   {
					   return true;
				   }
				   var sql = GetDownloadSql(meta);
				   // If DbUtil returns a connection that is not a SqlConnection, the cast throws
				   // and the catch below handles it.
				   using (var conn = (System.Data.SqlClient.SqlConnection)DbUtil.CreateConnectionAndOpen())
				   {
					   // Round-tripping through JSON turns the untyped rows into a list of
					   // meta.EntityListType. Dapper then gets typed properties as parameters and
					   // runs the upsert once per item.
					   var eObjs = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(changed.Updated), meta.EntityListType);
					   conn.Execute(sql, eObjs);
				   }
				   return true;
			   }
			   catch (Exception ex)
			   {
				   // No transaction is used, so rows written before a failure stay written and the
				   // method still returns false.
				   Logger.Error("LocalDataSyncService", "SyncDownloadData", "更新" + meta.TableName + "异常： " + ex.ToString());
				   return false;
			   }
		   });

		}
	}
}
