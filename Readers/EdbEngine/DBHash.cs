/*
 * A Hashtable that keeps message and attachment offset records either in its own memory or in an
 * OLE DB table, depending on flags in the shared ApplicationVariables. When neither the persist
 * flag nor the large-file flag is set, the string indexer, GetObject and addToDB all use the base
 * Hashtable. Otherwise addToDB creates the table named at construction on first use and inserts
 * one row per call, and GetObject looks the key up first in EDBMESSAGEOFFSET and then in
 * ATTACHMENTOFFSET. Every query and insert replaces the single command object held on the shared
 * OLE DB objects. Failures are logged and come back as null or false rather than as exceptions.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
namespace EdbEngine
{
    [Serializable]
    /// <summary>
    /// Create Database and store messages
    /// </summary>
    public class DBHash:Hashtable
    {
        /// <summary>
        /// Set only after a CREATE TABLE succeeds; while it is false, each addToDB call in database
        /// mode tries the create again before inserting.
        /// </summary>
        private bool IsTableCreated=false;
        /// <summary>
        /// Its flags are read on every call to choose between memory and database storage, and it
        /// supplies the connection that all commands here run on.
        /// </summary>
        private ApplicationVariables m_appVariables = null;
        /// <summary>
        /// Chooses the CREATE TABLE statement; only ATTACHMENTOFFSET or EDBMESSAGEOFFSET, in any
        /// letter case, yields one.
        /// </summary>
        private string m_tableName;
        private int m_intTransactionSize = 0;
        /// <summary>
        /// DBHash class constructor
        /// </summary>
        public DBHash()
            : base()
        {
            m_tableName = string.Empty;
        }
        /// <summary>
        /// DBHash class constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public DBHash(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
            // m_appVariables stays null after this constructor, and GetObject and addToDB read it
            // inside their try blocks, so such calls end in their logged-exception path.
            m_tableName = string.Empty;
        }
        /// <summary>
        /// DBHAsh class constructor
        /// </summary>
        /// <param name="p_appVariables"></param>
        /// <param name="p_tableName"></param>
        public DBHash(ApplicationVariables p_appVariables,string p_tableName)
            : base()
        {
            m_tableName = string.Empty;
            m_appVariables = p_appVariables;
            m_tableName = p_tableName;
        }
        /// <summary>
        /// Index for add get and isset actions
        /// </summary>
        /// <param name="key">key to get Data</param>
        /// <returns>Object assocated with the specified key</returns>
        public object this[string key]
        {
            // The string key makes this indexer the one chosen over the inherited object indexer
            // when a string is passed, so reads go through GetObject and its database lookup.
            get
            {
                    return GetObject(key);
            }
            set
            {
                // addToDB in database mode never adds entries to the base table, so there this
                // check only sees entries added through Hashtable's own methods.
                if (this.ContainsKey(key) == false)
                {
                    addToDB(key, value);
                }
            }
        }
        /// <summary>
        /// Get the object
        /// </summary>
        /// <param name="key">key to get Data</param>
        /// <returns>Object assocated with the specified key</returns>
        public object GetObject(string key)
        {
            object objData = null;
            System.Data.OleDb.OleDbDataReader objreader = null;
            try
            {
                // Once a stop has been requested, every lookup returns null without touching
                // memory or the database.
                if (m_appVariables.isStopEventRaised == true)
                {
                    return objData;
                }
                // Memory mode: a missing key gives null.
                if (m_appVariables.m_blPersist == false && m_appVariables.m_bIsLargeFile == false)
                {
                    if (this.ContainsKey(key))
                        objData = base[key];
                    return objData;
                }
                // OLE DB binds ? placeholders by position, not by parameter name.
                string strCommand = "select * from EDBMESSAGEOFFSET where Id = ?";
                m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strCommand;
                // A null key is sent as an empty string, so it matches a row whose Id is empty.
                m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@Id", key ?? string.Empty);
                objreader = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();
                if (objreader.HasRows)
                {
                    objreader.Read();
                    EdbMessageOffset objMC = new EdbMessageOffset();
                    // Columns are read by index in the order the create statement declares them;
                    // index 0 is Id, already known as the key.
                    objMC.m_MessageType = objreader.GetValue(1) as string;
                    objMC.m_PageNo = Convert.ToInt32(objreader.GetValue(2));
                    // Stored int values are narrowed back to short; a value outside the short
                    // range makes Convert.ToInt16 throw, which ends in the catch below with null.
                    objMC.m_recOffset = Convert.ToInt16(objreader.GetValue(3));
                    objMC.m_recSize = Convert.ToInt16(objreader.GetValue(4));
                    objMC.m_TableName = objreader.GetValue(5) as string;
                    objMC.m_valFlag = Convert.ToInt16(objreader.GetValue(6));
                    objData = objMC;
                }
                else
                {
                    // An OleDbConnection allows only one open data reader, so this reader must be
                    // closed before the second command executes.
                    objreader.Close();
                    strCommand = "select * from ATTACHMENTOFFSET where Id = ?";
                    m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                    m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strCommand;
                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@Id", key ?? string.Empty);
                    objreader = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();
                    if (objreader.HasRows)
                    {
                        objreader.Read();
                        AttachmentOffset objAC = new AttachmentOffset();
                        objAC.m_messageId = objreader.GetValue(1) as string;
                        objAC.m_TableName = objreader.GetValue(2) as string;
                        // The attachment table keeps the attachment id only in its Id column,
                        // which is the key itself.
                        objAC.m_attachmentId = key;
                        objData = objAC;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the caller receives null, the same as for a key that
                // is not found.
                ObjectHolder.m_objLogFile.Info(ex.Message);
                ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            finally
            {
                if (objreader != null)
                    objreader.Close();
            }
            return objData;
        }

        /// <summary>
        /// add object to database with specified key
        /// </summary>
        /// <param name="key">key to get Data</param>
        /// <param name="value">add object</param>
        /// <returns>True or false</returns>
        public bool addToDB(Object key, Object value)
        {
            bool blReturn = false;
            try
            {
                string commandText = "";
                // Memory mode stores the value under the key, replacing any earlier one, and still
                // returns false.
                if (m_appVariables.m_blPersist == false && m_appVariables.m_bIsLargeFile == false)
                {
                    base[key] = value;
                    return blReturn;
                }
                else if (m_appVariables.m_bIsAdvanceScanInProgress == false)
                    return false;
                try
                {
                    int nRes = 0;
                    if (IsTableCreated == false)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(m_tableName))
                            {
                                switch (m_tableName.ToUpper())
                                {
                                    case "ATTACHMENTOFFSET":
                                        commandText = "create table ATTACHMENTOFFSET (Id Text,MessageId Text,TableName Text)";
                                        break;
                                    case "EDBMESSAGEOFFSET":
                                        commandText = "create table EDBMESSAGEOFFSET (Id Text,MessageType Text,PageNumber int,RecOffset int,RecSize int, TableName Text, ValFlag int )";
                                        break;
                                }
                            }
                            nRes = -1;
                            m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                            m_appVariables.m_oleDbObjects.m_objCommand.CommandText = commandText;
                            // If the create throws, for example because the table already exists,
                            // the flag below is not set and the insert still proceeds.
                            nRes = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                            IsTableCreated = true;
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error("Create Table");
                            ObjectHolder.m_objLogFile.Error(ex.Message);
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                        }
                    }

                    m_intTransactionSize++;
 
                    m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                    if (value != null)
                    {
                        // The insert is chosen by the value's runtime type name, so only the two
                        // offset types build an insert statement and parameters.
                        switch (value.GetType().Name.ToString().ToUpper())
                        {
                            case "ATTACHMENTOFFSET":
                                AttachmentOffset objAC = value as AttachmentOffset;
                                if (objAC != null)
                                {
                                    commandText = "insert into ATTACHMENTOFFSET values(?,?,?)";
                                    // Parameters must be added in the table's column order (Id,
                                    // MessageId, TableName) because the placeholders are
                                    // positional.
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@Id", key.ToString());
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@MessageId", objAC.m_messageId ?? string.Empty);
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@TableName", objAC.m_TableName ?? string.Empty);
                                }
                                break;
                            case "EDBMESSAGEOFFSET":
                                EdbMessageOffset objMC = value as EdbMessageOffset;
                                if (objMC != null)
                                {
                                    commandText = "insert into EDBMESSAGEOFFSET values(?,?,?,?,?,?,?)";
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@Id", key.ToString());
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@MessageType", objMC.m_MessageType ?? string.Empty);
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@PageNumber", objMC.m_PageNo);
                                    // The short fields are widened to int to match the int
                                    // columns; GetObject narrows them back.
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@RecOffset", (int)objMC.m_recOffset);
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@RecSize", (int)objMC.m_recSize);
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@TableName", objMC.m_TableName ?? string.Empty);
                                    m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@ValFlag", (int)objMC.m_valFlag);
                                }
                                break;
                        }
                    }
                    m_appVariables.m_oleDbObjects.m_objCommand.CommandText = commandText;

                    nRes = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();

                    // True means the insert ran without throwing; a row count other than one is
                    // only logged below.
                    blReturn = true;
                    if (nRes != 1)
                    {
                        ObjectHolder.m_objLogFile.Info("Error in inserting record :");
                    }
                }
                catch (Exception ex)
                {
                    ObjectHolder.m_objLogFile.Error("insert values");
                    ObjectHolder.m_objLogFile.Error(ex.Message);
                    ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                // Any exception escaping the inner handler makes the call report false.
                blReturn = false;
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return blReturn;
        }
    }
}
