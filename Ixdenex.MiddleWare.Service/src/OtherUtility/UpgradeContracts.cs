using System;
using System.Collections.Generic;

// The contracts of the middleware's upgrade services (FileUpgradeService, SoftUpgradeService) and
// their results.
namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public enum VersionQueryError
    {
        None,
        SoftNotFound,
        VersionNotFound,
        ServerError,
    }

    /// <summary>One published file: its category bits, feature, name and publish time (ticks).</summary>
    public class FileDescription
    {
        public int Category { get; set; }
        public string Feature { get; set; }
        public string Name { get; set; }
        public long Time { get; set; }
    }

    public interface IFileUpgradeService
    {
        FileDescription[] GetFileDescriptions(int category);
        FileMd5QueryResult StartGetFile(string fName, long ver);
        PackageResult GetFile(string fName, long ver, int startPos);
    }

    public interface ISoftUpgradeService
    {
        VersionQueryResult GetLatestVersion(string softId);
        PackageResult GetPackage(string softId, string ver, int startPos);
    }

    /// <summary>Where SoftUpgradeService gets the software, its versions and their packages.</summary>
    public interface ISoftUpgradeDataProvider
    {
        event EventHandler<VersionChangedEventArgs> Changed;
        IEnumerable<UpgradeItem> GetUpgradeItems();
        UpgradeItem GetUpgradeItem(string softwareId);
        byte[] GetFile(string softwareId, string version);
    }

    public class VersionChangedEventArgs : EventArgs
    {
        public string SoftWareId { get; set; }
    }
}
