/*
 * Value-type result envelope: a default instance has Succed false and Data and Message null, and
 * assigning it copies all three.
 */
namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 这是下床直接给前台处理的JSON数据，不要封装任何其他对象
    /// </summary>
    public struct MsfxAjaxResult
    {
        public bool Succed
        {
            get;
            set;
        }

        public object Data
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }
    }
}
