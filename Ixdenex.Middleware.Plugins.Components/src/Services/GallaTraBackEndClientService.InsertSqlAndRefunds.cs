/*
 * This part of the back-end client service holds static SQL insert templates for coupon buy
 * schemes, attribute group details and share reward schemes, plus a private enum of insert kinds
 * and one query that pages a customer's orders for after-sales. Dapper fills each template's @
 * placeholders from parameter objects with matching member names. The query runs on a task, sends
 * a count statement and a page statement as one batch with shared parameters, and reads the two
 * result sets in that order. Any exception is logged and returned as an error page response
 * instead of being thrown.
 */
using Dapper;
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.CommModels.Domain.WholeOrder;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        //插入券抵扣规则单据
        private static readonly string insertCouponBuySchemePoolSql = "insert into esc_coupon_buy_scheme_pool (Id, SchemeNo, CouponId, LimitFactorType, Quantity, ModifierId, ModifyTime) VALUES (@Id, @SchemeNo, @CouponId, @LimitFactorType, @Quantity, @ModifierId, getdate());";
        private static readonly string insertCouponBuySchemeDetailSql = "insert into esc_coupon_buy_scheme_detail (Id, SchemeNo, PayIntegral, PayMoney, LimitFactorType, LimitTimes, ModifierId, ModifyTime) VALUES (@Id, @SchemeNo, @PayIntegral, @PayMoney, @LimitFactorType, @LimitTimes, @ModifierId, getdate());";
        private static readonly string insertCouponBuySchemeCouponDetailSql = "insert into esc_coupon_buy_scheme_coupon_detail (Id, DetailId, SchemeNo, CouponId, Quantity, ModifyTime) VALUES (@Id, @DetailId, @SchemeNo, @CouponId, @Quantity, getdate());";

        //属性组详情
        private static readonly string insertAttrGroupDetailSql = @"insert into esc_item_attr_group_detail(TenantId,Id,AttrGroupId,AttrId,Enabled,Sort,CreatorId,CreateTime,ModifierId,ModifyTime)
                            values(@TenantId,@Id,@AttrGroupId,@AttrId,@Enabled,@Sort,@CreatorId,getdate(),@ModifierId,getdate())";

        #region 分享奖励
        private static readonly string insertShareRewardSchemeDetailSql = "insert into esc_share_reward_scheme_detail (Id, SchemeNo, RewardDirection,RewardConstraint, GiveStoredAmount, GiveIntegral, ModifierId, ModifyTime) VALUES (@Id, @SchemeNo, @RewardDirection,@RewardConstraint, @GiveStoredAmount, @GiveIntegral, @ModifierId, getdate());";
        private static readonly string insertShareRewardSchemeCouponDetailSql = "insert into esc_share_reward_scheme_coupon_detail (Id, DetailId, SchemeNo, RewardDirection, CouponId, Quantity, ModifyTime) VALUES (@Id, @DetailId, @SchemeNo, @RewardDirection, @CouponId, @Quantity, getdate());";
        private static readonly string insertShareRewardSchemeItemSql
            = "insert into esc_share_reward_scheme_item (Id, TenantId,SchemeNo, ItemNo,SubItemNo,ItemName, GiveStoredAmount, GiveIntegral,SortId, ModifierId, ModifyTime) VALUES (@Id,@TenantId, @SchemeNo, @ItemNo,@SubItemNo,@ItemName, @GiveStoredAmount, @GiveIntegral,@SortId, @ModifierId, @ModifyTime);";
        #endregion


        private enum GenerateSqlType
        {
            InsertItem, InsertSubItem, InsertSubItemAttr, InsertSubItemMap, InsertItemResource, InsertShopItem, InsertShopSubItem
        }




        #region 查询可售后单据
        /// <summary>
        /// 查询可供售后单据列表
        /// </summary>
        /// <returns></returns>
        public Task<ShopCorePageResponse<SalesOrderCanRefundHead>> QuerySalesOrderCanRefundList(BackEndSession session, SalesOrderCanRefundQueryRequest parameter)
        {
            // StartNew runs the blocking Dapper calls on a pool thread; the task always completes
            // with a response, either the page or an error.
            return Task.Factory.StartNew(
                () =>
                {
                    try
                    {
                        StringBuilder whereString = new StringBuilder();
                        // The connection is disposed when this block ends, which is after both
                        // result sets have been read.
                        using (var conn = DbUtil.CreateConnectionAndOpen())
                        {
                            DynamicParameters parameters = new DynamicParameters();
                            parameters.Add("TenantKey", session.TenantKey);
                            parameters.Add("cus_no", parameter.CustomerNo);

                            // The supplier number is matched against the customer number. The same
                            // strWher text is spliced into both statements, so the total and the
                            // page count the same rows.
                            whereString.Append(" a.sup_no = @cus_no");

                            string strWher = whereString.ToString();
                            string paginCountSql = @"select count(1) from co_order_master a (nolock) where " + strWher + ";";
                            // Rows are numbered newest work_date first. An approve_flag of '8'
                            // reports state '14', otherwise order_status is used; ApproveFlag is
                            // true only for '1'. DeliveryTime is the latest work_date of an
                            // approved sales sheet whose voucher_no is this order number, or null
                            // if there is none.
                            string sql = @"select * from (select row_number() over(order by a.work_date desc) as rowno,a.sheet_no as OrderNo,a.work_date as OrderTime,rtrim(a.branch_no) as ShopNo,s.branch_name as ShopName,a.total_amt as TotalAmount,case when a.approve_flag = '8' then '14' else a.order_status end as SaleOrderState
                                        ,a.other1 as PaymentTypeDesc ,case when a.approve_flag = '1' then CAST(1 AS BIT) else CAST(0 AS BIT) end as ApproveFlag 
                                        ,(select max(work_date) from co_salesheet c (nolock) where c.voucher_no=a.sheet_no and approve_flag=1) as DeliveryTime 
                                        from co_order_master a (nolock) left join ba_stock_info s (nolock) on a.branch_no = s.branch_no
                                        where " + strWher + @")as q where rowno between @rowstart and @rowrend order by rowno;";
                            // BETWEEN is inclusive: if GetRowRange yields 11 and 20, rows 11
                            // through 20 come back, at most ten.
                            var row = parameter.GetRowRange();
                            parameters.Add("rowstart", row.RowStart);
                            parameters.Add("rowrend", row.RowEnd);

                            // The count statement comes first in the batch, so ReadFirst must run
                            // before Read; swapping them would map the wrong result set.
                            var gridReader = conn.QueryMultiple(paginCountSql + sql, parameters);
                            int totalCount = gridReader.ReadFirst<int>();
                            var models = gridReader.Read<SalesOrderCanRefundHead>();
                            // Read buffers its rows by default, so models are already materialized
                            // when the reader is disposed.
                            gridReader.Dispose();
                            return ShopCoreResponseFactory.PageSuccess(models, totalCount);
                        }


                    }
                    catch (Exception ex)
                    {
                        Logger.Error("GallaTraFrontEndClientService", "QuerySalesOrderCanRefundList", string.Empty, ex);
                        // The exception message becomes the error text of the page response.
                        return ShopCoreResponseFactory.PageError<SalesOrderCanRefundHead>(ex.Message);
                    }
                });
        }
        #endregion
    }
}
