/*
 * Measures TCP connect latency to a pay server and builds a per-area cache of pay servers and
 * maintenance plans. DoRunSpeedTest stores its figures in the server's SpeedTest object.
 * BuildCache copies that object from a previous cache onto matching servers, so a rebuild keeps
 * earlier measurements. Parameters are typed object and cast inside, so passing the wrong type
 * throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Ixdenex.MiddleWare.Business.CloudPay;
using System.Threading;
using System.Net.Sockets;

namespace Ixdenex.MiddleWare.Service.CloudPay
{
    class CloudPayTradeNoService
    {
    }

    static class CloudPayServiceUtility
    {
        /// <summary>
        /// Makes times connect attempts, each capped at two seconds, and records failures and the
        /// average connect time in milliseconds of successful attempts; sw is reused for every
        /// attempt.
        /// </summary>
        public static void DoRunSpeedTest(bool testEnv, object server, object sw, int times)
        {
            SpeedTestResult result;
            long total;
            int i, count, port;
            System.Net.Sockets.Socket socket;

            result = ((PayServer)server).SpeedTest;

            // The result is created once per server and then reused, so errTimes keeps growing
            // across runs while avgSpeed is overwritten each run.
            if (result == null)
            {
                result = new SpeedTestResult();
                result.serverId = ((PayServer)server).server_id;
                ((PayServer)server).SpeedTest = result;
            }

            total = 0;
            count = 0;
            port = ((PayServer)server).Port;

            for (i = 0; i < times; i++)
            {
                ((System.Diagnostics.Stopwatch)sw).Reset();
                ((Stopwatch)sw).Start();

                socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    // testEnv picks the server's Domain; otherwise the ip_address is used, with
                    // the same port either way.
                    IAsyncResult resul = socket.BeginConnect(
                         testEnv ? ((PayServer)server).Domain : ((PayServer)server).ip_address, port, null, null);
                    // 先启动连接但不阻塞
                    bool success = resul.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2));
                    // 等待 2 秒指定时间
                    if (!success)
                    {
                        // 超时了，就结束连接
                        ((Stopwatch)sw).Stop();
                        // A timed-out attempt counts only as an error; its elapsed time is not
                        // added to the average.
                        result.errTimes = result.errTimes + 1;
                    }
                    else
                    {
                        // A failed connect raised by EndConnect leaves the socket unconnected and
                        // is counted as an error below.
                        try
                        {
                            socket.EndConnect(resul);
                        }
                        catch (SocketException) { }
                        ((Stopwatch)sw).Stop();

                        // A connect that completes but fails leaves Connected false and is counted
                        // as an error.
                        if (!socket.Connected)
                            result.errTimes = result.errTimes + 1;
                        else
                        {
                            count++;
                            // Only successful attempts add to total, so failures cannot inflate
                            // the average.
                            total += ((Stopwatch)sw).ElapsedMilliseconds;
                        }

                        try
                        {
                            socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                        }
                        catch { }
                    }
                }
                finally
                {
                    if (socket != null)
                    {
                        socket.Dispose();
                    }
                }

                // Pauses 100 ms between attempts, so a run takes at least times × 100 ms.
                Thread.Sleep(100);
            }

            // Example: successes of 40, 50 and 60 ms give total 150 and count 3, so avgSpeed is
            // 50; with zero times or no success it is 0.
            result.avgSpeed = count == 0 ? 0 : (int)(total / count);
        }

        /// <summary>
        /// Merges domestic and overseas servers and plans, keeps servers of the requested area, and
        /// carries SpeedTest results over from currentCache, which may be null.
        /// </summary>
        public static ServerDataCache BuildCache(object src, object currentCache, object area_id)
        {
            ServerDataCache result;
            List<PayServer> servers;
            List<MaintaincePlan> plans;
            PayServer tmp;

            result = new ServerDataCache();

            // "CN" is treated as the empty area so it matches servers whose area is "CN" or null;
            // a null area_id matches no server, because server areas are never left null.
            if ((string)area_id == "CN")
            {
                area_id = "";
            }

            servers = new List<PayServer>();

            plans = new List<MaintaincePlan>();

            if (((PayServerData)src).pay_servers != null && ((PayServerData)src).pay_servers.Length > 0)
            {
                servers.AddRange(((PayServerData)src).pay_servers);
            }

            if (((PayServerData)src).overseas_pay_servers != null && ((PayServerData)src).overseas_pay_servers.Length > 0)
            {
                servers.AddRange(((PayServerData)src).overseas_pay_servers);
            }

            if (((PayServerData)src).maintenance_plans != null && ((PayServerData)src).maintenance_plans.Length > 0)
            {
                plans.AddRange(((PayServerData)src).maintenance_plans);
            }

            if (((PayServerData)src).overseas_maintenance_plans != null && ((PayServerData)src).overseas_maintenance_plans.Length > 0)
            {
                plans.AddRange(((PayServerData)src).overseas_maintenance_plans);
            }

            result.ServerVer = ((PayServerData)src).server_version;
            result.PlanVer = ((PayServerData)src).maintenance_plan_version;

            foreach (var i in servers)
            {
                var area = (string)i.area_id;

                if (area == "CN" || area == null)
                {
                    area = "";
                }

                if (area != (string)area_id)
                {
                    continue;
                }

                result.AddServer(i);

                if (currentCache == null)
                {
                    continue;
                }

                // Servers found in the old cache by server_id keep their earlier speed-test
                // results.
                tmp = ((ServerDataCache)currentCache).TryGetServer(i.server_id);

                if (tmp != null)
                {
                    i.SpeedTest = tmp.SpeedTest;
                }
            }

            if (plans.Count > 0)
            {
                foreach (var i in plans)
                {
                    result.AddPlan(i);
                }

                // Plans are sorted once after all are added, and only when any exist.
                result.SortPlans();
            }

            return result;
        }
    }
}
