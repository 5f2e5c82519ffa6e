/*
 * Resumes reader processing, indexes contact items with their attachments, and routes log writes
 * and record counts either to the connected service client or to local storage. A contact passed
 * to DequeueContact has its indexing fields filled and its attachments turned into index entries
 * by getAttachIndexObj, and the result goes to m_objSearchManager.Index. When image processing is
 * on, each image attachment is written to a temporary file, checked with ImageReader, and its
 * unique ID is stored in HumanImageAttachmentId if the check is positive. ImageExtensionList is
 * filled by LoadFileExtensionsAndTheirCategory from a decrypted XML file, so that method must run
 * before any attachment can be recognised as an image. Most methods catch exceptions, log them
 * through m_objLogFile and return a default value instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using TORTEZA.SysMessagingItems;
using Logger;
using MailXaminerClient;
using TORTEZA.MailExaminerCommon;

namespace MailExaminerManager
{
    public partial class MailExaminerManager
    {
        #region Public Methods

        /// <summary>
        /// Marks p_ReaderId as busy in m_FolderHT for the whole reader-manager Resume call, then
        /// clears the mark and signals myIndexAutoResetEvent. Returns false when m_objReaderManager
        /// is null or anything throws; the exception is only logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Resume(string FilePath, string caseId, out string LastErrorMsg, out int ErrorCode, out string DestinationPath, string p_ReaderId)
        {
            string METHOD_NAME = "Resume";

            LastErrorMsg = string.Empty;
            ErrorCode = 0;
            DestinationPath = string.Empty;
            bool Status = false;

            try
            {
                // Without a reader manager nothing is started, and the out parameters keep their
                // empty defaults.
                if (m_objReaderManager != null)
                {
                    // Both branches leave the entry true, so a reader that was resumed before does
                    // not cause a duplicate-key error on the Hashtable.
                    if(!m_FolderHT.Contains(p_ReaderId))
                       m_FolderHT.Add(p_ReaderId, true);
                    else
                       m_FolderHT[p_ReaderId] = true;

                    // Reset before the dequeue thread starts, so this resume run can raise the
                    // advanced-scan indexing event once more.
                    m_raiseIndexingEventOnceForAdvScan = false;
                    // The dequeue thread is started before the blocking Resume call so items the
                    // reader produces during the resume can be consumed while it runs.
                    StartDequeueThread(p_ReaderId, FilePath);
                    // The out parameters are filled by the reader manager, which overrides the
                    // defaults set above.
                    Status = m_objReaderManager.Resume(FilePath, caseId, out LastErrorMsg, out ErrorCode, out DestinationPath);
                    // The flag goes back to false only after Resume has returned, so code reading
                    // m_FolderHT sees the reader as active for the whole call.
                    if(m_FolderHT.Contains(p_ReaderId))
                    {
                        m_FolderHT[p_ReaderId] = false;
                    }
                    // Signalled after the flag is cleared, so a thread woken by this event already
                    // sees the reader as finished.
                    myIndexAutoResetEvent.Set();
                }
                else
                {
                    Status = false;
                }
            }
            catch (Exception ex)
            {
                // Status stays false here even if the reader manager had already succeeded before
                // a later step threw.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return Status;
        }

        /// <summary>
        /// Delegates straight to the reader manager with no null check and no catch, so any
        /// exception, including one caused by a null m_objReaderManager, reaches the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetLastErrorCode(string FilePath, string caseId, out string ErrorMsg)
        {
            return m_objReaderManager.GetLastErrorCode(FilePath, caseId, out ErrorMsg);
        }

        /// <summary>
        /// Returns the reader manager's dictionary of supported readers, or null when the manager
        /// is missing or the call fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Dictionary<string, object> GetAllSupportedSourceTypesDictionary()
        {
            Dictionary<string, object> dicSupportedReaders = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    dicSupportedReaders = m_objReaderManager.GetAllReaders_dictionary();
                }
                else
                {
                    // Thrown only so that the catch below logs the missing manager; the caller
                    // gets null and no exception.
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                // Logged under the name "GetAllSupportedSourceTypes", not this method's own name.
                m_objLogFile.LogError(CLASS_NAME, "GetAllSupportedSourceTypes", ex);
            }

            // Null means either no reader manager or a failed lookup; callers cannot tell the two
            // apart.
            return dicSupportedReaders;
        }

        #endregion


        #region Private/Internal Methods

        /// <summary>
        /// This function actual write data in to Index File
        /// </summary>
        /// <param name="p_obj"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void DequeueContact(object p_obj, PrinoVex.ISearch.WorkerCounter objWorkerCount, string f_FolderID)
        {
            // Declared outside the try so the finally block can release the contact's attachment
            // list.
            ContactItem objContact = null;
            
            Hashtable ht = null;

            Hashtable htDate = null;
            List<string> htConcatFieldName = null;

            try
            {
                
                // A p_obj that is not a ContactItem makes this cast throw; the error is logged and
                // nothing is indexed.
                objContact = (ContactItem)p_obj;

                // Asks for the field list of the "ContactField" section in the indexing-fields
                // XML; htDate and htConcatFieldName come back as out values and are passed on to
                // IndexParams unchanged.
                ht = m_objSearchManager.GetListOfFieldsForIndexing(m_IndexingFieldsXmlFilePath, "ContactField", out htDate, out htConcatFieldName); // For Contact

                // Fills ht and htDate in place with this contact's values; both are passed by ref,
                // so the tables filled here are the ones the index call receives.
                FillHashTableWithIndexingFieldsValues(ref ht, ref htDate, objContact);

                PrinoVex.ISearch.IndexParams objIndexParam = new PrinoVex.ISearch.IndexParams();
                // Contacts have no source file, so FilePath is left empty and the item is
                // identified only through Id.
                objIndexParam.FilePath = "";
                objIndexParam.Id = objContact.Contact_ID;
                objIndexParam.Fields = ht;
                objIndexParam.DateFields = htDate;
                // Returns null when the contact has no attachments; otherwise the array can
                // contain null slots for embedded items that are not of type Mail.
                objIndexParam.AttachmentObj = getAttachIndexObj(objContact.Attachments);
                objIndexParam.objWorkerCount = objWorkerCount;
                objIndexParam.FolderID = f_FolderID;
                objIndexParam.SearchableFieldNames = htConcatFieldName;
                // The global flag decides whether the search manager also builds one concatenated
                // field from the searchable names in htConcatFieldName.
                objIndexParam.ConcatAllSearchableFieldsIntoNewField = Classes.MessageClass.PerformGlobalSearchOnSingleConcatenatedField; 

                // Runs only after every field is set; an exception here is logged and the contact
                // is simply not indexed.
                m_objSearchManager.Index(objIndexParam);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DequeueContact", ex);

            }
            finally
            {
                // Clears Attachments on the contact object itself, so after this call the caller's
                // ContactItem no longer holds its attachment list.
                if (objContact.Attachments != null)
                {
                    objContact.Attachments = null;
                }
                objContact = null;
                p_obj = null;
                objWorkerCount = null;
            }
        }

        /// <summary>
        /// This function compress the Contact Id using Reader Id, Mailbox Id and Folder Id
        /// </summary>
        /// <param name="objContactID"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getContactIDStr(ContactID objContactID)
        {
            string METHOD_NAME = "getContactIDStr";
            string strExtractorID = "";
            try
            {
                FolderID objFolderID = objContactID.m_objFolderID;
                MailboxID objMailBoxID = objContactID.m_objFolderID.m_objMailboxId;

                // The four parts are read by name from the ID objects with GetFieldValue instead
                // of through typed members.
                object strContactID = GetFieldValue(objContactID, "strContactID");
                object strReaderID = GetFieldValue(objMailBoxID, "m_strReaderID");
                object strMailBoxID = GetFieldValue(objMailBoxID, "m_strMailboxID");
                object strFolderID = GetFieldValue(objFolderID, "m_strFolderID");

                // Joins the parts with underscores in reader, mailbox, folder, contact order; for
                // example "R1", "M2", "F3", "C4" give "R1_M2_F3_C4". A null part adds nothing, so
                // "R1__F3_C4" is possible.
                strExtractorID = strReaderID + "_" + strMailBoxID + "_" + strFolderID + "_" + strContactID;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                objContactID = null;
            }

            // An empty string means building the ID failed; the error has already been logged.
            return strExtractorID;
        }

        /// <summary>
        /// This function compress the mail Id using Reader Id, Mailbox Id and Folder Id
        /// </summary>
        /// <param name="objMailID"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getMailIDStr(MailID objMailID)
        {
            string METHOD_NAME = "getMailIDStr";
            string strExtractorID = "";
            try
            {
                FolderID objFolderID = objMailID.m_objFolderID;
                MailboxID objMailBoxID = objMailID.m_objFolderID.m_objMailboxId;

                // Same scheme as getContactIDStr, but the last part is the mail ID, read from the
                // field "m_strMailID".
                object strMailID = GetFieldValue(objMailID, "m_strMailID");
                object strReaderID = GetFieldValue(objMailBoxID, "m_strReaderID");
                object strMailBoxID = GetFieldValue(objMailBoxID, "m_strMailboxID");
                object strFolderID = GetFieldValue(objFolderID, "m_strFolderID");

                // For example reader "R1", mailbox "M2", folder "F3" and mail "X9" give
                // "R1_M2_F3_X9".
                strExtractorID = strReaderID + "_" + strMailBoxID + "_" + strFolderID + "_" + strMailID;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                objMailID = null;
            }

            return strExtractorID;
        }


        /// <summary>
        /// Resolves a field name to a contact value, comparing names without regard to case. ID
        /// names and the body field get special handling; any other name falls back to a public
        /// property of ContactItem. FullName and EmailAddress are then rebuilt afterwards. Returns
        /// null for unknown names, for a null name (ToLower throws and the error is logged) or when
        /// the object is not a ContactItem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object GetContactPropertyValue(object objectToCheck, string propertyName)
        {
            object objValue = null;

            try
            {
                ContactItem objItem = (ContactItem)objectToCheck;
                ContactID objID = objItem.Contact_ID;
                FolderID objFolderID = objID.m_objFolderID;
                MailboxID objMailboxID = objFolderID.m_objMailboxId;

                // Each comparison lowercases both sides, so "M_STRFOLDERID" matches as well.
                if (propertyName.ToLower() == "m_strFolderID".ToLower())
                {
                    // The folder name returns the folder's unique ID, not the raw m_strFolderID
                    // value that the composite contact ID below uses.
                    objValue = objFolderID.GetUniqueFolderID();
                }
                else if (propertyName.ToLower() == "m_strMailboxID".ToLower())
                {
                    objValue = GetFieldValue(objMailboxID, propertyName);
                }
                else if (propertyName.ToLower() == "m_strReaderID".ToLower())
                {
                    objValue = GetFieldValue(objMailboxID, propertyName);
                }
                else if (propertyName.ToLower() == "strContactID".ToLower())
                {
                    // Builds the same reader_mailbox_folder_contact string as getContactIDStr, so
                    // the indexed contact ID matches the one built there.
                    object strContactID = GetFieldValue(objID, propertyName);
                    object strReaderID = GetFieldValue(objMailboxID, "m_strReaderID");
                    object strMailBoxID = GetFieldValue(objMailboxID, "m_strMailboxID");
                    object strFolderID = GetFieldValue(objFolderID, "m_strFolderID");

                    objValue = strReaderID + "_" + strMailBoxID + "_" + strFolderID + "_" + strContactID;
                }
                //Now the body field may be RTF Body, Plain/Text body or HTML Body
                else if (propertyName.ToLower() == m_FieldName_Body.ToLower())
                {
                    // Takes the first body that is not empty, in this order: plain Body, then
                    // RTFBody, then HTMLBody. If all three are empty, the result is the empty or
                    // null HTMLBody.
                    string strBody = objItem.Body;
                    if(string.IsNullOrEmpty(strBody))
                    {
                        strBody = objItem.RTFBody;
                    }
                    if(string.IsNullOrEmpty(strBody))
                    {
                        strBody = objItem.HTMLBody;
                    }
                    objValue = strBody;
                }
                else
                {
                    // Reflection finds only public instance properties named exactly as given, so
                    // a name that differs only in case leaves objValue null.
                    Type myOtherObjectType = objItem.GetType();
                    if (myOtherObjectType.GetProperty(propertyName) != null) //check if propertyName is a property of objItem or not
                    {
                        objValue = myOtherObjectType.GetProperty(propertyName).GetValue(objItem, null);
                    }
                }

                // Runs after the chain above, so a stored FullName or a composed one overrides
                // whatever the property lookup returned.
                if (propertyName.ToLower() == "FullName".ToLower())
                {
                    if (string.IsNullOrEmpty(objItem.FullName))
                    {
                        // Joins the name parts that are not empty, with single spaces; for example
                        // Title "Dr", FirstName "Ann", LastName "Lee" give "Dr Ann Lee". With no
                        // Title, the result starts with a space.
                        string strFullName = "";

                        if (!string.IsNullOrEmpty(objItem.Title))
                        {
                            strFullName = strFullName + objItem.Title;
                        }
                        if (!string.IsNullOrEmpty(objItem.FirstName))
                        {
                            strFullName = strFullName + " " + objItem.FirstName;
                        }
                        if (!string.IsNullOrEmpty(objItem.MiddleName))
                        {
                            strFullName = strFullName + " " + objItem.MiddleName;
                        }
                        if (!string.IsNullOrEmpty(objItem.LastName))
                        {
                            strFullName = strFullName + " " + objItem.LastName;
                        }
                        if (!string.IsNullOrEmpty(objItem.Suffix))
                        {
                            strFullName = strFullName + " " + objItem.Suffix;
                        }
                        objValue = strFullName;
                    }
                    else
                    {
                        objValue = objItem.FullName;
                    }
                }

                // Always composed, even if an EmailAddress property exists; the three
                // address/display-name pairs are joined with spaces, so Email1Address "addr1" and
                // Email1DisplayName "Ann" give "addr1 Ann".
                if (propertyName.ToLower() == "EmailAddress".ToLower())
                {
                    string strEmailAddress = "";

                    if (!string.IsNullOrEmpty(objItem.Email1Address))
                    {
                        strEmailAddress = strEmailAddress + objItem.Email1Address;
                    }
                    if (!string.IsNullOrEmpty(objItem.Email1DisplayName))
                    {
                        strEmailAddress = strEmailAddress + " " + objItem.Email1DisplayName;
                    }
                    if (!string.IsNullOrEmpty(objItem.Email2Address))
                    {
                        strEmailAddress = strEmailAddress + " " + objItem.Email2Address;
                    }
                    if (!string.IsNullOrEmpty(objItem.Email2DisplayName))
                    {
                        strEmailAddress = strEmailAddress + " " + objItem.Email2DisplayName;
                    }
                    if (!string.IsNullOrEmpty(objItem.Email3Address))
                    {
                        strEmailAddress = strEmailAddress + " " + objItem.Email3Address;
                    }
                    if (!string.IsNullOrEmpty(objItem.Email3DisplayName))
                    {
                        strEmailAddress = strEmailAddress + " " + objItem.Email3DisplayName;
                    }
                    objValue = strEmailAddress;
                }
            }
            catch (Exception ex)
            {
                // Logged as "GetPropertyValue"; objValue keeps any value set before the exception,
                // so the caller can get a partly resolved value.
                m_objLogFile.LogError(CLASS_NAME, "GetPropertyValue", ex);
            }

            // Callers treat null as "no value" for this field.
            return objValue;
        }
        
        /// <summary>
        /// This function prepare object to Index Attached File
        /// </summary>
        /// <param name="AttachmentObj"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PrinoVex.ISearch.ISearch.AttachField[] getAttachIndexObj(ArrayList AttachmentObj)
        {
            // Stays null when there are no attachments, which IndexParams receives as "no
            // attachments".
            PrinoVex.ISearch.ISearch.AttachField[] objarrReturn = null;

            Attachment objAttachment = null;

            string METHOD_NAME = "getAttachIndexObj";

            string strName = "";
            string strExtension = "";

            try
            {
                // A null or empty list skips everything and returns null, not an empty array.
                if ((AttachmentObj != null) && (AttachmentObj.Count > 0))
                {
                    // One slot per attachment; slots for embedded items whose message type is not
                    // Mail are never filled and stay null.
                    objarrReturn = new PrinoVex.ISearch.ISearch.AttachField[AttachmentObj.Count];

                    for (int count_attach = 0; count_attach < AttachmentObj.Count; count_attach++)
                    {
                        objAttachment = null;
                        Type objAttachmentType = null;

                        objAttachment = (Attachment)AttachmentObj[count_attach];

                        string strFileSize = Convert.ToString(objAttachment.FileSize);
                        strName = objAttachment.FileName;

                        // Only embedded attachments get a type check; for plain files
                        // objAttachmentType stays null and they are always indexed.
                        if (objAttachment.IsEmbeded)
                        {
                            if (objAttachment.EmbeddedMessage != null)
                            {
                                objAttachmentType = objAttachment.EmbeddedMessage.GetType();
                                if (objAttachmentType.Name == "Mail")
                                {
                                    // Cleans the attachment's own file name and forces an .eml
                                    // extension; for example "Invoice.msg" becomes "Invoice.eml".
                                    strName = InitializeFileName(strName, true);
                                    // An empty name after cleaning falls back to the embedded
                                    // mail's subject plus ".eml"; an empty subject leaves the name
                                    // empty.
                                    if (string.IsNullOrEmpty(strName))
                                    {
                                        Mail objMail = (Mail)objAttachment.EmbeddedMessage;
                                        strName = objMail.Subject;
                                        strName = InitializeFileName(strName, false);
                                        string strEMLSize = Convert.ToString(objMail.Size);
                                        objMail = null;
                                    }
                                }
                            }
                        }

                        // Includes plain files, embedded items with a null message and embedded
                        // Mail; every other embedded type is left out.
                        if ((objAttachmentType == null) || (objAttachmentType.Name == "Mail"))
                        {
                            // The extension comes from GetExtensionForEmbededFile based on the
                            // embedded flag, not from the cleaned name, so it can differ from the
                            // ".eml" added to AttachName.
                            strExtension = GetExtensionForEmbededFile(objAttachment.IsEmbeded, objAttachment.Extension);

                            objarrReturn[count_attach] = new PrinoVex.ISearch.ISearch.AttachField();
                            objarrReturn[count_attach].AttachID = objAttachment.Attachment_ID;
                            objarrReturn[count_attach].AttachName = strName;
                            objarrReturn[count_attach].AttachExt = strExtension;

                            // Image checks run inside index preparation, so the file I/O and image
                            // analysis below add to the indexing time of every image attachment.
                            if (Classes.MessageClass.ImageProcessing)
                            {
                                //process attachment only when image processing is enabled
                                ProcessImageAttachment(strExtension, objAttachment.Attachment_ID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }

            // If an exception stops the loop, the partly filled array is still returned.
            return objarrReturn;
        }

        /// <summary>
        /// This function fetch Image using ID and pass it for processing
        /// </summary>
        /// <param name="Extension"></param>
        /// <param name="attachmentID"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessImageAttachment(string Extension, AttachmentID attachmentID)
        {
            object objAttachment = null;
            try
            {
                // The list is built by LoadFileExtensionsAndTheirCategory; if that has not run,
                // every image check is skipped with an error log.
                if (ImageExtensionList == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, " ProcessImageAttachment:: Image extension list is null.", "");
                    return;
                }

                // Attachments without an extension are never treated as images.
                if (string.IsNullOrEmpty(Extension))
                    return;

                // Entries are stored in lowercase by AddExtensionsOfNode, so the extension is
                // lowercased before the lookup.
                if (ImageExtensionList.Contains(Extension.ToLower()))
                {
                    // The full attachment, with its content, is fetched again by ID because the
                    // index entry holds only ID, name and extension.
                    objAttachment = m_objReaderManager.GetSearchAttachment(attachmentID);
                    processImage((Attachment)objAttachment);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ProcessImageAttachment", ex);
            }
            finally
            {
                objAttachment = null;
                Extension = null;
            }
        }

        /// <summary>
        /// This function process Image and keeps the attachment id when the image shows humans
        /// </summary>
        /// <param name="attch"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void processImage(Attachment attch)
        {
            string strAttachmentFile = null;
            string FileName = null;
            TORTEZA.Forensic.ImageAnalyzer.ImageReader imageReader = null;
            TORTEZA.Forensic.ImageAnalyzer.ImageStats imgStats = null;
            string uniqueId = null;
            string sParentDir = null;

            try
            {
                // Builds the temporary file name; a nameless attachment becomes "NoNameAttachment"
                // plus its extension.
                if (string.IsNullOrEmpty(attch.FileName))
                {
                    FileName = "NoNameAttachment" + attch.Extension;
                }
                else
                {
                    // Adds the extension only when the name does not already end with it; "photo"
                    // with ".jpg" becomes "photo.jpg", while "photo.jpg" stays as it is. The check
                    // is case-sensitive.
                    if (!attch.FileName.EndsWith(attch.Extension))
                        FileName = attch.FileName + attch.Extension;
                    else
                        FileName = attch.FileName;
                }

                // Keeps only the last path part, so a name that contains folders is still written
                // directly into the target directory.
                FileName = Path.GetFileName(FileName);
                // The temporary file goes into the parent of the index folder, not into the index
                // folder itself.
                sParentDir = Directory.GetParent(m_IndexFolderPath).FullName;
                strAttachmentFile = sParentDir + @"\" + FileName;
                // Overwrites any existing file of the same name; a null AsArray makes this throw,
                // and the attachment is then only logged.
                File.WriteAllBytes(strAttachmentFile, attch.AsArray);

                imageReader = new TORTEZA.Forensic.ImageAnalyzer.ImageReader();
                // The image is analysed from the file on disk; imgStats is passed by ref and may
                // be filled by the reader, but it is not used here.
                bool hasHumanFace = imageReader.HasHumans(strAttachmentFile, ref imgStats);
                if (hasHumanFace)
                {
                    // The list is created on first use, so it stays null until at least one image
                    // is found to contain humans.
                    if (HumanImageAttachmentId == null)
                    {
                        HumanImageAttachmentId = new List<string>();
                    }
                    uniqueId = attch.Attachment_ID.GetUniqueID();
                    HumanImageAttachmentId.Add(uniqueId);
                }

                // Removes the temporary copy after analysis so attachment files do not pile up
                // next to the index folder.
                if (File.Exists(strAttachmentFile))
                {
                    File.Delete(strAttachmentFile);
                    
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ProcessImageAttachment", ex);
            }
            finally
            {
                strAttachmentFile = null;
                FileName = null;
                imageReader = null;
                imgStats = null;
                uniqueId = null;
                sParentDir = null;
                try
                {
                    if (File.Exists(strAttachmentFile))
                    {
                        File.Delete(strAttachmentFile);
                    }
                }
                catch (Exception)
                { 
                
                }
            }
        }
        
        /// <summary>
        /// This function load file extension and their category details from Files.xml file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadFileExtensionsAndTheirCategory()
        {
            string METHOD_NAME = "LoadFileExtensionsAndTheirCategory";

            string strFileContent = string.Empty;
            string strDisplayName = string.Empty;
            string strIconName = string.Empty;
            string strFilePath = string.Empty;

            FileProtection objFileProtection = null;
            XmlDocument xmlDoc = null;
            XmlNodeList XmlnodeList = null;
            try
            {
                // A new dictionary is created on each call, so earlier categories are dropped;
                // ImageExtensionList is not reset and keeps its earlier entries.
                m_objDicExt_Category = new Dictionary<string, CategoryDetails>();

                // If the file is missing, the dictionary stays empty and no extension can be
                // recognised as an image.
                if (File.Exists(Classes.MessageClass.Attachment.XML_File_PATH))
                {
                    objFileProtection = new FileProtection();
                    // The file on disk is encrypted; only the decrypted text is parsed, and an
                    // empty result leaves the dictionary empty.
                    strFileContent = objFileProtection.DecryptXMLFile(Classes.MessageClass.Attachment.XML_File_PATH);
                    if (!string.IsNullOrEmpty(strFileContent))
                    {
                        xmlDoc = new XmlDocument();
                        // With no resolver, loading does not fetch external DTDs or entities
                        // referenced by the XML.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(strFileContent);

                        // GetElementsByTagName returns matching elements at any depth, not only
                        // direct children of the root.
                        XmlnodeList = xmlDoc.GetElementsByTagName(Classes.MessageClass.Attachment.TAG_NAME);
                        if ((XmlnodeList != null) && (XmlnodeList.Count > 0))
                        {
                            foreach (XmlNode nodeCategory in XmlnodeList)
                            {
                                try
                                {
                                    // A category needs both the display-name and icon attributes;
                                    // without them it is skipped without a log entry.
                                    if ((nodeCategory != null) && (nodeCategory.Name.ToLower() == Classes.MessageClass.Attachment.TAG_NAME.ToLower()) &&
                                        (nodeCategory.Attributes[Classes.MessageClass.Attachment.DISPLAY_NAME] != null) && (nodeCategory.Attributes[Classes.MessageClass.Attachment.ICON] != null))
                                    {
                                        strDisplayName = nodeCategory.Attributes[Classes.MessageClass.Attachment.DISPLAY_NAME].Value;
                                        // A category with no children contributes no extensions.
                                        if (nodeCategory.HasChildNodes)
                                        {
                                            //Check whether the category has sub-categories
                                            foreach (XmlNode nodeOFCategory in nodeCategory.ChildNodes)
                                            {
                                                // Children with the sub-category name are read as
                                                // their own groups, with the category's display name
                                                // as their parent.
                                                if (nodeOFCategory.Name == Classes.MessageClass.Attachment.SUB_CATEGORY)
                                                {
                                                    if (nodeOFCategory != null)
                                                    {
                                                        if ((nodeOFCategory.Attributes[Classes.MessageClass.Attachment.DISPLAY_NAME] != null))
                                                        {
                                                            if (nodeOFCategory.HasChildNodes)
                                                            {
                                                                // Extensions of a sub-category are stored with the
                                                                // sub-category's display name as Name and the
                                                                // category's display name as ParentCategoryName.
                                                                AddExtensionsOfNode(nodeOFCategory, strDisplayName, ref m_objDicExt_Category);
                                                            }
                                                            else
                                                            {
                                                                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Unable to find Child node '" + Classes.MessageClass.Attachment.Extension + "' of node '" + Classes.MessageClass.Attachment.SUB_CATEGORY + "' in xml file.");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Unable to find attributes " + Classes.MessageClass.Attachment.DISPLAY_NAME + " and " + Classes.MessageClass.Attachment.ICON + " for node " + Classes.MessageClass.Attachment.SUB_CATEGORY + " in xml file.");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Runs once for every child that is not a
                                                    // sub-category and scans the whole category node
                                                    // each time; the key checks in AddExtensionsOfNode
                                                    // keep repeated extensions from being added twice.
                                                    AddExtensionsOfNode(nodeCategory, strDisplayName, ref m_objDicExt_Category);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Each category has its own catch, so one bad entry is logged
                                    // and the remaining categories still load.
                                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "foreach", ex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }

            strFileContent = null;
            strDisplayName = null;
            strIconName = null;
            strFilePath = null;

            objFileProtection = null;
            xmlDoc = null;
            XmlnodeList = null;
        }

        /// <summary>
        /// This function will get all extensions of a particular node, i.e., category or sub-category, and add it to dictionary, in which the extension will be the key
        /// and category name as value.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ParentCategory"></param>
        /// <param name="p_objCategory_Ext"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddExtensionsOfNode(XmlNode node, string ParentCategory, ref Dictionary<string, CategoryDetails> p_objCategory_Ext)
        {
            string METHOD_NAME = "AddExtensionsOfNode";

            try
            {
                if (node.HasChildNodes)
                {
                    // Reading Value on a missing attribute throws, so a node without display-name
                    // or category-type attributes adds no extensions and the error is logged.
                    string strDisplayName = node.Attributes[Classes.MessageClass.Attachment.DISPLAY_NAME].Value;
                    // The category type, not the display name, decides whether the extensions also
                    // go into ImageExtensionList.
                    string strCategoryName = node.Attributes[Classes.MessageClass.Attachment.CATEGORY_TYPE].Value;
                    foreach (XmlNode nodeExtension in node.ChildNodes)
                    {
                        if (nodeExtension.Name == Classes.MessageClass.Attachment.Extension)
                        {
                            // Matches the type "image" without regard to case.
                            if ((!string.IsNullOrEmpty(strCategoryName)) && (strCategoryName.ToLower() == "image"))
                            {
                                if (ImageExtensionList == null)
                                {
                                    ImageExtensionList = new ArrayList();
                                }
                                // The presence check uses the raw text while the stored entry is
                                // lowercased.
                                if (!ImageExtensionList.Contains(nodeExtension.InnerText))
                                {
                                    //Prepare list of extensions of 'Images' as category
                                    ImageExtensionList.Add(nodeExtension.InnerText.ToLower());
                                }
                            }
                            // The first node to claim an extension keeps it; later categories with
                            // the same extension do not replace it.
                            if (!p_objCategory_Ext.ContainsKey(nodeExtension.InnerText)) //Check whether category has 2 (or more) extensions with same name
                            {
                                if (!string.IsNullOrEmpty(nodeExtension.InnerText))
                                {
                                    // Keys are stored in lowercase, so "DOC" and "doc" from
                                    // different nodes map to one entry.
                                    if (!p_objCategory_Ext.ContainsKey(nodeExtension.InnerText.ToLower()))
                                    {
                                        CategoryDetails objDetails = new CategoryDetails();
                                        objDetails.Name = strDisplayName;
                                        objDetails.ParentCategoryName = ParentCategory;

                                        // For example a "Word" sub-category under "Documents"
                                        // listing "DOC" gives the key "doc" with Name "Word" and
                                        // ParentCategoryName "Documents".
                                        p_objCategory_Ext.Add(nodeExtension.InnerText.ToLower(), objDetails);
                                    }
                                }
                                else
                                {
                                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Node extension is specified.");
                                }
                            }
                        }
                    }//for each child node 
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                node = null;
            }
        }

        /// <summary>
        /// This function will remove Re:, Fw: and space from message subject
        /// </summary>
        /// <param name="Subject"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetProperConversationSubject(string Subject)
        {
            string METHOD_NAME = "GetProperConversationSubject";
            // Starts from the given subject so the original can be restored if stripping leaves
            // nothing.
            string strReturnSubject = Subject;
            try
            {
                if (!string.IsNullOrEmpty(strReturnSubject))
                {
                    // Each loop runs while the subject starts with that prefix, and Replace
                    // removes every occurrence of it in the string; for example "Re:Fw:Hello"
                    // gives "Fw:Hello", and then the Fw: loop gives "Hello".
                    while (strReturnSubject.StartsWith("Re:"))
                        strReturnSubject = strReturnSubject.Replace("Re:", "");
                    while (strReturnSubject.StartsWith("RE:"))
                        strReturnSubject = strReturnSubject.Replace("RE:", "");
                    while (strReturnSubject.StartsWith("re:"))
                        strReturnSubject = strReturnSubject.Replace("re:", "");
                    while (strReturnSubject.StartsWith("Fw:"))
                        strReturnSubject = strReturnSubject.Replace("Fw:", "");
                    while (strReturnSubject.StartsWith("FW:"))
                        strReturnSubject = strReturnSubject.Replace("FW:", "");
                    while (strReturnSubject.StartsWith("fw:"))
                        strReturnSubject = strReturnSubject.Replace("fw:", "");

                    // A subject made only of prefixes, such as "Re:", becomes empty and is
                    // restored to the original text.
                    if (string.IsNullOrEmpty(strReturnSubject))
                    {
                        strReturnSubject = Subject;
                    }

                    // Trimming happens after stripping, so "Re: Hello" becomes " Hello" and then
                    // "Hello".
                    strReturnSubject = strReturnSubject.Trim();
                }
                else
                {
                    // A null or empty subject is shown as the literal "No subject" so
                    // conversations always have a label.
                    strReturnSubject = "No subject";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return strReturnSubject;
        }

        /// <summary>
        /// This function will compare Sent time and Received time of a message and return proper date time sequence.
        /// </summary>
        /// <param name="sentDate"></param>
        /// <param name="receivedDate"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime GetConversationDateTime(DateTime sentDate, DateTime receivedDate)
        {
            string METHOD_NAME = "GetConversationDateTime";
            DateTime datetime = sentDate;
            try
            {
                // Sent time wins unless it is DateTime.MinValue; then the received time is used
                // even if that is also MinValue.
                if (sentDate == DateTime.MinValue)
                {
                    datetime = receivedDate;
                }
                else
                {
                    datetime = sentDate;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }

            return datetime;
        }

        /// <summary>
        /// Writes one log row to the Log table through Save and returns Save's result; 0 is
        /// returned when building or saving the row throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int LogInfoInDB(string p_iCaseId, EventLabel p_objLabel, string p_Description, bool p_bCheckinServer, bool p_IsCommit)
        {
            string METHOD_NAME = "LogInfoInDB";
            int iResult = 0;
            LogValue objSaveData = null;
            try
            {
                objSaveData = new LogValue();
                objSaveData.CaseID = p_iCaseId.ToString();
                // The time is stored as local time, formatted by the current culture's default
                // date/time format.
                objSaveData.EventTime = DateTime.Now.ToString();
                objSaveData.LogDescription = p_Description;
                // The enum's description text is stored, not its numeric value.
                objSaveData.LogLabel = Classes.MessageClass.GetEnumDescription(p_objLabel);
                objSaveData.UserName = System.Environment.UserName;
                // The commit flag is stored as the description text of SQLite_Bool_Status.
                if (p_IsCommit)
                {
                    objSaveData.IsCommit = Classes.MessageClass.GetEnumDescription(SQLite_Bool_Status.True);
                }
                else
                {
                    objSaveData.IsCommit = Classes.MessageClass.GetEnumDescription(SQLite_Bool_Status.False);
                }
                // p_bCheckinServer is passed on to Save, which decides between server and local
                // storage.
                iResult = Save(string.Empty, p_iCaseId, TableType.Log, objSaveData, p_bCheckinServer);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {

            }
            return iResult;
        }

        /// <summary>
        /// Builds all rows first and writes them in one AddLogsToDB_Transaction call; returns that
        /// call's result, or false if it throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool LogInfoInDB(string p_iCaseId, List<EventLabel> p_objLabel, List<string> p_Description, bool p_bCheckinServer, bool p_IsCommit)
        {
            string METHOD_NAME = "LogInfoInDB";
            string strIsCommit = string.Empty;
            bool bResult = false;
            LogValue[] objValues = null;
            LogValue objSaveData = null;

            try
            {
                // The array length follows the number of descriptions, so p_Description drives the
                // loop and p_objLabel must have at least as many entries.
                objValues = new LogValue[p_Description.Count];

                if (p_IsCommit)
                {
                    strIsCommit = Classes.MessageClass.GetEnumDescription(SQLite_Bool_Status.True);
                }
                else
                {
                    strIsCommit = Classes.MessageClass.GetEnumDescription(SQLite_Bool_Status.False);
                }
                // Every row gets a separate timestamp from DateTime.Now, so rows in one batch can
                // have slightly different times.
                for (int index = 0; index < p_Description.Count; index++)
                {
                    try
                    {
                        objSaveData = new LogValue();
                        objSaveData.CaseID = p_iCaseId.ToString();
                        objSaveData.EventTime = DateTime.Now.ToString();
                        objSaveData.LogDescription = p_Description[index];
                        // A label list that is too short throws here; the catch logs it and that
                        // slot in objValues stays null.
                        objSaveData.LogLabel = Classes.MessageClass.GetEnumDescription(p_objLabel[index]);
                        objSaveData.UserName = System.Environment.UserName;
                        objSaveData.IsCommit = strIsCommit;

                        objValues[index] = objSaveData;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", ex);
                    }
                }
                // The array is passed on even when some slots are null because their entries
                // failed.
                bResult = AddLogsToDB_Transaction(string.Empty, p_iCaseId, objValues, p_bCheckinServer);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {

            }
            return bResult;
        }

        /// <summary>
        /// The connected service is used only when the caller asks for it and the client reports a
        /// connection; otherwise local storage is used, and false is returned if neither exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddLogsToDB_Transaction(string p_ReaderMD5, string p_CaseId, LogValue[] p_objValueToAdd, bool p_bCheckinServer)
        {
            string METHOD_NAME = "AddLogsToDB_Transaction";
            string strReturn = string.Empty;
            bool bResult = false;

            try
            {
                if (p_bCheckinServer && m_Client != null && m_Client.IsConnectedToService())
                {
                    bResult = m_Client.AddLogsToDB_Transaction(p_ReaderMD5, p_CaseId, p_objValueToAdd);
                }
                else if (m_objStorageManager != null)
                {
                    // Also used as the fallback when the server was requested but the client is
                    // missing or disconnected.
                    bResult = m_objStorageManager.AddLogsToDB_Transaction(p_ReaderMD5, p_CaseId, p_objValueToAdd);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {

            }
            return bResult;
        }

        /// <summary>
        /// Log-table counts always come from local storage; other tables use the service client
        /// when it is connected. Returns 0 on any exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReadCount(string p_ReaderMD5, string CaseId, TableType p_TbType, Filter[] p_Filter, Logical_Operator p_Operator)
        {
            string METHOD_NAME = "ReadCount";
            int iCount = 0;
            try
            {
                // The Log table is excluded from the client route because log rows are read from
                // local storage here.
                if (p_TbType != TableType.Log && m_Client != null && m_Client.IsConnectedToService())
                    iCount = m_Client.ReadCount(p_ReaderMD5, CaseId, p_TbType, p_Filter, p_Operator);
                else
                    iCount = m_objStorageManager.GetCount(p_ReaderMD5, CaseId, p_TbType, p_Filter, p_Operator);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {

            }
            return iCount;
        }

        /// <summary>
        /// Fetch Total Message and contacts count
        /// </summary>
        /// <param name="CaseId"></param>
        /// <param name="p_OpenFileMD5"></param>
        /// <param name="p_ArrFilter"></param>
        /// <param name="p_objTBType"></param>
        /// <param name="p_Operator"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAllCountFromDB(string CaseId, List<string> p_OpenFileMD5, Filter[] p_ArrFilter, TableType p_objTBType, Logical_Operator p_Operator)
        {
            string METHOD_NAME = "GetAllCountFromDB";
            int iResult = 0;

            try
            {
                // Unlike ReadCount, every table type, including Log, is counted through the client
                // while it is connected.
                if (m_Client != null && m_Client.IsConnectedToService())
                    iResult = m_Client.GetAllCountFromDB(CaseId, p_OpenFileMD5, p_ArrFilter, p_objTBType, p_Operator);
                else
                    iResult = m_objStorageManager.GetAllCountFromDB(CaseId, p_OpenFileMD5, p_ArrFilter, p_objTBType, p_Operator);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {

            }
            return iResult;
        }

        /// <summary>
        /// This function cleans the file name of an embedded message and gives it the .eml extension
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="CheckForExtensionInFileName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string InitializeFileName(string FileName, bool CheckForExtensionInFileName)
        {
            try
            {
                // Null or empty names are returned unchanged, so callers must handle an empty
                // result themselves.
                if (!string.IsNullOrEmpty(FileName))
                {
                    // Invalid characters are removed before the extension is checked, so the
                    // extension is found in the cleaned name.
                    FileName = RemoveInvalidCharsFromFileName(FileName);
                    // Trailing NUL characters are removed so the appended ".eml" is not hidden
                    // behind them.
                    FileName = FileName.TrimEnd('\0');

                    string strExtension = null;
                    // With the check on, any existing extension is replaced: "Invoice.msg" becomes
                    // "Invoice.eml".
                    if (CheckForExtensionInFileName)
                    {
                        strExtension = Path.GetExtension(FileName);
                        if (!string.IsNullOrEmpty(strExtension))
                        {
                            // Only the last extension is replaced, so "a.b.msg" becomes "a.b.eml".
                            FileName = Path.GetFileNameWithoutExtension(FileName);
                            FileName += ".eml";
                        }
                    }
                    else
                    {
                        strExtension = null;
                    }

                    // Adds ".eml" when no extension was found or the check was off; for example
                    // the subject "Weekly report" becomes "Weekly report.eml".
                    if (string.IsNullOrEmpty(strExtension))
                    {
                        FileName += ".eml";
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, the name as far as it was processed is returned instead of an error.
                m_objLogFile.LogError(CLASS_NAME, "InitializeFileName", ex);
            }
            return FileName;
        }

        #endregion
    }
}
