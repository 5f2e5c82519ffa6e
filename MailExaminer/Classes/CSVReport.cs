/*
 * Exports a DataTable's rows as fully quoted CSV lines, raising EntryAddedEvent with a running
 * count after each row and CompletedEvent when writing ends, even on failure. CreateCSVfile drives
 * the loop, OpenFile opens each output file and writes the caption header when needed, and
 * ToCsvLine formats both headers and rows. StopProcess sets a volatile flag that the loop checks
 * before each row, so it can be called from another thread.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Writes a table to a CSV file (header row, quoted fields), row by row, reporting each row written; with the
    /// size limit it goes on in a new file ("name_1.csv", "name_2.csv"…) once a file reaches the limit (in MB).
    /// </summary>
    internal class CSVReport
    {
        internal delegate void EntryAddedDelegate(int Count);
        internal delegate void CompletedDelegate();

        internal event EntryAddedDelegate EntryAddedEvent;
        internal event CompletedDelegate CompletedEvent;

        private volatile bool m_blStop;

        /// <summary>Stops the file being written after the current row.</summary>
        internal void StopProcess()
        {
            m_blStop = true;
        }

        internal bool CreateCSVfile(DataTable p_dtSource, ref string p_strFilePath, bool p_blAppend, bool p_blCreateNewFileIfMaxSizeExceeds, long p_MaxCsvSizeInMB)
        {
            // Zero or a negative size means no limit; for example, 5 MB gives 5,242,880 bytes.
            long lMaxBytes = p_MaxCsvSizeInMB > 0 ? p_MaxCsvSizeInMB * 1024 * 1024 : long.MaxValue;
            string strBasePath = p_strFilePath;
            int iFileIndex = 0;
            int iCount = 0;
            StreamWriter writer = null;
            try
            {
                writer = OpenFile(p_strFilePath, p_blAppend, p_dtSource);
                foreach (DataRow row in p_dtSource.Rows)
                {
                    if (m_blStop) break;
                    // The size is checked before a row is written, so a file can exceed the limit
                    // by one row, and a new file is opened only when another row remains.
                    if (p_blCreateNewFileIfMaxSizeExceeds && writer.BaseStream.Length >= lMaxBytes)
                    {
                        writer.Dispose();
                        iFileIndex++;
                        // Suffixes are built from the original path, so "out.csv" becomes
                        // "out_1.csv", then "out_2.csv"; the caller's path ends up holding the
                        // last file written.
                        p_strFilePath = Path.Combine(Path.GetDirectoryName(strBasePath), Path.GetFileNameWithoutExtension(strBasePath) + "_" + iFileIndex + Path.GetExtension(strBasePath));
                        writer = OpenFile(p_strFilePath, false, p_dtSource);
                    }
                    writer.WriteLine(ToCsvLine(row.ItemArray));
                    iCount++;
                    if (EntryAddedEvent != null) EntryAddedEvent(iCount);
                }
                // Returns false whenever a stop was requested, even if it came after the last row.
                return !m_blStop;
            }
            finally
            {
                if (writer != null) writer.Dispose();
                if (CompletedEvent != null) CompletedEvent();
            }
        }

        private static StreamWriter OpenFile(string p_strPath, bool p_blAppend, DataTable p_dtSource)
        {
            // The header is skipped only when appending to an existing non-empty file.
            bool blWriteHeader = !(p_blAppend && File.Exists(p_strPath) && new FileInfo(p_strPath).Length > 0);
            StreamWriter writer = new StreamWriter(p_strPath, p_blAppend, Encoding.UTF8);
            if (blWriteHeader)
            {
                object[] arrHeaders = new object[p_dtSource.Columns.Count];
                for (int i = 0; i < arrHeaders.Length; i++) arrHeaders[i] = p_dtSource.Columns[i].Caption;
                writer.WriteLine(ToCsvLine(arrHeaders));
            }
            return writer;
        }

        private static string ToCsvLine(object[] p_arrValues)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < p_arrValues.Length; i++)
            {
                if (i > 0) sb.Append(',');
                // Nulls become empty quoted fields, and embedded quotes are doubled, so a"b is
                // written as "a""b".
                sb.Append('"').Append(Convert.ToString(p_arrValues[i]).Replace("\"", "\"\"")).Append('"');
            }
            return sb.ToString();
        }
    }
}
