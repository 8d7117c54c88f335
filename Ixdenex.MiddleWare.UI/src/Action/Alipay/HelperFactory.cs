namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Hands the Alipay screens the one AlipayHelper, creating it on first use.
    /// </summary>
    internal static class HelperFactory
    {
        public static object CreateAlipayInstance()
        {
            if (AlipayHelper._AlipayHelper == null)
            {
                AlipayHelper.Reload();
            }
            return AlipayHelper._AlipayHelper;
        }
    }
}
