/*
 * Base contract that gives each service a database connection, and a price service that builds on
 * it.
 */
using System.Data;
using TelroVo.Service.Models;

namespace TelroVo.Service.Services
{
    public interface IBaseService
    {
        IDbConnection GetDBChannel();
    }

    public interface ICalcPriceService : IBaseService
    {
        ExecuteResp<CalcPriceResponse> GetItemPrice(CalcPriceRequest request);
    }
}
