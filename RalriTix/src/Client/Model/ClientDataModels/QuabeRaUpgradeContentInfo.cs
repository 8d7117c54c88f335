using System;

namespace RalriTix.Client.Model.ClientDataModels
{
    /// <summary>
    /// Upgrade payload for a QuabeRaInfo row identified by FlowID; MD5 is meant to match the
    /// content bytes.
    /// </summary>
    [Serializable]
    public class QuabeRaUpgradeContentInfo
    {
        /// <summary>
        /// 软件记录ID
        /// </summary>
        public int FlowID { get; set; }
        /// <summary>
        /// 文件MD5
        /// </summary>
        public string MD5 { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNo { get; set; }
        /// <summary>
        /// 软件类型
        /// </summary>
        public QuabeRaType VersionType { get; set; }
        /// <summary>
        /// 文件核心内容：指定类型
        /// </summary>
        public byte[] Content { get; set; }
    }
}
