/*
 * Gets a sheet serial number through the database helper and returns it wrapped in a result that
 * Execute serializes to JSON. An empty number gives a failure result instead of data.
 */
using ObmeNia.Service.Utility;
using Globals.Result;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    class check_master_in_request : base_request
    {
        internal string Execute()
        {
            return JsonConvert.SerializeObject(Realize());
        }

        internal IxdenexResult<string> Realize()
        {
            SetDbHelper();

            string sheetNo = ObmeNia.Service.Utility.Utility.GetSheetNo(dbHelper, "msg_sheet_sn");

            IxdenexResult<string> rsReturn = rsReturn = null;

            // An empty serial number is treated as a server failure: the result carries ErrKey
            // 0001 and no Data.
            if (sheetNo == "")
            {
                rsReturn = new IxdenexResult<string>(success: false, message: "连接服务器失败") { ErrKey = "0001" };
                return rsReturn;
            }

            rsReturn = new IxdenexResult<string>(success: true, message: "") { Data = sheetNo };
            
            return rsReturn;
            
        }
    }
}
