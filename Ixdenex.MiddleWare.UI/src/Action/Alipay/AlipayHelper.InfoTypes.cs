using Aop.Api;
using Aop.Api.Domain;
using Aop.Api.Request;
using Aop.Api.Response;
using System;
using System.Web;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    internal partial class AlipayHelper
    {
    }

    /// <summary>
    /// Plain data holder with no checks: SerialNo, PID and ShopInfo all stay null until a caller
    /// sets them, so readers must handle missing values.
    /// </summary>
    public class AlipayInfos
    {
        /// <summary>
        /// 支付宝流水号
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 设备号
        /// </summary>
        public string PID { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        public AlipayShopInfo ShopInfo { get; set; }
    }

    /// <summary>
    /// One store image's id, name and path, stored unchecked; any of them may be null or empty.
    /// </summary>
    public class AlipayBranchImageInfo
    {
        /// <summary>
        /// 图像ID
        /// </summary>
        public string ImageID { get; set; }
        /// <summary>
        /// 图像名称
        /// </summary>
        public string ImageName { get; set; }
        /// <summary>
        /// 图像路径
        /// </summary>
        public string ImagePath { get; set; }

        // The names the upload (AlipayHelper.ShopCreation.cs) sets the same three values under.
        public string LLBaseImageNo { get { return ImageID; } set { ImageID = value; } }
        public string Image_Name { get { return ImageName; } set { ImageName = value; } }
        public string Image_Path { get { return ImagePath; } set { ImagePath = value; } }
    }
}
