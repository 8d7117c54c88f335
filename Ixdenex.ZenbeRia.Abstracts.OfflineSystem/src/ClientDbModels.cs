namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
    /// <summary> Answer of IClientDb.RequestZbZjjHandler: Data holds the first table as JSON. </summary>
    public class ZjjHandlerResult
    {
        public bool State { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
    }

    /// <summary> 折扣码查询 (CodeType 1: ItemNo is a discount code) </summary>
    public class SelectZKMRequest
    {
        public string ItemNo { get; set; }
        public int CodeType { get; set; }
        public string BranchNo { get; set; }
    }

    public class DsctbarList
    {
        public string DsctbarType { get; set; }
        public string DsctbarName { get; set; }
        public string ItemName { get; set; }
        public string DsctbarFlag { get; set; }
        public decimal DsctRate { get; set; }
        public decimal SalePrice { get; set; }
        public string ItemNo { get; set; }
        public string RealItemNo { get; set; }
        public string Qty { get; set; }
    }

    /// <summary> 打印折扣码 (DsctbarFlag "3": AdjustAmount is the new price) </summary>
    public class PrintZKMRequest
    {
        public string DsctbarFlag { get; set; }
        public decimal AdjustAmount { get; set; }
        public decimal DsctRate { get; set; }
        public string DsctbarType { get; set; }
        public string DsctbarName { get; set; }
        public string SerialNo { get; set; }
        public string BranchNo { get; set; }
        public string ItemNo { get; set; }
        public string RealItemNo { get; set; }
        public string ItemName { get; set; }
        public decimal SalePrice { get; set; }
        public string Qty { get; set; }
        public string PrinterMode { get; set; }
        public int PrintType { get; set; }
    }

    public class DsctbarResult
    {
        public string Imgbase64 { get; set; }
        public ImageCommand ImageCommand { get; set; }
        public string ItemNo { get; set; }
        public string RealItemNo { get; set; }
        public string ZkmCode { get; set; }
    }

    /// <summary> Printer command of a rendered label, base64 ('+' sent as %2B). </summary>
    public class ImageCommand
    {
        public string Base64 { get; set; }
    }
}
