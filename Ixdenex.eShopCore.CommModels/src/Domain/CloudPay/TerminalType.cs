namespace Ixdenex.eShopCore.CommModels.Domain.CloudPay
{
    /// <summary>
    /// Values mirror SubmitDeviceType as 0, 1, 2 and 9; the byte base keeps every value within 0 to
    /// 255.
    /// </summary>
    public enum TerminalType : byte
    {
        /// <summary>
        /// pos端
        /// </summary>
        Pos=0,
        /// <summary>
        /// backend端
        /// </summary>
        Backend=1,
        /// <summary>
        /// terminal端
        /// </summary>
        FacePayTerminal=2,
        /// <summary>
        /// webserver
        /// </summary>
        Jsapi=9
    }
}
