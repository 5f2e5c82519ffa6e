/*
 * Handles two jobs for the business layer: saving and restoring user settings, and loading mailbox
 * and folder records from the case database into tree views. The review shared location is stored
 * in the executable's app config. Font and language are stored as small text files under
 * MessageClass.str_AppDestPathWithoutCase. DeSerailizeReader finds reader rows by MD5 and hands
 * each in-use one to DeserializeReader_DB, which raises mailbox and placeholder-folder events;
 * GetAllFolders_DB raises folder events in path order. addNodeToTreeView and addFolderNode then
 * walk the existing tree to attach each new node under its parent, marshalling tree changes to the
 * control's thread with Invoke. Most methods log failures through m_objLogFile and return a
 * default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using Logger;
using System.IO;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Configuration;

using TORTEZA.SysMessagingItems;


namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        #region/***************************   METHODS  *********************************/

        /// <summary>
        /// This function retrives the extensions from the selected type of Node in Checkbox view
        /// </summary>
        /// <param name="AttachmentNode">Attachment node whose tag holds the category details</param>
        /// <returns>List of extensions, or null if none found</returns>
        ArrayList GetExtensionsFromAttachemntNodeTag(TreeNode AttachmentNode)
        {
            // Stays null unless both tag checks below pass, so callers get null both for nodes
            // without a category and for failed lookups.
            ArrayList ExtensionList=null;
            try
            {
                // The type is matched by its simple Name string, not by reference to the type
                // itself, so the cast on the next line relies on that name identifying
                // NodeDetails. A null node throws inside the try, is logged, and the method
                // returns null.
                if (AttachmentNode.Tag != null && AttachmentNode.Tag.GetType().Name == "NodeDetails")
                {
                    NodeDetails NodeDetailsObj = (NodeDetails)AttachmentNode.Tag;
                    // The category details sit one level deeper, in the NodeDetails' own Tag; any
                    // other tag type leaves the result null.
                    if (NodeDetailsObj.Tag != null && NodeDetailsObj.Tag.GetType().Name == "CategoryDetails")
                    {
                        CategoryDetails CategoryDetailsObj = (CategoryDetails)NodeDetailsObj.Tag;
                        // Returns whatever the category's Extension member holds; it may be null
                        // or empty even when both type checks pass.
                        ExtensionList = CategoryDetailsObj.Extension;
                    }
                }
               
            }
            catch (Exception ex)
            {
                
                // Errors are logged and swallowed, so callers see null and cannot tell an error
                // from a node without a category.
                m_objLogFile.LogError(CLASS_NAME, "GetExtensionsFromAttachemntNodeTag", ex);
            }
            return ExtensionList;
        }


        /// <summary>
        /// This Function Creates a Configuration file for Storing Review File SharedLocation
        /// </summary>
        internal bool AddReviewSharedLocationToConfigFile(string p_strSharedLocationPath)
        {
            bool blnResult = false;
            try
            {
               
                // Opens the configuration file that belongs to the running executable, not a
                // user-level or machine-level file.
                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                // The key is added on first use and overwritten afterwards, so repeated calls
                // never create duplicate entries.
                if (config.AppSettings.Settings["ReviewFileSharedLocation"] == null)
                {
                    config.AppSettings.Settings.Add("ReviewFileSharedLocation", p_strSharedLocationPath);
                }
                else
                {
                    config.AppSettings.Settings["ReviewFileSharedLocation"].Value = p_strSharedLocationPath;
                }
                // Modified mode writes back only the settings that changed in this configuration
                // object.
                config.Save(ConfigurationSaveMode.Modified);
                // Reached only after Save returns, so true means the new value was written; any
                // exception leaves the result false.
                blnResult = true;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReviewSharedLocationToConfigFile", objException);
            }
            return blnResult;
        }

        /// <summary>
        /// This function Deserializez the Reader from SQL Lite DB
        /// </summary>
        internal bool DeSerailizeReader(string p_ReaderMd5)
        {
            // Used as the method name in log entries.
            string strMethodName = "DeSerailizeReader";
            string strReaderId;
            string strScanType;
            string strMd5, strSrcReaderName, strSrcFilePath;
            int iMailCount = 0;
            object obSrcIsInUse;
            bool blnResult = false;
            DataSet dsReaderInfo = null;
            DataSet dsReaderArchive = null;
            Filter[] filter;
            try
            {
                 // Selects reader rows whose stored MD5 equals the argument; more than one
                 // matching row is processed in turn.
                 filter = new  Filter[]    {new Filter("MD5Value",Operator.Equals,p_ReaderMd5)};
                // Rows are read for the current case only, taken from
                // MessageClass.i_CurrentCaseID.
                dsReaderInfo = GetRecordsFromDB("", MessageClass.i_CurrentCaseID, TableType.READERINFO, filter);

                // An empty or missing result leaves the return value false without logging
                // anything.
                if (dsReaderInfo != null && dsReaderInfo.Tables.Count > 0 && dsReaderInfo.Tables[0].Rows.Count > 0)
                /*For Each Row in Reader Info
                 * */
                {
                     foreach (System.Data.DataRow drRows in dsReaderInfo.Tables[0].Rows)
                    {
                        strSrcFilePath = Convert.ToString(drRows["SrcFileName"]);
                        strSrcReaderName = Convert.ToString(drRows["ReaderName"]);
                        strMd5 = Convert.ToString(drRows["MD5Value"]);
                        // Going through Convert.ToString first means a DBNull count becomes an
                        // empty string, which Convert.ToInt32 turns into 0.
                        iMailCount = Convert.ToInt32(Convert.ToString(drRows["MailCount"]));
                        strScanType = Convert.ToString(drRows["ScanType"]);
                        obSrcIsInUse = drRows["SrcIsInUse"];
                        
                        // Only an explicit "false" (in any letter case) skips the row. For
                        // example, a DBNull value becomes "" after Convert.ToString, which is not
                        // "false", so that reader is still deserialized.
                        if (obSrcIsInUse == null || Convert.ToString(obSrcIsInUse).ToLower() != "false")
                        {
                            // The archive lookup only decides whether the selected file type is
                            // updated; deserialization below runs either way.
                            dsReaderArchive = getReaderArchiveFile(strMd5);
                            if (dsReaderArchive != null && dsReaderArchive.Tables[0] != null)
                            {
                                // Shared static state: the last processed reader with archive data
                                // sets the file type seen by the rest of the program.
                                MessageClass.str_SelectedFileType = strSrcReaderName;
                            }
                            // Each in-use row overwrites the result, so the value returned
                            // reflects the last reader processed, not all of them.
                            blnResult = DeserializeReader_DB(strSrcFilePath, strMd5, strScanType, iMailCount, out strReaderId);
                            
                            // Raised after every attempt, successful or not, so subscribers can
                            // report progress per reader along with its outcome.
                            if(SingleFileDeserialized !=null)
                                SingleFileDeserialized(strMd5, strSrcReaderName, strScanType, blnResult);
                        }

                    }

                }
               
               
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }

            // False when no row matched, every row was skipped, or an exception stopped the loop.
            return blnResult;


           
        }

        
        /// <summary>
        /// This function Deserializez the Reader from SQL Lite DB
        /// </summary>
        internal bool DeserializeReader_DB(string p_SourceFilePath, string p_ReaderMD5, string p_ScanType, int p_FileItemCount, out string ReaderGuid)
        {
            string strMethodName = "DeserializeReader_DB";
            string strReaderId = string.Empty;
            string strMailboxId = string.Empty;
            int iMailBoxItemCount = 0;
            MailBoxEventParams objMailBoxEventParams;
            FolderFoundEventParams objFolderEventParams;
            bool blnResult = false;
            DataSet dsGetReader;
            DataTable dtMailBox;
            TORTEZA.SysMessagingItems.Mailbox objMailbox;
            TORTEZA.SysMessagingItems.Folder objFolder;
            ReaderGuid = string.Empty;
            try
            {
                // Loads every mailbox row stored for this reader MD5 in the current case; no extra
                // filter is applied.
                dsGetReader = m_objManager.GetFilteredDS(p_ReaderMD5, MessageClass.i_CurrentCaseID, TableType.MAILBOXTABLE, null);
                if (dsGetReader != null && dsGetReader.Tables.Count > 0)
                {
                    dtMailBox = dsGetReader.Tables[0];
                    // Each row is handled in its own try block, so one bad mailbox row is logged
                    // and skipped without stopping the rest.
                    foreach (DataRow drMailBox in dtMailBox.Rows)
                    {
                        try
                        {
                            objMailbox = new TORTEZA.SysMessagingItems.Mailbox();
                            objMailBoxEventParams = new MailBoxEventParams();
                            objMailbox.m_strMailboxName = Convert.ToString(drMailBox["MailboxName"]);
                            // Convert.ToBoolean throws on a DBNull or non-boolean value, which
                            // sends this row to the inner catch.
                            objMailbox.m_isPublicStore = Convert.ToBoolean(drMailBox["IsPublicStore"]);

                            strReaderId = Convert.ToString(drMailBox["ReaderId"]);
                            strMailboxId = Convert.ToString(drMailBox["MailBoxId"]);
                            // int.TryParse resets the count to 0 when the text is empty or not a
                            // number, so a failed parse never carries over the previous row's
                            // count.
                            if (drMailBox["ItemCount"] != System.DBNull.Value || drMailBox["ItemCount"] != null)
                                int.TryParse(Convert.ToString(drMailBox["ItemCount"]), out  iMailBoxItemCount);

                            // With several mailbox rows, the out value ends up as the reader id of
                            // the last row reached.
                            ReaderGuid = strReaderId;
                            objMailBoxEventParams.MailBoxObj = objMailbox;
                            objMailBoxEventParams.FileItemCount = p_FileItemCount;
                            objMailBoxEventParams.MailBoxItemCount = iMailBoxItemCount;

                            // The reader is deserialized once for each mailbox row, before the
                            // mailbox ID is built and before any event is raised for it.
                            Deserialize(p_SourceFilePath, strReaderId, p_ReaderMD5, MessageClass.i_CurrentCaseID);

                            // The mailbox ID pairs the reader id with the mailbox id. Later tree
                            // code compares against its m_strMailboxID, case-insensitively.
                            objMailbox.m_objMailboxID = new TORTEZA.SysMessagingItems.MailboxID(strReaderId, strMailboxId);
                            // Only the first scan type seen for a reader id is kept; later rows
                            // for the same reader leave the entry unchanged. If the dictionary is
                            // null, nothing is recorded.
                            if (m_dictReaderIDAndScanType != null && !m_dictReaderIDAndScanType.ContainsKey(objMailbox.m_objMailboxID.m_strReaderID))
                                m_dictReaderIDAndScanType.Add(objMailbox.m_objMailboxID.m_strReaderID, p_ScanType);

                            // Subscribers receive both counts: the whole file's item count from
                            // the caller and this mailbox's own count.
                            if (MailboxFoundAfterDeserialize != null)
                                MailboxFoundAfterDeserialize(objMailBoxEventParams);


                            // A placeholder folder of type MAILBOX is raised for each mailbox. Its
                            // parent id is the mailbox's own id, so tree code can attach it
                            // directly under the mailbox node.
                            objFolder = new TORTEZA.SysMessagingItems.Folder();
                            objFolderEventParams = new FolderFoundEventParams();
                            // Empty path and the fixed "Dummy" name and id make this placeholder
                            // share identity with every other mailbox's placeholder except for its
                            // mailbox ID.
                            objFolder.m_folderPath = "";
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.MAILBOX;
                            objFolder.m_parentFolderID = objMailbox.m_objMailboxID.m_strMailboxID;
                            objFolder.m_strFolderName = "Dummy";
                            objFolder.m_strMailboxName = Convert.ToString(drMailBox["MailboxName"]);
                            objFolder.m_objFolderID = new TORTEZA.SysMessagingItems.FolderID();
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.MAILBOX;
                            objFolder.m_objFolderID.m_strFolderID = "Dummy";
                            objFolder.m_objFolderID.m_objMailboxId = new TORTEZA.SysMessagingItems.MailboxID();
                            objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID = objMailbox.m_objMailboxID.m_strMailboxID;
                            objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = strReaderId;
                            // This placeholder event carries no folder item count, unlike the
                            // folder events raised by GetAllFolders_DB.
                            if (FolderFound != null)
                            {
                                objFolderEventParams.FolderObj = objFolder;
                                FolderFound(objFolderEventParams);
                            }
                            // The same placeholder is also sent to the search-folder listeners,
                            // which receive the bare Folder object.
                            if (eSearchFolderFound != null)
                                eSearchFolderFound(objFolder);

                            // True once any single mailbox row has run to completion; earlier or
                            // later failing rows do not reset it.
                            blnResult = true;
                        }
                        catch (Exception objException)
                        {
                            // The "[For Loop]" suffix separates per-row errors in the log from
                            // failures of the whole method.
                            m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop]", objException);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
            // False when no mailbox row completed, including when the table was missing or empty.
            return blnResult;
        }
        
        /// <summary>
        /// This function get all Folders from SQLite DB
        /// </summary>
        internal bool GetAllFolders_DB(string p_strMailBoxUniqId, string p_srcFileMD5, bool p_IsSearchFolder)
        {
            string strMethodName = "GetAllFolders_DB";
            DataSet dsGetFolders;
            DataTable dtFolder;
            Filter[] filter;
            TORTEZA.SysMessagingItems.Folder objFolder;
            bool blnResult = false;
            int iFolderItemCount = 0;
            FolderFoundEventParams objFolderEventParams;
            try
            {
                // Selects only the folders of one mailbox, keyed by the mailbox unique id passed
                // in.
                filter = new  Filter[]    {new Filter("MailBoxUniqueId",Operator.Equals,p_strMailBoxUniqId)};
                // The source file MD5 selects which reader's data is queried, within the current
                // case.
                dsGetFolders = m_objManager.GetFilteredDS(p_srcFileMD5, MessageClass.i_CurrentCaseID, TableType.FOLDERTABLE, filter);
                if (dsGetFolders != null && dsGetFolders.Tables.Count > 0)
                {
                    dtFolder = dsGetFolders.Tables[0];
                    // Ascending path order places a folder ahead of its subfolders, whose paths
                    // start with the parent's path. Tree code that attaches each folder under an
                    // existing parent node depends on that order.
                    dtFolder = SortDTByColumn(dtFolder, "FolderPath", SortType.ASC);
                    foreach (DataRow drFolder in dtFolder.Rows)
                    {
                        try
                        {
                            objFolder = new TORTEZA.SysMessagingItems.Folder();
                            objFolderEventParams = new FolderFoundEventParams();
                            objFolder.m_folderPath = Convert.ToString(drFolder["FolderPath"]);
                            // The FolderType column is read twice: Enum.Parse for the enum member
                            // here and Convert.ToInt32 for the folder ID below. It therefore has
                            // to hold the numeric value; a name would make ToInt32 throw and skip
                            // the row.
                            objFolder.m_FolderType = (TORTEZA.SysMessagingItems.FolderType)Enum.Parse(typeof(TORTEZA.SysMessagingItems.FolderType), Convert.ToString(drFolder["FolderType"]));
                            objFolder.m_parentFolderID = Convert.ToString(drFolder["ParentFolderID"]);
                            objFolder.m_strFolderName = Convert.ToString(drFolder["FolderName"]);
                            objFolder.m_strMailboxName = Convert.ToString(drFolder["MailboxName"]);
                            objFolder.m_objFolderID = new TORTEZA.SysMessagingItems.FolderID();
                            // The folder ID keeps the type as a plain int, separate from the
                            // enum-typed m_FolderType.
                            objFolder.m_objFolderID.m_FolderType = Convert.ToInt32(drFolder["FolderType"]);
                            objFolder.m_objFolderID.m_strFolderID = Convert.ToString(drFolder["FolderId"]);
                            objFolder.m_objFolderID.m_objMailboxId = new TORTEZA.SysMessagingItems.MailboxID();
                            objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID = Convert.ToString(drFolder["MailBoxId"]);
                            objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = Convert.ToString(drFolder["ReaderId"]);
                            
                            // As in the mailbox loop, a failed parse sets the count to 0 and does
                            // not keep the previous folder's value.
                            if (drFolder["ItemCount"] != System.DBNull.Value || drFolder["ItemCount"] != null)
                                int.TryParse(Convert.ToString(drFolder["ItemCount"]), out  iFolderItemCount);
                            // Search mode sends only the Folder to eSearchFolderFound. Normal mode
                            // sends the folder and its item count to FolderFound; no folder goes
                            // to both.
                            if (p_IsSearchFolder)
                            {
                                if (eSearchFolderFound != null)
                                    eSearchFolderFound(objFolder);
                            }
                            else
                            {
                                // A new event params object is built for each row, so subscribers
                                // holding on to one do not see it change later.
                                objFolderEventParams.FolderObj = objFolder;
                                objFolderEventParams.FolderItemCount = iFolderItemCount;
                                if (FolderFound != null)
                                    FolderFound(objFolderEventParams);
                            }                            
                        }
                        catch (Exception objException)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop]", objException);
                        }
                    }
                    // Set whenever the folder table exists, even if it is empty or every row
                    // failed inside the loop.
                    blnResult = true;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
            return blnResult;
        }
        /// <summary>
        /// Save Font into file and save into local drive
        /// </summary>
        internal void SaveAppliedFont(Font p_objFont)
        {
            try
            {
                // Nothing is written when the font is null or the application folder is missing,
                // and the caller gets no signal either way.
                if (p_objFont != null && Directory.Exists(MessageClass.str_AppDestPathWithoutCase))
                {
                    // Trimming a trailing backslash first avoids a doubled separator. For example,
                    // "C:\App\" and "C:\App" both give "C:\App\" followed by the font file name.
                    string FilePath = MessageClass.str_AppDestPathWithoutCase.TrimEnd('\\') + "\\" + MessageClass.str_Serialized_FontFileName;
                    SerailizeFont(FilePath, p_objFont);
                }
            }
            catch(Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveAppliedFont", objException);
            }
        }
        /// <summary>
        /// Writes the language held in MessageClass.str_SelectedLanguage to the language file in
        /// the application folder. The value written comes from that static field, and nothing is
        /// written when the folder does not exist.
        /// </summary>
        internal void SaveAppliedLanguage(string AppliedLanguage)
        {
            try
            {
                if (Directory.Exists(MessageClass.str_AppDestPathWithoutCase))
                {
                    string FilePath = MessageClass.str_AppDestPathWithoutCase.TrimEnd('\\') + "\\" + MessageClass.str_Serialized_LanguageFileName;
                    // Paired with DeserializeLanguage, which reads the same file name back.
                    SerailizeLanguage(FilePath, MessageClass.str_SelectedLanguage);
                }
            }
            catch(Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveAppliedLanguage", objException);
            }
        }

        /// <summary>
        /// Serializes font and save it into local drive
        /// </summary>
        internal void SerailizeFont(string FilePath, Font p_objFont)
        {
            FileStream objFileStream = null;
            StreamWriter objStreamWriter = null;
            try
            {
                // FileMode.Create replaces any existing file, so only the latest font is kept.
                objFileStream = new FileStream(FilePath, FileMode.Create, FileAccess.Write);
                objStreamWriter = new StreamWriter(objFileStream);
                // The invariant-culture text form is independent of the current culture.
                // DeserializeFont parses it with the matching invariant call, so a file saved
                // under one culture loads under another.
                objStreamWriter.Write(new FontConverter().ConvertToInvariantString(p_objFont));

            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerailizeFont", objException);
            }
            finally
            {
                // The writer is closed before the stream so that its buffered text is flushed into
                // the file first.
                if(objStreamWriter != null)
                {
                    objStreamWriter.Close();
                }
                if(objFileStream != null)
                {
                    objFileStream.Close();
                }
            }

        }
        /// <summary>
        /// De Serializes font from local drive and returns font
        /// </summary>
        internal Font DeserializeFont(string FilePath)
        {
            FileStream objFileStream = null;
            Font objFont = null;
            StreamReader objStreamReader = null;
            try
            {
                // A missing file is turned into an exception so it gets logged like other errors;
                // the method still returns null.
                if (File.Exists(FilePath))
                {
                    objFileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                    objStreamReader = new StreamReader(objFileStream);
                    // The whole file is parsed as one font string. Text that FontConverter cannot
                    // parse throws, is logged, and gives null.
                    Object objTempFont = new FontConverter().ConvertFromInvariantString(objStreamReader.ReadToEnd());
                    if (objTempFont != null)
                    {
                        objFont = (Font)objTempFont;
                    }
                }
                else
                {
                    // This exception is caught just below; callers never see it.
                    throw new Exception("File not found at location '" + FilePath + "'");
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeserializeFont", objException);
            }
            finally
            {
                if (objStreamReader != null)
                {
                    objStreamReader.Close();
                }
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
            }
            // Null means no usable font: missing file, unreadable file, or text that could not be
            // parsed.
            return objFont;
            
        }
        /// <summary>
        /// Serializes language(en-US) and save it into local drive
        /// </summary>
        internal void SerailizeLanguage(string FilePath, string p_objLanguage)
        {
            FileStream objFileStream = null;
            StreamWriter objStreamWriter = null;
            try
            {
                // Replaces any existing language file; the string is written unchanged, with no
                // validation.
                objFileStream = new FileStream(FilePath, FileMode.Create, FileAccess.Write);
                objStreamWriter = new StreamWriter(objFileStream);
                objStreamWriter.Write(p_objLanguage);

            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerailizeLanguage", objException);
            }
            finally
            {
                if (objStreamWriter != null)
                {
                    objStreamWriter.Close();
                }
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
            }

        }
        /// <summary>
        /// De Serializes Language from local drive
        /// </summary>
        internal string DeserializeLanguage(string FilePath)
        {
            FileStream objFileStream = null;
            string objLanguage = null;
            StreamReader objStreamReader = null;
            try
            {
                // As with the font file, a missing file is logged and null is returned.
                if (File.Exists(FilePath))
                {
                    objFileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                    objStreamReader = new StreamReader(objFileStream);
                    string strTempLanguage = objStreamReader.ReadToEnd();
                    // An empty file is treated the same as a missing one and gives null.
                    if (!string.IsNullOrEmpty(strTempLanguage))
                    {
                        objLanguage = strTempLanguage;
                    }
                }
                else
                {
                    // Thrown only to reach the logging catch below; the method returns null.
                    throw new Exception("File not found at location '" + FilePath + "'");
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeserializeLanguage", objException);
            }
            finally
            {
                if (objStreamReader != null)
                {
                    objStreamReader.Close();
                }
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
            }
            return objLanguage;

        }

        
        /// <summary>
        /// Returns a file name that does not yet exist in the folder of the given path
        /// </summary>
        internal string GetNewFileName(string FilePath)
        {
            string NewName = null;
            int SequencialNumber = 0;
            string FilePath1 = null;

            try
            {
                // The folder is everything before the last backslash. A path without any backslash
                // makes Substring throw; the error is logged and null is returned.
                FilePath1 = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                FilePath1 = FilePath1.TrimEnd('\\');
                
                // The base name and extension are kept apart so that the sequence number goes
                // before the extension, as in "report(1).txt".
                string strInput_FileName = Path.GetFileNameWithoutExtension(FilePath);
                string strInput_Extension = Path.GetExtension(FilePath);
                // Makes sure a non-empty extension starts with a dot before the name and extension
                // are joined.
                if (!string.IsNullOrEmpty(strInput_Extension))
                {
                    if (!strInput_Extension.Contains("."))
                    {
                       strInput_Extension = "." + strInput_Extension;
                    }
                }
                string strRet_FileName = strInput_FileName;

                NewName = strInput_FileName;
                // Updates strRet_FileName in place to the first free candidate name. The counter
                // starts at 0, so the first alternative tried is "(1)".
                ChkFileOrFolderExist(FilePath1, ref strRet_FileName, strInput_Extension, strInput_FileName, ref SequencialNumber);

                // Only the file name is returned, not the folder. Null comes back if an error
                // happened before this line.
                NewName = strRet_FileName + strInput_Extension;

            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNewFileName", objException);
            }
            return NewName;

        }


       
        /// <summary>
        /// The function recursively checks the file storage file and 
        /// finds out the file with the same name , if found the name of the folder is incremented
        /// by 1 and again checks the same thing till it finds a newfolder name.
        /// </summary>
        private void ChkFileOrFolderExist(string OriginalFileStoragePath, ref string FileName, string Extension, string OriginalFileName, ref int SequenceNumber)
        {
            //Check for the File
            while (File.Exists(OriginalFileStoragePath.TrimEnd('\\') + "\\" + FileName + Extension))
            {
                // Candidates are always built from the original name, so numbers never stack up.
                // For example, with "a.txt" and "a(1).txt" present, the tries go a, a(1), a(2),
                // giving "a(2)".
                SequenceNumber = SequenceNumber + 1;
                FileName = OriginalFileName + "(" + SequenceNumber + ")";
                //Check for the Directory
                while (Directory.Exists(OriginalFileStoragePath.TrimEnd('\\') + "\\" + FileName + Extension))
                {
                    SequenceNumber = SequenceNumber + 1;
                    FileName = OriginalFileName + "(" + SequenceNumber + ")";
                    // A recursive call re-checks the new candidate against files as well. The
                    // shared ref counter keeps increasing across all levels, so a number rejected
                    // once is never tried again.
                    ChkFileOrFolderExist(OriginalFileStoragePath, ref FileName, Extension, OriginalFileName, ref SequenceNumber);
                }
            }
            //Check for the Directory
            while (Directory.Exists(OriginalFileStoragePath.TrimEnd('\\') + "\\" + FileName + Extension))
            {
                // A folder with the candidate name also counts as taken. For example, a folder
                // called "a.txt" moves the result to "a(1).txt" even when no such file exists.
                SequenceNumber = SequenceNumber + 1;
                FileName = OriginalFileName + "(" + SequenceNumber + ")";
                //Check for the File
                ChkFileOrFolderExist(OriginalFileStoragePath, ref FileName, Extension, OriginalFileName, ref SequenceNumber);
            }
        }

        /// <summary>
        ///  Function responsible for giving back the Image Index.
        /// </summary>
        internal int GetImageIndex(TORTEZA.SysMessagingItems.Folder objFolder, bool p_folderIndexed)
        {
            // Used when an exception occurs before the switch assigns a value; it matches the
            // indexed default below.
            int ImageIndex = 8;
            try
            {
                // Each listed folder type maps to a fixed pair of image-list positions: the first
                // when the folder is not indexed, the second when it is. For example, an unindexed
                // INBOX gives 25 and an indexed one gives 13.
                switch (objFolder.m_FolderType)
                {
                    case TORTEZA.SysMessagingItems.FolderType.SENTITEM:    //if it is Sent then
                        if (!p_folderIndexed)
                            ImageIndex = 23;
                        else
                            ImageIndex = 11;
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.INBOX:
                        if (!p_folderIndexed)
                            ImageIndex = 25;
                        else
                            ImageIndex = 13;
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.OUTBOX:
                        if (!p_folderIndexed)
                            ImageIndex = 27;
                        else
                            ImageIndex = 17;
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.JUNKEMAILS:
                        if (!p_folderIndexed)
                            ImageIndex =20;
                        else
                            ImageIndex = 7;
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.DELETEDITEMS:
                        if (!p_folderIndexed)
                            ImageIndex = 24;
                        else
                            ImageIndex = 12;
                        break;
                    // Every other folder type, including MAILBOX placeholders, shares the generic
                    // pair 21 and 8.
                    default:
                        if (!p_folderIndexed)
                            ImageIndex = 21;
                        else
                            ImageIndex = 8;
                        break;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetImageIndex", objException);
            }
            return ImageIndex;
        }
        /// <summary>
        /// This function assign tag and imageindex to first node
        /// </summary>
        public TreeNode addFirstNode(ref SysFramework.Tools.SysTreeView.SysTreeView trvFolder, string p_strPath, object Tag, int ImageIndex)
        {
            // Returned unchanged if building the real node below throws.
            TreeNode newNode = new TreeNode();
            try
            {
                newNode = new TreeNode(p_strPath);
                // The node key is the text of the path string's hash code, so lookups by Name have
                // to hash the same path string.
                newNode.Name = Convert.ToString(p_strPath.GetHashCode());
                newNode.Tag = Tag;
                newNode.ImageIndex = ImageIndex;
                // The tree is expanded both before and after adding the node, each time through
                // the thread-safe helper.
                ExpandAllTreeNodes(trvFolder);
                // Invoke runs the add on the control's thread and waits for it to finish, so the
                // node is in the tree before the second expand.
                trvFolder.Invoke(new AddNodeToTreeView(AddNode), new Object[] { trvFolder, newNode });                
                ExpandAllTreeNodes(trvFolder);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "addFirstNode", objException);
            }
            return newNode;
        }
        /// <summary>
        /// Expands every node of the tree. When called from another thread, it sends itself to the
        /// control's thread with Invoke and finishes there.
        /// </summary>
        internal void ExpandAllTreeNodes(TreeView p_treeView)
        {
            try
            {
                if (p_treeView.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run the call, so the tree is fully
                    // expanded when this method returns.
                    p_treeView.Invoke(new ExpandAllTreView(ExpandAllTreeNodes), new Object[] { p_treeView });
                }
                else
                {
                    p_treeView.ExpandAll();
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExpandAllTreeNodes", objException);
            }
        }
        /// <summary>
        /// Adds a node at the top level of the tree. It is called through Invoke in addFirstNode,
        /// so it already runs on the control's thread.
        /// </summary>
        private void AddNode(TreeView trvFolder, TreeNode p_pbjTreeNode)
        {
            try
            {
                trvFolder.Nodes.Add(p_pbjTreeNode);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddNode", objException);
            }
        }
        /// <summary>
        /// Attaches a child node to a parent that is already in a tree, moving to the control's
        /// thread when needed.
        /// </summary>
        private void AddChildNodee(ref TreeNode p_ParentNode, TreeNode p_ChildNode)
        {
            try
            {
                // A parent that is not in any tree is skipped, and only the child's Name is
                // logged, so the child is dropped.
                if (p_ParentNode.TreeView != null)
                {
                    // When this thread does not own the control, the method re-invokes itself on
                    // the UI thread and then takes the else branch there.
                    if (p_ParentNode.TreeView.InvokeRequired)
                    {
                        p_ParentNode.TreeView.Invoke(new AddChildNodeeDelegate(AddChildNodee), new Object[] { p_ParentNode, p_ChildNode });
                    }
                    else
                    {
                        p_ParentNode.Nodes.Add(p_ChildNode);
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "AddChildNode","TreeView is null ChildNode is:" + p_ChildNode.Name);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddChildNode", objException);
            }
        }
        /// <summary>
        /// This function adds node to treeview recursively
        /// </summary>
        internal void addNodeToTreeView(TreeView trvFolder, TreeNode Node, string p_mailboxId, string p_folderId, string p_parentFolderId, TreeNode p_newNode, MessageClass.TreeViewType treeViewType)
        {
            try
            {
                // When the parent id equals the mailbox id, the new node is attached directly
                // under the given node. The walk over its children below still runs.
                if (p_mailboxId.Equals(p_parentFolderId))
                {
                    if (trvFolder.InvokeRequired)
                    {
                        trvFolder.Invoke(new AddChildNode(AddChildNodee), new Object[] { Node, p_newNode });
                    }
                    else
                    {
                        AddChildNodee(ref Node, p_newNode);
                    }
                }
                // A node without children becomes the parent by default; see the else branch at
                // the end.
                if (Node.Nodes.Count > 0)
                {
                    foreach (TreeNode node in Node.Nodes)
                    {
                        try
                        {
                            // The test goes through three layers of tags (TagValue, NodeDetails,
                            // and a string tag equal to MessageClass.MailFileNodeTag) to recognise
                            // a mail-file grouping node.
                            if (node.Tag != null
                                && node.Tag.GetType() == typeof(TagValue)
                                && ((TagValue)node.Tag).Tag.GetType() == typeof(NodeDetails)
                                && ((NodeDetails)((TagValue)node.Tag).Tag).Tag.GetType() == typeof(string)
                                && ((NodeDetails)((TagValue)node.Tag).Tag).Tag.ToString() == MessageClass.MailFileNodeTag)
                            {
                                // A mail-file node with children is searched recursively, with the
                                // same arguments, for the mailbox underneath it.
                                if(node.Nodes.Count > 0)
                                    addNodeToTreeView(trvFolder, node, p_mailboxId, p_folderId, p_parentFolderId, p_newNode, treeViewType);
                                else
                                {
                                    if (node.Tag != null)
                                    {
                                        TagValue objNodeTagValue = (TagValue)node.Tag;
                                        NodeDetails objNodeDetails = (NodeDetails)objNodeTagValue.Tag;
                                        // Compares the full type name text with the Mailbox type
                                        // and the mailbox ids without regard to case.
                                        if (objNodeDetails.Tag.GetType().ToString().ToLower() == "TORTEZA.SysMessagingItems.Mailbox".ToLower()
                                            && p_mailboxId.ToUpper() == ((TORTEZA.SysMessagingItems.Mailbox)objNodeDetails.Tag).m_objMailboxID.m_strMailboxID.ToUpper())
                                        {
                                            if (p_parentFolderId.ToUpper() == ((TORTEZA.SysMessagingItems.Mailbox)objNodeDetails.Tag).m_objMailboxID.m_strMailboxID.ToUpper())
                                            {
                                                if (trvFolder.InvokeRequired)
                                                {
                                                    trvFolder.Invoke(new AddChildNode(AddChildNodee), new Object[] { node, p_newNode });
                                                }
                                                else
                                                {
                                                    TreeNode TempNode = node;
                                                    AddChildNodee(ref TempNode, p_newNode);
                                                }
                                                // Once the target mailbox has received the node, the
                                                // sibling loop stops, so the node is added only once
                                                // at this level.
                                                break;
                                            }
                                            else
                                            {
                                                addFolderNode(trvFolder, node, p_folderId, p_parentFolderId, p_newNode, false);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (node.Tag != null)
                            {
                                // Every tagged child must hold a TagValue wrapping a NodeDetails;
                                // any other tag throws, and the per-child catch logs it.
                                TagValue objTagValue = (TagValue)node.Tag;
                                NodeDetails objDetails = (NodeDetails)objTagValue.Tag;
                                if (!objDetails.Tag.GetType().Equals(typeof(TORTEZA.SysMessagingItems.Folder)))
                                {
                                    // Any non-Folder tag is treated as a Mailbox. Only the mailbox
                                    // whose id matches, compared without regard to case, is
                                    // searched; other mailboxes are skipped.
                                    if (p_mailboxId.ToUpper() == ((TORTEZA.SysMessagingItems.Mailbox)objDetails.Tag).m_objMailboxID.m_strMailboxID.ToUpper())
                                    {
                                        // A parent id equal to the mailbox id means a top-level
                                        // folder: it goes directly under the mailbox node.
                                        // Otherwise addFolderNode searches that mailbox's subtree
                                        // for the parent folder id.
                                        if (p_parentFolderId.ToUpper() == ((TORTEZA.SysMessagingItems.Mailbox)objDetails.Tag).m_objMailboxID.m_strMailboxID.ToUpper())
                                        {
                                            if (trvFolder.InvokeRequired)
                                            {
                                                trvFolder.Invoke(new AddChildNode(AddChildNodee), new Object[] { node, p_newNode });
                                            }
                                            else
                                            {
                                                TreeNode TempNode = node;
                                                AddChildNodee(ref TempNode, p_newNode);
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            addFolderNode(trvFolder, node, p_folderId, p_parentFolderId, p_newNode, false);
                                            break;
                                        }
                                    }
                                }
                                else if (treeViewType == MessageClass.TreeViewType.Contacts)
                                {
                                    // For contacts trees the parent is looked up in
                                    // m_dictFolderIDAndFolderPath; when that map is null or empty,
                                    // this folder child is left alone.
                                    if (m_dictFolderIDAndFolderPath != null && m_dictFolderIDAndFolderPath.Count > 0)
                                    {
                                        TORTEZA.SysMessagingItems.Folder ParentFolder = null;
                                        // When the parent id is unknown, the node is placed under
                                        // the mailbox held by the node currently being walked,
                                        // matched by its unique ID.
                                        if (m_dictFolderIDAndFolderPath.ContainsKey(p_parentFolderId))
                                        {
                                            ParentFolder = m_dictFolderIDAndFolderPath[p_parentFolderId];
                                        }
                                        else
                                        {
                                            p_parentFolderId = ((TORTEZA.SysMessagingItems.Mailbox)((NodeDetails)((TagValue)Node.Tag).Tag).Tag).m_objMailboxID.GetUniqueID();
                                            if (p_parentFolderId == Node.Name)
                                            {
                                                addFolderNode(trvFolder, Node, p_folderId, p_parentFolderId, p_newNode, true);
                                            }
                                        }
                                        // Under an INBOX parent the folder is searched for inside
                                        // this child's subtree. Otherwise the parent id is
                                        // replaced with the mailbox's unique ID and the folder
                                        // goes under the mailbox node.
                                        if (ParentFolder.m_FolderType == TORTEZA.SysMessagingItems.FolderType.INBOX)
                                        {
                                            addFolderNode(trvFolder, node, p_folderId, p_parentFolderId, p_newNode, false);
                                        }
                                        else
                                        {
                                            p_parentFolderId = ((TORTEZA.SysMessagingItems.Mailbox)((NodeDetails)((TagValue)Node.Tag).Tag).Tag).m_objMailboxID.GetUniqueID();
                                            addFolderNode(trvFolder, Node, p_folderId, p_parentFolderId, p_newNode, true);
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-contacts trees search each folder child's subtree for a
                                    // folder whose id equals the parent id.
                                    addFolderNode(trvFolder, node, p_folderId, p_parentFolderId, p_newNode, false);
                                }
                            }
                            else
                            {
                                // Untagged nodes are grouping nodes only: their children are
                                // searched, and the nodes themselves never receive the new node.
                                if (node.Nodes.Count > 0)
                                {
                                    addNodeToTreeView(trvFolder, node, p_mailboxId, p_folderId, p_parentFolderId, p_newNode, treeViewType);
                                }
                            }
                        }
                        catch (Exception objException)
                        {
                            // One bad child is logged and the walk goes on with its siblings.
                            m_objLogFile.LogError(CLASS_NAME, "addNodeToTreeView", objException);
                        }
                    }
                }
                else
                {
                    // With no children to search, the new node is attached directly to the node
                    // given.
                    if (trvFolder.InvokeRequired)
                    {
                        trvFolder.Invoke(new AddChildNode(AddChildNodee), new Object[] { Node, p_newNode });
                    }
                    else
                    {
                        AddChildNodee(ref Node, p_newNode);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "addNodeToTreeView", objException);
            }
        }
        /// <summary>
        /// Searches depth-first from p_parentNode for the node whose id equals p_parentFolderId and
        /// adds p_newNode under it. The id is the mailbox unique ID when ConsiderMailBox is set,
        /// otherwise the folder id.
        /// </summary>
        internal bool addFolderNode(TreeView trvFolder, TreeNode p_parentNode, string p_folderId, string p_parentFolderId, TreeNode p_newNode, bool ConsiderMailBox)
        {
            bool blnFlag = false;
            try
            {
                string tempId=null;
                // The starting node has to carry a TagValue wrapping a NodeDetails; any other tag
                // throws and is logged, and the method returns false.
                TagValue TempTagValue = (TagValue)p_parentNode.Tag;
                NodeDetails TempNodeDetails = (NodeDetails)TempTagValue.Tag;
                // In mailbox mode a node whose tag is not the mailbox type leaves tempId null, so
                // it is only searched, not matched.
                if (ConsiderMailBox)
                {
                    if (TempNodeDetails.Tag.GetType().ToString().ToLower() == MessageClass.MailBoxObjectNamespace.ToLower())
                        tempId = ((TORTEZA.SysMessagingItems.Mailbox)TempNodeDetails.Tag).m_objMailboxID.GetUniqueID();
                }
                else
                    tempId = ((TORTEZA.SysMessagingItems.Folder)TempNodeDetails.Tag).m_objFolderID.m_strFolderID;
                    
                    
                // Comparison here is exact and case-sensitive, unlike the mailbox checks in
                // addNodeToTreeView.
                if (tempId == p_parentFolderId)
                {
                    // Always goes through Invoke, which also works when already on the UI thread,
                    // because Invoke runs the call directly there.
                    trvFolder.Invoke(new AddChildNode(AddChildNodee), new Object[] { p_parentNode, p_newNode });
                    blnFlag = true;
                }
                else
                {
                    // Children without a tag are skipped, and their subtrees are not searched.
                    foreach (TreeNode Node in p_parentNode.Nodes)
                    {
                        if (Node.Tag != null)
                        {
                            TagValue TempTagValue1 = (TagValue)Node.Tag;
                            NodeDetails TempNodeDetails1 = (NodeDetails)TempTagValue1.Tag;
                            // Children are expected to carry Folder tags; any other tag throws,
                            // and the catch below logs it and ends the search with the current
                            // flag.
                            if(((TORTEZA.SysMessagingItems.Folder)TempNodeDetails1.Tag).m_objFolderID.m_strFolderID == p_parentFolderId)
                            {
                                trvFolder.Invoke(new AddChildNode(AddChildNodee), new Object[] { Node, p_newNode });
                                blnFlag = true;
                                break;
                            }
                            else
                            {
                                // The result of the recursive search is not checked, so siblings
                                // are still visited after a deeper match. The flag returned
                                // reports only a match at this node or one of its direct children.
                                addFolderNode(trvFolder, Node, p_folderId, p_parentFolderId, p_newNode, ConsiderMailBox);
                            }
                        }                        
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "addFolderNode", objException);
            }
            // False also covers a match found deeper in the tree and any exception caught above.
            return blnFlag;
        }
        #endregion/**************************  METHODS  ***********************************/
    }
}
