/*
 * Queries res_info_list for one text line joining resource name, model, factory name and factory
 * model, and returns the scalar result serialized as JSON under the request name print_macaddress.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
public class print_macaddress_request : base_request, ObmeNia.Service.InterFace.IRequest
{
		public string Execute()
		{
			// The N prefix keeps the full-width parentheses around the factory name as Unicode
			// literals.
			String sSql = "select   Resource.ResName+' '+Resource.Model +N'（'+dbo.Fun_GetFactoryName(Resource.ResName)+N'）'+ Resource.FactoryModel" +
                " from res_info_list Resource";
            return JsonConvert.SerializeObject(ObmeNia.Service.Utility.DataService.ExecuteScalar(ObmeNia.Service.Utility.ConnectionSetting.OnlineSourceDB, sSql, null));
		}

        public string RequestName()
        {
			return "print_macaddress";
		}
    }
}
