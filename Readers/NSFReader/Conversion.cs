/*
 * Turns an EML file on disk into a Mail object using the Chilkat email component, and writes its
 * attachments and related (inline) items out as files in an AttachFolder directory beneath the EML
 * folder. EMlToMailObject fills headers, recipients, body and sender, then calls
 * GetAttachmentListFromEml. That method reloads the same file and passes the parsed message to
 * getAttachmentList for regular attachments and to getrelateditemlist for related items. Each
 * attachment gets an ID ending in "-index-kind", where kind is 0 for attachments and 1 for related
 * items. getAttachmentFromID later parses that suffix to rebuild one item from the file.
 * Exceptions are caught and logged through the shared static logger rather than thrown, so callers
 * receive partial or empty results.
 */
using System;
using System.IO;
using System.Text;

using System.Collections;

using System.Runtime.InteropServices;


using CHILKATMAILLib2;

using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;

namespace TORTEZA.NSFReader
{
    /// <summary>
    /// Plain holder of conversion options with public fields and no behaviour. Each date bound
    /// starts at DateTime.MinValue unless a caller sets it, and the two ArrayList fields stay null
    /// until assigned.
    /// </summary>
    public class Filter
    {
		public CheckItemType ObjChkItem;

		public DateTime ObjDateMailTo = DateTime.MinValue;
		public DateTime ObjDateMailFrom = DateTime.MinValue;
			
		public DateTime ObjDateCalTo = DateTime.MinValue;
		public DateTime ObjDateCalFrom = DateTime.MinValue;
				
		public DateTime ObjDateTaskTo = DateTime.MinValue;
		public DateTime ObjDateTaskFrom = DateTime.MinValue;
		
		public ArrayList ObjExcludeFolder;
		public ArrayList ObjMapFolder;
		public bool bAllDocument;
		public bool bExcludeDelItem;
		public bool bExcludeSentItem;
        public bool bIsHTML;
        public bool bInternetHeader;
        public bool bIsEncryption;
        public bool bIsCalFilter;
        public bool bIsEmailFilter;
        public bool bIsTaskFilter;
    }

	/// <summary>
	/// Set of item-type flags with no logic of its own; every flag defaults to false.
	/// </summary>
	public class CheckItemType
	{
		public bool bCkhMail;
        public bool bCkhCalendar;
		public bool bCkhContact;
		public bool bCkhTask;
		public bool bCkhJournal;
		public bool bCkhAll;
    }

	/// <summary>
	/// Holds the EML folder path that every attachment-writing method builds on, so use the
	/// two-argument constructor before extracting attachments.
	/// </summary>
	internal class Conversion
	{
		/// <summary>
		/// Static, so one logger is shared by every Conversion instance and every method here
		/// reports through it.
		/// </summary>
		public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("Conversion");
		
		public string CLASS_NAME = "TORTEZA.NSFReader.Conversion Class ";

		private string m_NsfPath = string.Empty;
		/// <summary>
		/// Output root: attachments are written to m_EMLFolder + separator + "AttachFolder" +
		/// separator, so a folder "out" gives "out\AttachFolder\" on Windows.
		/// </summary>
		private string m_EMLFolder = string.Empty;

		/// <summary>
		/// Leaves both paths empty, so attachment paths built later start with the directory
		/// separator followed by AttachFolder.
		/// </summary>
		public Conversion()
		{
        }

		/// <summary>
		/// Stores both paths as given without checking them; a missing EML folder only shows up
		/// when AttachFolder is created beneath it.
		/// </summary>
		public Conversion(string p_NSFPath, string p_EMLFolder)
		{
			m_NsfPath = p_NSFPath;
			m_EMLFolder = p_EMLFolder;
        }

		#region "EML to Objects"

