namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// One branch row of FrmBranchDownData: whether the branch takes the function's data.
    /// </summary>
    public class OpenToolBranchDownDataInfo
    {
        public string BranchNo { get; set; }
        public string BranchName { get; set; }
        public OpenToolType Type { get; set; }
        public bool IsDown { get; set; }
    }
}
