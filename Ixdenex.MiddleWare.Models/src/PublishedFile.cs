using System;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 已发布的升级文件：FileUpgradeService 按 FileName + PublishTime 取文件，按 Category 位分类。
    /// </summary>
    public class PublishedFile
    {
        public int Category { get; set; }

        public string Feature { get; set; }

        public string FileName { get; set; }

        public DateTime PublishTime { get; set; }
    }
}
