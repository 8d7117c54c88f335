using System.Web;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class SaveCardHelper
    {
    }
}
