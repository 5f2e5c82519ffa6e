/*
 * Represents one folder in a tree rebuilt from a mail store, holding its subfolder IDs, the
 * resolved subfolder objects and the descriptor nodes of its items. A folder is usually built from
 * a row of the reader's folder table. GetSubFoldersList then collects its child IDs from the same
 * table, GetObjectLinks turns parent and child IDs into object references taken from one shared
 * Folder array, and MapEmailListFromDict or GetEmailList fills the item list. Callers walk
 * children with GetFirstSubFolder, GetNextSubFolder or GetFolder, and GetItem turns one stored
 * descriptor into a typed item object through the shared PSTReaderManager. Most methods catch
 * their own exceptions and report failure only by returning false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using TORTEZA.MailExaminerCommon;

namespace PrinoVex.Recovery.Email
{
  
    /// <summary>
    /// Subfolders are tracked three ways: m_allSubFolders holds child IDs, m_allSubFolderObj holds
    /// the objects resolved from those IDs, and m_arrAllSubFolderObj holds objects added directly
    /// by AddSubFolderObject; the walking methods read only m_allSubFolderObj.
    /// </summary>
    [Serializable]
    public class Folder
    {
        /// <summary>
        /// A folder with this ID never lists a row with the same ID as its own child
        /// (GetSubFoldersList), and GetObjectLinks does not recurse up its parent chain.
        /// </summary>
        private const long      PST_INBOX_FOLDERID = 290;

        /// <summary>
        /// Both counts come from folder table columns and are never computed from m_allMails, so
        /// TotalItems can differ from TotalRecoverableEmails.
        /// </summary>
        private int             m_TotalItems;
        private int             m_UnreadItems;
        private int             m_LastEmailIndex;
        /// <summary>
        /// Cursor for GetNextSubFolder. It starts at 0, moves forward, and is reset to 0 by
        /// GetFirstSubFolder.
        /// </summary>
        private int             m_LastFolderIndex;

        /// <summary>
        /// Set only by AddSubFolderObject or copied from another folder; GetSubFoldersList and
        /// GetObjectLinks do not change it, even when they find children.
        /// </summary>
        private bool            m_HasSubFolder;

        private long            m_FolderID;
        /// <summary>
        /// Read from the folder table; GetObjectLinks matches it against FolderID values to find
        /// the parent object.
        /// </summary>
        private long            m_ParentID = 0;

        /// <summary>
        /// Entries are descriptor nodes: AddMail and MapEmailListFromDict add BTreeDescLeafNode
        /// objects, while GetEmailList adds BTreeDescLeafNodeBase wrappers. GetItem and
        /// GetItemDescriptor cast each entry to BTreeDescLeafNodeBase.
        /// </summary>
        private ArrayList       m_allMails = null;
        /// <summary>
        /// Holds boxed long IDs; GetObjectLinks unboxes each one with a (long) cast, so an ID
        /// stored as any other numeric type would throw there.
        /// </summary>
        private ArrayList       m_allSubFolders = null;
        
        private string          m_Name = "";
        private string          m_AbsolutePath = "";
        private string          m_Comment = "";

        /// <summary>
        /// Filled only by AddSubFolderObject. GetFirstSubFolder, GetNextSubFolder, GetFolder and
        /// TotalRecoverableSubfolders do not read it.
        /// </summary>
        internal ArrayList      m_arrAllSubFolderObj = null;
        /// <summary>
        /// Index-aligned with m_allSubFolders after GetObjectLinks; a slot stays null when its ID
        /// matched no folder in the array that was passed in.
        /// </summary>
        internal Folder[]       m_allSubFolderObj = null;
        internal Folder         m_ParentFolderObj = null;
        /// <summary>
        /// Shared by every folder of one store; GetItem, GetEmailList and MapEmailListFromDict read
        /// and write state on it.
        /// </summary>
        internal PSTReaderManager m_PSTReaderGenericObj = null;
        /// <summary>
        /// Stays "IPF.Note" unless a folder table row supplies the tag that maps to "Folder Content
        /// Description".
        /// </summary>
        private string m_defaultFolderType = "IPF.Note";
        private bool m_isDeleted;

        /// <summary>
        /// Counts what has been loaded into m_allMails, not the count stored in the folder table;
        /// it is 0 until an item list has been filled.
        /// </summary>
        public int TotalRecoverableEmails
        {
            get 
            {
                if (m_allMails == null)
                    return 0;

                return m_allMails.Count; 
            }
        }
        /// <summary>
        /// Counts every slot of m_allSubFolderObj, including slots left null because their ID was
        /// not resolved.
        /// </summary>
        public int TotalRecoverableSubfolders
        {
            get
            {
                int iTotalSubFolders = 0;
                iTotalSubFolders = ((m_allSubFolderObj != null) ? m_allSubFolderObj.Length : 0);
                return iTotalSubFolders;
            }
        }

        public int TotalItems
        {
            get { return m_TotalItems; }
        }

        public int UnreadItems
        {
            get { return m_UnreadItems; }
        }

        public bool HasSubFolder
        {
            get { return m_HasSubFolder; }
        }

        public bool IsDeleted
        {
            get { return m_isDeleted; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string AbsolutePath
        {
            get { return m_AbsolutePath; }
        }

        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        public string DefaultFolderType
        {
            get { return m_defaultFolderType; }
        }

        public long FolderID
        {
            get { return m_FolderID; }
            set { m_FolderID = value; }
        }

        public long ParentID
        {
            get { return m_ParentID; }
            set { m_ParentID = value; }
        }

        /// <summary>
        /// Appends the child to both the object list and the ID list and marks this folder as
        /// having subfolders. It does not set the child's parent link, and it accepts duplicates. A
        /// null child returns false and changes nothing.
        /// </summary>
        internal bool AddSubFolderObject(Folder p_SubFolderObject)
        {
            bool bReturn = false;
            try
            {
                if (p_SubFolderObject == null)
                    return bReturn;

                if (!m_HasSubFolder)
                    m_HasSubFolder = true;

                if (m_arrAllSubFolderObj == null)
                    m_arrAllSubFolderObj = new ArrayList();
                
                m_arrAllSubFolderObj.Add(p_SubFolderObject);
                if (m_allSubFolders == null)
                    m_allSubFolders = new ArrayList();

                m_allSubFolders.Add(p_SubFolderObject.m_FolderID);
               
                bReturn = true;
            }
            catch (Exception exp)
            {
                bReturn = false;
            }
            return bReturn;
        }
        /// <summary>
        /// Only the first non-null parent is kept; later calls leave the existing link in place.
        /// The result is false on every path, so read GetParentFolder to learn whether a parent is
        /// set.
        /// </summary>
        internal bool SetParentFolderObject(Folder p_ParentFolderObject)
        {
            bool bReturn = false;
            try
            {
                if (p_ParentFolderObject == null)
                    return bReturn;
                if (m_ParentFolderObj == null)
                {
                    m_ParentFolderObj = p_ParentFolderObject;
                }
            }
            catch (Exception exp)
            {

            }
            return bReturn;
        }
        /// <summary>
        /// Appends without checking for duplicates and creates the list on first use; a null node
        /// returns false and changes nothing.
        /// </summary>
        internal bool AddMail(BTreeDescLeafNode p_MessageNode)
        {
            bool bReturn = false;
            try
            {
                if (p_MessageNode == null)
                    return bReturn;

                if (m_allMails == null)
                    m_allMails = new ArrayList();

                m_allMails.Add(p_MessageNode);
                bReturn = true;
            }
            catch (Exception exp)
            {

            }
            return bReturn;
        }

        public Folder()
        {
            // Resets the same scalar fields as initialize; the list and link fields keep their
            // null field initializers.
            m_TotalItems        = 0;
            m_UnreadItems       = 0;
            m_LastEmailIndex    = 0;
            m_LastFolderIndex   = 0;
            m_HasSubFolder      = false;
            m_isDeleted         = false;
            m_FolderID          = 0;
            m_ParentID          = 0;
            m_Name              = "";
            m_AbsolutePath      = "";
            m_Comment           = "";
            m_defaultFolderType = "IPF.Note";
        }

        /// <summary>
        /// Builds a copy that takes the new reader. m_allSubFolders and m_allMails are assigned by
        /// reference, so the copy and the source share those two lists and an item added through
        /// one shows in the other. The parent link, m_arrAllSubFolderObj and the walk cursor are
        /// not carried over, so the copy's GetParentFolder returns false and its cursor starts at
        /// 0.
        /// </summary>
        public Folder(Folder p_objFldToCopy, PSTReaderManager p_objGenericReader)
        {
            m_PSTReaderGenericObj = p_objGenericReader;
            
            m_allSubFolders     = p_objFldToCopy.m_allSubFolders;
            m_allMails          = p_objFldToCopy.m_allMails;

            m_FolderID          = p_objFldToCopy.m_FolderID;
            m_ParentID          = p_objFldToCopy.ParentID;
            m_AbsolutePath      = p_objFldToCopy.AbsolutePath;
            m_HasSubFolder      = p_objFldToCopy.m_HasSubFolder;
            m_isDeleted         = p_objFldToCopy.m_isDeleted;
            m_Name              = p_objFldToCopy.Name;
            m_Comment           = p_objFldToCopy.Comment;
            m_TotalItems        = p_objFldToCopy.TotalItems;
            m_UnreadItems       = p_objFldToCopy.UnreadItems;
            m_defaultFolderType = p_objFldToCopy.m_defaultFolderType;

            // Child objects, unlike the lists, are copied recursively with the same reader, so the
            // whole subtree below this folder is duplicated; null slots in the source stay null in
            // the copy.
            if (p_objFldToCopy.m_allSubFolderObj != null && p_objFldToCopy.m_allSubFolderObj.Length > 0)
            {
                m_allSubFolderObj = new Folder[p_objFldToCopy.m_allSubFolderObj.Length];
                for (int iIndex = 0; iIndex < p_objFldToCopy.m_allSubFolderObj.Length; iIndex++)
                {
                    Folder objSubFolder = p_objFldToCopy.m_allSubFolderObj[iIndex];
                    if (objSubFolder != null)
                    {
                        m_allSubFolderObj[iIndex] = new Folder();
                        m_allSubFolderObj[iIndex] = new Folder(objSubFolder, p_objGenericReader);
                    }
                }
            }
        }

        /// <summary>
        /// Puts every field back to its default so that columns missing or rejected in the folder
        /// table row leave known values.
        /// </summary>
        private void initialize()
        {
            m_TotalItems        = 0;
            m_UnreadItems       = 0;
            m_LastEmailIndex    = 0;
            m_LastFolderIndex   = 0;
            m_HasSubFolder      = false;
            m_isDeleted         = false;
            m_FolderID          = 0;
            m_ParentID          = 0;
            m_Name              = "";
            m_AbsolutePath      = "";
            m_Comment           = "";
            m_defaultFolderType = "IPF.Note";
            m_allMails          = null;
            m_allSubFolders     = null;
            m_allSubFolderObj   = null;
            m_ParentFolderObj   = null;
            m_PSTReaderGenericObj = null;
        }
        /// <summary>
        /// Loads one folder table row. Each column is handled inside its own try, so a column that
        /// fails to cast or parse is skipped and its field keeps the default set by initialize. All
        /// values are read as strings.
        /// </summary>
        internal Folder(System.Data.DataRow data, PSTReaderManager p_PSTReaderGenericObj)
        {
            initialize();
            int iTagValue = 0;
            string strTag = "";
            string strColName = "";

            m_PSTReaderGenericObj       = p_PSTReaderGenericObj;

            for (int iCol = 0; iCol < data.Table.Columns.Count; iCol++)
            {
                try
                {
                    strColName = data.Table.Columns[iCol].ColumnName;

                    // DBNull and empty strings are skipped before the cast; a non-string value
                    // makes the (string) cast throw, and the catch below skips that column.
                    if (data[strColName] == System.DBNull.Value)
                        continue;
                    if (String.IsNullOrEmpty((string)data[strColName]))
                        continue;

                    switch (strColName)
                    {
                        case "Folder ID":
                            // The IDs are stored in the table as text, so they are parsed here; a
                            // non-numeric ID throws and leaves FolderID at 0.
                            m_FolderID = long.Parse((string)data["Folder ID"]);
                            break;
                        case "Parent ID":
                            m_ParentID = long.Parse((string)data["Parent ID"]);
                            break;
                        case "Absolute Path":
                            m_AbsolutePath = (string)data["Absolute Path"];
                            break;
                        case "Is Deleted":
                            // Only the text "1" marks the folder as deleted; "0" or any other
                            // integer leaves it false, and non-integer text is skipped by the
                            // catch.
                            m_isDeleted = (int.Parse((string)data["Is Deleted"]) == 1 ? true : false);
                            break;
                        default:
                            // Any other column name is taken as a hexadecimal tag, for example
                            // "ff" parses to 255. That number is looked up with
                            // getItemNameFrmItemType, and only the five names below are used; a
                            // name that is not valid hex throws and is skipped.
                            iTagValue = int.Parse(strColName, System.Globalization.NumberStyles.HexNumber);
                            if (PSTReader32Bit.getItemNameFrmItemType(iTagValue, ref strTag) == true)
                            {
                                switch (strTag)
                                {
                                    case "Folder Name":
                                        m_Name = (string)data[strColName];
                                        break;
                                    case "Comment":
                                        m_Comment = (string)data[strColName];
                                        break;
                                    case "No Of Emails In Folder":
                                        // The counts must be decimal integer text; anything else
                                        // is skipped and the count stays 0.
                                        m_TotalItems = int.Parse((string)data[strColName]);
                                        break;
                                    case "No Of Unread Emails In Folder":
                                        m_UnreadItems = int.Parse((string)data[strColName]);
                                        break;
                                    case "Folder Content Description":
                                        m_defaultFolderType = (string)data[strColName];
                                        break;
                                }
                            }
                            break;
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Rebuilds m_allSubFolders from the table rows whose Parent ID equals this folder's ID.
        /// The old list is replaced before the query, so a false result still leaves the list empty
        /// or partly filled. The ID is compared as quoted text, for example folder 512 gives the
        /// filter "[Parent ID] = '512'".
        /// </summary>
        internal bool GetSubFoldersList(ref System.Data.DataTable p_FolderTbl)
        {
            try
            {
                m_allSubFolders = new ArrayList();
                System.Data.DataRow[] rows;
                rows = p_FolderTbl.Select("[Parent ID] = " + "'" + m_FolderID.ToString() + "'");

                if (rows == null || rows.Length <= 0)
                    return false;

                for (int iIndex = 0; iIndex < rows.Length; iIndex++)
                {
                    // Every row is added except one case: when this folder's ID equals
                    // PST_INBOX_FOLDERID, a row with that same Folder ID is dropped, so the folder
                    // cannot become its own child.
                    if ((m_FolderID != PST_INBOX_FOLDERID) ||
                        ((m_FolderID == PST_INBOX_FOLDERID) && 
                        (long.Parse((string)rows[iIndex]["Folder ID"]) != PST_INBOX_FOLDERID)))
                    
                    m_allSubFolders.Add(long.Parse((string)rows[iIndex]["Folder ID"]));
                }
                // Returns true even when every row was filtered out, leaving an empty list;
                // GetObjectLinks then returns false for this folder.
                return true;
            }
            catch (Exception exp)
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves IDs into object references using the shared array, which must hold no null
        /// entries because a null entry throws and the catch returns false. It first finds the
        /// parent by a linear search on m_ParentID, then fills m_allSubFolderObj by searching the
        /// array once per child ID. The cost is therefore the number of children times the array
        /// length.
        /// </summary>
        internal bool GetObjectLinks(ref Folder[] f_folderObjs)
        {
            bool bFound = false;
            try
            {
                int iSubIndex = 0;
                int iIndex = 0;
               
                // iIndex is declared outside the loop so that after the break it still points at
                // the parent, which is used just below.
                for (; iIndex < f_folderObjs.Length; iIndex++)
                {
                    if (f_folderObjs[iIndex].m_FolderID == m_ParentID)
                    {
                        // When the reader has set m_bIPMRootFound, the parent is linked first if
                        // it has no parent of its own yet, so links are built upward through the
                        // ancestors before this folder takes its own.
                        if (m_PSTReaderGenericObj != null && m_PSTReaderGenericObj.m_bIPMRootFound == true)
                        {
                            if (m_FolderID != PST_INBOX_FOLDERID)
                            {
                                if (f_folderObjs[iIndex].m_ParentFolderObj == null)
                                    f_folderObjs[iIndex].GetObjectLinks(ref f_folderObjs);
                            }
                        }
                        bFound = true;
                        break;
                    }
                }
                // If no folder in the array has the ID m_ParentID, the parent link is left
                // unchanged.
                if (bFound == true)
                    m_ParentFolderObj = f_folderObjs[iIndex];

                bFound = false;

                // A folder without child IDs returns false here, even though its parent link may
                // already have been set above.
                if (m_allSubFolders == null || m_allSubFolders.Count <= 0)
                    return false;

                // A new array is made on every call, so calling again drops earlier child links
                // and resolves them again from the current ID list.
                m_allSubFolderObj = new Folder[m_allSubFolders.Count];

                if (m_allSubFolderObj == null || m_allSubFolderObj.Length < 0)
                    return false;

                for (int iFolderIndex = 0; iFolderIndex < m_allSubFolders.Count; iFolderIndex++)
                {
                    bFound = false;

                    for (iSubIndex = 0; iSubIndex < f_folderObjs.Length; iSubIndex++)
                    {
                        // The (long) unbox requires m_allSubFolders to hold longs, which is what
                        // GetSubFoldersList and AddSubFolderObject store.
                        if (f_folderObjs[iSubIndex].m_FolderID == (long)m_allSubFolders[iFolderIndex])
                        {
                            bFound = true;
                            break;
                        }
                    }

                    // A child ID with no match leaves its slot null, and the method still returns
                    // true.
                    if (bFound == true)
                    {
                        m_allSubFolderObj[iFolderIndex] = f_folderObjs[iSubIndex];
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                return false;
            }

        }

        /// <summary>
        /// Replaces the path loaded from the table.
        /// </summary>
        internal void SetPath( string p_strPath )
        {
            m_AbsolutePath = p_strPath;
        }

        /// <summary>
        /// Fills the item list from the reader's per-folder index. It looks up this folder's
        /// message keys in m_uniqueFoldersDictList, has GetLatestObjects resolve them into a
        /// dictionary of descriptor nodes, and appends every node. The items are appended rather
        /// than replacing the list, so a second call adds them again. It returns false when there
        /// is no reader, the index is empty, or this folder's ID is not a key.
        /// </summary>
        internal bool MapEmailListFromDict()
        {
            bool blRetVal = false;
            try
            {
                if ((m_PSTReaderGenericObj != null) && (m_PSTReaderGenericObj.m_uniqueFoldersDictList != null) &&
                     (m_PSTReaderGenericObj.m_uniqueFoldersDictList.Count > 0))
                {
                    System.Collections.ArrayList arrMessageKeys = null;
                    LeafNodeDictionary<long, BTreeDescLeafNode> p_uniqueMessageList = null;
                    BTreeDescLeafNode bndTmpItem;

                    if (m_PSTReaderGenericObj.m_uniqueFoldersDictList.TryGetValue(m_FolderID, out arrMessageKeys))
                    {
                        m_PSTReaderGenericObj.GetLatestObjects(ref arrMessageKeys, ref p_uniqueMessageList);

                        if (m_allMails == null)
                            m_allMails = new ArrayList();

                        // If GetLatestObjects leaves the dictionary null, this loop throws a
                        // NullReferenceException, and the catch returns false with nothing added.
                        foreach (KeyValuePair<long, BTreeDescLeafNode> iter in p_uniqueMessageList)
                        {
                            bndTmpItem = (BTreeDescLeafNode)iter.Value;
                            m_allMails.Add(bndTmpItem);
                        }

                        // The dictionary is cleared once its nodes are copied into m_allMails.
                        p_uniqueMessageList.Clear();
                        p_uniqueMessageList = null;
                        blRetVal = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return blRetVal;
        }

        /// <summary>
        /// Replaces m_allMails with the items in p_allMessageList that belong to this folder. The
        /// shared p_uniqueDescDictList is changed as items are claimed, so the order in which
        /// folders call this method decides which folder gets an item. Elements of p_allMessageList
        /// must be boxed longs, because the foreach unboxes them.
        /// </summary>
        internal bool GetEmailList(ref LeafNodeDictionary<long, BTreeDescLeafNode> p_uniqueDescDictList, ArrayList p_allMessageList)
        {
            try
            {
                long lNodeId = 0;
                BTreeDescLeafNode objRequiredNode = null;

                m_allMails = new ArrayList();

                foreach (long lNodeIDRef in p_allMessageList)
                {
                    lNodeId = lNodeIDRef;

                    // When deleted items are not being recovered, an item is kept only if the
                    // reader's email table has a row with this ID in column 67f2 and a Folder ID
                    // text equal to this folder's ID. Otherwise the item is skipped as one that no
                    // longer sits in this folder.
                    if (!m_PSTReaderGenericObj.m_bRecoverDeletedItems)
                    {
                        System.Data.DataRow[] rows = m_PSTReaderGenericObj.m_dTblEmail.
                                                    Select("[67f2] = '" + lNodeId.ToString() + "'");

                        if (rows == null || rows.Length == 0)
                            continue;

                        bool bIsDeleted = true;
                        foreach (DataRow row in rows)
                        {
                            if (row.Table.Columns.Contains("Folder ID") == true && 
                                ((row["Folder ID"]) != System.DBNull.Value) &&
                                ((string)row["Folder ID"] == m_FolderID.ToString()))
                            {
                                bIsDeleted = false;
                                break;
                            }
                        }

                        if (bIsDeleted == true)
                            continue;
                    }

                    // IDs missing from the dictionary are skipped, which includes IDs an earlier
                    // folder already removed.
                    if (p_uniqueDescDictList.TryGetValue(lNodeId, out objRequiredNode))
                    {
                        //Check if required item is parent
                        if (objRequiredNode.ParentID == m_FolderID)
                        {
                            BTreeDescLeafNodeBase bndLeaf = new BTreeDescLeafNodeBase(objRequiredNode);
                            m_allMails.Add(bndLeaf);
                            if (objRequiredNode.ChildNodes == null)
                                p_uniqueDescDictList.Remove(lNodeId);
                        }
                        //if required package node is child of any one
                        //add it in corresponding package folder only
                        else if (objRequiredNode.ChildNodes != null)
                        {
                            foreach (BTreeDescLeafNode tmpNodeRef in objRequiredNode.ChildNodes)
                            {
                                if (tmpNodeRef.ParentID == m_FolderID)
                                {
                                    BTreeDescLeafNodeBase bndLeaf = new BTreeDescLeafNodeBase(tmpNodeRef);
                                    m_allMails.Add(bndLeaf);
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                // Failures are logged and return false; m_allMails keeps whatever was added before
                // the exception. A null reader also ends here, unless deleted items are being
                // recovered and no IDs reach the dictionary lookup.
                PSTReaderManager.m_objLogFile.Error(exp.Message);
                PSTReaderManager.m_objLogFile.Error(exp.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Builds new, unlinked Folder objects for the rows whose Parent ID equals this folder's
        /// ID. The objects have no reader, no lists and no parent. The numeric filter has no
        /// quotes, unlike the one in GetSubFoldersList. The Select call runs outside any try, so an
        /// exception from it reaches the caller.
        /// </summary>
        internal bool GetSubFolders(ref System.Data.DataTable p_FolderTbl, out Folder[] p_FolderArrObj)
        {
            int iTagValue = 0;
            string strTag = "";
            string strColName = "";
            System.Data.DataRow FolderRowObj = null;
            p_FolderArrObj = new Folder[0];
            System.Data.DataRow[] rows;
            rows = p_FolderTbl.Select("[Parent ID] = " + m_FolderID.ToString());
            // The output array has one slot per matching row; with no matches it stays empty and
            // the method returns false.
            p_FolderArrObj = new Folder[rows.Length];
                        
            if (rows == null || rows.Length <= 0)
                return false;

            for (int iIndex = 0; iIndex < rows.Length; iIndex++)
            {
                FolderRowObj = rows[iIndex];
                p_FolderArrObj[iIndex] = new Folder();
                for (int iCol = 0; iCol < FolderRowObj.Table.Columns.Count; iCol++)
                {
                    try
                    {
                        strColName = FolderRowObj.Table.Columns[iCol].ColumnName;
                        switch (strColName)
                        {
                            case "Folder ID":
                                // Unlike the DataRow constructor, this code unboxes the IDs
                                // directly as long, reads Is Deleted with bool.Parse (text such as
                                // "True" or "False"), does not skip DBNull values, and parses tag
                                // column names as decimal. Any column that fails is skipped by the
                                // catch and keeps the default set by the parameterless
                                // constructor.
                                p_FolderArrObj[iIndex].m_FolderID = (long)FolderRowObj["Folder ID"];
                                break;
                            case "Parent ID":
                                p_FolderArrObj[iIndex].m_ParentID = (long)FolderRowObj["Parent ID"];
                                break;
                            case "Absolute Path":
                                p_FolderArrObj[iIndex].m_AbsolutePath = (string)FolderRowObj["Absolute Path"];
                                break;
                            case "Is Deleted":
                                p_FolderArrObj[iIndex].m_isDeleted = bool.Parse((string)FolderRowObj["Is Deleted"]);
                                break;
                            default:
                                // Here "255" parses to 255, while a hex name such as "ff" throws
                                // and is skipped.
                                iTagValue = int.Parse(strColName);
                                if (PSTReader32Bit.getItemNameFrmItemType(iTagValue, ref strTag) == true)
                                {
                                    switch (strTag)
                                    {
                                        case "Folder Name":
                                            p_FolderArrObj[iIndex].m_Name = (string)FolderRowObj[strColName];
                                            break;
                                        case "Comment":
                                            p_FolderArrObj[iIndex].m_Comment = (string)FolderRowObj[strColName];
                                            break;
                                        case "No Of Emails In Folder":
                                            p_FolderArrObj[iIndex].m_TotalItems = int.Parse((string)FolderRowObj[strColName]);
                                            break;
                                        case "No Of Unread Emails In Folder":
                                            p_FolderArrObj[iIndex].m_UnreadItems = int.Parse((string)FolderRowObj[strColName]);
                                            break;
                                        case "Folder Content Description":
                                            p_FolderArrObj[iIndex].m_defaultFolderType = (string)FolderRowObj[strColName];
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception exp)
                    {

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the link set by GetObjectLinks or SetParentFolderObject; it is false for a root,
        /// for a folder not yet linked, and for copies made by the copy constructor.
        /// </summary>
        public bool GetParentFolder(out Folder p_FolderObj)
        {
            p_FolderObj = null;

            if (m_ParentFolderObj != null)
                p_FolderObj = m_ParentFolderObj;
            else
                return false;
            return true;
        }
        /// <summary>
        /// Returns the first child and resets m_LastFolderIndex. GetNextSubFolder then continues
        /// from that position: its first call returns index 1, then 2, and returns false once the
        /// index reaches the last child.
        /// </summary>
        public bool GetFirstSubFolder(out Folder p_FirstSubFolder)
        {
            p_FirstSubFolder = null;
            // The cursor belongs to this folder object, so two walks over the same folder share
            // it, and starting a new walk restarts the other.
            m_LastFolderIndex = 0;
            if (this.m_allSubFolderObj != null && this.m_allSubFolderObj.Length > 0)
            {
                // The slot may be null if its ID was not resolved, and the result is still true,
                // so callers should check the folder they get back.
                p_FirstSubFolder = this.m_allSubFolderObj[0];
                return true;
            }
            return false;
        }
        /// <summary>
        /// The index is advanced before it is read, so calling this on a fresh folder without
        /// GetFirstSubFolder starts at index 1 and skips index 0. As with GetFirstSubFolder, a true
        /// result can come with a null folder for an unresolved slot.
        /// </summary>
        public bool GetNextSubFolder(out Folder p_NextSubFolder)
        {
            p_NextSubFolder = null;
            if (this.m_allSubFolderObj != null && this.m_allSubFolderObj.Length > 0)
            {
                if (this.m_allSubFolderObj.Length > (m_LastFolderIndex + 1))
                {
                    p_NextSubFolder = this.m_allSubFolderObj[++m_LastFolderIndex];
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Random access by position that does not move the GetNextSubFolder cursor; valid indexes
        /// run from 0 to Length minus 1, and the folder returned can be null.
        /// </summary>
        public bool GetFolder(int p_Index, out Folder p_FirstSubFolder)
        {
            p_FirstSubFolder = null;

            if (this.m_allSubFolderObj != null && this.m_allSubFolderObj.Length > 0)
            {
                if (p_Index >= 0 && p_Index < this.m_allSubFolderObj.Length)
                {
                    p_FirstSubFolder = this.m_allSubFolderObj[p_Index];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recovers the item at p_Index as a typed object. The stored descriptor is turned into a
        /// BTreeDescLeafNode, and recoverItem fills a fresh row and two tables and sets
        /// p_iMailItemType. The type then chooses what gets built: when the reader has
        /// m_IsReadersInstance set, a Sys mapper fills a SysItemMapperParams; otherwise one of the
        /// item classes is built with the node Id.
        /// </summary>
        public bool GetItem(int p_Index, out Object p_GenericObj, ref int p_iMailItemType, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            p_GenericObj = null;
            // The type is reset first, so callers see 0 after any early failure.
            p_iMailItemType = 0;
            if (m_allMails == null || m_allMails.Count <= 0)
                return false;

            // An index equal to Count passes this guard and is turned away by the Count check
            // before the cast below.
            if (p_Index < 0 || p_Index > m_allMails.Count)
                return false;

            System.Data.DataTable tblDummy = null;
            System.Data.DataTable tblItem = null;

            System.Data.DataRow rowItemRef = null;

            BTreeDescLeafNodeBase bfn = null;
            BTreeDescLeafNode bfnTemp = null;

            if (this.m_PSTReaderGenericObj != null)
            {
                if (m_allMails != null && p_Index < m_allMails.Count)
                {
                    bfn = (BTreeDescLeafNodeBase)m_allMails[p_Index];
                    bfnTemp = new BTreeDescLeafNode(bfn);
                }
                else
                    return false;

                // Each call gives the shared reader a new m_dTblMailObj and builds the row from
                // it, so calls made through one reader must not overlap.
                this.m_PSTReaderGenericObj.m_dTblMailObj = new System.Data.DataTable();
                rowItemRef = this.m_PSTReaderGenericObj.m_dTblMailObj.NewRow();

                if (!this.m_PSTReaderGenericObj.recoverItem(bfnTemp, ref rowItemRef,
                            out tblDummy, out tblItem,
                            ref p_iMailItemType, p_oAttachFilter))
                    return false;
            }
            else
                return false;

            try
            {
                bool bIsMsgngRdr = false;
                if (this.m_PSTReaderGenericObj != null && this.m_PSTReaderGenericObj.m_IsReadersInstance)
                {
                    bIsMsgngRdr = true;
                }

                // Each mapper is only constructed, and the result is read back from the matching
                // field of Params; if that field is still null, the method returns false below. A
                // type value that matches no case leaves the object null.
                switch (p_iMailItemType)
                {
                    case Constants.ITEM_MAIL:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingMailMapper itemMapper = new SysMessagingMailMapper(Params);
                            p_GenericObj = Params.m_objMail;
                        }
                        else
                        {
                            EmailItem emailObj = null;
                            emailObj = new EmailItem(bfnTemp.Id, rowItemRef, tblDummy, tblItem);
                            p_GenericObj = emailObj;
                        }
                        break;
                    case Constants.ITEM_CONTACT:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingContactMapper itemMapper = new SysMessagingContactMapper(Params);
                            p_GenericObj = Params.m_objContact;
                        }
                        else
                        {
                            ContactItem contactObj = null;
                            // Mail and appointment items also get tblItem; contact, note, task,
                            // journal and distribution list items are built from the row and
                            // tblDummy only.
                            contactObj = new ContactItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = contactObj;
                        }
                        break;
                    case Constants.ITEM_APPOINTMENT:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysAppointmentMapper itemMapper = new SysAppointmentMapper(Params);
                            p_GenericObj = Params.m_objCalendar;
                        }
                        else
                        {
                            AppointmentItem appointmentObj = null;
                            appointmentObj = new AppointmentItem(bfnTemp.Id, rowItemRef, tblDummy, tblItem);
                            p_GenericObj = appointmentObj;
                        }
                        break;
                    case Constants.ITEM_NOTE:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingNoteMapper itemMapper = new SysMessagingNoteMapper(Params);
                            p_GenericObj = Params.m_objNote;
                        }
                        else
                        {
                            NoteItem noteObj = null;
                            noteObj = new NoteItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = noteObj;
                        }
                        break;
                    case Constants.ITEM_TASK:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingTaskMapper itemMapper = new SysMessagingTaskMapper(Params);
                            p_GenericObj = Params.m_objTask;
                        }
                        else
                        {
                            TaskItem taskObj = null;
                            taskObj = new TaskItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = taskObj;
                        }
                        break;
                    case Constants.ITEM_JOURNAL:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingJournalMapper itemMapper = new SysMessagingJournalMapper(Params);
                            p_GenericObj = Params.m_objJournal;
                        }
                        else
                        {
                            JournalItem journalOjb = null;
                            journalOjb = new JournalItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = journalOjb;
                        }
                        break;
                    case Constants.ITEM_DISTLIST:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingDistListMapper itemMapper = new SysMessagingDistListMapper(Params);
                            p_GenericObj = Params.m_objDistList;
                        }
                        else
                        {
                            DistListItem distListObj = null;
                            distListObj = new DistListItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = distListObj;
                        }
                        break;
                }
            }
            catch (Exception exp)
            {

            }
            // A null result covers an unknown item type, a mapper that left its field empty, and
            // an exception thrown before assignment; all of them report false.
            if (p_GenericObj == null)
                return false;

            return true;
        }

        /// <summary>
        /// Returns a BTreeDescLeafNode built from the stored entry without recovering the item,
        /// using the same index rules as GetItem. A failed cast or construction is caught and
        /// returns false.
        /// </summary>
        internal bool GetItemDescriptor(int p_Index, out BTreeDescLeafNode p_DescLeafNode)
        {
            bool bRetStatus = false;
            p_DescLeafNode = null;
            try
            {
                if (m_allMails == null || m_allMails.Count <= 0)
                    return false;

                if (p_Index < 0 || p_Index > m_allMails.Count)
                    return false;

                BTreeDescLeafNodeBase bfn = null;
                if (m_allMails != null && p_Index < m_allMails.Count)
                {
                    bfn = (BTreeDescLeafNodeBase)m_allMails[p_Index];
                    p_DescLeafNode = new BTreeDescLeafNode(bfn);

                    bRetStatus = true;
                }
            }
            catch (Exception exp)
            {

            }
            return bRetStatus;
        }

        /// <summary>
        /// Follows the same steps as the GetItem overload above, but passes p_objParams to the
        /// recoverItem overload that takes it; the index checks and the mapping by item type are
        /// the same.
        /// </summary>
        public bool GetItem(int p_Index, out Object p_GenericObj, ref int p_iMailItemType, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter, TORTEZA.MailExaminerCommon.GetParams p_objParams)
        {
            p_GenericObj = null;
            p_iMailItemType = 0;
            if (m_allMails == null || m_allMails.Count <= 0)
                return false;

            // As in the other overload, an index equal to Count gets past this guard and is turned
            // away by the Count check before the cast.
            if (p_Index < 0 || p_Index > m_allMails.Count)
                return false;

            System.Data.DataTable tblDummy = null;
            System.Data.DataTable tblItem = null;

            System.Data.DataRow rowItemRef = null;

            BTreeDescLeafNodeBase bfn = null;
            BTreeDescLeafNode bfnTemp = null;

            if (this.m_PSTReaderGenericObj != null)
            {
                if (m_allMails != null && p_Index < m_allMails.Count)
                {
                    bfn = (BTreeDescLeafNodeBase)m_allMails[p_Index];
                    bfnTemp = new BTreeDescLeafNode(bfn);
                }
                else
                    return false;

                // Replaces the reader's shared m_dTblMailObj exactly as the other overload does,
                // so calls through either overload on one reader must not overlap.
                this.m_PSTReaderGenericObj.m_dTblMailObj = new System.Data.DataTable();
                rowItemRef = this.m_PSTReaderGenericObj.m_dTblMailObj.NewRow();

                if (!this.m_PSTReaderGenericObj.recoverItem(bfnTemp, ref rowItemRef,
                            out tblDummy, out tblItem,
                            ref p_iMailItemType, p_oAttachFilter, p_objParams))
                    return false;
            }
            else
                return false;

            try
            {
                bool bIsMsgngRdr = false;
                if (this.m_PSTReaderGenericObj != null && this.m_PSTReaderGenericObj.m_IsReadersInstance)
                {
                    bIsMsgngRdr = true;
                }

                // The per-type branches repeat the other overload's, so any change to how one item
                // type is built has to be made in both places.
                switch (p_iMailItemType)
                {
                    case Constants.ITEM_MAIL:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingMailMapper itemMapper = new SysMessagingMailMapper(Params);
                            p_GenericObj = Params.m_objMail;
                        }
                        else
                        {
                            EmailItem emailObj = null;
                            emailObj = new EmailItem(bfnTemp.Id, rowItemRef, tblDummy, tblItem);
                            p_GenericObj = emailObj;
                        }
                        break;
                    case Constants.ITEM_CONTACT:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingContactMapper itemMapper = new SysMessagingContactMapper(Params);
                            p_GenericObj = Params.m_objContact;
                        }
                        else
                        {
                            ContactItem contactObj = null;
                            contactObj = new ContactItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = contactObj;
                        }
                        break;
                    case Constants.ITEM_APPOINTMENT:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysAppointmentMapper itemMapper = new SysAppointmentMapper(Params);
                            p_GenericObj = Params.m_objCalendar;
                        }
                        else
                        {
                            AppointmentItem appointmentObj = null;
                            appointmentObj = new AppointmentItem(bfnTemp.Id, rowItemRef, tblDummy, tblItem);
                            p_GenericObj = appointmentObj;
                        }
                        break;
                    case Constants.ITEM_NOTE:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingNoteMapper itemMapper = new SysMessagingNoteMapper(Params);
                            p_GenericObj = Params.m_objNote;
                        }
                        else
                        {
                            NoteItem noteObj = null;
                            noteObj = new NoteItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = noteObj;
                        }
                        break;
                    case Constants.ITEM_TASK:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingTaskMapper itemMapper = new SysMessagingTaskMapper(Params);
                            p_GenericObj = Params.m_objTask;
                        }
                        else
                        {
                            TaskItem taskObj = null;
                            taskObj = new TaskItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = taskObj;
                        }
                        break;
                    case Constants.ITEM_JOURNAL:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingJournalMapper itemMapper = new SysMessagingJournalMapper(Params);
                            p_GenericObj = Params.m_objJournal;
                        }
                        else
                        {
                            JournalItem journalOjb = null;
                            journalOjb = new JournalItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = journalOjb;
                        }
                        break;
                    case Constants.ITEM_DISTLIST:
                        if (bIsMsgngRdr)
                        {
                            SysItemMapperParams Params = new SysItemMapperParams(rowItemRef, tblDummy, tblItem);
                            SysMessagingDistListMapper itemMapper = new SysMessagingDistListMapper(Params);
                            p_GenericObj = Params.m_objDistList;
                        }
                        else
                        {
                            DistListItem distListObj = null;
                            distListObj = new DistListItem(bfnTemp.Id, rowItemRef, tblDummy);
                            p_GenericObj = distListObj;
                        }
                        break;
                }
            }
            catch (Exception exp)
            {

            }
            // A null object after mapping means an unknown type, an empty mapper field or a caught
            // exception, and the result is false.
            if (p_GenericObj == null)
                return false;

            return true;
        }
    }
}
