/*
 * Answers a JSON request that names one function selector with a JSON reply for a large display
 * screen. GetData parses the request and checks registration before running any query. It then
 * runs the database query for that selector and shapes the returned tables into arrays or objects,
 * which it wraps in a common envelope. Both monthly branches add zero-amount entries for missing
 * months before sorting. Any exception is logged to the database and reported as a failure
 * envelope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
public class LargeScreenHelper
{
/// <summary>
/// Request shape; function is the only member read, and it picks the query branch.
/// </summary>
private class get_data_par
{
public string function
{
get;
set;
}
}
private class ys_data
{
public string month
{
get;
set;
}
public decimal incomeAmt
{
get;
set;
}
}
/// <summary>
/// Adds monthStr, the full formatted month key used for matching and sorting, while month holds
/// only its last two characters.
/// </summary>
private class yjjyss_data : ys_data
{
public string monthStr
{
get;
set;
}
}
/// <summary>
/// These three strings are passed as format arguments into the two batched queries.
/// </summary>
private static string tradeNumberSql = new string((char)5677, 1);
private static string merchantNumerSql = new string((char)5663, 1);
private static string tradeAmtSql = new string((char)5692, 1);
/// <summary>
/// Single-character strings that ChangBeforeNumStr strips from the start of a name.
/// </summary>
private static string[] constNum = new string[]
{
new string((char)3280, 1),
new string((char)3470, 1),
new string((char)3559, 1),
new string((char)3832, 1),
new string((char)4388, 1),
new string((char)4391, 1),
new string((char)5688, 1),
new string((char)5691, 1),
new string((char)5694, 1),
new string((char)5697, 1)
};
/// <summary>
/// Strips leading characters found in constNum, one distinct character per pass; TrimStart removes
/// every consecutive copy of it. The loop ends on an empty string or a first character outside the
/// set. The cast throws on non-string input, but the only caller passes ToString().
/// </summary>
private static string ChangBeforeNumStr(object str)
{
string value = (string)str;
while (value.Length > 0 && constNum.Contains(value.ToCharArray().First().ToString()))
{
value = value.TrimStart(value.ToCharArray().First());
}
return value;
}
public static string GetData(string content)
{
// A null request fails at once, before any connection is opened.
if (content == null)
{
return Ixdenex.Global.JsonTools.JavaObjectToJson(new
{
successed = false,
message = new string((char)5604, 1),
dt = ""
});
}
string result;
try
{
get_data_par par = Ixdenex.Global.JsonTools.JavaJsonToObject<get_data_par>(content);
// Deserialization may yield null; the reply then echoes the raw content.
if (par == null)
{
return Ixdenex.Global.JsonTools.JavaObjectToJson(new
{
successed = false,
message = new string((char)5604, 1),
dt = new string((char)5606, 1) + content
});
}
using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
{
string registerMessage;
// Registration is checked before any query runs; an empty message is replaced with a default so
// the reply always carries text.
if (!CheckRegister.GetNewRegisterInfo(new string((char)5607, 1), out registerMessage))
{
if (registerMessage == "")
{
registerMessage = new string((char)5584, 1);
}
return Ixdenex.Global.JsonTools.JavaObjectToJson(new
{
successed = false,
message = new string((char)5604, 1),
dt = string.Format(new string((char)5563, 1), CheckRegister._MainSerialNo, registerMessage)
});
}
object data = "";
DataSet ds;
string function = par.function;
if (function == new string((char)6140, 1))
{
ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, new string((char)5617, 1), null);
// Only a single non-empty table is mapped; otherwise data becomes the fallback string.
if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
{
data = ds.Tables[0].Rows.Cast<DataRow>().Select(dr => new
{
xi = dr[new string((char)5620, 1)],
xm = dr[new string((char)5621, 1)],
xsj = (long)(Convert.ToDateTime(dr[new string((char)5622, 1)]) - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds,
xjlx = dr[new string((char)5623, 1)],
xsmc = dr[new string((char)5624, 1)]
}).ToArray();
}
else
{
data = new string((char)3581, 1);
}
}
else if (function == new string((char)6400, 1))
{
ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, new string((char)5600, 1), null);
if (ds != null && ds.Tables.Count == 1)
{
List<yjjyss_data> list = ds.Tables[0].Rows.Cast<DataRow>().Select(dr => new yjjyss_data
{
month = dr[new string((char)3566, 1)].ToString(),
monthStr = dr[new string((char)6015, 1)].ToString(),
incomeAmt = Convert.ToDecimal(dr[new string((char)5628, 1)])
}).ToList();
// Pads the twelve months before the current one, counted back from now; a month the query already
// returned is not duplicated. The current month appears only if the query returns it.
for (int i = 1; i <= 12; i++)
{
string monthStr = DateTime.Now.AddMonths(-i).ToString(new string((char)5627, 1));
if (!list.Any(item => item.monthStr == monthStr))
{
list.Add(new yjjyss_data
{
month = monthStr.Substring(monthStr.Length - 2),
monthStr = monthStr,
incomeAmt = decimal.Zero
});
}
}
// Sorting by the full key rather than month keeps order correct across a year boundary.
data = list.OrderBy(item => item.monthStr).ToArray();
}
}
else if (function == new string((char)6034, 1))
{
ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, new string((char)5611, 1), null);
if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
{
data = ds.Tables[0].Rows.Cast<DataRow>().Select(dr => new
{
xsmc = dr[new string((char)5569, 1)].ToString(),
xse = Convert.ToDecimal(dr[new string((char)5555, 1)])
}).ToArray();
}
else
{
data = new string((char)3581, 1);
}
}
else if (function == new string((char)6678, 1))
{
// The batch must yield exactly three tables, and they are read out of order: tradeNum from table 2
// and merNum from table 0. An empty table throws at Rows[0], which the outer catch reports.
ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, string.Format(new string((char)3819, 2), tradeNumberSql, merchantNumerSql, tradeAmtSql), null);
if (ds != null && ds.Tables.Count == 3)
{
data = new
{
tradeNum = ds.Tables[2].Rows[0][0],
merNum = ds.Tables[0].Rows[0][0],
tradeAmt = ds.Tables[1].Rows[0][0]
};
}
}
else if (function == new string((char)6141, 1))
{
ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, new string((char)5591, 1), null);
if (ds != null && ds.Tables.Count == 2)
{
var items = ds.Tables[0].Rows.Cast<DataRow>().Select(dr => new
{
xsmc = dr[new string((char)5583, 1)].ToString(),
xsl = Convert.ToInt32(dr[new string((char)5561, 1)])
}).ToArray();
// Wraps the items in a one-element list with its own envelope, whose message field carries the
// count from the second table.
data = new List<object>
{
new
{
successed = new string((char)6100, 1),
message = Convert.ToInt32(ds.Tables[1].Rows[0][0]),
dt = items
}
};
}
else
{
data = new string((char)3581, 1);
}
}
else if (function == new string((char)6142, 1))
{
// Same pattern with four tables; table 3 supplies the per-name breakdown, with names cleaned by
// ChangBeforeNumStr.
ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, string.Format(new string((char)3820, 2), tradeNumberSql, merchantNumerSql, tradeAmtSql), null);
if (ds != null && ds.Tables.Count == 4)
{
data = new
{
tradeNum = ds.Tables[1].Rows[0][0],
merNum = ds.Tables[0].Rows[0][0],
tradeAmt = ds.Tables[2].Rows[0][0],
items = ds.Tables[3].Rows.Cast<DataRow>().Select(dr => new
{
name = ChangBeforeNumStr(dr[new string((char)684, 1)].ToString()),
amount = Convert.ToDecimal(dr[new string((char)1465, 1)]),
num = Convert.ToInt32(dr[new string((char)3567, 1)])
}).ToArray()
};
}
}
else if (function == new string((char)6143, 1))
{
ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, new string((char)5619, 1), null);
if (ds != null && ds.Tables.Count == 1)
{
List<ys_data> list = ds.Tables[0].Rows.Cast<DataRow>().Select(dr => new ys_data
{
month = dr[new string((char)3566, 1)].ToString(),
incomeAmt = Convert.ToDecimal(dr[new string((char)5628, 1)])
}).ToList();
for (int i = 1; i <= 12; i++)
{
// Two-digit keys such as "01" and "12" make the plain string sort below run in calendar order.
string month = i.ToString().PadLeft(2, '0');
if (!list.Any(item => item.month == month))
{
list.Add(new ys_data
{
month = month,
incomeAmt = decimal.Zero
});
}
}
data = list.OrderBy(item => item.month).ToArray();
}
}
// An unmatched selector, or a branch whose table count is wrong, leaves data as an empty string
// but still reports success.
result = Ixdenex.Global.JsonTools.JavaObjectToJson(new
{
successed = new string((char)3280, 1),
dt = data,
showWarningFlag = true
});
}
}
catch (Exception exception)
{
// The full exception text goes to the log, while only its message goes back to the caller.
Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(new string((char)5598, 1), exception.ToString());
result = Ixdenex.Global.JsonTools.JavaObjectToJson(new
{
successed = false,
message = new string((char)5333, 1) + exception.Message
});
}
return result;
}
}
}
