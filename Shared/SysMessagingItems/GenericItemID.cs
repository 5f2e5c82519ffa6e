// Item model: the ID of an item and the unique-ID strings the IDs are kept and passed as.
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The ID of one item inside a folder. Unique-ID strings join the parts with '_':
    /// reader_mailbox_folder_item (the reader ID, a GUID, first). A string is split from the
    /// left, so the last part may itself hold '_'.
    /// </summary>
    [Serializable]
    public class GenericItemID
    {
        internal const char SEPARATOR = '_';

        public FolderID m_objFolderID;
        public string m_strGenericID;

        public GenericItemID()
        {
        }

        public GenericItemID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_strGenericID = p_strItemID;
        }

        /// <summary>The item part of the unique ID: the typed ID's own field where it is set.</summary>
        protected virtual string ItemPart
        {
            get { return m_strGenericID; }
        }

        /// <summary>reader_mailbox_folder_item</summary>
        public string GetUniqueID()
        {
            return (m_objFolderID == null ? new FolderID() : m_objFolderID).GetUniqueFolderID() + SEPARATOR + ItemPart;
        }

        /// <summary>
        /// Splits a unique-ID string into p_iCount parts from the left; missing parts are empty.
        /// </summary>
        internal static string[] SplitUniqueID(string p_strUniqueID, int p_iCount)
        {
            string[] arrParts = new string[p_iCount];
            string[] arrFound = (p_strUniqueID ?? string.Empty).Split(new char[] { SEPARATOR }, p_iCount);
            for (int i = 0; i < p_iCount; i++)
                arrParts[i] = i < arrFound.Length ? arrFound[i] : string.Empty;
            return arrParts;
        }

        /// <summary>Fills the folder and the generic part from reader_mailbox_folder_item.</summary>
        protected string SetFromUniqueID(string p_strUniqueID)
        {
            string[] arrParts = SplitUniqueID(p_strUniqueID, 4);
            m_objFolderID = new FolderID(arrParts[0], arrParts[1], arrParts[2]);
            m_strGenericID = arrParts[3];
            return arrParts[3];
        }
    }
}
