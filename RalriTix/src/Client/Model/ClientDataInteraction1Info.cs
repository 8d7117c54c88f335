/*
 * Serializable counterpart of ClientDataInteractionInfo with the same five members, so a byte
 * chunk travels with its ActionGuid, index, unit length and total size.
 */
using System;

namespace RalriTix.Client.Model
{
    [Serializable]
    public class ClientDataInteraction1Info
    {
        public string ActionGuid { get; set; }
        public int DataTotalCount { get; set; }
        public int CurrentIndex { get; set; }
        public int UnitLength { get; set; }
        public byte[] CurrentData { get; set; }
    }
}
