/*
 * Serves published upgrade files to clients in size-limited chunks, keeping one local copy per
 * file name and version on disk. A timer re-reads the published list from the data provider,
 * reuses cache entries whose version is unchanged, builds new ones for changed or added names, and
 * deletes the local data of replaced or removed ones. Each FileCache entry downloads its file from
 * the provider when it is missing, then holds an open read stream, the MD5 and the size. GetFile
 * and StartGetFile look an entry up by name and exact version, then read a chunk or report the
 * file's current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Models;
using System.Threading;
using System.IO;
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class FileUpgradeService : IFileUpgradeService, IDisposable
    {
        /// <summary>
        /// Six-byte reply with only the header, shared by every zero-size chunk request.
        /// </summary>
        private static readonly byte[] EmptyBuffer;
        static FileUpgradeService()
        {
            EmptyBuffer = new byte[6];
        }


        private IFileUpgradeDataProvider dataProvider;
        private IBandWidthController bandController;
        private string packageDirectory;
        private FileDescription[] allFiles = null;
        /// <summary>
        /// Category filter results keyed by the requested category mask; cleared whenever the file
        /// list changes.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<int, FileDescription[]> fileDescCache;
        /// <summary>
        /// Replaced as a whole on each list change instead of being edited in place, so readers see
        /// either the old or the new dictionary.
        /// </summary>
        private Dictionary<string, FileCache> filesCache = null;
        private Timer timer;

        /// <summary>
        /// One published file version, whose local copy lives at GetFileName(fDesc).
        /// </summary>
        private class FileCache
        {
            bool initialized = false;
            FileStream fs = null;
            IFileUpgradeDataProvider provider;
            FileUpgradeService service;
            FileDescription fDesc;

            int fSize = 0;
            string md5 = null;

            public FileCache(IFileUpgradeDataProvider dataProvider, FileDescription desc, FileUpgradeService svc)
            {
                provider = dataProvider;
                service = svc;
                fDesc = desc;
                LoadFile();
            }

            /// <summary>
            /// Leaves the entry uninitialized when the local file is absent; otherwise opens it
            /// once, computes its MD5 from position 0, and records its length as an int.
            /// </summary>
            private void LoadFile()
            {
                string fName = service.GetFileName(fDesc);
                if (File.Exists(fName))
                {
                    fs = new FileStream(fName, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    return;
                }

                fs.Position = 0;
                md5 = fs.GetMD5();

                fSize = (int)fs.Length;
                initialized = true;
            }

            /// <summary>
            /// A null result from the provider leaves the entry uninitialized, so a later
            /// Initialize, GetPackage or StartGetFile tries the download again.
            /// </summary>
            private void InitializeCore()
            {
                if (initialized)
                    return;

                // The stored ticks are turned back into a DateTime so the provider can be asked
                // for this exact version.
                byte[] fileContents = provider.GetFile(fDesc.Name, DateTime.FromBinary(Time));
                if (fileContents == null)
                    return;

                string directory = Path.GetDirectoryName(service.GetFileName(fDesc));
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                File.WriteAllBytes(service.GetFileName(fDesc), fileContents);

                LoadFile();
            }

            /// <summary>
            /// The unlocked check skips the lock once the entry is ready; InitializeCore checks
            /// again under the lock, so two threads cannot both download and write the file.
            /// </summary>
            public void Initialize()
            {
                if (initialized)
                    return;
                Monitor.Enter(this);
                try
                {
                    InitializeCore();
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }

            /// <summary>
            /// Copies the four BitConverter bytes of count, in machine byte order, into
            /// buffer[0..3]; bytes 4 and 5 are left as they are.
            /// </summary>
            private void WritePrefix(byte[] buffer, int count)
            {
                byte[] prefix = BitConverter.GetBytes(count);
                for(int i = 3; i >= 0; i--)
                {
                    buffer[i] = prefix[i];
                }
            }

            /// <summary>
            /// A reply is laid out as a 6-byte header followed by up to count file bytes starting
            /// at startPos. For example, with fSize 1000, startPos 900 and count 204800, count is
            /// clipped to 100 and a 106-byte array is returned. A startPos equal to fSize gives a
            /// 6-byte reply with length 0; a negative startPos or one past the end returns null.
            /// </summary>
            public byte[] GetPackage(int startPos, int count)
            {
                byte[] ret;

                if (!initialized)
                    Initialize();
                if (!initialized)
                    return null;

                if (startPos < 0 || startPos > fSize)
                    return null;

                if (count > fSize - startPos)
                    count = fSize - startPos;

                ret = new byte[count + 6];

                FileCache svc = this;
                // The shared stream's Seek and Read must run as a pair under the lock, or a
                // concurrent request could move the position between them.
                Monitor.Enter(svc);
                try
                {
                    fs.Seek(startPos, SeekOrigin.Begin);
                    fs.Read(ret, 6, count);
                }
                finally
                {
                    Monitor.Exit(this);
                }


                WritePrefix(ret, count);

                return ret;
            }

            /// <summary>
            /// 获取文件当前状态
            /// </summary>
            public FileMd5QueryResult StartGetFile()
            {
                FileMd5QueryResult ret = new FileMd5QueryResult();
                if (!initialized)
                    Initialize();
                if (!initialized)
                {
                    ret.Success = false;
                    ret.Error = VersionQueryError.ServerError;
                    return ret;
                }

                ret.Md5 = md5;
                ret.Size = fSize;
                ret.Success = true;
                return ret;
            }

            /// <summary>
            /// Locks on the same object as GetPackage, so the stream is not closed in the middle of
            /// a read.
            /// </summary>
            public void Dispose()
            {
                lock (this)
                {
                    if (fs != null)
                        fs.Dispose();
                }
            }

            /// <summary>
            /// Removes only this version's file and keeps the name's directory, which a newer
            /// version of the same name reuses.
            /// </summary>
            public void DeleteFileAndDispose()
            {
                Dispose();
                File.Delete(service.GetFileName(fDesc));
            }

            public void DeleteDirectoryAndDispose()
            {
                Dispose();
                Directory.Delete(service.GetDirectory(fDesc), true);
            }

            /// <summary>
            /// Lets an entry whose version is unchanged take on a new description (for example a
            /// changed category) without reopening the file.
            /// </summary>
            internal void ReplaceFileDesc(FileDescription desc)
            {
                fDesc = desc;
            }

            public FileDescription Description
            {
                get
                {
                    return fDesc;
                }
            }

            public long Time
            {
                get { return fDesc.Time; }
            }

            public bool Initialized
            {
                get
                {
                    return initialized;
                }
            }

            public int FileSize
            {
                get { return fSize; }
                private set { fSize = value; }
            }

            public string Md5
            {
                get { return md5; }
                private set { md5 = value; }
            }
        }

        /// <summary>
        /// Loads the file list synchronously before the timer starts. The timer's due time and
        /// period are updatePeriodMs times 60,000 milliseconds; for example, 5 gives 300,000 ms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileUpgradeService(string directory,
            int updatePeriodMs,
            IFileUpgradeDataProvider upgradeDataProvider,
            IBandWidthController bwController
            )
        {
            if (directory == null)
                throw new ArgumentNullException("directory");
            packageDirectory = directory;
            dataProvider = upgradeDataProvider;
            fileDescCache = new System.Collections.Concurrent.ConcurrentDictionary<int, FileDescription[]>();

            RefreshFiles(null);

            timer = new Timer(RefreshFiles, null, updatePeriodMs * 60 * 1000, updatePeriodMs * 60 * 1000);

            bandController = bwController;
        }

        /// <summary>
        /// Runs on a separate thread so that constructing the service or refreshing the list does
        /// not wait for downloads.
        /// </summary>
        private void InitlializeAllFiles(object files)
        {
            FileCache[] fs = files as FileCache[];
            for (int i = 0; i < fs.Length; i++)
            {
                FileCache f = fs[i];
                if (f.Initialized)
                    continue;
                f.Initialize();
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshFiles(object state)
        {
            // Sorted by the hash of the name and then by time, so FilesEqual can compare two lists
            // element by element.
            FileDescription[] files = dataProvider.GetAllPublishedFiles()
                .Select(f => new FileDescription()
                {
                    Category = f.Category,
                    Feature = f.Feature,
                    Name = f.FileName,
                    Time = (f.PublishTime.Ticks)
                })
                .OrderBy(a => a.Name.GetHashCode()).ThenBy(a => a.Time).ToArray();

            if (allFiles == null)
            {
                allFiles = files;
                Dictionary<string, FileCache> dic = new Dictionary<string, FileCache>();
                for (int i = 0; i < allFiles.Length; i++)
                {
                    FileDescription desc = allFiles[i];
                    // A duplicate published name makes Add throw here.
                    dic.Add(desc.Name, new FileCache(dataProvider, desc, this));
                }
                filesCache = dic;
                new Thread(InitlializeAllFiles).Start(dic.Values.ToArray());
                return;
            }

            // An identical list, with the same order and fields, keeps the current cache and the
            // category results.
            if (FilesEqual(allFiles, files))
                return;

            Dictionary<string, FileCache> newdic = new Dictionary<string, FileCache>();
            Dictionary<string, FileCache> oldCache = filesCache;

            List<string> needInitialized = new List<string>();
            for (int i = 0; i < files.Length; i++)
            {
                FileDescription desc = files[i];
                FileCache temp = null;
                FileCache old;
                if (oldCache.TryGetValue(desc.Name, out old))
                {
                    // Same name and same time: the open entry is reused. Same name with a new
                    // time: the old version's file is queued for deletion and a fresh entry is
                    // built.
                    if (old.Time == desc.Time)
                    {
                        temp = old;
                        temp.ReplaceFileDesc(desc);
                    }
                    else
                    {
                        needInitialized.Add(old.Description.Name);
                    }
                }

                if (temp == null)
                {
                    // 重建新的
                    temp = new FileCache(dataProvider, desc, this);
                }
                newdic.Add(desc.Name, temp);
            }

            // Names that are no longer published; their whole directories are removed below.
            string[] diff = oldCache.Keys.ToArray().Where(a => !(newdic.ContainsKey(a))).ToArray();

            allFiles = files;
            // Category results are cleared after allFiles is swapped, so a new GetOrAdd filters
            // the new list.
            fileDescCache.Clear();
            filesCache = newdic;
            new Thread(InitlializeAllFiles).Start(newdic.Values.ToArray());
            // Gives in-flight requests on old entries a short time to finish before their streams
            // are closed and their files deleted.
            Thread.Sleep(100);

            // Exceptions from deleting files or directories are ignored, so a failed delete does
            // not stop the refresh.
            try
            {
                foreach (string s in needInitialized)
                {
                    oldCache[s].DeleteFileAndDispose();
                }
                foreach (string s in diff)
                {
                    oldCache[s].DeleteDirectoryAndDispose();
                }
            }
            catch { }
        }

        // 不同返回false,相同返回true
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FilesEqual(FileDescription[] array1, FileDescription[] array2)
        {
            int j = 0;
            if (array1.Length != array2.Length)
                return false;
            for (int i = 0; i < array2.Length; i++)
            {
                FileDescription f1 = array1[j];
                FileDescription f2 = array2[i];
                if (f1.Feature != f2.Feature)
                    return false;
                if (f1.Category != f2.Category)
                    return false;
                if (f1.Name != f2.Name)
                    return false;
                if (f1.Time != f2.Time)
                    return false;
                j++;
            }
            return true;
        }

        /// <summary>
        /// The timer is stopped first so that no refresh replaces filesCache while its streams are
        /// being disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            timer.Dispose();

            if (filesCache != null)
            {
                Thread.Sleep(50);
                FileCache[] files = filesCache.Values.ToArray();
                for (int i = 0; i < files.Length; i++)
                {
                    files[i].Dispose();
                }
            }
        }

        /// <summary>
        /// The entry must match the name and the exact version ticks. The chunk size comes from the
        /// bandwidth controller in kilobytes; for example, 200 gives 204,800 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackageResult GetFile(string fName, long ver, int startPos)
        {
            FileCache file = null;
            if (!filesCache.TryGetValue(fName, out file))
            {
                return new PackageResult() { Success = false, Error = VersionQueryError.SoftNotFound };
            }

            if (file.Description.Time != ver)
            {
                return new PackageResult() { Success = false, Error = VersionQueryError.VersionNotFound };
            }

            int count = bandController.GetSizeForNewConnection() * 1024;

            byte[] data = null;
            // A zero size sends the header-only buffer and reads nothing from the file.
            if (count == 0)
                data = EmptyBuffer;
            else
                data = file.GetPackage(startPos, count);
            if (data == null)
                return new PackageResult() { Success = false, Error = VersionQueryError.ServerError };
            // Byte 4 of the header is set to 1 whenever bandwidth is limited.
            if (!bandController.UnLimitBandWidth)
                data[4] = 1;
            return new PackageResult() { Content = data, Error = VersionQueryError.None, Success = true };
        }

        /// <summary>
        /// Uses a bitwise match: a file with Category 2 is included for mask 3 (2 &amp; 3 = 2) and
        /// excluded for mask 1 (2 &amp; 1 = 0).
        /// </summary>
        private FileDescription[] FilterByCategory(int c)
        {
            return allFiles.Where(a => (a.Category & c) > 0).ToArray();
        }

        public FileDescription[] GetFileDescriptions(int category)
        {
            return fileDescCache.GetOrAdd(category, FilterByCategory);
        }

        /// <summary>
        /// Checks name and version as GetFile does, then returns the entry's MD5 and size,
        /// downloading the file first if it is not yet present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileMd5QueryResult StartGetFile(string fName, long ver)
        {
            FileMd5QueryResult ret = new FileMd5QueryResult();
            FileCache file = null;
            if (!filesCache.TryGetValue(fName, out file))
            {
                ret.Success = false;
                ret.Error = VersionQueryError.SoftNotFound;
                return ret;
            }
            if (file.Description.Time != ver)
            {
                ret.Error = VersionQueryError.VersionNotFound;
                return ret;
            }

            return file.StartGetFile();
        }

        /// <summary>
        /// The local path is packageDirectory/Name/Time, with Time written as its decimal ticks, so
        /// each version of a name has its own file in that name's directory.
        /// </summary>
        private string GetFileName(FileDescription desc)
        {
            return Path.Combine(Path.Combine(packageDirectory, desc.Name), desc.Time.ToString());
        }

        private string GetDirectory(FileDescription desc)
        {
            return Path.Combine(packageDirectory, desc.Name);
        }
    }
}
