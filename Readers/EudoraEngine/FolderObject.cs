#region Using Directives

using System;

#region User Defined NameSpaces

using TORTEZA.Reader;
using TORTEZA.SysMessagingItems;

#endregion

#endregion


namespace TORTEZA.EudoraEngine
{
    /// <summary>
    /// This Class is used to describe Eudora Folder Object
    /// </summary>
    /// <ClassInformation>
    /// Defined Class Name is FolderObject
    /// </ClassInformation>
    /// <ReferencesInformation>
    /// SysMessagingItems
    /// </ReferencesInformation>
    internal class FolderObject
    {
        /// <summary>
        /// Holds a folder together with the path and file name it was read from, so later steps can
        /// open its files without rebuilding the path.
        /// </summary>
        public Folder m_oFolder;
        public string m_sFolderPath;
        public string m_sFileName;

        /// <summary>
        /// Stores the arguments as given; null or empty values are not checked here.
        /// </summary>
        public FolderObject(Folder p_oFolder, string p_sFolderPath, string p_sFileName)
        {
            m_oFolder = p_oFolder;
            m_sFolderPath = p_sFolderPath;
            m_sFileName = p_sFileName;
        }
    }
}
