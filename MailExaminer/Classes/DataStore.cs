/*
 * Builds empty DataTables with fixed schemas, one method per table, each call returning a new
 * table that nothing else shares. Column names come from the constant classes in Mail_DataStore,
 * so changing a constant renames that column for every reader. Columns given only a name get the
 * DataTable default type of string; the few typed columns (bool, byte[], object) are set
 * explicitly. The order in each method is the table's ordinal order.
 */
using System.Data;
using System.Runtime.CompilerServices;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Class for storing the Database
    /// </summary>
    internal static class DataStore
    {
        private static string CLASS_NAME = "DataStore";

        #region DataTables
        #region DataTables for Rendering

        /// <summary>
        /// Returns data table for AllFiles
        /// Used in ScanMode Form
        /// </summary>
        /// <returns>Columns defined AllFileData DT </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DataTable GetEmptyAllFileDT()
        {
            // The collection initializer calls Columns.Add once per entry: the braced pair uses
            // Add(name, type) for a bool column, each bare constant uses Add(name) and gives a
            // string column. The sixteen columns take ordinals 0 (CHECKBOX) to 15 (APPDBPATH),
            // with SCANMODE before PERCENT and STATUS. Because SIZE is text, a sort on it compares
            // characters, so "10" comes before "9".
            return new DataTable(Mail_DataStore.AllFileColumn.TABLENAME) 
            { 
                Columns =
                {
                    {Mail_DataStore.AllFileColumn.CHECKBOX, typeof(bool)},
                    Mail_DataStore.AllFileColumn.FILEPATH,
                    Mail_DataStore.AllFileColumn.FILENAME,
                    Mail_DataStore.AllFileColumn.SIZE,
                    Mail_DataStore.AllFileColumn.TYPE,
                    Mail_DataStore.AllFileColumn.SCANMODE,
                    Mail_DataStore.AllFileColumn.PERCENT,
                    Mail_DataStore.AllFileColumn.STATUS,
                    Mail_DataStore.AllFileColumn.STATUS_MSG,
                    Mail_DataStore.AllFileColumn.MAILCOUNT,
                    Mail_DataStore.AllFileColumn.READERTYPE,
                    Mail_DataStore.AllFileColumn.READER_MD5,
                    Mail_DataStore.AllFileColumn.STARTTIME,
                    Mail_DataStore.AllFileColumn.ENDTIME,
                    Mail_DataStore.AllFileColumn.UPLOADSTATUS,
                    Mail_DataStore.AllFileColumn.APPDBPATH
                }
            };
        }

        /// <summary>
        /// Returns data table for DuplicateMail
        /// Used in Mailviewer Form
        /// </summary>
        /// <returns>Columns defined DuplicateMails DT </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DataTable GetEmptyDupMailDT()
        {
            // The table name here is a literal, not a constant. ATTACHMENT is typed byte[] and
            // comes first; the ten columns after it, dates and SIZE included, are strings.
            return new DataTable("DuplicateMails") 
            {
                Columns =
                {
                    {Mail_DataStore.MailsDTCols.ATTACHMENT, typeof(byte[])},
                    Mail_DataStore.MailsDTCols.SUBJECT,
                    Mail_DataStore.MailsDTCols.FROM,
                    Mail_DataStore.MailsDTCols.TO,
                    Mail_DataStore.MailsDTCols.SENT,
                    Mail_DataStore.MailsDTCols.RECEIVED,
                    Mail_DataStore.MailsDTCols.SIZE,
                    Mail_DataStore.MailsDTCols.MD5,
                    Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID,
                    Mail_DataStore.MailsDTCols.FILEPATH,
                    Mail_DataStore.MailsDTCols.OCCURRENCE
                }
            };
        }

        /// <summary>
        /// Returns a table of four string columns; ViewDupMailColumn's CHECKBOX, READER_ID and
        /// COMP_MAIL_ID are not among them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DataTable GetEmpty_ViewDupMailDT()
        {
            // FOLDERPATH is added before FOLDERNAME, the reverse of their declaration order, so
            // ordinal 1 is the folder path.
            return new DataTable(Mail_DataStore.ViewDupMailColumn.TABLENAME) 
            {
                Columns =
                    {
                        {Mail_DataStore.ViewDupMailColumn.FILEPATH,typeof(string)},
                        {Mail_DataStore.ViewDupMailColumn.FOLDERPATH,typeof(string)},
                        {Mail_DataStore.ViewDupMailColumn.FOLDERNAME,typeof(string)},
                        {Mail_DataStore.ViewDupMailColumn.MD5,typeof(string)}
                    }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DataTable GetEmpty_ViewLogDT()
        {
            // LogDate names the column "EventTime"; as it holds text, sorting on it matches time
            // order only if every value uses one fixed, zero-padded format.
            return new DataTable(Mail_DataStore.ViewLogColumn.TABLENAME) 
            {
                Columns =
                    {
                        {Mail_DataStore.ViewLogColumn.LogLabel, typeof(string)},
                        {Mail_DataStore.ViewLogColumn.LogDescription, typeof(string)},
                        {Mail_DataStore.ViewLogColumn.LogDate, typeof(string)},
                        {Mail_DataStore.ViewLogColumn.LogUserName, typeof(string)}
                    }
            };
        }

        /// <summary>
        /// Like GetEmptyAllFileDT but with fewer status columns, plus E01FilePath and an
        /// object-typed Tag, under the literal name "AllE01FileData".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DataTable GetE01FileDetailsBlankDT()
        {
            DataTable objE01Table = null;
            objE01Table = new DataTable("AllE01FileData");
            objE01Table.Columns.Add(Mail_DataStore.AllFileColumn.CHECKBOX, typeof(bool));
            objE01Table.Columns.Add(Mail_DataStore.AllFileColumn.FILEPATH);
            objE01Table.Columns.Add(Mail_DataStore.AllFileColumn.FILENAME);
            objE01Table.Columns.Add(Mail_DataStore.AllFileColumn.SIZE);
            objE01Table.Columns.Add(Mail_DataStore.AllFileColumn.TYPE);
            objE01Table.Columns.Add(Mail_DataStore.AllFileColumn.READERTYPE);
            objE01Table.Columns.Add(Mail_DataStore.AllFileColumn.E01FilePath);
            // Tag is built as a DataColumn so its type can be object, letting each row hold any
            // value.
            DataColumn objColumn = new DataColumn();
            objColumn.ColumnName = Mail_DataStore.AllFileColumn.Tag;
            objColumn.Caption = Mail_DataStore.AllFileColumn.Tag;
            objColumn.DataType = typeof(object);
            objE01Table.Columns.Add(objColumn);

            return objE01Table;
        }

        #endregion
    }
    #endregion
}
