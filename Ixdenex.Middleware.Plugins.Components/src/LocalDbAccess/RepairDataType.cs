/*
 * Lists two data-repair kinds, pinned to the explicit integer values 0 and 1.
 */
using Dapper;
using Ixdenex.Abstracts;
using Ixdenex.eShopCore.CommModels;


namespace Ixdenex.Middleware.Plugins.Components.LocalDbAccess
{
    public enum RepairDataType
    {
        /// <summary>
        /// 检查卡号规则
        /// </summary>
        CardNoRepeat = 0,

        /// <summary>
        /// 同步会员卡流水号
        /// </summary>
        SyncMemberCardId = 1
    }
}
