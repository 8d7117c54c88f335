/*
 * Queries the ba_unit table through DataService.GetDataForSql without filter arguments, names the
 * DataTable when the query succeeds, and returns the result wrapper serialized as JSON;
 * RequestName gives the display name.
 */
namespace ObmeNia.Service.Request
{
    using Globals;
    using Newtonsoft.Json;
    using System.Data;
    using ObmeNia.Service.Utility;

    public class ba_unit_request : base_request,InterFace.IRequest
    {
        public string Execute()
        {
            Globals.Result.TigerResult<DataTable> result = DataService.GetDataForSql<DataTable>(dbHelper,"ba_unit");
            if (result.Result)
            {
                result.Data.TableName ="ba_unit";
            }
            return JsonConvert.SerializeObject(result);
        }

        public string RequestName()
        {
            return "单位";
        }
    }
}
