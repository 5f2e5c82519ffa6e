using System;
using System.IO;
using log4net;
using TORTEZA.MemoryMappedFiles;

namespace TORTEZA.MboxHelper
{
    /// <summary>
    /// File work shared by the mailbox-file readers (mbox, The Bat!, Eudora, IncrediMail): the source
    /// file and the destination folder, reading blocks of the source, names and paths built from them,
    /// and the scan percentage.
    /// </summary>
    public class HelperClass
    {
        public ILog m_objLogFile = LogManager.GetLogger(typeof(HelperClass));

        /// <summary>The destination folder, ending with a path separator.</summary>
        public string m_strDestinationPath = string.Empty;

        /// <summary>The folder beside the source file that holds its attachment files.</summary>
        public string m_strAttachDirectoryName = "Attachments\\";

        private string m_strSourceFilePath = string.Empty;
        private CFile m_objSourceFile;

        public void SetSourceFilePath(ref string p_strSourceFilePath)
        {
            m_strSourceFilePath = p_strSourceFilePath ?? string.Empty;
        }

        public string GetSourceFilePath()
        {
            return m_strSourceFilePath;
        }

        public void SetDestinationFilePath(ref string p_strDestinationPath)
        {
            m_strDestinationPath = WithSeparator(p_strDestinationPath);
        }

        public string GetDestinationPath()
        {
            return m_strDestinationPath;
        }

        /// <summary>Makes the file the source and opens it for reading.</summary>
        public bool OpenFile(ref string p_strSourceFilePath)
        {
            CloseFile();
            SetSourceFilePath(ref p_strSourceFilePath);
            m_objSourceFile = new CFile(m_strSourceFilePath);
            if (!m_objSourceFile.OpenFile())
            {
                m_objSourceFile = null;
                return false;
            }
            return true;
        }

        public bool CloseFile()
        {
            if (m_objSourceFile == null)
            {
                return false;
            }
            m_objSourceFile.Dispose();
            m_objSourceFile = null;
            return true;
        }

        /// <summary>Reads p_iSize bytes of the source from p_lStartOffset (opening the source if needed).</summary>
        public bool ReadData(out byte[] p_bytData, ref long p_lStartOffset, ref int p_iSize)
        {
            p_bytData = null;
            if (m_objSourceFile == null)
            {
                string strSource = m_strSourceFilePath;
                if (!OpenFile(ref strSource))
                {
                    return false;
                }
            }
            if (p_lStartOffset < 0 || p_iSize <= 0)
            {
                return false;
            }
            return m_objSourceFile.ReadData(out p_bytData, (ulong)p_lStartOffset, (uint)p_iSize);
        }

        /// <summary>Size of the source file in bytes; -1 when there is no such file.</summary>
        public long GetFileSize()
        {
            if (string.IsNullOrEmpty(m_strSourceFilePath) || !File.Exists(m_strSourceFilePath))
            {
                return -1;
            }
            return new FileInfo(m_strSourceFilePath).Length;
        }

        /// <summary>How far through the source file the offset is, in percent.</summary>
        public int CalculatePercentage(ref long p_lCurrentOffset)
        {
            long lFileSize = GetFileSize();
            if (lFileSize <= 0)
            {
                return 0;
            }
            return (int)((p_lCurrentOffset * 100) / lFileSize);
        }

        /// <summary>The source file's name without its extension (the mailbox name).</summary>
        public string GetNameFromSourceFilePath()
        {
            return Path.GetFileNameWithoutExtension(FileName(m_strSourceFilePath));
        }

        /// <summary>The file name (with its extension) of the given path.</summary>
        public string GetNameFromSourceFilePath(ref string p_strFilePath)
        {
            return FileName(p_strFilePath);
        }

        /// <summary>The folder holding the source file, ending with a path separator.</summary>
        public string GetDirectoryPathFromSourcePath()
        {
            string strPath = m_strSourceFilePath ?? string.Empty;
            int iCut = Math.Max(strPath.LastIndexOf('\\'), strPath.LastIndexOf('/'));
            return iCut < 0 ? string.Empty : strPath.Substring(0, iCut + 1);
        }

        /// <summary>
        /// p_strDirectory + p_strName + p_strExtension, or, when that file exists, the first free
        /// name of the form "name(n)ext".
        /// </summary>
        public string CreateNewFileNameIfFileAlreadyExists(string p_strDirectory, string p_strName, string p_strExtension)
        {
            string strDirectory = WithSeparator(p_strDirectory);
            string strPath = strDirectory + p_strName + p_strExtension;
            for (int iIndex = 1; File.Exists(strPath); iIndex++)
            {
                strPath = strDirectory + p_strName + "(" + iIndex + ")" + p_strExtension;
            }
            return strPath;
        }

        private static string FileName(string p_strPath)
        {
            if (string.IsNullOrEmpty(p_strPath))
            {
                return string.Empty;
            }
            int iCut = Math.Max(p_strPath.LastIndexOf('\\'), p_strPath.LastIndexOf('/'));
            return iCut < 0 ? p_strPath : p_strPath.Substring(iCut + 1);
        }

        private static string WithSeparator(string p_strPath)
        {
            if (string.IsNullOrEmpty(p_strPath))
            {
                return string.Empty;
            }
            if (p_strPath.EndsWith("\\") || p_strPath.EndsWith("/"))
            {
                return p_strPath;
            }
            return p_strPath + (p_strPath.IndexOf('\\') >= 0 ? '\\' : Path.DirectorySeparatorChar);
        }
    }
}
