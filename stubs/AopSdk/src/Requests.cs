// Stand-in for the Alipay SDK requests (Aop.Api.Request) that the middleware service and its
// window send: each names its gateway method and carries biz_content.
using System.Collections.Generic;
using Aop.Api.Response;
using Aop.Api.Util;

namespace Aop.Api.Request
{
    /// <summary>
    /// Unlike the SDK's request classes, which can also carry a BizModel object, a notify or return
    /// URL and terminal fields, these send only BizContent as biz_content.
    /// </summary>
    public class AlipayTradePayRequest : AopRequest<AlipayTradePayResponse>
    {
        public override string GetApiName() { return "alipay.trade.pay"; }
    }

    public class ZolozAuthenticationCustomerSmilepayInitializeRequest : AopRequest<ZolozAuthenticationCustomerSmilepayInitializeResponse>
    {
        public override string GetApiName() { return "zoloz.authentication.customer.smilepay.initialize"; }
    }

    public class AlipayTradePrecreateRequest : AopRequest<AlipayTradePrecreateResponse>
    {
        public override string GetApiName() { return "alipay.trade.precreate"; }
    }

    public class AlipayTradeCancelRequest : AopRequest<AlipayTradeCancelResponse>
    {
        public override string GetApiName() { return "alipay.trade.cancel"; }
    }

    public class AlipayTradeQueryRequest : AopRequest<AlipayTradeQueryResponse>
    {
        public override string GetApiName() { return "alipay.trade.query"; }
    }

    public class AlipayTradeRefundRequest : AopRequest<AlipayTradeRefundResponse>
    {
        public override string GetApiName() { return "alipay.trade.refund"; }
    }

    public class AlipayTradeFastpayRefundQueryRequest : AopRequest<AlipayTradeFastpayRefundQueryResponse>
    {
        public override string GetApiName() { return "alipay.trade.fastpay.refund.query"; }
    }

    public class AlipayOfflineMarketApplyorderBatchqueryRequest : AopRequest<AlipayOfflineMarketApplyorderBatchqueryResponse>
    {
        public override string GetApiName() { return "alipay.offline.market.applyorder.batchquery"; }
    }

    public class AlipayOfflineMarketShopBatchqueryRequest : AopRequest<AlipayOfflineMarketShopBatchqueryResponse>
    {
        public override string GetApiName() { return "alipay.offline.market.shop.batchquery"; }
    }

    public class AlipayOfflineMarketShopCreateRequest : AopRequest<AlipayOfflineMarketShopCreateResponse>
    {
        public override string GetApiName() { return "alipay.offline.market.shop.create"; }
    }

    public class AlipayOfflineMarketShopModifyRequest : AopRequest<AlipayOfflineMarketShopModifyResponse>
    {
        public override string GetApiName() { return "alipay.offline.market.shop.modify"; }
    }

    public class AlipayOfflineMarketShopQuerydetailRequest : AopRequest<AlipayOfflineMarketShopQuerydetailResponse>
    {
        public override string GetApiName() { return "alipay.offline.market.shop.querydetail"; }
    }

    /// <summary>Uploads one image; sent as multipart (image_type, image_name, image_content).</summary>
    public class AlipayOfflineMaterialImageUploadRequest : AopRequest<AlipayOfflineMaterialImageUploadResponse>
    {
        public string ImageType { get; set; }
        public string ImageName { get; set; }
        public FileItem ImageContent { get; set; }

        public override string GetApiName() { return "alipay.offline.material.image.upload"; }

        public override IDictionary<string, string> GetParameters()
        {
            var p = base.GetParameters();
            p["image_type"] = ImageType;
            p["image_name"] = ImageName;
            return p;
        }

        public override IDictionary<string, FileItem> GetFileParameters()
        {
            var f = new Dictionary<string, FileItem>();
            if (ImageContent != null)
                f["image_content"] = ImageContent;
            return f;
        }
    }
}
