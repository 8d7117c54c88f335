namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// One branch row of FrmBranchDownData: whether the branch takes the function's data.
    /// </summary>
    public class OpenToolBranchDownDataInfo
    {
        public string BranchNo { get; set; }
        public string Type { get; set; }
        public string IsDown { get; set; }
    }
}
