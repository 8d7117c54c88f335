namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// Member of SaveCardHelper that its pieces call and the first commit does not hold, written
    /// from those callers.
    /// </summary>
    public partial class SaveCardHelper
    {
        /// <summary>True for null, DBNull and blank text.</summary>
        private static bool IsBlank(object value)
        {
            return CheckHelper.IsDBNullOrEmpty(value);
        }
    }
}
