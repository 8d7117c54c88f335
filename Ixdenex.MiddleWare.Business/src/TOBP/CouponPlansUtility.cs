/*
 * Wraps a remote coupon-plan service for one coupon type. The constructor fixes the controller
 * segment of every URL. Each call method serializes its arguments to JSON, posts them to base
 * URL/controller/action through HttpHelper with the shared APIConnectionUtility cookie, and
 * deserializes the reply into an AjaxResult. A thrown request error, an empty reply or an
 * unparseable reply each becomes a failed AjaxResult instead of an exception. BuildUpdateReqeust
 * makes no call: it diffs two plans locally into a sparse request of the shape UpdatePlan sends.
 * No field changes after construction, so one instance serves every call for its coupon type.
 */
using System;
using System.Linq;
using System.Text;
using Dapper;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Business.TOBP
{
    public class CouponPlansUtility
    {
        /// <summary>
        /// Set only in the constructor; it is the path segment between the base URL and the action.
        /// For Alipay, AddPlan posts to "{base}/AlipayCouponPlans/AddPlan".
        /// </summary>
        private string ControllerName;
        public TOBPCouponType CouponType { get; private set; }
        public CouponPlansUtility(TOBPCouponType couponType)
        {
            CouponType = couponType;
            switch (couponType)
            {
                case TOBPCouponType.Douyin:
                    ControllerName = "DouyinCouponPlans";
                    break;
                case TOBPCouponType.Alipay:
                    ControllerName = "AlipayCouponPlans";
                    break;
                case TOBPCouponType.Kuaishou:
                    ControllerName = "KuaishouCouponPlans";
                    break;
                default:
                    // Any TOBPCouponType other than the three listed throws here, so an instance
                    // only ever exists with a known ControllerName.
                    throw new NotImplementedException();
            }

        }
        /// <summary>
        /// 生成参与活动更新请求请求
        /// </summary>
        /// <param name="source"></param>
        /// <param name="updated"></param>
        /// <returns></returns>
        public CouponItemsPlanUpdateRequest BuildUpdateReqeust(coupon_items_plan source, coupon_items_plan updated)
        {
            // This is a reference comparison. Passing the same object twice, or null twice, means
            // nothing can differ, so no request is built.
            if (source == updated)
                return null;
            // Each field stays null unless source and updated differ, so the request carries only
            // changed values. Null means the field is not part of the update.
            string name = null;
            if (source.name != updated.name)
                name = updated.name;
            bool? status = null;
            if (source.status != updated.status)
                status = updated.status;

            CouponItemPlanType? type = null;
            if (source.type != updated.type)
                type = updated.type;

            decimal? x_qty = null;
            if (source.x_qty != updated.x_qty)
                x_qty = updated.x_qty;

            string xofn_items = null;
            // A reference check comes first, then an element-by-element SequenceEqual using the
            // element type's default equality. Two distinct arrays holding [A,B] count as
            // unchanged, while [A,B] against [B,A] counts as changed because order matters.
            if (source.XOfNItems != updated.XOfNItems)
                if (!source.XOfNItems.SequenceEqual(updated.XOfNItems))
                {
                    // ApplyItemsToJson runs on updated before xofn_items is read. The request
                    // takes the string field, not the item list.
                    updated.ApplyItemsToJson();
                    xofn_items = updated.xofn_items;
                }

            string combined_items = null;
            if (source.CombineItems != updated.CombineItems)
                if (!source.CombineItems.SequenceEqual(updated.CombineItems))
                {
                    // If both lists changed, ApplyItemsToJson runs a second time on the same
                    // object before combined_items is read.
                    updated.ApplyItemsToJson();
                    combined_items = updated.combined_items;
                }

            // A caller gets null both when the two plans are the same object and when no field
            // differs. Either way there is nothing to send.
            if (name == null && !status.HasValue && !type.HasValue && !x_qty.HasValue
                && xofn_items == null && combined_items == null)
                return null;

            // serial_no and code always come from source, never from updated, so a new value for
            // either on updated is not carried by this request.
            return new CouponItemsPlanUpdateRequest()
            {
                serial_no = source.serial_no,
                code = source.code,
                name = name,
                status = status,
                type = type,
                x_qty = x_qty,
                xofn_items = xofn_items,
                combined_items = combined_items
            };

        }
        /// <summary>
        /// 删除活动计划
        /// </summary>
        /// <param name="serial_no"></param>
        /// <param name="planCode"></param>
        /// <returns></returns>
        public AjaxResult DeletePlan(string serial_no, string planCode)
        {
            // Used only to prefix the failure messages built below.
            string actionName = "抖音码通活动计划移除";
            //构造序列化提交内容
            string payoutString = JsonConvert.SerializeObject(new { serial_no, planCode });
            //发起请求
            string targetUrl = string.Format("{0}/{1}/DeletePlan", APIConnectionUtility.ConnectionBaseString, ControllerName);
            string responseStr = null;
            try
            {
                responseStr = HttpHelper.PostWebRequest(targetUrl, payoutString, Encoding.UTF8, true,
                    APIConnectionUtility.Cookie);
            }
            catch (Exception ex)
            {
                // A thrown request error becomes a failed result whose message includes the
                // exception text, so the caller never sees the exception.
                return AjaxResult.CreateFaild(string.Format("{0}网络请求异常,原因:{1}", actionName, ex.Message));
            }
            // Both a null reply and an empty reply count as no result.
            if (string.IsNullOrEmpty(responseStr))
                return AjaxResult.CreateFaild(string.Format("{0}没有返回结果！", actionName));
            try
            {
                // The service's own AjaxResult is returned as parsed, including any failure it
                // reports itself.
                return JsonConvert.DeserializeObject<AjaxResult>(responseStr);
            }
            catch (Exception ex)
            {
                // A reply that is not a valid AjaxResult also becomes a failed result. The message
                // carries the parse exception's text.
                return AjaxResult.CreateFaild(string.Format(@"{0}没有正常返回结果，原始返回结果:{1}", actionName, ex.Message));
            }
        }
        /// <summary>
        /// 添加抖音平台活动（中台->平台）
        /// </summary>
        /// <param name="plan"></param>
        /// <returns></returns>
        public AjaxResult<coupon_items_plan> AddPlan(coupon_items_plan plan)
        {
            string actionName = "活动计划添加";
            //构造序列化提交内容
            string payoutString = JsonConvert.SerializeObject(new { plan });
            //发起请求
            string targetUrl = string.Format("{0}/{1}/AddPlan", APIConnectionUtility.ConnectionBaseString, ControllerName);
            string responseStr = null;
            try
            {
                responseStr = HttpHelper.PostWebRequest(targetUrl, payoutString, Encoding.UTF8, true,
                    APIConnectionUtility.Cookie);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<coupon_items_plan>(string.Format("{0}网络请求异常,原因:{1}", actionName, ex.Message));
            }
            if (string.IsNullOrEmpty(responseStr))
                return AjaxResult.CreateFaild<coupon_items_plan>(string.Format("{0}没有返回结果！", actionName));
            try
            {
                // On success the Data of the result is the plan as the service returns it, which
                // may differ from the plan that was sent.
                return JsonConvert.DeserializeObject<AjaxResult<coupon_items_plan>>(responseStr);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<coupon_items_plan>(string.Format(@"{0}没有正常返回结果，原始返回结果:{1}",
                     actionName, ex.Message));
            }
        }
        /// <summary>
        /// 更新活动计划（中台->平台）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public AjaxResult<coupon_items_plan> UpdatePlan(CouponItemsPlanUpdateRequest request)
        {
            string actionName = "活动计划更新";
            //构造序列化提交内容
            string payoutString = JsonConvert.SerializeObject(request);
            //发起请求
            string targetUrl = string.Format("{0}/{1}/UpdatePlan", APIConnectionUtility.ConnectionBaseString, ControllerName);
            string responseStr = null;
            try
            {
                responseStr = HttpHelper.PostWebRequest(targetUrl, payoutString, Encoding.UTF8, true,
                    APIConnectionUtility.Cookie);
            }
            catch (Exception ex)
            {
                // Failure handling matches DeletePlan, except that the failed result is typed for
                // coupon_items_plan.
                return AjaxResult.CreateFaild<coupon_items_plan>(string.Format("{0}网络请求异常,原因:{1}", actionName, ex.Message));
            }
            if (string.IsNullOrEmpty(responseStr))
                return AjaxResult.CreateFaild<coupon_items_plan>(string.Format("{0}没有返回结果！", actionName));
            try
            {
                return JsonConvert.DeserializeObject<AjaxResult<coupon_items_plan>>(responseStr);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<coupon_items_plan>(string.Format(@"{0}没有正常返回结果，原始返回结果:{1}", actionName, ex.Message));
            }
        }
        /// <summary>
        /// 计划列表（服务端->中台）
        /// </summary>
        /// <param name="serial_no"></param>
        /// <returns></returns>
        public AjaxResult<CouponItemsPlanResponse> GetAllItemPlans(string serial_no, string shop_id)
        {
            string actionName = "活动计划获取";
            //构造序列化提交内容
            string payoutString = JsonConvert.SerializeObject(new { serial_no, shop_id });
            //发起请求
            string targetUrl = string.Format("{0}/{1}/GetAllItemPlans", APIConnectionUtility.ConnectionBaseString, ControllerName);
            string responseStr = null;
            try
            {
                responseStr = HttpHelper.PostWebRequest(targetUrl, payoutString, Encoding.UTF8, true,
                    APIConnectionUtility.Cookie);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<CouponItemsPlanResponse>(string.Format("{0}网络请求异常,原因:{1}", actionName, ex.Message));
            }
            if (string.IsNullOrEmpty(responseStr))
                return AjaxResult.CreateFaild<CouponItemsPlanResponse>(string.Format("{0}没有返回结果！", actionName));
            try
            {
                // The whole reply is parsed as a single CouponItemsPlanResponse rather than as an
                // array of plans.
                return JsonConvert.DeserializeObject<AjaxResult<CouponItemsPlanResponse>> (responseStr);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<CouponItemsPlanResponse>(string.Format(@"{0}没有正常返回结果，原始返回结果:{1}", actionName, ex.Message));
            }
        }
        /// <summary>
        /// 计划列表（服务端->中台）
        /// </summary>
        /// <param name="serial_no"></param>
        /// <returns></returns>
        public AjaxResult<coupon_items_plan[]> GetItemPlans(string serial_no, string shop_id, string[] codesArray)
        {
            string actionName = "获取优惠券活动方案";
            //构造序列化提交内容
            string payoutString = JsonConvert.SerializeObject(new { serial_no, shop_id, codesArray });
            //发起请求
            string targetUrl = string.Format("{0}/{1}/GetItemPlans", APIConnectionUtility.ConnectionBaseString, ControllerName);
            string responseStr = null;
            try
            {
                responseStr = HttpHelper.PostWebRequest(targetUrl, payoutString, Encoding.UTF8, true,
                    APIConnectionUtility.Cookie);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild<coupon_items_plan[]>(string.Format("{0}网络请求异常,原因:{1}", actionName, ex.Message));
            }
            if (string.IsNullOrEmpty(responseStr))
                return AjaxResult.CreateFaild<coupon_items_plan[]>(string.Format("{0}没有返回结果！", actionName));
            try
            {
                // The reply is read as an array of plans; the plan list (GetAllItemPlans) has an
                // endpoint of its own.
                return JsonConvert.DeserializeObject<AjaxResult<coupon_items_plan[]>>(responseStr);
            }
            catch (Exception ex)
            {
                // Failure handling matches the other calls, typed for an array of plans.
                return AjaxResult.CreateFaild<coupon_items_plan[]>(string.Format(@"{0}没有正常返回结果，原始返回结果:{1}", actionName, ex.Message));
            }
        }
        public AjaxResult SharePlansFromHeadquater(CouponSharePlanRequest request)
        {
            string actionName = "抖音码通活动计划拉取";
            //构造序列化提交内容
            string payoutString = JsonConvert.SerializeObject(request);
            //发起请求
            string targetUrl = string.Format("{0}/{1}/SharePlansFromHeadquater", APIConnectionUtility.ConnectionBaseString, ControllerName);
            string responseStr = null;
            try
            {
                responseStr = HttpHelper.PostWebRequest(targetUrl, payoutString, Encoding.UTF8, true,
                    APIConnectionUtility.Cookie);
            }
            catch (Exception ex)
            {
                return AjaxResult.CreateFaild(string.Format("{0}网络请求异常,原因:{1}", actionName, ex.Message));
            }
            if (string.IsNullOrEmpty(responseStr))
                return AjaxResult.CreateFaild(string.Format("{0}没有返回结果！", actionName));
            try
            {
                // Only success and message are returned here; there is no typed data, unlike
                // AddPlan or GetItemPlans.
                return JsonConvert.DeserializeObject<AjaxResult>(responseStr);
            }
            catch (Exception ex)
            {
                // A reply that cannot be parsed is reported as a failure, in the same way as in
                // the other call methods.
                return AjaxResult.CreateFaild(string.Format(@"{0}没有正常返回结果，原始返回结果:{1}", actionName, ex.Message));
            }

        }

    }
}
