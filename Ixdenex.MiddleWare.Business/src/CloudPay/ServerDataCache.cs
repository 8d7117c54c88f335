/*
 * Holds payment servers keyed by their ID, plus maintenance plans that refer to them, and converts
 * to and from a SimpleDataCache together with two version numbers. AddServer turns each server's
 * raw domain string into a host, port and HTTP flag before storing it. Servers must be added
 * before their plans, because AddPlan drops plans for unknown server IDs. UpdateMaintaince then
 * reads the plans against the current local time and sets or clears each server's MaintainceFlag,
 * logging every change through the tracer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.MiddleWare.Models;
using System.Runtime.CompilerServices;
using Ixdenex.MiddleWare.Business.PcPos;
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public class ServerDataCache
    {
        /// <summary>
        /// Keyed by server_id; the first server added under an ID stays, and later ones with the
        /// same ID are ignored.
        /// </summary>
        private Dictionary<int, PayServer> servers;
        private List<MaintaincePlan> plans;
        private int _ServerVer;
        private int _PlanVer;
        /// <summary>
        /// Created once in the static constructor and shared by every instance for SortPlans.
        /// </summary>
        private static PlanCompare plansCompare;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServerDataCache BuildFrom(SimpleDataCache src)
        {
            // The source's dictionary and list objects are passed to the new cache's fields, not
            // rebuilt, so its plans are not filtered through AddPlan.
            ServerDataCache cache = new ServerDataCache()
            {
                servers=src.Servers,
                plans=src.Plans
            };
            cache.ServerVer = src.ServerVer;
            cache.PlanVer = src.PlanVer;
            return cache;
        }

        public int ServerVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ServerVer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ServerVer = value; }
        }

        public int PlanVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _PlanVer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _PlanVer = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServerDataCache()
        {
            servers = new Dictionary<int, PayServer>();
            plans = new List<MaintaincePlan>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ServerDataCache()
        {
            plansCompare = new PlanCompare();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddServer(PayServer server)
        {
            // A duplicate ID returns before any parsing, so the stored server keeps its earlier
            // Domain, Port and UseHttp.
            if (servers.ContainsKey(server.server_id))
            {
                return;
            }

            bool useHttp = false;
            int port = 443;
            string domain = server.domain_address;
            // When the domain ends with this digit string, its last character is dropped before
            // the scheme is parsed.
            if (domain.EndsWith("25288"))
            {
                domain = domain.Substring(0, domain.Length - 1);
            }

            if (domain.StartsWith("http://"))
            {
                useHttp = true;
                domain = domain.Replace("http://", "");
                port = 80;
                // Text after the first colon is read as the port; if it doesn't parse, TryParse
                // leaves 0, which is then reset to the scheme's default.
                if (domain.Contains(":"))
                {
                    string[] items = domain.Split(':');
                    domain = items[0];
                    if (!int.TryParse(items[1], out port))
                    {
                        port = 80;
                    }
                }
            }
            else if (domain.StartsWith("https://"))
            {
                domain = domain.Replace("https://", "");
                if (domain.Contains(":"))
                {
                    string[] items = domain.Split(':');
                    domain = items[0];
                    if (!int.TryParse(items[1], out port))
                    {
                        port = 443;
                    }
                }
            }

            if (port == 443)
            {
                useHttp = true;
                port = 8443;
            }
            
            server.Domain = domain;
            server.Port = port;
            server.UseHttp = useHttp;

            servers.Add(server.server_id,server);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPlan(MaintaincePlan plan)
        {
            // Plans for server IDs not yet in the dictionary are silently dropped.
            if (servers.ContainsKey(plan.server_id))
            {
                plans.Add(plan);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SortPlans()
        {
            // Order matters to UpdateMaintaince, because the first active plan found for a server
            // decides its flag.
            plans.Sort(plansCompare);
        }

        public IEnumerable<PayServer> Servers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return servers.Values; }
        }

        public int ServerCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return servers.Count; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayServer TryGetServer(int serverId)
        {
            PayServer server = null;
            if (!servers.TryGetValue(serverId, out server))
            {
                return null;
            }
            return server;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<MaintaincePlan> GetPlans()
        {
            return this.plans;
        }
        public int PlanCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.plans.Count; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateMaintaince(ICloudPayTracer tracer)
        {
            HashSet<int> serverIds;
            DateTime now;
            serverIds = new HashSet<int>();
            now = DateTime.Now;
            // Once a server has an active plan, its ID goes into serverIds and any later plans for
            // it are skipped, so an expired plan cannot clear the flag again.
            foreach (MaintaincePlan plan in this.plans)
            {
                if (serverIds.Contains(plan.server_id))
                {
                    continue;
                }
                bool isOver = true;
                PayServer server = TryGetServer(plan.server_id);
                // A plan counts as active from five minutes before start_time until end_time. With
                // a start of 10:00, a time of 9:57 gives a difference of -3 minutes, so the plan
                // is active, but 9:50 gives -10 minutes, so it is not.
                if (now < plan.end_time)
                {
                    if (now >= plan.start_time)
                    {
                        isOver = false;
                    }
                    else
                    {
                        TimeSpan ts = now.Subtract(plan.start_time);
                        isOver = !(Math.Abs(ts.TotalMinutes) < 5.0);
                    }
                }

                if (isOver)
                {
                    if (server.MaintainceFlag)
                    {
                        tracer.WriteTrace("Maintaince", string.Format("Reset Maintaince Flag : {0}", server.server_code));
                        server.MaintainceFlag = false;
                    }
                }
                else
                {
                    if (!server.MaintainceFlag)
                    {
                        tracer.WriteTrace("Maintaince", string.Format("Set Maintaince Flag : {0}", server.server_code));
                        server.MaintainceFlag = true;
                    }
                    serverIds.Add(server.server_id);
                }
            }
            // Clears the flag on every server that has no active plan in this pass, including
            // servers that have no plans at all.
            foreach (var server in this.servers.Values)
            {
                if (!server.MaintainceFlag)
                {
                    continue;
                }
                if (serverIds.Contains(server.server_id))
                {
                    continue;
                }
                tracer.WriteTrace("Maintaince", string.Format("Reset Maintaince Flag : {0}", server.server_code));
                server.MaintainceFlag = false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimpleDataCache GetSimpleDataCache()
        {
            // The snapshot gets this cache's own dictionary and list objects together with both
            // version numbers.
            SimpleDataCache cache = new SimpleDataCache()
            {
                Servers=this.servers,
                Plans=this.plans
            };
            cache.ServerVer = this.ServerVer;
            cache.PlanVer = this.PlanVer;
            return cache;
        }

    }
}
