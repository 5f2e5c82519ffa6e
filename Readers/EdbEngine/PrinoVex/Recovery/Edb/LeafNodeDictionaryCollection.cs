/*
 * Stores key/value pairs for a leaf-node index and picks its storage once, at construction, from
 * the size of the file at m_strEdbPath. Below 10 GiB it keeps up to ten in-memory dictionaries,
 * each with a parallel list of its keys. Otherwise it writes rows to a numbered table in a Jet
 * .mdb file, through the OleDb connection and command held in the shared ApplicationVariables. Add
 * fills the current dictionary up to MAX_LIMIT entries before opening the next, or in database
 * mode creates the table on first use and inserts rows in transactions of 100000. Search returns
 * the values of the keys around a given key, using a recursive lower-bound binary search that
 * compares keys as base-16 IntX numbers. In memory mode SortAllArrayLists must order the key lists
 * first, while database mode loads, sorts and caches the whole table on the first search.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using ADOX;
using Oyster.Math;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// leaf nodes dictionary collection class
    /// </summary>
    [Serializable]
    class LeafNodeDictionaryCollection<TKey, TValue>
    {
        # region Global Variables

        /// <summary>
        /// application variable strucuture object.
        /// </summary>
        internal EdbEngine.ApplicationVariables m_appVariables;

        /// <summary>
        /// Array of dictionaries
        /// </summary>
        internal Dictionary<TKey, TValue>[] m_DictArrList;

        /// <summary>
        /// Array of ArrayLists
        /// </summary>
        internal ArrayList[] m_arlLocalKeys;

        /// <summary>
        /// total count of collections.
        /// </summary>
        internal int g_iTotalCollectionCount;

        /// <summary>
        /// Collection Count.
        /// </summary>
        internal int m_iTotalCount;

        /// <summary>
        /// total collections in use.
        /// </summary>
        internal int m_iCurrentDictInUse;

        /// <summary>
        /// Property to check if table created in database or not.
        /// </summary>
        private bool IsTableIdSet;

        /// <summary>
        /// table id for which collection is created.
        /// </summary>
        private int m_iTableId;

        /// <summary>
        /// prinoVexDictionary enumerator class object.
        /// </summary>
        internal PrinoVexDictEnum<TKey, TValue> m_SysIEnum;

        /// <summary>
        /// Current dictionary collection. 
        /// </summary>
        Dictionary<IntX, TValue> m_objPrevDictCollection;

        /// <summary>
        /// Current List collection.
        /// </summary>
        ArrayList m_objPrevLstCollection;

        /// <summary>
        /// database transaction size to hold.
        /// </summary>
        int m_intTransactionSize;

        /// <summary>
        /// Per-dictionary entry cap: Add moves to the next slot once the current dictionary holds
        /// this many entries, so ten slots bound the in-memory store at 200000000 entries.
        /// </summary>
        private int MAX_LIMIT = 20000000;

        # endregion
        // PUBLIC PROPERTIES.
        # region Public Properties

        /// <summary>
        /// Property to find count of the keys added.
        /// </summary>
        public int Count
        {
            // Counts only successful in-memory inserts made by addDictKeyVal; database-mode
            // inserts never change it, so it stays 0 there.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_iTotalCount; }
        }

        /// <summary>
        /// Indexer.
        /// </summary>
        public TValue this[TKey key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A missing key yields default(TValue) instead of an exception, so a stored
                // default value cannot be told apart from an absent key here.
                TValue value = default(TValue);
                TryGetValue(key, out value);
                return value;
            }
        }
        # endregion


        /// <summary>
        /// public constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LeafNodeDictionaryCollection(EdbEngine.ApplicationVariables p_appVariables)
        {
            // Must be set before Init, because initDictionary sizes both slot arrays from it.
            g_iTotalCollectionCount = 10;
            m_appVariables = p_appVariables;
            Init();
        }

        /// <summary>
        /// Function to create a database for the current instance of the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateDb()
        {
            // The file name comes from the reader's GUID, so each reader gets its own database
            // file in the destination folder.
            m_appVariables.DBPath = m_appVariables.m_strDestFolderPath + "\\" + m_appVariables.m_ReaderGuid.ToString() + ".mdb";
            ADOX.CatalogClass cat = new ADOX.CatalogClass();
            // An existing file is not recreated; it is reused and its old tables are dropped
            // below.
            if (!File.Exists(m_appVariables.DBPath))
            {
                cat.Create("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + m_appVariables.DBPath + ";Jet OLEDB:Engine Type = 5");
            }

            // The connection must be open before DelPrevTbls, because the DROP statements run
            // through the shared command that getConnection binds to the connection and a new
            // transaction.
            getConnection();
            // call get connection.
            DelPrevTbls(cat);
            if (cat != null)
            {
                // Frees the COM catalog object now instead of waiting for the runtime to release
                // it.
                Marshal.ReleaseComObject(cat);
                cat = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getConnection()
        {
            // Assumes m_oleDbObjects already exists. When a connection is already held it is
            // reused as is and no new transaction is started.
            if (m_appVariables.m_oleDbObjects.m_objConnection == null)
            {
                m_appVariables.m_oleDbObjects.m_objConnection = new OleDbConnection(
                               "Provider=Microsoft.JET.OLEDB.4.0;data source=" + m_appVariables.DBPath + ";");
                m_appVariables.m_oleDbObjects.m_objConnection.Open();

                m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand();
                m_appVariables.m_oleDbObjects.m_objCommand.Connection = m_appVariables.m_oleDbObjects.m_objConnection;

                // Every later statement sent through this command runs inside this transaction.
                // Add commits and replaces it every 100000 inserts, and Commit commits what
                // remains.
                m_appVariables.m_oleDbObjects.m_objCommand.Transaction = m_appVariables.m_oleDbObjects.m_objConnection.BeginTransaction();
                m_appVariables.IsConnected = true;
            }
        }

        /// <summary>
        /// Function to delete unwanted previous tables created in database file.
        /// </summary>
        /// <param name="f_objCat">catalogue object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DelPrevTbls(ADOX.CatalogClass f_objCat)
        {

            if (f_objCat != null)
            {
                string strCommandLine = string.Empty;
                ADOX.Tables objAllTables = f_objCat.Tables;
                for (int i = 0; i < objAllTables.Count; i++)
                {
                    // All tables except these four system tables are dropped, so the file starts
                    // empty apart from its system tables.
                    if (!(objAllTables[i].Name.ToString() == "MSysACEs") && !(objAllTables[i].Name.ToString() == "MSysObjects") &&
                        !(objAllTables[i].Name.ToString() == "MSysQueries") && !(objAllTables[i].Name.ToString() == "MSysRelationships"))
                    {
                        strCommandLine = "DROP table " + objAllTables[i].Name.ToString();
                        // The command is reused when present, so the DROP runs in whatever
                        // transaction getConnection attached to it.
                        if (m_appVariables.m_oleDbObjects.m_objCommand == null)
                        {
                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(strCommandLine, m_appVariables.m_oleDbObjects.m_objConnection);
                        }
                        m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strCommandLine;
                        m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                    }
                }
                objAllTables = null;
                strCommandLine = null;
            }
        }

        /// <summary>
        /// Function to take a decision to use dictionary or database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init()
        {
            FileInfo objFileInfo = new FileInfo(m_appVariables.m_strEdbPath);
            // Integer division by 1073741824 gives whole GiB, truncated: a 9.9 GiB file gives 9
            // and stays in memory, while exactly 10 GiB gives 10 and switches to the database.
            long lngFileSize = objFileInfo.Length / 1073741824;

            if (lngFileSize < 10)
            {
                // The flag lives in the shared ApplicationVariables, so it also decides the branch
                // for every other object that reads it, not only this instance.
                m_appVariables.m_blPersist = false;
                initDictionary();
            }
            else
            {
                m_appVariables.m_blPersist = true;
                CreateDb();
            }
            objFileInfo = null;
        }

        /// <summary>
        /// Function to initialize the dictionary and key list collections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initDictionary()
        {
            m_iTotalCount = 0;
            m_iCurrentDictInUse = 0;
            // Both arrays get ten slots but only slot 0 is filled here. InitNextDict fills the
            // others, and loops stop at m_iCurrentDictInUse so they never reach an empty slot.
            m_DictArrList = new Dictionary<TKey, TValue>[g_iTotalCollectionCount];
            m_arlLocalKeys = new ArrayList[g_iTotalCollectionCount];

            m_DictArrList[m_iCurrentDictInUse] = new Dictionary<TKey, TValue>();
            m_arlLocalKeys[m_iCurrentDictInUse] = new ArrayList();
            // This enumerator object is what Clear and Remove act on. It is created only on this
            // path, so in database mode m_SysIEnum stays null.
            m_SysIEnum = new PrinoVexDictEnum<TKey, TValue>(m_DictArrList, m_arlLocalKeys);
        }

        /// <summary>
        /// function to create database connectioin and drop previous tables if any.
        /// </summary>
        /// <param name="m_appVariables"> p_OutputDbPath m_appVariables.DBPath.</param>
        /// <returns> connection result.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool createDBConnetion(EdbEngine.ApplicationVariables m_appVariables)
        {
            // Returns true only when a new connection was opened; a failure of the catalog step
            // does not change the result.
            bool blnResult = false;
            try
            {
                ADOX.Tables objAllTables = null;
                String strCommandLine = "";
                ADOX.CatalogClass cat = new ADOX.CatalogClass();

                try
                {
                    // A failure here, for example because the file already exists, is swallowed so
                    // the connection step still runs.
                    cat.Create("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + m_appVariables.DBPath + ";Jet OLEDB:Engine Type = 5");
                }
                catch (Exception) { }

                try
                {
                    // The shared OleDb objects are replaced with a fresh instance, so the null
                    // test below always passes and a new connection is opened without a
                    // transaction.
                    m_appVariables.m_oleDbObjects = new EdbEngine.OleDbObjects();
                    if (m_appVariables.m_oleDbObjects.m_objConnection == null)
                    {
                        m_appVariables.m_oleDbObjects.m_objConnection = new OleDbConnection(
                               "Provider=Microsoft.JET.OLEDB.4.0;data source=" + m_appVariables.DBPath + ";");
                        m_appVariables.m_oleDbObjects.m_objConnection.Open();
                        m_appVariables.IsConnected = true;
                        blnResult = true;
                    }
                }
                catch (Exception f_Ex)
                {
                    //#LogFile
                    EdbEngine.ObjectHolder.m_objLogFile.Error("Error in connection of database...");
                    EdbEngine.ObjectHolder.m_objLogFile.Error(f_Ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(f_Ex.StackTrace);
                    m_appVariables.IsConnected = false;
                    blnResult = false;
                }

                objAllTables = cat.Tables;
                // Unlike DelPrevTbls, this loop drops every table the catalog lists, system ones
                // included. A drop that fails is logged and the loop goes on with the next table.
                for (int i = 0; i < objAllTables.Count; i++)
                {
                    try
                    {
                        strCommandLine = "DROP table " + objAllTables[i].Name.ToString();
                        // Each DROP gets its own command with no transaction attached; the last
                        // one created stays in m_objCommand.
                        m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(strCommandLine, m_appVariables.m_oleDbObjects.m_objConnection);
                        m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                    }
                    catch (Exception f_Ex)
                    {
                        //#LogFile
                        EdbEngine.ObjectHolder.m_objLogFile.Error("Error in deleting table : " + objAllTables[i].Name.ToString());
                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_Ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(f_Ex.StackTrace);

                    }
                }

                // If reading the catalog's tables throws, the outer catch returns false even when
                // the connection above was opened.
                if (cat != null)
                {
                    Marshal.ReleaseComObject(cat);
                }
                cat = null;
            }
            catch (Exception f_Ex)
            {
                //#LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_Ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(f_Ex.StackTrace);
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// Function to get Value corresponding to its key.
        /// </summary>
        /// <param name="key">key.</param>
        /// <param name="value">value.</param>
        /// <returns>True if key value found.otherwise return false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryGetValue(TKey key, out TValue value)
        {
            bool blResult = false;
            value = default(TValue);
            try
            {
                // Scans slots 0 through the current one in order, skips empty dictionaries, and
                // takes the first hit. A key stored in two slots therefore returns the value from
                // the lower-numbered slot.
                for (int iCounter = 0; iCounter <= m_iCurrentDictInUse; iCounter++)
                {
                    if (m_DictArrList[iCounter].Count > 0)
                    {
                        blResult = m_DictArrList[iCounter].TryGetValue(key, out value);
                        if (blResult) break;
                    }
                }
            }
            catch (Exception ex)
            {
                //  #LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                // Any exception, such as the ArgumentNullException a Dictionary throws for a null
                // key, is logged and reported as not found.
                return false;
            }
            return blResult;
        }
        
        /// <summary>
        /// Function to find whether the key is present in the dictionary or not.
        /// </summary>
        /// <param name="key">key.</param>
        /// <returns>True if key value found.otherwise return false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsKey(TKey key)
        {
            TValue value = default(TValue);
            bool blResult = false;

            // In database mode this returns false without querying the table.
            if (!m_appVariables.m_blPersist)
            {
                try
                {
                    blResult = TryGetValue(key, out value);
                }
                catch (Exception ex)
                {
                    //  #LogFile
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                    return false;
                }
            }
            return blResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Commit()
        {
            try
            {
                // Only database mode has a transaction to commit, and errors are swallowed. No new
                // transaction is started afterwards.
                if (m_appVariables.m_blPersist && m_appVariables.m_oleDbObjects.m_objCommand.Transaction != null)
                {
                    m_appVariables.m_oleDbObjects.m_objCommand.Transaction.Commit();
                }
            }
            catch { }
        }
        /// <summary>
        /// Function to insert the key value pair .
        /// </summary>
        /// <param name="key">key.</param>
        /// <param name="value">value corresponding to key.</param>
        /// <returns>True after inserting item successfully.otherwise return false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Add(int tabId, TKey key, TValue value)
        {
            bool blResult = false;
            try
            {
                // tabId is used only in database mode; in memory mode it is ignored.
                if (!m_appVariables.m_blPersist)
                {
                    // Example: slot 0 holding 20000000 entries makes InitNextDict open slot 1, and
                    // the pair goes there. When all ten slots are full, the pair is dropped, a
                    // message is logged and false is returned.
                    if (m_DictArrList[m_iCurrentDictInUse].Count < MAX_LIMIT)
                    {
                        blResult = addDictKeyVal(key, value);
                    }
                    else if (InitNextDict())
                    {
                        blResult = addDictKeyVal(key, value);
                        //#LogFile
                        EdbEngine.ObjectHolder.m_objLogFile.Fatal("New dictionary added. New count : " + m_iCurrentDictInUse.ToString());
                    }
                    else
                    {
                        //#LogFile
                        EdbEngine.ObjectHolder.m_objLogFile.Fatal("last dictionary reached");
                    }
                }
                else
                {
                    try
                    {
                        string strQuery = "";
                        int iRowAffected = 0;

                        // The first call fixes the table id for this instance; tabId values passed
                        // later are ignored. The table is named by the bare number.
                        if (!IsTableIdSet)
                        {
                            try
                            {
                                m_iTableId = tabId;
                                IsTableIdSet = true;

                                strQuery = @"create table " + m_iTableId + "(LocalKey Text,PageNumber int)";
                                iRowAffected = -1;

                                m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strQuery;
                                iRowAffected = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                                m_appVariables.m_arlTables.Add(m_iTableId);
                            }
                            catch (Exception)
                            {
                                // If CREATE fails for any reason, the id is still recorded, so
                                // inserts are sent to a table of that name if one exists.
                                m_iTableId = tabId;
                                IsTableIdSet = true;
                                m_appVariables.m_arlTables.Add(m_iTableId);
                            }
                        }

                        // Counted before the insert runs, so an insert that throws still counts
                        // toward the batch of 100000.
                        m_intTransactionSize++;
                        strQuery = @"insert into " + m_iTableId + " values(?,?)";
                        m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strQuery;
                        m_appVariables.m_oleDbObjects.m_objCommand.Parameters.Clear();
                        // The key is stored as text. Search and SearchTest later parse that text
                        // as a base-16 number, so the key's ToString must give hex digits.
                        m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@LocalKey", key.ToString());
                        m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("@PageNumber", value);
                        // insert data into the table.                        
                        iRowAffected = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                        m_appVariables.m_oleDbObjects.m_objCommand.Parameters.Clear();

                        // Every 100000 inserts the transaction is committed and a fresh one is
                        // opened on the same command, so later inserts stay transactional.
                        if (m_intTransactionSize >= 100000)
                        {
                            m_appVariables.m_oleDbObjects.m_objCommand.Transaction.Commit();
                            m_intTransactionSize = 0;

                            m_appVariables.m_oleDbObjects.m_objCommand.Transaction = m_appVariables.m_oleDbObjects.m_objConnection.BeginTransaction();
                        }

                        // A row count other than 1 is only logged; the call still reports success.
                        // If the insert throws, the inner catch leaves the result false.
                        blResult = true;
                        if (iRowAffected != 1)
                        {
                            //#LogFile
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Error in inserting record :");
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Table : " + m_iTableId.ToString() + "\tkey : " + key.ToString() + "\tvalue : " + value.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        //  #LogFile
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                blResult = false;
                //  #LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return blResult;
        }

        /// <summary>
        /// Function to open new dictionary for dumping in case the initial dictionary is full.
        /// </summary>
        /// <returns>True if new dictionary created.otherwise return false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InitNextDict()
        {
            bool blResult = false;
            try
            {
                // With ten slots the index can reach at most 9; once it is 9, 10 < 10 fails and
                // false is returned.
                if (m_iCurrentDictInUse + 1 < g_iTotalCollectionCount)
                {
                    m_iCurrentDictInUse++;
                    m_DictArrList[m_iCurrentDictInUse] = new Dictionary<TKey, TValue>();
                    m_arlLocalKeys[m_iCurrentDictInUse] = new ArrayList();
                    blResult = true;
                }
            }
            catch (Exception)
            {
            }
            return blResult;
        }

        /// <summary>
        /// Funcion to add an enty to the current dictionary file.
        /// </summary>
        /// <param name="key">key.</param>
        /// <param name="value">value corresponding to key.</param>
        /// <returns>True after inserting item successfully.otherwise return false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool addDictKeyVal(TKey key, TValue value)
        {
            bool blResult = false;
            try
            {
                // The dictionary is filled first and the key list only after that succeeds. A
                // duplicate key already in this slot makes Dictionary.Add throw, which leaves both
                // collections and the count unchanged.
                m_DictArrList[m_iCurrentDictInUse].Add(key, value);
                m_arlLocalKeys[m_iCurrentDictInUse].Add(key);
                m_iTotalCount++;
                blResult = true;
            }
            catch (Exception ex)
            {
                // The exact type name is compared, so subclasses of OutOfMemoryException, such as
                // InsufficientMemoryException, take the general error branch instead.
                if (ex.GetType().ToString().CompareTo("System.OutOfMemoryException") == 0)
                {
                    if (InitNextDict())
                    {
                        // The retry goes into the newly opened slot. Another memory failure
                        // recurses again, until InitNextDict runs out of slots.
                        blResult = addDictKeyVal(key, value);
                        //#LogFile
                        EdbEngine.ObjectHolder.m_objLogFile.Fatal("New dictionary added. New count : " + m_iCurrentDictInUse.ToString());
                    }
                    else
                    {
                        //#LogFile
                        EdbEngine.ObjectHolder.m_objLogFile.Fatal("last dictionary reached");
                    }
                }
                else
                {
                    //#LogFile
                    EdbEngine.ObjectHolder.m_objLogFile.Error("Collection error");
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                }
            }

            return blResult;
        }

        /// <summary>
        /// Function to sort the key's arraylist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SortAllArrayLists()
        {
            // Key lists exist only in memory mode. Each list is sorted in place; the dictionaries
            // need no order because lookups are hashed.
            if (m_appVariables.m_blPersist) return;
            int iCounter = 0;
            try
            {
                for (iCounter = 0; iCounter <= m_iCurrentDictInUse; iCounter++)
                {
                    // Stopping leaves the later lists unsorted, and the binary search over them
                    // then gives unreliable positions.
                    if (m_appVariables.isStopEventRaised == true)
                    {
                        break;
                    }
                    m_arlLocalKeys[iCounter].Sort();
                }
            }
            catch (Exception ex)
            {
                //  #LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
        }

        /// <summary>
        /// Function to do binary search on the keys and get the upper and lower limits of the key.
        /// </summary>
        /// <param name="key">key to search.</param>
        /// <param name="value1">Upper limit.</param>
        /// <param name="value2">Lower limit.</param>
        /// <returns>True if key search ended successfully.otherwise return false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Search(TKey key, out TValue value1, out TValue value2)
        {
            value1 = default(TValue);
            value2 = default(TValue);
            bool blResult = false;
            int iIndex = 0;
            int iCounter = 0;

            if (!m_appVariables.m_blPersist)
            {
                try
                {
                    // An exact key in the newest slot returns at once, with its value in value1
                    // and value2 left as default. Exact keys in earlier slots are found through
                    // the bracket search below.
                    if (m_DictArrList[m_iCurrentDictInUse].TryGetValue(key, out value1))
                        return true;
                    for (iCounter = 0; iCounter <= m_iCurrentDictInUse; iCounter++)
                    {
                        if (m_appVariables.isStopEventRaised == true)
                        {
                            break;
                        }
                        // High is passed as Count, so the result runs from 0 to Count, and Count
                        // means the key is above every key in that list.
                        iIndex = SearchKey(0, m_arlLocalKeys[iCounter].Count, m_arlLocalKeys[iCounter], key);
                        // SearchKey gives the key's place among the sorted keys, their count when it lies
                        // past the last one: the next dictionary is searched then, the last one answers.
                        if (iIndex != -1 && (iIndex < m_arlLocalKeys[iCounter].Count || iCounter == m_iCurrentDictInUse))
                            break;
                    }

                    if (iIndex != -1)
                    {
                        // Key above all keys of the last slot. Example: keys 10, 20, 30 and key 40
                        // give index 3, so value1 gets the value of 30 and value2 the value of 20.
                        // A list holding fewer than two keys makes the indexer throw, and the
                        // catch returns false.
                        if (iIndex == m_arlLocalKeys[iCounter].Count)
                        {
                            TKey tempKey = (TKey)m_arlLocalKeys[iCounter][iIndex - 1];
                            value1 = m_DictArrList[iCounter][tempKey];
                            tempKey = (TKey)m_arlLocalKeys[iCounter][iIndex - 2];
                            value2 = m_DictArrList[iCounter][tempKey];
                            blResult = true;
                            return blResult;
                        }

                        // Otherwise value1 is the value of the first key not below the searched
                        // one, and value2 that of the key just below it. Example: keys 10, 20, 30
                        // and key 25 give index 2, so value1 is 30's value and value2 is 20's; at
                        // index 0 value2 stays default.
                        TKey Key = (TKey)m_arlLocalKeys[iCounter][iIndex];
                        value1 = m_DictArrList[iCounter][Key];
                        if ((iIndex - 1) >= 0)
                        {
                            Key = (TKey)m_arlLocalKeys[iCounter][iIndex - 1];
                            value2 = m_DictArrList[iCounter][Key];
                        }
                        blResult = true;
                    }

                    else
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Wrong Index from Arraylist, SearchKey fail");
                    }
                }
                catch (Exception ex)
                {
                    //  #LogFile
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                }
            }
            else
            {
                string strQuery = "";
                try
                {
                    ArrayList lst = new ArrayList();

                    OleDbDataReader objDataReader;
                    if (m_appVariables.isStopEventRaised == true)
                    {
                        return false;
                    }
                    // The table is read and cached only on the first database-mode search. Rows
                    // added by later Add calls are not seen by later searches on this instance.
                    if (m_objPrevDictCollection == null && m_objPrevLstCollection == null)
                    {
                        m_objPrevDictCollection = new Dictionary<IntX, TValue>();
                        m_objPrevLstCollection = new ArrayList();
                        strQuery = @"select * from " + m_iTableId + " ORDER BY LocalKey";

                        // Replaces the shared command object that Add and Commit also use with a
                        // fresh one from the connection.
                        m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                        m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strQuery;
                        objDataReader = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();

                        while (objDataReader.Read())
                        {
                            if (m_appVariables.isStopEventRaised == true)
                            {
                                break;
                            }
                            // The dictionary is keyed by the parsed number, so texts that parse to
                            // the same value share one entry and the first row wins. The list
                            // keeps every row's text, duplicates included.
                            if (!m_objPrevDictCollection.ContainsKey(IntX.Parse(objDataReader.GetValue(0).ToString(), 16)))
                            {
                                m_objPrevDictCollection.Add(IntX.Parse(objDataReader.GetValue(0).ToString(), 16), (TValue)objDataReader.GetValue(1));
                            }

                            m_objPrevLstCollection.Add(objDataReader.GetValue(0));
                        }
                        objDataReader.Close();
                        // The SQL ORDER BY sorts text, which puts "10" before "9". Re-sorting with
                        // CustomComparer gives numeric hex order (0x9 before 0x10), which
                        // SearchKey needs.
                        m_objPrevLstCollection.Sort(new CustomComparer());
                    }


                    // High is Count - 1 here, so a key above every stored key gets the last index.
                    // Example: keys 10, 20, 30 and key 40 give index 2, with lower 20 and upper
                    // 30. An empty table makes SearchKey return -1, and indexing with -2 lands in
                    // the catch, so the method returns false.
                    int index = SearchKey(0, m_objPrevLstCollection.Count - 1, m_objPrevLstCollection, key);

                    string strLowerLimit = "";
                    string strUpperLimit = "";

                    if (index == 0)
                    {
                        // With index 0 only the smallest key is used, so value1 gets its value and
                        // value2 stays default. In this mode value1 holds the lower key's value
                        // and value2 the upper one's, the reverse of the memory branch.
                        strLowerLimit = (string)m_objPrevLstCollection[index];
                    }
                    else
                    {
                        strLowerLimit = (string)m_objPrevLstCollection[index - 1];
                        strUpperLimit = (string)m_objPrevLstCollection[index];
                    }
                    if (m_appVariables.isStopEventRaised == true)
                    {
                        return false;
                    }
                    // TryGetValue leaves the out value at default when the parsed key has no
                    // entry.
                    if (!string.IsNullOrEmpty(strLowerLimit))
                    {
                        m_objPrevDictCollection.TryGetValue(IntX.Parse(strLowerLimit, 16), out value1);
                    }
                    if (!string.IsNullOrEmpty(strUpperLimit))
                    {
                        m_objPrevDictCollection.TryGetValue(IntX.Parse(strUpperLimit, 16), out value2);
                    }
                    blResult = true;
                }
                catch (Exception ex)
                {
                    //  #LogFile
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                }
            }
            return blResult;
        }

        /// <summary>
        /// Function to search for key in the arraylist using binary search.
        /// </summary>
        /// <param name="p_intLow">Lower limit</param>
        /// <param name="p_intHigh">Upper limit</param>
        /// <param name="p_arlKeys">Key collection</param>
        /// <param name="p_Key">Key to search</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SearchKey(int p_intLow, int p_intHigh, ArrayList p_arlKeys, TKey p_Key)
        {
            int intIndex = -1;
            // The key is parsed outside the try block, so a key whose text is not valid hex throws
            // out to the caller's own catch.
            string input = p_Key.ToString();
            IntX intinput = IntX.Parse(input, 16);
            try
            {
                if (m_appVariables.isStopEventRaised == true)
                {
                    return intIndex;
                }
                // Lower-bound search: when the range shrinks to one position, that position is the
                // first key not below the searched one, or high itself when none is. Example: keys
                // 10, 20, 30 with range 0 to 3 and key 25 gives mid 1 (20 < 25, low 2), then mid 2
                // (30 >= 25, high 2), and returns 2.
                if (p_intLow == p_intHigh)
                {
                    return p_intLow;
                }
                // Computing mid as low + (high - low) / 2 keeps the sum from overflowing. Every
                // level parses the middle entry again, and the depth grows with log2 of the count,
                // about 25 levels for 20000000 keys.
                if (IntX.Parse(p_arlKeys[p_intLow + ((p_intHigh - p_intLow) / 2)].ToString(), 16) >= intinput)
                {
                    p_intHigh = (p_intLow + ((p_intHigh - p_intLow) / 2));
                }
                else
                {
                    p_intLow = (p_intLow + ((p_intHigh - p_intLow) / 2)) + 1;
                }
                return SearchKey(p_intLow, p_intHigh, p_arlKeys, p_Key);
            }
            catch (Exception ex)
            {
                //  #LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            // -1 is returned when the stop event is raised at any level or when parsing or
            // indexing throws, for example on an empty range where low is 0 and high is -1.
            return intIndex;
        }



        /// <summary>
        /// Function to get the pages to recover only through file.
        /// </summary>
        /// <returns>page numbers Collection</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList GetAllLeafPages()
        {
            ArrayList lstReturn = new ArrayList();
            if (m_appVariables.isStopEventRaised == true)
            {
                return lstReturn;
            }
            OleDbDataReader objDataReader;
            string strQuery = "";
            try
            {
                // When no shared OleDb objects exist, a connection is opened here without any
                // transaction.
                if (m_appVariables.m_oleDbObjects == null)
                {
                    m_appVariables.m_oleDbObjects = new EdbEngine.OleDbObjects();
                    m_appVariables.m_oleDbObjects.m_objConnection = new OleDbConnection(
                               "Provider=Microsoft.JET.OLEDB.4.0;data source=" + m_appVariables.DBPath + ";");
                    m_appVariables.m_oleDbObjects.m_objConnection.Open();

                    m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand();
                    m_appVariables.m_oleDbObjects.m_objCommand.Connection = m_appVariables.m_oleDbObjects.m_objConnection;
                    m_appVariables.IsConnected = true;
                }
                // Reads every row in table order with no sorting and collects column 1, the page
                // number. On stop or error the list holds what was read so far.
                strQuery = @"select * from " + m_iTableId;

                m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strQuery;
                objDataReader = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();

                while (objDataReader.Read())
                {
                    if (m_appVariables.isStopEventRaised == true)
                    {
                        break;
                    }
                    lstReturn.Add(objDataReader.GetValue(1));
                }
                objDataReader.Close();
            }
            catch (Exception ex)
            {
                //  #LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return lstReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseCollection()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SearchTest(TKey key, out TValue value1, out TValue value2, out TValue value3)
        {
            // Works like Search without the exact-hit shortcut. value3 takes the key just above
            // the found position in memory mode, and is never set in database mode.
            value1 = default(TValue);
            value2 = default(TValue);
            value3 = default(TValue);
            // This result stays false in every branch, so callers only learn the outcome from the
            // out values.
            bool blResult = false;
            int iIndex = 0;
            int iCounter = 0;

            if (!m_appVariables.m_blPersist)
            {
                try
                {
                    for (iCounter = 0; iCounter <= m_iCurrentDictInUse; iCounter++)
                    {
                        // Same slot loop as Search: Count from SearchKey means the key lies above
                        // that slot's keys, so the next slot is tried unless this is the last one.
                        iIndex = SearchKey(0, m_arlLocalKeys[iCounter].Count, m_arlLocalKeys[iCounter], key);
                        if (iIndex != -1 && (iIndex < m_arlLocalKeys[iCounter].Count || iCounter == m_iCurrentDictInUse))
                            break;
                    }

                    if (iIndex != -1)
                    {
                        TKey Key = (TKey)m_arlLocalKeys[iCounter][iIndex];
                        value1 = m_DictArrList[iCounter][Key];
                        if ((iIndex - 1) >= 0)
                        {
                            Key = (TKey)m_arlLocalKeys[iCounter][iIndex - 1];
                            value2 = m_DictArrList[iCounter][Key];
                        }
                        // value3 is set only when a key exists after the found position; otherwise
                        // it stays default.
                        if ((iIndex + 1) <= (m_arlLocalKeys[iCounter].Count - 1))
                        {
                            Key = (TKey)m_arlLocalKeys[iCounter][iIndex + 1];
                            value3 = m_DictArrList[iCounter][Key];
                        }
                    }

                    else
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Wrong Index from Arraylist, SearchKey fail");
                    }
                }
                catch (Exception ex)
                {
                    //  #LogFile
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                }
            }
            else
            {
                string strQuery = "";

                try
                {
                    try
                    {
                        Dictionary<IntX, TValue> dict = new Dictionary<IntX, TValue>();
                        ArrayList lst = new ArrayList();

                        OleDbDataAdapter objAdapter;
                        OleDbDataReader objDataReader;

                        try
                        {
                            // Unlike Search, the table is re-read on every call and nothing is
                            // cached. The query has no ORDER BY, so the list is ordered only by
                            // the CustomComparer sort below.
                            strQuery = @"select * from " + m_iTableId;
                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(strQuery, m_appVariables.m_oleDbObjects.m_objConnection);
                            objAdapter = new OleDbDataAdapter(m_appVariables.m_oleDbObjects.m_objCommand);

                            objDataReader = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();
                            while (objDataReader.Read())
                            {
                                if (!dict.ContainsKey(IntX.Parse(objDataReader.GetValue(0).ToString(), 16)))
                                {
                                    dict.Add(IntX.Parse(objDataReader.GetValue(0).ToString(), 16), (TValue)objDataReader.GetValue(1));
                                }

                                lst.Add(objDataReader.GetValue(0));
                            }

                            lst.Sort(new CustomComparer());

                            // As in Search, high is Count - 1. With index 0 only the lower limit
                            // is set, so value2 stays default.
                            int index = SearchKey(0, lst.Count - 1, lst, key);

                            string strLowerLimit = "";
                            string strUpperLimit = "";

                            if (index == 0)
                            {
                                strLowerLimit = (string)lst[index];
                            }
                            else
                            {
                                strLowerLimit = (string)lst[index - 1];
                                strUpperLimit = (string)lst[index];
                            }

                            strQuery = @"select * from " + m_iTableId;
                            m_appVariables.m_oleDbObjects.m_objCommand = new OleDbCommand(strQuery, m_appVariables.m_oleDbObjects.m_objConnection);
                            objAdapter = new OleDbDataAdapter(m_appVariables.m_oleDbObjects.m_objCommand);

                            objDataReader = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();
                            string strCheckValue = "";

                            while (objDataReader.Read())
                            {
                                strCheckValue = objDataReader.GetValue(0).ToString();

                                // The second pass matches row text exactly against the chosen
                                // limits, then fetches the values by the parsed number, so value1
                                // gets the lower key's value and value2 the upper one's.
                                if (strCheckValue.Equals(strLowerLimit))
                                {
                                    dict.TryGetValue(IntX.Parse(strLowerLimit, 16), out value1);
                                }
                                if (strCheckValue.Equals(strUpperLimit))
                                {
                                    dict.TryGetValue(IntX.Parse(strUpperLimit, 16), out value2);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            //  #LogFile
                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                        }
                    }
                    catch (Exception er)
                    {
                        //  #LogFile
                        EdbEngine.ObjectHolder.m_objLogFile.Info(er.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(er.StackTrace);
                    }
                }
                catch (Exception er)
                {
                    //  #LogFile
                    EdbEngine.ObjectHolder.m_objLogFile.Info(er.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Info(er.StackTrace);
                }
            }

            return blResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinoVexDictEnum<TKey, TValue> GetEnumerator()
        {
            // Returns the single enumerator built by initDictionary, the same object on every
            // call; in database mode it is null.
            return m_SysIEnum;
        }

        /// <summary>
        /// Function to clear all collections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            try
            {
                // The count is reset only if the enumerator's Clear returns normally; in database
                // mode the null enumerator throws, and the exception is logged.
                m_SysIEnum.Clear();
                m_iTotalCount = 0;
            }
            catch (Exception ex)
            {
                //  #LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
        }

        /// <summary>
        /// Function to remove any value corresponding to key.
        /// </summary>
        /// <param name="key">key to key corresponding value to remove</param>
        /// <returns>True on corresponding key values removed and false on not removing</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(TKey key)
        {
            bool blResult = false;
            try
            {
                blResult = m_SysIEnum.Remove(key);                
                // The guard keeps the count from going below zero when the enumerator reports
                // removals the count did not record.
                if (blResult && m_iTotalCount > 0)
                {
                    m_iTotalCount--;
                }   
            }
            catch (Exception ex)
            {
                //  #LogFile
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                return false;
            }
            return blResult;
        }
    }

    /// <summary>
    /// Orders objects by the numeric value of their text read as base-16, so "9" comes before "10".
    /// Search and SearchTest use it to sort database keys to match SearchKey's comparisons.
    /// </summary>
    public class CustomComparer : IComparer
    {
        Comparer _comparer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(object x, object y)
        {
            // Both sides are parsed as IntX on every comparison. Text that is not valid hex
            // throws, and ArrayList.Sort reports that as an InvalidOperationException.
            return _comparer.Compare(IntX.Parse(x.ToString(), 16), IntX.Parse(y.ToString(), 16));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomComparer()
        {
            // The culture affects only string comparisons; IntX values are compared through their
            // own IComparable implementation.
            _comparer = new Comparer(System.Globalization.CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// Holds fields only: the constructor sets nothing, so the DateTime fields start at
    /// DateTime.MinValue and the strings at null.
    /// </summary>
    class ViewTableCalendarProperties
    {
        internal string Id;
        internal DateTime Date;
        internal string Type;
        internal string FolderId;
        internal string Subject;
        internal DateTime StartTime;
        internal DateTime EndTime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewTableCalendarProperties()
        {

        }
    }
}
