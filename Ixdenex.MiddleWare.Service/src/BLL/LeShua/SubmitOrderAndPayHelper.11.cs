namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    public partial class SubmitOrderAndPayHelper
    {
    }
}
