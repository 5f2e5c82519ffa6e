/*
 * Exports messaging items (mail, appointments, contacts, journal entries, notes and tasks) as HTML
 * files and builds the matching folder tree on disk. The constructor creates one shared helper
 * plus one converter per item type and routes each helper's or converter's drive-full event into
 * the base class's drive-full notification. AddFolder mirrors a mailbox folder path under the
 * destination root, while AddItem and AddFolderItems pass each CreateParams to Add. Add picks the
 * converter by the item's runtime type and fills an ItemInfo, which the callers then report
 * through the success or failure events.
 */
using System;
using System.Collections.Generic;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;

namespace HTMLWriter
{
    internal class HTMLManager : HTMLWriter
    {
        private const string CLASS_NAME = "HTMLManager";
        /// <summary>
        /// Shared helper used for cleaning folder names, creating folders and building contact
        /// subjects; its drive-full event is forwarded like the converters'.
        /// </summary>
        private HtmlWriter.Methods m_objMethods = null;
        /// <summary>
        /// One converter per item type; Add calls exactly one of them for each item, chosen by the
        /// item's runtime type name.
        /// </summary>
        private HtmlWriter.MailToHtmlConverter m_objMailToHtmlConverter = null;
        private CalendarToHtmlConverter m_objCalendarToHtmlConverter = null;
        private ContactToHtmlConverter m_objContactToHtmlCOnverter = null;
        private TaskToHtmlConverter m_objTaskToHtmlConverter = null;
        private JournalToHtmlConverter m_objJournalToHtmlConverter = null;
        private StickyNotesToHtmlConverter m_objStickyNotesToHtmlConverter = null;

        /// <summary>
        /// Root under which AddFolder builds the folder tree; Add does not read it and saves to the
        /// folder given in each CreateParams instead.
        /// </summary>
        string m_DestinationFolderPath;
        /// <summary>
        /// Writer identity returned by GetWriterID; it stays Guid.Empty if the constructor throws
        /// before the last step.
        /// </summary>
        Guid m_guid;
        public HTMLManager(string DestinationFolderPath)
        {
            // If any step throws, the error is logged and the constructor still returns, so the
            // fields after the failing step stay null and later calls that use them will throw.
            try
            {
                log4net.Config.XmlConfigurator.Configure();
                
                m_DestinationFolderPath = DestinationFolderPath;
                m_objMethods = new HtmlWriter.Methods();
                // Subscribe before any export runs so a full drive reported during the first save
                // still reaches RaiseOnExportDriveFull.
                m_objMethods.eDriveFullInfo += new HtmlWriter.Methods.ExportDriveFullInfo(m_objMethods_eDriveFullInfo);
                m_objMailToHtmlConverter = new HtmlWriter.MailToHtmlConverter();
                m_objMailToHtmlConverter.eDriveFullInfo += new HtmlWriter.MailToHtmlConverter.ExportDriveFullInfo(m_objMailToHtmlConverter_eDriveFullInfo);
                m_objCalendarToHtmlConverter = new CalendarToHtmlConverter();
                m_objCalendarToHtmlConverter.eDriveFullInfo += new CalendarToHtmlConverter.ExportDriveFullInfo(m_objCalendarToHtmlConverter_eDriveFullInfo);
                m_objContactToHtmlCOnverter = new ContactToHtmlConverter();
                m_objContactToHtmlCOnverter.eDriveFullInfo += new ContactToHtmlConverter.ExportDriveFullInfo(m_objContactToHtmlCOnverter_eDriveFullInfo);
                m_objTaskToHtmlConverter = new TaskToHtmlConverter();
                m_objTaskToHtmlConverter.eDriveFullInfo += new TaskToHtmlConverter.ExportDriveFullInfo(m_objTaskToHtmlConverter_eDriveFullInfo);
                m_objJournalToHtmlConverter = new JournalToHtmlConverter();
                m_objJournalToHtmlConverter.eDriveFullInfo += new JournalToHtmlConverter.ExportDriveFullInfo(m_objJournalToHtmlConverter_eDriveFullInfo);
                m_objStickyNotesToHtmlConverter = new StickyNotesToHtmlConverter();
                m_objStickyNotesToHtmlConverter.eDriveFullInfo += new StickyNotesToHtmlConverter.ExportDriveFullInfo(m_objStickyNotesToHtmlConverter_eDriveFullInfo);
                m_guid = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->HTMLManager :: " + ex.Message);
                HtmlWriter.MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each handler only forwards to RaiseOnExportDriveFull, so all seven sources raise one
        /// common notification; any exception from its subscribers goes back to the helper or
        /// converter that raised the event.
        /// </summary>
        private void m_objStickyNotesToHtmlConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        private void m_objJournalToHtmlConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        private void m_objTaskToHtmlConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        private void m_objCalendarToHtmlConverter_eDriveFullInfo()
        {
           RaiseOnExportDriveFull();
        }

        private void m_objContactToHtmlCOnverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objMethods_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        /// <summary>
        /// Unlike the other handlers, this one logs and swallows exceptions thrown while raising
        /// the notification, so they never reach the mail converter.
        /// </summary>
        private void m_objMailToHtmlConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception exp)
            {
                HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->m_objMailToHtmlConverter_eDriveFullInfo :: " + exp.Message);
                HtmlWriter.MessageClass.ObjLogger.Error("Stack Strace :: " + exp.StackTrace);
            }
        }

