using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace CommonUtility
{
    /// <summary>The folder to pack and the archive to write.</summary>
    public class CompressParam
    {
        public string Path;
        public string SaveAsFileName;
    }

    /// <summary>Packs folders into zip archives and objects into bytes.</summary>
    public class Compressor
    {
        /// <summary>Packs the contents of the folder Path, with its sub-folders, into the zip archive SaveAsFileName.</summary>
        public bool CompressDirectory(CompressParam p_objCompressParam)
        {
            ZipFile.CreateFromDirectory(p_objCompressParam.Path, p_objCompressParam.SaveAsFileName, CompressionLevel.Optimal, false);
            return true;
        }

        /// <summary>Unpacks the zip archive into the folder.</summary>
        public bool DecompressZipFile(string p_strZipFilePath, string p_strDestinationDirectory)
        {
            ZipFile.ExtractToDirectory(p_strZipFilePath, p_strDestinationDirectory);
            return true;
        }

        /// <summary>The object's BinaryFormatter bytes (the form the mail blobs are stored in).</summary>
        public byte[] GetByteFromObject(object p_obj)
        {
            using (MemoryStream objStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(objStream, p_obj);
                return objStream.ToArray();
            }
        }
    }

    /// <summary>MD5 values as upper-case hex strings.</summary>
    public class MD5HashCalculator
    {
        /// <summary>The MD5 of the string's UTF-8 bytes.</summary>
        public string ComputeMD5HashForString(string p_strValue)
        {
            using (MD5 objMD5 = MD5.Create())
            {
                return ToHex(objMD5.ComputeHash(Encoding.UTF8.GetBytes(p_strValue)));
            }
        }

        /// <summary>The MD5 of a new GUID: a random identifier in MD5 form.</summary>
        public string GetRandomMD5()
        {
            return ComputeMD5HashForString(Guid.NewGuid().ToString());
        }

        private static string ToHex(byte[] p_arrHash)
        {
            return BitConverter.ToString(p_arrHash).Replace("-", "");
        }
    }

    /// <summary>Frees memory between long jobs.</summary>
    public class GCHandler
    {
        public void GC_Collect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
