/*
 * Looks up VIP records in t_vip whose number, name or either contact matches a search text, and
 * returns the rows as JSON. The text is placed into the SQL after its single quotes are doubled.
 */
using System;
using System.Data;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Request;
using ObmeNia.Service.Tool;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class pos_vip_query_request : base_request,IRequest
    {
        public string search { get; set; }

        public string Execute()
        {

            // An empty search becomes "%", which turns every pattern into "%%" and so matches
            // every row whose column isn't null.
            if(string.IsNullOrEmpty(search)){
                search = "%";
            }
            // Number and contact match from the start, while name matches anywhere in the text.
            string sql = string.Format(@"
            
                select vip_no carno,vip_no,name,bg_date,
                       num,contact,contact2,email,address,data_from,created_user
                from t_vip
                where (vip_no like '{0}%' or name like '%{0}%' or contact like '{0}%'or contact2 like '{0}%')

            ", search.Replace("'", "''"));

            return JsonConvert.SerializeObject(DataService.GetDataForSql<DataTable>(dbHelper, sql));
        }

        public string RequestName()
        {
            return @"pos_vip_query";
        }
    }
}
