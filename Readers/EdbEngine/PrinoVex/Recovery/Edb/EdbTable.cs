/*
 * Decodes a database's pages into table layouts and item objects. ReadTable walks a table's B+
 * tree from its root page, and ReadLeafPagesForTable splits each leaf page's tags with
 * ScanPageTag. Catalog records go to GetMSysObjectRecord, which fills the table, column and name
 * maps shared through m_appVariables; all other records go to GetTableRecord. GetTableRecord lays
 * each record out as fixed, variable and tagged values, follows long values through the long-value
 * tree, and passes a column-name-to-values dictionary to CreatePublicObject, which builds mailbox,
 * folder, mail, contact, calendar, journal, task, note and attachment objects and files them in
 * shared maps. FindRecord and getMessageFromOffset decode one record by key or by a saved
 * location. Record decoding relies on the column lists, templates and root pages that only catalog
 * parsing records, so the catalog has to be read first.
 */
using TORTEZA.SysMessagingItems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using log4net;
using System.ComponentModel;

namespace PrinoVex.Recovery.Edb
{
    #region EdbTable

    /// <summary>
    /// One instance stands for one table in the database catalog. The instance named "MSysObjects"
    /// parses catalog rows into the shared table map. Every other instance decodes its own rows and
    /// turns each one into an item object through CreatePublicObject.
    /// </summary>
    [Serializable]
    class EdbTable
    {
        #region "member variables"

        /// <summary>
        /// Catalog name of the table, set from the first variable value of its table row.
        /// CreatePublicObject picks its routing key from the prefix of this name, and a name that
        /// matches none of the prefixes is used as the routing key itself.
        /// </summary>
        internal string m_strTableName;
        /// <summary>
        /// Name of the table whose column layout this table's records follow. It comes from the
        /// third variable value of the catalog row and stays null when that row has fewer than
        /// three variable values. When it is set, GetTableRecord decodes with the named table's
        /// columns and also collects this table's own columns as second entries.
        /// </summary>
        internal string m_strTemplateTabName;
        /// <summary>
        /// Catalog table id. It is the key of this instance in m_appVariables.m_hshEDBTable and the
        /// value stored for its name in m_hshTabNameMap.
        /// </summary>
        internal int m_i32TableId;
        /// <summary>
        /// Number of columns attached to this table. GetTableRecord sizes its per-record value
        /// array from it, so it has to grow together with the column maps.
        /// </summary>
        internal int m_intColCnt;
        /// <summary>
        /// Counts variable columns, those with ids 0x80 to 0xFF, as they are attached from catalog
        /// rows.
        /// </summary>
        internal int m_i32VarColCnt;
        /// <summary>
        /// Counts tagged columns, those with ids 0x100 to 0xFFFF. A duplicate tag id ends catalog
        /// parsing of that row before the count is increased.
        /// </summary>
        internal int m_i32TagColCnt;
        /// <summary>
        /// Root page of the table's data tree, taken from fixed column 4 of its table row.
        /// ReadTable traverses from it and FindRecord searches from it, so it is still 0 for a
        /// placeholder whose table row has not been read.
        /// </summary>
        internal int m_i32RootPgNo;
        /// <summary>
        /// Root page of the long-value tree, set from a type 4 catalog row. Both long-value
        /// gatherers start every chunk search from it, so a table without such a row passes 0 as
        /// the root.
        /// </summary>
        internal int m_i32LongValueRoot;

        /// <summary>
        /// Column objects in the order their catalog rows were read. GetTableRecord uses only its
        /// count when placing separators in the derived-table text.
        /// </summary>
        internal ArrayList m_arlColumns;
        /// <summary>
        /// Variable column objects in catalog order. The sorted id list, not this list, decides
        /// which column each variable value belongs to.
        /// </summary>
        internal ArrayList m_arlVarColumns;

        /// <summary>
        /// Column ids of the table in ascending order. GetTableRecord walks it by position and
        /// looks each id up in m_hshAllColumns, so both must hold the same ids.
        /// </summary>
        internal ArrayList m_arlColIdx;
        /// <summary>
        /// Variable column ids in ascending order. Slot i of a record's variable section is decoded
        /// with the column whose id sits at position i here.
        /// </summary>
        internal ArrayList m_arlVarColIdx;

        /// <summary>
        /// All columns keyed by column id. A later catalog row with the same id replaces the
        /// earlier entry.
        /// </summary>
        internal Hashtable m_hshAllColumns;
        /// <summary>
        /// Variable columns keyed by id; GetVariableColumnValues uses it to find the type of each
        /// slot.
        /// </summary>
        internal Hashtable m_hshVarColumns;
        /// <summary>
        /// Tagged columns keyed by id. GetTaggedColumnValues decodes only tagged entries whose id
        /// is found here; other entries are read past and dropped.
        /// </summary>
        internal Hashtable m_hshTaggedColumns;

        internal Hashtable m_hshLongValLeafPages;

        /// <summary>
        /// Leaf page list handed to Init. It is the same instance ReadTable clears when it
        /// finishes, and the FindRecord overload without a parameter object tests it for null.
        /// </summary>
        internal ArrayList m_arlPages;

        /// <summary>
        /// Source of sender and subject for new mail items. FindRecord sets it for the length of
        /// one lookup and clears it in its finally block, so rows decoded in a full table walk see
        /// null here.
        /// </summary>
        internal MsgParam m_objParam = null;

        private int m_intItemCount = 0;
        /// <summary>
        /// Flag byte of the last tagged value that carried one. It starts at 0 and is kept across
        /// records and tables read by this instance; GetColumnValue and GetLongValueRecordInBytes
        /// read it to decide on long binary decompression.
        /// </summary>
        int m_iColumnFlagId = 0;

        /// <summary>
        /// Shared state for the whole run: page size, body size, format version, stop flag, catalog
        /// maps, item maps and the helper that loads pages and decompresses data. Every table
        /// object made during catalog parsing receives the same instance.
        /// </summary>
        public EdbEngine.ApplicationVariables m_appVariables;

        /// <summary>
        /// Mailbox id for the 2013 layout. In this class only its emptiness is tested, by
        /// GetTableRecord; its text is not read anywhere here.
        /// </summary>
        public string m_strMailboxIdFor2013 = string.Empty;

