/*
 * Writes exported messaging items as MSG files, as one implementation of the MSGWriter base. The
 * constructor sets up logging, wires the helpers' drive-full events to the base's
 * RaiseOnExportDriveFull, assigns a new writer GUID and loads the Aspose.Email licence. AddFolder
 * rebuilds a backslash-separated folder path under the destination folder one segment at a time.
 * AddItem and AddFolderItems pass each CreateParams to the private Add, which dispatches on the
 * item's runtime type, then report the outcome through the base's success or failure events.
 * Errors are logged through MessageClass.ObjLogger and turned into false results rather than
 * thrown.
 */
using System;
using System.Collections.Generic;

using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using System.IO;
using System.Collections;
using Aspose.Email;


namespace MSGWriter
{
    /// <summary>
    /// Callers use the public overrides, and the private Add is where an item's type decides how it
    /// is saved. The drive-full handlers only pass helper events on to the base class.
    /// </summary>
    class MSGManagerForAspose : MSGWriter
    {
        #region Global Declaration
        private const string CLASS_NAME="MSGManagerForAspose";
        /// <summary>
        /// Cleans folder names and creates folders for AddFolder; its drive-full event is passed on
        /// by m_objMethods_eDriveFullInfo.
        /// </summary>
        Methods m_objMethods;
        /// <summary>
        /// Saves mail items for Add; its drive-full event is passed on by
        /// m_objMailToMSGConverter_eDriveFullInfo.
        /// </summary>
        MailToMSGConverter m_objMailToMSGConverter;
        /// <summary>
        /// Root that AddFolder builds sub-folders beneath; trailing backslashes are trimmed before
        /// use, so "D:\Export\" and "D:\Export" behave alike.
        /// </summary>
        string m_DestinationFolderPath;
        /// <summary>
        /// Writer ID returned by GetWriterID.
        /// </summary>
        Guid m_guid;
        #endregion

        #region Initializer / Destructor - MSGManagerForAspose (Constructor)
        /// <summary>
        /// MS Msg Constructor
        /// </summary>
        /// <param name="p_strDestinationPath">destination path</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MSGManagerForAspose(string p_strDestinationPath)
        {
            // Any exception thrown before NewGuid runs leaves the ID as Guid.Empty.
            m_guid = Guid.Empty;

            // Every exception here is logged and swallowed, so construction never throws. A
            // failure at SetLicense comes after the helpers and the GUID are set, while a failure
            // creating Methods leaves both helpers null and the ID empty.
            try
            {
                // Reads the log4net settings from the application configuration file before this
                // class or its helpers write to the log.
                log4net.Config.XmlConfigurator.Configure();

                //----------- Assign Execution Path -----------
                m_DestinationFolderPath = p_strDestinationPath;

                //----------- Initialize Objects ------------
                m_objMethods = new Methods();
                // The helpers' drive-full events are wired before any save can run, so a full disk
                // during folder creation or mail saving reaches the base class.
                m_objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(m_objMethods_eDriveFullInfo);

                m_objMailToMSGConverter = new MailToMSGConverter();
                m_objMailToMSGConverter.eDriveFullInfo += new MailToMSGConverter.ExportDriveFullInfo(m_objMailToMSGConverter_eDriveFullInfo);

                //----------- Generate GUID for Writer ID ---------
                m_guid = Guid.NewGuid();
               
                // Setting Licence file
                License license = new License();
                // Application.StartupPath is the folder of the running executable, so the licence
                // file must sit beside it.
                license.SetLicense(System.Windows.Forms.Application.StartupPath + @"\Aspose.Email.lic");

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->MSGManager :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// DriveFull Event Handler for Sticky Note
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_StickyNoteToMSGConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->m_StickyNoteToMSGConverter_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// DriveFull Event Handler for Tasks
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_TaskToMSGConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->m_TaskToMSGConverter_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// DriveFull Event Handler for Journals
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_JournalToMSGConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->m_JournalToMSGConverter_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// DriveFull Event Handler for Contacts
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_ContactToMSGConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->m_ContactToMSGConverter_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// DriveFull Event Handler for Calendar
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objCalendarToMSGConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->m_objCalendarToMSGConverter_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// DriveFull Event Handler for Mail
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objMailToMSGConverter_eDriveFullInfo()
        {
            try
            {
                // Passes the mail converter's drive-full event to the base; the try stops an
                // exception from a base-class subscriber from propagating back into the
                // converter's save.
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->m_objMailToMSGConverter_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// DriveFull Event Handler for Details
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objMethods_eDriveFullInfo()
        {
            try
            {
                // Does the same for the Methods helper, whose event is subscribed in the
                // constructor.
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->m_objMethods_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        #endregion

        #region Public Override functions of MSGWriter Base Class
        /// <summary>
        /// This function creates the folder structure under the destination path
        /// </summary>
        /// <param name="p_objFolder">Folder Object containing all properties of Folder to be created</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool AddFolder(Folder p_objFolder)
        {
            const string METHOD_NAME = "AddFolder";

            // Ends up holding only the out value of the last CreateFolder call that completed, so
            // the result reflects the deepest segment; it stays false for a null folder or an
            // empty path.
            bool blnResult = false;
            string[] arrFolders = null;
            string strTempFolderPath = null;

            try
            {
                //--------- Validate Function Arguments -------------
                if (p_objFolder == null)
                {
                    MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + MessageClass.ErrMsg_FoderObject_Is_Null);
                    return blnResult;
                }

                //--------------- Add Folder to Folder Structure ------------------	
                try
                {
                    if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                    {
                        // Leading and trailing backslashes are stripped before splitting, so
                        // "\Inbox\Sub\" yields the segments "Inbox" and "Sub".
                        strTempFolderPath = p_objFolder.m_folderPath.Trim('\\');
                        arrFolders = strTempFolderPath.Split('\\');
                        string strFolderPathForCreation = m_DestinationFolderPath;
                        // With the destination "D:\Export\", the first segment is created under
                        // "D:\Export" and the second under the path that call returns.
                        strFolderPathForCreation = strFolderPathForCreation.TrimEnd('\\');
                        for (int intFoldersCount = 0; intFoldersCount < arrFolders.Length; intFoldersCount = intFoldersCount + 1)
                        {
                            try
                            {
                                // Each segment is cleaned separately, so invalid file-name
                                // characters are removed without touching the separators that
                                // produced the split.
                                string strFolderName = m_objMethods.RemoveInvalidCharsFromFileName(arrFolders[intFoldersCount]);
                                // The returned path becomes the parent for the next segment, which
                                // builds the nesting; a segment that throws is logged, and the
                                // next segment is created under the last parent that was reached.
                                strFolderPathForCreation = m_objMethods.CreateFolder(strFolderPathForCreation, strFolderName, out blnResult);
                            }
                            catch (Exception)
                            {
                                MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + MessageClass.ErrMsg_FolderCreation_Failed);
                            }
                        }
                    }
                    else
                    {
                        MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + MessageClass.ErrMsg_FolderPath_Is_Null);
                    }
                }
                catch (Exception exAdd)
                {
                    MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + exAdd.Message);
                }
            }
            catch (Exception exAddFolder)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + exAddFolder.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + exAddFolder.Message);
            }
            finally
            {
                p_objFolder = null;
                arrFolders = null;
                strTempFolderPath = null;
            }

            return blnResult;
        }