        #region Interface Methods
        /// <summary>
        /// This method creates folder on the Drive
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <returns></returns>
        public override bool AddFolder(Folder p_objFolder)
        {
            String strMethodName = "AddFolder";
            bool blnRetVal = false;
            string[] arrFolderSeperater = null;
            string strFolders = null;
            try
            {
                if (p_objFolder == null)
                {
                    HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + HtmlWriter.MessageClass.ErrMsg_FolderObject_Is_Null);
                    return false;
                }
                try
                {
                        // An empty or null folder path is logged and creates nothing, so the
                        // method returns false.
                        if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                        {
                            // Leading and trailing backslashes are stripped first so Split yields
                            // no empty first or last segment; for example "\Inbox\Work\" becomes
                            // "Inbox\Work" and then the segments "Inbox" and "Work".
                            strFolders = p_objFolder.m_folderPath.Trim(new char[] { '\\' });
                            //Get individual folders
                            arrFolderSeperater = strFolders.Split(new char[] { '\\' });
                            // If m_DestinationFolderPath is null this throws, the inner catch logs
                            // it, and false is returned.
                            string strDestinationFolderPath = m_DestinationFolderPath.TrimEnd(new char[] { '\\' });
                            // The path returned by CreateFolder becomes the parent for the next
                            // segment, so segments nest in order. For example, root "C:\Out\" and
                            // segments "Inbox","Work" first create Inbox under "C:\Out", then Work
                            // under the path returned for Inbox.
                            for (int i = 0; i < arrFolderSeperater.Length; i++)
                            {
                                try
                                {
                                    // Each segment is cleaned separately so characters invalid in
                                    // a file name cannot break the path; the separators have
                                    // already been removed by Split.
                                    string strTempFolderName = m_objMethods.RemoveInvalidCharsFromFileName(arrFolderSeperater[i]);
                                    // Create Sub-Folders
                                    strDestinationFolderPath = m_objMethods.CreateFolder(strDestinationFolderPath, strTempFolderName, out blnRetVal);
                                    if (!blnRetVal)
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // A failing segment is logged and the loop goes on with the
                                    // next one, using whatever path the last successful call left
                                    // in strDestinationFolderPath.
                                    HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + HtmlWriter.MessageClass.ErrMsg_FolderCreation_Failed);
                                }
                            }
                        }
                        else
                        {
                            HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + HtmlWriter.MessageClass.ErrMsg_FolderPath_Is_Null);
                        }
                }
                catch (Exception exp)
                {
                    HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + exp.Message);
                }
            }
            catch (Exception exp)
            {
                HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + exp.Message);
                HtmlWriter.MessageClass.ObjLogger.Error("StackTrace :: " + exp.Message);
            }
            finally
            {
                p_objFolder = null;
                arrFolderSeperater = null;
                strFolders = null;
            }
            // Holds only the result of the last CreateFolder call, so earlier failed segments do
            // not change it.
            return blnRetVal;
        }// End AddFolder

        /// <summary>
        /// This method creates an item on the Drive
        /// </summary>
        /// <param name="p_Params"></param>
        /// <returns></returns>
        public override bool AddItem(Folder p_objFolder, CreateParams p_Params)
        {
            bool blnRetVal = false;

            // Add fills this object with the item's details, and it is then sent with the success
            // or failure event.
            ItemInfo objItemInfo = new ItemInfo();
            bool blnIsCreated = false;
            try
            {
                // The overall flag Add updates is not used here; the result is blnIsCreated alone.
                Add(p_Params, ref blnIsCreated, ref blnRetVal, ref objItemInfo);
                if (blnIsCreated)
                {   
                    RaiseOnExportSuccess(objItemInfo);
                }

                else
                {
                    objItemInfo.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(objItemInfo);
                }

                

            }
            catch (Exception exp)
            {
                HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->AddItem :: " + exp.Message);
                HtmlWriter.MessageClass.ObjLogger.Error("StackTrace :: " + exp.Message);
            }
            finally
            {
                p_objFolder = null;
                p_Params = null;
                objItemInfo = null;
            }
            return blnIsCreated;
        }


        /// <summary>
        /// This method creates the items of a folder on the Drive
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <returns></returns>
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_Params)
        {
            String strMethodName = "AddFolderItems";
            String strExportedFilePath = string.Empty;
            // Starts true and is cleared by any failed item. The batch result is false if any item
            // failed, but the loop still goes on to the remaining items.
            bool blnResult = true;
            ItemInfo objItemInfo = null;
            bool blnIsCreated = false;
            try
            {
                // A null p_Params throws here and is handled by the outer catch, so the method
                // returns false; an empty array returns true and raises no events.
                for (int i = 0; i < p_Params.Length; i++)
                {
                    try
                    {
                        blnIsCreated = false;
                        // A fresh ItemInfo for each item keeps details from one item out of
                        // another item's event.
                        objItemInfo = new ItemInfo();
                        
                        // An item with no message object skips Add; blnIsCreated stays false, so
                        // the finally block reports it as a failure.
                        if (p_Params[i].objGenericMsgItem != null)
                        {
                            Add(p_Params[i], ref blnIsCreated, ref blnResult, ref objItemInfo);
                        }
                        else
                        {
                            HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + HtmlWriter.MessageClass.ErrMsg_GenericMsgClassObj_Is_Null);
                        }
                    }
                    catch (Exception exp)
                    {
                        HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + exp.Message);
                        HtmlWriter.MessageClass.ObjLogger.Error("StackTrace :: " + exp.StackTrace);
                    }
                    finally
                    {
                        // Runs after both success and exception, so every array element raises
                        // exactly one success or failure event, including elements whose
                        // processing threw.
                        if (blnIsCreated)
                        {
                           RaiseOnExportSuccess(objItemInfo);
                        }

                        else
                        {
                            blnResult = false;
                            objItemInfo.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(objItemInfo);
                        }
                    }
                }
            }
            catch(Exception exp)
            {
                blnResult = false;
                HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->" + strMethodName + " :: " + exp.Message);
                HtmlWriter.MessageClass.ObjLogger.Error("StackTrace :: " + exp.StackTrace);
            }
            finally
            {
                p_objFolder = null;
                p_Params = null;
            }
            return blnResult;

        }

        /// <summary>
        /// itemCreated reports this single item; created is only ever set to false here, never to
        /// true, so a batch flag that callers start at true stays false once any item fails.
        /// </summary>
        private void Add(CreateParams p_Params,ref bool itemCreated,ref bool created, ref ItemInfo f_InfoObj)
        {
            string strPath = null;
            // Matching uses the exact lower-cased full type name, so only these exact types are
            // handled; a derived type has a different name and falls to the default case. A null
            // objGenericMsgItem throws here.
            switch (p_Params.objGenericMsgItem.GetType().ToString().ToLower())
            {
                case "torteza.sysmessagingitems.mail" :
                    string strOrignalFilePath = null;
                    // Worked example: DestinationFolderPath "C:\Out\Inbox\" and name "Hello" give
                    // "C:\Out\Inbox\Hello" followed by FileExtension; it is built before SaveMail
                    // and stored as OriginalFilePath, next to the path SaveMail returns and its
                    // file-name-changed flag.
                    if (p_Params != null && !string.IsNullOrEmpty(p_Params.DestinationFolderPath) && !string.IsNullOrEmpty(p_Params.DestinationFileNameWithoutExtension))
                        strOrignalFilePath = p_Params.DestinationFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + p_Params.DestinationFileNameWithoutExtension + HtmlWriter.MessageClass.FileExtension;
                    bool blnFileNameChanged = false;
                    // itemCreated is set before the ItemInfo fields are filled, so if a later line
                    // throws (such as a null link in the ID chain), callers see the item as
                    // created even though the info is incomplete.
                    itemCreated = m_objMailToHtmlConverter.SaveMail(p_Params, out strPath,out blnFileNameChanged);
                    if (!itemCreated)
                        created = false;
                    Mail msg = (Mail)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = msg.Subject;
                    // Every branch records ItemType.MAIL; only this branch sets EmlPath,
                    // FileNameChanged and OriginalFilePath.
                    f_InfoObj.Type = ItemType.MAIL;            
                    f_InfoObj.EmlPath = msg.m_strEMLFilePath;
                    f_InfoObj.SavedFilePath = strPath;
                    // The reader ID is read through the item's ID, its folder ID and its mailbox
                    // ID; any null link throws to the caller.
                    f_InfoObj.ReaderID = msg.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    f_InfoObj.FileNameChanged = blnFileNameChanged;
                    f_InfoObj.OriginalFilePath = strOrignalFilePath;
                    break;
                case "torteza.sysmessagingitems.appointmentitem":
                    itemCreated = m_objCalendarToHtmlConverter.SaveCalendar(p_Params, out strPath);
                    if (!itemCreated)
                        created = false;
                    AppointmentItem app = (AppointmentItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = app.Subject;
                    f_InfoObj.Type = ItemType.MAIL;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = strPath;
                    f_InfoObj.ReaderID = app.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case "torteza.sysmessagingitems.contactitem":
                    itemCreated = m_objContactToHtmlCOnverter.SaveContact(p_Params, out strPath);
                    if (!itemCreated)
                        created = false;
                    ContactItem login = (ContactItem)p_Params.objGenericMsgItem;
                    // Contacts store a name built by the helper, not a subject field.
                    f_InfoObj.Subject = m_objMethods.GetContactFileName(login);
                    f_InfoObj.Type = ItemType.MAIL;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = strPath;
                    f_InfoObj.ReaderID = login.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case "torteza.sysmessagingitems.journalitem":
                    itemCreated = m_objJournalToHtmlConverter.SaveJournal(p_Params, out strPath);
                    if (!itemCreated)
                        created = false;
                    JournalItem jrnl = (JournalItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = jrnl.Subject;
                    f_InfoObj.Type = ItemType.MAIL;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = strPath;
                    f_InfoObj.ReaderID = jrnl.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case "torteza.sysmessagingitems.noteitem":
                    itemCreated = m_objStickyNotesToHtmlConverter.SaveStickyNotes(p_Params, out strPath);
                    if (!itemCreated)
                        created = false;
                    NoteItem nte = (NoteItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = nte.Subject;
                    f_InfoObj.Type = ItemType.MAIL;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = strPath;
                    f_InfoObj.ReaderID = nte.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case "torteza.sysmessagingitems.taskitem":
                    itemCreated = m_objTaskToHtmlConverter.SaveTask(p_Params, out strPath);
                    if (!itemCreated)
                        created = false;
                    TaskItem tsk = (TaskItem)p_Params.objGenericMsgItem;
                    f_InfoObj.Subject = tsk.Subject;
                    f_InfoObj.Type = ItemType.MAIL;
                    f_InfoObj.EmlPath = null;
                    f_InfoObj.SavedFilePath = strPath;
                    f_InfoObj.ReaderID = tsk.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                // Any other item type is logged and counted as a failed item without calling a
                // converter or touching the ItemInfo.
                default:
                    itemCreated = false;
                    created = false;
                    HtmlWriter.MessageClass.ObjLogger.Error("HTMLManager->Add :: " + HtmlWriter.MessageClass.ErrMsg_Invalid_GenericItem);
                    break;
            }
        }// End Add
        /// <summary>
        /// This method will return GUID. GUID unique identification for the writer
        /// </summary>
        /// <returns></returns>
        public override Guid GetWriterID()
        {
            // Returns the same Guid for the whole life of this instance, since it is set only once
            // in the constructor.
            return m_guid;
        }

        /// <summary>
        /// Raises no success or failure events for any input.
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            // Only the CreateParams[] overload saves items.
            return false;
        }

        /// <summary>
        /// Does nothing; the converters and their event subscriptions stay attached to this
        /// instance.
        /// </summary>
        public override void Release()
        {
        }
        #endregion

    }
}
