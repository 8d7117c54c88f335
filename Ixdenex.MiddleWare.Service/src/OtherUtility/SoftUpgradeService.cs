/*
 * Serves software upgrade packages from a local cache directory, with one subfolder per software
 * id and one file per version named by its version string. On first use, Initialize asks the data
 * provider for every item's versions and builds a Software entry holding a Version object per
 * version. A Version opens its file at once if it is already on disk; otherwise it downloads the
 * bytes from the provider the first time it is needed. GetLatestVersion and GetPackage both
 * trigger this lazy setup. GetPackage asks the bandwidth controller how many kilobytes to send and
 * returns that slice of the file behind a six-byte header, and the provider's Changed event
 * rebuilds one software's version set while the service runs.
 */
namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Ixdenex.MiddleWare.Models;

    /// <summary>
    /// 软件升级服务
    /// </summary>
    public class SoftUpgradeService : ISoftUpgradeService, IDisposable
    {
        /// <summary>
        /// 空消息。
        /// </summary>
        private static readonly byte[] EmptyBuffer = new byte[6];

        /// <summary>
        /// A directory which holds the upgrade packages.
        /// </summary>
        private string packageDirectory;

        /// <summary>
        /// 升级程序包提供器
        /// </summary>
        private ISoftUpgradeDataProvider provider;

        /// <summary>
        /// 软件字典的集合。
        /// </summary>
        private ConcurrentDictionary<string, Software> softwareDic;

        /// <summary>
        /// 初始化标识
        /// </summary>
        private bool intilaized;

        /// <summary>
        /// The ibandwidthcontroller object.
        /// </summary>
        private IBandWidthController bandController;

        /// <summary>
        /// Initializes a new instance of the SoftUpgradeService class.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="upgradeDataProvider">The upgrade data provider.</param>
        /// <param name="bwController">The bandwidth controller.</param>
        public SoftUpgradeService(
            string directory,
              ISoftUpgradeDataProvider upgradeDataProvider,
              IBandWidthController bwController)
        {
            this.softwareDic = new ConcurrentDictionary<string, Software>();

            this.bandController = bwController;

            if (directory == null)
                throw new ArgumentNullException("directory");

            this.packageDirectory = directory;

            this.provider = upgradeDataProvider;

            // Subscribing in the constructor means a change reported before the first query still
            // runs Initialize, then applies the change on top of the built catalogue.
            this.provider.Changed += this.FileProvider_VersionChanged;
        }

        /// <summary>
        /// Gets the latest version.
        /// </summary>
        /// <param name="softId">The soft id.</param>
        /// <returns>The latest version.</returns>
        public VersionQueryResult GetLatestVersion(string softId)
        {
            // The first query loads the whole catalogue from the provider; Initialize re-checks
            // under a lock, so concurrent first calls build it once.
            if (!intilaized)
            {
                this.Initialize();
            }

            Software soft;

            // An unknown id yields Success false with no version data; Initialize is not re-run,
            // so ids added later arrive only through the Changed event.
            if (!this.softwareDic.TryGetValue(softId, out soft))
            {
                return new VersionQueryResult
                {
                    Success = false
                };
            }

            var latest = soft.Latest;

            // The latest version may not have its file yet; Initialize downloads and writes it so
            // that FileSize and Md5 below come from the real file.
            if (!latest.Initialized)
            {
                latest.Initialize();
            }

            return new VersionQueryResult
            {
                Success = true,
                Version = latest.Ver,
                Size = latest.FileSize,
                Md5 = latest.Md5
            };
        }

        /// <summary>
        /// Gets the package.
        /// </summary>
        /// <param name="softId">The soft id.</param>
        /// <param name="ver">The ver.</param>
        /// <param name="startPos">The start position to read.</param>
        /// <returns>The package result.</returns>
        public PackageResult GetPackage(string softId, string ver, int startPos)
        {
            if (!intilaized)
            {
                this.Initialize();
            }

            Software soft;

            if (!this.softwareDic.TryGetValue(softId, out soft))
            {
                return new PackageResult
                {
                    Success = false,
                    Error = VersionQueryError.SoftNotFound
                };
            }

            Version v = null;

            // Latest is checked first as a shortcut; any other version must be a key of the
            // software's current dictionary, else the result is VersionNotFound.
            if (ver == soft.Latest.Ver)
            {
                v = soft.Latest;
            }
            else
            {
                if (!soft.Versions.TryGetValue(ver, out v))
                {
                    return new PackageResult
                    {
                        Success = false,
                        Error = VersionQueryError.VersionNotFound
                    };
                }
            }

            // The default reply is the shared six-byte zero header, meaning zero content bytes; it
            // is kept when the controller grants nothing.
            var bytes = EmptyBuffer;

            // The controller answers in kilobytes; for example a grant of 8 gives count 8192, so
            // at most 8192 file bytes go into this reply.
            var count = bandController.GetSizeForNewConnection() * 1024;

            // The file must be on disk and open before GetPackage seeks in it, so an uncached
            // version is fetched from the provider here.
            if (!v.Initialized)
            {
                v.Initialize();
            }

            if (count != 0)
            {
                bytes = v.GetPackage(startPos, count);
            }

            // Byte 4 of the header flags that bandwidth is currently limited; bytes 0 to 3 hold
            // the content length written by WritePrefix.
            if (!bandController.UnLimitBandWidth)
            {
                bytes[4] = 1;
            }

            return new PackageResult
            {
                Success = true,
                Content = bytes
            };
        }

        /// <summary>
        /// 释放。
        /// </summary>
        public void Dispose()
        {
            // Closes the file of every version in each software's current dictionary; the
            // dictionaries themselves stay in place.
            foreach (var s in this.softwareDic.Values)
            {
                foreach (var v in s.Versions.Values)
                {
                    v.Dispose();
                }
            }
        }

        /// <summary>
        /// 初始化。
        /// </summary>
        public void Initialize()
        {
            // The unlocked test keeps later calls cheap, and the second test inside the lock stops
            // a thread that waited from building the catalogue twice.
            if (intilaized)
                return;

            lock (this)
            {
                if (intilaized)
                    return;

                // The root folder is created before any Software, whose constructor creates its
                // own subfolder beneath it.
                EnsureDirectory(packageDirectory);
                foreach (var item in provider.GetUpgradeItems())
                {
                    // Every item must list its latest version among its available ones; otherwise
                    // setup stops with an exception and the initialized flag stays false.
                    if (Array.IndexOf(item.AvailableVersions, item.LatestVersion) == -1)
                    {
                        throw new Exception("发生错误");
                    }

                    var itemFolder = Path.Combine(packageDirectory, item.SoftwareId);

                    var latestVersion = item.LatestVersion;
                    var s = new Software(item.SoftwareId, itemFolder);

                    var index = -1;

                    var ver = default(string);

                    var vers = item.AvailableVersions;

                    // Index starts at -1 and is pre-incremented, so the loop visits indices 0 to
                    // Length-1 in order; each Version constructor tries to open its cached file at
                    // once.
                    while ((index += 1) < vers.Length)
                    {
                        ver = vers[index];

                        var v = new Version(this.provider, s, ver);

                        // Dictionary.Add throws on a repeated key, so an item listing the same
                        // version twice stops Initialize.
                        s.Versions.Add(ver, v);

                        if (ver == latestVersion)
                        {
                            s.SetLatest(v);
                        }
                    }

                    // The indexer overwrites, so a repeated software id keeps the entry built
                    // last.
                    this.softwareDic[item.SoftwareId] = s;
                }

                // Set only after every item was built, so a failure above leaves the service
                // uninitialized and the next call tries again.
                intilaized = true;
            }
        }

        /// <summary>
        /// 升级提供器的Changed事件响应函数。
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">包含事件信息的对象</param>
        private void FileProvider_VersionChanged(object sender, VersionChangedEventArgs e)
        {
            if (!intilaized)
            {
                this.Initialize();
            }

            var item = this.provider.GetUpgradeItem(e.SoftWareId);

            Software s;

            if (this.softwareDic.TryGetValue(e.SoftWareId, out s))
            {
                // Changes are applied to a copy that is swapped in with Reset, so code holding the
                // old dictionary never sees it altered while enumerating.
                var versionDic1 = new Dictionary<string, Version>(s.Versions);

                // Keys are copied to an array so both queries compare against the versions as they
                // were before this change. Example: old 1.0 and 1.1 with new available 1.1 and 1.2
                // give added 1.2 and removed 1.0.
                var oldVersions = s.Versions.Keys.ToArray();

                var added = from i in item.AvailableVersions
                            where !oldVersions.Contains(i)
                            select i;

                var removed = from i in oldVersions
                              where !item.AvailableVersions.Contains(i)
                              select i;

                // The queries are deferred, so Count and the foreach each evaluate them; both give
                // the same result because neither source changes in between.
                if (added.Count() != 0)
                {
                    foreach (var v in added)
                    {
                        // A new Version opens its file if it is already cached, otherwise it waits
                        // for Initialize on its first request.
                        var v1 = new Version(this.provider,
                               s, v);

                        versionDic1.Add(v1.Ver, v1);
                    }
                }

                if (removed.Count() != 0)
                {
                    foreach (var v in removed)
                    {
                        versionDic1.Remove(v);
                    }
                }

                // After the swap, Versions returns the new dictionary, so the lookup below sees
                // the added versions.
                s.Reset(versionDic1);

                // Latest keeps pointing at the old object unless the provider names a different
                // version; the new latest must be a key of the swapped-in dictionary, or the
                // indexer throws KeyNotFoundException.
                if (item.LatestVersion != s.Latest.Ver)
                {
                    s.SetLatest(s.Versions[item.LatestVersion]);
                }
            }
            else
            {
                // An id the catalogue does not hold yet is built the same way Initialize builds
                // one and stored under the event's id.
                var s1 = new Software(e.SoftWareId,
                    Path.Combine(packageDirectory, item.SoftwareId));

                var index = -1;

                var newVers = item.AvailableVersions;

                while ((index += 1) < newVers.Length)
                {
                    var ver = newVers[index];
                    var v = new Version(this.provider, s1, ver);

                    s1.Versions.Add(ver, v);

                    if (item.LatestVersion == ver)
                    {
                        s1.SetLatest(v);
                    }
                }

                this.softwareDic[e.SoftWareId] = s1;
            }
        }

        /// <summary>
        /// 确保目录存在，若不存在，创建目录。
        /// </summary>
        /// <param name="directory">The directory to be checked.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EnsureDirectory(object directory)
        {
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists((string)directory))
            {
                Directory.CreateDirectory((string)directory);
            }
        }

        /// <summary>
        /// 软件，Software的缩写， 软件的信息。
        /// </summary>
        private class Software
        {
            /// <summary>
            /// 软件的版本的字典。
            /// </summary>
            private Dictionary<string, Version> versions;

            /// <summary>
            /// Initializes a new instance of the SoftUpgradeService.Software class.
            /// </summary>
            /// <param name="id">A software identifier.</param>
            /// <param name="directory"> The directory.</param>
            public Software(string id, string directory)
            {
                this.versions = new Dictionary<string, Version>();

                this.Id = id;

                this.Directory = directory;

                // Each software gets its own folder, created here so that version files can be
                // written into it later.
                EnsureDirectory(directory);
            }

            /// <summary>
            /// The id of the software.
            /// </summary>
            public string Id
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set;
            }

            /// <summary>
            /// The directory which holds the versions of this software.
            /// </summary>
            public string Directory
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set;
            }

            /// <summary>
            /// The latest version of this software.
            /// </summary>
            public Version Latest
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set;
            }

            /// <summary>
            /// 版本字典。
            /// </summary>
            public Dictionary<string, Version> Versions
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this.versions;
                }
            }

            /// <summary>
            /// Sets the latest.
            /// </summary>
            /// <param name="v">The Version to be processed.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetLatest(Version v)
            {
                this.Latest = v;
            }

            /// <summary>
            /// 重新设置版本列表。
            /// </summary>
            /// <param name="newVersions">新版本列表。</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Reset(Dictionary<string, Version> newVersions)
            {
                // Replaces the reference rather than editing the dictionary, which lets the change
                // handler build a full copy first.
                this.versions = newVersions;
            }
        }

        /// <summary>
        /// 软件的版本信息。
        /// </summary>
        private class Version : IDisposable
        {
            /// <summary>
            /// Determines whether this Version is initialized.
            /// </summary>
            private bool initialized;

            /// <summary>
            /// The file stream of the package that contains all codes of this version.
            /// </summary>
            private object fs;

            /// <summary>
            /// The upgrade data provider.
            /// </summary>
            private object provider;

            /// <summary>
            /// Initializes a new instance of the SoftUpgradeService.Version class.
            /// </summary>
            /// <param name="dataProvider">提供程序包的提供器。</param>
            /// <param name="soft">该版本隶属的软件。</param>
            /// <param name="ver">该版本的版本号。</param>
            public Version(ISoftUpgradeDataProvider dataProvider, Software soft, string ver)
            {
                this.provider = dataProvider;
                this.Software = soft;
                this.Ver = ver;
                // Opening the cached file in the constructor means a version already on disk is
                // ready without contacting the provider.
                this.LoadFile();
            }

            /// <summary>
            /// The software to which this version belongs.
            /// </summary>
            public Software Software
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set;
            }

            /// <summary>
            /// This version.
            /// </summary>
            public string Ver
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set;
            }

            /// <summary>
            /// 初始化。
            /// </summary>
            public bool Initialized
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this.initialized;
                }
            }

            /// <summary>
            /// The file size of the package.
            /// </summary>
            public int FileSize
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set;
            }

            /// <summary>
            /// The md5 of the package.
            /// </summary>
            public string Md5
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set;
            }

            /// <summary>
            /// Loads the file.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void LoadFile()
            {
                // The package file is named by the version string alone, inside the software's
                // folder.
                var path = Path.Combine(this.Software.Directory, this.Ver);

                if (File.Exists(path))
                {
                    // The stream stays open for the object's lifetime and is shared by every
                    // GetPackage call, which is why reads lock on this Version.
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                    ((FileStream)fs).Position = 0;
                    // Position is set to 0 so the hash covers the file from its start; GetPackage
                    // seeks before every read, so where GetMD5 leaves the position does not
                    // matter.
                    Md5 = ((FileStream)fs).GetMD5();
                }
                else
                {
                    // With no file, the version stays uninitialized with FileSize 0 and Md5 null
                    // until Initialize downloads it.
                    return;
                }

                // Cast to int, so the sizes and offsets used by GetPackage are limited to the int
                // range.
                FileSize = (int)((FileStream)fs).Length;

                initialized = true;

                return;
            }

            /// <summary>
            /// Initializes the core.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void InitializeCore()
            {
                byte[] bytes = null;

                // Re-checked inside the caller's lock, so a thread that waited behind a download
                // returns without fetching again.
                if (initialized)
                {
                    return;
                }

                // The whole package is fetched into memory, written to the cache folder, then
                // reopened through LoadFile so that size and hash come from the written file.
                bytes = ((ISoftUpgradeDataProvider)provider).GetFile(this.Software.Id, Ver);

                File.WriteAllBytes(Path.Combine(this.Software.Directory, Ver), bytes);

                this.LoadFile();
            }

            /// <summary>
            /// Initializes the file stream.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Initialize()
            {
                if (initialized)
                {
                    return;
                }

                lock (this)
                {
                    InitializeCore();
                }
            }

            /// <summary>
            /// 前缀的写入。
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void WritePrefix(byte[] buffer, int count)
            {
                // BitConverter uses the machine's byte order; on a little-endian host count 100
                // gives 100, 0, 0, 0 in bytes 0 to 3.
                var bytes = BitConverter.GetBytes(count);
                var index = 3;

                while (index >= 0)
                {
                    buffer[index] = bytes[index];

                    index--;
                }
            }

            /// <summary>
            /// Gets the package.
            /// </summary>
            /// <param name="startPos">The start position to read.</param>
            /// <param name="count">The count.</param>
            /// <returns>
            /// The package, prefixed with the length of its content, then the content of the file.
            /// The length of the package is determined by count.
            /// </returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] GetPackage(int startPos, int count)
            {
                // Out-of-range starts are moved to the end of the file, which yields an empty
                // slice rather than an exception.
                if (startPos < 0 || startPos > FileSize)
                {
                    startPos = FileSize;
                }

                // The slice is clipped to what remains, and the long cast keeps startPos + count
                // from overflowing int. Example: FileSize 1000, startPos 900 and count 8192 give
                // count 100 and a 106-byte buffer.
                if ((long)startPos + count > FileSize)
                {
                    count = FileSize - startPos;
                }

                // The first six bytes are the header: four for the length, byte 4 for the
                // bandwidth flag set by the caller, and byte 5 left zero here.
                var bytes = new byte[count + 6];

                // Seek and Read must run together under the lock because all callers share one
                // stream position.
                lock (this)
                {
                    ((FileStream)this.fs).Seek(startPos, SeekOrigin.Begin);

                    ((FileStream)this.fs).Read(bytes, 6, count);
                }

                this.WritePrefix(bytes, count);

                return bytes;
            }

            /// <summary>
            /// 释放。
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                // Only a version whose file was opened has a stream to close.
                if (fs != null)
                {
                    ((FileStream)fs).Close();
                }
            }
        }
    }
}