        /// <summary>
        /// Plain accessor for the field above, with no checks.
        /// </summary>
        public string strMailboxIdFor2013
        {
            get { return m_strMailboxIdFor2013; }
            set { m_strMailboxIdFor2013 = value; }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Leaves the column collections null. GetMSysObjectRecord creates them when it registers a
        /// table or a placeholder, so GetTableRecord needs an instance that came through the
        /// catalog.
        /// </summary>
        internal EdbTable(EdbEngine.ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
            m_strTableName = null;
            m_strTemplateTabName = null;
            m_i32TableId = 0;
            m_intColCnt = 0;
            m_i32VarColCnt = 0;
            m_i32TagColCnt = 0;

            m_arlColumns = null;
            m_arlVarColumns = null;

            m_hshLongValLeafPages = new Hashtable();

            m_arlPages = null;

            // Reads the log4net settings from the application's configuration each time a table
            // object is built, including every placeholder made during catalog parsing.
            log4net.Config.XmlConfigurator.Configure();
        }

        #endregion

        #region "methods"

        /// <summary>
        /// Stores the given list itself, not a copy. The assignment cannot throw, so the method
        /// returns true for any argument, and a null argument leaves the table with no page list.
        /// </summary>
        internal bool Init(ArrayList p_objLeafPgLst)
        {
            bool bReturn = false;
            try
            {
                m_arlPages = p_objLeafPgLst;
                bReturn = true;
            }
            catch (Exception ex)
            {

            }
            return bReturn;
        }

        /// <summary>
        /// Function to get the message class info for the 2013 fomrat version
        /// </summary>
        /// <param name="p_btData"></param>
        /// <param name="p_strMailboxId"></param>
        /// <param name="p_MessageClass"></param>
        /// <returns></returns>
        internal bool GetProperties_2013(byte[] p_btData, string p_strMailboxId, out string p_MessageClass)
        {
            // Reads the 2013 property blob: skip 6 bytes, read the entry count, then 8-byte
            // entries of type, id and value offset. Values start one byte past their offset. The
            // method always returns false, and callers use the out value.
            bool bReturn = false;
            // The blob is wrapped once; entry headers and values are read from the same stream by
            // moving its position back and forth between the entry table and the value offsets.
            MemoryStream objMemoryStream = new MemoryStream(p_btData);
            BinaryReader objBinaryReader = new BinaryReader(objMemoryStream);
            UInt16 i16RecCnt = 0; // holds no of records present
            UInt32 iRecOff = 0; // Holds Record offset
            UInt16 i16PropertyId = 0; // Holds Property Id
            UInt16 iPropertyType = 0;
            UInt64 i64Datetime = 0;

            DateTime dtLastmodifiedTime = new DateTime();
            string strPropertyValue = "";

            // Cleared before the mailbox lookup, so an unknown mailbox or a blob without a class
            // entry hands back an empty string. CreatePublicObject then overwrites its IPM.Note
            // default with that empty value.
            p_MessageClass = string.Empty;
            try
            {
                // The mailbox is needed only for its property-id mapping. When the lookup yields
                // no EdbMailbox, no entry is read and the empty class is returned.
                EdbMailbox objMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (objMailbox != null)
                {
                    objMemoryStream.Position = objMemoryStream.Position + 6;
                    i16RecCnt = objBinaryReader.ReadUInt16();
                    // Stops when the count runs out or fewer than 8 bytes remain for another
                    // entry. If an entry fails, the count is not decreased, but the stream has
                    // still moved forward.
                    while (i16RecCnt > 0 && objBinaryReader.BaseStream.Length - objBinaryReader.BaseStream.Position >= 8)
                    {
                        try
                        {
                            // Entry layout: a 16-bit type, a 16-bit id and a 32-bit offset. The
                            // offset counts from the start of p_btData, not from the entry that
                            // holds it.
                            iPropertyType = objBinaryReader.ReadUInt16();
                            i16PropertyId = objBinaryReader.ReadUInt16(); // PropertyId
                            iRecOff = objBinaryReader.ReadUInt32();

                            // Entries of types 6168 and 2056 are not decoded, and strPropertyValue
                            // is not reset for them, so an id test below for such an entry sees
                            // the value left by an earlier entry.
                            if (iPropertyType != 6168 && iPropertyType != 2056)
                            {
                                if (iPropertyType == 14392)
                                {
                                    // The entry-table position is saved so the value can be read
                                    // at its own offset and the walk can resume at the next 8-byte
                                    // header.
                                    UInt16 iPos = (UInt16)objBinaryReader.BaseStream.Position;
                                    dtLastmodifiedTime = default(DateTime);
                                    objBinaryReader.BaseStream.Position = iRecOff + 1;
                                    if (objBinaryReader.BaseStream.Length - objBinaryReader.BaseStream.Position >= 8)
                                    {
                                        // The 8 bytes are read only when that many remain after
                                        // the value start; otherwise the time stays at its
                                        // default.
                                        i64Datetime = objBinaryReader.ReadUInt64();

                                        try
                                        {
                                            // FromFileTime throws for a negative or too large
                                            // value; the catch keeps the default time and the walk
                                            // goes on.
                                            dtLastmodifiedTime = DateTime.FromFileTime((long)i64Datetime);
                                        }
                                        catch (Exception) { }
                                    }
                                    // Putting the position back is what lets the while loop read
                                    // the next entry header in order.
                                    objBinaryReader.BaseStream.Position = iPos;
                                }
                                else if (iPropertyType == 51400) // 0xc8c8
                                {
                                    strPropertyValue = string.Empty;
                                    // The helper receives the whole blob and the raw offset, not
                                    // the offset plus one used for the typed reads in this method.
                                    m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, iRecOff, out strPropertyValue);
                                }
                                else if (iPropertyType == 18504) // 0x4848
                                {
                                    // Types 18504 and 20560 are both read through ReadRecord as
                                    // strings with the UTF-8 code page, and either result can
                                    // become the message class below.
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, iRecOff, Encoding.UTF8.CodePage, out strPropertyValue);
                                }
                                else if (iPropertyType == 20560)  // 0x5050
                                {

                                    m_appVariables.m_objHelper.ReadRecord(p_btData, iRecOff, Encoding.UTF8.CodePage, out strPropertyValue);
                                }
                                else if (iPropertyType == 12336) // 0x3030
                                {
                                    // Same save and restore as for the time entry: the double is
                                    // read one byte past its offset and the position put back so
                                    // the next header is read in order.
                                    UInt16 iPos = (UInt16)objBinaryReader.BaseStream.Position;
                                    objBinaryReader.BaseStream.Position = iRecOff + 1;
                                    double dUpdatedNum = objBinaryReader.ReadDouble(); // Double Value
                                    objBinaryReader.BaseStream.Position = iPos;
                                }
                            }

                            // The per-mailbox name mapping can replace the raw property id before
                            // it is compared below.
                            if (objMailbox.m_extendedPropertyNameMapping != null && objMailbox.m_extendedPropertyNameMapping.ContainsKey(i16PropertyId.ToString()))
                            {
                                try
                                {
                                    // Mapping keys are the decimal text of the raw id, and the
                                    // value is parsed back to a number. Convert.ToUInt16 throws on
                                    // text that is not a number from 0 to 65535, and the catch
                                    // keeps the raw id. Example: a mapping from "40000" to "26"
                                    // makes that entry count as the message class.
                                    string strData = objMailbox.m_extendedPropertyNameMapping[i16PropertyId.ToString()] as string;
                                    if (!string.IsNullOrEmpty(strData))
                                    {
                                        i16PropertyId = Convert.ToUInt16(strData);
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }

                            // For either id, the string value most recently decoded becomes the
                            // message class.
                            if (i16PropertyId == 26)
                            {
                                // Ids 26 and 34264 are handled alike, and a later matching entry
                                // replaces the class set by an earlier one, so the last match in
                                // the blob wins.
                                p_MessageClass = validateMessageClass(strPropertyValue);
                            }
                            else if (i16PropertyId == 34264)
                            {
                                p_MessageClass = validateMessageClass(strPropertyValue);
                            }

                            i16RecCnt--;
                        }
                        catch (Exception exWhile)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exWhile.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exWhile.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return bReturn;
        }

        /// <summary>
        /// Itmes with invalid message class are being fetched in the output. This is a defensive code so that the item does not fail due to invlaid message class.
        /// </summary>
        /// <param name="f_strData"></param>
        /// <returns></returns>
        private string validateMessageClass(string f_strData)
        {
            // A message class containing a NUL falls back to "IPM.Note". A null input throws, is
            // caught, and also falls back to "IPM.Note".
            string strResult = "IPM.Note";
            try
            {
                if (f_strData.Contains("\0"))
                {
                    // Example: "IPM.Note\0X" contains a NUL and gives "IPM.Note"; the caller's own
                    // TrimEnd is applied only to the MessageClass column, not to this path.
                    return strResult;
                }
                else
                {
                    // Returned as is, an empty string included. An empty class reaches the default
                    // case of CreatePublicObject, matches none of its substring tests and is built
                    // as a mail item.
                    return f_strData;
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }

            return strResult;

        }

        /// <summary>
        /// Creates object if this table belongs to a public object
        /// </summary>
        /// <param name="p_objTable">Table to be operated on</param>
        /// <param name="p_dictColVal">Column name value pairs</param>
        /// <param name="p_strType">Column - Value for "PR_MESSAGE_CLASS" like IPM.Contact</param>
        /// <returns>True/False depending whether object gets created or not</returns>
        private bool CreatePublicObject(ref EdbTable p_objTable, ref Dictionary<string, System.Collections.ArrayList> p_dictColVal, ref string p_strType, EdbEngine.EdbMessageOffset p_edbMessageOffset)
        {
            // Routes a decoded row to an item builder by table name, and by message class for
            // message rows. Results are stored in the shared maps. The return value is always
            // false.
            EdbEngine.ObjectHolder.m_objLogFile.Info("Enter CreatePublicObject");
            bool bReturn = false;
            EdbMailbox objMailbox = null;
            EdbFolder objFolder = null;
            EdbMessage objEdbMessage = null;
            EdbAttachment objAttachment = null;
            EdbContact objContact = null;
            EdbCalendar objCalendar = null;
            EdbJounal objJournal = null;
            EdbNote objNote = null;
            EdbTask objTask = null;
            Attachment objMsgSysAttachment = null;
            EmailItemWorker objEmail = null;
            string strMessageID = "";
            string strConversationID = "";
            string strMailBoxID = "";
            // Starts as the table name. A name that matches none of the prefixes below keeps
            // itself as the key, which is how tables named "Mailbox", "1-A", "1-24" or "1-78271C"
            // reach their own cases.
            string strKeyToObjHash = p_objTable.m_strTableName;

            try
            {
                // Checked before any object is built, so a stop request leaves every shared map
                // untouched for this row.
                if (m_appVariables.isStopEventRaised)
                    return false;

                // The id is cut from this instance's name; GetTableRecord passes this instance as
                // p_objTable, so it is the same name that is routed below. Example: "Message_101"
                // gives "101".
                if (m_appVariables.m_formatVersion == ((int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // The 2013 mailbox id is the text after the first '_'. A name without '_'
                    // yields the whole name.
                    strMailBoxID = m_strTableName.Substring(m_strTableName.IndexOf('_') + 1);
                }

                // Every folder table shares the "Folders" key, whatever follows the prefix.
                if (p_objTable.m_strTableName.StartsWith("Folder"))
                {
                    strKeyToObjHash = "Folders";
                }
                else if (p_objTable.m_strTableName.StartsWith("Body-"))
                {
                    // L3705 decides whether a Body- row is built as a 2010 attachment, an embedded
                    // attachment or a message.
                    if (p_dictColVal.ContainsKey("L3705"))
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("L3705 present");
                        // Only the first list entry is tested. For a table with a template, entry
                        // [0] holds the value read with the template layout, and the table's own
                        // value comes after it.
                        ArrayList arlTemp = p_dictColVal["L3705"];
                        EdbEngine.ObjectHolder.m_objLogFile.Info("L3705 Value " + arlTemp[0]);
                        // L3705 "1" selects the 2010 attachment path only on 32K pages. "5" marks
                        // an embedded message. Any other value is handled as a message.
                        if (arlTemp[0] != null && arlTemp[0].ToString() == "1" && m_appVariables.m_intPageSize == 32768)
                        {
                            // Example: L3705 "1" on an 8K page fails the page-size test, is not
                            // "5", and is handled as a message.
                            strKeyToObjHash = "2k10_Attach";
                        }
                        else if (arlTemp[0] != null && arlTemp[0].ToString() == "5")
                        {
                            strKeyToObjHash = "2k10_Attach_Embedded";
                        }
                        else
                        {
                            strKeyToObjHash = "Msg";
                        }
                        EdbEngine.ObjectHolder.m_objLogFile.Info("key " + strKeyToObjHash);
                    }
                    else
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("L3705 not present");
                        strKeyToObjHash = "Msg";
                    }
                }
                else if (p_objTable.m_strTableName.StartsWith("Message_"))
                {
                    // strMailBoxID is filled only for 2013 databases. Outside 2013 this block is
                    // skipped, the row keeps its table name as key, and it is handled by the
                    // folder-based default case.
                    if (!string.IsNullOrEmpty(strMailBoxID))
                    {

                        // A missing mailbox and a mailbox without view-table population both send
                        // the row to the "Msg" case.
                        EdbMailbox objCurrentMailbox = m_appVariables.hshMailbox[strMailBoxID] as EdbMailbox;
                        // When the mailbox fills view tables, the table name is used as the key.
                        // That key matches no case, so the row goes to the folder-based default
                        // branch.
                        if (objCurrentMailbox != null && objCurrentMailbox.m_isViewTablePopulation == true)
                        {
                            strKeyToObjHash = p_objTable.m_strTableName;
                        }
                        else
                        {
                            strKeyToObjHash = "Msg";
                        }

                    }
                }
                else if (p_objTable.m_strTableName.StartsWith("Attachment_"))
                {
                    // Attachment_ rows share the "1-23" case with tables of that name; the
                    // embedded test below can still change the key.
                    strKeyToObjHash = "1-23";
                    // Attachment rows that are embedded messages are decoded as messages.
                    if (p_dictColVal.ContainsKey("IsEmbeddedMessage"))
                    {
                        ArrayList arlValue = p_dictColVal["IsEmbeddedMessage"];
                        if (arlValue != null && arlValue[0] != null)
                        {
                            // The text is upper-cased first, so "True", "true" and "TRUE" all mark
                            // an embedded message.
                            if (arlValue[0].ToString().ToUpper() == "TRUE")
                            {
                                strKeyToObjHash = "Msg";
                            }
                        }
                    }
                }
                else if (p_objTable.m_strTableName.StartsWith("ExtendedPropertyNameMapping_"))
                {
                    // All mapping tables, whatever their mailbox suffix, meet in one case.
                    strKeyToObjHash = "ExtendedPropertyNameMapping";
                }

                EdbEngine.ObjectHolder.m_objLogFile.Info("L3705 not present");
                EdbEngine.ObjectHolder.m_objLogFile.Info("key " + strKeyToObjHash);
                #region
                // Each case builds one kind of object from p_dictColVal and files it in a shared
                // map by id. Most cases drop a row whose id comes back empty.
                switch (strKeyToObjHash)
                {
                    case "Mailbox":
                        {
                            // The mailbox object receives the row's fields; this method keeps no
                            // reference to it afterwards.
                            objMailbox = new EdbMailbox(m_appVariables);
                            objMailbox.SetFields(ref p_dictColVal);
                        } break;

                    case "Folders":
                        {
                            // The folder gets the mailbox id, which is empty outside 2013.
                            objFolder = new EdbFolder(false, m_appVariables);
                            objFolder.SetFields(ref p_dictColVal, strMailBoxID);
                        } break;

                    case "Msg":
                        {
                            // Outside 2013 p_strType is used exactly as the caller passed it; in
                            // 2013 the row's own columns can replace it before the class switch.
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Inner key : " + p_strType);
                            if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                            {
                                // For 2013 the class comes from MessageClass. Without it, the
                                // default is IPM.Note, possibly replaced from the property blob.
                                if (p_dictColVal.ContainsKey("MessageClass"))
                                {
                                    // Only the first value is read, and a null first value leaves
                                    // the caller's class unchanged.
                                    ArrayList arlValue = p_dictColVal["MessageClass"];
                                    if (arlValue != null && arlValue[0] != null)
                                    {
                                        // Example: "IPM.Contact\0\0" becomes "IPM.Contact" after
                                        // the trim, so it matches its case label exactly.
                                        p_strType = arlValue[0].ToString();
                                        p_strType = p_strType.TrimEnd('\0');
                                    }
                                }
                                else
                                {
                                    p_strType = "IPM.Note";
                                    if (p_dictColVal.ContainsKey("PropertyBlob"))
                                    {
                                        // Only the first value of the blob column is used.
                                        ArrayList arlBlob = p_dictColVal["PropertyBlob"];
                                        byte[] btPropertyBlob = null;
                                        if (arlBlob[0] != null)
                                        {
                                            // A value that is already a byte array is used
                                            // directly; any other value is taken as hex text and
                                            // converted to bytes.
                                            if (arlBlob[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                btPropertyBlob = (byte[])arlBlob[0];
                                            }
                                            else
                                            {
                                                btPropertyBlob = m_appVariables.m_objHelper.HexStringToByteArray(arlBlob[0].ToString());
                                            }

                                            if (btPropertyBlob != null)
                                            {
                                                // The out argument replaces the IPM.Note default:
                                                // GetProperties_2013 clears it first and sets it
                                                // only when an entry with id 26 or 34264 is found,
                                                // so a blob without one leaves an empty class.
                                                GetProperties_2013(btPropertyBlob, strMailBoxID, out p_strType);
                                            }
                                        }
                                    }
                                }
                            }

                            // Exact, case-sensitive labels are tried first; any other class goes
                            // to the default case, which tests substrings.
                            switch (p_strType)
                            {
                                #region "Mail"
                                case @"IPM.Note":
                                    {
                                        // The mail item is created before its id is known, so a
                                        // row without an id is built and then discarded by the
                                        // break below.
                                        objEmail = new EmailItemWorker(m_appVariables);
                                        objEmail.m_oMail = new Mail();
                                        objEmail.m_edbMessageOffset = p_edbMessageOffset;
                                        // m_objParam is non-null only during a FindRecord lookup.
                                        // NUL characters in the subject become spaces.
                                        if (m_objParam != null)
                                        {
                                            objEmail.m_oMail.SenderEmailAddress = m_objParam.strFrom;
                                            objEmail.m_oMail.Subject = m_objParam.strSubject.Replace('\0', ' ');
                                        }

                                        strMessageID = string.Empty;
                                        // Outside 2013 the id is the N67b0 column; in 2013
                                        // getItemID ignores this key and reads MessageId or Inid
                                        // instead.
                                        strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                        // An item without an id cannot be mapped, so the break
                                        // leaves the inner switch and the item is discarded.
                                        if (string.IsNullOrEmpty(strMessageID))
                                        {
                                            break;
                                        }

                                        objEmail.m_messageID = strMessageID;

                                        if (m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                            objEmail.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName, out strConversationID, ref objEmail.m_oMail);
                                        else
                                        {
                                            objEmail.strMailBoxID = strMailBoxID;
                                            objEmail.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, out strConversationID, ref objEmail.m_oMail, strMailBoxID);
                                        }

                                        // Both the message map and the alternate map are written
                                        // only while lock_hshMessageMap is held.
                                        lock (m_appVariables.lock_hshMessageMap)
                                        {
                                            try
                                            {
                                                if (!string.IsNullOrEmpty(strMessageID))
                                                {
                                                    // An existing key is filled in place. An id not yet
                                                    // present goes to the alternate map instead.
                                                    if (m_appVariables.m_hshMessageMap.ContainsKey(strMessageID))
                                                    {
                                                        m_appVariables.m_hshMessageMap[strMessageID] = objEmail;
                                                    }
                                                    else
                                                    {
                                                        m_appVariables.m_hshAlternateMap[strMessageID] = objEmail;
                                                    }
                                                }

                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                        }
                                    } break;
                                #endregion
                                #region "Contact"
                                // Distribution lists and contacts share one builder; the class
                                // only chooses the IPMClassType handed to the setter.
                                case @"IPM.DistList":
                                case @"IPM.Contact":
                                    {
                                        #region "Contact"

                                        objContact = new EdbContact(m_appVariables);
                                        objContact.m_edbMessageOffset = p_edbMessageOffset;

                                        strMessageID = string.Empty;
                                        strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                        if (string.IsNullOrEmpty(strMessageID))
                                        {
                                            break;
                                        }

                                        objContact.m_messageID = strMessageID;

                                        if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                        {
                                            // The test uses the upper-cased class, so any class
                                            // containing ".DIST" in any letter case counts as a
                                            // distribution list.
                                            if (p_strType.ToUpper() == @"IPM.DISTLIST" || p_strType.ToUpper().Contains(".DIST"))
                                            {
                                                objContact.SetMessageTableFields_2013(ref p_dictColVal, strMailBoxID, IPMClassType.DistributionList);
                                            }
                                            else
                                            {
                                                objContact.SetMessageTableFields_2013(ref p_dictColVal, strMailBoxID, IPMClassType.Contact);
                                            }
                                        }

                                        else if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K)
                                        {
                                            // Outside 2013 the page size picks the setter: 32K
                                            // pages use the _2010 variant and every other size the
                                            // plain one.
                                            if (p_strType.ToUpper() == @"IPM.DISTLIST" || p_strType.ToUpper().Contains(".DIST"))
                                            {
                                                objContact.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName, IPMClassType.DistributionList);
                                            }
                                            else
                                            {
                                                objContact.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName, IPMClassType.Contact);
                                            }
                                        }
                                        else
                                        {
                                            if (p_strType.ToUpper() == @"IPM.DISTLIST" || p_strType.ToUpper().Contains(".DIST"))
                                            {
                                                objContact.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName, IPMClassType.DistributionList);
                                            }
                                            else
                                            {
                                                objContact.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName, IPMClassType.Contact);
                                            }

                                        }

                                        // Contacts are filed in the static map of EdbContact
                                        // rather than a map held in m_appVariables; ids that map
                                        // does not hold still go to the shared alternate map.
                                        if (EdbContact.m_hshContactMap.ContainsKey(strMessageID))
                                        {
                                            EdbContact.m_hshContactMap[strMessageID] = objContact;
                                        }
                                        else
                                        {
                                            m_appVariables.m_hshAlternateMap[strMessageID] = objContact;
                                        }
                                        #endregion
                                    } break;
                                #endregion
                                #region "Appointment"
                                // Appointments choose their setter by format version and then by
                                // page size.
                                case @"IPM.Appointment":
                                    {
                                        objCalendar = new EdbCalendar(m_appVariables);
                                        objCalendar.m_edbMessageOffset = p_edbMessageOffset;

                                        strMessageID = string.Empty;
                                        strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                        if (string.IsNullOrEmpty(strMessageID))
                                        {
                                            break;
                                        }

                                        objCalendar.m_messageID = strMessageID;

                                        if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                        {
                                            objCalendar.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                        }
                                        else
                                        {
                                            // 4K pages use the _2003 setter, 8K the _2007 setter,
                                            // and 16K or 32K the _2010 setter.
                                            if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_4K)
                                                objCalendar.SetMessageTableFields_2003(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            else if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_8K)
                                                objCalendar.SetMessageTableFields_2007(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            else
                                                objCalendar.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                        }

                                        if (EdbCalendar.m_hshCalendarMap.ContainsKey(strMessageID))
                                        {
                                            EdbCalendar.m_hshCalendarMap[strMessageID] = objCalendar;
                                        }
                                        else
                                        {
                                            m_appVariables.m_hshAlternateMap[strMessageID] = objCalendar;
                                        }

                                    } break;
                                #endregion
                                #region "Journal"
                                // Journals take the 2013 setter in 2013 databases and otherwise
                                // choose by page size.
                                case @"IPM.Journal":
                                    {
                                        objJournal = new EdbJounal(m_appVariables);
                                        objJournal.m_edbMessageOffset = p_edbMessageOffset;

                                        strMessageID = string.Empty;
                                        strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                        if (string.IsNullOrEmpty(strMessageID))
                                        {
                                            break;
                                        }

                                        objJournal.m_messageID = strMessageID;

                                        if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                        {
                                            objJournal.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                        }
                                        else
                                        {
                                            // 4K and 8K pages use the plain setter; 16K and 32K
                                            // use the _2010 setter.
                                            if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_4K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_8K)
                                                objJournal.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            else
                                                objJournal.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                        }
                                        if (EdbJounal.m_hshJournalMap.ContainsKey(strMessageID))
                                        {
                                            EdbJounal.m_hshJournalMap[strMessageID] = objJournal;
                                        }
                                        else
                                        {
                                            m_appVariables.m_hshAlternateMap[strMessageID] = objJournal;
                                        }
                                    } break;
                                #endregion
                                #region "Task"
                                // Tasks follow the same id and map pattern as the other item
                                // types.
                                case @"IPM.Task":
                                    {
                                        objTask = new EdbTask(m_appVariables);
                                        objTask.m_edbMessageOffset = p_edbMessageOffset;

                                        strMessageID = string.Empty;
                                        strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                        if (string.IsNullOrEmpty(strMessageID))
                                        {
                                            break;
                                        }

                                        objTask.m_messageID = strMessageID;

                                        if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                        {
                                            objTask.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                        }
                                        else
                                        {
                                            // Only 32K pages select _2010 here; 16K pages use the
                                            // plain setter, unlike journals and notes.
                                            if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K)
                                                objTask.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            else
                                                objTask.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName);
                                        }

                                        if (EdbTask.m_hshTaskMap.ContainsKey(strMessageID))
                                        {
                                            EdbTask.m_hshTaskMap[strMessageID] = objTask;
                                        }
                                        else
                                        {
                                            m_appVariables.m_hshAlternateMap[strMessageID] = objTask;
                                        }

                                    } break;
                                #endregion
                                #region "Note"
                                // Sticky notes pick their setter the same way journals do.
                                case @"IPM.StickyNote":
                                    {
                                        objNote = new EdbNote(m_appVariables);
                                        objNote.m_edbMessageOffset = p_edbMessageOffset;

                                        strMessageID = string.Empty;
                                        strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                        if (string.IsNullOrEmpty(strMessageID))
                                        {
                                            break;
                                        }

                                        objNote.m_messageID = strMessageID;

                                        if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                        {
                                            objNote.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                        }
                                        else
                                        {
                                            if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_4K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_8K)
                                                objNote.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            else
                                                objNote.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                        }
                                        // Notes are filed in EdbNote.f_hshNoteMap.
                                        if (EdbNote.f_hshNoteMap.ContainsKey(strMessageID))
                                        {
                                            EdbNote.f_hshNoteMap[strMessageID] = objNote;
                                        }
                                        else
                                        {
                                            m_appVariables.m_hshAlternateMap[strMessageID] = objNote;
                                        }
                                    } break;
                                #endregion
                                #region "other cases"
                                // The substring tests run in this order and the first match wins.
                                // Examples: "IPM.Note.SMIME" becomes mail,
                                // "IPM.Schedule.Meeting.Request" an appointment, "IPM.Activity" a
                                // journal, and a class that matches none of them is also built as
                                // mail.
                                default:
                                    {
                                        // Contains is case-sensitive here; only the
                                        // distribution-list test upper-cases the class.
                                        // ".StickyNote" does not contain ".Note", so sticky notes
                                        // are not caught by this branch.
                                        if (p_strType.Contains(".Note"))
                                        {
                                            objEmail = new EmailItemWorker(m_appVariables);
                                            objEmail.m_oMail = new Mail();
                                            objEmail.m_edbMessageOffset = p_edbMessageOffset;
                                            if (m_objParam != null)
                                            {
                                                objEmail.m_oMail.SenderEmailAddress = m_objParam.strFrom;
                                                objEmail.m_oMail.Subject = m_objParam.strSubject.Replace('\0', ' ');
                                            }

                                            strMessageID = string.Empty;
                                            strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                            if (string.IsNullOrEmpty(strMessageID))
                                            {
                                                break;
                                            }

                                            objEmail.m_messageID = strMessageID;

                                            if (m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                                objEmail.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName, out strConversationID, ref objEmail.m_oMail);
                                            else
                                            {
                                                objEmail.strMailBoxID = strMailBoxID;
                                                objEmail.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, out strConversationID, ref objEmail.m_oMail, strMailBoxID);
                                            }

                                            lock (m_appVariables.lock_hshMessageMap)
                                            {
                                                try
                                                {
                                                    if (!string.IsNullOrEmpty(strMessageID))
                                                    {
                                                        if (m_appVariables.m_hshMessageMap.ContainsKey(strMessageID))
                                                        {
                                                            m_appVariables.m_hshMessageMap[strMessageID] = objEmail;
                                                        }
                                                        else
                                                        {
                                                            m_appVariables.m_hshAlternateMap[strMessageID] = objEmail;
                                                        }
                                                    }

                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                            }

                                        }
                                        else if (p_strType.Contains(".StickyNote"))
                                        {
                                            // Same builder and setter choice as the IPM.StickyNote
                                            // case.
                                            objNote = new EdbNote(m_appVariables);
                                            objNote.m_edbMessageOffset = p_edbMessageOffset;

                                            strMessageID = string.Empty;
                                            strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                            if (string.IsNullOrEmpty(strMessageID))
                                            {
                                                break;
                                            }

                                            objNote.m_messageID = strMessageID;
                                            if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                            {
                                                objNote.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                            }
                                            else
                                            {
                                                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_4K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_8K)
                                                    objNote.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName);
                                                else
                                                    objNote.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            }
                                            if (EdbNote.f_hshNoteMap.ContainsKey(strMessageID))
                                            {
                                                EdbNote.f_hshNoteMap[strMessageID] = objNote;
                                            }
                                            else
                                            {
                                                m_appVariables.m_hshAlternateMap[strMessageID] = objNote;
                                            }
                                        }
                                        else if (p_strType.Contains(".Task"))
                                        {
                                            // Same builder and setter choice as the IPM.Task case,
                                            // so 16K pages again use the plain setter.
                                            objTask = new EdbTask(m_appVariables);
                                            objTask.m_edbMessageOffset = p_edbMessageOffset;

                                            strMessageID = string.Empty;
                                            strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                            if (string.IsNullOrEmpty(strMessageID))
                                            {
                                                break;
                                            }

                                            objTask.m_messageID = strMessageID;

                                            if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                            {
                                                objTask.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                            }
                                            else
                                            {
                                                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K)
                                                    objTask.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                                else
                                                    objTask.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            }
                                            if (EdbTask.m_hshTaskMap.ContainsKey(strMessageID))
                                            {
                                                EdbTask.m_hshTaskMap[strMessageID] = objTask;
                                            }
                                            else
                                            {
                                                m_appVariables.m_hshAlternateMap[strMessageID] = objTask;
                                            }

                                        }
                                        else if (p_strType.Contains(".Journal") || p_strType.Contains(".Activity"))
                                        {
                                            // Classes containing ".Activity" are built as journals
                                            // as well.
                                            objJournal = new EdbJounal(m_appVariables);
                                            objJournal.m_edbMessageOffset = p_edbMessageOffset;

                                            strMessageID = string.Empty;
                                            strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                            if (string.IsNullOrEmpty(strMessageID))
                                            {
                                                break;
                                            }

                                            objJournal.m_messageID = strMessageID;

                                            if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                            {
                                                objJournal.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                            }
                                            else
                                            {
                                                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_4K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_8K)
                                                    objJournal.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName);
                                                else
                                                    objJournal.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            }
                                            if (EdbJounal.m_hshJournalMap.ContainsKey(strMessageID))
                                            {
                                                EdbJounal.m_hshJournalMap[strMessageID] = objJournal;
                                            }
                                            else
                                            {
                                                m_appVariables.m_hshAlternateMap[strMessageID] = objJournal;
                                            }
                                        }
                                        else if (p_strType.Contains(".Appointment") || p_strType.Contains(".Meeting"))
                                        {
                                            // Classes containing ".Meeting" share the appointment
                                            // builder and its page-size choice.
                                            objCalendar = new EdbCalendar(m_appVariables);
                                            objCalendar.m_edbMessageOffset = p_edbMessageOffset;

                                            strMessageID = string.Empty;
                                            strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                            if (string.IsNullOrEmpty(strMessageID))
                                            {
                                                break;
                                            }

                                            objCalendar.m_messageID = strMessageID;

                                            if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                            {
                                                objCalendar.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, strMailBoxID);
                                            }
                                            else
                                            {
                                                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_4K)
                                                    objCalendar.SetMessageTableFields_2003(ref p_dictColVal, ref p_objTable.m_strTableName);
                                                else if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_8K)
                                                    objCalendar.SetMessageTableFields_2007(ref p_dictColVal, ref p_objTable.m_strTableName);
                                                else
                                                    objCalendar.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);
                                            }

                                            if (EdbCalendar.m_hshCalendarMap.ContainsKey(strMessageID))
                                            {
                                                EdbCalendar.m_hshCalendarMap[strMessageID] = objCalendar;
                                            }
                                            else
                                            {
                                                m_appVariables.m_hshAlternateMap[strMessageID] = objCalendar;
                                            }

                                        }
                                        else if (p_strType.Contains(".Contact") || p_strType.ToUpper().Contains(".DIST"))
                                        {
                                            // Contact classes reached through the substring test
                                            // rather than an exact label.
                                            objContact = new EdbContact(m_appVariables);
                                            objContact.m_edbMessageOffset = p_edbMessageOffset;

                                            strMessageID = string.Empty;
                                            strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                            if (string.IsNullOrEmpty(strMessageID))
                                            {
                                                break;
                                            }

                                            objContact.m_messageID = strMessageID;

                                            if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                            {
                                                if (p_strType.ToUpper() == @"IPM.DISTLIST" || p_strType.ToUpper().Contains(".DIST"))
                                                    objContact.SetMessageTableFields_2013(ref p_dictColVal, strMailBoxID, IPMClassType.DistributionList);
                                                else
                                                    objContact.SetMessageTableFields_2013(ref p_dictColVal, strMailBoxID, IPMClassType.Contact);
                                            }
                                            else
                                            {
                                                // Outside 2013 this branch always passes
                                                // IPMClassType.Contact, even for a class that
                                                // matched only the ".DIST" test; only 2013 tells
                                                // distribution lists apart here.
                                                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K)
                                                    objContact.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName, IPMClassType.Contact);
                                                else
                                                    objContact.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName, IPMClassType.Contact);
                                            }

                                            if (EdbContact.m_hshContactMap.ContainsKey(strMessageID))
                                            {
                                                EdbContact.m_hshContactMap[strMessageID] = objContact;
                                            }
                                            else
                                            {
                                                m_appVariables.m_hshAlternateMap[strMessageID] = objContact;
                                            }
                                        }
                                        else
                                        {

                                            // Fallback for every class not matched above, an empty
                                            // class included: the row is built as a mail item.
                                            objEmail = new EmailItemWorker(m_appVariables);
                                            objEmail.m_oMail = new Mail();
                                            objEmail.m_edbMessageOffset = p_edbMessageOffset;
                                            if (m_objParam != null)
                                            {
                                                objEmail.m_oMail.SenderEmailAddress = m_objParam.strFrom;
                                                objEmail.m_oMail.Subject = m_objParam.strSubject.Replace('\0', ' ');
                                            }
                                            strMessageID = string.Empty;
                                            strMessageID = getItemID(ref p_dictColVal, "N67b0", strMailBoxID);
                                            if (string.IsNullOrEmpty(strMessageID))
                                            {
                                                break;
                                            }
                                            objEmail.m_messageID = strMessageID;

                                            if (m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                                objEmail.SetMessageTableFields(ref p_dictColVal, ref p_objTable.m_strTableName, out strConversationID, ref objEmail.m_oMail);
                                            else
                                            {
                                                objEmail.strMailBoxID = strMailBoxID;
                                                objEmail.SetMessageTableFields_2013(ref p_dictColVal, ref p_objTable.m_strTableName, out strConversationID, ref objEmail.m_oMail, strMailBoxID);
                                            }


                                            lock (m_appVariables.lock_hshMessageMap)
                                            {
                                                try
                                                {
                                                    if (!string.IsNullOrEmpty(strMessageID))
                                                    {
                                                        if (m_appVariables.m_hshMessageMap.ContainsKey(strMessageID))
                                                        {
                                                            m_appVariables.m_hshMessageMap[strMessageID] = objEmail;
                                                        }
                                                        else
                                                        {
                                                            m_appVariables.m_hshAlternateMap[strMessageID] = objEmail;
                                                        }
                                                    }

                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                            }


                                        }
                                    } break;
                                    #endregion
                            }
                        } break;
                    case "1-23":
                        {
                            objAttachment = new EdbAttachment(m_appVariables);
                            objMsgSysAttachment = new Attachment();
                            string strMapKey = string.Empty;
                            // The key is read before the fields are set, but the attachment is
                            // stored only when the key is not empty.
                            strMapKey = getItemID(ref p_dictColVal, "Q3f88", strMailBoxID);

                            // The setter hands the attachment back through its out parameter,
                            // which replaces the empty Attachment created above; that returned
                            // object is the one stored.
                            if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                            {
                                objAttachment.SetFields_2013(ref p_dictColVal, strMailBoxID, out objMsgSysAttachment);
                            }
                            else
                            {
                                objAttachment.SetFields(ref p_dictColVal, out objMsgSysAttachment);
                            }
                            if (string.IsNullOrEmpty(strMapKey))
                            {
                                break;
                            }
                            // Indexer assignment replaces any attachment already stored under the
                            // same key.
                            lock (m_appVariables.lock_hshAttachmentMap)
                            {
                                if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                {
                                    m_appVariables.m_hshAttachmentMap[strMapKey] = objMsgSysAttachment;
                                }
                                else
                                {
                                    m_appVariables.m_hshAttachmentMap[strMapKey] = objMsgSysAttachment;
                                }
                            }
                        } break;

                    case "2k10_Attach":
                        {
                            // 2k10_Attach rows are keyed by Q674a rather than Q3f88; when the
                            // Q674a column is missing, nothing is stored and nothing is logged.
                            objAttachment = new EdbAttachment(m_appVariables);
                            objMsgSysAttachment = new Attachment();
                            objAttachment.SetFields_2010(ref p_dictColVal, p_objTable, out objMsgSysAttachment);
                            if (p_dictColVal.ContainsKey("Q674a"))
                            {
                                ArrayList arlValue = p_dictColVal["Q674a"];
                                if (arlValue != null && arlValue[0] != null)
                                {
                                    strMessageID = arlValue[0].ToString();
                                    if (strMessageID != "")
                                    {
                                        lock (m_appVariables.lock_hshAttachmentMap)
                                            m_appVariables.m_hshAttachmentMap[strMessageID] = objMsgSysAttachment;
                                    }
                                    else
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error("Q674a is empty");
                                    }
                                }
                            }
                        } break;

                    case "2k10_Attach_Embedded":
                        {
                            // Embedded attachments are decoded, but this case stores them in no
                            // map.
                            objAttachment = new EdbAttachment(m_appVariables);
                            objMsgSysAttachment = new Attachment();
                            objMsgSysAttachment.IsEmbeded = true;
                            objAttachment.IsEmbedded = true;
                            objAttachment.SetFields_2010(ref p_dictColVal, p_objTable, out objMsgSysAttachment);
                        } break;

                    case "1-A":
                        {
                            // The "1-A", "1-78271C" and "1-24" cases are reached only by tables
                            // with exactly those names, and each stores by the Q3f88 value.
                            objAttachment = new EdbAttachment(m_appVariables);
                            objMsgSysAttachment = new Attachment();
                            objAttachment.SetFields(ref p_dictColVal, out objMsgSysAttachment);

                            if (p_dictColVal.ContainsKey("Q3f88"))
                            {
                                ArrayList arlValue = p_dictColVal["Q3f88"];
                                if (arlValue != null && arlValue[0] != null)
                                {
                                    strMessageID = arlValue[0].ToString();
                                    if (!string.IsNullOrEmpty(strMessageID))
                                    {
                                        lock (m_appVariables.lock_hshAttachmentMap)
                                            m_appVariables.m_hshAttachmentMap[strMessageID] = objMsgSysAttachment;
                                    }
                                }
                            }
                        } break;

                    case "1-78271C":
                        {
                            objAttachment = new EdbAttachment(m_appVariables);
                            objMsgSysAttachment = new Attachment();
                            objAttachment.SetFields(ref p_dictColVal, out objMsgSysAttachment);
                            if (p_dictColVal.ContainsKey("Q3f88"))
                            {
                                ArrayList arlValue = p_dictColVal["Q3f88"];
                                if (arlValue != null && arlValue[0] != null)
                                {
                                    strMessageID = arlValue[0].ToString();
                                    if (strMessageID != "")
                                        m_appVariables.m_hshAttachmentMap[strMessageID] = objMsgSysAttachment;
                                }
                                arlValue = null;
                            }
                            else
                            {
                                // Of the attachment cases, only this one logs a missing key
                                // column.
                                EdbEngine.ObjectHolder.m_objLogFile.Debug("key not found for special attach");
                            }
                            objAttachment = null;
                        } break;

                    case "1-24":
                        {
                            objAttachment = new EdbAttachment(m_appVariables);
                            objMsgSysAttachment = new Attachment();
                            objAttachment.SetFields(ref p_dictColVal, out objMsgSysAttachment);

                            if (p_dictColVal.ContainsKey("Q3f88"))
                            {
                                ArrayList arlValue = p_dictColVal["Q3f88"];
                                if (arlValue != null && arlValue[0] != null)
                                {
                                    string strMailID = arlValue[0].ToString();
                                    if (strMailID != "")
                                    {
                                        lock (m_appVariables.lock_hshAttachmentMap)
                                            m_appVariables.m_hshAttachmentMap[strMailID] = objMsgSysAttachment;
                                    }
                                }
                            }
                        } break;
                    #region "files and folders"
                    case "ExtendedPropertyNameMapping":
                        {
                            // The mailbox id handed on here comes from the mapping table's own
                            // name.
                            objEdbMessage = new EdbMessage(m_appVariables);
                            objEdbMessage.AddPropertyMappingToGlobalHash_2013(ref p_dictColVal, strMailBoxID);
                        }
                        break;
                    #endregion
                    default:
                        {
                            // Rows reach this case when no name rule gave a known key, for example
                            // Message_ tables outside 2013.
                            objFolder = null;
                            string strFolderID = null;
                            strConversationID = string.Empty;
                            // Q6748 is read as the folder id of the row.
                            if (p_dictColVal.ContainsKey("Q6748"))
                            {
                                if (p_dictColVal["Q6748"] != null)
                                {
                                    // Only the first value is tested, as a key of
                                    // FolderIdToMailboxMap.
                                    ArrayList arlData = p_dictColVal["Q6748"];
                                    // Q6748 is used only when the folder id is already mapped to a
                                    // mailbox. Otherwise the row falls through to the 2013 branch
                                    // below or is left alone.
                                    if (m_appVariables.FolderIdToMailboxMap.Contains(arlData[0]))
                                    {
                                        strFolderID = (string)arlData[0];
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(strFolderID))
                            {
                                if (m_appVariables.isPublicFolderScan)
                                {
                                    // Public folder scans always use the first public folder set.
                                    EDBPublicFolder objPublicFolders = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                                    objFolder = objPublicFolders.PublicFolders[strFolderID] as EdbFolder;
                                }
                                else
                                {
                                    // The folder id gives the mailbox key, and the folder object
                                    // is then taken from that mailbox's folder map.
                                    Object oTemp = m_appVariables.FolderIdToMailboxMap[strFolderID];
                                    EdbMailbox objTempMailbox = m_appVariables.hshMailbox[oTemp] as EdbMailbox;
                                    objFolder = (EdbFolder)objTempMailbox.MailBoxFolders[strFolderID];
                                }
                            }

                            if (objFolder != null)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("FolderName =" + objFolder.strFolderName + ", count =" + objFolder.logCount);
                                // logCount is used here only to number the folder's log lines.
                                objFolder.logCount++;
                                if (objFolder.strContainerClass != null)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Container class : " + objFolder.strContainerClass);
                                    // On this path the folder's container class, not the message
                                    // class, decides the item type.
                                    switch (objFolder.strContainerClass)
                                    {
                                        case "IPF.Appointment":
                                            {
                                                // The item is filled and then files itself through
                                                // AddItemToGlobalHash; this method keeps no map of
                                                // its own for it.
                                                objCalendar = new EdbCalendar(m_appVariables);
                                                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_4K)
                                                    objCalendar.SetMessageTableFields_2003(ref p_dictColVal, ref strConversationID);
                                                else if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_8K)
                                                    objCalendar.SetMessageTableFields_2007(ref p_dictColVal, ref p_objTable.m_strTableName);
                                                else
                                                    objCalendar.SetMessageTableFields_2010(ref p_dictColVal, ref p_objTable.m_strTableName);

                                                objCalendar.AddItemToGlobalHash();
                                            } break;

                                        case "IPF.Contact":
                                            {
                                                objContact = new EdbContact(m_appVariables);
                                                // In 2013 the row's fields go to no contact setter;
                                                // an EdbMessage carrying only the folder id is added
                                                // instead. 2010 uses the _2010 setter and older
                                                // versions the plain one.
                                                if (((int)EdbEngine.FormatVersion.EXCHANGE2013) == m_appVariables.m_formatVersion)
                                                {
                                                    objEdbMessage = new EdbMessage(m_appVariables);
                                                    objEdbMessage.strFolderId = strFolderID;
                                                    objEdbMessage.AddItemToGlobalHash();
                                                }
                                                else if (((int)EdbEngine.FormatVersion.EXCHANGE2010) == m_appVariables.m_formatVersion)
                                                {
                                                    objContact.SetMessageTableFields_2010(ref p_dictColVal, ref strConversationID, IPMClassType.Contact);
                                                }
                                                else
                                                {
                                                    objContact.SetMessageTableFields(ref p_dictColVal, ref strConversationID, IPMClassType.Contact);
                                                }

                                                objContact.AddItemToGlobalHash();
                                            } break;

                                        case "IPF.StickyNote":
                                            {
                                                objNote = new EdbNote(m_appVariables);
                                                // Notes, journals and tasks on this path use their
                                                // plain setters whatever the page size.
                                                objNote.SetMessageTableFields(ref p_dictColVal, ref strConversationID);
                                                objNote.AddItemToGlobalHash();
                                            } break;

                                        case "IPF.Note":
                                            {
                                                // IPF.Note rows and every unlisted container class
                                                // become EdbMessage objects tagged with the folder
                                                // id.
                                                objEdbMessage = new EdbMessage(m_appVariables);
                                                objEdbMessage.strFolderId = strFolderID;
                                                objEdbMessage.SetFields(ref p_dictColVal);
                                                objEdbMessage.AddItemToGlobalHash();
                                            } break;

                                        case "IPF.Journal":
                                            {
                                                objJournal = new EdbJounal(m_appVariables);
                                                objJournal.SetMessageTableFields(ref p_dictColVal, ref strConversationID);
                                                objJournal.AddItemToGlobalHash();
                                            } break;

                                        case "IPF.Task":
                                            {
                                                objTask = new EdbTask(m_appVariables);
                                                objTask.SetMessageTableFields(ref p_dictColVal, ref strConversationID);
                                                objTask.AddItemToGlobalHash();
                                            } break;

                                        default:
                                            {
                                                objEdbMessage = new EdbMessage(m_appVariables);
                                                objEdbMessage.strFolderId = strFolderID;
                                                objEdbMessage.SetFields(ref p_dictColVal);
                                                objEdbMessage.AddItemToGlobalHash();
                                            } break;
                                    }
                                }
                                else
                                {
                                    // Without a container class the message is added with no
                                    // folder id.
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Container class found null..");
                                    objEdbMessage = new EdbMessage(m_appVariables);
                                    objEdbMessage.SetFields(ref p_dictColVal);
                                    objEdbMessage.AddItemToGlobalHash();
                                }
                            }
                            else // Trap all the records in 2013 format which message class as blank directly inside here
                            {
                                // Rows without a known folder are kept only in 2013 databases.
                                if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                                {
                                    // 2013 rows with no mapped folder are filed under the mailbox
                                    // id taken from the table name.
                                    objEdbMessage = new EdbMessage(m_appVariables);
                                    objEdbMessage.SetFields_2013(ref p_dictColVal);
                                    objEdbMessage.AddItemToGlobalHash_2013(strMailBoxID);
                                }

                            }
                        } break;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception anywhere in routing or building is logged, and the row is lost; the
                // caller's result does not change.
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

            EdbEngine.ObjectHolder.m_objLogFile.Info("Return from Create Public Objects");

            return bReturn;
        }

        /// <summary>
        /// Gets the Item ID
        /// </summary>
        /// <param name="p_dictColVal">Data collection</param>
        /// <param name="p_keyToSearch">Key to search the message Id</param>
        /// <returns>ItemID</returns>
        private string getItemID(ref Dictionary<string, System.Collections.ArrayList> p_dictColVal, string p_keyToSearch, string f_strMailboxId)
        {
            string strDataVal = string.Empty;
            try
            {
                // A null dictionary gives an empty id, which every caller in this class treats as
                // a reason to skip the row.
                if (p_dictColVal != null)
                {
                    if (m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    {
                        // Outside 2013 the indexer throws if the key is missing. The catch then
                        // returns an empty string.
                        ArrayList arlValue = p_dictColVal[p_keyToSearch];
                        if (arlValue != null)
                        {
                            // A null first value makes ToString throw; the catch logs it and the
                            // id stays empty.
                            strDataVal = arlValue[0].ToString();
                        }
                    }
                    else// 2013 Format
                    {
                        ArrayList arlValue = null;
                        // In 2013 p_keyToSearch is not used; MessageId is preferred and Inid is
                        // the fallback.
                        if (p_dictColVal.ContainsKey("MessageId"))
                        {
                            arlValue = p_dictColVal["MessageId"];
                            if (arlValue != null)
                            {
                                strDataVal = arlValue[0].ToString();
                            }

                        }
                        else if (p_dictColVal.ContainsKey("Inid"))
                        {
                            arlValue = p_dictColVal["Inid"];
                            if (arlValue != null)
                            {
                                // For 2013 rows without MessageId, Inid is formatted as hex and
                                // passed to GetEdb2013RecordIndex, with the mailbox id added at
                                // the end. Example: 255 is passed as "FF".
                                int iDataVal = Convert.ToInt32(arlValue[0].ToString());
                                // Convert.ToInt32 throws on text that is not a decimal integer,
                                // which leaves the id empty.
                                strDataVal = (m_appVariables.m_objHelper.GetEdb2013RecordIndex(iDataVal.ToString("X"), true) + f_strMailboxId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return strDataVal;
        }

        /// <summary>
        /// Function to Scan the Page Tags and get the record offset and record size
        /// </summary>
        /// <param name="f_btTag"></param>
        /// <param name="f_i16RecOff"></param>
        /// <param name="f_i16ValFlg"></param>
        /// <param name="f_i16Size"></param>
        /// <returns></returns>
        internal static bool ScanPageTag(ref byte[] f_btTag, out Int16 f_i16RecOff, out Int16 f_i16ValFlg, out Int16 f_i16Size, int p_intPageSize)
        {
            // Splits a 4-byte page tag into record offset, tag flag and record size. On 16K and
            // 32K pages the offset takes 15 bits and no flag comes from the tag, so the flag stays
            // 0 and is later read from the record itself. On smaller pages the offset takes 13
            // bits and the top three bits of byte 3 become the flag. Example: bytes 10 00 34 A5 on
            // an 8K page give offset ((0xA5 & 31) << 8) | 0x34 = 1332, flag (0xA5 & 224) >> 5 = 5
            // and size 0x0010 = 16. The same bytes on a 32K page give offset ((0xA5 & 127) << 8) |
            // 0x34 = 9524.
            bool bReturn = false;
            // Outputs are zeroed first, so a tag array shorter than 4 bytes throws at the first
            // index and returns false with all three at 0.
            f_i16RecOff = 0;
            f_i16ValFlg = 0;
            f_i16Size = 0;
            try
            {
                // Extracting Offset
                if (p_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || p_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                {
                    // Mask 127 keeps the low 7 bits of byte 3, so offsets on 16K and 32K pages
                    // reach 32767.
                    f_i16RecOff = (Int16)(f_btTag[3] & 127);
                    f_i16RecOff = (Int16)(f_i16RecOff << 8);
                    f_i16RecOff = (Int16)(f_i16RecOff | f_btTag[2]);
                }
                else
                {
                    // Mask 31 keeps the low 5 bits, so offsets reach 8191 and the top three bits
                    // stay free for the flag.
                    f_i16RecOff = (Int16)(f_btTag[3] & 31);
                    f_i16RecOff = (Int16)(f_i16RecOff << 8);
                    f_i16RecOff = (Int16)(f_i16RecOff | f_btTag[2]);
                }

                // Extracting Flag
                if (p_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || p_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                {
                }
                else
                {
                    // 224 is 0xE0; after the shift by 5 the flag lies between 0 and 7.
                    f_i16ValFlg = (Int16)(f_btTag[3] & 224);
                    f_i16ValFlg = (Int16)(f_i16ValFlg >> 5);
                }

                // Extracting Record Size

                if (p_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || p_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                {
                    // Same 7-bit mask as the offset, so sizes on large pages reach 32767.
                    f_i16Size = (Int16)(f_btTag[1] & 127);
                    f_i16Size = (Int16)(f_i16Size << 8);
                    f_i16Size = (Int16)(f_i16Size | f_btTag[0]);
                }
                else
                {
                    // On small pages all of byte 1 goes into the size. Because the result is cast
                    // to Int16, a size above 32767 comes out negative.
                    f_i16Size = f_btTag[1];
                    f_i16Size = (Int16)(f_i16Size << 8);
                    f_i16Size = (Int16)(f_i16Size | f_btTag[0]);
                }
                // True whenever four bytes were present; nothing is range-checked here, so callers
                // compare the offset with the page size themselves.
                bReturn = true;
            }
            catch (Exception ex)
            {

            }
            return bReturn;
        }

        /// <summary>
        /// Reads every record on every given leaf page and decodes it. Catalog pages go to
        /// GetMSysObjectRecord, all others to GetTableRecord. A failure on one record or page is
        /// logged and skipped.
        /// </summary>
        internal bool ReadLeafPagesForTable(ref ArrayList p_objLeafPgLst)
        {
            bool bReturn = false;
            string strType = null;
            m_intItemCount = 0;

            Stream objStream = null;
            BinaryReader objBinRead = null;
            byte[] btPgData = null;
            byte[] btTag = null;
            // The first page object is only a holder; each pass replaces it with a loaded page,
            // and the finally block drops that page's body.
            EdbPage objEdbPg = new EdbPage();

            try
            {
                foreach (object objPgNo in p_objLeafPgLst)
                {
                    objStream = null;
                    objBinRead = null;
                    btPgData = null;
                    btTag = null;

                    // A stop request ends the walk between pages; the inner loop also checks it
                    // between tags.
                    if (m_appVariables.isStopEventRaised)
                        break;

                    try
                    {
                        // List entries are unboxed as int; any other element type throws, and the
                        // page is logged and skipped.
                        int intPageNo = (int)objPgNo;

                        // Pages are loaded through the shared helper, which also gives the header
                        // read below.
                        objEdbPg = m_appVariables.m_objHelper.GetEdbPageInstance(intPageNo, m_appVariables);

                        #region "Faulty Page"
                        // A tag count above 1000 is treated as a damaged page and the page is
                        // skipped.
                        if (objEdbPg.m_pgHead.TagMicFree > 1000)  // Holds Good Only For Edb Format
                        {
                            continue;
                        }
                        #endregion

                        // Starts at tag 1, 8 bytes from the end of the body, so the common-key tag
                        // 0 is not decoded as a record.
                        int i32ReadOffset = 8, iRecNo = 1;
                        Int16 i16RecOff = 0;
                        Int16 i16ValFlg = 0;
                        Int16 i16Size = 0;

                        btTag = new byte[4];

                        // The tag array sits at the end of this buffer, with the records in front
                        // of it.
                        btPgData = objEdbPg.pageBody;
                        objStream = new MemoryStream(btPgData);
                        objBinRead = new BinaryReader(objStream);

                        // TagMicFree is read as the number of tags, tag 0 included, so a count of
                        // 1 means the page holds no records.
                        for (; iRecNo < objEdbPg.m_pgHead.TagMicFree; iRecNo++)
                        {
                            try
                            {
                                if (m_appVariables.isStopEventRaised)
                                {
                                    break;
                                }

                                // Tag n is read at body size minus 4*(n+1): tag 1 at size minus 8,
                                // tag 2 at size minus 12.
                                objBinRead.BaseStream.Seek(m_appVariables.m_intPgBodySize - i32ReadOffset, SeekOrigin.Begin);
                                btTag = objBinRead.ReadBytes(4);
                                // Offsets beyond the page size are ignored, so damaged tags do not
                                // seek outside the page.
                                if (ScanPageTag(ref btTag, out i16RecOff, out i16ValFlg, out i16Size, m_appVariables.m_intPageSize) &&
                                    i16RecOff < m_appVariables.m_intPageSize)
                                {
                                    // Only the catalog instance decodes catalog rows; every other
                                    // table decodes with its own column layout.
                                    if (m_strTableName == "MSysObjects")
                                    {
                                        GetMSysObjectRecord(ref objEdbPg, i16RecOff, i16Size, i16ValFlg);
                                    }
                                    else
                                    {
                                        GetTableRecord(ref objEdbPg, ref i16RecOff, ref i16ValFlg, ref i16Size, ref strType, intPageNo);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
                                EdbEngine.ObjectHolder.m_objLogFile.Info("REC_COUNT " + objEdbPg.m_pgHead.TagMicFree.ToString());
                                EdbEngine.ObjectHolder.m_objLogFile.Info("REC_NO " + i32ReadOffset.ToString());
                            }
                            // The offset advances even when the tag failed, so the next tag is
                            // still read from the right place.
                            i32ReadOffset += 4;
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
                        continue;
                    }
                    finally
                    {
                        btTag = null;
                        btPgData = null;
                        if (objStream != null)
                        {
                            objStream.Close();
                            objStream = null;
                        }
                        if (objBinRead != null)
                        {
                            objBinRead.Close();
                            objBinRead = null;
                        }
                        // Clearing the body releases the page buffer as soon as the page is done.
                        objEdbPg.pageBody = null;
                    }
                }
                // True once the whole list has been walked or a stop ended it; failures on single
                // pages or tags do not change it, while a null list throws in the foreach and
                // returns false.
                bReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return bReturn;
        }

        /// <summary>
        /// Decodes again one record whose page, tag offset, flag, size and class were saved by
        /// GetTableRecord. The saved fields are passed by ref, so on 16K and 32K pages the saved
        /// flag is overwritten with the one read from the record.
        /// </summary>
        internal bool getMessageFromOffset(EdbEngine.EdbMessageOffset p_edbMsgOffset)
        {
            bool bReturn = false;
            try
            {
                // A failure to load the page is logged and returns false.
                EdbPage objEdbPg = m_appVariables.m_objHelper.GetEdbPageInstance(p_edbMsgOffset.m_PageNo, m_appVariables);

                // Returns GetTableRecord's result: false for a record flagged as not used, a
                // template missing from the catalog, or an exception while decoding.
                if (GetTableRecord(ref objEdbPg, ref p_edbMsgOffset.m_recOffset, ref p_edbMsgOffset.m_valFlag, ref p_edbMsgOffset.m_recSize, ref p_edbMsgOffset.m_MessageType, p_edbMsgOffset.m_PageNo))
                {
                    bReturn = true;
                }
                else
                {
                    bReturn = false;
                }
            }
            catch (Exception exc)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exc.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exc.StackTrace);
            }
            return bReturn;
        }

        /// <summary>
        /// p_blIsDeepRead chooses between a full read and setup only. A shallow read builds no leaf
        /// list, sets m_arlPages to null and returns true without decoding records, unless a stop
        /// was requested.
        /// </summary>
        internal bool ReadTable(bool p_blIsDeepRead)
        {
            bool bReturn = false;
            B_PlusTree objTree = null;
            ArrayList objLeafPgLst = null;
            try
            {
                if (m_appVariables.isStopEventRaised)
                    return false;

                objTree = new B_PlusTree(m_appVariables);

                m_intItemCount = 0;


                // Leaf lists are built only for deep reads, and never for these fixed table names
                // or Body- tables.
                if (p_blIsDeepRead && m_strTableName != "Msg" && m_strTableName != "1-23" && m_strTableName != "1-24" && m_strTableName != "1-A" & !m_strTableName.StartsWith("Body-"))
                {
                    // The result is used as the list of leaf page numbers to decode, starting from
                    // the root page recorded in the catalog.
                    objLeafPgLst = objTree.TraverseBTree(m_i32RootPgNo);
                }

                // Init stores the same list instance, so the Clear in the finally block also
                // empties m_arlPages. On a non-deep read m_arlPages becomes null.
                Init(objLeafPgLst);

                if (m_appVariables.isStopEventRaised)
                    return false;

                // Records are decoded only on a deep read, and the page reader's own return value
                // is not passed on.
                if (p_blIsDeepRead)
                {
                    ReadLeafPagesForTable(ref objLeafPgLst);
                }
                bReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                if (objLeafPgLst != null)
                {
                    objLeafPgLst.Clear();
                    objLeafPgLst = null;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Function to get the Page Tag Flag
        /// </summary>
        /// <param name="p_ui16Tag"></param>
        /// <returns></returns>
        internal static int GetPageTagFlag(ref UInt16 p_ui16Tag)
        {
            UInt16 i16PageTagFlag = 0;
            try
            {
                // 57344 is 0xE000, the top three bits of the record's first 16-bit word. Example:
                // 0xA123 gives 0xA000 >> 13 = 5.
                i16PageTagFlag = (UInt16)(p_ui16Tag & 57344);
                // The shift leaves a flag from 0 to 7, the same range ScanPageTag gives on smaller
                // pages.
                i16PageTagFlag >>= 13;
            }
            catch (Exception ex)
            {

            }
            return i16PageTagFlag;
        }

        /// <summary>
        /// Function to read the record of the Catalog Table (MSysObjects) in the database
        /// </summary>
        /// <param name="p_strtPage"></param>
        /// <param name="p_intRecOffset"></param>
        /// <param name="p_intSize"></param>
        /// <param name="p_i16TagFlg"></param>
        /// <returns></returns>
        private bool GetMSysObjectRecord(ref EdbPage p_strtPage, int p_intRecOffset, int p_intSize, Int16 p_i16TagFlg)
        {
            bool bReturn = false;
            EdbTable objEdbTable = null;
            EdbColumn objEdbColumn = null;
            // Reads straight from the page body, so every position here is a page offset;
            // GetTableRecord copies the record out first instead.
            byte[] btRecordPage = p_strtPage.pageBody;
            byte[] btData = null; // Holds value of the column

            Int16 i16TagOffset = 0; // Holds the type of the catalog object
            int i32ReadOffset = 0;
            Int32 i32ReadLen = 0;
            Int32 i32ColId = 0; // Holds the column id
            Int32 i32PgNoOrType = 0; // Holds the root page or the column type
            Stream objStream = new MemoryStream(btRecordPage);
            BinaryReader objBinRead = new BinaryReader(objStream);
            String strCatalog = null;

            Int16 i16KeySize = 0;

            Byte bFixedColNo = 0;   //No of fixed columns whose descriptor is returned in the next list
            Byte bFixVarCol = 0;    //No of last fixed column which has a descriptor
            Int16 i16VarOffSet = 0;  //Holds Offset to information about variable-length columns
            Int32 i32Id = 0;// Holds the Table Id

            string[] strColVal = null;
            UInt16[] u16ColLen = null;
            Int32 i32ColCount = 0;

            try
            {
                #region "Fixed Leaf node"
                // Starts at the record's first byte inside the page.
                objBinRead.BaseStream.Seek(p_intRecOffset, SeekOrigin.Begin);

                // On 16K and 32K pages the flag sits in the top bits of the record's first word,
                // not in the tag. That word is peeked and the stream rewound by 2, so the key-size
                // read below still starts at the same place. The 8191 mask then strips those flag
                // bits.
                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                {
                    UInt16 i16TagVal = objBinRead.ReadUInt16();
                    p_i16TagFlg = (Int16)GetPageTagFlag(ref i16TagVal);
                    objBinRead.BaseStream.Position = objBinRead.BaseStream.Position - 2;
                }

                // Flag bit 2 marks a record that is not used. The method returns false without
                // touching the catalog.
                if ((Int16)(p_i16TagFlg & 2) == 2)
                {
                    objBinRead.Close();
                    return bReturn;
                }

                // Flag bit 4 means a 2-byte common-key-size word comes before the local key size.
                // Here it is only skipped.
                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    objBinRead.ReadInt16();
                }

                // Read from the current position, which lies after the prefix word when flag bit 4
                // is set.
                i16KeySize = objBinRead.ReadInt16();
                // Only the low 13 bits are the key length; the upper bits can carry flag data.
                i16KeySize &= 8191;

                // The key is skipped unread; a catalog row is identified by its fixed columns, not
                // by its key.
                objBinRead.ReadBytes(i16KeySize);

                // Count of fixed columns stored in this row. The switch below handles columns 1 to
                // 10; for a larger count the extra passes read nothing and the stream stays after
                // column 10.
                bFixedColNo = objBinRead.ReadByte();
                // Highest variable column id present; the variable count is derived from it just
                // below.
                bFixVarCol = objBinRead.ReadByte();

                // Variable column ids start at 128, so the count is the last variable id minus
                // 127. Example: a last id of 130 gives 3 columns. A value below 127 gives a
                // negative count, and the array allocation below then throws into the outer catch.
                i32ColCount = (Int16)((bFixVarCol + 1) - 128);

                // Position of the variable-offset array, measured from the end of the key.
                i16VarOffSet = objBinRead.ReadInt16();

                // This is the size of the header in front of the fixed data: the key-size word
                // plus the key, plus 2 more bytes when the common-key word is present. The
                // variable-offset array is measured from that point.
                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    i32ReadOffset = 4 + i16KeySize;
                }
                else
                {
                    i32ReadOffset = 2 + i16KeySize;
                }

                #region "Fixed Cols"
                // Declared outside the loop so the padding step can carry on from the first column
                // not read.
                int iCol = 1;
                for (; iCol <= bFixedColNo; iCol++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Catalog rows keep their fixed columns in this order. Each case must consume
                    // exactly its column's width, because the next case reads from wherever this
                    // one stopped.
                    switch (iCol)
                    {
                        // Column 1 is the table id of type JET_coltypLong
                        case 1:
                            {
                                // Every catalog row type carries the owning table's id here;
                                // column and long-value rows are attached to their table by this
                                // id.
                                i32Id = objBinRead.ReadInt32();
                                strCatalog = i32Id.ToString() + ",";
                            } break;
                        //Column 2 is the object type of type JET_coltypShort
                        case 2:
                            {
                                // Object type: 1 registers a table, 2 a column and 4 a long-value
                                // root; rows of other types are read through and change nothing.
                                i16TagOffset = objBinRead.ReadInt16();
                                strCatalog += i16TagOffset + ",";

                                //This is of type table
                                if (i16TagOffset == 1)
                                {
                                    // A column or long-value row may have created a placeholder
                                    // for this table id already. In that case the existing entry
                                    // is reused, so the columns collected so far stay attached to
                                    // it.
                                    if (!m_appVariables.m_hshEDBTable.Contains(i32Id))
                                    {
                                        // A new entry gets empty collections so that column rows
                                        // can be attached to it at once.
                                        objEdbTable = new EdbTable(m_appVariables);
                                        objEdbTable.m_i32TableId = i32Id;

                                        objEdbTable.m_arlVarColIdx = new ArrayList();
                                        objEdbTable.m_arlColIdx = new ArrayList();
                                        objEdbTable.m_arlColumns = new ArrayList();
                                        objEdbTable.m_arlVarColumns = new ArrayList();

                                        objEdbTable.m_hshAllColumns = new Hashtable();
                                        objEdbTable.m_hshVarColumns = new Hashtable();
                                        objEdbTable.m_hshTaggedColumns = new Hashtable();

                                        m_appVariables.m_hshEDBTable.Add(objEdbTable.m_i32TableId, objEdbTable);
                                    }
                                    else
                                    {
                                        objEdbTable = (EdbTable)m_appVariables.m_hshEDBTable[i32Id];
                                        objEdbTable.m_i32TableId = i32Id;
                                    }
                                }
                                // This is of Type Column
                                else if (i16TagOffset == 2)
                                {
                                    // Each column row gets a fresh column object, which the
                                    // following fixed cases fill.
                                    objEdbColumn = new EdbColumn();
                                }
                            }
                            break;
                        //Column 3 is of type Id JET_coltypLong
                        case 3:
                            {
                                // Column id; for table rows the field is read only to keep the
                                // position.
                                i32ColId = objBinRead.ReadInt32();
                                strCatalog += i32ColId + ",";
                                // This is of type Column 
                                if (i16TagOffset == 2)
                                {
                                    // m_i32ColOrder holds the column id; tagged lookups and the
                                    // fixed and variable tests in GetTableRecord compare against
                                    // it.
                                    objEdbColumn.m_i32ColOrder = i32ColId;
                                }
                            }
                            break;
                        //Column 4 is of type JET_coltypLong
                        case 4:
                            {
                                i32PgNoOrType = objBinRead.ReadInt32();
                                strCatalog += i32PgNoOrType + ",";

                                if (i16TagOffset == 1)
                                {
                                    // For a table row, column 4 holds the root page of the table's
                                    // B+ tree. For a column row, the same field holds the type id.
                                    objEdbTable.m_i32RootPgNo = i32PgNoOrType;
                                }
                                else if (i16TagOffset == 2)
                                {
                                    // The type name from GetDatatype drives every later decode of
                                    // this column.
                                    objEdbColumn.m_strColType = GetDatatype(i32PgNoOrType);
                                    objEdbColumn.m_intTypeId = i32PgNoOrType;
                                }
                            }
                            break;
                        //Column 5 is of type JET_coltypLong
                        case 5:
                            {
                                // Stored length of the column. GetTableRecord uses it to read
                                // fixed binary and GUID values and to skip fixed text.
                                i32ReadLen = objBinRead.ReadInt32();
                                strCatalog += i32ReadLen + ",";

                                if (i16TagOffset == 2)
                                {
                                    objEdbColumn.m_i32Length = i32ReadLen;
                                }
                            }
                            break;
                        //Column 6 is of type JET_coltypLong
                        case 6:
                            {
                                i32ReadLen = objBinRead.ReadInt32();
                                strCatalog += i32ReadLen + ",";

                                if (i16TagOffset == 2)
                                {
                                    objEdbColumn.m_i32Flag = i32ReadLen;
                                }
                            }
                            break;
                        //Column 7 is of type JET_coltypLong
                        case 7:
                            {
                                i32ReadLen = objBinRead.ReadInt32();
                                strCatalog += i32ReadLen + ",";

                                if (i16TagOffset == 2)
                                {
                                    objEdbColumn.m_intLocale = i32ReadLen;
                                }
                            }
                            break;
                        //Column is of Type JET_coltypUnsignedByte
                        case 8:
                            {
                                // Columns 8 to 10 are read only to move past them; their values go
                                // nowhere but the catalog text.
                                Byte bReadLen = objBinRead.ReadByte();
                                strCatalog += bReadLen + ",";
                            }
                            break;

                        //Column is of Type JET_coltypShort
                        case 9:
                            {
                                Int16 i16ReadVal = objBinRead.ReadInt16();
                                strCatalog += i16ReadVal + ",";
                            }
                            break;

                        //Column is of Type JET_coltypLong
                        case 10:
                            {
                                i32ReadLen = objBinRead.ReadInt32();
                                strCatalog += i32ReadLen + ",";
                            }
                            break;
                    }
                }
                #endregion

                #region "Fixed Cols Space Left"
                // Pads the catalog line to ten fixed fields, so that rows with fewer fixed columns
                // still line up.
                while (iCol <= 10)
                {
                    // Example: a row with 7 fixed columns leaves iCol at 8, so three commas are
                    // appended.
                    strCatalog += ",";
                    iCol++;
                }
                #endregion

                // Setting value of the variable columns
                strColVal = new String[i32ColCount];
                // Entries start at 0, so a null column and any slot not reached read no bytes in
                // the next loop.
                u16ColLen = new UInt16[i32ColCount];
                // Jumps to the variable-offset array. Its position is relative to the end of the
                // key, not to the end of the fixed columns.
                objBinRead.BaseStream.Seek(p_intRecOffset + i32ReadOffset + i16VarOffSet, SeekOrigin.Begin);

                ushort i16Val = 0;
                ushort i16KeepVal = 0;
                #region "Variable offset value"
                for (int i32OffSet = 0; i32OffSet < i32ColCount; i32OffSet++)
                {
                    if (m_appVariables.isStopEventRaised) break;

                    // Each entry is the end offset of its value within the variable data.
                    i16Val = objBinRead.ReadUInt16();

                    // The entries hold cumulative end offsets, and the high bit 0x8000 marks a
                    // null column. A null entry keeps length 0 and does not move the running end,
                    // so the next length is measured from the last non-null end. Example: entries
                    // 5, 0x8005, 12 give lengths 5, 0, 7.
                    if ((ushort)(i16Val & 32768) != 32768)
                    {
                        if (i32OffSet != 0)
                        {
                            u16ColLen[i32OffSet] = (UInt16)(i16Val - i16KeepVal);
                        }
                        else
                        {
                            u16ColLen[i32OffSet] = i16Val;
                        }
                        i16KeepVal = i16Val;

                    }
                }
                #endregion
                Encoding asciiEncoding = new ASCIIEncoding();
                Encoding unicodeEncoding = new UnicodeEncoding();
                for (int i32OffSet = 0; i32OffSet < i32ColCount; i32OffSet++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Values sit back to back right after the offset array, in id order, so
                    // reading each length in turn walks them without further seeks.
                    btData = objBinRead.ReadBytes(u16ColLen[i32OffSet]);

                    // For column rows, the fourth variable value (index 3) is the default value
                    // and is read as UTF-16. Every other variable value here is read as ASCII.
                    if (i16TagOffset == 2 && i32OffSet == 3)
                    {
                        strColVal[i32OffSet] = unicodeEncoding.GetString(btData);
                    }
                    else
                    {
                        strColVal[i32OffSet] = asciiEncoding.GetString(btData);
                    }

                }
                #endregion

                // Adding Comma separated values to StringBuilder
                strCatalog += strColVal[0];
                #region "Post Processing of Objects"
                if (i16TagOffset == 1)
                {
                    // Table names are decoded as ASCII.
                    objEdbTable.m_strTableName = strColVal[0];
                    // A template table name is present only when the row carries at least three
                    // variable values.
                    if (i32ColCount >= 3)
                        objEdbTable.m_strTemplateTabName = strColVal[2];
                    // A later table row with the same name replaces the id stored for it, so name
                    // lookups find the last such table.
                    m_appVariables.m_hshTabNameMap[objEdbTable.m_strTableName] = objEdbTable.m_i32TableId;
                }
                else if (i16TagOffset == 2)
                {
                    // The column name is the first variable value; the default value, when
                    // present, is the fourth.
                    objEdbColumn.m_strColName = strColVal[0];
                    if (i32ColCount >= 4)
                        objEdbColumn.m_strDefualt = strColVal[3];

                    // Column id ranges set the storage class: 0x100 to 0xFFFF is tagged, 0x80 to
                    // 0xFF is variable, and anything lower is fixed. GetTableRecord depends on
                    // these flags to choose where each value is read from.
                    if (i32ColId >= 0x100 && i32ColId <= 0xFFFF)
                    {
                        objEdbColumn.m_blIsTagged = true;
                    }
                    else if (i32ColId >= 0x80 && i32ColId <= 0xFF)
                    {
                        objEdbColumn.m_blIsVariable = true;
                    }
                    // A column row can come before the row of its own table. When the table id is
                    // not known yet, an empty placeholder table is registered and the loop runs
                    // again to attach the column. It runs at most twice.
                    while (true)
                    {
                        if (m_appVariables.m_hshEDBTable.Contains(i32Id))
                        {
                            EdbTable objTbl = (EdbTable)m_appVariables.m_hshEDBTable[i32Id];

                            // The id list is kept sorted. GetTableRecord walks columns in
                            // ascending id order, and the fixed and variable data are read
                            // sequentially in that same order.
                            if (!objTbl.m_arlColIdx.Contains(i32ColId))
                            {
                                objTbl.m_arlColIdx.Add(i32ColId);
                                objTbl.m_arlColIdx.Sort();
                            }

                            objTbl.m_arlColumns.Add(objEdbColumn);
                            // Indexer assignment means a second row with the same id replaces the
                            // first in this map.
                            objTbl.m_hshAllColumns[i32ColId] = objEdbColumn;
                            if (objEdbColumn.m_blIsVariable)
                            {
                                try
                                {
                                    objTbl.m_arlVarColumns.Add(objEdbColumn);
                                    // Variable columns are also kept in their own list and map,
                                    // which GetVariableColumnValues reads.
                                    objTbl.m_hshVarColumns[i32ColId] = objEdbColumn;
                                    if (!objTbl.m_arlVarColIdx.Contains(i32ColId))
                                    {
                                        objTbl.m_arlVarColIdx.Add(i32ColId);
                                        objTbl.m_arlVarColIdx.Sort();
                                    }

                                    objTbl.m_i32VarColCnt++;

                                }
                                catch (Exception ex)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                }
                            }
                            else if (objEdbColumn.m_blIsTagged)
                            {
                                try
                                {
                                    // Hashtable.Add throws on a duplicate tag id. The method then
                                    // returns false before the counters are increased, but the
                                    // column has already been added to m_arlColumns and
                                    // m_hshAllColumns.
                                    objTbl.m_hshTaggedColumns.Add(i32ColId, objEdbColumn);
                                }
                                catch
                                {
                                    return bReturn;
                                }
                                objTbl.m_i32TagColCnt++;
                            }

                            // Counted for every column attached without an error, whether
                            // variable, tagged or fixed; GetTableRecord sizes its value array from
                            // this count.
                            objTbl.m_intColCnt++;
                            break;
                        }

                        // The placeholder has no name, template or root page until its own table
                        // row is read; that row then reuses this entry.
                        objEdbTable = new EdbTable(m_appVariables);
                        objEdbTable.m_i32TableId = i32Id;
                        objEdbTable.m_arlColumns = new ArrayList();
                        objEdbTable.m_arlVarColumns = new ArrayList();

                        objEdbTable.m_arlColIdx = new ArrayList();
                        objEdbTable.m_arlVarColIdx = new ArrayList();

                        objEdbTable.m_hshTaggedColumns = new Hashtable();
                        objEdbTable.m_hshAllColumns = new Hashtable();
                        objEdbTable.m_hshVarColumns = new Hashtable();

                        m_appVariables.m_hshEDBTable.Add(objEdbTable.m_i32TableId, objEdbTable);
                    }
                }
                else if (i16TagOffset == 4)
                {
                    // Type 4 rows give the root page of the table's long-value tree. It is stored
                    // on the owning table, or on a placeholder if the table row has not been seen
                    // yet.
                    while (true)
                    {
                        if (m_appVariables.m_hshEDBTable.Contains(i32Id))
                        {
                            EdbTable objTbl = (EdbTable)m_appVariables.m_hshEDBTable[i32Id];
                            // For these rows fixed column 4 holds the long-value root, not a
                            // column type.
                            objTbl.m_i32LongValueRoot = i32PgNoOrType;
                            break;
                        }

                        // Same placeholder as for column rows, so whichever row of a table comes
                        // first creates the entry.
                        objEdbTable = new EdbTable(m_appVariables);
                        objEdbTable.m_i32TableId = i32Id;
                        objEdbTable.m_arlColumns = new ArrayList();
                        objEdbTable.m_arlVarColumns = new ArrayList();

                        objEdbTable.m_arlColIdx = new ArrayList();
                        objEdbTable.m_arlVarColIdx = new ArrayList();

                        objEdbTable.m_hshTaggedColumns = new Hashtable();
                        objEdbTable.m_hshAllColumns = new Hashtable();
                        objEdbTable.m_hshVarColumns = new Hashtable();

                        m_appVariables.m_hshEDBTable.Add(objEdbTable.m_i32TableId, objEdbTable);
                    }

                }
                #endregion
                // True only when the whole row was parsed.
                bReturn = true;
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                if (objStream != null)
                {
                    objStream.Close();
                    objStream = null;
                }
                // Only the local reference is dropped; the page's body array stays intact for the
                // caller's next tag.
                btRecordPage = null;
                btData = null;
            }
            return bReturn;
        }

        /// <summary>
        /// Function to get the data type from the Type Id
        /// </summary>
        /// <param name="p_i32TypeId"></param>
        /// <returns></returns>
        private string GetDatatype(int p_i32TypeId)
        {
            // Maps the catalog type id to the type name that GetTableRecord, GetColumnValue and
            // the long-value readers switch on.
            switch (p_i32TypeId)
            {
                case EdbConstant.EDB_JET_COLTYPE_NIL:
                    return "JET_coltypNil";

                case EdbConstant.EDB_JET_COLTYPE_BIT:
                    return "JET_coltypBit";

                case EdbConstant.EDB_JET_COLTYPE_UBYTE:
                    return "JET_coltypUnsignedByte";

                case EdbConstant.EDB_JET_COLTYPE_SHORT:
                    return "JET_coltypShort";

                case EdbConstant.EDB_JET_COLTYPE_LONG:
                    return "JET_coltypLong";

                case EdbConstant.EDB_JET_COLTYPE_CURRENCY:
                    return "JET_coltypCurrency";

                case EdbConstant.EDB_JET_COLTYPE_IEEE_SINGLE:
                    return "JET_coltypIEEESingle";

                case EdbConstant.EDB_JET_COLTYPE_IEEE_DOUBLE:
                    return "JET_coltypIEEEDouble";

                case EdbConstant.EDB_JET_COLTYPE_DATE_TIME:
                    return "JET_coltypDateTime";

                case EdbConstant.EDB_JET_COLTYPE_BYTES:
                    return "JET_coltypBinary";

                case EdbConstant.EDB_JET_COLTYPE_TEXT:
                    return "JET_coltypText";

                case EdbConstant.EDB_JET_COLTYPE_LONGBINARY:
                    return "JET_coltypLongBinary";

                case EdbConstant.EDB_JET_COLTYPE_LONGTEXT:
                    return "JET_coltypLongText";

                case EdbConstant.EDB_JET_COLTYPE_SLV:
                    return "JET_coltypSLV";

                case EdbConstant.EDB_JET_COLTYPE_UNSIGNED_LONG:
                    return "JET_coltypUnsignedLong";

                case EdbConstant.EDB_JET_COLTYPE_LONG_LONG:
                    return "JET_coltypLongLong";

                case EdbConstant.EDB_JET_COLTYPE_GUID:
                    return "JET_coltypGUID";

                case EdbConstant.EDB_JET_COLTYPE_UNSIGNED_SHORT:
                    return "JET_coltypUnsignedShort";

                // An unknown id gives an empty name. In GetTableRecord such a fixed column matches
                // no case, reads no bytes and keeps a null value, and GetColumnValue returns
                // "Empty" for it.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Function to Read the Records of the Table and Call the Corresonding Function to get signature
        /// </summary>
        /// <param name="objEdbPg">Page to read the record</param>
        /// <param name="p_intRecOffset">Record offset</param>
        /// <param name="p_i16TagFlg">Tag flag</param>
        /// <param name="p_i16Size">Size of the record</param>
        /// <param name="p_strType">MessageClass of item</param>
        /// <param name="p_pgNo">Page no</param>
        /// <returns></returns>
        private bool GetTableRecord(ref EdbPage objEdbPg, ref Int16 p_intRecOffset, ref Int16 p_i16TagFlg, ref Int16 p_i16Size, ref string p_strType, int p_pgNo)
        {
            bool bReturn = false;
            bool isPSTFiles = false;
            EdbColumn objEdbColumn = null;
            byte[] btData = null; // Holds value of the column

            int i32DDHOff = 0;
            int i32TaggedDataOff = 0;

            // Reader over the whole page, used only to copy this record out.
            Stream objResStream = new MemoryStream(objEdbPg.pageBody);
            Stream objStream = null;
            BinaryReader objResBinRead = new BinaryReader(objResStream);
            BinaryReader objBinRead = null;

            string strCatalog = null;

            Int16 i16KeySize = 0;

            Byte bFixlen = 0;   //No of fixed columns whose descriptor is returned in the next list
            Byte bVarlen = 0;    //No of variable columns
            ushort n16VarOffset = 0; //Holds Offset to information about variable-length columns
            string[] varData = null;
            Hashtable taggedData = null;
            Hashtable ht = null;
            Int64 i64CurPos = 0;
            EdbTable objTemplateTable = null;
            EdbTable objTable = null;
            // Column name to list of values; this is the shape CreatePublicObject and getItemID
            // read.
            Dictionary<string, ArrayList> hshcolumnValues = new Dictionary<string, ArrayList>();

            try
            {
                // By default the column layout comes from this table. A table with a template name
                // takes its layout from the template, and its own columns are then collected
                // separately through ht.
                objTable = objTemplateTable = this;
                if (!string.IsNullOrEmpty(strMailboxIdFor2013))
                {
                    // When a 2013 mailbox id is set, the variable and tagged sections are not
                    // parsed. Every tagged column then comes out as "Null", and variable columns
                    // fall through to "Null" as well.
                    isPSTFiles = true;
                }

                if (m_strTemplateTabName != null)
                {
                    // If the template table is not in the catalog, the record cannot be laid out,
                    // so it is dropped and false is returned.
                    if (!m_appVariables.m_hshTabNameMap.Contains(m_strTemplateTabName))
                    {
                        return bReturn;
                    }
                    // ht receives the tagged values that the table's own column pass reads at the
                    // end of this method.
                    ht = new Hashtable();
                    // The template is found by name through m_hshTabNameMap and then by id in
                    // m_hshEDBTable.
                    int iTabId = (int)m_appVariables.m_hshTabNameMap[m_strTemplateTabName];
                    objTemplateTable = (EdbTable)m_appVariables.m_hshEDBTable[iTabId];
                }

                objResBinRead.BaseStream.Seek(p_intRecOffset, SeekOrigin.Begin);
                // ReadBytes returns fewer bytes when the size runs past the page end, so a damaged
                // size gives a short record rather than an exception here.
                btData = objResBinRead.ReadBytes(p_i16Size);
                // A second reader over the copy keeps every later position relative to the record
                // start.
                objStream = new MemoryStream(btData);
                objBinRead = new BinaryReader(objStream);

                // This is the same flag peek as in catalog rows. The record is copied into its own
                // buffer first, so positions from here on are relative to the start of the record.
                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                {
                    UInt16 i16Val = objBinRead.ReadUInt16();
                    p_i16TagFlg = (Int16)GetPageTagFlag(ref i16Val);
                    objBinRead.BaseStream.Position = objBinRead.BaseStream.Position - 2;
                }

                if ((Int16)(p_i16TagFlg & 2) == 2)
                {
                    objBinRead.Close();
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Defunct record");
                    return bReturn;
                }

                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    objBinRead.ReadInt16();
                }

                // The key size comes after the optional prefix word; only its low 13 bits are
                // used.
                i16KeySize = objBinRead.ReadInt16();
                i16KeySize &= 8191;

                // After the 8191 mask the value can no longer be negative. This check only guards
                // the ReadBytes call below.
                if (i16KeySize < 0)
                {
                    throw new EdbException(3758096388u, "Invalid key-size value in record");
                }

                objBinRead.ReadBytes(i16KeySize);

                // Highest fixed column id stored in this record. Fixed columns with a higher id
                // are not in the record and take their catalog default below.
                bFixlen = objBinRead.ReadByte();
                bVarlen = objBinRead.ReadByte();

                // Variable column ids start at 128, so the last variable id minus 127 is the
                // count. Example: 0x82 gives 3. Because the type is ushort, a byte below 127 wraps
                // to a large value rather than going negative.
                ushort sColCount = (ushort)((bVarlen + 1) - 128);

                // Position of the variable-offset array relative to the end of the key.
                n16VarOffset = objBinRead.ReadUInt16();

                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    // Base that n16VarOffset is added to. Example: with the prefix and a 10-byte
                    // key it is 14; without the prefix it would be 12.
                    i32DDHOff = 4 + i16KeySize;
                }
                else
                {
                    i32DDHOff = 2 + i16KeySize;
                }

                // Marks the start of the fixed data. The fixed column loop seeks back here once
                // the variable and tagged sections have been read.
                i64CurPos = objBinRead.BaseStream.Position;

                // The variable and tagged sections are read only when no 2013 mailbox id is set.
                if (!isPSTFiles)
                {
                    // Read Variable length section into array
                    if (sColCount > 0)
                    {
                        // Variable values are decoded with the template table's layout, since the
                        // record follows it.
                        varData = GetVariableColumnValues(ref objBinRead, ref objTemplateTable, ref i32DDHOff, ref n16VarOffset, ref sColCount);
                    }

                    // Save file pointer if end of variable column reached
                    if (sColCount <= 0)
                    {
                        // If there are no variable columns, the tagged section begins right where
                        // the empty offset array would begin. Otherwise it begins where reading
                        // the variable data stopped.
                        i32TaggedDataOff = i32DDHOff + n16VarOffset;
                        objBinRead.BaseStream.Position = i32TaggedDataOff;
                    }
                    else
                    {
                        // If not reached then simply take the current position as start of tagged data
                        i32TaggedDataOff = (int)objBinRead.BaseStream.Position;
                    }

                    // A tagged section exists only if it starts before the record's end.
                    if (i32TaggedDataOff < p_i16Size)
                    {
                        // Tagged values also use the template layout; entries that come after the
                        // ids stop rising are placed in ht.
                        taggedData = GetTaggedColumnValues(ref objBinRead, ref objTemplateTable, ref ht, ref p_i16Size);
                    }
                }

                #region "read all the columns into an array"
                string columnType = null;
                // Indexed by position in the sorted id list, not by column id.
                string[] finalData = new string[objTemplateTable.m_intColCnt];
                // Fixed values are read one after another from here. Every case below must consume
                // exactly the stored width of its type, or every later fixed column is misread.
                objBinRead.BaseStream.Seek(i64CurPos, SeekOrigin.Begin);

                // Next unused variable value. It advances only for text and binary-like columns
                // with ids of 128 or more.
                int varDataPos = 0;

                int j = 0;
                // Walks the columns in ascending id order, which is the order the fixed values are
                // stored in.
                for (; j < objTemplateTable.m_hshAllColumns.Count; ++j)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Every id in the sorted list must be present in the column map; a missing one
                    // gives a null column, and the record fails in the outer catch.
                    objEdbColumn = (EdbColumn)objTemplateTable.m_hshAllColumns[objTemplateTable.m_arlColIdx[j]];

                    columnType = objEdbColumn.m_strColType;

                    // Tagged values come from the map built earlier and are keyed by column id. A
                    // column missing from a record that does have tagged data gets the catalog
                    // default value.
                    if (objEdbColumn.m_blIsTagged)
                    {
                        if (taggedData == null)
                        {
                            // No tagged section, or mailbox mode, gives the literal text "Null".
                            finalData[j] = "Null";
                        }
                        else if (taggedData.Contains(objEdbColumn.m_i32ColOrder))
                        {
                            finalData[j] = taggedData[objEdbColumn.m_i32ColOrder].ToString();
                        }
                        else
                        {
                            finalData[j] = objEdbColumn.m_strDefualt;
                        }

                    }
                    else if (objEdbColumn.m_i32ColOrder >= 1 && objEdbColumn.m_i32ColOrder < 128 && objEdbColumn.m_i32ColOrder > bFixlen)
                    {
                        // Example: with bFixlen 5, a fixed column with id 7 takes its default and
                        // no bytes are read for it.
                        finalData[j] = objEdbColumn.m_strDefualt;
                    }
                    else
                    {
                        // Fixed-width values are read one after another from the start of the
                        // fixed data.
                        switch (columnType)
                        {
                            case "JET_coltypBit":
                                {
                                    // A bit column is one byte: zero gives "false", anything else
                                    // "true", both in lower case.
                                    byte bTemp = objBinRead.ReadByte();
                                    if (bTemp == 0)
                                    {
                                        finalData[j] = "false";
                                        break;
                                    }
                                    else
                                    {
                                        finalData[j] = "true";
                                        break;
                                    }
                                }

                            case "JET_coltypUnsignedByte":
                                {
                                    byte loByte = objBinRead.ReadByte();

                                    finalData[j] = loByte.ToString();
                                    break;
                                }

                            case "JET_coltypShort":
                                {
                                    Int16 loByte = objBinRead.ReadInt16();

                                    finalData[j] = loByte.ToString();
                                    break;
                                }

                            case "JET_coltypLong":
                                {
                                    Int32 iVal = objBinRead.ReadInt32();
                                    finalData[j] = iVal.ToString();
                                    break;
                                }

                            case "JET_coltypCurrency":
                                {
                                    // Currency is kept as the raw 64-bit integer, without scaling.
                                    long iVal = objBinRead.ReadInt64();
                                    finalData[j] = iVal.ToString();
                                    break;
                                }

                            case "JET_coltypIEEESingle":
                                {
                                    Single iVal = objBinRead.ReadSingle();
                                    finalData[j] = iVal.ToString();
                                    break;
                                }

                            case "JET_coltypIEEEDouble":
                                {
                                    Double iVal = objBinRead.ReadDouble();
                                    finalData[j] = iVal.ToString();
                                    break;
                                }

                            case "JET_coltypDateTime":
                                {
                                    // The 8 bytes are consumed before the conversion, so a failed
                                    // conversion leaves the value null while the next column still
                                    // starts in the right place.
                                    Int64 lVal = objBinRead.ReadInt64();
                                    try
                                    {
                                        DateTime objDateTime = DateTime.FromFileTime((long)lVal);
                                        finalData[j] = objDateTime.ToString();
                                    }
                                    catch (Exception ex) { }
                                    break;
                                }

                            case "JET_coltypUnsignedLong":
                                {
                                    UInt32 iVal = objBinRead.ReadUInt32();
                                    finalData[j] = iVal.ToString();
                                    break;
                                }

                            case "JET_coltypLongLong":
                                {
                                    long iVal = objBinRead.ReadInt64();
                                    finalData[j] = iVal.ToString();
                                    break;
                                }

                            case "JET_coltypGUID":
                                {
                                    // GUIDs take the length declared in the catalog, not a fixed
                                    // 16 bytes. Guid(byte[]) throws unless exactly 16 bytes are
                                    // supplied.
                                    byte[] btBytes = objBinRead.ReadBytes(objEdbColumn.m_i32Length);
                                    Guid iVal = new Guid(btBytes);
                                    finalData[j] = iVal.ToString();
                                    break;
                                }

                            case "JET_coltypUnsignedShort":
                                {
                                    UInt16 iVal = objBinRead.ReadUInt16();
                                    finalData[j] = (iVal).ToString();
                                    break;
                                }

                            case "JET_coltypBinary":
                            case "JET_coltypText":
                            case "JET_coltypLongBinary":
                            case "JET_coltypLongText":
                            case "JET_coltypSLV":
                                {
                                    // Ids below 128 are fixed-width. Binary-like types are read as
                                    // hex. Fixed text is skipped by its length and leaves no
                                    // value, so finalData stays null.
                                    if (objEdbColumn.m_i32ColOrder < 128)
                                    {
                                        if (objEdbColumn.m_strColType == "JET_coltypLongBinary" ||
                                            objEdbColumn.m_strColType == "JET_coltypBinary" ||
                                            objEdbColumn.m_strColType == "JET_coltypSLV")
                                        {
                                            byte[] tempByte = objBinRead.ReadBytes(objEdbColumn.m_i32Length);
                                            // Upper-case hex without separators, for example bytes
                                            // 0A 1B give "0A1B".
                                            finalData[j] = System.BitConverter.ToString(tempByte).Replace("-", "");
                                        }
                                        else
                                        {
                                            objBinRead.BaseStream.Position = objBinRead.BaseStream.Position + objEdbColumn.m_i32Length;
                                        }
                                    }
                                    else if (varDataPos < sColCount)
                                    {
                                        // Variable values are paired with variable text and binary
                                        // columns strictly in ascending id order.
                                        finalData[j] = varData[varDataPos];
                                        varDataPos++;
                                    }
                                    else
                                    {
                                        // When there are more such columns than variable values,
                                        // the extra columns get "Null".
                                        finalData[j] = "Null";
                                    }

                                    break;
                                }
                        }
                    }

                    // Only the first column seen with a given name is stored. Later columns with
                    // the same name are dropped here.
                    if (!hshcolumnValues.ContainsKey(objEdbColumn.m_strColName))
                    {
                        ArrayList lstColumnData = new ArrayList();

                        // A long binary value is stored in the tagged map as a byte[]. Its
                        // ToString gives "System.Byte[]", so in that case the array itself is
                        // stored instead of the text.
                        if (finalData[j] != null && finalData[j].ToString().ToUpper() == "SYSTEM.BYTE[]")
                            lstColumnData.Add(taggedData[objEdbColumn.m_i32ColOrder]);
                        else
                            lstColumnData.Add(finalData[j]);

                        hshcolumnValues.Add(objEdbColumn.m_strColName, lstColumnData);
                    }

                }

                // For derived tables, each column's own value is added as a second entry in the
                // list for that name. Callers therefore find the template value at [0] and the
                // table's own value after it.
                if (objTable.m_strTemplateTabName != null)
                {
                    // Only derived tables run this pass, and only they have ht.
                    string tempData = "";
                    strCatalog += ",";
                    for (j = 0; j < objTable.m_hshAllColumns.Count; ++j)
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        // The table's own columns are walked in ascending id order through its own
                        // sorted id list.
                        objEdbColumn = (EdbColumn)objTable.m_hshAllColumns[objTable.m_arlColIdx[j]];
                        // ht is keyed by column id, the same way GetTaggedColumnValues fills it.
                        if (ht.ContainsKey(objEdbColumn.m_i32ColOrder))
                        {
                            tempData = ht[objEdbColumn.m_i32ColOrder].ToString();
                        }
                        else
                            tempData = objEdbColumn.m_strDefualt;

                        strCatalog += tempData;

                        if (hshcolumnValues.ContainsKey(objEdbColumn.m_strColName))
                        {
                            ArrayList arlColumnData = hshcolumnValues[objEdbColumn.m_strColName];
                            // Example: for a column named A in both layouts, the template pass
                            // stored one value and this pass appends the table's own, so the list
                            // for A holds two entries.
                            arlColumnData.Add(tempData);
                            hshcolumnValues[objEdbColumn.m_strColName] = arlColumnData;
                        }
                        else
                        {
                            // A name that only the derived table has gets a list holding just its
                            // own value.
                            ArrayList arlColumnData = new ArrayList();
                            arlColumnData.Add(tempData);
                            hshcolumnValues.Add(objEdbColumn.m_strColName, arlColumnData);
                        }

                        if (j != objTable.m_arlColumns.Count - 1)
                        {
                            strCatalog += ",";
                        }
                    }
                }
                #endregion
                // Saves where the record was found, so getMessageFromOffset can decode it again
                // later without scanning.
                EdbEngine.EdbMessageOffset edbMessageOffset = new EdbEngine.EdbMessageOffset(p_pgNo, p_intRecOffset, p_i16TagFlg, p_i16Size, p_strType, m_strTableName);
                // Routing happens once for each decoded record.
                CreatePublicObject(ref objTable, ref hshcolumnValues, ref p_strType, edbMessageOffset);
                // True means the record was decoded and handed on; the routing outcome does not
                // change it.
                bReturn = true;
            }
            catch (EdbException objEdb)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(objEdb.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(objEdb.StackTrace.ToString());
            }
            catch (Exception exExcp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exExcp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exExcp.StackTrace);
            }
            finally
            {
                btData = null;
                if (objStream != null)
                {
                    objStream.Close();
                    objStream = null;
                }
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                if (objResStream != null)
                {
                    objResStream.Close();
                    objResStream = null;
                }
                if (objResBinRead != null)
                {
                    objResBinRead.Close();
                    objResBinRead = null;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Function to Get the Tagged Columns values from the bytes read
        /// </summary>
        /// <param name="p_objBinRead">BinaryReader stream with offset set to start of tagged column value</param>
        /// <param name="p_objTable">Refernce to the Table with All Column Information</param>
        /// <param name="p_hshOrgTable">Hashtable where column value results would be stored</param>
        /// <param name="p_i16Size">Size of the record</param>
        /// <returns>Hashtable containing the read values as strings</returns>
        private Hashtable GetTaggedColumnValues(ref BinaryReader p_objBinRead, ref EdbTable p_objTable, ref Hashtable p_hshOrgTable, ref Int16 p_i16Size)
        {
            // The tagged section starts with an array of 4-byte entries, each holding a column id
            // and a data offset, followed by the data. Values are returned keyed by column id.
            // Once the ids stop rising, values go into p_hshOrgTable instead.
            Hashtable htTemp = null;
            UInt16 loByte = 0;

            EdbTaggedColumn[] objTaggedColumn = null;
            int i32DDHOff = 0;

            try
            {
                // Start of the tagged section within the record; the last value's length is
                // measured from here.
                i32DDHOff = (int)p_objBinRead.BaseStream.Position;
                p_objBinRead.ReadUInt16();			// tag flag + reserved
                // The first entry's offset is also the size of the entry array. Dividing it by 4
                // gives the number of entries. Example: 0x0010 means 4 tagged columns.
                loByte = p_objBinRead.ReadUInt16();			// tagged arrea offset

                htTemp = new Hashtable();

                loByte &= 0x3FFF;	// Setting off value flag to 0

                int loByte1 = (int)(loByte / 4);

                // Steps back 4 bytes so the loop below reads the first entry again in full.
                p_objBinRead.BaseStream.Seek(p_objBinRead.BaseStream.Position - 4, SeekOrigin.Begin);

                // One slot per header entry; the loop below fills them in order.
                objTaggedColumn = new EdbTaggedColumn[loByte1];

                //Entry for one column = 4 bytes U2 column tag ID,U2  field type
                for (int i = 0; i < loByte1; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    objTaggedColumn[i] = new EdbTaggedColumn();

                    objTaggedColumn[i].m_ui16TagID = p_objBinRead.ReadUInt16();
                    objTaggedColumn[i].m_ui16Offset = p_objBinRead.ReadUInt16();

                    // Tagged offset not-null flag 0x4000
                    if ((UInt16)(objTaggedColumn[i].m_ui16Offset & 0x4000) == 0x4000)
                    {
                        // 0x4000 marks a value that begins with a flag byte.
                        objTaggedColumn[i].m_blTagFlgPresent = true;
                    }

                    //Mask to erase tag Flat value
                    if (m_appVariables.m_intPageSize != EdbEngine.PageSize.INTPAGESIZE_16K && m_appVariables.m_intPageSize != EdbEngine.PageSize.INTPAGESIZE_32K)
                    {
                        // On 4K and 8K pages the two top bits are masked off. On 16K and 32K pages
                        // the offset is kept as read, so a set 0x4000 bit stays part of it.
                        objTaggedColumn[i].m_ui16Offset = (ushort)(objTaggedColumn[i].m_ui16Offset & 16383);
                    }
                }

                // Currently we are pointing to the start of tagged data

                int columnLength = 0;
                string stringColData = "";
                byte[] columnData = null;
                ushort columnMaxId = 0;
                // Once any id is lower than the highest seen so far, this stays true for every
                // later entry. Example: ids 256, 260, 258, 300 set it at 258, and both 258 and 300
                // then go to p_hshOrgTable instead of the returned table.
                bool blSmallerValueDetected = false;

                for (int i = 0; i < loByte1; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Get the max colmun ID so far
                    if (objTaggedColumn[i].m_ui16TagID > columnMaxId)
                        columnMaxId = objTaggedColumn[i].m_ui16TagID;
                    else if (objTaggedColumn[i].m_ui16TagID < columnMaxId)
                        blSmallerValueDetected = true;

                    // Get the length of the data to be read 
                    if (i != loByte1 - 1)
                    {
                        //by subtracting the offsets we can get the length of the current Tag data
                        columnLength = objTaggedColumn[i + 1].m_ui16Offset - objTaggedColumn[i].m_ui16Offset;
                    }
                    else
                    {
                        //By subtracting the length of size with the data size we get the exact 
                        //length of the data we need to read
                        columnLength = p_i16Size - (i32DDHOff + objTaggedColumn[i].m_ui16Offset);
                    }

                    // Read the column data only from table
                    if (columnLength < 0)
                    {
                        columnLength = (int)(p_objBinRead.BaseStream.Length - p_objBinRead.BaseStream.Position);
                    }

                    // Lengths come from offset differences: offsets 8, 12 and 20 give 4 and 8
                    // bytes for the first two entries. The last entry takes the rest of the
                    // record, for example section start 100, offset 20 and record size 150 give 30
                    // bytes.
                    columnData = p_objBinRead.ReadBytes(columnLength);

                    // If the read columns are present in the table result set saved 
                    // in m_arlColIdx. Then change the initial null value to string result 
                    if (p_objTable.m_hshTaggedColumns.ContainsKey((int)objTaggedColumn[i].m_ui16TagID))
                    {
                        // Tagged columns are looked up in the table passed in, which is the
                        // template for derived tables.
                        EdbColumn tempCol = (EdbColumn)p_objTable.m_hshTaggedColumns[(int)objTaggedColumn[i].m_ui16TagID];

                        // On 32K pages the first data byte is always taken as the value flag. Bit
                        // 2 is passed on as the compressed or Unicode hint, and bit 4 means the
                        // rest is a long-value key. The flag is also kept in m_iColumnFlagId,
                        // which GetColumnValue reads later.
                        if (objTaggedColumn[i].m_blTagFlgPresent || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K)
                        {
                            // The flag byte is kept, and then removed from the value before
                            // decoding.
                            objTaggedColumn[i].m_intTagFlagId = columnData[0];
                            byte[] tempColumndata = new byte[columnData.Length - 1];
                            System.Array.Copy(columnData, 1, tempColumndata, 0, columnData.Length - 1);
                            bool blUnicode = false;
                            m_iColumnFlagId = objTaggedColumn[i].m_intTagFlagId;

                            if ((objTaggedColumn[i].m_intTagFlagId & 2) == 2)
                            {
                                blUnicode = true;
                            }

                            if ((objTaggedColumn[i].m_intTagFlagId & 4) == 4)
                            {
                                // Only the first 4 bytes after the flag are used as the long-value
                                // id. It becomes the upper half of the long-value tree key.
                                UInt64 iLongPgKey = System.BitConverter.ToUInt32(tempColumndata, 0);

                                if (tempCol.m_strColType == "JET_coltypLongBinary" || tempCol.m_strColType == "JET_coltypBinary")
                                {
                                    stringColData = "";
                                    byte[] btLongData = GatherLongValueDataArray(iLongPgKey, tempCol.m_strColType, blUnicode, tempCol.m_strColName);
                                    // Binary long values are stored as byte[], and stringColData
                                    // stays empty. The string branch below is therefore skipped
                                    // for them.
                                    htTemp.Add((int)objTaggedColumn[i].m_ui16TagID, btLongData);

                                }
                                else
                                {
                                    // Text long values come back as one string built from all
                                    // chunks.
                                    stringColData = GatherLongValueData(iLongPgKey, tempCol.m_strColType, blUnicode, tempCol.m_strColName);
                                }

                                // An empty text result stores nothing, so the column later takes
                                // its catalog default.
                                if (stringColData != "")
                                {
                                    try
                                    {
                                        if (blSmallerValueDetected)
                                        {
                                            try
                                            {
                                                // The type comes from this instance's own column
                                                // map, which for a derived table holds its own
                                                // columns, not the template's.
                                                EdbColumn tempCol1 = (EdbColumn)m_hshAllColumns[(int)objTaggedColumn[i].m_ui16TagID];
                                                p_hshOrgTable.Add((int)objTaggedColumn[i].m_ui16TagID, GetColumnValue(tempColumndata, tempCol1.m_strColType, blUnicode));
                                            }
                                            catch (Exception ex)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                                            }
                                        }
                                        else
                                            htTemp.Add((int)objTaggedColumn[i].m_ui16TagID, stringColData);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A duplicate id is detected by matching the English text
                                        // of the exception message. Under another UI language this
                                        // branch is not taken.
                                        if (ex.Message.Contains("Item has already been added"))
                                        {
                                            if (p_objTable.m_hshAllColumns.ContainsKey((int)objTaggedColumn[i].m_ui16TagID))
                                            {
                                                try
                                                {
                                                    EdbColumn tempCol1 = (EdbColumn)m_hshAllColumns[(int)objTaggedColumn[i].m_ui16TagID];
                                                    p_hshOrgTable.Add((int)objTaggedColumn[i].m_ui16TagID, GetColumnValue(tempColumndata, tempCol1.m_strColType, blUnicode));
                                                }
                                                catch (Exception exc)
                                                {
                                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exc.Message);
                                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exc.StackTrace);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    // In 2010 databases column MS8003 is decoded by
                                    // getExchange2010Categories instead of the general type
                                    // switch.
                                    if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2010 && tempCol.m_strColName.ToUpper() == "MS8003")
                                    {
                                        stringColData = getExchange2010Categories(tempColumndata);
                                    }
                                    else
                                    {
                                        // Tagged values that are not long values are decoded from
                                        // the bytes after the flag.
                                        stringColData = GetColumnValue(tempColumndata, tempCol.m_strColType, blUnicode);
                                    }

                                    if (blSmallerValueDetected)
                                    {
                                        try
                                        {
                                            EdbColumn tempCol1 = (EdbColumn)m_hshAllColumns[(int)objTaggedColumn[i].m_ui16TagID];
                                            p_hshOrgTable.Add((int)objTaggedColumn[i].m_ui16TagID, GetColumnValue(tempColumndata, tempCol1.m_strColType, blUnicode));
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                                        }

                                    }
                                    else
                                        htTemp.Add((int)objTaggedColumn[i].m_ui16TagID, stringColData);
                                }
                                catch (Exception ex)
                                {
                                    if (ex.Message.Contains("Item has already been added"))
                                    {
                                        if (m_hshAllColumns.ContainsKey((int)objTaggedColumn[i].m_ui16TagID))
                                        {
                                            try
                                            {
                                                EdbColumn tempCol1 = (EdbColumn)m_hshAllColumns[(int)objTaggedColumn[i].m_ui16TagID];
                                                p_hshOrgTable.Add((int)objTaggedColumn[i].m_ui16TagID, GetColumnValue(tempColumndata, tempCol1.m_strColType, blUnicode));
                                            }
                                            catch (Exception exc)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(exc.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(exc.StackTrace);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // Values without a flag byte are decoded as they are, with no
                                // compression hint.
                                stringColData = GetColumnValue(columnData, tempCol.m_strColType, false);
                                if (blSmallerValueDetected)
                                {
                                    try
                                    {
                                        EdbColumn tempCol1 = (EdbColumn)m_hshAllColumns[(int)objTaggedColumn[i].m_ui16TagID];
                                        p_hshOrgTable.Add((int)objTaggedColumn[i].m_ui16TagID, GetColumnValue(columnData, tempCol1.m_strColType, false));
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                                    }
                                }
                                else
                                    htTemp.Add((int)objTaggedColumn[i].m_ui16TagID, stringColData);
                            }
                            catch (Exception ex)
                            {
                                if (ex.Message.Contains("Item has already been added"))
                                {
                                    if (m_hshAllColumns.ContainsKey((int)objTaggedColumn[i].m_ui16TagID))
                                    {
                                        try
                                        {
                                            EdbColumn tempCol1 = (EdbColumn)m_hshAllColumns[(int)objTaggedColumn[i].m_ui16TagID];
                                            p_hshOrgTable.Add((int)objTaggedColumn[i].m_ui16TagID, GetColumnValue(columnData, tempCol1.m_strColType, false));

                                        }
                                        catch (Exception exc)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exc.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exc.StackTrace);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the header or entry loops ends decoding; values stored before it
                // are kept and returned.
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            // Null only when the two header words cannot be read; GetTableRecord then writes
            // "Null" for every tagged column.
            return htTemp;
        }

        /// <summary>
        /// Function to get the categories
        /// </summary>
        /// <param name="p_btColVal"></param>
        /// <returns></returns>
        private string getExchange2010Categories(byte[] p_btColVal)
        {
            try
            {
                byte[] btRecs = null;
                MemoryStream objMemoryStream = new MemoryStream(p_btColVal);
                BinaryReader objBinaryReader = new BinaryReader(objMemoryStream);

                // Skips 2 bytes, then reads the offset at which the text starts. Everything from
                // that offset to the end is decoded as one string.
                objBinaryReader.BaseStream.Position = objBinaryReader.BaseStream.Position + 2;
                // Offset of the text within the value, counted from its first byte.
                UInt16 u16Off = objBinaryReader.ReadUInt16();
                objBinaryReader.BaseStream.Position = u16Off;

                // An offset at or past the end leaves btRecs null, so an empty string is returned.
                if (objBinaryReader.BaseStream.Length - objBinaryReader.BaseStream.Position > 0)
                {
                    btRecs = objBinaryReader.ReadBytes((int)(objBinaryReader.BaseStream.Length - objBinaryReader.BaseStream.Position));

                }
                objBinaryReader.Close();
                if (btRecs != null)
                {
                    // The encoding is chosen by the helper's IsUnicode test, not by the column
                    // type.
                    if (m_appVariables.m_objHelper.IsUnicode(ref btRecs))
                    {
                        Encoding unicodeEncoding = new UnicodeEncoding();
                        return unicodeEncoding.GetString(btRecs);
                    }
                    else
                    {
                        Encoding asciiEncoding = new ASCIIEncoding();
                        return asciiEncoding.GetString(btRecs);
                    }
                }
                else
                    return string.Empty;
            }

            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return string.Empty;
        }
                

        /// <summary>
        /// Function to get the Variable Length Data Columns
        /// </summary>
        /// <param name="p_objBinRead">Reader Stream Object</param>
        /// <param name="p_objTable">EdbTable object</param>
        /// <param name="p_i32DDHOff">Page Occupancy</param>
        /// <param name="p_i16VarOff">Variable Offset</param>
        /// <param name="p_i16NoOfVarCols">No of Variable Columns</param>
        /// <returns></returns>
        private string[] GetVariableColumnValues(ref BinaryReader p_objBinRead, ref EdbTable p_objTable, ref int p_i32DDHOff, ref UInt16 p_i16VarOff, ref UInt16 p_i16NoOfVarCols)
        {
            string[] vardata = null;
            UInt16[] collen = null;

            try
            {
                // Both arrays are sized by the count derived from the record's last variable id.
                vardata = new string[p_i16NoOfVarCols];
                collen = new UInt16[p_i16NoOfVarCols];

                // The offsets are measured from the end of the key (DDH offset), not from the
                // reader's current position.
                p_objBinRead.BaseStream.Seek(p_i32DDHOff + p_i16VarOff, SeekOrigin.Begin);
                UInt16 p_i16Val = 0;
                UInt16 p_ui16KeepVal = 0;
                //Calculate collen
                for (int i = 0; i < p_i16NoOfVarCols; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // Reading continues from the array start set by the seek above.
                    p_i16Val = p_objBinRead.ReadUInt16();
                    // The array holds cumulative end offsets; 0x8000 marks null with length 0.
                    // Example: 4, 0x8004, 10 give lengths 4, 0, 6.
                    if ((UInt16)(p_i16Val & 32768) != 32768)
                    {
                        if (i != 0)
                        {
                            collen[i] = (UInt16)(p_i16Val - p_ui16KeepVal);
                        }
                        else
                        {
                            collen[i] = p_i16Val;
                        }
                        p_ui16KeepVal = p_i16Val;

                    }
                }
                Encoding unicodeEncoding = new UnicodeEncoding();
                //Store in vardata
                for (int i = 0; i < p_i16NoOfVarCols; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                        break;

                    // The i-th variable slot maps to the i-th lowest variable column id. This
                    // needs m_arlVarColIdx to be sorted.
                    EdbColumn objEdbColumn = (EdbColumn)p_objTable.m_hshVarColumns[p_objTable.m_arlVarColIdx[i]];

                    // Text is decoded as UTF-16.
                    if (objEdbColumn.m_strColType == "JET_coltypText")
                    {
                        byte[] btTemp = p_objBinRead.ReadBytes(collen[i]);
                        vardata[i] = unicodeEncoding.GetString(btTemp);
                    }
                    else if (objEdbColumn.m_strColType == "JET_coltypBinary")
                    {
                        byte[] btTemp = p_objBinRead.ReadBytes(collen[i]);
                        // Hex with separators removed, for example bytes 0A 1B give "0A1B".
                        vardata[i] = BitConverter.ToString(btTemp);
                        vardata[i] = vardata[i].Replace("-", "");
                    }
                    else if (objEdbColumn.m_strColType == "JET_coltypLongBinary" ||
                        objEdbColumn.m_strColType == "JET_coltypLongText" ||
                        objEdbColumn.m_strColType == "JET_coltypSLV")
                    {
                        // Long types stored inline are not decoded. A marker string takes their
                        // place, and no bytes are consumed for them.
                        vardata[i] = objEdbColumn.m_strColType + " datain Variable length section";
                    }
                    else
                    {
                        // No bytes are read for this slot either; only Text and Binary slots move
                        // the reader forward.
                        vardata[i] = "Unknown";
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // After an error the slots not yet filled stay null, and the partial array is still
            // returned.
            return vardata;
        }

        /// <summary>
        /// Function to Get the Column value based on column type, byte array and unicode flag
        /// </summary>
        /// <param name="p_btColVal">Column Value as byte array</param>
        /// <param name="f_strType">Column Data Type</param>
        /// <param name="f_blIsCompressed">True if Compressed column value</param>
        /// <returns>Column value as string</returns>
        private string GetColumnValue(byte[] p_btColVal, string f_strType, bool f_blIsCompressed)
        {
            #region "Byte column value "
            // Every case returns text. Binary results are upper-case hex without dashes, and
            // unknown types give "Empty".
            switch (f_strType)
            {
                #region "Bit (Boolean)"
                // There is no try block here, so a value too short for its type, or a GUID that is
                // not 16 bytes, throws to the caller, whose catch decides what is kept.
                // BitConverter.ToBoolean gives "True" or "False", capitalised, unlike the
                // fixed-column path.
                case "JET_coltypBit":
                    {
                        return BitConverter.ToBoolean(p_btColVal, 0).ToString();
                    }
                #endregion

                #region "Unsigned Byte"
                case "JET_coltypUnsignedByte":
                    {
                        byte bVal = p_btColVal[0];
                        return bVal.ToString();
                    }
                #endregion

                #region "Short (Int16)"
                case "JET_coltypShort":
                    {
                        return BitConverter.ToInt16(p_btColVal, 0).ToString();
                    }
                #endregion

                #region "Long (Int32)"
                case "JET_coltypLong":
                    {
                        int iVal = BitConverter.ToInt32(p_btColVal, 0);
                        return iVal.ToString();
                    }
                #endregion

                #region "Currency"
                case "JET_coltypCurrency":
                    {
                        // Raw 64-bit integer, not scaled, as in the fixed-column path.
                        long lVal = BitConverter.ToInt64(p_btColVal, 0);
                        return lVal.ToString();
                    }
                #endregion

                #region "IEEE Single"
                case "JET_coltypIEEESingle":
                    {
                        float fVal = BitConverter.ToSingle(p_btColVal, 0);
                        return fVal.ToString();
                    }
                #endregion

                #region "IEEE Double"
                case "JET_coltypIEEEDouble":
                    {
                        double dVal = BitConverter.ToDouble(p_btColVal, 0);
                        return dVal.ToString();
                    }
                #endregion

                #region "Date Time"
                case "JET_coltypDateTime":
                    {
                        long dVal = BitConverter.ToInt64(p_btColVal, 0);
                        // FromFileTime gives local time, and ToString formats it with the current
                        // culture.
                        DateTime objDateVal = DateTime.FromFileTime(dVal);
                        return objDateVal.ToString();
                    }
                #endregion

                #region "Unsigned Long"
                case "JET_coltypUnsignedLong":
                    {
                        UInt32 iVal = BitConverter.ToUInt32(p_btColVal, 0);
                        return iVal.ToString();
                    }
                #endregion

                #region "Long Long"
                case "JET_coltypLongLong":
                    {
                        long iVal = BitConverter.ToInt64(p_btColVal, 0);
                        return iVal.ToString();
                    }
                #endregion

                #region "GUID"
                case "JET_coltypGUID":
                    {
                        Guid objGuid = new Guid(p_btColVal);
                        return objGuid.ToString();
                    }
                #endregion

                #region "Unsigned Short"
                case "JET_coltypUnsignedShort":
                    {
                        uint iVal = BitConverter.ToUInt16(p_btColVal, 0);
                        return iVal.ToString();
                    }
                #endregion

                #region "Compressed"
                #region "Binary"
                case "JET_coltypBinary":
                    {
                        if (f_blIsCompressed)
                        {
                            // A first byte of 0x18 selects DecompressWin2k3. Any other first byte
                            // is run through AsciiDeCompressionAlgorithm and then hex-encoded.
                            if (p_btColVal[0] == 0x18)
                            {
                                //Exchange 2010 Text Column Long compression
                                byte[] btDecompressBytes;
                                m_appVariables.m_objHelper.DecompressWin2k3(ref p_btColVal, out btDecompressBytes);
                                return System.BitConverter.ToString(btDecompressBytes).Replace("-", "");
                            }
                            else
                            {
                                string textString = m_appVariables.m_objHelper.AsciiDeCompressionAlgorithm(ref p_btColVal);
                                // Re-encoding as ASCII turns any character above 0x7F into '?'
                                // before the hex step.
                                byte[] tempBytes = (new ASCIIEncoding()).GetBytes(textString);

                                return System.BitConverter.ToString(tempBytes).Replace("-", "");
                            }
                        }
                        else
                        {
                            // Uncompressed binary becomes plain hex.
                            return System.BitConverter.ToString(p_btColVal).Replace("-", "");
                        }
                    }
                #endregion

                #region "Text (Unicode / ASCII with Flag)"
                case "JET_coltypText":
                    {
                        // Compressed text is returned straight from the ASCII routine, with no
                        // Unicode test.
                        if (f_blIsCompressed)
                        {
                            // Text Column long compression
                            return m_appVariables.m_objHelper.AsciiDeCompressionAlgorithm(ref p_btColVal);
                        }
                        else
                        {
                            // With VerifyUnicode off, uncompressed text is always decoded as
                            // UTF-16.
                            if (m_appVariables.VerifyUnicode)
                            {
                                // With VerifyUnicode on, the helper's test picks UTF-16 or ASCII.
                                if (m_appVariables.m_objHelper.IsUnicode(ref p_btColVal))
                                {
                                    Encoding unicodeEncoding = new UnicodeEncoding();
                                    return unicodeEncoding.GetString(p_btColVal);
                                }
                                else
                                {
                                    Encoding asciiEncoding = new ASCIIEncoding();
                                    return asciiEncoding.GetString(p_btColVal);
                                }
                            }
                            else
                            {
                                Encoding unicodeEncoding = new UnicodeEncoding();
                                return unicodeEncoding.GetString(p_btColVal);
                            }
                        }
                    }
                #endregion

                #region "Long Binary (Unicode)"
                case "JET_coltypLongBinary":
                    {
                        if (f_blIsCompressed)
                        {
                            // The same 0x18 rule as the Binary case chooses the decompression
                            // routine.
                            if (p_btColVal[0] == 0x18)
                            {
                                //Exchange 2010 Text Column Long compression
                                byte[] btDecompressBytes;
                                m_appVariables.m_objHelper.DecompressWin2k3(ref p_btColVal, out btDecompressBytes);
                                return System.BitConverter.ToString(btDecompressBytes).Replace("-", "");
                            }
                            else
                            {
                                string textString = m_appVariables.m_objHelper.AsciiDeCompressionAlgorithm(ref p_btColVal);
                                byte[] tempBytes = (new ASCIIEncoding()).GetBytes(textString);

                                return System.BitConverter.ToString(tempBytes).Replace("-", "");
                            }
                        }
                        else
                        {
                            // Long Value Decryption Algorithm
                            byte[] tempBytes = null;
                            Int16 i16Len = 0;
                            try
                            {
                                // Reads an Int16 at offset 1. It is used below as an upper bound
                                // on the array length, and stays 0 if the array is shorter than 3
                                // bytes.
                                i16Len = BitConverter.ToInt16(p_btColVal, 1);
                            }
                            catch { }

                            // Decompression here also depends on m_iColumnFlagId, which holds the
                            // flag of the last tagged value read. Results can therefore vary with
                            // the order in which values are read.
                            if (m_iColumnFlagId == 5 && p_btColVal[0] == 0x18 && p_btColVal.Length <= i16Len)
                            {
                                // If the helper reports failure, the raw bytes are hex-encoded
                                // instead.
                                if (m_appVariables.m_objHelper.DecompressWin2k3(ref p_btColVal, out tempBytes))
                                {
                                    return System.BitConverter.ToString(tempBytes).Replace("-", "");
                                }
                                else
                                {
                                    return System.BitConverter.ToString(p_btColVal).Replace("-", "");
                                }

                            }
                            else
                            {
                                return System.BitConverter.ToString(p_btColVal).Replace("-", "");
                            }
                        }
                    }
                #endregion

                #region "Long Text (Unicode long string)"
                case "JET_coltypLongText":
                    {
                        if (f_blIsCompressed)
                        {
                            // Here 0x18 selects DecompressWin2k3 and the output is read as UTF-16.
                            // Any other first byte goes through the ASCII routine and an IsUnicode
                            // check on the UTF-8 bytes.
                            if (p_btColVal[0] != 0x18)
                            {
                                string textString = m_appVariables.m_objHelper.AsciiDeCompressionAlgorithm(ref p_btColVal);

                                byte[] tempBytes = System.Text.Encoding.UTF8.GetBytes(textString);
                                if ((m_appVariables.m_objHelper.IsUnicode(ref tempBytes)))
                                {
                                    Encoding tempCoding = new UnicodeEncoding();
                                    return tempCoding.GetString(tempBytes);
                                }
                                else
                                {
                                    Encoding tempCoding = new ASCIIEncoding();
                                    return tempCoding.GetString(tempBytes);
                                }

                            }
                            else
                            {
                                //Assuming 2013 is in Unicode format
                                EdbEngine.ObjectHolder.m_objLogFile.Info("Assuming Unicode Text DecompressWin2k3");
                                byte[] btTempData;
                                m_appVariables.m_objHelper.DecompressWin2k3(ref p_btColVal, out btTempData);
                                // The decompressed bytes are always read as UTF-16 here.
                                return System.Text.Encoding.Unicode.GetString(btTempData);
                            }
                        }
                        else
                        {
                            // Long Values comes here
                            if (m_appVariables.VerifyUnicode)
                            {
                                if (m_appVariables.m_objHelper.IsUnicode(ref p_btColVal))
                                {
                                    Encoding unicodeEncoding = new UnicodeEncoding();
                                    return unicodeEncoding.GetString(p_btColVal);
                                }
                                else
                                {
                                    Encoding asciiEncoding = new ASCIIEncoding();
                                    return asciiEncoding.GetString(p_btColVal);
                                }
                            }
                            else
                            {
                                Encoding unicodeEncoding = new UnicodeEncoding();
                                return unicodeEncoding.GetString(p_btColVal);
                            }
                        }
                    }
                #endregion

                #region "SLV - Not found in the Popular exchange Dataset"
                case "JET_coltypSLV":
                    {
                        // SLV values are plain hex; the compressed flag does not affect them.
                        return System.BitConverter.ToString(p_btColVal).Replace("-", "");
                    }
                #endregion
                #endregion

                default:
                    {
                        // Also reached for the empty type name that GetDatatype gives to unknown
                        // ids.
                        return "Empty";
                    }
            }
            #endregion
        }


        /// <summary>
        /// Function to get the Column Value from Long Page Tree
        /// </summary>
        /// <param name="p_i64PageKey">Page Tree Key</param>
        /// <param name="p_strColType">Column Type e.g. JET_coltypLongText</param>
        /// <param name="f_blIsCompressed">Compressed Column</param>
        /// <param name="p_strColName">Column Name</param>
        /// <returns></returns>
        public string GatherLongValueData(UInt64 p_i64PageKey, string p_strColType, bool f_blIsCompressed, string p_strColName)
        {
            UInt64 iPageKey = 0;
            int iLongValSize = 0;

            // Chunks are appended in key order.
            StringBuilder sbData = new StringBuilder();

            iPageKey = p_i64PageKey;

            // The first chunk's key is the 32-bit id in the upper half with offset 0. Example: id
            // 0x1A gives "0000001A00000000".
            string strPageKey = p_i64PageKey.ToString("X8");
            strPageKey = strPageKey.PadRight(16, '0');

            // One tree object serves every chunk search of this value.
            B_PlusTree objTreeTmp = new B_PlusTree(m_appVariables);
            // A result of 0 skips the loop, and an empty string is returned.
            int i32LongLeafPg = objTreeTmp.SearchLeafPage(m_i32LongValueRoot, ref strPageKey);
            while (i32LongLeafPg != 0)
            {
                try
                {
                    string strData = "";
                    int p_intLongValSize = 0;
                    // Scanning the found leaf fills the chunk's size and text; false means the key
                    // was not found on that leaf.
                    if (!GetLongLeafPageRecGivenIdxKey(i32LongLeafPg, ref strPageKey, ref objTreeTmp, ref p_strColType, ref f_blIsCompressed, p_strColName, out p_intLongValSize, out strData))
                    {
                        p_intLongValSize = 0;
                        strData = "";
                    }
                    // A chunk of size 0, or no leaf found, ends the value. Failed reads are turned
                    // into size 0, so they also stop the loop.
                    if (p_intLongValSize == 0)
                        break;
                    // Running size in bytes, which becomes the offset part of the next key.
                    // Example: an uncompressed text chunk of 8192 stored bytes for id 0x1A makes
                    // the next key 0x0000001A00002000.
                    iLongValSize += p_intLongValSize;

                    if (!string.IsNullOrEmpty(strData))
                    {
                        sbData.Append(strData);
                    }
                    iPageKey = 0;
                    // Each following chunk is keyed by the id in the upper 32 bits and the total
                    // size so far in the lower 32. Example: after 100 bytes of id 0x1A the key is
                    // 0x0000001A00000064.
                    iPageKey = p_i64PageKey << 32;
                    iPageKey = iPageKey | (UInt64)iLongValSize;
                    strPageKey = iPageKey.ToString("X16");
                    // Each chunk needs its own tree search, since it may sit on another leaf.
                    i32LongLeafPg = objTreeTmp.SearchLeafPage(m_i32LongValueRoot, ref strPageKey);
                }
                catch (Exception exp)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
                    break;
                }
            }
            return sbData.ToString();
        }
        /// <summary>
        /// Byte version of GatherLongValueData. Chunks are collected as arrays and joined at the
        /// end. Leaves are found by one tree search, after which the code moves to the next page
        /// when a key is missing.
        /// </summary>
        public byte[] GatherLongValueDataArray(UInt64 p_i64PageKey, string p_strColType, bool f_blIsCompressed, string p_strColName)
        {
            UInt64 iPageKey = 0;
            // Chunks are kept as separate arrays until the end and then copied into one.
            ArrayList arlresults = new ArrayList();
            int iLongValSize = 0;

            byte[] btResults = null;

            iPageKey = p_i64PageKey;

            string strPageKey = p_i64PageKey.ToString("X8");
            strPageKey = strPageKey.PadRight(16, '0');

            B_PlusTree objTreeTmp = new B_PlusTree(m_appVariables);
            // Only this first search goes through the tree; later chunks are looked for on the
            // current leaf and then on its next page.
            int i32LongLeafPg = objTreeTmp.SearchLeafPage(m_i32LongValueRoot, ref strPageKey);
            EdbPage objEdbPage = new EdbPage();
            // Number of the page held in objEdbPage; 0 means none has been loaded yet.
            int iLastLeafPg = 0;
            while (i32LongLeafPg != 0)
            {
                try
                {
                    // The page is loaded again only when the leaf number changes, so chunks that
                    // share a leaf reuse one page instance.
                    if (iLastLeafPg != i32LongLeafPg)
                    {
                        objEdbPage = m_appVariables.m_objHelper.GetEdbPageInstance(i32LongLeafPg, m_appVariables);
                    }

                    iLastLeafPg = i32LongLeafPg;
                    string strData = "";
                    int p_intLongValSize = 0;
                    if (!GetLongLeafPageRecGivenIdxKey(ref objEdbPage, i32LongLeafPg, ref strPageKey, ref objTreeTmp, ref p_strColType, ref f_blIsCompressed, p_strColName, out p_intLongValSize, out strData, out btResults))
                    {
                        p_intLongValSize = 0;
                        strData = "";

                        // If the key is not on the current leaf, the next page in the page
                        // header's chain is tried once before the value is treated as ended.
                        i32LongLeafPg = objEdbPage.m_pgHead.NextPageNumber;
                        objEdbPage = m_appVariables.m_objHelper.GetEdbPageInstance(i32LongLeafPg, m_appVariables);
                        if (!GetLongLeafPageRecGivenIdxKey(ref objEdbPage, i32LongLeafPg, ref strPageKey, ref objTreeTmp, ref p_strColType, ref f_blIsCompressed, p_strColName, out p_intLongValSize, out strData, out btResults))
                        {
                            p_intLongValSize = 0;
                            strData = "";
                        }
                    }
                    // A size of 0 after both tries ends the value.
                    if (p_intLongValSize == 0)
                        break;
                    iLongValSize += p_intLongValSize;

                    // Text-type chunks come back with a null array; they still advance the key
                    // offset but add no bytes to the result.
                    arlresults.Add(btResults);
                    iPageKey = 0;
                    // Example: after chunks totalling 0x2000 bytes of id 0x1A the next key is
                    // "0000001A00002000". i32LongLeafPg is not searched again, so the next pass
                    // starts on the same leaf.
                    iPageKey = p_i64PageKey << 32;
                    iPageKey = iPageKey | (UInt64)iLongValSize;
                    strPageKey = iPageKey.ToString("X16");
                }
                catch (Exception exp)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace.ToString());
                    break;
                }
            }
            try
            {
                btResults = null;
                int iLen = 0;
                // Total length first, then copy. Null chunks are skipped both times, so the
                // offsets stay consistent.
                foreach (byte[] btData in arlresults)
                {
                    if (btData != null)
                    {
                        iLen = iLen + btData.Length;
                    }
                }

                btResults = new byte[iLen];
                iLen = 0;
                foreach (byte[] btData in arlresults)
                {
                    if (btData == null)
                        continue;

                    Buffer.BlockCopy(btData, 0, btResults, iLen, btData.Length);
                    iLen = iLen + btData.Length;
                }
                arlresults = null;
            }
            catch (Exception ex)
            {

            }

            // With no chunk found this is an empty array, not null.
            return btResults;
        }

        /// <summary>
        /// Function to Get the Long Value Records
        /// </summary>
        /// <param name="objEdbPg">Page to read the record</param>
        /// <param name="p_intRecOffset">Record offset</param>
        /// <param name="p_i16TagFlg">Tag flag</param>
        /// <param name="p_i16Size">Size of the record</param>
        /// <param name="p_strColtype">Column Type e.g. JET_coltypLongText</param>
        /// <param name="p_intRecSize">Record Size</param>
        /// <param name="p_isCompressed">Compressed Column</param>
        /// <param name="p_strColName">Column Name</param>
        /// <returns></returns>
        private string GetLongValueRecord(ref EdbPage objEdbPg, ref Int16 p_intRecOffset, ref Int16 p_i16TagFlg, ref Int16 p_i16Size, ref string p_strColtype, ref int p_intRecSize, ref bool p_isCompressed, string p_strColName)
        {
            byte[] btRecordPage = null;
            byte[] btRecord = null; // Holds value of the column
            byte[] btData = null; // Holds value of the column
            Stream objResStream = null;
            Stream objStream = null;
            BinaryReader objResBinRead = null;
            BinaryReader objBinRead = null;
            string strValue = null;
            Int16 i16KeySize = 0;

            try
            {
                #region "Initializations"
                // Reads from the page object the caller already loaded.
                btRecordPage = objEdbPg.pageBody;
                objResStream = new MemoryStream(btRecordPage);
                objResBinRead = new BinaryReader(objResStream);

                //Setting Stream to read from the start of the record
                objResBinRead.BaseStream.Seek(p_intRecOffset, SeekOrigin.Begin);

                //Copying the record to a byte array
                btRecord = objResBinRead.ReadBytes(p_i16Size);

                // Positions from here on are relative to the record start.
                objStream = new MemoryStream(btRecord);
                objBinRead = new BinaryReader(objStream);

                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                {
                    UInt16 i16Val = objBinRead.ReadUInt16();
                    p_i16TagFlg = (Int16)GetPageTagFlag(ref i16Val);
                    objBinRead.BaseStream.Position = objBinRead.BaseStream.Position - 2;
                }

                // Flag bit 4 adds a 2-byte prefix. It is skipped here and also subtracted from the
                // data length below.
                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    objBinRead.ReadInt16();
                }

                i16KeySize = objBinRead.ReadInt16();
                i16KeySize &= 8191;

                //Bypassing reading of the key
                objBinRead.BaseStream.Position = objBinRead.BaseStream.Position + i16KeySize;
                #endregion

                //Getting data from record
                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    // Data length is the record size minus the header words and the key.
                    btData = objBinRead.ReadBytes(p_i16Size - 4 - i16KeySize);
                }
                else
                {
                    // Without the prefix the data length is the record size minus the 2-byte
                    // key-size word and the key. Example: size 120 and a 10-byte key give 108 data
                    // bytes.
                    btData = objBinRead.ReadBytes(p_i16Size - 2 - i16KeySize);
                }
                if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    // In 2013 databases these two columns are marked compressed only when byte 0
                    // and bytes 8 to 11 all differ from the listed values. A chunk shorter than 12
                    // bytes makes the index throw, and the catch returns null.
                    if (p_strColName.ToUpper() == "SUBOBJECTSBLOB" || p_strColName.ToUpper() == "NATIVEBODY")
                    {
                        if (btData[0] != 0x18 && btData[8] != 0x4c && btData[9] != 0x5A && btData[10] != 0x46 && btData[11] != 0x75)
                        {
                            p_isCompressed = true;
                        }
                    }

                }

                #region "Based on Column type, the data is extracted as string"
                // Binary, text and SLV types all decode through GetColumnValue; the split only
                // separates known types from the "Unknown" result.
                if (p_strColtype == "JET_coltypLongBinary" || p_strColtype == "JET_coltypBinary")
                {
                    strValue = GetColumnValue(btData, p_strColtype, p_isCompressed);
                }
                else if (p_strColtype == "JET_coltypLongText" || p_strColtype == "JET_coltypText")
                {
                    strValue = GetColumnValue(btData, p_strColtype, p_isCompressed);
                }
                else if (p_strColtype == "JET_coltypSLV")
                {
                    strValue = GetColumnValue(btData, p_strColtype, p_isCompressed);
                }
                else
                {
                    strValue = "Unknown";
                }
                #endregion
                // The next chunk's key offset is built from this size in bytes. Hex output has two
                // characters a byte; uncompressed text is sized by its stored bytes.
                p_intRecSize = (p_strColtype == "JET_coltypLongText" || p_strColtype == "JET_coltypText") && !p_isCompressed ? btData.Length : strValue.Length / 2;
            }
            catch (Exception ex)
            {
                // On error strValue stays null and p_intRecSize keeps the caller's value.
                // GatherLongValueData passes 0, so the value ends at this chunk.
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
            }
            finally
            {
                btRecordPage = null;
                btRecord = null;
                btData = null;
                if (objResStream != null)
                {
                    objResStream.Close();
                    objResStream = null;
                }
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                if (objStream != null)
                {
                    objStream.Close();
                    objStream = null;
                }
                if (objResBinRead != null)
                {
                    objResBinRead.Close();
                    objResBinRead = null;
                }
            }
            return strValue;
        }

        /// <summary>
        /// Get Long Value given the Long Page Tree Key. We dont decompress Binary columns as usual, instead of decompressing it 
        /// we get a byte array and then mail item creation methods are kept aware of what type of data they are dealing with.
        /// Long Unicode Text columns we need to decompress and treat them as binary bytes.
        /// </summary>
        /// <param name="objEdbPg">Edb Page</param>
        /// <param name="p_intRecOffset">Record Offset in the containing page</param>
        /// <param name="p_i16TagFlg">Record Tag Flag value</param>
        /// <param name="p_i16Size">Size of the Long Value Record</param>
        /// <param name="p_strColtype">Column Type</param>
        /// <param name="p_intRecSize">Size of the record</param>
        /// <param name="p_isCompressed">True if column is compressed</param>
        /// <param name="p_strColName">Name of the column being read</param>
        /// <param name="p_btLongData">Byte array to be returned</param>
        /// <returns></returns>
        private string GetLongValueRecordInBytes(ref EdbPage objEdbPg, ref Int16 p_intRecOffset, ref Int16 p_i16TagFlg, ref Int16 p_i16Size, ref string p_strColtype, ref int p_intRecSize, ref bool p_isCompressed, string p_strColName, out byte[] p_btLongData)
        {
            byte[] btRecordPage = null;
            byte[] btRecord = null; // Holds value of the column
            byte[] btData = null; // Holds value of the column
            Stream objResStream = null;
            Stream objStream = null;
            BinaryReader objResBinRead = null;
            BinaryReader objBinRead = null;
            string strValue = null;
            Int16 i16KeySize = 0;
            // Cleared first, so text types and failures return with no array.
            p_btLongData = null;
            try
            {
                #region "Initializations"
                btRecordPage = objEdbPg.pageBody;
                objResStream = new MemoryStream(btRecordPage);
                objResBinRead = new BinaryReader(objResStream);

                //Setting Stream to read from the start of the record
                objResBinRead.BaseStream.Seek(p_intRecOffset, SeekOrigin.Begin);

                //Copying the record to a byte array
                btRecord = objResBinRead.ReadBytes(p_i16Size);

                objStream = new MemoryStream(btRecord);
                objBinRead = new BinaryReader(objStream);

                if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                {
                    UInt16 i16Val = objBinRead.ReadUInt16();
                    p_i16TagFlg = (Int16)GetPageTagFlag(ref i16Val);
                    objBinRead.BaseStream.Position = objBinRead.BaseStream.Position - 2;
                }

                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    objBinRead.ReadInt16();
                }

                i16KeySize = objBinRead.ReadInt16();
                i16KeySize &= 8191;

                //Bypassing reading of the key
                objBinRead.BaseStream.Position = objBinRead.BaseStream.Position + i16KeySize;
                #endregion

                //Getting data from record
                if ((Int16)(p_i16TagFlg & 4) == 4)
                {
                    btData = objBinRead.ReadBytes(p_i16Size - 4 - i16KeySize);
                }
                else
                {
                    // Same length rule as in GetLongValueRecord.
                    btData = objBinRead.ReadBytes(p_i16Size - 2 - i16KeySize);
                }
                if (m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    if (p_strColName.ToUpper() == "SUBOBJECTSBLOB" || p_strColName.ToUpper() == "NATIVEBODY")
                    {
                        if (btData[0] != 0x18 && btData[8] != 0x4c && btData[9] != 0x5A && btData[10] != 0x46 && btData[11] != 0x75)
                        {
                            p_isCompressed = true;
                        }
                    }

                }

                #region "Based on Column type, the data is extracted as string"
                // Binary types return an empty string. The bytes go out through p_btLongData, and
                // the size is their real length.
                if (p_strColtype == "JET_coltypBinary")
                {
                    // Compressed binary: a first byte other than 0x18 goes through the ASCII
                    // routine, and 0x18 through DecompressWin2k3.
                    if (p_isCompressed)
                    {
                        //Check for Exchange 2003/ 2007
                        if (btData[0] != 0x18)
                        {
                            string textString = m_appVariables.m_objHelper.AsciiDeCompressionAlgorithm(ref btData);
                            byte[] tempBytes = (new ASCIIEncoding()).GetBytes(textString);
                            p_btLongData = tempBytes;

                        }
                        else
                        {
                            //Exchange 2010 Text Column Long compression
                            byte[] btDecompressBytes;
                            m_appVariables.m_objHelper.DecompressWin2k3(ref btData, out btDecompressBytes);
                            p_btLongData = btDecompressBytes;
                        }
                    }
                    else
                        p_btLongData = btData;

                    // The size is the decoded length, so for compressed values the next chunk key
                    // advances by decoded bytes.
                    if (p_btLongData != null)
                        p_intRecSize = p_btLongData.Length;

                    // Binary results travel only through p_btLongData; the string result stays
                    // empty.
                    return "";
                }


                if (p_strColtype == "JET_coltypLongBinary")
                {
                    if (p_isCompressed)
                    {
                        //Means text compression
                        if (btData[0] != (byte)0x18)
                        {
                            string textString = m_appVariables.m_objHelper.AsciiDeCompressionAlgorithm(ref btData);
                            byte[] tempBytes = (new ASCIIEncoding()).GetBytes(textString);

                            p_btLongData = tempBytes;
                        }
                        else
                        {
                            //Exchange 2010 Text Column Long compression
                            byte[] btDecompressBytes;
                            m_appVariables.m_objHelper.DecompressWin2k3(ref btData, out btDecompressBytes);
                            p_btLongData = btDecompressBytes;
                        }
                    }
                    else
                    {
                        int i16Length = 0;
                        // Long Value Decryption Algorithm
                        byte[] tempBytes = null;
                        try
                        {
                            // Stays 0 when the chunk has fewer than 3 bytes, so the length test
                            // below fails for any non-empty chunk.
                            i16Length = BitConverter.ToInt16(btData, 1);
                        }
                        catch { }

                        // This is the same check as in GetColumnValue. Decompression needs flag 5
                        // stored by the last tagged read, a first byte of 0x18, and a length no
                        // greater than the Int16 at offset 1.
                        if (m_iColumnFlagId == 5 && btData[0] == 0x18 && btData.Length <= i16Length)
                        {
                            if (m_appVariables.m_objHelper.DecompressWin2k3(ref btData, out tempBytes))
                            {
                                p_btLongData = tempBytes;
                            }
                            else
                            {
                                p_btLongData = btData;
                            }

                        }
                        else
                        {
                            p_btLongData = btData;
                        }
                    }

                    if (p_btLongData != null)
                        p_intRecSize = p_btLongData.Length;

                    return "";
                }

                // Text types still return a string, and p_btLongData stays null for them.
                if (p_strColtype == "JET_coltypLongText" || p_strColtype == "JET_coltypText")
                {
                    strValue = GetColumnValue(btData, p_strColtype, p_isCompressed);
                }
                else
                {
                    strValue = "Unknown";
                }
                #endregion
                p_intRecSize = (p_strColtype == "JET_coltypLongText" || p_strColtype == "JET_coltypText") && !p_isCompressed ? btData.Length : strValue.Length / 2;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
            }
            finally
            {
                btRecordPage = null;
                btRecord = null;
                btData = null;
                if (objResStream != null)
                {
                    objResStream.Close();
                    objResStream = null;
                }
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                if (objStream != null)
                {
                    objStream.Close();
                    objStream = null;
                }
                if (objResBinRead != null)
                {
                    objResBinRead.Close();
                    objResBinRead = null;
                }
            }
            return strValue;
        }

        #region B-Tree Routines

        /// <summary>
        /// Function To Find Record Given a Table Name and Key
        /// </summary>
        /// <param name="p_strTableName"></param>
        /// <param name="p_strRecordIndex"></param>
        /// <returns></returns>
        internal static bool FindRecord(string p_strTableName, string p_strRecordIndex, ref MsgParam p_objParam, ref string p_strType, EdbEngine.ApplicationVariables p_appVariables)
        {
            // Finds one record by key in the named table and decodes it through GetTableRecord.
            // m_objParam is set on the table only for this lookup.
            bool bFlag = false;
            string strSearchKey = "";
            int iTabId = 0;

            EdbTable objEdbTable = null;
            int intPage1 = 0;
            int intPage2 = 0;
            B_PlusTree objTree = null;
            LeafNodeDictionaryCollection<Oyster.Math.IntX, int> objDictCol = null;
            EdbEngine.ObjectHolder.m_objLogFile.Info("In Find Record");

            try
            {
                if (p_appVariables.isStopEventRaised)
                    return false;

                if (p_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    // Outside 2013, keys are prefixed "7F". On pages that are not 32K, "08" is
                    // added at the end. 2013 keys are used exactly as given.
                    if (p_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || p_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K)
                    {
                        strSearchKey = @"7F" + p_strRecordIndex;
                    }
                    else
                    {
                        // Example: index "0A1B" becomes "7F0A1B08" here, and "7F0A1B" on 32K
                        // pages.
                        strSearchKey = @"7F" + p_strRecordIndex + "08";
                    }
                }
                else
                {
                    strSearchKey = p_strRecordIndex;
                }

                EdbEngine.ObjectHolder.m_objLogFile.Info("Find!!!");
                EdbEngine.ObjectHolder.m_objLogFile.Info("Wrapper Test Statement");

                EdbEngine.ObjectHolder.m_objLogFile.Info("Wrapper " + strSearchKey);

                // A missing table is reported through EdbException, logged below, and the method
                // returns false.
                if (!p_appVariables.m_hshTabNameMap.Contains(p_strTableName))
                {
                    throw new EdbException(3758096535u, "Could not find " + p_strTableName + " table");
                }
                iTabId = (int)p_appVariables.m_hshTabNameMap[p_strTableName];
                objEdbTable = (EdbTable)p_appVariables.m_hshEDBTable[iTabId];

                objTree = new B_PlusTree(p_appVariables);

                // CreatePublicObject copies sender and subject from this parameter into new mail
                // items. The finally block clears it so that later records do not inherit it.
                objEdbTable.m_objParam = p_objParam;

                if (p_appVariables.m_hshTabNameMap.Contains(p_strTableName))
                {
                    // Advanced scan looks pages up in a prebuilt index instead of searching the
                    // tree.
                    if (p_appVariables.m_bIsAdvanceScan)
                    {

                        if (p_strTableName == "Msg")
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Msg found!!!");
                        }

                        iTabId = (int)p_appVariables.m_hshTabNameMap[p_strTableName];
                        // m_hshLeafPages holds one index per table id, and the key text is parsed
                        // as hexadecimal.
                        objDictCol = (LeafNodeDictionaryCollection<Oyster.Math.IntX, int>)p_appVariables.m_hshLeafPages[iTabId];
                        // Advanced scan uses the prebuilt leaf index, which can return two
                        // candidate pages. The second one is tried when the record is not on the
                        // first.
                        objDictCol.Search(Oyster.Math.IntX.Parse(strSearchKey, 16), out intPage1, out intPage2);
                    }
                    else
                    {
                        if (p_strTableName == "Msg")
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Msg found!!!");
                        }

                        // A shallow read only resets m_arlPages; no records are decoded by it.
                        objEdbTable.ReadTable(false);
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Search root " + objEdbTable.m_i32RootPgNo.ToString());
                        intPage1 = objTree.SearchLeafPage(objEdbTable.m_i32RootPgNo, ref strSearchKey);
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Rec found " + p_strTableName + " page " + intPage1.ToString());
                        // Page 0 is treated as not found.
                        if (intPage1 == 0)
                        {
                            throw new EdbException(3758096393u, "Could not find record with key " + p_strRecordIndex);
                        }
                    }

                    // Outside advanced scan intPage2 is still 0 when the second try runs.
                    bFlag = objEdbTable.ReadLeafPageGivenRecordKey(intPage1, ref strSearchKey, ref objTree, ref p_strType);
                    if (bFlag == false)
                        bFlag = objEdbTable.ReadLeafPageGivenRecordKey(intPage2, ref strSearchKey, ref objTree, ref p_strType);
                }
                else
                {
                    switch (p_strTableName)
                    {
                        case "Msg":
                            {
                                throw new EdbException(3758096535u, "Could not find " + p_strTableName + " table");
                            }
                        default:
                            {
                                throw new EdbException(3758096392u, "Could not find " + p_strTableName + " table");
                            }
                    }
                }
            }
            catch (EdbException objEdbExcp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(objEdbExcp.m_uintErrorCode + " : " + objEdbExcp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(objEdbExcp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(objEdbExcp.StackTrace.ToString());
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
            }
            finally
            {
                if (objEdbTable != null)
                {
                    objEdbTable.m_objParam = null;
                }
            }

            // True only when a record with the exact key was found and decoded.
            return bFlag;
        }

        /// <summary>
        /// Same lookup without a parameter object, so mail items built from the record get no
        /// sender or subject from it. The table id is read before the name check, so a missing name
        /// fails at that first lookup and is logged by the general catch.
        /// </summary>
        internal static bool FindRecord(string p_strTableName, string p_strRecordIndex, ref string p_strType, EdbEngine.ApplicationVariables p_appVariables)
        {
            bool bFlag = false;
            string strSearchKey = "";

            EdbTable objEdbTable = null;
            int intPage1 = 0;
            int intPage2 = 0;
            B_PlusTree objTree = null;
            LeafNodeDictionaryCollection<Oyster.Math.IntX, int> objDictCol = null;
            try
            {
                if (p_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    if (p_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || p_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K)
                    {
                        strSearchKey = @"7F" + p_strRecordIndex;
                    }
                    else
                    {
                        strSearchKey = @"7F" + p_strRecordIndex + "08";
                    }
                }
                else
                {
                    strSearchKey = p_strRecordIndex;
                }

                int iTabId = (int)p_appVariables.m_hshTabNameMap[p_strTableName];
                objEdbTable = (EdbTable)p_appVariables.m_hshEDBTable[iTabId];


                if (p_strTableName == "Msg")
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Wrapper " + strSearchKey);
                }


                if (p_appVariables.m_hshTabNameMap.Contains(p_strTableName))
                {
                    objTree = new B_PlusTree(p_appVariables);
                    if (p_appVariables.m_bIsAdvanceScan)
                    {
                        if (p_strTableName == "Msg")
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Msg found!!!");
                        }
                        iTabId = (int)p_appVariables.m_hshTabNameMap[p_strTableName];
                        objDictCol = (LeafNodeDictionaryCollection<Oyster.Math.IntX, int>)p_appVariables.m_hshLeafPages[iTabId];
                        objDictCol.Search(Oyster.Math.IntX.Parse(strSearchKey, 16), out intPage1, out intPage2);
                    }
                    else
                    {
                        if (p_strTableName == "Msg")
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Found!!!");
                        }
                        // m_arlPages is set by Init, so a table that has been read once is not
                        // read again here.
                        if (objEdbTable.m_arlPages == null)
                        {
                            // No need to read table if table is already read
                            objEdbTable.ReadTable(false);
                        }

                        if (p_strTableName == "Msg")
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Root " + objEdbTable.m_i32RootPgNo.ToString());
                        }
                        intPage1 = objTree.SearchLeafPage(objEdbTable.m_i32RootPgNo, ref strSearchKey);
                        if (intPage1 == 0)
                        {
                            throw new EdbException(3758096393u, "Could not find record with key " + p_strRecordIndex);
                        }
                    }
                    bFlag = objEdbTable.ReadLeafPageGivenRecordKey(intPage1, ref strSearchKey, ref objTree, ref p_strType);
                    if (bFlag == false)
                    {
                        // The second page is tried only after the first fails, and a log line
                        // records when both fail.
                        bFlag = objEdbTable.ReadLeafPageGivenRecordKey(intPage2, ref strSearchKey, ref objTree, ref p_strType);

                        if (bFlag == false)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Record not found in second page also...");
                        }
                    }
                }
                else
                {
                    switch (p_strTableName)
                    {
                        case "Msg":
                            {
                                throw new EdbException(3758096535u, "Could not find " + p_strTableName + " table");
                            }
                        default:
                            {
                                throw new EdbException(3758096392u, "Could not find " + p_strTableName + " table");
                            }
                    }
                }
            }
            catch (EdbException objEdbExcp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(objEdbExcp.m_uintErrorCode + " : " + objEdbExcp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(objEdbExcp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(objEdbExcp.StackTrace.ToString());
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
            }
            return bFlag;
        }

        /// <summary>
        /// Function to read the specified leaf for record having corresponding key
        /// </summary>
        /// <param name="f_intPageNo">Leaf Page No</param>
        /// <param name="f_strSearchKey">Search key in hex</param>
        /// <param name="p_objTree">Stream Object</param>
        /// <returns>Returns True/False depending whether records in leaf gets read or not</returns>
        private bool ReadLeafPageGivenRecordKey(int f_intPageNo, ref string f_strSearchKey, ref B_PlusTree p_objTree, ref string f_strType)
        {
            bool bResult = false;
            // The page is loaded before the try block, so a load failure reaches the caller's
            // catch.
            EdbPage objPage = m_appVariables.m_objHelper.GetEdbPageInstance(f_intPageNo, m_appVariables);

            // Tag 0, the last 4 bytes of the page body, holds the page's common key. Records start
            // at tag 1, and each tag sits 4 bytes further from the end.
            int iTagOffSet = 4;
            // Tags are counted from 0, and tag 0 is handled apart from the records.
            int iRecNo = 0;
            Int16 i16KeySize = 0;
            Int16 i16ComKeySize = 0;
            Int16 i16ValFlag = 0;

            Stream objPgDataStream = null;
            BinaryReader objBinRead = null;
            byte[] btTag = new byte[4];
            byte[] btPgData = objPage.pageBody;
            string strComKey = "";
            string strFullKey = "";

            try
            {
                #region Iteration for page

                objPgDataStream = new MemoryStream(btPgData);
                objBinRead = new BinaryReader(objPgDataStream);

                // All tags are scanned until the first key match.
                while (iRecNo < objPage.m_pgHead.TagMicFree)
                {
                    try
                    {
                        if (m_appVariables.isStopEventRaised)
                            break;

                        objBinRead.BaseStream.Seek(m_appVariables.m_intPgBodySize - iTagOffSet, SeekOrigin.Begin);
                        btTag = objBinRead.ReadBytes(4);
                        // ScanPageTag's outputs are offset, flag and size. They are held here in
                        // variables named after key sizes and passed on in that order.
                        if (ScanPageTag(ref btTag, out i16KeySize, out i16ValFlag, out i16ComKeySize, m_appVariables.m_intPageSize) &&
                            i16KeySize < m_appVariables.m_intPageSize)
                        {
                            if (iRecNo == 0)
                            {
                                // Tag 0 has to be read first: every later full key starts with a
                                // prefix of this common key.
                                strComKey = p_objTree.GetCommonPageKey(ref btPgData, i16KeySize, i16ValFlag, i16ComKeySize);
                            }
                            else
                            {
                                // The three ScanPageTag outputs are passed on in order as offset,
                                // flag and size.
                                strFullKey = GetLocalPageKey(ref objPage, ref i16KeySize, ref i16ValFlag, ref i16ComKeySize, ref strComKey);
                                // Lets a key without the "08" suffix match a search key that has
                                // one, as built by FindRecord.
                                if (f_strSearchKey.Length == strFullKey.Length + 2)
                                    strFullKey = strFullKey + "08";
                                // Example: search key "7F0A1B08" against stored "7F0A1B" matches
                                // once the suffix is added.
                                if (f_strSearchKey == strFullKey)
                                {
                                    // Decodes the matching record and stops; a false result from
                                    // GetTableRecord still ends the scan.
                                    bResult = GetTableRecord(ref objPage, ref i16KeySize, ref i16ValFlag, ref i16ComKeySize, ref f_strType, f_intPageNo);
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                    }
                    // Advances even after an exception, so one bad tag does not end the scan.
                    iTagOffSet += 0x04;
                    iRecNo++;
                }

                #endregion
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
            }
            finally
            {
                if (objPgDataStream != null)
                {
                    objPgDataStream.Close();
                    objPgDataStream = null;
                }
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                btTag = null;
                btPgData = null;
            }
            return bResult;
        }

        /// <summary>
        /// Function to Read the Local Key given the record
        /// </summary>
        /// <param name="objEdbPg">Page having the record</param>
        /// <param name="p_intRecOffset">Record off set</param>
        /// <param name="p_i16TagFlg">Tag flag</param>
        /// <param name="p_i16Size">Size of the record</param>
        /// <param name="m_strCommonKey">Common Key Found from the page</param>
        /// <returns>Returns the Local Key</returns>
        public string GetLocalPageKey(ref EdbPage objEdbPg, ref Int16 p_intRecOffset, ref Int16 p_i16TagFlg, ref Int16 p_i16Size, ref string m_strCommonKey)
        {
            // Builds a record's full key as hex. It is the first common-key-size bytes of the
            // page's common key followed by the record's local key. Example: common "7F00AB12",
            // prefix 2, local "34" gives "7F0034".
            Int16 i16ComKeySize = 0;
            Int16 i16LocKeySize = 0;
            byte[] btKeypages = null;
            byte[] btRecord = null;

            string strTemp = "";
            string strFull = "";

            Stream objResStream = null;
            Stream objStream = null;
            BinaryReader objResBinRead = null;
            BinaryReader objBinRead = null;
            try
            {
                objResStream = new MemoryStream(objEdbPg.pageBody);
                objResBinRead = new BinaryReader(objResStream);

                objResBinRead.BaseStream.Seek(p_intRecOffset, SeekOrigin.Begin);
                // The record is copied out, so positions in it start at 0.
                btRecord = objResBinRead.ReadBytes(p_i16Size);
                // An empty record gives an empty key.
                if (btRecord.Length != 0)
                {
                    objStream = new MemoryStream(btRecord);
                    objBinRead = new BinaryReader(objStream);

                    if (m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_32K || m_appVariables.m_intPageSize == EdbEngine.PageSize.INTPAGESIZE_16K)
                    {
                        UInt16 i16Val = objBinRead.ReadUInt16();
                        p_i16TagFlg = (Int16)GetPageTagFlag(ref i16Val);
                        objBinRead.BaseStream.Position = objBinRead.BaseStream.Position - 2;
                    }

                    if ((Int16)(p_i16TagFlg & 4) == 4)
                    {
                        // The common-prefix length is present only with flag bit 4; without it the
                        // full key is the local part alone.
                        i16ComKeySize = (Int16)(objBinRead.ReadInt16() & 8191);
                    }

                    // Local key length in its low 13 bits.
                    i16LocKeySize = (Int16)(objBinRead.ReadInt16() & 8191);
                    if (i16LocKeySize < 0)
                    {
                        throw new EdbException(3758096388u, "Invalid key-size value in record");
                    }
                    else if (i16LocKeySize != 0)
                    {
                        btKeypages = objBinRead.ReadBytes(i16LocKeySize);

                        // Hex without separators, the same form as the common key text and the
                        // search key.
                        strTemp = System.BitConverter.ToString(btKeypages);
                        strTemp = strTemp.Replace("-", "");
                    }

                    if (i16ComKeySize != 0)
                    {
                        // Each byte is two hex characters, so the prefix length is doubled.
                        strFull = m_strCommonKey.Substring(0, i16ComKeySize*2);
                    }

                    strFull = strFull + strTemp;
                }
            }
            catch (EdbException edbExp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info("Error :" + edbExp.m_uintErrorCode + " " + edbExp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(edbExp.StackTrace.ToString());
            }
            catch (Exception exc)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exc.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exc.StackTrace);
            }
            finally
            {
                btKeypages = null;
                btRecord = null;

                if (objStream != null)
                {
                    objStream.Close();
                    objStream = null;
                }
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                if (objResStream != null)
                {
                    objResStream.Close();
                    objResStream = null;
                }
                if (objResBinRead != null)
                {
                    objResBinRead.Close();
                    objResBinRead = null;
                }
            }
            // On error the key built so far is returned, usually an empty string.
            return strFull;
        }

        /// <summary>
        /// Function to read the Long Page tree leaf record for the specified key
        /// </summary>
        /// <param name="p_intPageNo">Page to read the record from</param>
        /// <param name="p_strSearchKey">Long Page Tree Key</param>
        /// <param name="p_objTree">Tree Object</param>
        /// <param name="p_strColType">Column Type e.g. JET_coltypLongText</param>
        /// <param name="p_blIsCompressed">Compressed Column</param>
        /// <param name="p_strColName">Column Name</param>
        /// <param name="p_intLongValSize">Size of the long value</param>
        /// <param name="p_strData">Return value</param>
        /// <returns>Returns True or False depending whether record read gracefully</returns>
        private bool GetLongLeafPageRecGivenIdxKey(int p_intPageNo, ref string p_strSearchKey, ref B_PlusTree p_objTree, ref string p_strColType, ref bool p_blIsCompressed, string p_strColName, out int p_intLongValSize, out string p_strData)
        {
            bool bReturn = false;
            p_strData = "";
            p_intLongValSize = 0;

            Stream objMemStream = null;
            BinaryReader objBinRead = null;

            byte[] btTagPages = null;
            byte[] btPgData = null;
            try
            {
                // This overload loads the page itself on every call.
                EdbPage objPage = m_appVariables.m_objHelper.GetEdbPageInstance(p_intPageNo, m_appVariables);
                // Tag 0 holds the common key and is read 4 bytes from the end of the body.
                int i32TagOffSet = 4; // First Tag
                int iRecNo = 0;

                Int16 i16KeySize = 0, i16ComKeySize = 0, i16ValFlag = 0;
                btTagPages = new byte[4];
                btPgData = objPage.pageBody;
                string strComKey = ""; // Holds the common key string
                string strFullKey = "";

                objMemStream = new MemoryStream(btPgData);
                objBinRead = new BinaryReader(objMemStream);
                while (iRecNo < objPage.m_pgHead.TagMicFree)
                {
                    try
                    {
                        objBinRead.BaseStream.Seek(m_appVariables.m_intPgBodySize - i32TagOffSet, SeekOrigin.Begin);
                        btTagPages = objBinRead.ReadBytes(4);
                        if (ScanPageTag(ref btTagPages, out i16KeySize, out i16ValFlag, out i16ComKeySize, m_appVariables.m_intPageSize) &&
                            i16KeySize < m_appVariables.m_intPageSize)
                        {
                            if (iRecNo == 0)
                            {
                                //Get common key for common Page
                                strComKey = p_objTree.GetCommonPageKey(ref btPgData, i16KeySize, i16ValFlag, i16ComKeySize);
                            }
                            else
                            {
                                // Get the key of the page and compare
                                strFullKey = GetLocalPageKey(ref objPage, ref i16KeySize, ref i16ValFlag, ref i16ComKeySize, ref strComKey);

                                if (m_strTableName == "1-23")
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Full Key ->" + strFullKey);
                                }

                                // Shorter keys are padded with leading zeros to the search key's
                                // length, so long-value keys compare as fixed-width numbers.
                                if (strFullKey.Length < p_strSearchKey.Length)
                                {
                                    // Example: stored "1A00000000" against search
                                    // "0000001A00000000" gets six zeros in front and then matches.
                                    for (; strFullKey.Length != p_strSearchKey.Length; strFullKey = "0" + strFullKey)
                                    {
                                    }
                                }

                                if (p_strSearchKey == strFullKey)
                                {
                                    // Get the long value
                                    p_strData = GetLongValueRecord(ref objPage, ref i16KeySize, ref i16ValFlag, ref i16ComKeySize, ref p_strColType, ref p_intLongValSize, ref p_blIsCompressed, p_strColName);
                                    // Stops at the first match; the chunk's size comes back
                                    // through p_intLongValSize.
                                    bReturn = true;
                                    break;
                                }
                            }
                        }
                        // The advance happens only on the normal path; unlike
                        // ReadLeafPageGivenRecordKey, an exception here ends the scan.
                        i32TagOffSet += 0x04;
                        ++iRecNo;
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
            }
            finally
            {
                if (objMemStream != null)
                {
                    objMemStream.Close();
                    objMemStream = null;
                }
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                btTagPages = null;
                btPgData = null;
            }
            return bReturn;
        }

        /// <summary>
        /// Function to read the Long Page tree leaf record for the specified key in Exchange 2013 databases. No Decompression is performed 
        /// inside this function instead a byte array is returned containing the final results to be accessed
        /// </summary>
        /// <param name="f_objLeafPg">Edb Page object</param>
        /// <param name="p_intPageNo">Page to read the record from</param>
        /// <param name="p_strSearchKey">Long Page Tree Key</param>
        /// <param name="p_objTree">Tree Object</param>
        /// <param name="p_strColType">Column Type e.g. JET_coltypLongText</param>
        /// <param name="p_blIsCompressed">Compressed Column</param>
        /// <param name="p_strColName">Column Name</param>
        /// <param name="p_intLongValSize">Size of the long value</param>
        /// <param name="p_strData">Return value</param>
        /// <param name="p_longData">Byte Array</param>
        /// <returns>Returns True or False depending whether record read gracefully</returns>
        private bool GetLongLeafPageRecGivenIdxKey(ref EdbPage f_objLeafPg, int p_intPageNo, ref string p_strSearchKey, ref B_PlusTree p_objTree, ref string p_strColType, ref bool p_blIsCompressed, string p_strColName, out int p_intLongValSize, out string p_strData, out byte[] p_longData)
        {
            bool bReturn = false;
            p_strData = "";
            p_intLongValSize = 0;

            Stream objMemStream = null;
            BinaryReader objBinRead = null;

            byte[] btTagPages = null;
            byte[] btPgData = null;
            byte[] p_btLongData = null; // Returns the Corresponding byte array
            try
            {
                int i32TagOffSet = 4; // First Tag
                int iRecNo = 0;

                Int16 i16KeySize = 0, i16ComKeySize = 0, i16ValFlag = 0;
                btTagPages = new byte[4];
                // Scans the page the caller passed in, without loading it again.
                btPgData = f_objLeafPg.pageBody;
                string strComKey = ""; // Holds the common key string
                string strFullKey = "";

                objMemStream = new MemoryStream(btPgData);
                objBinRead = new BinaryReader(objMemStream);
                while (iRecNo < f_objLeafPg.m_pgHead.TagMicFree)
                {
                    try
                    {
                        objBinRead.BaseStream.Seek(m_appVariables.m_intPgBodySize - i32TagOffSet, SeekOrigin.Begin);
                        btTagPages = objBinRead.ReadBytes(4);
                        if (ScanPageTag(ref btTagPages, out i16KeySize, out i16ValFlag, out i16ComKeySize, m_appVariables.m_intPageSize) &&
                            i16KeySize < m_appVariables.m_intPageSize)
                        {
                            if (iRecNo == 0)
                            {
                                //Get common key for common Page
                                strComKey = p_objTree.GetCommonPageKey(ref btPgData, i16KeySize, i16ValFlag, i16ComKeySize);
                            }
                            else
                            {
                                // Get the key of the page and compare
                                strFullKey = GetLocalPageKey(ref f_objLeafPg, ref i16KeySize, ref i16ValFlag, ref i16ComKeySize, ref strComKey);

                                if (m_strTableName == "1-23")
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Full Key ->" + strFullKey);
                                }
                                if (strFullKey.Length < p_strSearchKey.Length)
                                {
                                    for (; strFullKey.Length != p_strSearchKey.Length; strFullKey = "0" + strFullKey)
                                    {
                                    }
                                }
                                if (p_strSearchKey == strFullKey)
                                {
                                    // Get the long value
                                    if (p_strColType == "JET_coltypBinary" || p_strColType == "JET_coltypLongBinary")
                                    {
                                        // Binary types go to the byte reader and leave p_strData
                                        // empty; other types go to the text reader.
                                        p_strData = GetLongValueRecordInBytes(ref f_objLeafPg, ref i16KeySize, ref i16ValFlag, ref i16ComKeySize, ref p_strColType, ref p_intLongValSize, ref p_blIsCompressed, p_strColName, out p_btLongData);
                                    }
                                    else
                                        p_strData = GetLongValueRecord(ref f_objLeafPg, ref i16KeySize, ref i16ValFlag, ref i16ComKeySize, ref p_strColType, ref p_intLongValSize, ref p_blIsCompressed, p_strColName);

                                    bReturn = true;
                                    break;
                                }
                            }
                        }
                        i32TagOffSet += 0x04;
                        ++iRecNo;
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
            }
            finally
            {
                if (objMemStream != null)
                {
                    objMemStream.Close();
                    objMemStream = null;
                }
                if (objBinRead != null)
                {
                    objBinRead.Close();
                    objBinRead = null;
                }
                btTagPages = null;
                btPgData = null;
                // Assigned in finally so the out value is set on every path; it stays null unless
                // a binary-type chunk matched.
                p_longData = p_btLongData;
            }
            return bReturn;
        }

        #endregion

        #endregion

    }
    #endregion
}
