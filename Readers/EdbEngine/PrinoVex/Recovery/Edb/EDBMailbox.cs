using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Represents a Mailbox Held in EDB File
    /// </summary>
    [Serializable()]
    public class EdbMailbox
    {
        #region Data Members
        #region Declaration Part
        /// <summary>Represents the application level configuration</summary>
        public EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>It represents the attachment data table what is attach with this mailbox folder.
        /// It is requried in recursive query of submessage object</summary> 
        internal DataTable m_dtabItems;
        /// <summary>It represents the flag values that has data has be read for view table or not.
        /// Required in order to read data of submessage object recursively</summary>
        internal bool m_isViewTablePopulation;
        /// <summary>It represents the extended property guid name map, which will help to read all 
        /// user define properties</summary>
        internal Hashtable m_extendedPropertyNameMapping;
        /// <summary>Represent the all subfolders of this mailbox</summary>
        public ArrayList alistSubFolderIds;
        /// <summary>Represents the mailbox having all folder inside it.
        /// The key of hashtable should be FolderId object and value should be EdbFolder object.
        /// (Hashtable)MailBoxFolders[(object)strFolderId]</summary> 
        private Hashtable m_hshMailBoxFolder;
        /// <summary>Represents the mailbox ID.</summary> 
        private string m_strMailBoxId;
        /// <summary>Represents the mailbox Display Name.</summary> 
        private string m_strMailBoxName;
        /// <summary>Represents the user's full name.</summary> 
        private string m_strUserFullName;
        /// <summary>Represents the user's last name.</summary> 
        private string m_strUserLastName;
        private string m_strUserFirstName1;
        private string m_strUserFirstName2;
        /// <summary>Represent the no of messages of this mailbox object.</summary> 
        private int m_strNoOfMsgs;
        #endregion

        #region Public Properties
        /// <summary>Represents the mailbox having all folder inside it.
        /// The key of hashtable should be FolderId object and value should be EdbFolder object.
        /// (Hashtable)MailBoxFolders[(object)strFolderId]</summary> 
        public Hashtable MailBoxFolders
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_hshMailBoxFolder; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_hshMailBoxFolder = value; }
        }
        /// <summary>Represents the mailbox ID.</summary> 
        public string strMailBoxId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strMailBoxId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_strMailBoxId = value; }
        }
        /// <summary>Represents the mailbox Display Name.</summary> 
        public string strMailBoxName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strMailBoxName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_strMailBoxName = value; }
        }
        /// <summary>Represents the user's full name.</summary> 
        public string strUserFullName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strUserFullName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_strUserFullName = value; }
        }
        /// <summary>Represents the user's last name.</summary> 
        public string strUserLastName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strUserLastName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_strUserLastName = value; }
        }
        public string strUserFirstName1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strUserFirstName1; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_strUserFirstName1 = value; }
        }
        public string strUserFirstName2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strUserFirstName2; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_strUserFirstName2 = value; }
        }
        /// <summary>Represent the no of messages of this mailbox object.</summary> 
        public int intMessageCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strNoOfMsgs; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set { m_strNoOfMsgs = value; }
        }
        #endregion
        #endregion ///<\data members>
        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EdbMailbox(EdbEngine.ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
            // Names and the id start empty rather than null, so the registration checks in
            // SetFields can call Contains and StartsWith even when a property is missing.
            strMailBoxName = "";
            strUserFullName = "";
            strUserLastName = "";
            strUserFirstName1 = "";
            strUserFirstName2 = "";
            strMailBoxId = "";
            intMessageCount = 0;
            // Collections start empty rather than null, so callers can enumerate them without a
            // null check.
            alistSubFolderIds = new ArrayList();
            MailBoxFolders = new Hashtable();
        }
        #endregion ///<\construction>
        #region Internal Functions
        /// <summary>This function will set all the mailbox internal variables.
        /// It will assign all the properties value to respective internal 
        /// variables as mailbox id, display name, user names and message count.</summary>
        /// <param name="p_dictColVal">It represents the dictionary having both names: 
        /// Properties and there value.</param>
        /// <returns>It returns the True or False depends upon the success or failure</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            bool blIsSetFieldSuccessFull = false;
            try
            {
                ArrayList alistTemp = null;
                foreach (string strName in p_dictColVal.Keys)
                {
                    // A stop request ends the loop, but the filter and registration below still
                    // run on whatever fields have been set so far.
                    if (m_appVariables.isStopEventRaised) break;
                    alistTemp = p_dictColVal[strName];
                    // Only the first value in each property's list is used. A null or empty list
                    // skips that property, although an empty list throws on index 0 and ends in
                    // the catch.
                    if (alistTemp != null && alistTemp[0] != null)
                    {
                        switch (strName)
                        {
                            // Each field is matched either by its display name or by its tagged
                            // column name, so either form of the key fills the same property.
                            case "DisplayName":
                            case "S3001":
                                strMailBoxName = alistTemp[0].ToString();
                                // Stored names can carry trailing NUL characters, which would
                                // otherwise break the prefix checks below.
                                strMailBoxName = strMailBoxName.TrimEnd(new char[] { '\0' });
                                break;

                            case "S6773":
                                strUserFullName = alistTemp[0].ToString();
                                break;

                            case "S6775":
                                strUserLastName = alistTemp[0].ToString();
                                break;

                            case "S6776":
                                strUserFirstName1 = alistTemp[0].ToString();
                                break;

                            case "S6778":
                                strUserFirstName2 = alistTemp[0].ToString();
                                break;

                            case "MessageCount":
                            case "L3602":
                                // Convert.ToInt32 throws if the value is out of range or not
                                // numeric. That failure is caught below, and the fields set before
                                // it are kept.
                                intMessageCount = Convert.ToInt32(alistTemp[0]);
                                break;

                            case "MailboxNumber":
                            case "Q6764":
                                strMailBoxId = alistTemp[0].ToString();
                                break;
                        }
                    }
                }
                // Only mailboxes with a non-empty id and a name that is not a system, SMTP or "/o"
                // entry are registered. Hashtable.Add throws on a duplicate id, so the catch below
                // logs it and this call returns false.
                if (strMailBoxId != "" && !strMailBoxName.Contains("Mailbox - System Attendant") && 
                    !strMailBoxName.Contains("Mailbox - SystemMailbox") && !strMailBoxName.StartsWith("SMTP") &&
                    !strMailBoxName.StartsWith("Mailbox - /o"))
                {
                    m_appVariables.hshMailbox.Add(strMailBoxId, this);
                }
                // Success is reported even when the loop broke early on a stop request, or the
                // mailbox was filtered out and never registered.
                blIsSetFieldSuccessFull = true;
            }
            catch (Exception ep)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ep.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ep.StackTrace);
            }
            return blIsSetFieldSuccessFull;
        }
        /// <summary>This function will format the folder id for outlook supported format.</summary>
        /// <param name="p_strId">It contains the string rprosenation of folder id</param>
        /// <returns>It returns the formatted id</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetFormattedId(string p_strId)
        {
            string strFinal = "";

            string strSubId = "";
            string mstrTemp = "";
            string strDummy = "";

            try
            {
                // The id must be exactly 16 hex characters. Any other length throws, is logged,
                // and an empty string is returned, so callers must handle "".
                if (p_strId.Length == 16)
                {
                    // The first two bytes are swapped. For example "3412..." gives "1234" before
                    // it is parsed.
                    strSubId = p_strId.Substring(0, 2);
                    strDummy = p_strId.Substring(2, 2);
                    strSubId = strDummy + strSubId;
                    // The remaining 12 characters are parsed as hex and printed again in upper
                    // case, which drops leading zeros. For example "00000000ABCD" becomes "ABCD".
                    ulong ulValue = ulong.Parse(p_strId.Substring(4, (p_strId.Length - 4)), System.Globalization.NumberStyles.AllowHexSpecifier);
                    EdbEngine.ObjectHolder.m_objLogFile.Info("stage 1");
                    mstrTemp = ulValue.ToString("X");
                    // The swapped prefix is printed in lower case without leading zeros, so "0012"
                    // becomes "12".
                    ulValue = ulong.Parse(strSubId, System.Globalization.NumberStyles.AllowHexSpecifier);
                    EdbEngine.ObjectHolder.m_objLogFile.Info("stage 2");
                    strSubId = ulValue.ToString("X");
                    strSubId = strSubId.ToLower();

                    // The result has the form "<prefix>-<rest>", for example "12-ABCD". A non-hex
                    // character makes the parse throw and leaves the result empty.
                    strFinal = strSubId + "-" + mstrTemp;
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Final " + strFinal);
                }
                else
                {
                    throw new EdbException(0xe0000068, "Folder ID string length size not 16.");
                }
            }
            catch (Exception erEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(erEx.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(erEx.StackTrace);
            }
            return strFinal; ;
        }
        #endregion //</internalFunctions>
    }//</class> ///<\Class>
}//</namespace>
