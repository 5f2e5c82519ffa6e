#region Using Directives

using System;
using System.IO;
using System.Data;
using Logger;
using System.Text;

#endregion //Using Directives

namespace SysFramework.Library
{
    class CSVReport
    {
        #region Variable Declarations

        private const string CLASS_NAME = "CSVReport";
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        #endregion // Variable Declarations

        #region Internal Methods

        /// <summary>
        /// Populates the data in the datatable into a CSV file. 
        /// If the same file exists in the location it is appended to or overwritten, depending on the append flag.
        /// </summary>
        /// <param name="dtable">
        /// Parameter passed as an argument to the CreateCSVfile function. 
        /// It is the DataTable that contains the Data to be populated in the csv file
        /// </param>
        /// <param name="strFilePath">
        /// Parameter used to pass the complete path along with the filename and extension to locate a file on the disk.
        /// </param>
        /// <returns>
        /// Returns a boolean value that speciefies whether the csv file is successfully created.
        /// </returns>
        internal bool CreateCSVfile(DataTable dtable, ref string strFilePath, bool append, bool CreateNewFileIfMaxSizeExceeds, long MaxCsvSize)
        {
            string s = null;
            StreamWriter objWriter = null;
            Boolean bResult = false;
            Boolean bAppendFile1 = false;
            FileInfo fileInfo = null;
            try
            {
                if (File.Exists(strFilePath))
                {
                    bAppendFile1 = true;                    
                    // To check its size
                    if (CreateNewFileIfMaxSizeExceeds)
                    {
                        fileInfo = new FileInfo(strFilePath);
                        // Only a file already larger than MaxCsvSize triggers a new file; the
                        // current batch is written in full even if it pushes the file past the
                        // limit.
                        if (fileInfo.Length > MaxCsvSize)
                        {
                            bAppendFile1 = false;
                            // name it with format Name(sequence number)
                            strFilePath = strFilePath.Substring(0, strFilePath.LastIndexOf('\\')) + "\\" + GetNewFileName(strFilePath);
                        }
                    }
                }
                // The stream opens in append mode only when the caller asks, even for an existing
                // file; a rolled-over path is normally new, so the flag then has no effect.
                objWriter = new StreamWriter(strFilePath, append);
                int iColCount = dtable.Columns.Count;
                // The header part is written if the file is a new one. 
                int i;
                // The header is written when the target was absent, was rolled over or is being
                // overwritten, so appending to an existing file never repeats the caption line.
                if (!bAppendFile1 || !append)
                {
                    for (i = 0; i < iColCount; i++)
                    {
                        objWriter.Write(dtable.Columns[i].Caption);
                        if (i < iColCount - 1)
                        {
                            objWriter.Write(",");
                        }
                    }
                    objWriter.Write(objWriter.NewLine);
                }
                // The data rows are added to the csv file 
                int k;
                StringBuilder sb;
                char c;
                foreach (DataRow dr in dtable.Rows)
                {
                    for (k = 0; k < iColCount; k++)
                    {
                        // A DBNull cell writes nothing, leaving an empty field between the commas
                        // so later columns keep their positions.
                        if (!Convert.IsDBNull(dr[k]))
                        {
                            s = dr[k].ToString();                            

                            // These three escapes are decoded before quoting, so "a%2Fb" becomes
                            // "a/b"; "%25" is handled after "%2F", so "%252F" ends as "%2F" rather
                            // than "/".
                            s = s.Replace("%2F", "/");
                            s = s.Replace("%25", "%");
                            s = s.Replace("%5C", "\\");
                            
                            // A field is wrapped in quotes only when it holds a comma, quote or
                            // line break, and each inner quote is doubled: He said "hi", becomes
                            // "He said ""hi"",".
                            if (s.Contains(",") || s.Contains("\"") || s.Contains("\r") || s.Contains("\n"))
                            {
                                sb = new StringBuilder();
                                sb.Append("\"");
                                foreach (char c_loopVariable in s)
                                {
                                    c = c_loopVariable;
                                    if ((c == '"'))
                                    {
                                        sb.Append("\"\"");
                                    }
                                    else
                                    {
                                        sb.Append(c);
                                    }
                                }
                                sb.Append("\"");
                                s = sb.ToString();
                            }
                            objWriter.Write(s);
                        }
                        if (k < iColCount - 1)
                        {
                            objWriter.Write(",");
                        }
                    }
                    objWriter.Write(objWriter.NewLine);
                }
                bResult = true;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateCSVfile", objException);
            }
            finally
            {
                if (objWriter != null)
                {
                    objWriter.Close();
                    objWriter = null;
                }
                // Clearing the parameter only drops this method's local reference; the caller's
                // table is untouched.
                dtable = null;
            }
            return bResult;
        }
        /// <summary>
        /// Returns only the file name and extension, not the folder; returns null if an exception
        /// is logged.
        /// </summary>
        internal string GetNewFileName(string FilePath)
        {
            string s = null;
            int SequenceNumber = 0;
            string StorageLocation = null;
            try
            {
                StorageLocation = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                StorageLocation = StorageLocation.TrimEnd(new char[] { '\\' });
                string FileName = Path.GetFileNameWithoutExtension(FilePath);
                // Text from the first "(" onward is cut so that "Report(2).csv" restarts numbering
                // from "Report" rather than nesting as "Report(2)(1)".
                if (FileName.Contains("("))
                {
                    FileName = FileName.Substring(0, FileName.IndexOf("("));
                    FileName = FileName.TrimEnd(new char[] { '(' });
                }
                string Extension = Path.GetExtension(FilePath);
                // Path.GetExtension already includes the dot, so this branch adds one only to a
                // value without it.
                if (!String.IsNullOrEmpty(Extension) && (!Extension.Contains(".")))
                {
                    Extension = "." + Extension;
                }
                string OriginalFileName = FileName;
                s = FileName;
                ChkFileOrFolderExist(StorageLocation, ref FileName, Extension, OriginalFileName, ref SequenceNumber);
                s = FileName + Extension;
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNewFileName", exc);
            }
            return s;
        }
        /// <summary>
        /// Raises SequenceNumber until neither a file nor a folder has the name, e.g. "Report(1)",
        /// then "Report(2)"; numbering starts at 1 and the bare name is kept if free.
        /// </summary>
        private void ChkFileOrFolderExist(string OriginalFileStoragePath, ref string FileName, string Extension, string OriginalFileName, ref int SequenceNumber)
        {
            while (File.Exists(OriginalFileStoragePath.TrimEnd(new char[] { '\\' }) + "\\" + FileName + Extension))
            {
                SequenceNumber = SequenceNumber + 1;
                FileName = OriginalFileName + "(" + SequenceNumber + ")";
                while (Directory.Exists(OriginalFileStoragePath.TrimEnd(new char[] { '\\' }) + "\\" + FileName + Extension))
                {
                    SequenceNumber = SequenceNumber + 1;
                    FileName = OriginalFileName + "(" + SequenceNumber + ")";
                    ChkFileOrFolderExist(OriginalFileStoragePath, ref FileName, Extension, OriginalFileName, ref SequenceNumber);
                }
            }
            // Checked again after the file loop because a free file name may still clash with a
            // folder of the same name.
            while (Directory.Exists(OriginalFileStoragePath.TrimEnd(new char[] { '\\' }) + "\\" + FileName + Extension))
            {
                SequenceNumber = SequenceNumber + 1;
                FileName = OriginalFileName + "(" + SequenceNumber + ")";
                ChkFileOrFolderExist(OriginalFileStoragePath, ref FileName, Extension, OriginalFileName, ref SequenceNumber);
            }
        }
        /// <summary>
        /// Each CreateCSVfile call opens and closes its own writer, so no file stays open here.
        /// </summary>
        internal void Close()
        {
        }
        #endregion
    }
}
