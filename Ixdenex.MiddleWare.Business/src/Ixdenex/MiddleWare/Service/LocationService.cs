/*
 * Keeps an in-memory map from branch number to coordinate and helps read and write branch
 * coordinates in the company_management table. Init fills the map once from a database query,
 * writes it to a JSON file beside the application, and then sets the flag that Instance checks, so
 * Instance throws until Init has finished. LoadCordinatesFromDb builds the query that both Init
 * and SaveCoordinate use. SaveCoordinate compares the query's rows with new rows and sends the
 * differences as one batched, parameterized command. Two other methods look up a local IP address.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using Dapper;

namespace Ixdenex.MiddleWare.Service
{
    public class LocationService
    {
        static LocationService instance = new LocationService();

        /// <summary>
        /// Set only as Init's last step, so if the query or dictionary build throws, Instance keeps
        /// throwing.
        /// </summary>
        static bool initFlag;

        ConcurrentDictionary<string, Coordinate> locations;

        private LocationService()
        {
        }

        public static LocationService Instance
        {
            get
            {
                if (!initFlag)
                {
                    throw new Exception("LocationService init error.");
                }
                return instance;
            }
        }

        public static void Init(ProductType productType, MSSqlDbExecutor executor)
        {
            // With allFlag false, only branches whose own latitude or longitude is null or empty
            // are loaded, so the map holds coordinates derived from the city table for those
            // branches.
            List<BranchCordinate> codinates = LoadCordinatesFromDb(productType, executor, false);
            // A duplicate branch_no in the query result makes ToDictionary throw, which leaves
            // Init unfinished and the flag unset.
            Dictionary<string, Coordinate> dic = codinates.ToDictionary(a => a.branch_no, a => new Coordinate
            {
                latitude = a.latitude,
                longitude = a.longitude,
            });

            instance.locations = new ConcurrentDictionary<string, Coordinate>(dic);
            // A failure writing the JSON file is swallowed, so the in-memory map is still used and
            // Init still completes.
            try
            {
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Coordinate.json");
                File.WriteAllText(filePath, JsonConvert.SerializeObject(dic));
            }
            catch
            {
            }
            initFlag = true;
        }

        /// <summary>
        /// 根据 网点id 获取 经纬度
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public Coordinate? GetCoordinate(string branchNo)
        {
            // An unknown branch yields null; a null branchNo makes the dictionary lookup throw.
            if (locations.TryGetValue(branchNo, out Coordinate coordinate)) return coordinate;
            return null;
        }
        /// <summary>
        /// 获取本机IP地址
        /// </summary>
        /// <returns></returns>
        public string GetIPAddress()
        {
            string ip = string.Empty;

            try
            {
                //主机名(机器名) 根据主机名获取IP地址
                System.Net.IPAddress[] addressList = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
                for (int i = 0; i < addressList.Length; i++)
                {
                    System.Net.IPAddress address = addressList[i];
                    // Takes the first address whose text has a dot, which picks IPv4 forms over
                    // colon-separated IPv6 ones. It returns an empty string when none matches or
                    // the lookup throws.
                    if (address.ToString().Contains("."))
                    {
                        ip = address.ToString(); break;
                    }
                }
            }
            catch
            {
            }

            return ip;
        }

        #region 经纬度数据写库
        /// <summary>
        /// 获取网点经纬度数据
        /// </summary>
        /// <param name="productType"></param>
        /// <param name="executor"></param>
        /// <param name="allFlag"></param>
        /// <returns></returns>
        public static List<BranchCordinate> LoadCordinatesFromDb(ProductType productType, MSSqlDbExecutor executor, bool allFlag)
        {
            string cityCodeTableName;
            // Picks the city-code table joined below; any product type other than the two named
            // ones uses "bankcode".
            switch (productType)
            {
                case ProductType.tiger:
                    cityCodeTableName = "bank_code";
                    break;
                case ProductType.jalriro:
                    cityCodeTableName = "bank_code_route";
                    break;
                default:
                    cityCodeTableName = "bankcode";
                    break;
            }
            // The option value "3" gives a 4-character prefix and anything else gives 3. For
            // example, with 4, branch_no "0101A" is joined on left(...,4) = "0101" against
            // area_code.
            int cityCodeLength = SysOption.GetSysOption(executor, productType, "SetCityMeaning_WEBPUBLIB", "网点对应城市代码取字符串长度") == "3" ? 4 : 3;
            // Each coordinate is the first point of the envelope of the city geometry buffered by
            // 2000, with x as longitude and y as latitude. Only rows whose geometry text is longer
            // than 10 characters are kept, and allFlag true drops the missing-coordinate filter.
            string sql = string.Format(@"select a.branch_no,
minbox.x as longitude,
minbox.y as latitude
from company_management a
left join {0} c on left(a.branch_no,{2}) = c.area_code
outer apply  c.cb_point_new.BufferWithTolerance(2000, 0.01,1).STEnvelope().STPointN(1) as minbox
where len(c.cb_point_new.STAsText()) > 10 {1}", cityCodeTableName, allFlag ? "" : @"and (a.latitude is null or a.longitude is null or a.latitude='' or a.longitude='')", cityCodeLength);
            using (IDbConnection cnn = executor.GetConnection())
            {
                return cnn.Query<BranchCordinate>(sql).ToList();
            }
        }

        private static string AddParameter(DynamicParameters p, ref int pIndex, object val)
        {
            string key = "@p" + pIndex++;
            p.Add(key, val, DbType.AnsiString, ParameterDirection.Input, 20);
            return key;
        }

        /// <summary>
        /// 写入更新经纬度数据
        /// </summary>
        /// <param name="productType"></param>
        /// <param name="executor"></param>
        /// <param name="newCoordinates"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static bool SaveCoordinate(ProductType productType, MSSqlDbExecutor executor, List<BranchCordinate> newCoordinates, out string errMsg)
        {
            //取出新旧数据
            List<BranchCordinate> oldCoordinates = LoadCordinatesFromDb(productType, executor, true);
            // Duplicate branch numbers in either list throw here, before any SQL is built.
            Dictionary<string, BranchCordinate> oldDic = oldCoordinates.ToDictionary(a => a.branch_no, a => a);
            Dictionary<string, BranchCordinate> newDic = newCoordinates.ToDictionary(a => a.branch_no, a => a);

            StringBuilder cmd = new StringBuilder();
            DynamicParameters p = new DynamicParameters();
            int pIndex = 1;
            foreach (var kv in newDic)
            {
                var newVal = kv.Value;
                // The old values are the query's envelope-derived coordinates. A branch missing
                // from that result counts as new.
                oldDic.TryGetValue(kv.Key, out BranchCordinate oldVal);

                //旧的不存在,则插入或不处理
                if (oldVal == null)
                {
                    // A new branch is inserted only when both values are present; otherwise it is
                    // skipped.
                    if (!string.IsNullOrEmpty(newVal.latitude) && !string.IsNullOrEmpty(newVal.longitude))
                    {
                        cmd.AppendLine(string.Format("insert into company_management(branch_no, longitude, latitude) values({0}, {1}, {2});", AddParameter(p, ref pIndex, newVal.branch_no), AddParameter(p, ref pIndex, newVal.longitude), AddParameter(p, ref pIndex, newVal.latitude)));
                    }
                }
                //清楚经纬度
                else if (string.IsNullOrEmpty(newVal.latitude) && string.IsNullOrEmpty(newVal.longitude))
                {
                    // Both values are cleared only when both new ones are empty. If just one is
                    // empty, the next branch writes that empty string.
                    cmd.AppendLine(string.Format("update company_management set longitude=null, latitude=null where branch_no={0};", AddParameter(p, ref pIndex, newVal.branch_no)));
                }
                //旧的存在且不同时才更新
                else if (oldVal.latitude != newVal.latitude || oldVal.longitude != newVal.longitude)
                {
                    cmd.AppendLine(string.Format("update company_management set longitude={0}, latitude={1} where branch_no={2};", AddParameter(p, ref pIndex, newVal.longitude), AddParameter(p, ref pIndex, newVal.latitude), AddParameter(p, ref pIndex, newVal.branch_no)));
                }
            }
            // When nothing differs, no command is sent and the method reports success with a null
            // errMsg.
            if (cmd.Length > 0)
            {
                try
                {
                    using (IDbConnection connection = executor.GetConnection())
                    {
                        // All statements run in one Execute call. Any exception returns false with
                        // the full exception text.
                        connection.Execute(cmd.ToString(), p);
                    }
                }
                catch (Exception e)
                {
                    errMsg = e.ToString();
                    return false;
                }
            }
            errMsg = null;
            return true;
        }
        #endregion

        /// <summary>
        /// This machine's first IPv4 address other than loopback, or 127.0.0.1 when it has none.
        /// </summary>
        public string GetLocalIp()
        {
            IPAddress ip = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            return ip == null ? IPAddress.Loopback.ToString() : ip.ToString();
        }
    }
}
