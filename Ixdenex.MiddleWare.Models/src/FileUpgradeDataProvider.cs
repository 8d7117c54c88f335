/*
 * Serves a fixed catalogue of package files and their bytes for an upgrade flow.
 * GetAllPublishedFiles returns the first list until Switch is called and the second list
 * afterwards, remembering which one it returned. GetFile searches that remembered list and loads
 * the match from the assembly's embedded resources, so GetAllPublishedFiles must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixdenex.MiddleWare.Models
{
    public class FileUpgradeDataProvider : IFileUpgradeDataProvider
    {
        private SoftPackageFile[] files1;
        private SoftPackageFile[] files2;

        /// <summary>
        /// Set by Switch and never cleared, so the second list is served for the rest of this
        /// instance's life.
        /// </summary>
        private bool switched = false;
        /// <summary>
        /// Makes the stamping in GetAllPublishedFiles happen once, so the stamped times stay the
        /// same across later calls.
        /// </summary>
        private bool timeAttached = false;

        public FileUpgradeDataProvider()
        {
            files1 = new SoftPackageFile[]{
                new SoftPackageFile{Category=1,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "_CodeSignature/CodeResources"},
                new SoftPackageFile{Category=1,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "Frameworks/libboost_atomic.dylib"},
                new SoftPackageFile{Category=1,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "Frameworks/libboost_chrono.dylib"},
                new SoftPackageFile{Category=2,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "Resources/zh-Hans.lproj/InfoPlist.strings"},
                new SoftPackageFile{Category=3,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "com.dralevel.tiger.server"}
            };


            files2 = new SoftPackageFile[] {
                new SoftPackageFile{Category = 1, Feature = "p://v5.pub", FileName = "_CodeSignature/CodeResources", ResourceName="CodeResources1"},
                new SoftPackageFile{Category=1,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "Frameworks/libboost_chrono.dylib"},
                new SoftPackageFile{Category=2,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "Resources/zh-Hans.lproj/InfoPlist.strings"},
                new SoftPackageFile{Category=3,Feature = "p://v5.pub", PublishTime=new DateTime(2020, 1, 1), FileName = "com.dralevel.tiger.server"},
                new SoftPackageFile{Category = 1, Feature = "p://v5.pub", FileName = "Frameworks/libssl.1.0.0.dylib"},
                new SoftPackageFile{Category = 1, Feature = "p://v5.pub", FileName = "Frameworks/libssl.dylib"}
            };
        }

        public void Switch()
        {
            this.switched = true;
        }

        /// <summary>
        /// Stays null until GetAllPublishedFiles runs, and GetFile dereferences it.
        /// </summary>
        private SoftPackageFile[] currentFiles;

        public IEnumerable<PublishedFile> GetAllPublishedFiles()
        {
            if(!this.switched)
            {
                currentFiles = files1;
                return files1;
            }

            // Entries built without PublishTime hold DateTime.MinValue. They get the current time
            // once, so they look newly published after the switch.
            if(!this.timeAttached)
            {
                foreach(var item in this.files2)
                {
                    if (item.PublishTime == DateTime.MinValue)
                        item.PublishTime = DateTime.Now;
                }
                this.timeAttached = true;
            }
            currentFiles = files2;
            return files2;
        }


        public byte[] GetFile(string fName, DateTime publishTime)
        {
            // Name and time must both match exactly, so callers pass a time taken from
            // GetAllPublishedFiles. First throws InvalidOperationException when nothing matches.
            var file = currentFiles.First(f => f.FileName == fName && f.PublishTime == publishTime);

            // For example, CodeResources in the second list maps to
            // MiddleWare.Models.CodeResources1. Entries without ResourceName use their FileName.
            var fn = "MiddleWare.Models." + (file.ResourceName ?? file.FileName);

            Stream stream = typeof(FileUpgradeDataProvider).Assembly.GetManifestResourceStream(fn);
                
            try
            {
                // A missing resource gives null rather than an exception.
                if (stream == null)
                    return null;
                var bs = new byte[stream.Length];
                stream.Read(bs, 0, bs.Length);
                return bs;
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }
    }
}
