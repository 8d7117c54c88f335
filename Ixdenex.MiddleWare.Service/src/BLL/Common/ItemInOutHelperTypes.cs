namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The worker that ItemInOutHelper.GetVIPInfoOfFile starts on its own thread: it builds the
    /// day's member file through ItemInOutHelper.ExportDataIntoDBF, which sets FileByte and clears
    /// IsCreateFile when done.
    /// </summary>
    public class hy
    {
        public string operDate;

        public void cad()
        {
            ItemInOutHelper.ExportDataIntoDBF(operDate);
        }
    }

    /// <summary>
    /// Settings that ItemInOutHelper.CheckItemWeight reads by key and group
    /// (GetValue("python_cal", "w82scale")): the program's appSettings entry of that key, null
    /// when unset (read as 0).
    /// </summary>
    public static class U82ConfigHelper
    {
        public static string GetValue(string key, string group)
        {
            return System.Configuration.ConfigurationManager.AppSettings[key];
        }
    }

    /// <summary>
    /// The company code that opens an out-stock split order number (ItemInOutHelper
    /// .GetOutStockSplitOrderNo). Its body is not part of this source and its caller doesn't show
    /// where the code is kept: it fails with NotSupportedException naming itself.
    /// </summary>
    public static class W82AppParamHandler
    {
        public static string GetCoCode(System.Data.IDbTransaction tran, Tiger.Utility.DbAccess.DbExecutor dbs)
        {
            throw new System.NotSupportedException("W82AppParamHandler.GetCoCode");
        }
    }
}
