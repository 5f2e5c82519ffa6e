/*
 * Reads XML documents stored at given byte ranges of the file named by FileName and turns them
 * into mail and contact items, building the folder tree they belong to along the way. The scan
 * pass works through ReadMail and CreateContacts. It parses each entry, gives each item a fresh
 * GUID-based id and makes sure its folder exists through FindFolder. It then records a
 * ZipFileObjectEntry under the folder's id in m_objFolderWiseList and raises eMail, eFolder or
 * eContact. The on-demand pass, ReadMail2 and CreateContactOnDemand, opens its own read stream and
 * re-parses a recorded entry to fill in the full item, including attachments and an EML file in
 * Deepscan mode. GetXmlData also sets the shared folderPath field, which the mail methods read
 * after it and reset to null when they finish.
 */
namespace TORTEZA.OLMReader
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Collections;
    using System.Xml;
    using System.Runtime.CompilerServices;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.SysReader2Helper;
    using TORTEZA.MessagingHelper;
    using TORTEZA.MailExaminerCommon;

	public partial class ZipFile
    {
        /// <summary>
        /// To get the xml content from the zip file stream 
        /// </summary>
        /// <param name="p_objZipFileStream"></param>
        /// <param name="p_oOffsetEntry"></param>
        /// <param name="p_oXmlDoc"></param>
        /// <param name="p_sFolderPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetXmlData(FileStream p_objZipFileStream, ZipEntryOffset p_oOffsetEntry, ref XmlDocument p_oXmlDoc, ref string p_sFolderPath)
        {
            string strMethodName = "GetXmlData";
            string strMailXML = string.Empty;
            BinaryReader objMailContentBuffer = null;
            Byte[] byteMailContentArray = null;
            bool bReturn = false;

            try
            {
                // Returning false here makes both callers stop before they touch the document.
                if (m_bStopProcess) return false;

                // The offsets are absolute positions in the file, and the whole range is read as
                // one block: an entry from 200 to 1200 reads 1000 bytes. The BinaryReader is never
                // disposed, so the caller's stream stays open for further entries.
                p_objZipFileStream.Seek(p_oOffsetEntry.StartOffset, SeekOrigin.Begin);
                objMailContentBuffer = new BinaryReader(p_objZipFileStream);
                byteMailContentArray = new Byte[p_oOffsetEntry.EndOffset - p_oOffsetEntry.StartOffset];
                byteMailContentArray = objMailContentBuffer.ReadBytes((int)(p_oOffsetEntry.EndOffset - p_oOffsetEntry.StartOffset));
                // The bytes are always decoded as UTF-8, whatever encoding the XML declaration
                // names.
                strMailXML = Encoding.UTF8.GetString(byteMailContentArray);
                byteMailContentArray = null;
                // Every "]>" in the text becomes "]/>" before parsing, including any that sit
                // inside element text or attribute values.
                strMailXML = strMailXML.Replace("]>", "]/>");

                // With no resolver, external DTDs and entities are not fetched while the document
                // loads.
                p_oXmlDoc.XmlResolver = null;
                try
                {
                    // A failed load is tried once more with the same string. Only the second
                    // failure counts an error and makes the method return false.
                    p_oXmlDoc.LoadXml(strMailXML);
                }
                catch (Exception)
                {
                    try
                    {
                        p_oXmlDoc.LoadXml(strMailXML);
                    }
                    catch (Exception exc)
                    {
                        m_intErrorCount++;
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Load XML]", exc);
                        bReturn = false;
                        return bReturn;
                    }
                }

                bReturn = true;

                // The folder path is the part of the entry name after the
                // "com.microsoft.__Messages" marker. The 25 skips the 24-character marker plus the
                // separator after it, and GetDirectoryName then drops the file name. For
                // "x/com.microsoft.__Messages/Inbox/Sub/m.xml" that leaves "Inbox/Sub/m.xml",
                // which becomes "Inbox\Sub" on Windows. The cut is applied to ReplaceSpecialChar's
                // result at positions found in the raw name. The value goes into the shared
                // folderPath field as well as the ref parameter.
                folderPath = System.IO.Path.GetDirectoryName(ReplaceSpecialChar(p_oOffsetEntry.FileName).Substring(p_oOffsetEntry.FileName.IndexOf("com.microsoft.__Messages") + 25, p_oOffsetEntry.FileName.Length - (p_oOffsetEntry.FileName.IndexOf("com.microsoft.__Messages") + 25)));
                p_sFolderPath = folderPath;
                bReturn = true;
            }
            catch (Exception exx)
            {
                // If only the folder-path step fails, the document has already loaded and bReturn
                // is true. The method then returns true with the ref path left as the caller
                // passed it, and m_intErrorCount is not incremented.
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Load XML]", exx);
            }
            finally
            {
                strMailXML = null;
                objMailContentBuffer = null;
                byteMailContentArray = null;
            }

            return bReturn;
        }

        /// <summary>
        /// To read the xml
        /// </summary>
        /// <param name="p_objZipFileStream"></param>
        /// <param name="p_oOffsetEntry"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadMail(FileStream p_objZipFileStream, ZipEntryOffset p_oOffsetEntry)
        {
            // Handles one mail entry at scan time. It parses the entry, places it in a folder,
            // builds the item and computes its MD5, and writes an EML in Deepscan mode. It then
            // records where the entry lives for later re-reading and hands the item to eMail
            // subscribers.
            string strMethodName = "ReadMail";
            XmlDocument xml = new XmlDocument();
            MailID mailId = null;
            ZipFileObjectEntry obj = null;
            Mail objMail = new Mail();
            ObjectList objMailList = null;
            string sFolderPath = null;
            FolderID folderId = null;
            FolderID parentFolderID = null;
            string strMsgId = null;
            ArrayList arlstAttach = null;
            // Holds the MailBee message that createMailItem returns. It supplies Size and
            // RawHeader and is disposed in finally.
            MailBee.Mime.MailMessage m_objMail = null;
            string emlFilePath;
            MailManipulator mailManipulator = null;

            try
            {
                if (m_bStopProcess) return;

                // GetXmlData also sets the folderPath field used further down, so it must run
                // before anything reads that field.
                bool bResult = GetXmlData(p_objZipFileStream, p_oOffsetEntry, ref xml, ref sFolderPath);

                if (!bResult) return;
                
                objMail.m_objIPMClassType = IPMClassType.ipm_note;
                m_objMail = new MailBee.Mime.MailMessage();
                arlstAttach = new ArrayList();

                // FindFolder splits paths on '/', so the '\' separators that GetDirectoryName
                // produced are turned back into '/' first.
                if (sFolderPath.Contains(@"\"))
                {
                    sFolderPath = sFolderPath.Replace(@"\", "/");
                }
                // Creates any missing folders along the path. For example, "Inbox/Sub" creates
                // Inbox and then Sub, raising eFolder for each. parentFolderID receives the
                // immediate parent's id.
                folderId = FindFolder(sFolderPath, ref parentFolderID, FolderType.GenericMessage);

                // The mail id ends in a fresh GUID, so the same entry gets a different id each
                // time it is scanned.
                strMsgId = System.Guid.NewGuid().ToString();
                mailId = new MailID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, folderId.m_strFolderID, strMsgId);
                strMsgId = null;

                objMail.m_objMailID = mailId;
                // Built from the shared folderPath field, still in its '\' form. "Inbox\Sub" gives
                // MAILBOX_PATH_SEP + mailbox name + "\Inbox\Sub\".
                objMail.m_strFolderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + @"\" + folderPath + @"\";

                // createMailItem fills objMail and arlstAttach from the XML and returns the
                // MailBee message. The attachment list is dropped right after in this scan path.
                m_objMail = createMailItem(xml, folderPath, p_objZipFileStream, ref objMail, ref arlstAttach, mailId, m_objScanParams.m_objMode);

                mailManipulator = new MailManipulator();
                if (objMail != null)
                {
                    // The hash is taken after createMailItem has filled the item, but before Size,
                    // TransportMessageHeader and the EML path are set below.
                    objMail.MD5 = mailManipulator.GetMD5Value(objMail);
                }

                arlstAttach = null;

                #region "Item: 16.405 SET EMLFILEPATH"
                
                emlFilePath = null;

                // The EML name is a new GUID under m_sPathToSave. The path is built in every mode,
                // but it is only written and stored on the item in Deepscan.
                emlFilePath = m_sPathToSave + @"\" + System.Guid.NewGuid().ToString() + ".eml";
                objMail.Size = m_objMail.Size;
                objMail.TransportMessageHeader = m_objMail.RawHeader;
                if (m_objScanParams.m_objMode.Equals(Mode.Deepscan))
                {
                    mailManipulator.convertEmailItemToEml(ref objMail, emlFilePath, m_sPathToSave);
                    objMail.m_strEMLFilePath = emlFilePath;
                }

                #endregion "Item: 16.405 SET EMLFILEPATH"

                // The recorded entry keeps the zip offsets together with the mail and folder ids,
                // so ReadMail2 can re-read this mail later. Mail entries are keyed by mail id
                // within the folder's list. FindFolder normally creates that list, so the else
                // branch only covers a folder id that has none yet.
                obj = new ZipFileObjectEntry(p_oOffsetEntry, mailId, folderId, null);
                if (m_objFolderWiseList.ContainsKey(folderId.m_strFolderID))
                {
                    m_objFolderWiseList[folderId.m_strFolderID].m_objMailList.Add(mailId.m_strMailID, obj);
                }
                else
                {
                    objMailList = new ObjectList();
                    objMailList.folderType = FolderType.GenericMessage;
                    objMailList.m_objMailList.Add(mailId.m_strMailID, obj);
                    m_objFolderWiseList.Add(folderId.m_strFolderID, objMailList);
                    objMailList = null;
                }
                // Subscribers run synchronously before finally. After they return, HTMLBody and
                // Attachments on the same Mail object are set to null, so a handler that keeps the
                // object must copy those first.
                if (eMail != null)
                {
                    eMail(objMail);
                }                
            }
            catch (Exception ex)
            {
                m_intErrorCount++;
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }

            finally
            {
                // The MailBee message is disposed on every exit, including when GetXmlData failed
                // and it was never created.
                if(m_objMail!=null)
                {
                    m_objMail.Dispose();
                }
                xml = null;
                mailId = null;
                obj = null;
                p_objZipFileStream = null;
                folderId = null;
                strMethodName = null;
                strMsgId = null;
                objMail.HTMLBody = null;
                objMail.Attachments = null;
                objMail = null;
                folderPath = null;
                m_objMail = null;
                parentFolderID = null;
                mailManipulator = null;
            }

        }

        /// <summary>
        /// To read the full content of the mail
        /// </summary>
        /// <param name="p_objZipFileObject"></param>
        /// <param name="p_oGetParams"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Mail ReadMail2(ZipFileObjectEntry p_objZipFileObject, GetParams p_oGetParams)
        {
            // Rebuilds one mail from an entry recorded at scan time. It returns null when stopped,
            // when the XML fails to load, or when the email filter rejects the mail. An exception
            // later on is logged, and the partly built item is still returned.
            string strMailTransportHeaders = string.Empty;
            string strMethodName = "ReadMail2";
            XmlDocument xml = new XmlDocument();
            FileStream zipIn = null;
            ArrayList alstSubObject = null;
            FileStream f = null;
            AttachmentEntry attachment_entry = null;
            Attachment attachment = null;
            Mail email = new Mail();
            char[] chrInvalidChars = null;
            MailBee.Mime.MailMessage m_objMail = null;

            try
            {
                if (m_bStopProcess) return null;

                // Opens a separate read stream on FileName, closed in finally, so this method does
                // not depend on the scan's stream position.
                zipIn = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                string sFolderPath = null;


                bool bResult = GetXmlData(zipIn, p_objZipFileObject.m_objZipOffsetEntry, ref xml, ref sFolderPath);

                if (!bResult) return null;

                email.m_objIPMClassType = IPMClassType.ipm_note;
                email.Attachments = new ArrayList();                
                m_objMail = new MailBee.Mime.MailMessage();
                alstSubObject = new ArrayList();
                // Without params the mail is read in Deepscan mode, which writes attachment files
                // and an EML file.
                Mode mode = Mode.Deepscan;
                if(p_oGetParams != null)
                {
                    mode = p_oGetParams.EnumMode;
                }
               
                // The item's folder path comes from the ref value that GetXmlData returned.
                // createMailItem below is given the folderPath field, which was set in the same
                // call.
                email.m_strFolderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + @"\" + sFolderPath + @"\";                

                // The MailBee message from createMailItem replaces the empty one created above.
                // alstSubObject receives the zip entry names of this mail's attachments.
                m_objMail = createMailItem(xml, folderPath, zipIn, ref email, ref alstSubObject, (MailID)p_objZipFileObject.m_objId, mode);


                if (p_oGetParams != null)
                {
                    // Filtering runs after the body is built but before any attachment is read, so
                    // a rejected mail costs no attachment reads. The stream is still closed in
                    // finally.
                    if (p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter)
                    {
                        bool bShouldBeAdded = false;
                        SysReader2CommanMethods oComMethods = new SysReader2CommanMethods();
                        oComMethods.applyFilter(ref bShouldBeAdded, p_oGetParams, email, MailItemType.Mail);
                        oComMethods = null;

                        if (bShouldBeAdded == false)
                        {
                            email = null;
                            return null;
                        }
                    }
                }

                if (m_bStopProcess) return null;

                foreach (string strEntryFileName in alstSubObject)
                {
                    try
                    {
                        // Searches all known attachments for the one whose zip entry name equals
                        // this name. The break below stops at the first match, so duplicate entry
                        // names resolve to the earliest one in enumeration order.
                        PrinoVexDictEnum<string, AttachmentEntry> attachmentEmunerator = m_objAttachmentsList.GetEnumerator();
                        attachmentEmunerator.Reset();
                        while (attachmentEmunerator.MoveNext())
                        {
                            KeyValuePair<string, AttachmentEntry> objAEntry = (KeyValuePair<string, AttachmentEntry>)attachmentEmunerator.Current;
                            attachment_entry = (AttachmentEntry)objAEntry.Value;
                            if (attachment_entry.m_objOffsetEntry.FileName.Equals(strEntryFileName))
                            {
                                attachment = new Attachment();
                                ReadAttachment(attachment_entry, ref attachment, p_oGetParams);
                                try
                                {
                                    // An .eml or .msg attachment, matched case-insensitively, is
                                    // expanded through processEmbeddedAttachment. Any error there,
                                    // including a null Extension, is ignored and the attachment is
                                    // kept as read.
                                    if (attachment.Extension.ToLower().Equals(".eml") || attachment.Extension.ToLower().Equals(".msg"))
                                    {
                                        processEmbeddedAttachment(ref attachment, email.m_strFolderPath);
                                    }
                                }
                                catch(Exception)
                                {

                                }
                                // The attachment keeps the id of its recorded entry, so later
                                // lookups can tie it back to m_objAttachmentsList.
                                attachment.Attachment_ID = attachment_entry.m_objId;
                                email.Attachments.Add(attachment);

                                #region "Write attachment files"

                                string strAttachFileName = null;
                                try
                                {
                                    // Only Deepscan with attachment bytes writes a file. In other
                                    // modes the attachment stays on the item only and the MailBee
                                    // message gets none.
                                    if (mode.Equals(Mode.Deepscan) && (attachment.AsArray != null))
                                    {

                                        #region "Item: 16.447 Attachments for new eml"

                                        strAttachFileName = m_sPathToSave;
                                        string strAttachFileNameReplaced = attachment_entry.m_strFileName;
                                        // Characters that are not allowed in file names become
                                        // '_'; on Windows, "a:b?.txt" becomes "a_b_.txt". The name
                                        // comes from the entry's m_strFileName, so attachments
                                        // with the same name reuse one path in turn.
                                        chrInvalidChars = Path.GetInvalidFileNameChars();
                                        foreach (char invalidFileNameChar in chrInvalidChars)
                                        {
                                            strAttachFileNameReplaced = strAttachFileNameReplaced.Replace(invalidFileNameChar, '_');
                                        }

                                        strAttachFileName = strAttachFileName + @"\" + strAttachFileNameReplaced;
                                        // FileMode.Create overwrites any file already at that
                                        // path. The stream is closed before the path is handed to
                                        // the MailBee message. The file is then deleted, so it
                                        // exists only between these steps.
                                        f = new FileStream(strAttachFileName, FileMode.Create);

                                        f.Write(attachment.AsArray, 0, attachment.AsArray.Length);
                                        f.Close();
                                        
                                        #endregion "Item: 16.447 Attachments for new eml"

                                        //add attachemnt in eml
                                        m_objMail.Attachments.Add(strAttachFileName);
                                        
                                        #region "Item: 16.578 Delete temp attachment files"
                                        try
                                        {
                                            // A failed delete is tried once more. A second failure
                                            // goes to the outer catch and is logged with the file
                                            // name.
                                            File.Delete(strAttachFileName);
                                        }
                                        catch(Exception)
                                        {
                                            File.Delete(strAttachFileName);
                                        }

                                        #endregion "Item: 16.578 Delete temp attachment files"
                                        strAttachFileNameReplaced = null;
                                    }
                                }
                                catch (Exception exx)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Adding attachment ]" + strAttachFileName, exx);
                                }
                                strAttachFileName = null;

                                
                                #endregion "Write attachment files"

                                // Stops the search once this name has been matched; the outer loop
                                // moves on to the next name.
                                break;

                            }
                        }
                    }
                    catch (Exception exx)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop]", exx);
                    }
                    finally
                    {
                        
                        f = null;
                        attachment_entry = null;
                        alstSubObject = null;
                    }
                }

                
                MailManipulator mailManipulator = new MailManipulator();
                

                #region "Item: 16.415 SET EMLFILEPATH"

                // The EML is written from the item after all of its attachments have been added.
                // Size and the transport header come from the MailBee message built earlier.
                if (mode.Equals(Mode.Deepscan))
                {
                    string emlFilePath = null;
                    emlFilePath = m_sPathToSave + @"\" + System.Guid.NewGuid().ToString() + ".eml";

                    email.m_strEMLFilePath = emlFilePath;
                    mailManipulator.convertEmailItemToEml(ref email, emlFilePath, m_sPathToSave);

                    email.Size = m_objMail.Size;
                    email.TransportMessageHeader = m_objMail.RawHeader;
                    emlFilePath = null;
                }

                #endregion "Item: 16.415 SET EMLFILEPATH"

                // Clears the shared field that GetXmlData set for this call.
                folderPath = null;
                
                if (email != null)
                {
                    // The hash covers the item as it stands after attachments and, in Deepscan,
                    // the EML fields.
                    email.MD5 = mailManipulator.GetMD5Value(email);
                }
                mailManipulator = null;
            }

            catch (Exception exx)
            {
                m_intErrorCount++;
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exx);
            }

            finally
            {
                // The private stream is closed however the method exits, including the filter's
                // early return.
                if (zipIn != null)
                {
                    zipIn.Close();
                }
                if (m_objMail != null)
                {
                    m_objMail.Dispose();
                }
                m_objMail = null;
                zipIn = null;
                xml = null;
                chrInvalidChars = null;
                alstSubObject = null;
                f = null;
                attachment_entry = null;
                attachment = null;
                strMailTransportHeaders = null;
                strMethodName = null;
            }

            return email;
        }

        /// <summary>
        /// To find if the folder is present or not and create if not present 
        /// </summary>
        /// <param name="p_strFolderPath"></param>
        /// <param name="p_objParentFolderID"></param>
        /// <param name="p_objFolderType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FolderID FindFolder(string p_strFolderPath, ref FolderID p_objParentFolderID, FolderType p_objFolderType)
        {
            // Returns the id of the folder for a '/'-separated path, creating that folder and any
            // missing ancestors. A null or empty path returns null. That ends the recursion at the
            // top level and makes top-level folders hang off the mailbox.
            string strMethodName = "FolderFound";
            FolderID foldID = null;
            bool isFolderFound = false;
            Folder objFolder = null;
            try
            {
                if (string.IsNullOrEmpty(p_strFolderPath))
                {
                    return foldID;
                }
                try
                {
                    // Matching is by full display path only, so an existing folder is returned
                    // whatever its FolderType. "Inbox/Sub" is compared as MAILBOX_PATH_SEP +
                    // mailbox name + "\Inbox\Sub\".
                    PrinoVexDictEnum<string, Folder> folderEmunerator = m_objFolderList.GetEnumerator();
                    folderEmunerator.Reset();

                    while (folderEmunerator.MoveNext())
                    {
                        try
                        {
                            KeyValuePair<string, Folder> objOEntry = (KeyValuePair<string, Folder>)folderEmunerator.Current;
                            objFolder = (Folder)objOEntry.Value;
                            string strFolderPath = p_strFolderPath;
                            if (strFolderPath.Contains("/"))
                            {
                                strFolderPath = strFolderPath.Replace("/", "\\");
                            }
                            strFolderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + @"\" + strFolderPath + @"\";
                            if (objFolder.m_folderPath.Equals(strFolderPath))
                            {
                                isFolderFound = true;

                                foldID = objFolder.m_objFolderID;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Inside While loop]", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Outside while loop]", ex);
                }
                if (!isFolderFound)
                {
                    // The parent path is everything before the last '/'. For "Inbox/Sub/Deep" it
                    // is "Inbox/Sub". A top-level name has no '/', so strtmpFolderPath stays null
                    // and the recursive call returns null.
                    int indexOfSeparator = -1;
                    string strtmpFolderPath = null;
                    if (p_strFolderPath.Contains("/"))
                    {
                        indexOfSeparator = p_strFolderPath.LastIndexOf("/");
                    }
                    if (indexOfSeparator != -1)
                    {
                        strtmpFolderPath = p_strFolderPath.Substring(0, indexOfSeparator);
                    }

                    // Recursion creates ancestors before this folder, so eFolder fires parent
                    // first. After the call, p_objParentFolderID holds this folder's immediate
                    // parent, whatever the deeper calls wrote into it.
                    FolderID parentFolderID = FindFolder(strtmpFolderPath, ref p_objParentFolderID, p_objFolderType);
                    p_objParentFolderID = parentFolderID;

                    string strGUID = System.Guid.NewGuid().ToString();

                    // The new folder id ends in a GUID rather than anything derived from the path,
                    // so the same path gets a different id in another run.
                    foldID = new FolderID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, strGUID, p_objFolderType);

                    int indexBack = -1;
                    string strFolderName = null;
                    try
                    {
                        // The folder's own name is the last segment: "Inbox/Sub" gives "Sub", and
                        // "Inbox" gives "Inbox".
                        indexBack = p_strFolderPath.LastIndexOf("/");
                        if (indexBack != -1)
                        {
                            strFolderName = p_strFolderPath.Substring(indexBack + 1);
                        }
                        else
                        {
                            strFolderName = p_strFolderPath;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Folder name and path]", ex);
                    }

                    // A top-level folder's parent is the mailbox id; any other folder's parent is
                    // the parent folder's id.
                    if (parentFolderID == null)
                    {
                        objFolder = new Folder(foldID, System.IO.Path.GetFileNameWithoutExtension(FileName), m_objMailbox.m_objMailboxID.m_strMailboxID, strFolderName);
                    }
                    else
                    {
                        objFolder = new Folder(foldID, System.IO.Path.GetFileNameWithoutExtension(FileName), parentFolderID.m_strFolderID, strFolderName);
                    }

                    string strFolderPath = p_strFolderPath;
                    if (strFolderPath.Contains("/"))
                    {
                        strFolderPath = strFolderPath.Replace("/", "\\");
                    }
                    // Stored in the same form that the search above builds, so later lookups for
                    // this path find this folder instead of creating another.
                    objFolder.m_folderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + @"\" + strFolderPath + @"\";
                    objFolder.m_FolderType = p_objFolderType;

                    // The folder-list key joins reader id, mailbox id and folder id with no
                    // separator.
                    string folderID = foldID.m_objMailboxId.m_strReaderID + foldID.m_objMailboxId.m_strMailboxID + foldID.m_strFolderID;
                    m_objFolderList.Add(folderID, objFolder);                    
                    
                    // An empty per-folder list is created here, so ReadMail and CreateContacts
                    // normally find one under the folder id.
                    if(!m_objFolderWiseList.ContainsKey(objFolder.m_objFolderID.m_strFolderID))
                    {
                        ObjectList objMailList = new ObjectList();
                        objMailList.folderType = p_objFolderType;
                        m_objFolderWiseList.Add(objFolder.m_objFolderID.m_strFolderID, objMailList);
                        objMailList = null;
                    }

                    // eFolder is raised only for newly created folders, never for ones found by
                    // the search.
                    if (eFolder != null)
                    {
                        eFolder(objFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                // If an error happens after the new id is made, that id is still returned even
                // when the folder was not fully registered.
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main Method]", ex);
            }
            return foldID;
        }

        /// <summary>
        /// To read the data from the zip offset for contacts
        /// </summary>
        /// <param name="p_objZipFileStream"></param>
        /// <param name="p_LStartOffset"></param>
        /// <param name="p_LEndOffset"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string readData(FileStream p_objZipFileStream, long p_LStartOffset, long p_LEndOffset)
        {
            // Returns the UTF-8 text of the byte range, or null if seeking or reading fails. Both
            // contact methods treat null or empty as nothing to do. Unlike GetXmlData, it neither
            // rewrites nor parses the text, and it leaves the stream open.
            string strMethodName = "readData";
            string strContentXML = null;
            BinaryReader contentBuffer = null;
            byte[] byteContentArray = null;            
            try
            {
                p_objZipFileStream.Seek(p_LStartOffset, SeekOrigin.Begin);
                contentBuffer = new BinaryReader(p_objZipFileStream);
                byteContentArray = new Byte[p_LEndOffset - p_LStartOffset];
                byteContentArray = contentBuffer.ReadBytes((int)(p_LEndOffset - p_LStartOffset));
                strContentXML = Encoding.UTF8.GetString(byteContentArray);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return strContentXML;
        }

        /// <summary>
        /// To create contacts
        /// </summary>
        /// <param name="p_objZipFileStream"></param>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateContacts(FileStream p_objZipFileStream)
        {
            // Handles the single contacts document at m_objContactXML during the scan. Every
            // contact element becomes a ContactItem raised through eContact. In the normal path,
            // one entry is recorded for the whole document, mapping each contact's unique id to
            // its 1-based position; CreateContactOnDemand uses that map to find the contact again.
            string strMethodName = "CreateContacts";
            Hashtable objXMLIndex = null;
            string mailBoxPath = null;
            XmlDocument xmlContacts = null;
            ContactID contactID = null;
            ContactItem contact = null;
            FolderID parentFolderID = null;
            FolderID folID = null;
            ArrayList objXMLSlits = null;
            string strContentXML = null;
            ObjectList objContactList = null;
            XmlNodeList albhnbl = null;
            string strCID = null;
            string strFolderPath = null;
            XmlDocument oDocLocal = null;
            string strDictKey = null;
            ZipFileObjectEntry contactEntry = null;
            try
            {
                if (m_bStopProcess) return;

                strContentXML = readData(p_objZipFileStream, m_objContactXML.StartOffset, m_objContactXML.EndOffset);
                if (string.IsNullOrEmpty(strContentXML))
                    return;

                xmlContacts = new XmlDocument();
                xmlContacts.XmlResolver = null;
                int i = 0;
                objXMLIndex = new Hashtable();

                // The folder comes from the document's directory, and a leading "local/" or
                // "accounts/" is dropped. Replace works on the lower-cased path, so the whole path
                // becomes lower case and every occurrence of that text is removed; Trim clears the
                // space left behind. "Local\Address Book\c.xml" gives "address book".
                mailBoxPath = System.IO.Path.GetDirectoryName(m_objContactXML.FileName);
                if(mailBoxPath.Contains(@"\"))
                {
                    mailBoxPath = mailBoxPath.Replace(@"\","/");
                }
                if (mailBoxPath.ToLower().StartsWith("local/"))
                {
                    mailBoxPath = mailBoxPath.ToLower().Replace("local/", " ").Trim();
                }
                if (mailBoxPath.ToLower().StartsWith("accounts/"))
                {
                    mailBoxPath = mailBoxPath.ToLower().Replace("accounts/", " ").Trim();
                }
                // Contacts ask for a Contact-type folder. If the same path already exists as
                // another type, that existing folder is used.
                folID = FindFolder(mailBoxPath, ref parentFolderID, FolderType.Contact);

                strFolderPath = mailBoxPath;
                if (strFolderPath.Contains("/"))
                {
                    strFolderPath = strFolderPath.Replace("/", "\\");
                }
                strFolderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + @"\" + mailBoxPath + @"\";

                try
                {
                    // Applies the same "]>" rewrite as mail entries, then tries to parse the whole
                    // document in one go.
                    strContentXML = strContentXML.Replace("]>", "]/>");
                    xmlContacts.LoadXml(strContentXML);
                }
                catch (Exception exx)
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Exception in loading the contact XML :]", exx);
                    // If the whole document fails to parse, SplittingXMLContent cuts it into
                    // pieces that are parsed one by one. Pieces that still fail are logged and
                    // skipped.
                    SplittingXMLContent(strContentXML, ref objXMLSlits);
                    strContentXML = null;
                    for (int iSplit = 0; iSplit < objXMLSlits.Count; iSplit++)
                    {
                        try
                        {
                            oDocLocal = new XmlDocument();
                            oDocLocal.XmlResolver = null;
                            try
                            {
                                oDocLocal.LoadXml(objXMLSlits[iSplit].ToString());
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[load xml]", ex);
                                continue;
                            }
                            albhnbl = oDocLocal.GetElementsByTagName("contact");
                            foreach (XmlNode node in albhnbl)
                            {
                                try
                                {
                                    if (m_bStopProcess)
                                    {
                                        break;
                                    }
                                    // i counts contacts across all pieces, so positions keep
                                    // increasing from one piece to the next.
                                    i++;
                                    strDictKey = m_objContactXML.FileName + "_" + i;
                                    strCID = System.Guid.NewGuid().ToString();
                                    contactID = new ContactID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, folID.m_strFolderID, strCID);
                                    strCID = null;
                                    contact = new ContactItem();
                                    contact.m_objIPMClassType = IPMClassType.ipm_contact;
                                    contact.Contact_ID = contactID;
                                    ProcessingSingleNode(node, ref contact);
                                    contact.FoldePath = strFolderPath;
                                    strContentXML = contactID.GetUniqueID();
                                    // The unique id includes a fresh GUID, so this Hashtable.Add
                                    // does not meet a duplicate key.
                                    objXMLIndex.Add(strContentXML, i);
                                    strContentXML = null;
                                    if (eContact != null)
                                    {
                                        eContact(contact);
                                    }
                                }
                                catch (Exception exInner)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Inside 2nd For loop]", exInner);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName + "[inside 2nd for loop]", ex);
                        }
                    }
                    // The split path ends here without recording a ZipFileObjectEntry, so these
                    // contacts get no position map.
                    return;
                }
                int j = 0;
                // Elements come in document order. The 1-based j stored for each contact is how
                // CreateContactOnDemand picks the same element again: the third contact maps to 3
                // and is read back as the element at index 2.
                albhnbl = xmlContacts.GetElementsByTagName("contact");
                foreach (XmlNode node in albhnbl)
                {
                    try
                    {
                        // j is incremented before anything that can throw, so a contact that fails
                        // still uses up its position and later contacts stay aligned with element
                        // order.
                        j++;
                        strDictKey = m_objContactXML.FileName + "_" + j;
                        strCID = System.Guid.NewGuid().ToString();
                        contactID = new ContactID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, folID.m_strFolderID, strCID);
                        strCID = null;
                        contact = new ContactItem();
                        contact.Contact_ID = contactID;
                        contact.m_objIPMClassType = IPMClassType.ipm_contact;
                        ProcessingSingleNode(node, ref contact);
                        contact.FoldePath = strFolderPath;
                        strContentXML = null;
                        strContentXML = contactID.GetUniqueID();
                        objXMLIndex.Add(strContentXML, j);
                        strContentXML = null;

                        if (eContact != null)
                        {
                            eContact(contact);
                        }
                    }
                    catch (Exception exx)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For loop normal mode]", exx);
                    }
                }
                
                #region "Item: 16.338 Contact entery"

                try
                {
                    // One entry covers the whole document, keyed by its file name in the folder's
                    // contact list and carrying objXMLIndex as its position map.
                    contactEntry = new ZipFileObjectEntry(m_objContactXML, null, folID, objXMLIndex);
                    strDictKey = m_objContactXML.FileName;
                    if (m_objFolderWiseList.ContainsKey(folID.m_strFolderID))
                    {
                        m_objFolderWiseList[folID.m_strFolderID].m_objListContact.Add(strDictKey, contactEntry);
                    }
                    else
                    {
                        objContactList = new ObjectList();
                        objContactList.folderType = FolderType.Contact;
                        objContactList.m_objListContact.Add(strDictKey, contactEntry);
                        m_objFolderWiseList.Add(folID.m_strFolderID, objContactList);                        
                        objContactList = null;
                    }
                    contactEntry = null;
                    strDictKey = null;
                }
                catch(Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Adding contact]", ex);
                }
                #endregion "Item: 16.338 Contact entery"
            }
            catch (Exception exx)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", exx);
            }
            finally
            {
                objXMLIndex = null;
                objContactList = null;
                oDocLocal = null;
                xmlContacts = null;
                contactID = null;
                contact = null;
                folID = null;
                parentFolderID = null;
                objXMLSlits = null;
                strContentXML = null;
                mailBoxPath = null;
                albhnbl = null;
                strCID = null;
                strDictKey = null;
                strFolderPath = null;
                contactEntry = null;
            }

        }

        /// <summary>
        /// To create contact on demand
        /// </summary>
        /// <param name="p_objZipEntry"></param>
        /// <param name="p_objContactId"></param>
        /// <param name="p_objContact"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateContactOnDemand(ZipFileObjectEntry p_objZipEntry, ContactID p_objContactId, ref ContactItem p_objContact)
        {
            // Fills p_objContact in place for one contact recorded by CreateContacts. It re-reads
            // the document through its own stream and picks the element at the stored position. If
            // an error stops it early, the object may carry only the class type and folder path
            // set first.
            string strMethodName = "CreateContactOnDemand";
            FileStream p_objZipFileStream = null;
            XmlDocument xmlContacts = null;
            ContactID contactID = null;
            string strContentXML = null;
            ArrayList objXMLSlits = null;
            XmlDocument oDocLocal = null;
            string mailBoxPath = null;
            XmlNodeList albhnbl = null;

            try
            {
                if (m_bStopProcess)
                {
                    return;
                }
                p_objZipFileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                strContentXML = readData(p_objZipFileStream, p_objZipEntry.m_objZipOffsetEntry.StartOffset, p_objZipEntry.m_objZipOffsetEntry.EndOffset);
                if (string.IsNullOrEmpty(strContentXML))
                    return;
                xmlContacts = new XmlDocument();
                xmlContacts.XmlResolver = null;
                int i = 0;
                // Uses the same folder derivation as CreateContacts, so FoldePath matches what the
                // scan produced for this document.
                mailBoxPath = System.IO.Path.GetDirectoryName(p_objZipEntry.m_objZipOffsetEntry.FileName);
                if (mailBoxPath.Contains("\\"))
                {
                    mailBoxPath = mailBoxPath.Replace("\\", "/");
                }
                if (mailBoxPath.ToLower().StartsWith("local/"))
                {
                    mailBoxPath = mailBoxPath.ToLower().Replace("local/", " ").Trim();
                }
                if (mailBoxPath.ToLower().StartsWith("accounts/"))
                {
                    mailBoxPath = mailBoxPath.ToLower().Replace("accounts/", " ").Trim();
                }
                string strMailFolderPath = mailBoxPath;
                if (strMailFolderPath.Contains("/"))
                {
                    strMailFolderPath = strMailFolderPath.Replace("/", "\\");
                }
                strMailFolderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + @"\" + mailBoxPath + @"\";
                p_objContact.m_objIPMClassType = IPMClassType.ipm_contact;
                p_objContact.FoldePath = strMailFolderPath;
                try
                {
                    // The same rewrite as during the scan, so a document that parsed then parses
                    // the same way now and element positions agree.
                    strContentXML = strContentXML.Replace("]>", "]/>");
                    xmlContacts.LoadXml(strContentXML);
                }
                catch (Exception exx)
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "Exception in loading the contact XML::::::::::::", exx);
                    SplittingXMLContent(strContentXML, ref objXMLSlits);
                    // In the split path, each piece that loads is indexed at the same position
                    // within its own contact elements. Every piece that yields an element there
                    // fills the contact again, and lookup errors are ignored.
                    for (int iSplit = 0; iSplit < objXMLSlits.Count; iSplit++)
                    {
                        try
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }
                            oDocLocal = new XmlDocument();
                            oDocLocal.XmlResolver = null;
                            try
                            {
                                oDocLocal.LoadXml(objXMLSlits[iSplit].ToString());
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                                continue;
                            }

                            albhnbl = oDocLocal.GetElementsByTagName("contact");

                            try
                            {
                                i++;
                                string strUniqueContactID = p_objContactId.GetUniqueID();
                                int x = (int)p_objZipEntry.m_objIdList[strUniqueContactID];
                                strUniqueContactID = null;
                                XmlNode node = albhnbl[x - 1];
                                // The contact keeps the id the caller passed in.
                                p_objContact.Contact_ID = p_objContactId;
                                ProcessingSingleNode(node, ref p_objContact);
                                node = null;
                            }
                            catch (Exception)
                            { }
                        }
                        catch (Exception exLoop)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Exceptional Cases in Reading contact]", exLoop);
                        }
                    }
                    return;
                }
                int j = 0;

                albhnbl = xmlContacts.GetElementsByTagName("contact");
                try
                {
                    j++;
                    string strUniqueContactID = p_objContactId.GetUniqueID();
                    // The stored position is 1-based. If the id is not in the map, the Hashtable
                    // returns null, the int cast throws, and the error is logged below.
                    int x = (int)p_objZipEntry.m_objIdList[strUniqueContactID];
                    strUniqueContactID = null;
                    XmlNode node = albhnbl[x - 1];
                    p_objContact.Contact_ID = p_objContactId;
                    ProcessingSingleNode(node, ref p_objContact);
                    node = null;
                }
                catch (Exception exx)
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, exx);
                }
            }
            catch (Exception exx)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main Method]", exx);
            }
            finally
            {
                // The private stream is closed on every exit, including the early returns for a
                // stop request or empty content.
                if (p_objZipFileStream != null)
                {
                    p_objZipFileStream.Close();
                }
                p_objZipFileStream = null;
                xmlContacts = null;
                contactID = null;
                strContentXML = null;
                objXMLSlits = null;
                oDocLocal = null;
                strMethodName = null;
                mailBoxPath = null;
                albhnbl = null;
            }
        }


    }

}
