using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Image
{
    /// <summary>
    /// Base request for a shop QR code. Width defaults to 430.
    /// </summary>
    public class CreateQRCodeRequest
    {
        /// <summary>
        /// 商家门店号，二维码是所属于门店，不属于商家，商家从门店的信息获取。
        /// </summary>
        public string ShopNo { get; set; }

        /// <summary>
        /// 扫描后页面（小程序"page/component/pages/index/index",公众号"http://m.amap.com/"）
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 二维码的宽度
        /// </summary>
        public int Width { get; set; } = 430;
    }

    /// <summary>
    /// 开闸码
    /// </summary>
    public class CreateOpenDoorQRCodeRequest : CreateQRCodeRequest
    {
        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceNo { get; set; } = string.Empty;
        /// <summary>
        /// 门编号
        /// </summary>
        public string DoorNo { get; set; } = string.Empty;

        /// <summary>
        /// 开启方式
        /// </summary>
        public OpenWay? OpenWay { get; set; }
    }

    /// <summary>
    /// 会员推荐码
    /// </summary>
    public class CreateShareQRCodeRequest : CreateQRCodeRequest
    {
        /// <summary>
        /// 分享Id
        /// </summary>
        public string ShareId { get; set; }
    }

    /// <summary>
    /// 顾客登记码
    /// </summary>
    public class CreatePurchaseRegisterQRCodeRequest
    {
        /// <summary>
        /// 扫描后页面（小程序"page/component/pages/index/index",公众号"http://m.amap.com/"）
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// Phone number passed with the registration code.
        /// </summary>
        public string PhoneNo { get; set; }

        /// <summary>
        /// 二维码的宽度
        /// </summary>
        public int Width { get; set; } = 430;
    }

    /// <summary>
    /// 餐桌二维码
    /// </summary>
    public class CreateMealTableQRCodeRequest : CreateQRCodeRequest
    {
        /// <summary>
        /// 餐桌编号
        /// </summary>
        public string TableNo { get; set; } = string.Empty;
    }

    /// <summary>
    /// 门店分类二维码
    /// </summary>
    public class CreateShopClassQRCodeRequest : CreateQRCodeRequest
    {
        /// <summary>
        /// 分类编号
        /// </summary> 
        /// <remarks>
        /// 门店分类，填写此编号扫码跳转进相应分类。
        /// </remarks>
        public string ClassNo { get; set; } = string.Empty;
    }
}
