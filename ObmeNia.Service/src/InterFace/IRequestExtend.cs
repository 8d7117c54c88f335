using Globals.Result;
using ObmeNia.Service.Models;

namespace ObmeNia.Service.InterFace
{
    /// <summary>
    /// A request whose answer is binary (ClientService.ExecuteExtend).
    /// </summary>
    public interface IRequestExtend
    {
        TigerResult<connection> SetDbHelper();

        byte[] Execute();
    }
}
