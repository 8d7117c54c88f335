using System;
using Globals.Result;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Checks the branch a client logs in for: Data is the number of branches with that number
    /// (0: the branch is not set up), or -1 when the lookup fails.
    /// </summary>
    public class ba_branch_verify_request : base_request, IRequest
    {
        public string branch_no { get; set; }

        public string Execute()
        {
            return JsonConvert.SerializeObject(Realize());
        }

        public TigerResult<int> Realize()
        {
            var res = DataService.ExecuteScalar(dbHelper, "SELECT COUNT(1) FROM ba_branch WHERE branch_no = @branch_no",
                Utility.Utility.CreateDbParameter("@branch_no", branch_no ?? ""));
            if (!res.Result)
            {
                return new TigerResult<int>(false, res.ErrMessage) { ErrKey = res.ErrKey, Data = -1 };
            }
            return new TigerResult<int>(Convert.ToInt32(res.Data));
        }

        public string RequestName()
        {
            return "ba_branch_verify";
        }
    }
}
