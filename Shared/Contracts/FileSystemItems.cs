using System;
using System.Collections.Generic;

namespace TORTEZA.FileSystemItems
{
    /// <summary>The folder of a disk image a file was found in, and the storage reader that found it.</summary>
    [Serializable]
    public class SysFolderID
    {
        public string ReaderID;
    }

    /// <summary>The identity of a file found in a disk image.</summary>
    [Serializable]
    public class SysFileID
    {
        public SysFolderID ParentFolderID;
    }

    /// <summary>A file found in a disk image by a storage reader.</summary>
    [Serializable]
    public class SysFile
    {
        public SysFileID FileID;
        public string Name;
        public List<string> FilePath;
        public long ActualSize;
        public long SizeOnDisk;
    }

    /// <summary>An Exchange database held in a disk image: the extents of its file (and .stm file) and the image stream.</summary>
    [Serializable]
    public class EDBFile : SysFile
    {
        public List<long> Offsets;
        public List<long> Sizes;
        public List<long> STMOffsets;
        public List<long> STMSizes;
        [NonSerialized]
        public object VMReaderStream;
    }
}
