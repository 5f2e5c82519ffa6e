/*
 * Writes exported mailbox folders and items to disk through per-kind converters, and reports each
 * outcome through events inherited from MSGWriter. The constructor sets up logging, a Methods
 * helper and one converter per item kind. It routes every helper's drive-full event, plus the mail
 * converter's long-path event, to the base class. AddFolder turns a backslash-separated folder
 * path into nested folders under the destination given at construction. AddItem and the
 * CreateParams overload of AddFolderItems pass each CreateParams to Add, which picks a converter
 * by the item's runtime type name, may retry once, and fills an ItemInfo that becomes the payload
 * of a success or failure event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using log4net.Config;

namespace MSGWriter
{
    class MSGManager : MSGWriter
    { 
        /// <summary>
        /// Declaring Class Name
        /// </summary>
        private const string CLASS_NAME = "MSGManager";

        #region variables
        
        /// <summary>
        /// Helper that AddFolder uses to clean folder names and create folders; its own drive-full
        /// event is forwarded like the converters' events.
        /// </summary>
        private Methods m_objMethods;
        /// <summary>
        /// One converter per item kind. Add chooses among these six by the item's runtime type, and
        /// each one is created and subscribed in the constructor.
        /// </summary>
        private MailToMSGConverter m_objMailToMSGConverter;
        private CalendarToMSGConverter m_objCalendarToMSGConverter;
        private ContactToMSGConverter m_ContactToMSGConverter;
        private JournalToMSGConverter m_JournalToMSGConverter;
        private TaskToMSGConverter m_TaskToMSGConverter;
        private StickyNoteToMSGConverter m_StickyNoteToMSGConverter;
        /// <summary>
        /// Root under which AddFolder builds folder trees; Add does not use it and takes each
        /// CreateParams' own DestinationFolderPath instead.
        /// </summary>
        string m_DestinationFolderPath;
        /// <summary>
        /// Returned by GetWriterID; it stays Empty if the constructor throws before its final step.
        /// </summary>
        private System.Guid m_guid = System.Guid.Empty;
        #endregion

        #region constructor

        public MSGManager(string DestinationFolderPath)
        {
            // Any exception here is logged and swallowed, so the object is still returned, with
            // every field after the failing step left null, or Empty for the guid.
            try
            {
                //Configuring log.
                XmlConfigurator.Configure();

                //Storing DestinationFolderPath.
                m_DestinationFolderPath = DestinationFolderPath;

                //Initializing Methods.
                m_objMethods = new Methods();
                // Each helper is subscribed right after it is created; all seven drive-full events
                // end up calling the base RaiseOnExportDriveFull.
                m_objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(m_objMethods_eDriveFullInfo);

                //Initializing MailToMSGConverter
                m_objMailToMSGConverter = new MailToMSGConverter();
                m_objMailToMSGConverter.eDriveFullInfo += new MailToMSGConverter.ExportDriveFullInfo(m_objMailToMSGConverter_eDriveFullInfo);
                // Only the mail converter reports a long destination path; its handler forwards
                // this to the base class as a file-name change.
                m_objMailToMSGConverter.eOnLongPathToExport += new MailToMSGConverter.ExportFileNameChanged(m_objMailToMSGConverter_eOnLongPathToExport);

                //Initializing CalendarToMSGConverter
                m_objCalendarToMSGConverter = new CalendarToMSGConverter();
                m_objCalendarToMSGConverter.eDriveFullInfo += new CalendarToMSGConverter.ExportDriveFullInfo(m_objCalendarToMSGConverter_eDriveFullInfo);

                //Initializing ContactToMSGConverter
                m_ContactToMSGConverter = new ContactToMSGConverter();
                m_ContactToMSGConverter.eDriveFullInfo += new ContactToMSGConverter.ExportDriveFullInfo(m_ContactToMSGConverter_eDriveFullInfo);

                //Initializing JournalToMSGConverter
                m_JournalToMSGConverter = new JournalToMSGConverter();
                m_JournalToMSGConverter.eDriveFullInfo += new JournalToMSGConverter.ExportDriveFullInfo(m_JournalToMSGConverter_eDriveFullInfo);

                //Initializing TaskToMSGConverter
                m_TaskToMSGConverter = new TaskToMSGConverter();
                m_TaskToMSGConverter.eDriveFullInfo += new TaskToMSGConverter.ExportDriveFullInfo(m_TaskToMSGConverter_eDriveFullInfo);

                //Initializing StickyNoteToMSGConverter
                m_StickyNoteToMSGConverter = new StickyNoteToMSGConverter();
                m_StickyNoteToMSGConverter.eDriveFullInfo += new StickyNoteToMSGConverter.ExportDriveFullInfo(m_StickyNoteToMSGConverter_eDriveFullInfo);

                // Made once per instance, so GetWriterID returns the same value on every call.
                m_guid = Guid.NewGuid();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->MSGManager :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
        }

        #endregion
 
        #region Functions

        /// <summary>
        /// Treats a path as long only when it is longer than MessageClass.LongFilePathLimit (254);
        /// null or empty gives false. Add uses it to decide whether a failed save may be retried.
        /// </summary>
        internal Boolean IsLongFilePath(String DestinationFilePath)
        {
            Boolean blnIsLongPath = false;
            try
            {
                if (!String.IsNullOrEmpty(DestinationFilePath))
                {
                    // Strictly greater: a 254-character path is not long, a 255-character one is.
                    if (DestinationFilePath.Length > MessageClass.LongFilePathLimit)
                    {
                        blnIsLongPath = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->IsLongFilePath :: ", Ex);
            }
            finally
            {
                DestinationFilePath = null;
            }
            return blnIsLongPath;
        }        

        #endregion
                                               
        #region Events

        /// <summary>
        /// Passes the mail converter's ExportFileInfo unchanged to the base file-name-changed
        /// event; exceptions are logged, not rethrown.
        /// </summary>
        void m_objMailToMSGConverter_eOnLongPathToExport(ExportFileInfo p_objEptFileInfo)
        {
            try
            {
                base.RaiseOnFileNameChanged(p_objEptFileInfo);
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->m_objMailToMSGConverter_eOnLongPathToExport :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Same pattern for each converter handler: the drive-full signal carries no data and
        /// becomes the base drive-full event, and any exception from the raise is logged here
        /// instead of returning to the converter.
        /// </summary>
        void m_StickyNoteToMSGConverter_eDriveFullInfo()
        {
            try
            {
                base.RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->m_StickyNoteToMSGConverter_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        void m_TaskToMSGConverter_eDriveFullInfo()
        {
            try
            {
                base.RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager-> m_TaskToMSGConverter_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        void m_JournalToMSGConverter_eDriveFullInfo()
        {
            try
            {
                base.RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->m_JournalToMSGConverter_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }
        
        void m_ContactToMSGConverter_eDriveFullInfo()
        {
            try
            {
                base.RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->m_ContactToMSGConverter_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }
        
        void m_objCalendarToMSGConverter_eDriveFullInfo()
        {
            try
            {
                base.RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->m_objCalendarToMSGConverter_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Unlike the converter handlers, this one has no try/catch, so an exception from the base
        /// raise propagates back into the Methods call that raised the event.
        /// </summary>
        void m_objMethods_eDriveFullInfo()
        {
            base.RaiseOnExportDriveFull();
        }

        void m_objMailToMSGConverter_eDriveFullInfo()
        {
            try
            {
                base.RaiseOnExportDriveFull();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->m_objMailToMSGConverter_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
        }

        #endregion
        /// <summary>
        /// Abstract method Implementation of Add Folder
        /// </summary>
        /// <param name="objFolder">Folder object</param>
        /// <returns>bool status</returns>
        public override bool AddFolder(Folder p_objFolder)
        {
            // Builds one folder per path segment, nesting each under the previous one. A null
            // folder or an empty path is logged and gives false.
            const string FUNC_NAME = "AddFolder";
            bool created = false;
            string[] arrFolderNames = null;
            string p_strFolderPath = null;
            
            try
            {
                if (p_objFolder == null)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + MessageClass.ErrMsg_FoderObject_Is_Null);
                    return created;
                }
                try
                {
                    if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                    {
                        // Example: m_folderPath \Inbox\Reports\ trims to Inbox\Reports and splits
                        // into Inbox and Reports, so Inbox is created under the destination and
                        // Reports under Inbox.
                        p_strFolderPath = p_objFolder.m_folderPath.Trim(new char[] { '\\' });
                        arrFolderNames = p_strFolderPath.Split(new char[] { '\\' });
                        string TempDest = m_DestinationFolderPath;
                        // A root such as C:\ splits into two parts and keeps its trailing
                        // backslash. C:\Out\ splits into three and is trimmed to C:\Out. C:\Out
                        // also splits into two but has nothing to trim.
                        if ((m_DestinationFolderPath).Split(new char[] { '\\' }).Length != 2)
                        {
                            TempDest = TempDest.TrimEnd(new char[] { '\\' });
                        }
                        
                        for (int iLoop = 0; iLoop < arrFolderNames.Length; iLoop++)
                        {
                            try
                            {
                                // Each segment is cleaned of invalid name characters before use,
                                // and the path CreateFolder returns becomes the parent for the
                                // next segment.
                                string strFolderName = m_objMethods.RemoveInvalidCharsFromFileName(arrFolderNames[iLoop]);
                                TempDest = m_objMethods.CreateFolder(TempDest, strFolderName,out created);

                            }
                            catch (Exception Ex)
                            {
                                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + MessageClass.ErrMsg_FolderCreation_Failed);
                                // A failed segment is logged and skipped. TempDest keeps its last
                                // value, so later segments are created under the last folder that
                                // succeeded.
                                continue;
                            }
                        }
                    }
                    else
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + MessageClass.ErrMsg_FolderPath_Is_Null);
                    }
                }
                catch (Exception Ex)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                p_objFolder = null;
                arrFolderNames = null;
                p_strFolderPath = null;
            }
            // Reflects only the final segment's CreateFolder out value, not whether every level
            // was made.
            return created;
        }

        /// <summary>
        /// Abstract method Implementation of Add folder items
        /// </summary>
        /// <param name="objFolder">Folder object</param>
        /// <param name="objItems">Generic Items object</param>
        /// <returns>bool status</returns>
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            // Does nothing and returns false on every call; items are written through the
            // CreateParams overloads.
            return false;
        }         

        /// <summary>
        /// Abstarct implemetation of Additems.
        /// </summary>
        /// <param name="p_objFolder">folder object</param>
        /// <param name="p_Params">Additional params for saving file</param>
        /// <returns></returns>
        public override bool AddItem(Folder p_objFolder, CreateParams p_Params)
        {
            // The result and the event depend only on itemCreated; the created flag that Add also
            // updates matters in the batch overload.
            bool created = false;
            ItemInfo info = new ItemInfo();
            bool itemCreated = false;
            try
            {
                //Call Method To Create Msg File.
                Add(p_Params, ref itemCreated, ref created, ref info);

                // One success or failure event is raised per call unless Add throws. In that case
                // the exception is logged, no event is raised, and itemCreated is returned as Add
                // left it.
                if (itemCreated)
                {
                    //Raising OnSuccess Event.                       
                    base.RaiseOnExportSuccess(info);
                }
                else
                {
                    //Raising OnFailure Event.
                    info.ErrorMsg = "Fail To Export";
                    base.RaiseOnExportFailure(info);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MSGManager->AddItem :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                p_objFolder = null;
                p_Params = null;
                info = null;
            }
            return itemCreated;
        }

        /// <summary>
        /// Abstarct implemetation of AddFolderItems.
        /// </summary>
        /// <param name="p_objFolder">folder object</param>
        /// <param name="p_Params">Additional params for saving file</param>
        /// <returns></returns>

        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_Params)
        {
            // Saves each CreateParams in order and raises one event per item. The result is true
            // only if all items saved, and an empty array returns true with no events.
            const string FUNC_NAME = "AddFolderItems";
            bool created = true;
            ItemInfo info = null;
            bool itemCreated = false;
            try
            {
                // A null array throws on Length here; the outer catch logs it and returns false.
                for (int iLoop = 0; iLoop < p_Params.Length; iLoop++)
                {
                    try
                    {
                        // Reset for each item so a previous success cannot carry into this item's
                        // event; info is a fresh ItemInfo for the same reason.
                        itemCreated = false;
                        info = new ItemInfo();
                        // An entry with no generic item is logged here and then reported as a
                        // failure by the finally below.
                        if (p_Params[iLoop].objGenericMsgItem != null)
                        {
                            Add(p_Params[iLoop], ref itemCreated, ref created, ref info);
                        }
                        else
                        {
                            MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + MessageClass.ErrMsg_GenericItemObj_Is_Null);
                        }
                    }
                    catch (Exception Ex)
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + Ex.Message);
                        MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
                        // The finally still runs after continue, so an item whose Add threw still
                        // gets an event, with info holding whatever Add filled before the throw.
                        continue;
                    }
                    finally
                    {
                        if (itemCreated)
                        {
                            //Raising OnSuccess Event.                       
                            base.RaiseOnExportSuccess(info);
                        }
                        else
                        {
                            // Also covers items skipped for a null generic item, which never reach
                            // Add.
                            created = false;
                            //Raising OnFailure Event.
                            info.ErrorMsg = "Fail To Export";
                            base.RaiseOnExportFailure(info);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                created = false;
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + FUNC_NAME + " :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                p_objFolder = null;
                p_Params = null;
            }
            return created;
        }

        /// <summary>
        /// Saves one item using the converter that matches its runtime type, retries once when that is
        /// allowed, and fills f_InfoObj for the event. It sets created to false on failure and
        /// never sets it back to true.
        /// </summary>
        private void Add(CreateParams p_Params, ref bool itemCreated, ref bool created, ref ItemInfo f_InfoObj)
        {            
            string savedFilePAth = null;
            Mail objMail = null;
            JournalItem objJournal = null;
            ContactItem objContact = null;
            TaskItem objTask = null;
            AppointmentItem objCalendar = null;
            NoteItem objStickyNote = null;
            
            // The converter is chosen by comparing the lowercased full runtime type name with
            // MessageClass.IPMClassConstants, so only exact types match and a subclass or unknown
            // type falls to default. A null CreateParams or item throws here before any case runs.
            switch (p_Params.objGenericMsgItem.GetType().ToString().ToLower())
            {
                case MessageClass.IPMClassConstants.Mail:
                    string TempDest = null;
                    if (p_Params != null)
                    {
                        if (!String.IsNullOrEmpty(p_Params.DestinationFolderPath) && !String.IsNullOrEmpty(p_Params.DestinationFileNameWithoutExtension))
                        {
                            // Only for mail, the intended path is rebuilt for OriginalFilePath:
                            // D:\Out\ and Hello give D:\Out\Hello.msg. It stays null if either
                            // part is empty.
                            TempDest = p_Params.DestinationFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + p_Params.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                        }
                    }
                    bool FileNameChanged;
                    // The converter reports through FileNameChanged whether it changed the name;
                    // this is copied into info next to the saved and intended paths.
                    itemCreated = m_objMailToMSGConverter.SaveMail(p_Params, out savedFilePAth, out FileNameChanged, DiskFullContinue);

                    // A failed save is retried once, only when the folder plus subject stays within
                    // the length limit and DiskFullContinue is set.
                    if (!itemCreated && (!IsLongFilePath(p_Params.DestinationFolderPath + System.IO.Path.DirectorySeparatorChar + ((Mail)p_Params.objGenericMsgItem).Subject) && DiskFullContinue))
                    {
                        // Example: a 200-character folder plus the separator and a 60-character
                        // subject make 261 characters, so there is no retry. With a 40-character
                        // subject the total is 241, and the save is tried again.
                        itemCreated = m_objMailToMSGConverter.SaveMail(p_Params, out savedFilePAth, out FileNameChanged, DiskFullContinue);
                    }
                    if (!itemCreated)
                    {
                        created = false;
                    }

                    objMail = (Mail)p_Params.objGenericMsgItem;

                    f_InfoObj.Subject = objMail.Subject;
                    f_InfoObj.Type = ItemType.mail;
                    f_InfoObj.EmlPath = objMail.m_strEMLFilePath;
                    f_InfoObj.SavedFilePath = savedFilePAth;
                    // Reaches the reader ID through the chain of item ID, folder ID and mailbox
                    // ID. A null link here throws out of Add after the save has already happened.
                    f_InfoObj.ReaderID = objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    f_InfoObj.FileNameChanged = FileNameChanged;
                    // EmlPath, FileNameChanged and OriginalFilePath are filled only for mail;
                    // other kinds leave them at ItemInfo's defaults.
                    f_InfoObj.OriginalFilePath = TempDest;
                    break;
                case MessageClass.IPMClassConstants.Contact:
                    itemCreated = m_ContactToMSGConverter.SaveContact(p_Params, out savedFilePAth, DiskFullContinue);

                    // For contacts the length test uses FullName, while the event info still takes
                    // Subject.
                    if (!itemCreated && (!IsLongFilePath(p_Params.DestinationFolderPath + System.IO.Path.DirectorySeparatorChar + ((ContactItem)p_Params.objGenericMsgItem).FullName) && DiskFullContinue))
                    {
                        itemCreated = m_ContactToMSGConverter.SaveContact(p_Params, out savedFilePAth, DiskFullContinue);
                    }
                    if (!itemCreated)
                    {
                        created = false;
                    }

                    objContact = (ContactItem)p_Params.objGenericMsgItem;
                                                
                    f_InfoObj.Subject = objContact.Subject;
                    f_InfoObj.Type = ItemType.contact;
                    f_InfoObj.SavedFilePath = savedFilePAth;
                    f_InfoObj.ReaderID = objContact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case MessageClass.IPMClassConstants.Journal:
                    itemCreated = m_JournalToMSGConverter.SaveJournal(p_Params, out savedFilePAth, DiskFullContinue);

                    if (!itemCreated && (!IsLongFilePath(p_Params.DestinationFolderPath + System.IO.Path.DirectorySeparatorChar + ((JournalItem)p_Params.objGenericMsgItem).Subject) && DiskFullContinue))
                    {
                        itemCreated = m_JournalToMSGConverter.SaveJournal(p_Params, out savedFilePAth, DiskFullContinue);
                    }
                    if (!itemCreated)
                    {
                        created = false;
                    }

                    objJournal = (JournalItem)p_Params.objGenericMsgItem;
                                                
                    f_InfoObj.Subject = objJournal.Subject;
                    f_InfoObj.Type = ItemType.journal;
                    f_InfoObj.SavedFilePath = savedFilePAth;
                    f_InfoObj.ReaderID = objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case MessageClass.IPMClassConstants.Task:
                    itemCreated = m_TaskToMSGConverter.SaveTask(p_Params, out savedFilePAth, DiskFullContinue);

                    if (!itemCreated && (!IsLongFilePath(p_Params.DestinationFolderPath + System.IO.Path.DirectorySeparatorChar + ((TaskItem)p_Params.objGenericMsgItem).Subject) && DiskFullContinue))
                    {
                        itemCreated = m_TaskToMSGConverter.SaveTask(p_Params, out savedFilePAth, DiskFullContinue);
                    }
                    if (!itemCreated)
                    {
                        created = false;
                    }

                    objTask = (TaskItem)p_Params.objGenericMsgItem;

                    f_InfoObj.Subject = objTask.Subject;
                    f_InfoObj.Type = ItemType.task;
                    f_InfoObj.SavedFilePath = savedFilePAth;
                    f_InfoObj.ReaderID = objTask.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case MessageClass.IPMClassConstants.StickyNote:
                    itemCreated = m_StickyNoteToMSGConverter.SaveStickyNotes(p_Params, out savedFilePAth, DiskFullContinue);

                    if (!itemCreated && (!IsLongFilePath(p_Params.DestinationFolderPath + System.IO.Path.DirectorySeparatorChar + ((NoteItem)p_Params.objGenericMsgItem).Subject) && DiskFullContinue))
                    {
                        itemCreated = m_StickyNoteToMSGConverter.SaveStickyNotes(p_Params, out savedFilePAth, DiskFullContinue);
                    }
                    if (!itemCreated)
                    {
                        created = false;
                    }

                    objStickyNote = (NoteItem)p_Params.objGenericMsgItem;

                    f_InfoObj.Subject = objStickyNote.Subject;
                    f_InfoObj.Type = ItemType.note;
                    f_InfoObj.SavedFilePath = savedFilePAth;
                    f_InfoObj.ReaderID = objStickyNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case MessageClass.IPMClassConstants.Calendar:
                    itemCreated = m_objCalendarToMSGConverter.SaveCalendar(p_Params, out savedFilePAth, DiskFullContinue);

                    if (!itemCreated && (!IsLongFilePath(p_Params.DestinationFolderPath + System.IO.Path.DirectorySeparatorChar + ((AppointmentItem)p_Params.objGenericMsgItem).Subject) && DiskFullContinue))
                    {
                        itemCreated = m_objCalendarToMSGConverter.SaveCalendar(p_Params, out savedFilePAth, DiskFullContinue);
                    }
                    if (!itemCreated)
                    {
                        created = false;
                    }

                    objCalendar = (AppointmentItem)p_Params.objGenericMsgItem;

                    f_InfoObj.Subject = objCalendar.Subject;
                    f_InfoObj.Type = ItemType.calendar;
                    f_InfoObj.SavedFilePath = savedFilePAth;
                    f_InfoObj.ReaderID = objCalendar.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                // No converter runs, so both flags are false, and info holds only what the caller
                // adds later, such as the failure message.
                default:
                    itemCreated = false;
                    created = false;
                    MessageClass.ObjLogger.Error("MSGManager->Add :: " + MessageClass.ErrMsg_Invalid_GenericItem);
                    break;
            }
            objMail = null;
            objContact = null;
            objJournal = null;
            objTask = null;
            objStickyNote = null;
            objCalendar = null;
        }

        #region Release

        /// <summary>
        /// Creates new guid for each object
        /// </summary>
        /// <returns>returns guid</returns>
        public override Guid GetWriterID()
        {
            return m_guid;
        }

        /// <summary>
        /// Releases the writer
        /// </summary>
        public override void Release()
        {
        }
        #endregion
    }
}
