namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 程序包内的升级文件：ResourceName 不为空时读取该名称的内嵌资源，否则按 FileName。
    /// </summary>
    public class SoftPackageFile : PublishedFile
    {
        public string ResourceName { get; set; }
    }
}
