/*
 * Runs background data repairs against the local database, picking the SQL by the job's type. Only
 * SyncMemberCardId does work: it raises the stored member-card flow number when existing card ids
 * have already gone past it. StartNew with an async lambda returns a Task wrapping the inner task,
 * so the returned Task completes at the first await; awaiting it does not wait for the delay or
 * the SQL. Errors are caught and logged inside the job and never reach the caller.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.Abstracts.Logging;

namespace Ixdenex.Middleware.Plugins.Components.LocalDbAccess
{
    public class RepairDataTask
    {
        public RepairDataType Type { get; set; }
        public object Tag { get; set; }
    }

    public static class RepairDataService
    {
        public static Task AddTask(RepairDataTask task)
        {
            return Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Every job waits five seconds before it opens a connection, so callers return
                    // at once.
                    await Task.Delay(TimeSpan.FromSeconds(5));
                    if (task.Type == RepairDataType.SyncMemberCardId)
                    {
                        using (var channel = DbUtil.CreateConnectionAndOpen())
                        {
                            // Reads the card prefix and flow length options, then finds the
                            // highest card id that has that prefix and exactly prefix-plus-length
                            // characters. It strips the prefix to get the number. The option is
                            // updated only if its value is smaller. Example: prefix VC, length 6,
                            // highest card VC000123 and stored 100 gives 123. If no card matches,
                            // the number is NULL, the comparison is not true, and nothing changes.
                            string sql = $@"declare @vipcard_prefix nvarchar(5),@maxcard_id nvarchar(20),@vipcard_flow_no nvarchar(20),@new_vipcard_flow_no int,@vipcard_flow_len int
                                        select @vipcard_prefix = OptVal from esc_option where OptKey= 'sys_vip_vipcard_prefix'
                                        select @vipcard_flow_len = CONVERT(int,OptVal) from esc_option where OptKey= 'sys_vip_vipcard_flow_len'
                                        select @maxcard_id = MAX(card_id) from pos_vip_info with(nolock) where LEFT(card_id,LEN(@vipcard_prefix)) = @vipcard_prefix and LEN(card_id)=(@vipcard_flow_len+LEN(@vipcard_prefix))
                                        select @vipcard_flow_no = OptVal from esc_option where OptKey= 'sys_vip_vipcard_flow_no'
                                        set @new_vipcard_flow_no = cast(substring(@maxcard_id,LEN(@vipcard_prefix)+1,LEN(@maxcard_id)- LEN(@vipcard_prefix)) as int)
                                        if @vipcard_flow_no < @new_vipcard_flow_no
                                        begin
	                                        update esc_option set OptVal = cast(@new_vipcard_flow_no as varchar(20)),ModifyTime=GETDATE() where OptKey= 'sys_vip_vipcard_flow_no'
                                        end";
                            channel.Execute(sql);
                        }
                    }
                }
                catch (Exception err)
                {
                    // Logging is the only trace of a failed repair; the exception is not rethrown.
                    Logger.Error(nameof(RepairDataService), nameof(AddTask), err.ToString());
                }
            });
        }
    }

    /// <summary>
    /// Carries sync checkpoint times for one tenant, object type and direction.
    /// </summary>
    public class SyncPointExtra
    {
        public string TenantId { get; set; }
        public eShopCore.SyncModels.SyncObjectType ObjectType { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public DateTime? LastDeleteTime { get; set; }
        public DateTime? UpdateTime { get; set; }
        public eShopCore.SyncModels.SyncDirection SyncDirection { get; set; }
    }
}
