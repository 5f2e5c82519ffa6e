using System;
using System.ServiceModel.Configuration;
using System.Threading;
using PrinoVex;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using TORTEZA;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Runtime.CompilerServices;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Class to store the thread parameters , when recursion is required
    /// </summary>
    public class FolderQueueParam
    {
        /// <summary>
        /// Number of times Enqueue operation occurs
        /// </summary>
        internal int intEnqeueCounter;
        /// <summary>
        /// Number of times Dequeue operation occurs
        /// </summary>
        internal int intDeqeueCounter;
        /// <summary>
        /// Boolean Variable to indicate whether Enqueue Operation is completed
        /// </summary>
        internal bool blEnqueuComplete;
    }
    /// <summary>
    /// Class to store the Search thread parameters
    /// </summary>
    class SearchThreadParam
    {
        /// <summary>
        /// Stores the list of the reader ID , in which the search has been already performed
        /// </summary>
        internal ArrayList SearchedReaderID;
        /// <summary>
        /// List of the reader ID
        /// </summary>
        internal ArrayList ReaderGUID;
        /// <summary>
        /// Keyword ID
        /// </summary>
        internal string keywordID;
        /// <summary>
        /// KeyWord
        /// </summary>
        internal string keyword;
        /// <summary>
        /// deserialised XML path
        /// </summary>
        internal string DeserialisePath;
        /// <summary>
        /// boolean variable to specify , if the operation is for updation
        /// </summary>
        internal bool IsUpdate;
        /// <summary>
        /// Specifies the Keyword index
        /// </summary>
        internal int keywordIndex = 0;
        /// <summary>
        /// Specifies, if the operation is Thread safe
        /// </summary>
        internal bool ThreadSafe;
        /// <summary>
        /// Specifies, if the operation is adding a new keyword
        /// </summary>
        internal bool AddKeyword = false;

    }

    /// <summary>
    /// Holds the inputs for one folder-click dequeue job: the tree to update, the folder and reader
    /// ids, and the duplicate table.
    /// </summary>
    class FolderClickDequeueThread
    {
        internal TreeView m_TreeView;
        internal string m_FolderID;
        internal string m_ReaderID;
        internal DataTable m_objDupDT;
    }
    /// <summary>
    /// Holds the inputs for one folder-click enqueue job.
    /// </summary>
    class FolderClickEnqueueThread
    {
        internal string m_FilePath;
        internal TORTEZA.SysMessagingItems.FolderID m_FolderID;
        public FolderClickEnqueueThread()
        {
            // Starts as an empty string, so readers never see a null path before it is set.
            m_FilePath = "";
        }
    }

    /// <summary>
    /// Provides arguments to get Evidence List
    /// </summary>
    class EvidenceListArguments
    {
        /// <summary>
        /// Specify whether items within Listview is added to EvidenceList if true.
        /// </summary>
        internal bool AddSelectedItems = true;
        /// <summary>
        /// Specify selected list view name.
        /// </summary>
        internal string CurrentContext;
    }

    /// <summary>
    /// Provides the item counts of an evidence file.
    /// </summary>
    class EvidenceCountDetails
    {
        /// <summary>
        /// Current Md5.
        /// </summary>
        internal string ReaderMd5;
        /// <summary>
        /// Current Mails Count.
        /// </summary>
        internal int MailsCount;
        /// <summary>
        /// Current Attachments Count.
        /// </summary>
        internal int AttachmentsCount;
        /// <summary>
        /// Current Contacts Count.
        /// </summary>
        internal int ContactsCount;
    }

    /// <summary>
    /// Holds the input for adding items to an evidence list, grouped by evidence type.
    /// </summary>
    class AddDataToEvidenceListParams
    {
        /// <summary>
        /// Evidence List.
        /// </summary>
        internal ArrayList EvidenceList;
        /// <summary>
        /// Evidence Type.
        /// </summary>
        internal MessageClass.EvidenceType EvidenceType;
    }

    /// <summary>
    /// Holds what is needed to delete one dated temporary folder under its parent directory.
    /// </summary>
    class DeleteTempStorageDetails
    {
        /// <summary>
        /// Parent directory (MailViewer).
        /// </summary>
        internal string ParentDirectoryPath;
        /// <summary>
        /// Todays date appended folder name
        /// </summary>
        internal string TodaysDateFolderName;
    }
}
