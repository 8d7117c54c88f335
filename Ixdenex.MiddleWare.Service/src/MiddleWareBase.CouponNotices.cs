/*
 * Hands three middleware calls to the .NET thread pool, so each public method returns at once
 * without waiting for the work. A coupon-use notice is sent and any exception is discarded. A sale
 * flow upload polls the payment's order state through Wechat1QueryOrder and writes the sale flow
 * once the order reaches state 1 or 5. A receipt print request passes its four arguments straight
 * through. The methods share no state, and callers learn nothing of success or failure.
 */
using System;
using System.Threading;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.Wechat;
using Ixdenex.MiddleWare.Service.OtherUtility;

// ReSharper disable InconsistentNaming
namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// MiddleWare 的摘要说明
    /// </summary>
    public partial class MiddleWareBase : IMiddleWare
    {
        #region 电子券使用通知
        /// <summary>
        /// 电子券使用通知-第三方支付
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="dzqNo"></param>
        public void CouponNoticeForUseCoupon(string branchNo, string dzqNo)
        {
            // Errors from the notice are swallowed inside the work item because nothing waits on
            // it to receive them.
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    QuaviNixHelper.UseCouponNotice(branchNo, dzqNo);
                }
                catch
                {
                    //ignore
                }
            });
        }
        #endregion


        #region 上传销售流水
        /// <summary>
        /// 上传销售流水
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="posID"></param>
        /// <param name="payInfo"></param>
        public void UploadSaleFlowNoByPayFlow(string branchNo, string posID, NoCashierStorePayFlowInfo payInfo)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                // bIsRun drives the loop, and bWritten records that the sale flow write was
                // reached, so a failure after it is not retried. iIndex counts waits for both the
                // matched-description path and the exception path.
                bool bIsRun = true;
                bool bWritten = false;
                int iIndex = 0;
                while (bIsRun)
                {
                    try
                    {
                        // Queries by flow number with an empty first argument. A null result would
                        // throw on model.Desc and be handled in the catch below as one retry.
                        var model = Wechat1QueryOrder("", payInfo.FlowNo);
                        if (model.Desc != null && model.Desc.Contains("超时未支付"))
                        {
                            //商户订单没生成完成 继续轮询
                            bIsRun = true;
                            iIndex++;
                            // Each of the first 40 matches waits 10 seconds, so polling gives up
                            // on the 41st, after about 400 seconds, without writing anything.
                            if (iIndex <= 40)
                            {
                                Thread.Sleep(TimeSpan.FromSeconds(10));
                                continue;
                            }
                            bIsRun = false;
                            return;
                        }
                        switch (model.State)
                        {
                            case 1:
                            case 5:
                                bIsRun = false;
                                bWritten = true;
                                NoCashierStoreHelper.WritePaySaleFlow(payInfo);
                                break;
                            // States 2 and 4 re-query every 5 seconds and do not advance iIndex,
                            // so the 40-try limit does not bound them.
                            case 2:
                            case 4:
                                bIsRun = true;
                                Thread.Sleep(TimeSpan.FromSeconds(5));
                                break;
                            // These states end polling without writing the sale flow.
                            case -1:
                            case 0:
                            case 3:
                            case 99:
                                bIsRun = false;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception is logged; one from writing the sale flow ends polling for
                        // this payment, others are retried within the same retry limit.
                        GlobalHelper.Logger.SaveLog("MiddleWareBase", "上传销售流水出错:" + ex.ToString());
                        iIndex++;
                        // Example: with bWritten false and iIndex now 3, the loop continues after
                        // a 10-second pause. Once iIndex reaches 41, it stops.
                        bIsRun = !bWritten && iIndex <= 40;
                        if (bIsRun)
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(10));
                        }
                    }
                }

            });
        }
        #endregion

        #region 出售后自动打印小票加密接口
        /// <summary>
        /// 出售后自动打印小票加密接口
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <param name="par3"></param>
        /// <param name="par4"></param>
        public void SubmitOrderAndPayPrintOrderEncrypt(string par1, string par2, string par3, string par4)
        {
            ThreadPool.QueueUserWorkItem(delegate (object state)
            {
                // Arguments are forwarded unchanged, and the caller never receives the print
                // result.
                SubmitOrderAndPayHelper.PrintOrder2(par1, par2, par3, par4);
            });
        }
        #endregion
    }
}
