/*
 * Holds byte payloads in memory as numbered parts, keyed by an action guid, for transfers in both
 * directions. Incoming parts from AddDownLoadPartResult build up until their count covers the
 * stated total, and GetDownLoadPartResult then joins them in index order and drops the entry.
 * Outgoing data given to AddNeedUpLoadPartResult is cut into 20480-byte parts, and
 * GetNeedUpLoadPartResult hands these out one index at a time. Both flows share one dictionary, so
 * each guid maps to a single list whichever flow filled it, and every method turns any exception
 * into a result whose second flag is false and whose message carries the exception text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalriTix.Client.Model;
using RalriTix.ClientModels;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// State lives per instance, and an entry stays until one of the get methods removes it, so a
    /// guid that is never read back stays in memory.
    /// </summary>
    internal class ActionHandler
    {
        /// <summary>
        /// Keyed by ActionGuid, and each list holds that action's parts, which are told apart by
        /// CurrentIndex.
        /// </summary>
        private Dictionary<string, List<ClientDataInteractionInfo>> ClientPartResults;

        public ActionHandler()
        {
            this.ClientPartResults = new Dictionary<string, List<ClientDataInteractionInfo>>();
        }

        /// <summary>
        /// Takes one incoming part and reports whether the action now looks complete, using
        /// UnitLength and DataTotalCount from this latest part. A null part falls into the catch.
        /// </summary>
        public ClientMobileReportResult<bool> AddDownLoadPartResult(ClientDataInteractionInfo result)
        {
            ClientMobileReportResult<bool> ClientMobileReportResult;
            try
            {
                if (!this.ClientPartResults.Keys.Contains(result.ActionGuid))
                {
                    this.ClientPartResults.Add(result.ActionGuid, new List<ClientDataInteractionInfo>());
                }
                // Dropping an earlier part with the same index keeps the count equal to the number
                // of distinct indexes.
                this.ClientPartResults[result.ActionGuid].RemoveAll((ClientDataInteractionInfo a) => a.CurrentIndex == result.CurrentIndex);
                this.ClientPartResults[result.ActionGuid].Add(result);
                // Completion is judged by count times part size, not by the bytes received; a
                // repeated upload of one index replaces the earlier part, so it counts once. E.g. 3 parts of
                // 20480 cover 50000, so the third arrival returns "End".
                if (this.ClientPartResults[result.ActionGuid].Count * result.UnitLength >= result.DataTotalCount)
                {
                    ClientMobileReportResult = new ClientMobileReportResult<bool>(true, true, "End");
                }
                else
                {
                    ClientMobileReportResult = new ClientMobileReportResult<bool>(false, true, "ReportEnd");
                }
            }
            catch (Exception exception)
            {
                ClientMobileReportResult = new ClientMobileReportResult<bool>(false, false, "Error" + exception.ToString());
            }
            return ClientMobileReportResult;
        }

        /// <summary>
        /// Joins whatever parts are present without checking that the action is complete, then
        /// forgets the guid, so a second call returns "Not Find!".
        /// </summary>
        public ClientMobileReportResult<byte[]> GetDownLoadPartResult(string guid)
        {
            List<byte> bytes;
            ClientMobileReportResult<byte[]> ClientMobileReportResult;
            try
            {
                if (this.ClientPartResults.Keys.Contains(guid))
                {
                    bytes = new List<byte>();
                    // Parts are joined by CurrentIndex, not by arrival order, so clients may
                    // upload out of order. A repeated index keeps only its latest part.
                    foreach (ClientDataInteractionInfo current in this.ClientPartResults[guid].OrderBy((ClientDataInteractionInfo a) => a.CurrentIndex))
                    {
                        bytes.AddRange(current.CurrentData);
                    }
                    // Removing the entry after the join frees the parts and makes a later call
                    // report the guid as missing.
                    this.ClientPartResults.Remove(guid);
                    ClientMobileReportResult = new ClientMobileReportResult<byte[]>(bytes.ToArray(), true, "End");
                }
                else
                {
                    ClientMobileReportResult = new ClientMobileReportResult<byte[]>(null, false, "Not Find!");
                }
            }
            catch (Exception exception)
            {
                ClientMobileReportResult = new ClientMobileReportResult<byte[]>(null, false, "Download Error" + exception.ToString());
            }
            return ClientMobileReportResult;
        }

        /// <summary>
        /// Splits a payload into 20480-byte parts, where unitLength 20 is a size in KiB. For 50000
        /// bytes the parts are 0 and 1 of 20480 bytes and part 2 of 9040 bytes, so the count
        /// returned is 3. An empty array gives no parts, stores an empty list and returns 0.
        /// </summary>
        public ClientMobileReportResult<int> AddNeedUpLoadPartResult(string guid, byte[] result)
        {
            ClientMobileReportResult<int> ClientMobileReportResult;
            try
            {
                List<ClientDataInteractionInfo> clientDataInteractionInfos = new List<ClientDataInteractionInfo>();
                int partIndex = 0;
                int unitLength = 20;
                int length = result.Length;
                // The loop goes on while the part's start offset is inside the array. For 50000
                // bytes the offsets are 0, 20480 and 40960, and 61440 stops it.
                while (partIndex * unitLength * 1024 < length)
                {
                    // The comparison is strict, so the final part always takes the else branch,
                    // even when it is full. For 40960 bytes, part 1 gets 40960 - 20480 = 20480
                    // bytes.
                    if ((partIndex + 1) * unitLength * 1024 < length)
                    {
                        clientDataInteractionInfos.Add(new ClientDataInteractionInfo()
                        {
                            ActionGuid = guid,
                            CurrentIndex = partIndex,
                            CurrentData = result.ToList<byte>().GetRange(partIndex * unitLength * 1024, unitLength * 1024).ToArray(),
                            UnitLength = unitLength * 1024,
                            DataTotalCount = result.Length
                        });
                    }
                    else
                    {
                        clientDataInteractionInfos.Add(new ClientDataInteractionInfo()
                        {
                            ActionGuid = guid,
                            CurrentIndex = partIndex,
                            CurrentData = result.ToList<byte>().GetRange(partIndex * unitLength * 1024, result.Length - partIndex * unitLength * 1024).ToArray(),
                            UnitLength = unitLength * 1024,
                            DataTotalCount = result.Length
                        });
                    }
                    partIndex++;
                }
                // Dictionary.Add throws when the guid already exists, so an existing entry is
                // never overwritten and the caller gets the error result with 0.
                this.ClientPartResults.Add(guid, clientDataInteractionInfos);
                ClientMobileReportResult = new ClientMobileReportResult<int>(clientDataInteractionInfos.Count, true, "End");
            }
            catch (Exception exception)
            {
                ClientMobileReportResult = new ClientMobileReportResult<int>(0, false, "Error" + exception.ToString());
            }
            return ClientMobileReportResult;
        }

        /// <summary>
        /// Hands out one stored part by index. The entry is removed once the last index is served,
        /// or as soon as an index is asked for that does not exist, so any later call returns
        /// "Action End".
        /// </summary>
        public ClientMobileReportResult<ClientDataInteractionInfo> GetNeedUpLoadPartResult(string guid, int currentIndex)
        {
            ClientMobileReportResult<ClientDataInteractionInfo> ClientMobileReportResult;
            try
            {
                if (!this.ClientPartResults.Keys.Contains(guid))
                {
                    ClientMobileReportResult = new ClientMobileReportResult<ClientDataInteractionInfo>(null, false, "Action End");
                }
                else if (this.ClientPartResults[guid].Exists((ClientDataInteractionInfo a) => a.CurrentIndex == currentIndex))
                {
                    ClientDataInteractionInfo clientDataInteractionInfo = this.ClientPartResults[guid].Where<ClientDataInteractionInfo>((ClientDataInteractionInfo a) => a.CurrentIndex == currentIndex).First<ClientDataInteractionInfo>();
                    // Indexes run from 0 to Count - 1, so with 3 parts, serving index 2 gives 2 +
                    // 1 == 3 and the guid is dropped.
                    if (currentIndex + 1 == this.ClientPartResults[guid].Count)
                    {
                        this.ClientPartResults.Remove(guid);
                    }
                    ClientMobileReportResult = new ClientMobileReportResult<ClientDataInteractionInfo>(clientDataInteractionInfo, true, "End");
                }
                else
                {
                    // An index that is absent, such as 5 out of 3 parts or a negative one, ends
                    // the action here rather than leaving it open.
                    this.ClientPartResults.Remove(guid);
                    ClientMobileReportResult = new ClientMobileReportResult<ClientDataInteractionInfo>(null, false, "Index End");
                }
            }
            catch (Exception exception)
            {
                ClientMobileReportResult = new ClientMobileReportResult<ClientDataInteractionInfo>(null, false, "Error" + exception.ToString());
            }
            return ClientMobileReportResult;
        }

        /// <summary>
        /// A read-only probe that never changes the dictionary. Unlike GetNeedUpLoadPartResult, a
        /// missing guid or index still returns a true second flag, with a false value and an
        /// "Action End" or "Index End" message.
        /// </summary>
        public ClientMobileReportResult<bool> CheckNeedUpLoadPartResultExists(string guid, int currentIndex)
        {
            ClientMobileReportResult<bool> ClientMobileReportResult;
            try
            {
                if (!this.ClientPartResults.Keys.Contains(guid))
                {
                    ClientMobileReportResult = new ClientMobileReportResult<bool>(false, true, "Action End");
                }
                else
                {
                    // When a part is present, the value is true and the message is empty.
                    ClientMobileReportResult = (this.ClientPartResults[guid].Exists((ClientDataInteractionInfo a) => a.CurrentIndex == currentIndex) ? new ClientMobileReportResult<bool>(true, true, string.Empty) : new ClientMobileReportResult<bool>(false, true, "Index End"));
                }
            }
            catch (Exception exception)
            {
                ClientMobileReportResult = new ClientMobileReportResult<bool>(false, false, "Error" + exception.ToString());
            }
            return ClientMobileReportResult;
        }
    }
}
