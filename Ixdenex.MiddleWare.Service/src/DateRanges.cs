using System;

namespace Ixdenex.MiddleWare.Service
{
    // The OMC reports' periods (ObmeNiaService.CalcDateRnage: Yesterday, Today, ThisWeek, ThisMonth,
    // LastMonth), each from a day's date.
    // The end is the period's last day, which DateRange takes to the end of that day.

    public class Yesterday : DateRange
    {
        public Yesterday(DateTime date) : base(date.Date.AddDays(-1), date.Date.AddDays(-1)) { }
    }

    public class Today : DateRange
    {
        public Today(DateTime date) : base(date.Date, date.Date) { }
    }

    /// <summary>From the Monday of the date's week to the date.</summary>
    public class ThisWeek : DateRange
    {
        public ThisWeek(DateTime date) : base(date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7)), date.Date) { }
    }

    public class ThisMonth : DateRange
    {
        public ThisMonth(DateTime date) : base(new DateTime(date.Year, date.Month, 1), date.Date) { }
    }

    public class LastMonth : DateRange
    {
        public LastMonth(DateTime date) : base(new DateTime(date.Year, date.Month, 1).AddMonths(-1), new DateTime(date.Year, date.Month, 1).AddDays(-1)) { }
    }

    /// <summary>
    /// The identity the OMC screens send with their report requests: this machine's print, the
    /// MD5 of its name (upper-case hex), which the OMC program beside the middleware computes alike.
    /// </summary>
    public static class Thumbprint
    {
        public static string ThumbPrint()
        {
            return Ixdenex.Global.HashHelper.CalculateMD5Hash_32(Environment.MachineName.ToUpperInvariant()).ToUpperInvariant();
        }
    }
}

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The reply of the app requests (ObmeNiaService.AppExecute, and the app login it reads back):
    /// flag, code, message, value and the login's parameter text.
    /// </summary>
    public class TigerResult
    {
        public bool RtnFlag { get; set; }
        public int RtnCode { get; set; }
        public string RtnMsg { get; set; }
        public object RtnValue { get; set; }
        public string Param { get; set; }
    }
}
