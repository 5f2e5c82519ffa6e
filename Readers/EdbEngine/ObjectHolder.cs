/*
 * Holds shared column-name and file-type constants for EDB recovery, plus helpers that work on a
 * Hashtable mapping a table number to a LeafNodeDictionaryCollection of IntX keys and page
 * numbers. AddToCollection creates a table's collection the first time that number is seen and
 * appends keys to it afterwards. SortAllKeysArrayLists and CommitTransaction then walk every
 * collection in the table. ReadTableLeafPages resolves a table name to its collection, gathers
 * leaf page numbers and hands them to the matching EdbTable to read. AddToCollection,
 * SortAllKeysArrayLists and CommitTransaction hold ApplicationVariables.ObjectHolder_locker, so
 * threads sharing it run these steps one at a time.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using PrinoVex.Recovery;
using PrinoVex.Recovery.Edb;
using Oyster.Math;
using log4net;

namespace EdbEngine
{
    /// <summary>
    /// Needs ApplicationVariables at construction only for the instance method AddToCollection; the
    /// static helpers receive it as a parameter instead.
    /// </summary>
    [Serializable()]
    class ObjectHolder
    {
        public const string STR_ATTACHMENTNAME_COL_NAME = "AttachmentName";
        public const string STR_ATTACHMENTOFFSET_COL_NAME = "AttachmentOffset";
        public const string STR_ARRAYLIST_COL_NAME = "ArrayList";
        public const string STR_EDBMESSAGEOFFSET_COL_NAME = "EdbMessageOffset";
        public const string STR_EDBFOLDER_COL_NAME = "EdbFolder";
        public const string STR_MAILBOX_COL_NAME = "MailboxID";
        public const string STR_ATTACHMENT_COL_NAME = "AttachmentID";
        public const string STR_FOLDER_COL_NAME = "FolderID";
        public const string STR_MESSAGE_COL_NAME = "MessageID";
        public const string STR_EML_FILE_GENERATIONTAG = "Copy";
        public const string STR_EML_FILE_EXTENTION = ".eml";
        public const string STR_SERIALISE_FILE_EXTENTION = ".dat";
        public const string STR_PATH_SEPARATOR = @"\";
        public const string STR_DATBASE_FILE_EXTENSION = ".mdb";

        public const string STR_2003_FILE_TYPE = "2003";
        public const string STR_2007_FILE_TYPE = "2007";
        public const string STR_2010_FILE_TYPE = "2010";
        public const string STR_2013_FILE_TYPE = "2013";
        public const string STR_FOLLOW_UP = "FOLLOW UP";
        public const string STR_2003_STM_ATTACH_TYPE = "STMATTACH";
        public const string EDBCREATEPARAM_CLASSNAME = "TORTEZA.MAILEXAMINERCOMMON.EDBCREATEPARAM";

        public const bool CLEARVEIWTABLE = true;
        public const bool SAVEVEIWTABLEINDB = false;

        public const int LIMIT = 10;
        /// <summary>
        /// 1024 * 1024 * 1024 = 1,073,741,824, the number of bytes in one binary gigabyte, which
        /// still fits below int's maximum of 2,147,483,647.
        /// </summary>
        public const int GBCOUNT = 1024 * 1024 * 1024;

        /// <summary>
        /// Shared by the static and instance methods, so every message logged from this class goes
        /// through this one logger.
        /// </summary>
        internal static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("");

        /// <summary>
        /// Supplies the lock object that AddToCollection holds while it changes the Hashtable.
        /// </summary>
        ApplicationVariables m_appVariables;

        internal ObjectHolder(ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
        }

        /// <summary>
        /// Appends the count to the STMATTACH prefix, so a count of 5 gives "STMATTACH5".
        /// </summary>
        internal static string generateSTMAttachmentID(int p_count)
        {
            return ObjectHolder.STR_2003_STM_ATTACH_TYPE + p_count;
        }

        /// <summary>
        /// Files one key with its page number under the collection for p_intFDPNo and returns true
        /// only when the key was accepted; any exception is logged and gives false.
        /// </summary>
        private bool AddToCollection(int p_intPageNumber, int p_intFDPNo, IntX p_ixFinalKey, ref Hashtable p_hshTableIDs)
        {
            bool l_blnAdded = false;

            LeafNodeDictionaryCollection<IntX, int> l_objColl = null;

            try
            {

                // The ContainsKey check and the Add stay under one lock, so two threads cannot
                // both create a collection for the same FDP number; Hashtable.Add throws on a
                // duplicate key.
                lock (m_appVariables.ObjectHolder_locker)
                {

                    if (!p_hshTableIDs.ContainsKey(p_intFDPNo))
                    {
                        try
                        {
                            l_objColl = new PrinoVex.Recovery.Edb.LeafNodeDictionaryCollection<IntX, int>(m_appVariables);
                            // The key goes into the new collection before the collection is
                            // stored, so if this Add throws, the Hashtable gets no half-built
                            // entry.
                            l_objColl.Add(p_intFDPNo, p_ixFinalKey, p_intPageNumber);
                            p_hshTableIDs.Add(p_intFDPNo, l_objColl);
                            l_blnAdded = true;
                        }
                        catch (Exception l_objException)
                        {
                            m_objLogFile.Error("Error updating leaf page collection");
                            m_objLogFile.Error(l_objException.StackTrace);
                        }
                    }
                    else
                    {
                        try
                        {
                            // If the stored value is null, l_blnAdded stays false and nothing is
                            // logged.
                            l_objColl = (LeafNodeDictionaryCollection<IntX, int>)p_hshTableIDs[p_intFDPNo];
                            if (l_objColl != null)
                            {
                                // When the collection's Add returns false, the key was not
                                // accepted; this is logged at Info level rather than as an error.
                                if (l_objColl.Add(p_intFDPNo, p_ixFinalKey, p_intPageNumber))
                                {
                                    l_blnAdded = true;
                                }
                                else
                                {
                                    l_blnAdded = false;
                                    m_objLogFile.Info("Error updating leaf page collection");
                                }
                            }
                        }
                        catch (Exception l_objException)
                        {
                            l_blnAdded = false;
                            m_objLogFile.Error(l_objException.Message);
                            m_objLogFile.Error(l_objException.StackTrace);
                        }
                    }

                }

            }
            catch (Exception l_objException)
            {
                m_objLogFile.Error(l_objException.Message);
                m_objLogFile.Error(l_objException.StackTrace);
            }

            return l_blnAdded;
        }

        /// <summary>
        /// Returns true once the lock body completes: for an empty table, when a stop is requested
        /// before the commit, or after a commit. Only an exception gives false.
        /// </summary>
        public static bool CommitTransaction(Hashtable p_hshPages, ApplicationVariables p_appVariables)
        {
            bool l_blnFlag = false;

            try
            {
                lock (p_appVariables.ObjectHolder_locker)
                {
                    foreach (PrinoVex.Recovery.Edb.LeafNodeDictionaryCollection<IntX, int> l_objPageColl in p_hshPages.Values)
                    {
                        // A stop request skips the commit entirely, yet the method still reports
                        // success.
                        if (p_appVariables.isStopEventRaised)
                            break;

                        // One Commit is enough: every collection writes through the one shared
                        // connection and transaction (getConnection opens them once), so the
                        // first Commit covers the rows of all tables.
                        l_objPageColl.Commit();
                        break;
                    }

                    l_blnFlag = true;
                }
            }
            catch (Exception l_objException)
            {
                m_objLogFile.Error(l_objException.Message);
                m_objLogFile.Error(l_objException.StackTrace);
            }

            return l_blnFlag;
        }

        //This function will sort arraylist containing Keys
        public static bool SortAllKeysArrayLists(Hashtable p_hshPages, ApplicationVariables m_appVariables)
        {
            // A null or empty table counts as already sorted, so the method returns true without
            // taking the lock.
            if (p_hshPages == null || p_hshPages.Count == 0)
            {
                return true;
            }

            bool l_blnFlag = false;
            try
            {
                lock (m_appVariables.ObjectHolder_locker)
                {
                    //Iterate for each table and sort arraylist
                    foreach (PrinoVex.Recovery.Edb.LeafNodeDictionaryCollection<IntX, int> p_objData in p_hshPages.Values)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        // Sorts each table's key lists in place; a stop request leaves later
                        // tables unsorted but still returns true.
                        p_objData.SortAllArrayLists();
                    }
                    l_blnFlag = true;
                }
            }
            catch (Exception l_objException)
            {
                l_blnFlag = false;
                m_objLogFile.Error(l_objException.Message);
                m_objLogFile.Error(l_objException.StackTrace);
            }
            return l_blnFlag;
        }

        /// <summary>
        /// This function will read the leaf pages of a table from m_hshLeafPages
        /// </summary>
        public static bool ReadTableLeafPages(string p_strTableName, ApplicationVariables p_appVariables)
        {
            // Starts as true, so an unknown table name, an empty page list or a stop request all
            // report success. Only a failed ReadLeafPagesForTable or an exception returns false.
            bool l_blnflag = true;
            LeafNodeDictionaryCollection<IntX, int> l_objData = null;
            ArrayList l_tempHash = new ArrayList();
            int l_intPageNo = 0;
            int l_intCurrentCount = 0;
            int l_intChildPageNumber = 0;
            int l_intParentPageNumber = 0;
            IntX l_intxSearchKey = 0;
            int l_intTotalCount = 0;
            EdbTable l_objEdbTable=null;
            try
            {

                if (p_appVariables.m_hshTabNameMap.ContainsKey(p_strTableName))
                {
                    // Despite its name, l_intTotalCount here holds the table number that the name
                    // maps to; that number keys both m_hshEDBTable and m_hshLeafPages.
                    l_intTotalCount = (int)p_appVariables.m_hshTabNameMap[p_strTableName];
                    if (p_appVariables.m_hshEDBTable.ContainsKey(l_intTotalCount))
                        l_objEdbTable = (EdbTable)p_appVariables.m_hshEDBTable[l_intTotalCount];
                
                    l_objData = (LeafNodeDictionaryCollection<IntX, int>)p_appVariables.m_hshLeafPages[l_intTotalCount];

                    l_tempHash.Clear();
                    // Reads the collection's key lists one slot at a time, up to
                    // g_iTotalCollectionCount. A null slot stops the walk, so the slots after it
                    // are not read.
                    for (l_intCurrentCount = 0; l_intCurrentCount < l_objData.g_iTotalCollectionCount; l_intCurrentCount++)
                    {
                        if (p_appVariables.isStopEventRaised)
                            break;

                        if (l_objData.m_arlLocalKeys != null)
                        {
                            if (l_objData.m_arlLocalKeys[l_intCurrentCount] == null)
                                break;
                            else
                            {

                                for (int j = 0; j < l_objData.m_arlLocalKeys[l_intCurrentCount].Count; j++)
                                {
                                    {
                                        l_intxSearchKey = (IntX)l_objData.m_arlLocalKeys[l_intCurrentCount][j];
                                        // Search returns each key's page number, which is appended
                                        // once per key, so two keys that report page 40 give [40,
                                        // 40]. The child page output is not used here.
                                        l_objData.Search(l_intxSearchKey, out l_intPageNo, out l_intChildPageNumber);

                                        l_tempHash.Add(l_intPageNo);


                                    }
                                }

                            }
                        }
                        else
                        {
                            // Without per-slot key lists, the collection's complete leaf page list
                            // is taken in a single step and the loop ends.
                            l_tempHash = l_objData.GetAllLeafPages();
                            break;
                        }
                    }
                    if (l_tempHash.Count != 0 && l_tempHash != null)
                    {
                        // The table gets its name and is initialised with the page list before
                        // ReadLeafPagesForTable receives that same list by ref.
                        l_objEdbTable.m_strTableName = p_strTableName;
                        l_objEdbTable.Init(l_tempHash);
                        if (!l_objEdbTable.ReadLeafPagesForTable(ref l_tempHash))
                        {
                            l_blnflag = false;
                            m_objLogFile.Info("Error in reading " + p_strTableName + "table");
                        }
                        else 
                        {
                            l_blnflag = true;
                        }
                    }
                }
                else
                {
                    m_objLogFile.Error(p_strTableName + " table not found");
                }
            }
            catch (Exception l_objException)
            {
                l_blnflag = false;
                m_objLogFile.Error(l_objException.Message);
                m_objLogFile.Error(l_objException.StackTrace);
            }

            return l_blnflag;
        }
        
    }
}