		/// <summary>
		/// Returns null for a null or empty path, and a blank Mail (after logging) when the file is
		/// missing. An exception while reading is logged and the Mail filled so far is returned.
		/// CreationTime, SentOn, LastModificationTime and ReceivedDateTime all take the message's
		/// LocalDate.
		/// </summary>
		internal Mail EMlToMailObject(string p_EMLPath, string p_UniqMailID, AttachFilterOptions p_AttachFilterObj)
		{
			string f_strMethodName = "EMlToMailObject";
			string f_strValue = string.Empty;
			string f_strTmpPart = string.Empty;
			int f_intResult = 0;

            CHILKATMAILLib2.ChilkatEmail2 f_objChilkatMail = null;

            Mail f_objMail = null;
			Encoding f_objEncoding = null;
			AttachFilterOptions f_objAttachFilter = null;
			MailManipulator f_objMailManipulator = null;

			try
			{
				f_objMailManipulator = new MailManipulator();
                f_objChilkatMail = new CHILKATMAILLib2.ChilkatEmail2Class();
                f_objMail = new Mail();
				
				f_objAttachFilter = p_AttachFilterObj;

				if(string.IsNullOrEmpty(p_EMLPath)) {
					return null;
				}

				if(!File.Exists(p_EMLPath)) {
					m_objLogFile.LogInformation("File does not exist");
					return f_objMail;
				}

				try
				{
                    f_objChilkatMail.LoadEml(p_EMLPath);

					f_objMail.m_strEMLFilePath = p_EMLPath;
                    f_objMail.CreationTime = f_objChilkatMail.LocalDate;
                    f_objMail.SentOn = f_objChilkatMail.LocalDate;
                    f_objMail.LastModificationTime = f_objChilkatMail.LocalDate;

                    if (f_objChilkatMail.Header != null)
					{
                        f_objMail.TransportMessageHeader = f_objChilkatMail.Header;
                    }

                    // Tries the MessageId header name first and falls back to the standard
                    // Message-ID when the first lookup gives null or empty.
                    f_objMail.InternetMessageID = f_objChilkatMail.GetHeaderField("MessageId");
					if(string.IsNullOrEmpty(f_objMail.InternetMessageID))
					{
                        f_objMail.InternetMessageID = f_objChilkatMail.GetHeaderField("Message-ID");
					}

					int f_intResultTmp = 0;
                    // A missing or non-numeric Importance header makes TryParse yield 0, so
                    // Importance is then 0.
                    int.TryParse(f_objChilkatMail.GetHeaderField("Importance"), out f_intResultTmp);
					f_objMail.Importance = f_intResultTmp;

                    f_strValue = f_strTmpPart = string.Empty;
                    f_intResult = f_objChilkatMail.NumTo;

					// Joins recipients with ", " between them. For NumTo = 2 with a@x and b@y the
					// result is "a@x, b@y", and with NumTo = 0, To becomes an empty string. The CC
					// and BCC blocks below repeat this pattern.
					for(int i = 0; i < f_intResult; i++)
					{
                        f_strTmpPart = f_objChilkatMail.GetTo(i);
						if(!string.IsNullOrEmpty(f_strTmpPart))
						{
							f_strValue += f_strTmpPart;
							if(i + 1 < f_intResult)
							{
								f_strValue += ", ";
							}
						}
					}
					f_objMail.To = f_strValue;

					f_intResult = 0;

                    // Counters and buffers are reset before each recipient block so values from To
                    // do not leak into CC.
                    f_intResult = f_objChilkatMail.NumCC;
                    f_strValue = f_strTmpPart = string.Empty;
					
					for(int i = 0; i < f_intResult; i++)
					{
                        f_strTmpPart = f_objChilkatMail.GetCC(i);
						if(!string.IsNullOrEmpty(f_strTmpPart))
						{
							f_strValue += f_strTmpPart;
							if(i + 1 < f_intResult)
							{
								f_strValue += ", ";
							}
						}
					}
					f_objMail.CC = f_strValue;

					f_intResult = 0;

                    f_intResult = f_objChilkatMail.NumBcc;
                    f_strValue = f_strTmpPart = string.Empty;

					for(int i = 0; i < f_intResult; i++)
					{
                        f_strTmpPart = f_objChilkatMail.GetBcc(i);
						if(!string.IsNullOrEmpty(f_strTmpPart))
						{
							f_strValue += f_strTmpPart;
							if(i + 1 < f_intResult)
							{
								f_strValue += ", ";
							}
						}
					}
					f_objMail.BCC = f_strValue;

					f_intResult = 0;
                    f_strValue = f_strTmpPart = string.Empty;

                    f_objMail.ReplyTo = f_objChilkatMail.ReplyTo;

                    // HTML takes precedence when both bodies exist; with neither, BodyFormat and
                    // both body fields keep the defaults of a new Mail.
                    if (f_objChilkatMail.HasHtmlBody() == 1)
					{
						f_objMail.BodyFormat = BodyFormatTypes.OlFormatHTML;
                        f_objMail.HTMLBody = f_objChilkatMail.GetHtmlBody();
                    }
                    else if (f_objChilkatMail.HasPlainTextBody() == 1)
                    {
						f_objMail.BodyFormat = BodyFormatTypes.OlFormatPlain;
                        f_objMail.Body = f_objChilkatMail.GetPlainTextBody();
                    }

                    // Encoding.GetEncoding throws for a charset name the runtime does not know.
                    // Catching it here means an unusual charset only leaves InternetCodepage unset
                    // instead of losing the whole message.
                    if (!string.IsNullOrEmpty(f_objChilkatMail.charset))
					{
						try
						{
                            f_objEncoding = Encoding.GetEncoding(f_objChilkatMail.charset);
							f_objMail.InternetCodepage = f_objEncoding.CodePage;
						}
						catch(Exception f_objEx)
						{
							f_objEncoding = null;
							m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "Setting Body", f_objEx);
						}
					}

                    if (f_objChilkatMail.From != null)
					{
                        f_objMail.SenderName = f_objChilkatMail.fromName;
                        f_objMail.SenderEmailAddress = f_objChilkatMail.FromAddress;
                        // Falls back to the raw From value when the parsed address is empty.
                        if (string.IsNullOrEmpty(f_objMail.SenderEmailAddress) && !string.IsNullOrEmpty(f_objChilkatMail.From))
                        {
                            f_objMail.SenderEmailAddress = f_objChilkatMail.From;
                        }
                    }

					try
					{
                        int f_intTmpCount = f_objChilkatMail.NumHeaderFields;

                        string f_strTmpHeader = string.Empty;

                        // Walks header fields in file order. A Sender field seen before From sets
                        // SenderName. The first From field replaces SenderEmailAddress with the
                        // raw header value and ends the scan, so headers after it are not read.
                        // The separate try keeps a failure here from discarding the fields already
                        // set.
                        for (int f_intInitCount = 0; f_intInitCount < f_intTmpCount; f_intInitCount++)
						{
                            f_strTmpHeader = f_objChilkatMail.GetHeaderFieldName(f_intInitCount);
							switch(f_strTmpHeader.ToLower())
							{
								case "from":
                                    f_objMail.SenderEmailAddress = f_objChilkatMail.GetHeaderField(f_strTmpHeader);
                                    break;
								case "sender":
                                    f_objMail.SenderName = f_objChilkatMail.GetHeaderField(f_strTmpHeader);
                                    break;
								default:
									break;
							}
							if(f_strTmpHeader.ToLower().Equals("from")) {
								break;
							}
							f_strTmpHeader = null;
						}
					}
					catch(Exception f_objEx) {
						m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "Set from address", f_objEx);
                    }

                    f_objMail.Subject = f_objChilkatMail.subject;
                    f_objMail.ReceivedDateTime = f_objChilkatMail.LocalDate;
                    // SenderName is assigned from fromName again here, after the header scan, so
                    // its final value is the parsed display name.
                    f_objMail.SenderName = f_objChilkatMail.fromName;

                    //Getting attachmentList
                    ArrayList f_arrAttachment = GetAttachmentListFromEml(p_EMLPath, p_UniqMailID, f_objAttachFilter);
					f_objMail.Attachments = f_arrAttachment;

					//New Handling for getting the Message class
					f_objMail.m_strEMLFilePath = p_EMLPath;
					f_objMail.m_objIPMClassType = IPMClassType.IPM_NOTE;
					// Rebuilds the structured mail ID from p_UniqMailID; the attachment helpers
					// parse the same string again to build each AttachmentID.
					f_objMail.m_objMail_ID = MailID.GetMailIDObject(p_UniqMailID);
					
					// Runs after the fields and attachments above are assigned, so whatever
					// GetMD5Value reads from the Mail is already populated.
					f_objMail.MD5 = f_objMailManipulator.GetMD5Value(f_objMail);
					f_objMail.MessageClass = "IPM.Note";
					f_objMail.IPMClass = "IPM.Note";
					f_objMail.m_objIPMClassType = IPMClassType.IPM_NOTE;
				}
				catch(Exception f_objEx)
				{
					m_objLogFile.LogError(CLASS_NAME, f_strMethodName, f_objEx);
				}
				finally
				{
					// Only drops the reference; the Chilkat object is not otherwise released here.
					f_objChilkatMail = null;
				}
			}
			catch(Exception f_objEx)
			{
				m_objLogFile.LogError(CLASS_NAME, f_strMethodName, f_objEx);
			}
			return f_objMail;
		}

		/// <summary>
		/// Loads the EML into its own Chilkat object rather than taking one from the caller. It
		/// then appends regular attachments first and related items after them, so the list order
		/// is attachments followed by inline items. Returns an empty list when the path is empty or
		/// the file is missing, and whatever was gathered before an exception otherwise.
		/// </summary>
		internal ArrayList GetAttachmentListFromEml(string p_EmlPath, string p_UniqMailID, AttachFilterOptions p_AttachFilterObj)
        {
			string f_strMethodName = "GetAttachmentListFromEml()";
			ArrayList f_arrAttachment = new ArrayList();
            CHILKATMAILLib2.ChilkatEmail2 f_objChilkatMail = new CHILKATMAILLib2.ChilkatEmail2Class();

            try
			{
				if(!string.IsNullOrEmpty(p_EmlPath) && File.Exists(p_EmlPath))
				{
					//loading the command into chilkat mail item
                    f_objChilkatMail.LoadEml(p_EmlPath);
					// The counts are checked so each helper runs only when there is something to
					// extract; both helpers add into the same list through ref.
					if(f_objChilkatMail.NumAttachments != 0)
					{
                        getAttachmentList(ref f_arrAttachment, f_objChilkatMail, p_UniqMailID, p_AttachFilterObj);
					}
					if(f_objChilkatMail.NumRelatedItems != 0)
					{
                        getrelateditemlist(ref f_arrAttachment, f_objChilkatMail, p_UniqMailID, p_AttachFilterObj);
                    }
				}
			}
			catch(Exception f_objEx)
			{
				m_objLogFile.LogError(CLASS_NAME, f_strMethodName, f_objEx);
			}
			return f_arrAttachment;
        }

		#region Getting Attachment
		
        /// <summary>
        /// Builds one Attachment per attached message, with an ID ending in "-index-1" like the
        /// related items, and appends it to p_AttachList, creating the list if it is null. Each
        /// iteration has its own try, so an exception logs and drops only that item.
        /// </summary>
        private void getAttachMessage(ref ArrayList p_AttachList, CHILKATMAILLib2.ChilkatEmail2 f_objChilkatMail, string p_UniqID, AttachFilterOptions p_attachFilterObj)
		{
			string f_strMethodName = "createEml()";
			int f_intResult = 0;
			AttachFilterOptions f_objAttachFilter = null;
			
			try
			{
                f_intResult = f_objChilkatMail.NumAttachedMessages;
				f_objAttachFilter = p_attachFilterObj;

				MailID f_objMailID = MailID.GetMailIDObject(p_UniqID);
				
                for (int f_intDebugCount = 0; f_intDebugCount < f_intResult; f_intDebugCount++)
				{
					Attachment f_objAttachment = new Attachment();
					try
					{
                        string f_strAttachKeyID = string.Empty;
						f_strAttachKeyID = Guid.NewGuid().ToString() + "-" + f_intDebugCount + "-" + "1";

						f_objAttachment.Attachment_ID = new AttachmentID(f_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID, 
							f_objMailID.m_objFolderID.m_objMailboxId.m_strMailboxID, 
							f_objMailID.m_objFolderID.m_strFolderID, 
							f_objMailID.m_strMailID, 
							f_strAttachKeyID);

						// The list is created on demand so a null list from the caller still
						// receives items through the ref parameter.
						if (p_AttachList == null)
						{
							p_AttachList = new ArrayList();
						}

						int f_intCount =0;
						f_objChilkatMail.GetAttachedMessage(f_intDebugCount);

						if(f_objAttachFilter == null || !f_objAttachFilter.ExcludeAll)
						{
							byte[] f_arrbyteAttachFile = (byte[])(System.Array)f_objChilkatMail.GetRelatedData(f_intDebugCount);

							string f_strDirPath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar;
							
							if(!Directory.Exists(f_strDirPath))
							{
								try
								{
									Directory.CreateDirectory(f_strDirPath);
								}
								catch(Exception ex)
								{
									m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "AttachmentFolder:" + f_strDirPath, ex);
								}
							}

							string f_strAttachFilePath = string.Empty;
							while (File.Exists(f_strAttachFilePath))
							{
								string f_strTempFileName = String.Empty;
								string f_strTmpAttach = f_strTempFileName + "(" + f_intCount + ")";
								f_strAttachFilePath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar + f_strTmpAttach;
								f_intCount++;
							}

							File.WriteAllBytes(f_strAttachFilePath, f_arrbyteAttachFile);

							f_objAttachment.PathName = f_strAttachFilePath;
							f_objAttachment.AsArray = f_arrbyteAttachFile;

                            if (File.Exists(f_strAttachFilePath))
							{
                                System.IO.FileInfo f_objFileInfo = new System.IO.FileInfo(f_strAttachFilePath);
								f_objAttachment.FileSize = (int)f_objFileInfo.Length;
							}
						}
						if (p_AttachList != null)
						{
							p_AttachList.Add(f_objAttachment);
						}
					}
					catch(Exception f_objEx)
					{
						m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "Iterating attachment", f_objEx);
					}
				}
			}
			catch(Exception f_objEx)
			{
				m_objLogFile.LogError(CLASS_NAME, f_strMethodName, f_objEx);
			}
		}

        /// <summary>
        /// Adds one Attachment per related (inline) item, marked Hidden, with an ID ending in
        /// "-index-1" so that getAttachmentFromID routes it to the related-item calls. Name,
        /// extension and size come from the related item. Unless p_attachFilterObj has ExcludeAll
        /// set, the bytes are also written under AttachFolder and PathName and AsArray are filled.
        /// An exception in one iteration is logged and that item is not added.
        /// </summary>
        private ArrayList getrelateditemlist(ref ArrayList p_AttachList, CHILKATMAILLib2.ChilkatEmail2 f_objChilkatMail, string p_UniqID, AttachFilterOptions p_attachFilterObj)
        {
            string f_strMethodName = "getrelateditemlist()";
            int f_intResult = 0;
            // Declared outside the loop, so the collision suffix keeps counting across related
            // items instead of restarting at 0 for each one.
            int f_count = 0;
            AttachFilterOptions f_objAttachFilter = null;
            MailID f_objMailID = null;
            Attachment f_objAttachment = null;

            try
            {
                f_intResult = f_objChilkatMail.NumRelatedItems;
                f_objAttachFilter = p_attachFilterObj;

                f_objMailID = MailID.GetMailIDObject(p_UniqID);

                for (int i = 0; i < f_intResult; i++)
                {
                    try
                    {
                        f_objAttachment = new Attachment();
                        string f_strAttachKeyID = string.Empty;
                        // Format is GUID-index-kind. The GUID has hyphens of its own, which is why
                        // getAttachmentFromID splits with LastIndexOf. The third item here gets
                        // "<guid>-2-1".
                        f_strAttachKeyID = Guid.NewGuid().ToString() + "-" + i + "-" + "1";

                        f_objAttachment.Attachment_ID = new AttachmentID(f_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID,
                            f_objMailID.m_objFolderID.m_objMailboxId.m_strMailboxID,
                            f_objMailID.m_objFolderID.m_strFolderID,
                            f_objMailID.m_strMailID,
                            f_strAttachKeyID);

                        if (p_AttachList == null)
                        {
                            p_AttachList = new ArrayList();
                        }

                        // A failure reading the content ID is logged and the item continues with
                        // Hidden already set.
                        try
                        {
                            f_objAttachment.Hidden = true;
                            f_objAttachment.ContentID = f_objChilkatMail.GetRelatedContentID(i);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "Contentid:", ex);
                        }
                        string f_strFileName = f_objChilkatMail.GetRelatedFilename(i);
                        f_objAttachment.DisplayName = f_strFileName;
                        f_objAttachment.FileName = f_strFileName;
                        f_objAttachment.Extension = Path.GetExtension(f_strFileName);
                        // Size is the length of the related data array rather than a file length,
                        // so it is set even when the filter skips writing.
                        f_objAttachment.FileSize = ((byte[])(System.Array)f_objChilkatMail.GetRelatedData(i)).Length;

                        // With ExcludeAll set, the entry keeps only metadata and PathName stays
                        // unset.
                        if (f_objAttachFilter == null || !f_objAttachFilter.ExcludeAll)
                        {
                            byte[] f_arrbyteAttachFile = (byte[])(System.Array)f_objChilkatMail.GetRelatedData(i);

                            string f_strDirPath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar;

                            if (!Directory.Exists(f_strDirPath))
                            {
                                try
                                {
                                    Directory.CreateDirectory(f_strDirPath);
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "AttachmentFolder:" + f_strDirPath, ex);
                                }
                            }

                            // Path.GetFileName strips any directory part of the stored name so the
                            // file lands directly in AttachFolder.
                            string f_strAttachFilePath = f_strDirPath + Path.GetFileName(f_strFileName);
                            // If report.pdf already exists, this tries report(0).pdf,
                            // report(1).pdf and so on until a free name is found.
                            while (File.Exists(f_strAttachFilePath))
                            {
                                string f_strTempFileName = Path.GetFileNameWithoutExtension(f_strFileName);
                                string f_strTmpAttach = f_strTempFileName + "(" + f_count + ")";
                                f_strTmpAttach = f_strTmpAttach + Path.GetExtension(f_strFileName);
                                f_strAttachFilePath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar + f_strTmpAttach;
                                f_count++;
                            }

                            File.WriteAllBytes(f_strAttachFilePath, f_arrbyteAttachFile);

                            f_objAttachment.PathName = f_strAttachFilePath;
                            f_objAttachment.AsArray = f_arrbyteAttachFile;
                        }
                        if (p_AttachList != null)
                        {
                            p_AttachList.Add(f_objAttachment);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "[For Loop]", ex);
                    }
                }
            }
            catch (Exception f_objEx)
            {
                m_objLogFile.LogError(CLASS_NAME, f_strMethodName, f_objEx);
            }
            return p_AttachList;
        }

		/// <summary>
		/// Getting attachment using Chilkat .net object
		/// </summary>
        private ArrayList getAttachmentList(ref ArrayList p_List, CHILKATMAILLib2.ChilkatEmail2 p_objChilkatMail, string p_UniqID, AttachFilterOptions p_attachFilterObj)
		{
			string f_strMethodName = "getAttachmentList";

			MailID f_objMailID = null;
			Attachment f_objAttachment = null;

			try
			{
				f_objMailID = MailID.GetMailIDObject(p_UniqID);
                // NumAttachments is read again on every pass of the loop condition.
                for (int f_intDebugCount = 0; f_intDebugCount < p_objChilkatMail.NumAttachments; f_intDebugCount++)
				{
					f_objAttachment = new Attachment();

					try
					{
                        string f_strAttachKeyID = string.Empty;
						f_strAttachKeyID = Guid.NewGuid().ToString() + "-" + f_intDebugCount + "-" + "0";
						

						f_objAttachment.Attachment_ID = new AttachmentID(f_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID, 
							f_objMailID.m_objFolderID.m_objMailboxId.m_strMailboxID, 
							f_objMailID.m_objFolderID.m_strFolderID, 
							f_objMailID.m_strMailID, 
							f_strAttachKeyID);

                        try
                        {
                            f_objAttachment.Hidden = false;
                            f_objAttachment.ContentID = p_objChilkatMail.GetAttachmentContentID(f_intDebugCount);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "Contentid:", ex);
                        }

                        if (p_List == null)
						{
							p_List = new ArrayList();
						}

						// Reset for each attachment, so suffix numbering restarts at 0 for each
						// file name.
						int f_intCount =0;
                        string f_strFileName = p_objChilkatMail.GetAttachmentFilename(f_intDebugCount);
						f_objAttachment.DisplayName = f_strFileName;
						f_objAttachment.FileName = f_strFileName;
                        f_objAttachment.FileSize = p_objChilkatMail.GetAttachmentSize(f_intDebugCount);
						f_objAttachment.Extension = Path.GetExtension(f_strFileName);
						if(p_attachFilterObj == null || !p_attachFilterObj.ExcludeAll)
						{
                            byte[] f_arrbyteAttachFile = (byte[])(System.Array)p_objChilkatMail.GetAttachmentData(f_intDebugCount);

							string f_strDirPath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar;
							
							if(!Directory.Exists(f_strDirPath))
							{
								try
								{
									Directory.CreateDirectory(f_strDirPath);
								}
								catch(Exception ex)
								{
									m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "AttachmentFolder:" + f_strDirPath, ex);
								}
							}

							string f_strAttachFilePath = f_strDirPath + Path.GetFileName(f_strFileName);

							// With invoice.pdf already present, the next copy becomes
							// invoice(0).pdf and a third invoice(1).pdf.
							while (File.Exists(f_strAttachFilePath))
							{
								string f_strTempFileName = Path.GetFileNameWithoutExtension(f_strFileName);
								string f_strTmpAttach = f_strTempFileName + "(" + f_intCount + ")";
								f_strTmpAttach = f_strTmpAttach + Path.GetExtension(f_strFileName);
								f_strAttachFilePath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar + f_strTmpAttach;
								f_intCount++;
							}

							File.WriteAllBytes(f_strAttachFilePath, f_arrbyteAttachFile);

							f_objAttachment.PathName = f_strAttachFilePath;
							f_objAttachment.AsArray = f_arrbyteAttachFile;
						}

						if (p_List != null)
						{
							p_List.Add(f_objAttachment);
						}
					}
					catch(Exception f_objEx)
					{
						m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "Iterating attachment", f_objEx);
					}
				}
			}
			catch(Exception f_objEx)
			{
				m_objLogFile.LogError(CLASS_NAME, f_strMethodName, f_objEx);
			}
			return p_List;
		}

		/// <summary>
		/// Reloads the EML and rebuilds one attachment from the suffix of its ID, writing a fresh
		/// copy under AttachFolder on each call. Returns null when the path is empty, the file is
		/// missing or the kind segment is empty. Other failures are logged and give null or a
		/// partly filled Attachment, depending on where they occur.
		/// </summary>
		internal Attachment getAttachmentFromID(AttachmentID p_attachIdObj, string p_EmlPath)
		{
			string f_strMethodName = "getAttachmentFromID()";
			string f_strAttachContainer = string.Empty;
			string f_strAttachIndex = string.Empty;
			string f_strAttachType = string.Empty;
			string f_strAttachDocID = string.Empty;

			string f_strDirPath = string.Empty;

			CHILKATMAILLib2.ChilkatEmail2 f_objMimeStream = null;

			Attachment f_objAttachments = null;
			int f_intIndex = 0;
			int f_intArrIndex = 0;

			int f_intCount = 0;

			try
			{
				if(!string.IsNullOrEmpty(p_EmlPath))
				{
					if(File.Exists(p_EmlPath))
					{
						f_objMimeStream = new CHILKATMAILLib2.ChilkatEmail2Class();
						//loading the command into chilkat mail item
                        f_objMimeStream.LoadEml(p_EmlPath);
                         
						// Worked example: for "<guid>-3-0", the text after the last hyphen gives
						// kind "0". Cutting that off leaves "<guid>-3", whose last segment gives
						// index 3.
						f_strAttachContainer = p_attachIdObj.m_strAttachmentID;
						f_intIndex = f_strAttachContainer.LastIndexOf("-");
						f_strAttachIndex = f_strAttachContainer.Substring(f_intIndex);
						f_strAttachIndex = f_strAttachIndex.Replace("-","").Trim();

						string f_strTmpValue = f_strAttachContainer.Substring(0,f_intIndex);

						f_intIndex = -1;
						f_intIndex = f_strTmpValue.LastIndexOf("-");
						f_strTmpValue = f_strTmpValue.Substring(f_intIndex);

						f_strTmpValue = f_strTmpValue.Replace("-","").Trim();

						// Convert.ToInt32 throws FormatException on a non-numeric segment. The
						// outer catch logs it, and null is returned because no Attachment exists
						// yet.
						f_intArrIndex = Convert.ToInt32(f_strTmpValue);

						
						if(!string.IsNullOrEmpty(f_strAttachIndex))
						{
							f_objAttachments = new Attachment();
							// Kind "0" is a regular attachment as written by getAttachmentList.
							// Any other kind, including "1" from getrelateditemlist, is read as a
							// related item.
							if(f_strAttachIndex.Equals("0"))
							{
                                f_strAttachDocID = f_objMimeStream.GetAttachmentFilename(f_intArrIndex);
								f_objAttachments.FileName = f_strAttachDocID;
                                f_objAttachments.FileSize = f_objMimeStream.GetAttachmentSize(f_intArrIndex);
								f_objAttachments.Extension = Path.GetExtension(f_strAttachDocID);
                                byte[] f_arrbyteAttachFile = (byte[])(System.Array)f_objMimeStream.GetAttachmentData(f_intArrIndex);
								// Only the file-name part is used to build the output path.
								f_strAttachDocID = Path.GetFileName(f_strAttachDocID);
								
								f_strDirPath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar;
								if(!Directory.Exists(f_strDirPath))
								{
									try
									{
										Directory.CreateDirectory(f_strDirPath);
									}
									catch(Exception ex)
									{
										m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "AttachmentFolder:" + f_strDirPath, ex);
									}
								}

								string f_strAttachFilePath = string.Empty;
								f_strAttachFilePath = f_strDirPath + f_strAttachDocID;
								while (File.Exists(f_strAttachFilePath))
								{
									string f_strTempFileName = Path.GetFileNameWithoutExtension(f_strAttachDocID);
									string f_strTmpAttach = f_strTempFileName + "(" + f_intCount + ")";
									f_strTmpAttach = f_strTmpAttach + Path.GetExtension(f_strAttachDocID);
									f_strAttachFilePath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar + f_strTmpAttach;
									f_intCount++;
								}

								File.WriteAllBytes(f_strAttachFilePath, f_arrbyteAttachFile);
								// The FileSize from GetAttachmentSize is replaced by the written
								// file's length when the file exists.
								if(File.Exists(f_strAttachFilePath))
								{
                                    System.IO.FileInfo f_objFileInfo = new System.IO.FileInfo(f_strAttachFilePath);
									f_objAttachments.FileSize = (int)f_objFileInfo.Length;
								}

								f_objAttachments.PathName = f_strAttachFilePath;
								f_objAttachments.AsArray = f_arrbyteAttachFile;
								// The caller's ID object is reused so the rebuilt attachment
								// carries the same ID as the one listed earlier.
								f_objAttachments.Attachment_ID = p_attachIdObj;
							}
							else
							{
                                // Related items have no size call here; FileSize comes only from
                                // the written file.
                                f_strAttachDocID = f_objMimeStream.GetRelatedFilename(f_intArrIndex);
								f_objAttachments.FileName = f_strAttachDocID;
								f_objAttachments.Extension = Path.GetExtension(f_strAttachDocID);
                                byte[] f_arrbyteAttachFile = (byte[])(System.Array)f_objMimeStream.GetRelatedData(f_intArrIndex);
								f_strAttachDocID = Path.GetFileName(f_strAttachDocID);

								f_strDirPath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar;
								
								if(!Directory.Exists(f_strDirPath))
								{
									try
									{
										Directory.CreateDirectory(f_strDirPath);
									}
									catch(Exception ex)
									{
										m_objLogFile.LogError(CLASS_NAME, f_strMethodName, "AttachmentFolder:" + f_strDirPath, ex);
									}
								}

								string f_strAttachFilePath = string.Empty;
								f_strAttachFilePath = f_strDirPath + f_strAttachDocID;
								// Same collision renaming as for regular attachments, with the
								// counter shared across both branches of this call.
								while (File.Exists(f_strAttachFilePath))
								{
									string f_strTempFileName = Path.GetFileNameWithoutExtension(f_strAttachDocID);
									string f_strTmpAttach = f_strTempFileName + "(" + f_intCount + ")";
									f_strTmpAttach = f_strTmpAttach + Path.GetExtension(f_strAttachDocID);
									f_strAttachFilePath = m_EMLFolder + System.IO.Path.DirectorySeparatorChar + "AttachFolder" + System.IO.Path.DirectorySeparatorChar + f_strTmpAttach;
									f_intCount++;
								}

								File.WriteAllBytes(f_strAttachFilePath, f_arrbyteAttachFile);

								if(File.Exists(f_strAttachFilePath))
								{
                                    System.IO.FileInfo f_objFileInfo = new System.IO.FileInfo(f_strAttachFilePath);
									f_objAttachments.FileSize = (int)f_objFileInfo.Length;
								}

								f_objAttachments.PathName = f_strAttachFilePath;
								f_objAttachments.AsArray = f_arrbyteAttachFile;
								f_objAttachments.Attachment_ID = p_attachIdObj;
							}
						}
					}
				}
			}
			catch(Exception f_objEx)
			{
				m_objLogFile.LogError(CLASS_NAME, f_strMethodName, f_objEx);
			}
			return f_objAttachments;
		}
		#endregion

		#endregion
    }
}
