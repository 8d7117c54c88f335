using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    public partial class TOBPBranchInfo
    {
        /// <summary>The bound JD store's name as the window's JingDong settings screen
        /// (JingDongConfig) may type it beside shop_id; no store table keeps it, so a loaded branch
        /// has none. Neither serialized nor shown as a grid column.</summary>
        [IgnoreDataMember, Browsable(false)]
        public string OriginBranchName { get; set; }
    }
}
