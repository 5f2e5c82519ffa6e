/*
 * Defines the column layout for a table of mail records. The nested MailDT class holds each column
 * name as a string field, so callers can address cells by name. GetEmptyMailDT builds a fresh
 * DataTable with twelve typed columns in a fixed order. On an exception it logs the error and
 * returns whatever it built so far, which may be null.
 */
#region NameSpaces

using System;
using System.Data;
using Logger;

#endregion NameSpaces

namespace MailExaminerManager.Classes
{
    public class DataStoreManager
    {
        /// <summary>
        /// One logger, created when the class is first used and shared by every call.
        /// </summary>
        static ExceptionLogger m_objLogFile = new ExceptionLogger("DataStore");

        public static class MailDT
        {
            internal static string TABLE_NAME = "MailDT";
            internal static string SELECT_ALL = "Select_All";
            internal static string ISATTACHMENT = "IsAttach";
            internal static string ATTACHMENT = "Attachment";

            internal static string SUBJECT = "Subject";
            internal static string FROM = "MailFrom";
            internal static string TO = "Recipient";

            internal static string SENT = "Sent";
            internal static string RECEIVED = "Received";

            internal static string SIZE = "Size";

            internal static string COMPLETE_MAIL_ID = "CompMailId";
            internal static string READER_ID = "ReaderId";

            internal static string MD5 = "MD5Text";

            internal static string OCCURRENCE = "Occurrence";

            public static DataTable GetEmptyMailDT()
            {
                DataTable dt = null;
                try
                {
                    // Column order matters: the bracketed markers give zero-based indices, so
                    // adding a column anywhere but the end shifts the position of each later one.
                    dt = new DataTable(TABLE_NAME);
                    //[0]
                    dt.Columns.Add(ISATTACHMENT, typeof(Boolean));
                    dt.Columns.Add(ATTACHMENT, typeof(byte[]));
                    dt.Columns.Add(SUBJECT, typeof(string));
                    dt.Columns.Add(FROM, typeof(string));
                    dt.Columns.Add(TO, typeof(string));
                    //[5]
                    dt.Columns.Add(SENT, typeof(string));
                    // Dates and size are text columns, so sorting or filtering on them compares
                    // strings; for example, "9" sorts after "10".
                    dt.Columns.Add(RECEIVED, typeof(string));
                    dt.Columns.Add(SIZE, typeof(string));
                    dt.Columns.Add(COMPLETE_MAIL_ID, typeof(string));
                    dt.Columns.Add(READER_ID, typeof(string));
                    //[10]
                    dt.Columns.Add(MD5, typeof(string));
                    dt.Columns.Add(OCCURRENCE, typeof(int));
                }
                catch (Exception exc)
                {
                    m_objLogFile.LogError("DataStoreManager", "GetEmptyMailDT()", exc);
                }
                return dt;
            }
        }
    }
}
