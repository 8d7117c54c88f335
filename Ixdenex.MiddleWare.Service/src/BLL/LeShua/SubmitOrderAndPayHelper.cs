/*
 * Builds inputs for order submission and payment: a JSON terminal description from the local IP, a
 * branch coordinate and a device id; an item string with characters substituted; and a default
 * branch number read from the database and cached in static state. The static constructor sets the
 * shared fields and starts a background thread on first use of the class.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler;
using Ixdenex.Open.Abstract;
using Tiger.Utility;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    public partial class SubmitOrderAndPayHelper
    {
		private static bool is_black;
		private static JsonSerializerSettings settings;
		private static DateTime? firstTimeGetCordinate;
		private static string defaultBranchNo;
		private static int maxId;

		/// <summary>
		/// The runtime runs a static constructor once, before first use of the class, so the
		/// background thread starts only once per process.
		/// </summary>
		static SubmitOrderAndPayHelper()
		{
			is_black = false;
			// Null-valued properties are left out of the serialized terminal JSON.
			settings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore
			};
			firstTimeGetCordinate = null;
			defaultBranchNo = "";
			maxId = 0;
			new Thread(RunBackgroundTask).Start();
		}

		private static string GetTerminalInfo(string mch_id, string branchNo, string posno)
		{
			if (string.IsNullOrEmpty(branchNo) || string.IsNullOrEmpty(posno))
			{
				throw new Exception(string.Format("", branchNo, posno));
			}

			LeshuaTerminalInfo terminalInfo = new LeshuaTerminalInfo
			{
				device_ip = LocationService.Instance.GetLocalIp()
			};

			Coordinate? coordinate = LocationService.Instance.GetCoordinate(branchNo);
			// Only the first lookup's time is kept, whether or not a coordinate was found.
			if (!firstTimeGetCordinate.HasValue)
			{
				firstTimeGetCordinate = DateTime.Now;
			}

			// Without a coordinate, latitude and longitude keep their default values.
			if (coordinate.HasValue)
			{
				terminalInfo.latitude = coordinate.Value.latitude;
				terminalInfo.longitude = coordinate.Value.longitude;
			}

			terminalInfo.device_id = LeshuaTerminalIdService.GetDeviceId(mch_id, branchNo, posno);
			return JsonConvert.SerializeObject(terminalInfo, settings);
		}

		private static string ReplaceItemChars(string itemString)
		{
			StringBuilder builder = new StringBuilder(itemString);
			builder.Replace("", "")
				.Replace("", "")
				.Replace("", "")
				.Replace("", "")
				.Replace("", "")
				.Replace("", "")
				.Replace("", "")
				.Replace("", "")
				.Replace("", "");
			return builder.ToString();
		}

		private static string GetDefaultBranchNo()
		{
			// An empty cached value, including one stored after a failed or empty query, makes the
			// next call query again.
			if (string.IsNullOrEmpty(defaultBranchNo))
			{
				try
				{
					ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
					string sql = productType == ProductType.Catering
						? ""
						: productType == ProductType.Fresh
							? ""
							: "";
					List<string> branchNos = new List<string>();
					using (DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null))
					{
						foreach (DataRow row in ds.Tables[0].Rows)
						{
							branchNos.Add(row[""].ToString().Trim());
						}
					}
					// FirstOrDefault yields null when no rows came back, which the following check
					// turns into empty.
					defaultBranchNo = branchNos.Contains("") ? "" : branchNos.FirstOrDefault();
					if (defaultBranchNo == null)
					{
						defaultBranchNo = "";
					}
				}
				catch
				{
					// Any query or lookup error yields an empty branch number instead of an
					// exception.
					defaultBranchNo = "";
				}
			}
			return defaultBranchNo;
		}
	}
}
