using Globals.Result;
using ObmeNia.Service.Models;

namespace ObmeNia.Service.InterFace
{
    /// <summary>
    /// A request that ClientService builds by name from ObmeNia.Service.Request, fills from the
    /// caller's JSON, joins to its database and executes; Execute returns the JSON answer.
    /// </summary>
    public interface IRequest
    {
        TigerResult<connection> SetDbHelper();

        string Execute();

        string RequestName();
    }
}
