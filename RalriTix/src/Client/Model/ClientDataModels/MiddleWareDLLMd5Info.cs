/*
 * Serializable record that pairs a middleware component's number, version and name with an MD5
 * string.
 */
using System;

namespace RalriTix.Client.Model.ClientDataModels
{
    [Serializable]    
    public class MiddleWareDLLMd5Info
    {
        public int ComNo { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public string MD5 { get; set; }
    }
}
