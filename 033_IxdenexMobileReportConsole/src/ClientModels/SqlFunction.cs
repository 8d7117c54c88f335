using System;

namespace Ixdenex.MobileReport.ClientModels
{
    [Serializable]
    public class SqlFunction
    {
        public string Name { get; set; }

        public string Content { get; set; }

        public int version { get; set; }
    }
}
