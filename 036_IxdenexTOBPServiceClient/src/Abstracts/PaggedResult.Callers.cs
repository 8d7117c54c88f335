using System.Runtime.Serialization;

namespace Ixdenex.TOBPService.Client.Abstracts
{
    /// <summary>
    /// The names the window's JingDong unmatched-items page (011 JingDongConfig) reads the page
    /// by; each hands on to the member of the same job and none is serialized.
    /// </summary>
    public partial class PaggedResult<T>
    {
        [IgnoreDataMember]
        public T[] Records { get { return Data; } set { Data = value; } }
        [IgnoreDataMember]
        public int RecordCount { get { return TotalCount; } set { TotalCount = value; } }
    }
}
