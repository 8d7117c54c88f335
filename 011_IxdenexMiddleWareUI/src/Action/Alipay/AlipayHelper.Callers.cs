namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The names under which the shop creation screen (UCreateShop) calls the helper's own jobs.
    /// </summary>
    internal partial class AlipayHelper
    {
        /// <summary>The shop categories of one level (GetBranchItemType).</summary>
        internal object GetConfigItemType(int typeID, string fName)
        {
            return GetBranchItemType(typeID, fName);
        }

        /// <summary>The shop categories of one level (GetBranchItemType).</summary>
        internal object arccategory(int typeID, string fName)
        {
            return GetBranchItemType(typeID, fName);
        }

        /// <summary>Keeps the shops just submitted, with their images, in the cache (SetAlipayCacheData).</summary>
        internal void UpdateAlipayBranchFlowIDToFile()
        {
            SetAlipayCacheData();
        }
    }
}
