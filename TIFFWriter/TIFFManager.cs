/*
 * Implements the TIFF writer by sending each exported item to the converter for its type and
 * reporting the result. The constructor stores the destination root, creates one Methods helper
 * and six converters, subscribes to each one's drive-full event and makes a GUID returned by
 * GetWriterID. AddFolder rebuilds a folder path under the destination root. AddItem and the
 * CreateParams-array form of AddFolderItems pass each item to Add, which picks a converter by the
 * item's runtime type name and fills an ItemInfo; a success or failure event is then raised for
 * each item. Drive-full notices from the helper and from each converter all lead to
 * RaiseOnExportDriveFull.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Chilkat;

using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace TIFFWriter
{
    class TIFFManager : TORTEZA.Writer.TIFFWriter
    {
        #region Member Variables

        private const string CLASS_NAME = "TIFFManager";

        /// <summary>
        /// Helper used here for folder creation, file-name cleanup and contact display names.
        /// </summary>
        private Methods m_objMethods;
        /// <summary>
        /// One converter per supported item type, created once in the constructor and reused for
        /// every item; Add picks among them.
        /// </summary>
        private CalendarToTIFFConverter m_objCalToTIFFConverter;
        private ContactToTIFFConverter m_objContactToTIFFConverter;
        private TaskToTIFFConverter m_objTaskToTIFFConverter;
        private JournalToTIFFConverter m_objJournalToTIFFConverter;
        private StickyNoteToTIFFConverter m_objStickyNoteToTIFFConverter;
        private MailToTIFFConverter m_objMailToTIFFConverter;
        
        //String Indicating Destination Folder Path i.e. c:\Export\PDF
        private string m_DestinationFolderPath;

        /// <summary>
        /// Set once in the constructor, so each TIFFManager instance reports its own writer ID for
        /// its whole life.
        /// </summary>
        private Guid m_guid;

        #endregion

        #region Event declaration

        public event ExportDriveFull eDriveFullInfo;

        public delegate void ExportDriveFull();

        #endregion
        
        //Constructor
        public TIFFManager(string DestinationFolderPath)
        {
            // If any step throws, the catch only logs it and the fields after that step are left
            // unset.
            try
            {
                log4net.Config.XmlConfigurator.Configure();
            
                //Store destination folder path
                m_DestinationFolderPath = DestinationFolderPath;
                m_objMethods = new Methods();
                m_objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(m_objMethods_eDriveFullInfo);

                m_objCalToTIFFConverter = new CalendarToTIFFConverter();
                m_objCalToTIFFConverter.eDriveFullInfo += new CalendarToTIFFConverter.ExportDriveFullInfo(m_objCalToTIFFConverter_eDriveFullInfo);

                m_objContactToTIFFConverter = new ContactToTIFFConverter();
                m_objContactToTIFFConverter.eDriveFullInfo += new ContactToTIFFConverter.ExportDriveFullInfo(m_objContactToTIFFConverter_eDriveFullInfo);

                m_objTaskToTIFFConverter = new TaskToTIFFConverter();
                m_objTaskToTIFFConverter.eDriveFullInfo += new TaskToTIFFConverter.ExportDriveFullInfo(m_objTaskToTIFFConverter_eDriveFullInfo);

                m_objJournalToTIFFConverter = new JournalToTIFFConverter();
                m_objJournalToTIFFConverter.eDriveFullInfo += new JournalToTIFFConverter.ExportDriveFullInfo(m_objJournalToTIFFConverter_eDriveFullInfo);

                m_objStickyNoteToTIFFConverter = new StickyNoteToTIFFConverter();
                m_objStickyNoteToTIFFConverter.eDriveFullInfo += new StickyNoteToTIFFConverter.ExportDriveFullInfo(m_objStickyNoteToTIFFConverter_eDriveFullInfo);

                m_objMailToTIFFConverter = new MailToTIFFConverter();
                m_objMailToTIFFConverter.eDriveFullInfo += new MailToTIFFConverter.ExportDriveFullInfo(m_objMailToTIFFConverter_eDriveFullInfo);

                m_guid = Guid.NewGuid();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("TIFFManager->TIFFManager :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// The handlers below all pass the notice on through RaiseOnExportDriveFull; the mail
        /// handler also logs any exception that call throws.
        /// </summary>
        void m_objMethods_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objMailToTIFFConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("TIFFManager->m_objMailToTIFFConverter_eDriveFullInfo :: " +  Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        void m_objPdfManager_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("TIFFManager->m_objPdfManager_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        void m_objStickyNoteToTIFFConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objJournalToTIFFConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objTaskToTIFFConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objContactToTIFFConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objCalToTIFFConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        //Add Folder
        public override bool AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            // Rebuilds the item's folder path under the destination root, one level at a time. The
            // path is trimmed of outer backslashes and split, each segment is cleaned of invalid
            // characters, and CreateFolder makes it inside destPath and returns the new path,
            // which becomes the parent for the next segment. Example: "\Inbox\Work\" gives "Inbox"
            // and "Work", creating root\Inbox and then root\Inbox\Work.
            string FxName = "AddFolder";
            bool isCreated = false;
            string[] Folders = null;
            string temp = null;
            string destPath = null;

            try
            {
                // A null folder returns false before any folder is made.
                if (null == p_objFolder)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + MessageClass.ErrMsg_FoderObject_Is_Null);
                    return false;
                }

                try
                {
                    if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                    {
                        temp = p_objFolder.m_folderPath.Trim('\\');
                        Folders = temp.Split('\\');
                        //Start From parent path
                        destPath = m_DestinationFolderPath.TrimEnd('\\');
                        // If one segment throws, the error is logged and destPath keeps its last
                        // value, so the next segment is made under the previous parent.
                        for (int i = 0; i < Folders.Length; i++)
                        {
                            try
                            {
                                string tempFolderName = m_objMethods.RemoveInvalidCharsFromFileName(Folders[i]);
                                destPath = m_objMethods.CreateFolder(destPath, tempFolderName, out isCreated);
                            }
                            catch (Exception)
                            {
                                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + MessageClass.ErrMsg_FolderCreation_Failed);
                            }
                        }
                    }
                    else
                    {
                        // An empty or null path creates nothing and returns false.
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + MessageClass.ErrMsg_FolderPath_Is_Null);
                    }
                }
                catch (Exception Ex)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.Message);
            }
            finally
            {
                p_objFolder = null;
                Folders = null;
            }

            // Reflects only the last CreateFolder call, not every level.
            return isCreated;
        }

        /// <summary>
        /// This overload always throws NotSupportedException; items must come in as CreateParams.
        /// </summary>
        public override bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.SysMessagingItems.GenericMessageItem[] p_objItems)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Exports one item through Add and raises exactly one success or failure event for it. If
        /// Add throws, for example on a null item, the catch logs it, no event is raised and false
        /// is returned.
        /// </summary>
        public override bool AddItem(TORTEZA.SysMessagingItems.Folder p_objFolder, CreateParams p_Params)
        {
            bool created = false;
            ItemInfo ItemInfoObj = new ItemInfo();
            bool itemCreated = false;
            try
            {
                Add(p_Params, ref itemCreated, ref created, ref ItemInfoObj);

                if (itemCreated)
                {
                    RaiseOnExportSuccess(ItemInfoObj);
                }
                else
                {
                    // Every failure carries this fixed message; the cause is only in the log.
                    ItemInfoObj.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(ItemInfoObj);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("TIFFManager->AddItem :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.Message);
            }
            finally
            {
                p_objFolder = null; p_Params = null; ItemInfoObj = null;
            }

            return itemCreated;
        }

        /// <summary>
        /// Exports each CreateParams in order and raises one success or failure event per element,
        /// because the raise sits in the inner finally and runs even when Add throws. A null array
        /// throws at the Length check, is caught below and returns false.
        /// </summary>
        public override bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams[] p_Params)
        {
            string FxName = "AddFolderItems";
            string FilePath = string.Empty;
            // Starts true and is cleared when any item fails, so the result is true only if
            // every item exported.
            bool created = true;
            ItemInfo ItemInfoObj = null;
            bool itemCreated = false;

            try
            {
                for (int i = 0; i < p_Params.Length; i++)
                {
                    try
                    {
                        // Reset each pass so a success from the previous item cannot carry over.
                        itemCreated = false;
                        // A new ItemInfo for each item keeps one item's subject, path and reader
                        // ID out of the next item's event.
                        ItemInfoObj = new ItemInfo();
                        if (null != p_Params[i].objGenericMsgItem)
                        {
                            Add(p_Params[i], ref itemCreated, ref created, ref ItemInfoObj);
                        }
                        else
                        {
                            // A null item is logged and then reported as a failure by the finally
                            // block, which also clears created.
                            MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + MessageClass.ErrMsg_GenericMsgClassObj_Is_Null);
                        }
                    }
                    catch (Exception Ex)
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + Ex.Message);
                        MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
                    }
                    finally
                    {
                        // Any element not exported clears created, so one failure makes the whole
                        // call return false while later items are still tried.
                        if (itemCreated)
                        {
                            RaiseOnExportSuccess(ItemInfoObj);
                        }
                        else
                        {
                            created = false;
                            ItemInfoObj.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(ItemInfoObj);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                created = false;
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FxName + " :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                p_objFolder = null; p_Params = null;
            }

            return created;
        }

        /// <summary>
        /// Runs the converter that matches the item's runtime type and fills f_InfoObj with its
        /// subject, type, saved path and reader ID. created is only ever set to false here, never
        /// back to true, so it can gather failures across a batch. A type that matches no case
        /// leaves itemCreated as the caller set it and f_InfoObj empty.
        /// </summary>
        private void Add(CreateParams p_Params, ref bool itemCreated, ref bool created, ref ItemInfo f_InfoObj)
        {
            string SavedFilePath = null;
            Mail mail;
            AppointmentItem calender;
            ContactItem contact;
            JournalItem journal;
            NoteItem stickyNote;
            TaskItem task;

            // The full type name is lower-cased and compared, e.g. a ContactItem gives
            // "torteza.sysmessagingitems.contactitem"; a subclass has a different name and matches
            // no case.
            switch (p_Params.objGenericMsgItem.GetType().ToString().ToLower())
            {
                case "torteza.sysmessagingitems.mail":
                    itemCreated = m_objMailToTIFFConverter.SaveMail(p_Params, out SavedFilePath);
                    if (false == itemCreated)
                    {
                        created = false;
                    }
                    mail = (Mail)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = mail.Subject;
                    f_InfoObj.Type = ItemType.Mail;
                    // Only mail items carry an EML path; every other case sets EmlPath to null.
                    f_InfoObj.EmlPath = mail.m_strEMLFilePath;
                    f_InfoObj.SavedFilePath = SavedFilePath;
                    // ItemInfo is filled whether or not the conversion worked; a null link in the
                    // chain of IDs throws, and the caller's catch handles it.
                    f_InfoObj.ReaderID = mail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;

                case "torteza.sysmessagingitems.appointmentitem":
                    itemCreated = m_objCalToTIFFConverter.SaveCalendar(p_Params, out SavedFilePath);
                    if (false == itemCreated)
                    {
                        created = false;
                    }
                    calender = (AppointmentItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = calender.Subject;
                    f_InfoObj.Type = ItemType.Calendar;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = SavedFilePath;
                    f_InfoObj.ReaderID = calender.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;

                case "torteza.sysmessagingitems.contactitem":
                    itemCreated = m_objContactToTIFFConverter.SaveContact(p_Params, out SavedFilePath);
                    if (false == itemCreated)
                    {
                        created = false;
                    }
                    contact = (ContactItem)p_Params.objGenericMsgItem;
                    // Contacts use the name from GetContactFileName instead of a Subject.
                    f_InfoObj.Subject = m_objMethods.GetContactFileName(contact);
                    f_InfoObj.Type = ItemType.Contact;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = SavedFilePath;
                    f_InfoObj.ReaderID = contact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;

                case "torteza.sysmessagingitems.journalitem":
                    itemCreated = m_objJournalToTIFFConverter.SaveJournal(p_Params, out SavedFilePath);
                    if (false == itemCreated)
                    {
                        created = false;
                    }
                    journal = (JournalItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = journal.Subject;
                    f_InfoObj.Type = ItemType.Journal;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = SavedFilePath;
                    f_InfoObj.ReaderID = journal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;

                case "torteza.sysmessagingitems.noteitem":
                    itemCreated = m_objStickyNoteToTIFFConverter.SaveStickyNotes(p_Params, out SavedFilePath);
                    if (false == itemCreated)
                    {
                        created = false;
                    }
                    stickyNote = (NoteItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = stickyNote.Subject;
                    f_InfoObj.Type = ItemType.StickyNote;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = SavedFilePath;
                    f_InfoObj.ReaderID = stickyNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;

                case "torteza.sysmessagingitems.taskitem":
                    itemCreated = m_objTaskToTIFFConverter.SaveTask(p_Params, out SavedFilePath);
                    if (false == itemCreated)
                    {
                        created = false;
                    }
                    task = (TaskItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = task.Subject;
                    f_InfoObj.Type = ItemType.Task;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = SavedFilePath;
                    f_InfoObj.ReaderID = task.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID; 
                    break;
            }

            // Only clears local references.
            mail = null; calender = null; contact = null; journal = null; stickyNote = null; task = null;
        }
       
        //Get's Writer ID of Tiff writer
        public override Guid GetWriterID()
        {
            // Returns the GUID made in the constructor, the same value on every call.
            return m_guid;
        }

        /// <summary>
        /// Has an empty body; the converters and helper are not released here.
        /// </summary>
        public override void Release()
        {
        }
    }
}
