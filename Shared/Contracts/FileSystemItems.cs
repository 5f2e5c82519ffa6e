using System;
using System.Collections.Generic;
using System.IO;

namespace TORTEZA.FileSystemItems
{
    /// <summary>A file found in a disk image by a storage reader.</summary>
    [Serializable]
    public class SysFile
    {
        public string FileID;
        public string Name;
        public List<string> FilePath;
        public long ActualSize;
        public long SizeOnDisk;
    }

    /// <summary>An Exchange database held in a disk image: its extents and the image stream.</summary>
    [Serializable]
    public class EDBFile : SysFile
    {
        public List<long> Offsets;
        public List<long> Sizes;
        public List<long> STMOffsets;
        public List<long> STMSizes;
        [NonSerialized]
        public Stream VMReaderStream;
    }
}
