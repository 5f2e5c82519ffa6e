/*
 * Packages a case's evidence for review and passes search and count requests on to m_objManager.
 * SerializeEvidenceDataTable writes a binary stream of header values and the mail and attachment
 * tables. It also loads each row's item, compresses it and adds it to a separate review database.
 * It stores the stream path, the database path and a new destination folder in MessageClass
 * fields, which UploadFilesForReview later reads to push those files, the reviewer executable and
 * its libraries to the shared folder through one WebClient. Counts come either from evidence tree
 * node text or from bookmark queries whose result is raised as an event, and most wrappers log
 * failures and return null or empty defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;
using System.Data;

using Logger;
using System.Net;
using MailExaminerManager;
using MailPreview;
using MailXaminerCommonUtility;
using PrinoVex.ISearch;

using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using CommonUtility;

namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        #region new

        /// <summary>
        /// Uploads the review file, the review database and the reviewer files to the review shared location.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UploadFilesForReview()
        {
            // Only set true at the end. Failures in the image and resource blocks are logged and
            // do not prevent that, but any other exception, including one rethrown by uploadFile,
            // leaves it false.
            bool retvalue = false;
            string strFolderPath = string.Empty;
            try
            {
                // This folder is created and recorded by SerializeEvidenceDataTable in review
                // mode, so that method must have run first in the same session.
                strFolderPath = MessageClass.str_ReviewFileDestinationFolderPath;

                // One client instance is handed to every helper below, so all uploads share it.
                System.Net.WebClient cl = new System.Net.WebClient();

                // Substring starts at the last backslash, so the separator is kept. A source of
                // C:\Cases\Case_7_Review.rew yields "\Case_7_Review.rew", which is appended
                // directly to the folder path.
                string destinationPath = MessageClass.str_ReviewFileDestinationFolderPath + MessageClass.str_SourceReviewFilePath.Substring(MessageClass.str_SourceReviewFilePath.LastIndexOf('\\'));

                Uri addr = new Uri(destinationPath);
                cl.UploadFile(addr, MessageClass.str_SourceReviewFilePath);

                // The review database is placed in the same folder as the review file, under its
                // own file name only.
                addr = new Uri(MessageClass.str_ReviewFileDestinationFolderPath + "\\" + System.IO.Path.GetFileName(MessageClass.str_ReviewDBPath));
                cl.UploadFile(addr, MessageClass.str_ReviewDBPath);

                // The shared path of the uploaded review file is passed to the config update
                // before the local copies are removed.
                AddReviewSharedLocationToConfigFile(destinationPath);

                #region ------       partial       ------
                // Local review file and database are deleted only after both uploads returned. If
                // either upload threw, control has already moved to the catch and the local files
                // remain.
                System.IO.File.Delete(MessageClass.str_SourceReviewFilePath);
                System.IO.File.Delete(MessageClass.str_ReviewDBPath);

                // The executable, its config and its manifest come from
                // str_SourceReviewerFolderPath, whereas the libraries further down are read from
                // the running assembly's folder.
                destinationPath = strFolderPath + "\\" + "MailExaminer.exe";
                addr = new Uri(destinationPath);
                cl.UploadFile(addr, MessageClass.str_SourceReviewerFolderPath + "\\" + "MailExaminer.exe");

                destinationPath = strFolderPath + "\\" + "MailExaminer.exe.config";
                addr = new Uri(destinationPath);
                cl.UploadFile(addr, MessageClass.str_SourceReviewerFolderPath + "\\" + "MailExaminer.exe.config");

                destinationPath = strFolderPath + "\\" + "MailExaminer.exe.manifest";
                addr = new Uri(destinationPath);
                cl.UploadFile(addr, MessageClass.str_SourceReviewerFolderPath + "\\" + "MailExaminer.exe.manifest");
                
                #region Copy images

                // Image upload failures are logged per file and never stop the rest of the upload.
                try
                {
                    // Images are listed from the Images folder beside the running assembly. If
                    // that folder is missing, GetFiles throws and only this block's catch sees it.
                    System.IO.DirectoryInfo dirFromImages = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location).TrimEnd('\\') + "\\Images");
                    System.IO.FileInfo[] arrFilesInfo = dirFromImages.GetFiles();
                    foreach (System.IO.FileInfo file in arrFilesInfo)
                    {
                        try
                        {
                            uploadFileInsideFolder(strFolderPath, cl, "Images", file.Name);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UploadSerializedReviewFile:: foreach ::", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "UploadSerializedReviewFile", ex);
                }
                #endregion

                #region Copy dlls from MailPreview en-US

                // Resource libraries for the en-US and ja cultures. uploadFileInsideFolder logs
                // its own errors, so this catch only covers failures outside those calls.
                try
                {
                    uploadFileInsideFolder(strFolderPath, cl, "en-US", "MailPreview.resources.dll");
                    uploadFileInsideFolder(strFolderPath, cl, "en-US", "SysMessagingPreviewList.resources.dll");

                    uploadFileInsideFolder(strFolderPath, cl, "ja", "MailPreview.resources.dll");
                    uploadFileInsideFolder(strFolderPath, cl, "ja", "SysMessagingPreviewList.resources.dll");
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "UploadSerializedReviewFile", ex);
                }
                #endregion

                // uploadFile rethrows, so the first missing or failing library here skips every
                // later entry and makes the method return false.
                uploadFile(strFolderPath, cl, "Itenso.Rtf.Converter.Html.dll");
                uploadFile(strFolderPath, cl, "Itenso.Rtf.Interpreter.dll");
                uploadFile(strFolderPath, cl, "Itenso.Rtf.Parser.dll");
                uploadFile(strFolderPath, cl, "Itenso.Sys.dll");
                // The XML file named by MessageClass.Attachment.XML_File_NAME goes into an XML
                // subfolder.
                uploadFileInsideFolder(strFolderPath, cl, "XML", MessageClass.Attachment.XML_File_NAME);
                uploadFile(strFolderPath, cl, "dsoframer.ocx");
                uploadFile(strFolderPath, cl, "Tarro.Windows.Forms.RichTextBox.dll");
                uploadFile(strFolderPath, cl, "itextsharp.dll");
                uploadFile(strFolderPath, cl, "PDFView.dll");
                uploadFile(strFolderPath, cl, "PdfSharp.dll");
                uploadFile(strFolderPath, cl, "PDFLibNet.dll");
                uploadFile(strFolderPath, cl, "MailPreview.dll");
                uploadFile(strFolderPath, cl, "SYSLocalLibrary.dll");
                uploadFile(strFolderPath, cl, "SysMessagingPreviewList.dll");
                uploadFile(strFolderPath, cl, "MailExaminerCommon.dll");
                uploadFile(strFolderPath, cl, "SysMVPCommon.dll");
                uploadFile(strFolderPath, cl, "AxInterop.DSOFramer.dll");
                uploadFile(strFolderPath, cl, "Be.Windows.Forms.HexBox.dll");
                uploadFile(strFolderPath, cl, "CG.Controls.Grid.dll");
                uploadFile(strFolderPath, cl, "ChilkatDotNet2.dll");
                uploadFile(strFolderPath, cl, "Interop.DSOFramer.dll");
                uploadFile(strFolderPath, cl, "log4net.dll");
                uploadFile(strFolderPath, cl, "Logger.dll");
                uploadFile(strFolderPath, cl, "MessagingHelper.dll");
                uploadFile(strFolderPath, cl, "SysHexEditor.dll");
                uploadFile(strFolderPath, cl, "SysMessagingItems.dll");
                uploadFile(strFolderPath, cl, "UIGadgets.dll");
                uploadFile(strFolderPath, cl, "SysFrameworkUtils.dll");
                uploadFile(strFolderPath, cl, "CommonUtility.dll");
                uploadFile(strFolderPath, cl, "SQLite3.dll");
                uploadFile(strFolderPath, cl, "SQLite.NET.dll");
                uploadFile(strFolderPath, cl, "StorageFramework.dll");
                uploadFile(strFolderPath, cl, "ValvoLio.dll");
                uploadFile(strFolderPath, cl, "DevComponents.DotNetBar2.dll");
                #endregion



                // Reached only when no exception escaped to the outer catch.
                retvalue = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UploadSerializedReviewFile", ex);
            }
            return retvalue;
        }


        /// <summary>
        /// Uploads &lt;p_sourceDirectoryName&gt;\&lt;p_fileName&gt; after making sure the matching
        /// destination subfolder exists. Errors, including those rethrown by uploadFile, are logged
        /// and swallowed, so callers never see a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void uploadFileInsideFolder(string p_strDestFolderPath, System.Net.WebClient p_objWebClient, string p_sourceDirectoryName, string p_fileName)
        {
            string p_filePathRelativeToCurrentDirecory = string.Empty;
            try
            {
                // Path.Combine gives, for example, ja\MailPreview.resources.dll. uploadFile treats
                // that as relative to both the assembly folder and the destination folder.
                p_filePathRelativeToCurrentDirecory = Path.Combine(p_sourceDirectoryName, p_fileName);

                // Directory.CreateDirectory does nothing when the folder already exists, so
                // repeated calls for the same subfolder are harmless.
                Directory.CreateDirectory(Path.Combine(p_strDestFolderPath, p_sourceDirectoryName));
                uploadFile(p_strDestFolderPath, p_objWebClient, p_filePathRelativeToCurrentDirecory);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "uploadFileInsideFolder", ex);
            }
            finally
            {
                p_strDestFolderPath = null;
                p_objWebClient = null;
                p_sourceDirectoryName = null;
                p_fileName = null;
                p_filePathRelativeToCurrentDirecory = null;
            }
        }


        /// <summary>
        /// Copies one file from the running assembly's folder to the same relative name under
        /// p_strDestFolderPath. Both paths come from Path.Combine, and the destination is wrapped
        /// in a Uri for WebClient.UploadFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void uploadFile(string p_strDestFolderPath, System.Net.WebClient p_objWebClient, string p_fileName)
        {
            string p_strDestFilePath;
            Uri addr;

            try
            {
                // p_fileName may carry a subfolder prefix, as uploadFileInsideFolder passes it.
                string SourceFilePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), p_fileName);

                p_strDestFilePath = Path.Combine(p_strDestFolderPath, p_fileName);
                addr = new Uri(p_strDestFilePath);
                p_objWebClient.UploadFile(addr, SourceFilePath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "uploadFile", ex);
                // Rethrows after logging, so a failed direct call ends UploadFilesForReview's try
                // block and it returns false.
                throw;
            }
            finally
            {
                p_strDestFolderPath = null;
                p_objWebClient = null;
                p_fileName = null;
                addr = null;
                p_strDestFilePath = null;
            }
        }
        #endregion

        #region Serialize/DeSerialize: TreeNode
        /// <summary>
        /// Writes the category dictionary as a single object at the stream's current position.
        /// DeSerializeCategoryAndTheirNodesDict must read it back at that same position, after the
        /// same preceding objects. Failures are only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SerializeCategoryAndTheirTreeNodes(ref FileStream SerialiseFS, ref BinaryFormatter BinForm)
        {
            try
            {
                // The whole Dictionary<string, CategoryDetails> graph is serialized in one call,
                // so every value must be serializable.
                BinForm.Serialize(SerialiseFS, m_dictCategoryAndTheirExtensions);                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerializeCategoryAndTheirTreeNodes", ex);
            }
        }
        
        /// <summary>
        /// Writes the evidence tables to a binary file and stores each row's item in the review
        /// database. In review mode the stream holds, in order: case id, ReviewOpen status, sender
        /// address, destination folder, mail table, attachment table, mail count, attachment count
        /// and total. Otherwise it holds only the two tables. Readers must deserialize in exactly
        /// this order. Errors are logged, and the stream is closed on both paths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SerializeEvidenceDataTable(DataTable p_EvedMailDT, DataTable p_EvedAttachDT, bool p_SendForReview)
        {
            string SearchID = string.Empty;
            string p_ReaderMd5 = string.Empty;
            string MailsAttachId = string.Empty;
            string strReviewDBPath = string.Empty;
            int mails = 0;
            int attachments = 0;
            int Total = 0;

            FileStream SerialiseFS = null;
            BinaryFormatter BinForm = null;
            MailValue objMailValue = null;
            Compressor objCompressor = null;
            try
            {
                if (p_SendForReview)
                {
                    // FileMode.Create overwrites any earlier review file for the same case id.
                    SerialiseFS = new FileStream(MessageClass.str_AppDestPathWithoutCase + @"\" + "Case_" + MessageClass.i_CurrentCaseID + "_Review" + ".rew", FileMode.Create, FileAccess.Write);
                    // The same path is recorded for UploadFilesForReview, which uploads and then
                    // deletes it.
                    MessageClass.str_SourceReviewFilePath = MessageClass.str_AppDestPathWithoutCase + @"\" + "Case_" + MessageClass.i_CurrentCaseID + "_Review" + ".rew";
                }
                else
                {
                    // Non-review output is "_<case id>_" followed by str_Serialized_EvidenceList,
                    // inside the case destination folder.
                    SerialiseFS = new FileStream(MessageClass.str_AppDestinationPath + @"\" + "_" + MessageClass.i_CurrentCaseID + "_" + MessageClass.str_Serialized_EvidenceList,  FileMode.Create, FileAccess.Write);
                }

                BinForm = new BinaryFormatter();
                objCompressor = new Compressor();

                if (p_SendForReview)
                {
                    // Creates the review database beside the review file and keeps its path in
                    // MessageClass.str_ReviewDBPath for the later upload.
                    strReviewDBPath = m_objManager.CreateReviewDB(Path.GetDirectoryName(MessageClass.str_SourceReviewFilePath));
                    MessageClass.str_ReviewDBPath = strReviewDBPath;

                    // Header values come first, so a reader can check the case and status before
                    // loading the large tables.
                    BinForm.Serialize(SerialiseFS, MessageClass.i_CurrentCaseID);
                    BinForm.Serialize(SerialiseFS, MessageClass.constants.ReviewStatus.ReviewOpen);
                    BinForm.Serialize(SerialiseFS, MessageClass.MailSetting.SenderEmailAddress);
                    try
                    {
                        // Folder name is the shared location, then ProductName_CaseName and a
                        // timestamp suffix.
                        String TempFolderName = MessageClass.str_SendForReviewSharedLocation + @"\" + MessageClass.str_ProductName + "_" + MessageClass.str_CaseName;
                        // Current date-time text is passed through RemoveInvalidCharsFromFileName,
                        // then its spaces become underscores, so it can be used as part of a
                        // folder name.
                        String date = RemoveInvalidCharsFromFileName(DateTime.Now.ToString());
                        TempFolderName += "_" + date.Replace(' ', '_');

                        // Stored for UploadFilesForReview, which uploads every file into this
                        // folder.
                        MessageClass.str_ReviewFileDestinationFolderPath = TempFolderName;
                        
                        // Created now so it exists before the upload runs. Its path is also
                        // written into the stream header.
                        Directory.CreateDirectory(TempFolderName);
                        BinForm.Serialize(SerialiseFS, TempFolderName);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                // Counts are taken before the loops, so the trailer counts every row, including
                // rows whose item failed to load or store.
                mails = p_EvedMailDT.Rows.Count;
                attachments = p_EvedAttachDT.Rows.Count;

                for (int Count = 0; Count < p_EvedMailDT.Rows.Count; Count++)
                {
                    try
                    {
                        // Each mail row supplies the complete mail id and reader MD5 needed to
                        // load the item from storage.
                        DataRow drEvedMId = (DataRow)p_EvedMailDT.Rows[Count];
                        MailsAttachId = Convert.ToString(drEvedMId[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                        p_ReaderMd5 = Convert.ToString(drEvedMId[Mail_DataStore.MailsDTCols.READER_MD5]);

                        var objItem = getItemAndSerialize(MailsAttachId, p_ReaderMd5);
                        
                        objMailValue = new MailValue();
                        
                        // The item is turned into bytes by Compressor and keyed in the review
                        // database by its complete mail id.
                        objMailValue.Mail_Object = objCompressor.GetByteFromObject(objItem);
                        objMailValue.Mail_UniqueId = MailsAttachId;

                        // Items are queued with AddReviewToTransaction. SaveAllReviewToDB is
                        // called once, after both loops.
                        m_objManager.AddReviewToTransaction(strReviewDBPath, objMailValue);
                    }
                    catch (Exception ex)
                    {
                        // A failing row is logged and skipped. The mail table is still written
                        // whole below.
                        m_objLogFile.LogError(CLASS_NAME, "SerializeEvidenceDataTable", "[For Loop Mails]", ex);
                    }
                }
                // The table is written after its items have been queued, so its rows match the
                // mails count in the trailer.
                BinForm.Serialize(SerialiseFS, p_EvedMailDT);

                p_EvedMailDT = null;

                foreach (DataRow dr in p_EvedAttachDT.Rows)
                {
                    try
                    {
                        // The complete attachment id keys the attachment item. Its attachment type
                        // is parsed from it below.
                        MailsAttachId = Convert.ToString(dr[Mail_DataStore.AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);

                        //* Find out the ParentMail Id
                        SearchID = Convert.ToString(dr[Mail_DataStore.AttachmentsDTCols.COMPLETE_MAIl_ID]);

                        //* ReaderMD5
                        p_ReaderMd5 = Convert.ToString(dr[Mail_DataStore.AttachmentsDTCols.READER_MD5]);

                        // AttachmentID.GetAttachmentIDObject parses the id string. An id it cannot
                        // parse throws, and that row is skipped by the catch.
                        TORTEZA.SysMessagingItems.IPMClassType itemType = TORTEZA.SysMessagingItems.AttachmentID.GetAttachmentIDObject(MailsAttachId).m_objItemType;

                        
                        // For image-message attachments, the parent mail is stored too, keyed by
                        // the parent id in SearchID, before the attachment itself. A parent shared
                        // by several such attachments is queued once per attachment.
                        if(itemType == IPMClassType.IPMIMAGEMESSAGE)
                        {
                            var objAttachment = getItemAndSerialize(SearchID, p_ReaderMd5);
                            objMailValue = new MailValue();
                            objMailValue.Mail_Object = objCompressor.GetByteFromObject(objAttachment);
                            objMailValue.Mail_UniqueId = SearchID;

                            m_objManager.AddReviewToTransaction(strReviewDBPath, objMailValue);
                        }
                        // Every attachment, image message or not, is loaded by reader MD5, current
                        // case id and attachment id.
                        var item = GetAttachment_DB(p_ReaderMd5, MessageClass.i_CurrentCaseID, MailsAttachId);

                        objMailValue = new MailValue();
                        objMailValue.Mail_Object = objCompressor.GetByteFromObject(item);
                        objMailValue.Mail_UniqueId = MailsAttachId;

                        m_objManager.AddReviewToTransaction(strReviewDBPath, objMailValue);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "SerializeEvidenceDataTable[For Loop Attachment]", ex);
                    }
                }
                // Single save for all mails and attachments queued above.
                m_objManager.SaveAllReviewToDB(strReviewDBPath);

                BinForm.Serialize(SerialiseFS, p_EvedAttachDT);

                p_EvedAttachDT = null;
                // Trailer is written only in review mode. For example, 40 mails and 12 attachments
                // write 40, then 12, then 52.
                if (p_SendForReview)
                {
                    Total = mails + attachments;
                    BinForm.Serialize(SerialiseFS, mails);
                    BinForm.Serialize(SerialiseFS, attachments);
                    BinForm.Serialize(SerialiseFS, Total);
                }

                // Success path closes the stream. The catch below closes it when any step threw
                // after the stream was opened.
                SerialiseFS.Close();
            }
            catch (Exception ex)
            {
                // SerialiseFS stays null if the FileStream constructor itself failed, so the check
                // avoids a second exception here.
                if (SerialiseFS != null)
                {
                    SerialiseFS.Close();
                }
                m_objLogFile.LogError(CLASS_NAME, "SerializeEvidenceDataTable", ex);
            }
            finally
            {
                SerialiseFS = null;
                // Forces a collection after the stream and table references have been dropped.
                GC.Collect();
            }
        }

        /// <summary>
        /// Loads a mail from storage through GetMail_DB for the current case, passing true as the
        /// last argument. Any exception is logged and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object getItemAndSerialize(string p_ItemUniQueId, string p_ReaderMd5)
        {
            string strFunName = "getItemAndSerialize";
            object objItem = null;
            try
            {
                objItem = GetMail_DB(p_ReaderMd5, MessageClass.i_CurrentCaseID, p_ItemUniQueId, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            return objItem;
        }

        /// <summary>
        /// Reads the next object from the stream as Dictionary&lt;string, CategoryDetails&gt; and
        /// replaces m_dictCategoryAndTheirExtensions only if the read and cast succeed. On failure
        /// it closes the caller's stream, so the caller cannot read further objects from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeSerializeCategoryAndTheirNodesDict(ref FileStream objFS, ref BinaryFormatter objBinForm)
        {
            try
            {
                m_dictCategoryAndTheirExtensions = (Dictionary<string, CategoryDetails>)objBinForm.Deserialize(objFS);
                
            }
            catch (Exception ex)
            {
                if (objFS != null)
                {
                    objFS.Close();
                }
                m_objLogFile.LogError(CLASS_NAME, "DeSerializeCategoryAndTheirNodesDict", ex);
            }
        }

        #endregion

        #region get Node Count

        /// <summary>
        /// Returns the number shown in a node's text. This applies only when its Tag is exactly
        /// TagValue, wrapping exactly NodeDetails, with isCountShown set. Any other case returns 0.
        /// GetType().Equals is used, so subclasses of those types do not match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int GetCountFromNode(TreeNode p_objNode)
        {
            int iMailCount = 0;
            string strTreeText = "0";
            TagValue objTagValue = null;
            NodeDetails objNodeDetails = null;
            try
            {
                // A node whose Tag is null makes GetType throw. The catch logs it and the method
                // returns 0.
                if (p_objNode != null && p_objNode.Tag.GetType().Equals(typeof(TagValue)))
                {
                    objTagValue = (TagValue)p_objNode.Tag;
                    if (objTagValue.Tag != null && objTagValue.Tag.GetType().Equals(typeof(NodeDetails)))
                    {
                        objNodeDetails = (NodeDetails)objTagValue.Tag;
                        if (objNodeDetails.isCountShown)
                        {
                            // GetCountFromTreeNodeText extracts the count part of the label.
                            // Commas are then removed, so "1,234" becomes "1234" and parses to
                            // 1234. Text that does not parse leaves iMailCount at 0.
                            strTreeText = GetCountFromTreeNodeText(p_objNode.Text);
                            if (strTreeText.Contains(","))
                            {
                                strTreeText = strTreeText.Replace(",", "");
                            }
                            int.TryParse(strTreeText, out iMailCount);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCountFromNode", ex);
            }
            return iMailCount;
        }

        /// <summary>
        /// Totals mail and attachment counts over the given evidence files. Each file's node is
        /// found by its reader MD5, and its first child's count is read as mails and its second
        /// child's count as attachments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EvidenceCountDetails GetAllEvidenceCount_Type(TreeView p_objTrvEvidence, List<string> p_objMD5IdFile)
        {
            EvidenceCountDetails objEvidenceCountDetails = null;
            TreeNode tempTreeNode = null;
            int MailsCount = 0;
            int AttachmentsCount = 0;
            try
            {
                objEvidenceCountDetails = new EvidenceCountDetails();
                foreach (string strReaderMd5 in p_objMD5IdFile)
                {
                    try
                    {
                        // If a file's node is not found or has fewer than two children, an
                        // exception is thrown inside this try. That file is logged and adds
                        // nothing to the totals.
                        MailsCount = AttachmentsCount = 0;
                        #region newly added on May 20 2015
                        tempTreeNode = FindTreeNodeByPath(p_objTrvEvidence, strReaderMd5, true);

                        // Child order is assumed: index 0 holds mails and index 1 holds
                        // attachments.
                        MailsCount = GetCountFromNode(tempTreeNode.Nodes[0]);
                        AttachmentsCount = GetCountFromNode(tempTreeNode.Nodes[1]);

                        objEvidenceCountDetails.MailsCount += MailsCount;
                        objEvidenceCountDetails.AttachmentsCount += AttachmentsCount;
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetAllEvidenceCount_Type[For Loop]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllEvidenceCount_Type", ex);
            }
            return objEvidenceCountDetails;
        }

        /// <summary>
        /// To be called asynchronously.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetEvidenceTreeNodeCount(object p_ReaderMd5)
        {
            // The parameter is typed object so it can be passed as a thread or callback state. The
            // method counts bookmarked master and attachment rows for one reader, raises
            // UpdateEvidenceNodeCountEvent, and always signals m_EvidenceCountUpdation when done.
            EvidenceCountDetails objEvidenceCountDetails = null;
            Filter[] objFilter = null;
            int iMailCount = 0,
                iAttachmentCount = 0;
            string strReaderMd5 = string.Empty;
            try
            {
                // Convert.ToString turns a null argument into an empty string rather than
                // throwing.
                strReaderMd5 = Convert.ToString(p_ReaderMd5);

                objEvidenceCountDetails = new EvidenceCountDetails();
                objEvidenceCountDetails.ReaderMd5 = strReaderMd5;

                #region newly added on May 21 2015
                objFilter = new Filter[1];
                // Both counts use the same filter, IsBookmark equal to the SQLite true
                // description, so they count bookmarked items only, not every item.
                objFilter[0] = new Filter("IsBookmark", Operator.EqualTo, MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.SQLite_Bool_Status.True));
                iMailCount = m_objManager.ReadCount(strReaderMd5, MessageClass.i_CurrentCaseID, TableType.Master, objFilter, Logical_Operator.None);
                objEvidenceCountDetails.MailsCount = iMailCount;

                objFilter = new Filter[1];
                objFilter[0] = new Filter("IsBookmark", Operator.EqualTo, MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.SQLite_Bool_Status.True));
                iAttachmentCount = m_objManager.ReadCount(strReaderMd5, MessageClass.i_CurrentCaseID, TableType.Attachment, objFilter, Logical_Operator.None);
                objEvidenceCountDetails.AttachmentsCount = iAttachmentCount;
                #endregion

                // The event is raised only when something is subscribed. The signal in finally is
                // set either way.
                if (UpdateEvidenceNodeCountEvent != null)
                {
                    UpdateEvidenceNodeCountEvent(objEvidenceCountDetails);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetEvidenceTreeNodeCount", ex);
            }
            finally
            {
                objEvidenceCountDetails = null;
                // Set in finally, so a thread waiting on this signal is released even when
                // counting or the event handler throws.
                m_EvidenceCountUpdation.Set();
            }
        }

        #endregion
        
        /// <summary>
        /// Records the search control's saved result store name in the search table for the current
        /// case, with SearchResultsFileDeleted set to the true description. A null control writes
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SaveSearchResultsArchiveFile(ref SelriVel.Tools.SearchUI.SearchUserControl p_objSearchControl)
        {
            string strFunName = "SaveSearchResultsArchiveFile";
            SearchTableValue objValue = null;
            try
            {
                // Casting to object makes this a plain reference check, bypassing any == overload
                // on the control type.
                if ((object)p_objSearchControl != null)
                {
                    objValue = new SearchTableValue();
                    objValue.CaseID = MessageClass.i_CurrentCaseID.ToString();
                    objValue.SearchResultsFilePath = p_objSearchControl.GetSavedSearchResultStoreName();
                    objValue.SearchResultsFileDeleted = MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.SQLite_Bool_Status.True);
                    // An empty reader MD5 is passed to address the case-level search table rather
                    // than an evidence file.
                    Save(string.Empty, MessageClass.i_CurrentCaseID, TableType.SearchTable, objValue, false);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            finally
            {
                strFunName = null;
            }
        }

        /// <summary>
        /// Reads search-table rows whose CaseID equals p_iCurrCaseID and raises
        /// eInitialiseSearchUserControlAfterDeserialization once per non-empty stored path. The
        /// storage call itself is addressed by MessageClass.i_CurrentCaseID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitSearchResultsFromDbArchivePath(string p_iCurrCaseID)
        {
            try
            {
                TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] filters = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[1];
                filters[0] = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("CaseID", p_iCurrCaseID);

                DataSet objSet = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.SearchTable, filters);
                if (objSet != null && objSet.Tables != null && objSet.Tables.Count > 0)
                {
                    DataTable objTable = objSet.Tables[0];
                    if (objTable.Rows != null && objTable.Rows.Count > 0)
                    {
                        string strPath;
                        foreach (DataRow dr in objTable.Rows)
                        {
                            strPath = Convert.ToString(dr["SearchResultsFilePath"]);
                            // Rows with an empty path, and all rows when nothing subscribes, are
                            // skipped.
                            if (!string.IsNullOrEmpty(strPath) && eInitialiseSearchUserControlAfterDeserialization != null)
                            {
                                eInitialiseSearchUserControlAfterDeserialization(strPath);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InitSearchResultsFromDbArchivePath", ex);
            }
        }

        /// <summary>
        /// For each attachment row, sets the icon bytes for its lower-cased category and parses
        /// DATE_TIME into ATTACHMENT_DATETIME. Rows are updated in place on the caller's table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void FillAttachmentDTWithCategoryIcon(ref DataTable dt_Attachment)
        {
            System.Globalization.CultureInfo provider;
            byte[] imgByte = null;
            try
            {
                if (dt_Attachment != null && dt_Attachment.Rows.Count > 0)
                {
                    provider = System.Globalization.CultureInfo.InvariantCulture;

                    string strCategory;
                    foreach (DataRow attachrow in dt_Attachment.Rows)
                    {
                        try
                        {
                            strCategory = Convert.ToString(attachrow[Mail_DataStore.AttachmentsDTCols.CATEGORY]);

                            imgByte = GetCategoryIconImage(strCategory.ToLower());
                            attachrow[Mail_DataStore.AttachmentsDTCols.ATTACHMENT_ICON] = imgByte;
                            // ParseExact with the invariant culture accepts only the exact
                            // "yyyy-MM-dd HH:mm:ss" layout. Any other text throws after the icon
                            // was already assigned, so that row keeps its new icon but no parsed
                            // date.
                            attachrow[Mail_DataStore.AttachmentsDTCols.ATTACHMENT_DATETIME] = DateTime.ParseExact(Convert.ToString(attachrow[Mail_DataStore.AttachmentsDTCols.DATE_TIME]), "yyyy-MM-dd HH:mm:ss", provider);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "FillAttachmentDTWithCategoryIcon", "foreach", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillAttachmentDTWithCategoryIcon", ex);
            }
        }

        /// <summary>
        /// Maps each row's ReaderMD5 value through GetReaderGUID_FileMd5 and appends the non-empty
        /// results to ReaderList. Entries already in the list are not checked, so duplicates can
        /// accumulate. A null ReaderList throws on the first add, which is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void getScanCompletedReaderIdList(ref ArrayList ReaderList, DataTable p_objDT)
        {
            string strFunName = "getScanCompletedReaderIdList";
            string strReaderMd5 = null;
            try
            {
                if (p_objDT != null && p_objDT.Rows.Count > 0)
                {
                    string strReaderID;
                    foreach (DataRow dr in p_objDT.Rows)
                    {
                        strReaderID = Convert.ToString(dr["ReaderMD5"]);

                        strReaderMd5 = GetReaderGUID_FileMd5(strReaderID);
                        if (!string.IsNullOrEmpty(strReaderMd5))
                        {
                            ReaderList.Add(strReaderMd5);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
        }

        /// <summary>
        /// A null attachment id is raised and logged inside the method, so callers get null rather
        /// than an exception. A null manager also yields null, without any log entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetAttachment(string SourceFilePath, AttachmentID p_objAttachmentID)
        {
            object p_objMessagingItem = null;
            try
            {
                if (p_objAttachmentID == null) { throw new Exception("AttachmentID object is null."); }

                if (m_objManager != null)
                {
                    p_objMessagingItem = m_objManager.GetAttachment(SourceFilePath, p_objAttachmentID);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment", ex);
            }
            return p_objMessagingItem;
        }

        /// <summary>
        /// Loads an attachment by reader MD5, case id and unique attachment id. Returns null when
        /// the manager is missing or the lookup throws. SerializeEvidenceDataTable stores the
        /// result as-is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetAttachment_DB(string p_ReaderMd5, string p_CaseId, string p_UniqAttachId)
        {
            object p_objMessagingItem = null;
            try
            {
                if (m_objManager != null)
                {
                    p_objMessagingItem = m_objManager.GetAttachment(p_ReaderMd5, p_CaseId, p_UniqAttachId);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment_DB", ex);
            }
            return p_objMessagingItem;
        }

        /// <summary>
        /// Forwards to the manager with the instance type moved to the first argument. A null
        /// manager raises NullReferenceException, which is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateSearchInstance(string DllPath, string IndexFolderPath, MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            try
            {
                m_objManager.CreateSearchInstance(p_SearchInstanceType, DllPath, IndexFolderPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateSearchInstance", ex);
            }
        }


        /// <summary>
        /// A missing manager is turned into an exception and logged, so callers see the same silent
        /// outcome as a failed stop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StopSearch(MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            try
            {
                if (m_objManager != null)
                {
                    m_objManager.StopSearch(p_SearchInstanceType);
                }
                else
                {
                    throw new Exception("Manager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StopSearch", ex);
            }
        }

        /// <summary>
        /// Unlike the other wrappers, there is no try/catch, so exceptions from the manager reach
        /// the caller. An empty string is returned only when there is no manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetHighlightedToken(string Body, PrinoVex.ISearch.ISearch.MessagingItemType ItemType, MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            string strRetValue = "";

            if (m_objManager != null)
            {
                strRetValue = m_objManager.GetHighlightedToken(p_SearchInstanceType, Body, ItemType);
            }

            return strRetValue;
        }

        /// <summary>
        /// Both a missing manager and a failure are only logged. The caller is not told whether the
        /// reset happened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetSearch(MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            try
            {
                if (m_objManager != null)
                {
                    m_objManager.ResetSearch(p_SearchInstanceType);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "ResetSearch", "manager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetSearch", ex);
            }
        }

        /// <summary>
        /// Returns the manager's list directly. Null means either there was no manager or the call
        /// threw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<PrinoVex.ISearch.ISearch.Result> GetSearchResults(PrinoVex.ISearch.GetResultsParams objParams, MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            try
            {
                if (m_objManager != null)
                {
                    return m_objManager.GetSearchResults(objParams, p_SearchInstanceType);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetSearchResults", "manager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSearchResults", ex);
            }
            return null;
        }

        /// <summary>
        /// The manager returns object. A non-null result of another type fails the cast, is logged,
        /// and the method returns null, the same as when the search returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PrinoVex.ISearch.SearchReturnTypeParams Search(PrinoVex.ISearch.SearchParams p_Params, MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            PrinoVex.ISearch.SearchReturnTypeParams objSearchReturnTypeParams = null;
            try
            {
                if (m_objManager != null)
                {
                    object extra = m_objManager.Search(p_Params, p_SearchInstanceType);

                    if (extra != null)
                    {
                        objSearchReturnTypeParams = (PrinoVex.ISearch.SearchReturnTypeParams)extra;
                    }
                }
                else
                {
                    throw new Exception("Manager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Search", ex);
            }
            return objSearchReturnTypeParams;
        }
        
        /// <summary>
        /// There is no null check, so a missing manager surfaces as a logged
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetManagerVariables()
        {
            try
            {
                m_objManager.ResetVariables();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetManagerVariables", ex);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadBlankEvidenceListDataTable()
        {
        }

        /// <summary>
        /// Adds each lower-cased extension to the map, pointing at p_Category. The first category
        /// registered for an extension wins, so ".PST" after ".pst" is ignored. A non-null empty
        /// list maps the empty string to the category instead. A later empty list throws on the
        /// duplicate key, and that is logged. A null list changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateExtensionsAndTheirTreeNodesMapping(ArrayList p_Extensions, string p_Category, ref Dictionary<string, string> p_dictExtensionsAndTheirCategory)
        {
            try
            {
                if (p_Extensions != null && p_Extensions.Count > 0)
                {
                    for (int i = 0; i < p_Extensions.Count; i++)
                    {
                        try
                        {
                            // Null entries are skipped. Any other object is keyed by its ToString
                            // text.
                            if (p_Extensions[i] != null)
                            {
                                if (p_dictExtensionsAndTheirCategory.ContainsKey(p_Extensions[i].ToString().ToLower()) == false)
                                {
                                    p_dictExtensionsAndTheirCategory.Add(p_Extensions[i].ToString().ToLower(), p_Category);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "CreateExtensionsAndTheirTreeNodesMapping", "for", ex);
                        }
                    }
                }
                else if (p_Extensions != null)
                {
                    p_dictExtensionsAndTheirCategory.Add(string.Empty, p_Category);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateExtensionsAndTheirTreeNodesMapping", ex);
            }
        }
    }
}
