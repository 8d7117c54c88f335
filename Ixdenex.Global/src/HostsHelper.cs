/*
 * Reads and edits the hosts file at Constant.HOSTS_PATH as whitespace-separated IP-then-domain
 * lines, skipping lines whose trimmed text starts with '#'. GetHostRecords returns a domain-to-IP
 * map that keeps the first IP seen for each domain. WriteHostRecords loads every line and uses
 * ReadHostDomainMapFromLines to find the first line of each lowercased domain. It then deletes the
 * lines for removed domains and overwrites or appends lines for the given records. The file's
 * read-only flag is cleared before writing and set afterwards, even if the file was not read-only
 * before.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixdenex.Global
{
    public class HostsHelper
    {
        private static readonly char[] spliter;

        // class constructor
        static HostsHelper()
        {
            spliter = new char[] { ' ', '\t' };
        }

        /// <summary>
        /// 把host文件读入内存并按数据项存好
        /// </summary>
        public static Dictionary<string, string> GetHostRecords()
        {
            Dictionary<string, string> records =
                new Dictionary<string, string>();

            string hostFile = Constant.HOSTS_PATH;

            if (File.Exists(hostFile))
            {
                string[] lines = File.ReadAllLines(hostFile);
                foreach (string line in lines)
                {
                    string lineTrimed = line.Trim();

                    if (!lineTrimed.StartsWith("#"))
                    {
                        string[] keyValue = lineTrimed.Split(new string[] { "\r\n", " ", "\t" }, System.StringSplitOptions.RemoveEmptyEntries);
                        // Lines with fewer than two fields, such as blank lines or a bare IP, are
                        // skipped. Fields after the second, such as aliases or a trailing comment,
                        // are ignored.
                        if (keyValue.Length >= 2)
                        {
                            string domain = keyValue[1];
                            string ip = keyValue[0];
                            // Keys are compared case-sensitively here, so "Example" and "example"
                            // each get an entry, unlike the lowercased map used when writing.
                            if (!records.ContainsKey(domain))
                            {
                                records.Add(domain, ip);
                            }
                        }
                    }
                }
            }

            return records;
        }

        /// <summary>读hosts文件，返回 域名->索引行 的字典</summary>
        /// <returns>小写域名 -> 第一次出现的行索引（0-based）</returns>
        private static Dictionary<string, int> ReadHostDomainMapFromLines(List<string> lines)
        {
            Dictionary<string, int> domainLine = new Dictionary<string, int>();
            for (int i = 0; i < lines.Count; i++)
            {
                string lineTrimed = lines[i].Trim();
                if (!lineTrimed.StartsWith("#"))
                {
                    string[] keyValue = lineTrimed.Split(new string[] { "\r\n", " ", "\t" }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (keyValue.Length >= 2)
                    {
                        string domain = keyValue[1].ToLower();
                        if (!domainLine.ContainsKey(domain))
                        {
                            domainLine.Add(domain, i);
                        }
                    }
                }
            }
            return domainLine;
        }

        /// <summary>写指定host记录到host文件中</summary>
        /// <param name="hostRecords">要新增或更新的域名->IP记录</param>
        /// <param name="removedDomains">要从文件中删除的域名列表（可为null）</param>
        public static void WriteHostRecords(Dictionary<string, string> hostRecords, List<string> removedDomains)
        {
            // 无任何改动则不碰文件，避免无意义地解除/恢复只读标志
            if ((hostRecords == null || hostRecords.Count == 0)
                && (removedDomains == null || removedDomains.Count == 0))
            {
                return;
            }

            string hostFile = Constant.HOSTS_PATH;
            List<string> resultLines = File.Exists(hostFile)
                ? File.ReadAllLines(hostFile).ToList()
                : new List<string>();

            Dictionary<string, int> domainLine = ReadHostDomainMapFromLines(resultLines);

            // 先删除失效的域名行（从大到小删，避免索引错位）
            if (removedDomains != null && removedDomains.Count > 0)
            {
                List<int> removeIndexes = new List<int>();
                foreach (string domain in removedDomains)
                {
                    int idx;
                    // Lowercasing matches the map's keys. The Contains check stops one index from
                    // being queued twice when removedDomains holds the same domain in different
                    // cases.
                    if (domainLine.TryGetValue(domain.ToLower(), out idx) && !removeIndexes.Contains(idx))
                    {
                        removeIndexes.Add(idx);
                    }
                }
                if (removeIndexes.Count > 0)
                {
                    foreach (int idx in removeIndexes.OrderByDescending(x => x))
                    {
                        resultLines.RemoveAt(idx);
                    }
                    // 删除后行号变化，重建映射
                    domainLine = ReadHostDomainMapFromLines(resultLines);
                }
            }

            // 再追加/更新本次要写入的记录
            if (hostRecords != null)
            {
                foreach (KeyValuePair<string, string> entry in hostRecords)
                {
                    // An updated line is rewritten as IP, two tabs and the lowercased domain, so
                    // it loses its original spacing, aliases and trailing text.
                    string domain = entry.Key.ToLower();
                    string ip = entry.Value;
                    int lineNum = -1;
                    if (domainLine.TryGetValue(domain, out lineNum))
                    {
                        // 覆盖原有行
                        resultLines[lineNum] = string.Format("{0}\t\t{1}", ip, domain);
                    }
                    else
                    {
                        // 新增行
                        resultLines.Add(string.Format("{0}\t\t{1}", ip, domain));
                    }
                }
            }

            // 写入文件（先解除只读标志，写完之后再恢复只读）
            if (File.Exists(hostFile))
            {
                File.SetAttributes(hostFile, File.GetAttributes(hostFile) & ~FileAttributes.ReadOnly);
            }
            // WriteAllLines replaces the whole file. If the file did not exist, it is created from
            // the appended records alone.
            File.WriteAllLines(hostFile, resultLines.ToArray());
            // The read-only flag is set after every write, including on a newly created file.
            File.SetAttributes(hostFile, File.GetAttributes(hostFile) | FileAttributes.ReadOnly);
        }
    }
}
