/*
 * Holds the fixed table layout of every database file, built once by the static constructor and
 * only read afterwards. Each TableType number maps to one Table with its SQLite name, its column
 * and type pairs in order, and a case-insensitive map from the callers' other names to the
 * column's own name. StorageBusiness asks TablesOf which tables a file of a DatabaseType gets and
 * CreateTableSql for their CREATE statements. It then passes every caller's field name through
 * Column and Quote before it goes into SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORTEZA.PrinoVex.MailExaminer.StorageFramework
{
    /// <summary>
    /// The tables of each database file. Columns hold text unless a caller reads them as another
    /// type; a row with the key (UNIQUE) column of a stored row replaces it. Where the parts name one column in several ways, the other names are aliases of it.
    /// </summary>
    internal static class Schema
    {
        /// <summary>
        /// One table's definition; Name is also the SQLite table name, and all three fields are set
        /// once by Add.
        /// </summary>
        internal class Table
        {
            internal string Name;
            /// <summary>
            /// Each entry is a {column name, SQL type} pair in the order the parts reached Add;
            /// CreateTableSql writes the columns in this order.
            /// </summary>
            internal string[][] Columns;
            /// <summary>
            /// Maps an other name to the column's own name, ignoring case, so "mailfrom" and
            /// "MailFrom" both reach From.
            /// </summary>
            internal Dictionary<string, string> Aliases;
        }

        /// <summary>
        /// Keyed by the TableType's numeric value, so every spelling of one table (Attachment,
        /// TBL_ATTACH, Table_0 …) finds the same entry.
        /// </summary>
        private static readonly Dictionary<int, Table> s_Tables = new Dictionary<int, Table>();

        /// <summary>
        /// Every named TableType value gets a table here, so Get throws only for a number cast to
        /// TableType outside these.
        /// </summary>
        static Schema()
        {
            // The strings after the column lists are aliases, caller's name left of '=', column
            // right: Subject here lands in MailSubject, while the MD5 table keeps a Subject column
            // of its own.
            Add(TableType.Attachment, "Attachment",
                K("CompAttachId"), C("CompMailId_Attach", "FileName", "MailSubject", "AttachSize", "DateTime", "SourceFilePath",
                  "ReaderMD5", "ReaderID"), B("EmbeddedAttach"), C("Extension", "Category", "Select_All", "Review_Status_Attach",
                  "Comments_Attach", "Importance_Attach", "AttachmentPath", "IsIndexed", "IsBookmark", "IsCommit", "IsPrivilege",
                  "IsDeleted", "CaseID"),
                "CompMailId=CompMailId_Attach", "AttachmentName=FileName", "Subject=MailSubject", "Size=AttachSize",
                "Date_Time=DateTime", "Review_Status=Review_Status_Attach", "Comments=Comments_Attach", "Importance=Importance_Attach");
            Add(TableType.Case, "Case",
                K("CaseID"), C("CaseName", "CaseDescription", "CaseInvestigator", "Agency", "Phone", "Fax", "Email", "CaseStatus",
                  "CreationDate", "ModifiedDate", "CaseDirectoryPath", "CaseDatabasePath", "CaseDupMD5Path"),
                "CaseDirPath=CaseDirectoryPath", "CaseCreationDate=CreationDate", "LastModifiedDate=ModifiedDate");
            // No K column, so nothing is UNIQUE and every insert adds a row; UpdateDeDupEntries
            // later marks which copy of an MD5Text comes first. The alias differs from its column
            // only by case, which the lookup already ignores.
            Add(TableType.Duplicate_MD5, "Duplicate_MD5",
                C("MD5Text", "Subject", "From", "To", "Sent", "Received", "Size", "FilePath", "CompMailId", "FolderId", "IsAttach",
                  "IsDup", "ReaderMD5"),
                "CompmailId=CompMailId");
            Add(TableType.Keyword, "Keyword",
                C("KeywordId", "Keyword", "CaseID", "Client_SerializePath", "Server_SerializePath", "Client_HitCount", "Server_HitCount"),
                "ClientHitCount=Client_HitCount", "ServerHitCount=Server_HitCount");
            Add(TableType.Log, "Log",
                C("CaseID", "EventTime", "LogLabel", "LogDescription", "UserName", "IsCommit"));
            // CompMailId is UNIQUE, so writing a row whose CompMailId is already stored replaces
            // that whole row.
            Add(TableType.MD5, "MD5",
                K("CompMailId"), C("MD5Text", "Subject", "From", "To", "Sent", "Received", "ItemDate", "Size", "FilePath", "ReaderMD5",
                  "FolderId", "FolderPath", "ReaderID", "Conv_Subject"), B("IsAttachment"), C("IsUnread", "IsDeleted", "IsDuplicate"),
                  B("IsPrivilege"), C("IsBookmark"), B("Select_All"), C("Review_Status", "Comments", "IsCommitBookmark", "IsCommitPrivilege",
                  "IsCommit", "CaseID"),
                "IsDup=IsDuplicate", "IsAttach=IsAttachment", "MailFrom=From", "Recipient=To", "IsCommitBook=IsCommitBookmark", "IsCommitPriv=IsCommitPrivilege");
            Add(TableType.ReaderArchive, "ReaderArchive",
                K("MD5Value"), C("ReaderID", "XmlString", "ReaderArchiveFile", "ReaderArchiveFileDeleted"),
                "SrcFileMd5=MD5Value");
            Add(TableType.SearchTable, "SearchTable",
                C("CaseID", "SearchResultsFilePath", "SearchResultsFileDeleted"));
            // The key need not come first: MD5Value is the second column and still the one whose
            // repeat makes INSERT OR REPLACE replace the stored row.
            Add(TableType.SourceFiles, "SourceFiles",
                C("CaseID"), K("MD5Value"), C("SrcFileName", "SourceFileDBPath"), B("SrcIsInUse"), C("ReaderName", "ReaderType", "ScanType",
                  "ScanStatus", "FileSize", "PercentCompleted", "MailCount", "ScanStartTime", "ScanEndTime", "UploadStatus", "StatusMessage"));
            Add(TableType.Folder, "Folder",
                K("UniqueFolderId"), C("FolderId", "FolderPath"), I("FolderType"), C("FolderName", "ParentFolderID", "MailBoxId",
                  "MailboxUniqId", "MailboxName", "ReaderId", "ItemCount"),
                "MailBoxUniqueId=MailboxUniqId");
            Add(TableType.MailBox, "MailBox",
                K("UniQueMailBoxId"), C("MailBoxId", "MailboxName", "ReaderId"), B("IsPublicStore"), C("ItemCount"));
            Add(TableType.Mail, "Mail",
                K("Mail_ID"), new[] { new[] { "Mail_Object", "BLOB" } },
                "Mail_UniqueId=Mail_ID");
        }

        private static string[][] C(params string[] p_Names) { return p_Names.Select(n => new[] { n, "TEXT" }).ToArray(); }
        private static string[][] K(params string[] p_Names) { return p_Names.Select(n => new[] { n, "TEXT UNIQUE" }).ToArray(); }
        private static string[][] B(params string[] p_Names) { return p_Names.Select(n => new[] { n, "BOOLEAN" }).ToArray(); }
        private static string[][] I(params string[] p_Names) { return p_Names.Select(n => new[] { n, "INTEGER" }).ToArray(); }

        private static void Add(TableType p_Type, string p_Name, params object[] p_Parts)
        {
            Table objTable = new Table { Name = p_Name, Aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
            List<string[]> objColumns = new List<string[]>();
            foreach (object objPart in p_Parts)
            {
                if (objPart is string[][])
                {
                    objColumns.AddRange((string[][])objPart);
                }
                else if (objPart is string[])
                {
                    // A table given one column list alone arrives as the parameter array itself.
                    objColumns.Add((string[])objPart);
                }
                else
                {
                    // Each alias text needs an '='; "Size=AttachSize" sends Size to AttachSize.
                    string[] strPair = ((string)objPart).Split('=');
                    objTable.Aliases[strPair[0]] = strPair[1];
                }
            }
            objTable.Columns = objColumns.ToArray();
            // Registering the same TableType again replaces the earlier table.
            s_Tables[(int)p_Type] = objTable;
        }

        /// <summary>
        /// The tables each database file holds.
        /// </summary>
        internal static TableType[] TablesOf(DatabaseType p_Type)
        {
            switch (p_Type)
            {
                case DatabaseType.MasterDatabase:
                    return new[] { TableType.Case };
                case DatabaseType.Casewise:
                    return new[] { TableType.SourceFiles, TableType.Log, TableType.Keyword, TableType.ReaderArchive, TableType.SearchTable };
                case DatabaseType.Casewise_Duplicates:
                    return new[] { TableType.Duplicate_MD5 };
                case DatabaseType.md5path:
                    return new[] { TableType.MD5, TableType.Mail, TableType.Attachment, TableType.Folder, TableType.MailBox };
                case DatabaseType.Review:
                    return new[] { TableType.Mail };
            }
            // A DatabaseType outside the five cases gets no tables, so Create_DataBase_Tables then
            // only creates the file.
            return new TableType[0];
        }

        internal static Table Get(TableType p_Type)
        {
            Table objTable;
            if (!s_Tables.TryGetValue((int)p_Type, out objTable))
            {
                // Reached only for a number no Add registered, e.g. (TableType)3.
                throw new ArgumentException("No table for " + p_Type);
            }
            return objTable;
        }

        internal static string CreateTableSql(TableType p_Type)
        {
            Table objTable = Get(p_Type);
            StringBuilder objSql = new StringBuilder();
            // IF NOT EXISTS leaves an existing table untouched, so a file whose table has other
            // columns keeps them; for Log this reads CREATE TABLE IF NOT EXISTS "Log" ("CaseID"
            // TEXT, "EventTime" TEXT, …).
            objSql.Append("CREATE TABLE IF NOT EXISTS ").Append(Quote(objTable.Name)).Append(" (");
            objSql.Append(string.Join(", ", objTable.Columns.Select(c => Quote(c[0]) + " " + c[1])));
            objSql.Append(")");
            return objSql.ToString();
        }

        /// <summary>
        /// The table's own name for a column the callers name (an alias or the column itself).
        /// </summary>
        internal static string Column(Table p_Table, string p_Name)
        {
            string strColumn;
            // The name is trimmed both for the lookup and in the result: " mailfrom " on MD5 gives
            // From, " Subject " on a table without that alias gives Subject; null stays null.
            if (p_Name != null && p_Table.Aliases.TryGetValue(p_Name.Trim(), out strColumn))
            {
                return strColumn;
            }
            return p_Name == null ? null : p_Name.Trim();
        }

        internal static string Quote(string p_Name)
        {
            // Quoting lets names that are SQL keywords, such as From, To and Case, serve as
            // identifiers; an embedded quote is doubled, so a"b becomes "a""b".
            return "\"" + p_Name.Replace("\"", "\"\"") + "\"";
        }
    }
}
