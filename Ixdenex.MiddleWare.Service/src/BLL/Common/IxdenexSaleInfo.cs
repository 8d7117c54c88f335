using System;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The card sale-flow queries of the 2015-04-10 card report (SaveCardHelper). Their callers
    /// don't show the SQL they build: each fails with NotSupportedException naming itself, which the
    /// callers catch and log.
    /// </summary>
    public static class IxdenexSaleInfo
    {
        public static string GetCardSaleFlowOf20150410_Sends(object startDate, object endDate)
        {
            throw new NotSupportedException("IxdenexSaleInfo.GetCardSaleFlowOf20150410_Sends");
        }

        public static string GetCardSaleFlowOf20150410_SettingUp(object startDate, object endDate)
        {
            throw new NotSupportedException("IxdenexSaleInfo.GetCardSaleFlowOf20150410_SettingUp");
        }

        public static string GetCardSaleFlowOf20150410(string cardID, string startDate, string endDate)
        {
            throw new NotSupportedException("IxdenexSaleInfo.GetCardSaleFlowOf20150410");
        }

        public static string GetCardSaleFlowOf20150410_NS(string cardID, string startDate, string endDate)
        {
            throw new NotSupportedException("IxdenexSaleInfo.GetCardSaleFlowOf20150410_NS");
        }
    }
}