        /// <summary>
        /// This function adds multiple items to Folders
        /// </summary>
        /// <param name="p_objFolder">Opened Folder (e.g. Inbox) </param>
        /// <param name="p_objParams">Creation Parameters which need type of Item to Create, output folder Name, Path, allow duplicates, MessageItem, It's Cnten, UUI </param>
        /// <returns>1/0</returns>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            const string METHOD_NAME = "AddFolderItems";

            // An empty params array leaves this true, so zero items count as success. A null array
            // throws on Length and is caught below, which gives false.
            bool blnResult = true;
            ItemInfo objItemInfo = null;
            bool blnIsItemCreated = false;

            try
            {
                //--------------- Add Items to Folder ------------------	
                try
                {
                    for (int intItemCount = 0; intItemCount < p_objParams.Length; intItemCount = intItemCount + 1)
                    {
                        // Reset per item because Add sets it only on the mail path; without the
                        // reset, a previous item's success would be reported for an unsupported
                        // item.
                        blnIsItemCreated = false;

                        try
                        {
                            try
                            {
                                // A new ItemInfo for each item gives each event its own object, so
                                // data filled in for one item never appears in the next item's
                                // event.
                                objItemInfo = new ItemInfo();

                                // An item with no generic message object is logged and then
                                // reported as a failed export, which clears the overall result.
                                if (p_objParams[intItemCount].objGenericMsgItem != null)
                                {
                                    Add(p_objParams[intItemCount], ref blnIsItemCreated, ref blnResult, ref objItemInfo);
                                }
                                else
                                {
                                    MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + MessageClass.ErrMsg_GenericItemObj_Is_Null);
                                }
                            }
                            catch (Exception exAdd)
                            {
                                MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + exAdd.Message);
                                MessageClass.ObjLogger.Error("StackTrace :: " + exAdd.StackTrace);
                            }
                        }
                        finally
                        {
                            // Runs whether Add returned or threw and decides from whatever Add had
                            // set. An exception thrown after the save succeeded still reports
                            // success, while one thrown earlier reports failure.
                            if (blnIsItemCreated)
                            {
                                RaiseOnExportSuccess(objItemInfo);
                            }
                            else
                            {
                                blnResult = false;
                                // The failure event carries this fixed message together with
                                // whatever Add filled in, such as the subject and EML path.
                                objItemInfo.ErrorMsg = "Fail To Export";
                                RaiseOnExportFailure(objItemInfo);
                            }
                        }
                    }
                }
                catch (Exception exAddItems)
                {
                    blnResult = false;
                    MessageClass.ObjLogger.Error("MSGManagerForAspose->" + METHOD_NAME + " :: " + exAddItems.Message);
                    MessageClass.ObjLogger.Error("StackTrace :: " + exAddItems.StackTrace);
                }

            }
            finally
            {
                p_objFolder = null;
                p_objParams = null;
            }

            // Stays true unless some item failed or the loop itself failed.
            return blnResult;
        }

        /// <summary>
        /// This function adds an item to Folder
        /// </summary>
        /// <param name="p_objFolder">Opened Folder (e.g. Inbox) </param>
        /// <param name="p_objParams">Creation Parameters which need type of Item to Create, output folder Name, Path, allow duplicates, MessageItem, It's Cnten, UUI </param>
        /// <returns>1/0</returns>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            // The method returns blnIsItemCreated, so what Add writes here does not change the
            // result.
            bool blnResult = false;

            ItemInfo objItemInfo = new ItemInfo();
            bool blnIsItemCreated = false;

            try
            {
                // A null generic item makes Add throw. The catch below logs it, no export event is
                // raised and false is returned. An exception thrown after a successful save
                // returns true without an event.
                Add(p_objParams, ref blnIsItemCreated, ref blnResult, ref objItemInfo);
                if (blnIsItemCreated)
                {
                    RaiseOnExportSuccess(objItemInfo);
                }
                else
                {
                    objItemInfo.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(objItemInfo);
                }
            }
            catch (Exception exAddItem)
            {
                MessageClass.ObjLogger.Error("MSGManagerForAspose->AddItem :: " + exAddItem.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + exAddItem.Message);
            }
            finally
            {
                p_objFolder = null;
                p_objParams = null;
                objItemInfo = null;
            }

            return blnIsItemCreated;
        }

        /// <summary>
        /// This function gets ID of this class
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Guid GetWriterID()
        {
            // The ID is fixed at construction, so every call on one writer returns the same GUID.
            return m_guid;
        }

        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            // Only the CreateParams[] overload saves items.
            return false;
        }

        /// <summary>
        /// This writer holds no resources to release
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Release()
        {

        }

        #endregion

        #region Private Functions

        /// <summary>
        /// This function Saves MSG file on the desired path..
        /// </summary>
        /// <param name="p_Params">Create parameters object</param>
        /// <param name="itemCreated">To know whether item is Created or not</param>
        /// <param name="created">Set to false when the item could not be created</param>
        /// <param name="f_InfoObj">API item info object</param>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Add(CreateParams p_Params, ref bool itemCreated, ref bool created, ref ItemInfo f_InfoObj)
        {
            // Filled by SaveMail with the saved file's path and copied into the item info for the
            // export events.
            string f_strMsgFilePath = null;
            // Receives SaveMail's report of whether the file name changed; it is passed on as
            // ItemInfo.FileNameChanged.
            bool f_blnFileNameChanged = false;
            Mail f_objMail = null;

            // Dispatch is on the lower-cased full type name, so renaming or moving a
            // TORTEZA.SysMessagingItems class sends its items to the default branch, where they
            // are reported as failures.
            switch ((p_Params.objGenericMsgItem).GetType().ToString().ToLower())
            {
                // GetType returns the runtime type, so only that exact Mail class reaches the
                // converter; a subclass has a different name and falls to the default branch.
                case "torteza.sysmessagingitems.mail":
                    {
                        // SaveMail receives the whole CreateParams and the base's
                        // DiskFullContinue; a false return also clears the overall result held by
                        // the caller.
                        itemCreated = m_objMailToMSGConverter.SaveMail(p_Params, out f_strMsgFilePath, out f_blnFileNameChanged, DiskFullContinue);
                        if (itemCreated == false)
                        {
                            created = false;
                        }

                        // The info is filled in after the save whether or not it succeeded, so
                        // failure events still carry the subject, EML path and reader ID. A null
                        // link in the mail's ID chain throws here after the file has already been
                        // saved.
                        f_objMail = (Mail)(p_Params.objGenericMsgItem);
                        f_InfoObj.Subject = f_objMail.Subject;
                        f_InfoObj.Type = ItemType.Mail;
                        f_InfoObj.EmlPath = f_objMail.m_strEMLFilePath;
                        f_InfoObj.SavedFilePath = f_strMsgFilePath;
                        f_InfoObj.ReaderID = f_objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        f_InfoObj.FileNameChanged = f_blnFileNameChanged;
                    }
                    break;
                // These types are accepted but not written. itemCreated keeps the false that the
                // callers set, so they are reported as failed exports, and AddFolderItems then
                // clears its overall result.
                case "torteza.sysmessagingitems.contactitem":
                    break;
                case "torteza.sysmessagingitems.journalitem":
                    break;
                case "torteza.sysmessagingitems.taskitem":
                    break;
                case "torteza.sysmessagingitems.noteitem":
                    break;
                case "torteza.sysmessagingitems.appointmentitem":
                    break;
                default:
                    // Any other type clears both flags and is logged, which gives the same failure
                    // report as the skipped types.
                    itemCreated = false;
                    created = false;
                    MessageClass.ObjLogger.Error("MSGManagerForAspose->Add :: " + MessageClass.ErrMsg_Invalid_GenericItem);
                    break;
            }
            f_objMail = null;
        }

        #endregion

    }
}
