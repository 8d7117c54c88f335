namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 下拉选项：Label 显示，Value 取值（查询以 "as Label"/"as Value" 填入）。
    /// </summary>
    public class SelectOptionItem
    {
        public string Label { get; set; }
        public string Value { get; set; }
        public int Sort { get; set; }
    }
}
