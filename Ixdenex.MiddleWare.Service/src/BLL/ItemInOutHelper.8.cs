namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class ItemInOutHelper
    {
    }
}
