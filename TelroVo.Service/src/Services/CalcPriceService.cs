/*
 * Registered with ServiceLocator under ICalcPriceService; GetItemPrice returns a success
 * ExecuteResp wrapping a new CalcPriceResponse with no properties set.
 */
using System.Security.Cryptography;
using TelroVo.Service.Attributes;
using TelroVo.Service.Models;

namespace TelroVo.Service.Services
{
    [ServiceInstance(typeof(ICalcPriceService))]
    public class CalcPriceService : BaseService, ICalcPriceService
    {
        public ExecuteResp<CalcPriceResponse> GetItemPrice(CalcPriceRequest request)
        {
            return ExecuteResp.CreateSucced<CalcPriceResponse>(new CalcPriceResponse { 
            
            });
        }
    }
}
