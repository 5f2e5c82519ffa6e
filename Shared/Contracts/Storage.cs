using System;
using TORTEZA.FileSystemItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;

namespace TORTEZA.Storage
{
    /// <summary>Raised with a file a storage reader found.</summary>
    public delegate void FileFound(SysFile p_objFile);

    /// <summary>Raised with the scan progress in percent.</summary>
    public delegate void UpdateProgress(int p_iPercent);

    /// <summary>A reader of disk images (E01): it scans the image for mail stores.</summary>
    public interface IStorageReader
    {
        string ReaderID { get; }

        event FileFound eFileFound;
        event UpdateProgress eUpdatePercent;

        bool Scan(FSReaderScanParams p_objScanParams);
    }
}

namespace TORTEZA.Reader.Reader2.ICloudReader
{
    /// <summary>A reader that downloads its mailbox first and can resume a stopped download.</summary>
    public interface ICloudReader : IReader2
    {
        bool Resume();
        int GetLastErrorCode(out string p_strErrorMessage);
    }

    /// <summary>ScanParams of a cloud reader.</summary>
    [Serializable]
    public class DownloadParams : ScanParams
    {
    }
}

namespace TORTEZA.FileSystemItems
{
    /// <summary>Which mail stores a disk image scan looks for.</summary>
    [Serializable]
    public struct SCAN_FILTER
    {
        public bool EDB;
        public bool PST;
        public bool OST;
    }

    /// <summary>The scan a storage reader runs.</summary>
    [Serializable]
    public class FSReaderScanParams
    {
        public SCAN_FILTER ScanFilter;
        public ScanType ScanType;
    }

    /// <summary>The image a storage reader opens.</summary>
    [Serializable]
    public class FileSystemReaderParams
    {
        public string DriveFilePath;
    }

    /// <summary>What a storage reader factory needs.</summary>
    [Serializable]
    public class StorageParams
    {
        public FileSystemReaderParams FileSystemReaderParams;
    }
}
