/*
 * Represents the root public folder. Constructing one names it, gives it a fixed sixteen-character
 * id, creates empty sub-folder and folder collections, and registers it in the shared application
 * variables.
 */
using System;
using System.Collections;

namespace PrinoVex.Recovery.Edb
{
    [Serializable]
    public class EDBPublicFolder
    {
        private EdbEngine.ApplicationVariables m_appVariables;

        public ArrayList alistSubFolderIds;

        string m_strPublicFolderId;
        public string strPublicFolderId { get { return m_strPublicFolderId; } set { m_strPublicFolderId = value; } }

        string m_strName;
        public string Name { get { return m_strName; } set { m_strName = value; } }

        Hashtable m_hshPublicFolders;
        public Hashtable PublicFolders { get { return m_hshPublicFolders; } set { m_hshPublicFolders = value; } }

        public EDBPublicFolder(EdbEngine.ApplicationVariables p_appVariables)
        {
            this.m_appVariables = p_appVariables;
            this.Name = "Public folder";
            // The folder is stored under key 0, so a later instance replaces the earlier one in
            // that table.
            this.m_appVariables.hshEDBPublicFolder[0] = this;
            strPublicFolderId = "0000000000000000";
            alistSubFolderIds = new ArrayList();
            PublicFolders = new Hashtable();
        }
    }
}
