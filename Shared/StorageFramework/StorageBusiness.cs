/*
 * Each public method opens its own connection to the named file, builds its SQL from the Schema
 * entry of the TableType, binds values through AddParameter and closes the connection again; no
 * connection lives between calls. Reads return DataSets or single values. Writes go either through
 * Insert, which stores a row object's public fields with INSERT OR REPLACE, or through SET lists
 * built from field and value arrays. Queued rows wait per full file path and table until
 * RunTransaction, and UpdateAttachTransaction can still edit a queued attachment before it is
 * written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;

namespace TORTEZA.PrinoVex.MailExaminer.StorageFramework
{
    /// <summary>
    /// The program's storage: one SQLite file per database (GLB.db, CM.db, DM.db, one per source,
    /// RD.db) with the tables of Schema. Every value goes in as a parameter; column names come from
    /// the schema (aliases resolved) and are quoted. Rows queued by the Add…ToTransaction methods
    /// are written by RunTransaction in one transaction per file and table.
    /// </summary>
    public class StorageBusiness
    {
        /// <summary>
        /// Largest number of values bound in one IN (…) list, keeping each statement's parameter
        /// count bounded; 1200 values become statements of 500, 500 and 200.
        /// </summary>
        private const int IN_CHUNK = 500;

        /// <summary>
        /// Rows waiting for RunTransaction, keyed by QueueKey; a list exists from the first Enqueue
        /// of its key until RunTransaction takes it out.
        /// </summary>
        private readonly Dictionary<string, List<object>> m_Queues = new Dictionary<string, List<object>>();
        /// <summary>
        /// Every access to m_Queues and its lists, including the in-place edits of
        /// UpdateAttachTransaction, takes this lock.
        /// </summary>
        private readonly object m_QueueLock = new object();

        #region Connection and SQL helpers

        private static string FilePath(string p_File)
        {
            // The callers join paths with '\'; the native library takes the name as it stands.
            return Path.DirectorySeparatorChar == '/' ? p_File.Replace('\\', '/') : p_File;
        }

        private static SqliteConnection Open(string p_File)
        {
            // SQLite creates the file when it does not exist yet, which Create_DataBase_Tables
            // relies on; the caller disposes the returned open connection.
            SqliteConnection objConnection = new SqliteConnection("Data Source=" + FilePath(p_File) + ";Version=3;");
            objConnection.Open();
            return objConnection;
        }

        private static string AddParameter(SqliteCommand p_Command, object p_Value)
        {
            // Names follow the number of parameters already on the command (@p0, @p1 …), so each
            // call on one command gets a fresh name; null is bound as DBNull and reaches SQLite as
            // NULL.
            string strName = "@p" + p_Command.Parameters.Count;
            p_Command.Parameters.AddWithValue(strName, p_Value ?? DBNull.Value);
            return strName;
        }

        private static string Col(Schema.Table p_Table, string p_Name)
        {
            return Schema.Quote(Schema.Column(p_Table, p_Name));
        }

        private static string SelectList(Schema.Table p_Table, string[] p_Fields)
        {
            // No field list selects every column under its own name.
            if (p_Fields == null || p_Fields.Length == 0)
            {
                return "*";
            }
            // A field asked for under an alias comes back under that name.
            return string.Join(", ", p_Fields.Select(f => Col(p_Table, f) + " AS " + Schema.Quote(f.Trim())));
        }

        private static string LikeValue(object p_Value, Like_Placeholder? p_Holder)
        {
            // A null placeholder wraps the value in wildcards, After appends one, None keeps it as
            // given: "abc" becomes "%abc%", "abc%" or "abc".
            string strValue = Convert.ToString(p_Value);
            if (p_Holder == null)
            {
                return "%" + strValue + "%";
            }
            return p_Holder == Like_Placeholder.After ? strValue + "%" : strValue;
        }

        private static string Condition(Schema.Table p_Table, Filter p_Filter, Like_Placeholder? p_Holder, SqliteCommand p_Command)
        {
            string strColumn = Col(p_Table, p_Filter.FieldName);
            switch (p_Filter.Operator)
            {
                case Operator.Like:
                case Operator.Contains:
                    // Like and Contains share LikeValue, so only the placeholder tells a contains
                    // search from a prefix or exact one.
                    return strColumn + " LIKE " + AddParameter(p_Command, LikeValue(p_Filter.Value, p_Holder));
                case Operator.Like_After:
                    // Like_After appends the wildcard whatever placeholder the caller passed.
                    return strColumn + " LIKE " + AddParameter(p_Command, Convert.ToString(p_Filter.Value) + "%");
                case Operator.NOT_EQUAL:
                    // IS NOT treats NULL as a value: a NULL column matches a non-null Value, and a
                    // null Value selects the non-NULL rows.
                    return strColumn + " IS NOT " + AddParameter(p_Command, p_Filter.Value);
                case Operator.GreaterThanEqual:
                    return strColumn + " >= " + AddParameter(p_Command, p_Filter.Value);
                case Operator.LessThanEqual:
                    return strColumn + " <= " + AddParameter(p_Command, p_Filter.Value);
                case Operator.IsNotNull:
                    return strColumn + " IS NOT NULL";
                case Operator.NotIn:
                    // The whole Value is bound as one parameter, so the list holds that single
                    // value; NULL columns match as well, and the parentheses Where adds keep this
                    // OR from joining the other filters.
                    return strColumn + " IS NULL OR " + strColumn + " NOT IN (" + AddParameter(p_Command, p_Filter.Value) + ")";
                default:
                    // Equals and its spellings land here; IS compares values like = and also lets
                    // a null Value find NULL columns.
                    return strColumn + " IS " + AddParameter(p_Command, p_Filter.Value);
            }
        }

        /// <summary>
        /// " WHERE …" for the filters joined by the operator (None joins with AND), or "" when
        /// there is no filter.
        /// </summary>
        private static string Where(Schema.Table p_Table, Filter[] p_Filters, Logical_Operator p_Operator, Like_Placeholder? p_Holder, SqliteCommand p_Command)
        {
            // No filters, or only null entries, give no WHERE at all, so the DELETE and UPDATE
            // callers then reach every row.
            if (p_Filters == null)
            {
                return string.Empty;
            }
            List<string> objParts = new List<string>();
            foreach (Filter objFilter in p_Filters)
            {
                if (objFilter != null)
                {
                    objParts.Add("(" + Condition(p_Table, objFilter, p_Holder, p_Command) + ")");
                }
            }
            if (objParts.Count == 0)
            {
                return string.Empty;
            }
            // Only OR (shared by Or and OR_Operator) joins with OR; AND, None and NULL all join
            // with AND.
            return " WHERE " + string.Join(p_Operator == Logical_Operator.OR ? " OR " : " AND ", objParts);
        }

        private static DataSet Fill(string p_File, SqliteCommand p_Command)
        {
            DataSet objDataSet = new DataSet();
            // The connection lives only for this fill; the command built by the caller, parameters
            // included, is attached to it here.
            using (SqliteConnection objConnection = Open(p_File))
            {
                p_Command.Connection = objConnection;
                using (SqliteDataAdapter objAdapter = new SqliteDataAdapter(p_Command))
                {
                    objAdapter.Fill(objDataSet);
                }
            }
            return objDataSet;
        }

        private static int Execute(string p_File, SqliteCommand p_Command)
        {
            using (SqliteConnection objConnection = Open(p_File))
            {
                p_Command.Connection = objConnection;
                // Returns the number of rows the statement changed, which the UpdateRecord
                // overloads turn into their result.
                return p_Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The public fields of a row object with their values as stored: flags as 1/0.
        /// </summary>
        private static List<KeyValuePair<string, object>> Members(object p_Object)
        {
            List<KeyValuePair<string, object>> objMembers = new List<KeyValuePair<string, object>>();
            // Only public instance fields count, not properties; each field's name becomes a
            // column through the table's aliases.
            foreach (FieldInfo objField in p_Object.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object objValue = objField.GetValue(p_Object);
                if (objValue is bool)
                {
                    // Flags become 1 or 0, as the database stores them; other values pass
                    // unchanged.
                    objValue = (bool)objValue ? 1 : 0;
                }
                objMembers.Add(new KeyValuePair<string, object>(objField.Name, objValue));
            }
            return objMembers;
        }

        private static void Insert(SqliteConnection p_Connection, SqliteTransaction p_Transaction, Schema.Table p_Table, object p_Row)
        {
            using (SqliteCommand objCommand = new SqliteCommand(p_Connection))
            {
                objCommand.Transaction = p_Transaction;
                List<KeyValuePair<string, object>> objMembers = Members(p_Row);
                // Every public field of the row must name a column or alias of this table, or
                // SQLite rejects the statement; a field IsAttach on an MD5 row goes to
                // IsAttachment.
                string strColumns = string.Join(", ", objMembers.Select(m => Col(p_Table, m.Key)));
                string strValues = string.Join(", ", objMembers.Select(m => AddParameter(objCommand, m.Value)));
                // OR REPLACE deletes a stored row that repeats a UNIQUE value before inserting, so
                // columns the object does not carry come back NULL instead of keeping their old
                // values.
                objCommand.CommandText = "INSERT OR REPLACE INTO " + Schema.Quote(p_Table.Name) + " (" + strColumns + ") VALUES (" + strValues + ")";
                objCommand.ExecuteNonQuery();
            }
        }

        private static string SetList(Schema.Table p_Table, string[] p_Fields, object[] p_Data, SqliteCommand p_Command)
        {
            List<string> objSet = new List<string>();
            // p_Data[i] is the value of p_Fields[i], so p_Data needs at least as many entries;
            // "IsIndexed" with "1" gives "IsIndexed" = @pN.
            for (int i = 0; i < p_Fields.Length; i++)
            {
                objSet.Add(Col(p_Table, p_Fields[i]) + " = " + AddParameter(p_Command, p_Data[i]));
            }
            return string.Join(", ", objSet);
        }

        private string QueueKey(string p_File, TableType p_Type)
        {
            // The full path lets relative and absolute spellings of one file, and '\' against '/',
            // share a queue, e.g. "C:\case\a.db|6" for its MD5 rows.
            return Path.GetFullPath(FilePath(p_File)) + "|" + (int)p_Type;
        }

        private bool Enqueue(string p_File, TableType p_Type, object p_Row)
        {
            lock (m_QueueLock)
            {
                string strKey = QueueKey(p_File, p_Type);
                List<object> objQueue;
                if (!m_Queues.TryGetValue(strKey, out objQueue))
                {
                    objQueue = new List<object>();
                    m_Queues[strKey] = objQueue;
                }
                objQueue.Add(p_Row);
            }
            // Queuing itself cannot report failure; nothing reaches the file until RunTransaction.
            return true;
        }

        private static bool InsertAll(string p_File, TableType p_Type, IEnumerable p_Rows)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteConnection objConnection = Open(p_File))
            using (SqliteTransaction objTransaction = objConnection.BeginTransaction())
            {
                foreach (object objRow in p_Rows)
                {
                    // Null rows are skipped rather than written.
                    if (objRow != null)
                    {
                        Insert(objConnection, objTransaction, objTable, objRow);
                    }
                }
                // Until this commit nothing is kept: if a row throws, disposing the open
                // transaction rolls back the rows already inserted in this call.
                objTransaction.Commit();
            }
            return true;
        }

        /// <summary>
        /// Runs "UPDATE … SET … WHERE column IN (…)" for the values, in chunks, in one transaction.
        /// </summary>
        private static bool UpdateIn(string p_File, TableType p_Type, string[] p_Fields, object[] p_Data, List<string> p_Values, string p_Column)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteConnection objConnection = Open(p_File))
            using (SqliteTransaction objTransaction = objConnection.BeginTransaction())
            {
                // Each chunk is a new UPDATE on a new command, so the SET values are bound again
                // per chunk; 1200 ids give three statements inside the one transaction, and an
                // empty list runs none and still returns true.
                for (int iStart = 0; iStart < p_Values.Count; iStart += IN_CHUNK)
                {
                    using (SqliteCommand objCommand = new SqliteCommand(objConnection))
                    {
                        objCommand.Transaction = objTransaction;
                        string strSet = SetList(objTable, p_Fields, p_Data, objCommand);
                        string strIn = string.Join(", ", p_Values.Skip(iStart).Take(IN_CHUNK).Select(v => AddParameter(objCommand, v)));
                        objCommand.CommandText = "UPDATE " + Schema.Quote(objTable.Name) + " SET " + strSet + " WHERE " + Col(objTable, p_Column) + " IN (" + strIn + ")";
                        objCommand.ExecuteNonQuery();
                    }
                }
                objTransaction.Commit();
            }
            return true;
        }

        #endregion

        #region Create

        /// <summary>
        /// Creates the file (and its folder) with the tables of the database type.
        /// </summary>
        public bool Create_DataBase_Tables(string p_File, DatabaseType p_Type)
        {
            // FilePath runs first so that on '/' systems a path written with '\' yields its real
            // folder.
            string strDirectory = Path.GetDirectoryName(FilePath(p_File));
            if (!string.IsNullOrEmpty(strDirectory) && !Directory.Exists(strDirectory))
            {
                Directory.CreateDirectory(strDirectory);
            }
            using (SqliteConnection objConnection = Open(p_File))
            {
                // CREATE TABLE IF NOT EXISTS skips tables already present, so calling this again
                // on an existing file changes nothing.
                foreach (TableType objType in Schema.TablesOf(p_Type))
                {
                    using (SqliteCommand objCommand = new SqliteCommand(Schema.CreateTableSql(objType), objConnection))
                    {
                        objCommand.ExecuteNonQuery();
                    }
                }
            }
            return true;
        }

        public bool CreateIndex(string p_File, TableType p_Type, string p_IndexName, string[] p_Columns)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                // Columns pass through the aliases; an index that already has this name is kept
                // even if it covers other columns.
                objCommand.CommandText = "CREATE INDEX IF NOT EXISTS " + Schema.Quote(p_IndexName) + " ON " + Schema.Quote(objTable.Name)
                    + " (" + string.Join(", ", p_Columns.Select(c => Col(objTable, c))) + ")";
                Execute(p_File, objCommand);
            }
            return true;
        }

        #endregion

        #region Read

        /// <summary>
        /// Every column of the rows matching all the filters.
        /// </summary>
        public DataSet GetFilteredTable(string p_File, TableType p_Type, Filter[] p_Filters)
        {
            // No placeholder is passed, so a Like or Contains filter here matches the value
            // anywhere in the text.
            return ReadRecords(p_File, p_Type, null, p_Filters, Logical_Operator.AND, null);
        }

        public DataSet ReadRecords(string p_File, TableType p_Type, string[] p_Fields, Filter[] p_Filters, Logical_Operator p_Operator)
        {
            // The null argument picks the private overload and gives Like filters the %value%
            // pattern.
            return ReadRecords(p_File, p_Type, p_Fields, p_Filters, p_Operator, null);
        }

        public DataSet ReadRecords(string p_File, TableType p_Type, string[] p_Fields, Filter[] p_Filters, Logical_Operator p_Operator, Like_Placeholder p_Holder)
        {
            // The cast to Like_Placeholder? is what selects the private overload; without it this
            // call would resolve to itself. Through this path None keeps the pattern exactly as
            // given.
            return ReadRecords(p_File, p_Type, p_Fields, p_Filters, p_Operator, (Like_Placeholder?)p_Holder);
        }

        private DataSet ReadRecords(string p_File, TableType p_Type, string[] p_Fields, Filter[] p_Filters, Logical_Operator p_Operator, Like_Placeholder? p_Holder)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                // The WHERE parameters are added to the same command Fill later runs, so they
                // travel with the SQL.
                objCommand.CommandText = "SELECT " + SelectList(objTable, p_Fields) + " FROM " + Schema.Quote(objTable.Name)
                    + Where(objTable, p_Filters, p_Operator, p_Holder, objCommand);
                return Fill(p_File, objCommand);
            }
        }

        /// <summary>
        /// The first field of the first matching row, or null.
        /// </summary>
        public void ReadRecord(string p_File, TableType p_Type, string[] p_Fields, Filter[] p_Filters, Logical_Operator p_Operator, out object p_Value)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            p_Value = null;
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                objCommand.CommandText = "SELECT " + SelectList(objTable, p_Fields) + " FROM " + Schema.Quote(objTable.Name)
                    + Where(objTable, p_Filters, p_Operator, null, objCommand) + " LIMIT 1";
                using (SqliteConnection objConnection = Open(p_File))
                {
                    objCommand.Connection = objConnection;
                    // ExecuteScalar yields the first column of the single row LIMIT 1 lets
                    // through; with no row or a NULL value p_Value stays null. Without a field
                    // list that column is the table's first, e.g. CompAttachId for Attachment.
                    object objValue = objCommand.ExecuteScalar();
                    if (objValue != null && objValue != DBNull.Value)
                    {
                        p_Value = objValue;
                    }
                }
            }
        }

        public int ReadCount(string p_File, TableType p_Type, Filter[] p_Filters, Logical_Operator p_Operator)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                objCommand.CommandText = "SELECT COUNT(*) FROM " + Schema.Quote(objTable.Name) + Where(objTable, p_Filters, p_Operator, null, objCommand);
                using (SqliteConnection objConnection = Open(p_File))
                {
                    objCommand.Connection = objConnection;
                    // COUNT(*) without GROUP BY returns exactly one row, so the conversion never
                    // sees null.
                    return Convert.ToInt32(objCommand.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// Counts the rows whose column holds one of the values.
        /// </summary>
        public int ReadCount(string p_File, TableType p_Type, List<string> p_Values, string p_Column)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            int iCount = 0;
            using (SqliteConnection objConnection = Open(p_File))
            {
                // Duplicate values are dropped first, then the rest are cut into groups of
                // IN_CHUNK by position; each row holds one value in the column, so it is counted
                // in at most one group. 1200 distinct ids give three counts that are summed, and
                // an empty list returns 0.
                foreach (string[] strChunk in p_Values.Distinct().Select((v, i) => new { v, i }).GroupBy(x => x.i / IN_CHUNK).Select(g => g.Select(x => x.v).ToArray()))
                {
                    using (SqliteCommand objCommand = new SqliteCommand(objConnection))
                    {
                        string strIn = string.Join(", ", strChunk.Select(v => AddParameter(objCommand, v)));
                        objCommand.CommandText = "SELECT COUNT(*) FROM " + Schema.Quote(objTable.Name) + " WHERE " + Col(objTable, p_Column) + " IN (" + strIn + ")";
                        iCount += Convert.ToInt32(objCommand.ExecuteScalar());
                    }
                }
            }
            return iCount;
        }

        /// <summary>
        /// The last N rows by the order column (latest first).
        /// </summary>
        public DataTable GetLastNRecords(string p_File, TableType p_Type, string p_OrderColumn, string[] p_Fields, int p_Count)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                // Most columns are TEXT and those order by text, so "9" sorts above "10" under
                // DESC; the row count is bound as a parameter.
                objCommand.CommandText = "SELECT " + SelectList(objTable, p_Fields) + " FROM " + Schema.Quote(objTable.Name)
                    + " ORDER BY " + Col(objTable, p_OrderColumn) + " DESC LIMIT " + AddParameter(objCommand, p_Count);
                DataSet objDataSet = Fill(p_File, objCommand);
                return objDataSet.Tables.Count > 0 ? objDataSet.Tables[0] : null;
            }
        }

        #endregion

        #region Write

        /// <summary>
        /// Inserts the row object (a row with the same key replaces the stored one); returns the rows written.
        /// </summary>
        public int InsertRecords(string p_File, TableType p_Type, object p_Row)
        {
            // Even a single row goes through InsertAll and so gets its own transaction.
            InsertAll(p_File, p_Type, new[] { p_Row });
            return 1;
        }

        public bool DeleteRecords(string p_File, TableType p_Type, Filter[] p_Filters, Logical_Operator p_Operator)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                // With no usable filter the statement has no WHERE and empties the table.
                objCommand.CommandText = "DELETE FROM " + Schema.Quote(objTable.Name) + Where(objTable, p_Filters, p_Operator, null, objCommand);
                Execute(p_File, objCommand);
            }
            return true;
        }

        /// <summary>
        /// Sets the fields on the rows the given WHERE condition selects.
        /// </summary>
        public bool UpdateRecord(string p_File, TableType p_Type, string[] p_Fields, string[] p_Data, string p_WhereCondition)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                // The condition text goes in as given, with no alias resolution, so it must use
                // the table's own column names; an empty condition updates every row, and the
                // result is true only when some row changed.
                objCommand.CommandText = "UPDATE " + Schema.Quote(objTable.Name) + " SET " + SetList(objTable, p_Fields, p_Data, objCommand)
                    + (string.IsNullOrEmpty(p_WhereCondition) ? string.Empty : " WHERE " + p_WhereCondition);
                return Execute(p_File, objCommand) > 0;
            }
        }

        public bool UpdateRecord(string p_File, TableType p_Type, string[] p_Fields, string[] p_Data, Filter[] p_Filters, Logical_Operator p_Operator)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                string strSet = SetList(objTable, p_Fields, p_Data, objCommand);
                objCommand.CommandText = "UPDATE " + Schema.Quote(objTable.Name) + " SET " + strSet + Where(objTable, p_Filters, p_Operator, null, objCommand);
                return Execute(p_File, objCommand) > 0;
            }
        }

        /// <summary>
        /// Sets the row object's non-null fields on the matching rows.
        /// </summary>
        public bool UpdateRecord(string p_File, TableType p_Type, object p_Row, Filter[] p_Filters, Logical_Operator p_Operator)
        {
            Schema.Table objTable = Schema.Get(p_Type);
            // Null fields are left out and keep their stored values; flags are never null, so they
            // are always written as 1 or 0.
            List<KeyValuePair<string, object>> objMembers = Members(p_Row).Where(m => m.Value != null).ToList();
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                string strSet = SetList(objTable, objMembers.Select(m => m.Key).ToArray(), objMembers.Select(m => m.Value).ToArray(), objCommand);
                objCommand.CommandText = "UPDATE " + Schema.Quote(objTable.Name) + " SET " + strSet + Where(objTable, p_Filters, p_Operator, null, objCommand);
                return Execute(p_File, objCommand) > 0;
            }
        }

        public bool UpdateRecordINClause(string p_File, TableType p_Type, string[] p_Fields, string[] p_Data, List<string> p_Values, string p_Column)
        {
            return UpdateIn(p_File, p_Type, p_Fields, p_Data, p_Values, p_Column);
        }

        /// <summary>
        /// The field names and stored texts of a row object.
        /// </summary>
        public void Create_Fields_Data(object p_Row, out string[] p_Fields, out string[] p_Data)
        {
            List<KeyValuePair<string, object>> objMembers = Members(p_Row);
            p_Fields = objMembers.Select(m => m.Key).ToArray();
            // Convert.ToString turns a null field into "" and a flag into "1" or "0".
            p_Data = objMembers.Select(m => Convert.ToString(m.Value)).ToArray();
        }

        #endregion

        #region Transactions

        public bool AddMD5ToTransaction(string p_File, MD5Values p_Value)
        {
            // The four Add…ToTransaction methods only queue; the queue keeps a reference to the
            // row object, so changing the object before RunTransaction changes what is written.
            return Enqueue(p_File, TableType.MD5, p_Value);
        }

        public bool AddAttachToTransaction(string p_File, AttachmentValue p_Value)
        {
            return Enqueue(p_File, TableType.Attachment, p_Value);
        }

        public bool AddDupMailToTransaction(string p_File, Duplicate_MD5Values p_Value)
        {
            return Enqueue(p_File, TableType.Duplicate_MD5, p_Value);
        }

        public bool AddMailToTransaction(string p_File, MailValue p_Value)
        {
            return Enqueue(p_File, TableType.Mail, p_Value);
        }

        /// <summary>
        /// Writes the rows queued for the file and table in one transaction and empties the queue.
        /// </summary>
        public bool RunTransaction(string p_File, TableType p_Type)
        {
            List<object> objRows;
            lock (m_QueueLock)
            {
                string strKey = QueueKey(p_File, p_Type);
                if (!m_Queues.TryGetValue(strKey, out objRows))
                {
                    return true;
                }
                // The list leaves the map inside the lock and is written outside it; rows queued
                // meanwhile start a new list for the next call, and if the write fails the taken
                // rows are not put back.
                m_Queues.Remove(strKey);
            }
            return InsertAll(p_File, p_Type, objRows);
        }

        /// <summary>
        /// Sets the attachment's file path and indexed flag, on the queued row and on the stored one.
        /// </summary>
        public bool UpdateAttachTransaction(string p_File, string p_AttachId, string p_AttachmentPath, bool p_IsIndexed)
        {
            string strIndexed = p_IsIndexed ? "1" : "0";
            bool bFound = false;
            lock (m_QueueLock)
            {
                List<object> objRows;
                if (m_Queues.TryGetValue(QueueKey(p_File, TableType.Attachment), out objRows))
                {
                    // Queued rows are edited in place, so RunTransaction later writes the new path
                    // and flag; every queued row with this CompAttachId is changed.
                    foreach (AttachmentValue objValue in objRows.OfType<AttachmentValue>().Where(a => a.CompAttachId == p_AttachId))
                    {
                        objValue.AttachmentPath = p_AttachmentPath;
                        objValue.IsIndexed = strIndexed;
                        bFound = true;
                    }
                }
            }
            // The stored row is updated as well, for an attachment already written by an earlier
            // RunTransaction.
            bool bStored = UpdateRecord(p_File, TableType.Attachment, new[] { "AttachmentPath", "IsIndexed" }, new[] { p_AttachmentPath, strIndexed },
                new[] { new Filter("CompAttachId", Operator.Equals, p_AttachId) }, Logical_Operator.AND);
            // True when a queued or a stored row matched; false means the id matched neither.
            return bFound || bStored;
        }

        /// <summary>
        /// Sets the privilege flag and its commit flag on the given mails in one transaction.
        /// </summary>
        public bool RunTransAction_Privilege(string p_File, List<string> p_MailIds, bool p_IsPrivilege, bool p_IsCommit)
        {
            // The flags are stored as the texts "1" and "0", set through UpdateIn in chunks of
            // CompMailIds.
            return UpdateIn(p_File, TableType.MD5, new[] { "IsPrivilege", "IsCommitPrivilege" },
                new object[] { p_IsPrivilege ? "1" : "0", p_IsCommit ? "1" : "0" }, p_MailIds, "CompMailId");
        }

        public bool RunTransaction_Logs(string p_File, TableType p_Type, LogValue[] p_Values)
        {
            // Not queued: the log rows are written now, in one transaction, into whichever table
            // p_Type names.
            return InsertAll(p_File, p_Type, p_Values);
        }

        #endregion

        #region Duplicates

        /// <summary>
        /// The mail rows of a source file whose MD5Text occurs more than once in it.
        /// </summary>
        public DataTable GetDuplicateMD5FromDB(string p_File)
        {
            Schema.Table objTable = Schema.Get(TableType.MD5);
            string strTable = Schema.Quote(objTable.Name);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                // The subquery finds MD5Text values held by more than one row, and ORDER BY puts
                // each group's rows together; three rows with "x" and one with "y" return the
                // three. Rows with a NULL MD5Text never return, since IN does not match NULL.
                objCommand.CommandText = "SELECT * FROM " + strTable + " WHERE \"MD5Text\" IN (SELECT \"MD5Text\" FROM " + strTable
                    + " GROUP BY \"MD5Text\" HAVING COUNT(*) > 1) ORDER BY \"MD5Text\"";
                return Fill(p_File, objCommand).Tables[0];
            }
        }

        /// <summary>
        /// Flags the duplicate entries of the case duplicate file: the first entry of each MD5Text
        /// gets IsDup 0, every later one IsDup 1.
        /// </summary>
        public bool UpdateDeDupEntries(string p_File)
        {
            Schema.Table objTable = Schema.Get(TableType.Duplicate_MD5);
            string strTable = Schema.Quote(objTable.Name);
            using (SqliteCommand objCommand = new SqliteCommand())
            {
                // For each row the correlated subquery finds the lowest rowid sharing its MD5Text
                // (IS also groups NULL texts); that row gets "0", the others "1", so rowids 3, 7
                // and 9 with one text end as 0, 1, 1. Every row is rewritten on each call, so
                // later runs recompute all flags.
                objCommand.CommandText = "UPDATE " + strTable + " SET \"IsDup\" = CASE WHEN rowid = (SELECT MIN(d.rowid) FROM " + strTable
                    + " d WHERE d.\"MD5Text\" IS " + strTable + ".\"MD5Text\") THEN " + AddParameter(objCommand, "0") + " ELSE "
                    + AddParameter(objCommand, "1") + " END";
                Execute(p_File, objCommand);
            }
            return true;
        }

        #endregion
    }
}
