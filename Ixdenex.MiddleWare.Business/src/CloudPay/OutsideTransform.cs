using Tiger.Utility;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// Carries everything needed to move offline pay settings to the cloud for one register,
    /// including the branch list and the target area.
    /// </summary>
    public class TransformRequest
    {
        public OfflinePayConfig Config { get; set; }

        public SearchableMerchant[] SearchableMerchants { get; set; }

        /// <summary>
        /// 物理机类型
        /// </summary>
        public ProductType SystemType { get; set; }

        /// <summary>
        /// 是否为总部收银机
        /// </summary>
        public bool IsHeadquarter { get; set; }

        /// <summary>
        ///当前门店编号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 当前收银机序列号
        /// </summary>
        public string ProductSerialNo { get; set; }

        /// <summary>
        /// 总部收银机序列号
        /// </summary>
        public string HeadquarterSerialNo { get; set; }

        /// <summary>
        /// Branch details with coordinates; latitude and longitude are kept as strings, so they are
        /// not parsed or range-checked here.
        /// </summary>
        public BranchInfo[] Branches { get; set; }

        public bool IsChainVersion { get; set; }

        public string AreaId { get; set; }
    }

    /// <summary>
    /// A subset of TransformRequest's identity fields plus AreaId, used when only the service area
    /// changes.
    /// </summary>
    public class CloudpaySwitchAreaRequest
    {
        /// <summary>
        /// 是否为总部收银机
        /// </summary>
        public bool IsHeadquarter { get; set; }

        /// <summary>
        ///当前门店编号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 当前收银机序列号
        /// </summary>
        public string ProductSerialNo { get; set; }

        /// <summary>
        /// 总部收银机序列号
        /// </summary>
        public string HeadquarterSerialNo { get; set; }

        public string AreaId { get; set; }
    }

    public class BranchInfo
    {
        public string BranchNo { get; set; }

        public string BranchName { get; set; }

        public string Latitude { get; set; }

        public string Longitude { get; set; }
    }

    /// <summary>
    /// Value type: a default instance has Succed false, Result default and ErrMsg null, so an
    /// uninitialized result reads as a failure with no message.
    /// </summary>
    public struct CloudPayActionResult<T>
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Succed { get; set; }

        /// <summary>
        /// 执行结果
        /// </summary>
        public T Result { get; set; }

        /// <summary>
        /// 如过失败则这里会有错误信息
        /// </summary>
        public string ErrMsg { get; set; }

        /// <summary>
        /// 创建失败
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static CloudPayActionResult<T> CreateError(string errMsg)
        {
            // Result is left at default(T), so callers must check Succed before reading it.
            return new CloudPayActionResult<T> { Succed = false, ErrMsg = errMsg };
        }

        /// <summary>
        /// 创建成功
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static CloudPayActionResult<T> CreateSucced(T value)
        {
            // ErrMsg stays null on success; only the failure path fills it.
            return new CloudPayActionResult<T> { Succed = true, Result = value };
        }
    }

    public class LeshuaBranchMerchant
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MchNo { get; set; }

        /// <summary>
        /// 刷脸付商户号
        /// </summary>
        public string FacePayMchNo { get; set; }
    }

    public class WechatBranchMerchant
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MchNo { get; set; }

        /// <summary>
        /// 刷脸付商户号
        /// </summary>
        public string FacePayMchNo { get; set; }
    }

    /// <summary>
    /// Unlike the other channels, Alipay branches are keyed by Pid and carry an authorization token
    /// instead of a face-pay merchant number.
    /// </summary>
    public class AlipayBranchMerchant
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string Pid { get; set; }

        /// <summary>
        /// 授权令牌
        /// </summary>
        public string Token { get; set; }
    }

    /// <summary>
    /// BranchConfigs may be null or empty; each entry is matched to a branch by BranchNo.
    /// </summary>
    public class LeshuaTigerPayConfig
    {
        /// <summary>
        /// 是否上传商户通道配置
        /// </summary>
        public bool UploadItems { get; set; }

        /// <summary>
        /// 分店配置
        /// </summary>
        public LeshuaBranchMerchant[] BranchConfigs { get; set; }
    }
}
