/*
 * Holds the fields of one downloadable file: a key, a path, a file name, a password, a memo and an
 * update flag.
 */
namespace ObmeNia.Service.Models
{
    public class DownFile
    {
        /// <summary>
        /// 授權檔可以拷貝至其他機械
        /// </summary>
        public bool allow_updates { get; set; }
        public string key { get; set; }
        public string path { get; set; }
        public string filename { get; set; }
        public string password { get; set; }
        public string memo { get; set; }
    }

}
