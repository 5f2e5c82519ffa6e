/*
 * Gathers the delegate types through which MailExaminerManager reports percentages, found files
 * and mailbox items, export progress, folder completion, and indexing pause, resume or running
 * state. Alongside them sit two static file-name helpers and plain data classes describing a
 * reader, a writer, a license-parsing property and a category. The helpers never let an exception
 * escape: a failure is logged through the shared m_objLogFile with CLASS_NAME and the current
 * string is returned. ReaderType is the enum held in ReaderDetails.readerType.
 */
using System;

using System.IO;
using System.Windows.Forms;



using Microsoft.Win32;

using SSReader = TORTEZA.Reader;

using TORTEZA;
using TORTEZA.FileSystemItems;
using TORTEZA.MailExaminerCommon;
using Logger;
using TORTEZA.ReaderManager;
using TORTEZA.Reader;


namespace MailExaminerManager
{
    public partial class MailExaminerManager
    {
        //Delegates

        #region ICloudReader
        public delegate void UpdatePercentage_IStorageReader(int p_Percentage);
        #endregion

        
        public delegate void UpdatePercent(int p_iPercentage);
        public delegate void UpdateDequeForIndexPercent(int p_iPercentage);
        public delegate void FileFoundDelegate(TORTEZA.FileSystemItems.SysFile p_SysFile);

        public delegate void ExportStatus(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo);
        public delegate void ExportComplete(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo);

        /// <summary>
        /// The nine item-found delegates differ only in name; each passes the item as object, so
        /// handlers cast it themselves.
        /// </summary>
        public delegate void Mailbox_Found(object p_obj);
        public delegate void Folder_Found(object p_obj);
        public delegate void Calendar_Found(object p_obj);
        public delegate void Mail_Found(object p_obj);
        public delegate void Attachment_Found(object p_obj);
        public delegate void Task_Found(object p_obj);
        public delegate void Contact_Found(object p_obj);
        public delegate void Journal_Found(object p_obj);
        public delegate void Note_Found(object p_obj);

        public delegate void Folder_Items_Completed(TORTEZA.MailExaminerCommon.ClsFolderCompletion p_ClsFolderCompletion);
        /// <summary>
        /// The bool says whether indexing is running, and the folder ID and file path name the
        /// source it applies to.
        /// </summary>
        public delegate void IndexingThreadRunning(bool p_isRunning, string p_folderID, string p_filePath);

        /// <summary>
        /// Pause, resume and drive-full notices carry no arguments, so any context must come from
        /// the handler's own state.
        /// </summary>
        public delegate void ExaminerResumeIndex();
        public delegate void ExaminerPauseIndex();

        public delegate void ExportDriveFullInfo();

        /// <summary>
        /// Fills in ".eml" only for an embedded item whose extension is null or empty, e.g. (true,
        /// null) yields ".eml" while (false, "") yields "".
        /// </summary>
        private static string GetExtensionForEmbededFile(bool Embeded, string Extension)
        {
            try
            {
                if (Embeded && string.IsNullOrEmpty(Extension))
                    Extension = ".eml";
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetExtensionForEmbededFile", Ex);
            }
            return Extension;
        }
        
        /// <summary>
        /// Removes the invalid chars from file name.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        /// <Date>16-May-2016</Date>
        public static string RemoveInvalidCharsFromFileName(string filename)
        {
            // Starts from the input; a null filename makes Replace throw, which is logged, and
            // null comes back.
            string _FileName = filename;
            try
            {
                // One pass per invalid character, each swapped for '_', so the length stays the
                // same.
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    _FileName = _FileName.Replace(c, '_');
                }
                // A name longer than 250 characters is cut to exactly 250 from the start; a
                // 251-character name loses only its last character.
                if (_FileName.Length > 250)
                    _FileName = _FileName.Substring(0, 250);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveInvalidCharsFromFileName", ex);
            }
            return _FileName;
        }

        /// <summary>
        /// contains the reader details
        /// </summary>
        public class ReaderDetails
        {
            public string Name;
            public string Extensions;
            public string DllName;
            public string Version;
            public string Category;
            public string SupportedScanModes;
            public string ClassName;
            public string PortNumber;
            public string HostName;
            public ReaderType readerType;

            /// <summary>
            /// Strings default to empty so callers can compare or concatenate without null checks;
            /// readerType stays 0, which is GeneralReaders.
            /// </summary>
            public ReaderDetails()
            {
                Name = string.Empty;
                Extensions = string.Empty;
                DllName = string.Empty;
                Version = string.Empty;
                Category = string.Empty;
                SupportedScanModes = string.Empty;
                ClassName = string.Empty;
                PortNumber = string.Empty;
                HostName = string.Empty;
            }
        }
        /// <summary>
        /// contains the writer details
        /// </summary>
        public class WriterDetails
        {
            public string Name;
            public string Extensions;
            public string DllName;
            public string Version;
            public string Category;
            public string SupportedScanModes;

            /// <summary>
            /// Initializes the six writer strings to empty; writers carry no class name, host, port
            /// or reader type.
            /// </summary>
            public WriterDetails()
            {
                Name = string.Empty;
                Extensions = string.Empty;
                DllName = string.Empty;
                Version = string.Empty;
                Category = string.Empty;
                SupportedScanModes = string.Empty;
            }
        }

        /// <summary>
        /// Contains the details of the property. (Specific for License Parsing ML).
        /// </summary>
        internal class PropertyDetails
        {
            internal string Name;
            internal string DisplayName;

            internal bool ShowInOutputFile;

            //Type of the Property Value... It can be the int type (Int) or string type (Str)....
            internal string Type;
        }

        /// <summary>
        /// Contains the details of the Categories. (Specific for License Parsing ML).
        /// </summary>
        internal class CategoryDetails
        {
            /// <summary>
            /// Inside MailExaminerManager this nested class hides the namespace-level
            /// CategoryDetails, which also holds an Extension list.
            /// </summary>
            internal string Name;
            internal string ParentCategoryName;
        }


        /// <summary>
        /// Each member has an explicit value, so an int kept in storage maps back to the same
        /// member; similar names such as CloudReaders, Cloud and CloudReader, or FILE and File, are
        /// still separate values.
        /// </summary>
        public enum ReaderType
        {
            /// <summary>
            /// Only the first four members carry a Description attribute; a DescriptionAttribute
            /// lookup on any later member finds none.
            /// </summary>
            [System.ComponentModel.Description("General Reader")]
            GeneralReaders = 0,
            [System.ComponentModel.Description("Cloud Reader")]
            CloudReaders = 1,
            [System.ComponentModel.Description("NSF Reader")]
            NSFReader = 2,
            [System.ComponentModel.Description("E01 Reader")]
            E01Reader = 3,
            // Reader kinds the window and the services record for a source file.
            Reader2 = 4,
            Online = 5,
            Cloud = 6,
            CloudReader = 7,
            E01 = 8,
            EDB = 9,
            Eml = 10,
            EmailReader = 11,
            FILE = 12,
            File = 13,
            FileSystemReader = 14,
            STORAGE_FILE = 15,
            Lib = 16,
            Import = 17,
            DBArchieve = 18,
            Advance = 19,
            OutlookProfileLookUpEDBReader = 20,
            // Kinds the main window (MailExaminer) records: a file picked by type, a disk image, a standard PST, an mbox.
            FileType = 21,
            ImageFile = 22,
            StandardPST = 23,
            UniversalNix = 24
        }

        /// <summary>
        /// Private enum with implicit values Start = 0 and End = 1.
        /// </summary>
        private enum Position
        {
            Start,
            End
        }
    }
}
