/*
 * Turns the XML description of one message from a zip-based mail archive into a mail item and a
 * MailBee MailMessage, and reads attachment bytes straight from the archive file. createMailItem
 * copies the OPF* elements into both objects, then calls getMailAttachments to rebuild
 * m_objEmailAttachmentEntries, a map from attachment path to its recorded names, owning message
 * path, extension and content ID. addAttachment matches each archive entry in
 * m_objAttachmentEntries against that map and reads the entry's bytes through readAttachmentBytes,
 * using offsets that init_ZipLocalHeader derives from a zip local file header.
 * m_strCurrentEMLPath, m_objAttachProp and objAttachTemp are instance state written by one method
 * and read by the next, so createMailItem sets the path before the attachment steps run. GetMail
 * and GetMailList find a message by folder and mail ID and hand it to ReadMail2, and nearly every
 * step logs and swallows its own errors.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;

using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.OLMReader
{
    public partial class ZipFile
    {
		#region Message
		/// <summary>
		/// Fills p_objEmailItem and a new MailMessage from the first "email" element of
		/// p_objXmlDoc, and returns the MailMessage; p_strFolder and p_objMode are not read here.
		/// Most fields are copied inside their own try, so one malformed element loses only that
		/// field. Attachment bytes come from p_objZipFileStream through addAttachment, and each
		/// Attachment built is raised through eAttachment and appended to the item's Attachments
		/// list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private MailBee.Mime.MailMessage createMailItem(XmlDocument p_objXmlDoc, string p_strFolder, FileStream p_objZipFileStream, ref TORTEZA.SysMessagingItems.Mail p_objEmailItem, ref ArrayList p_objAttachmentPath, TORTEZA.SysMessagingItems.MailID p_objMailId, TORTEZA.MailExaminerCommon.Mode p_objMode)
		{
			string procName = "createMailItem";
			// XmlNodeList returns null for an index past its end, so without an "email" element
			// objElem is null and the first lookup below throws inside the outer try; that is
			// logged as "[Main method]" and the still-empty message is returned.
			XmlNode objNode = p_objXmlDoc.GetElementsByTagName("email")[0];
			XmlElement objElem = (XmlElement)objNode;
			string strContent = null;
			Attachment objAttachment = null;
			AttachmentID objAttachID = null;
			DateTime dtRecdTime = DateTime.MinValue;
			string strFrom = "";
			string strFromName = "";
			string mailFolder = string.Empty;
			string uId = string.Empty;
			string stEmlPath = null;
			MailBee.Mime.MailMessage objMessage = new MailBee.Mime.MailMessage();
			#region try block
			try
			{
				// OPF priority codes map to Importance as 2 (High) to 2, 3 (Normal) to 1 and 4
				// (Low) to 0; 0 or any other number leaves Importance as it was. Text that is not
				// a number makes Convert.ToInt32 throw, which is only logged.
				if (objElem.GetElementsByTagName("OPFMessageGetPriority")[0] != null)
				{
					try
					{
						int nPriority = Convert.ToInt32(objElem.GetElementsByTagName("OPFMessageGetPriority")[0].InnerText);
						//(2) High (3) Normal (4) Low (0) Unspecified 
						if (nPriority == 2)
						{
							p_objEmailItem.Importance = 2;
						}
						else if (nPriority == 3)
						{
							p_objEmailItem.Importance = 1;
						}
						else if (nPriority == 4)
						{
							p_objEmailItem.Importance = 0;
						}
					}
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName + "[OPFMessageGetPriority]:Set Eml MessageID", err);
					}
				}

				// Only the value 1 marks the item as read; 0 or any other integer sets UnRead to
				// true.
				if (objElem.GetElementsByTagName("OPFMessageGetIsRead")[0] != null)
				{
					try
					{
						int nIsRead = Convert.ToInt32(objElem.GetElementsByTagName("OPFMessageGetIsRead")[0].InnerText);
						//(0) Unread (1) Read 
						if (nIsRead == 1)
						{
							p_objEmailItem.UnRead = false;
						}
						else
						{
							p_objEmailItem.UnRead = true;
						}
					}
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName + "[OPFMessageGetPriority]:Set Eml MessageID", err);
					}
				}

				// The same element text becomes both the MIME Message-ID and the item's
				// InternetMessageID.
				if (objElem.GetElementsByTagName("OPFMessageCopyMessageID")[0] != null)
				{
					try
					{
						objMessage.MessageID = objElem.GetElementsByTagName("OPFMessageCopyMessageID")[0].InnerText;
						p_objEmailItem.InternetMessageID = objElem.GetElementsByTagName("OPFMessageCopyMessageID")[0].InnerText;

					}
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName + "[OPFMessageCopyMessageID]:Set Eml MessageID", err);
					}
				}

				try
				{
					// dtRecdTime keeps the sent time so that the received-time step below can fall
					// back to it when no received element exists.
					if (objElem.GetElementsByTagName("OPFMessageCopySentTime")[0] != null)
					{
						dtRecdTime = Convert.ToDateTime(readHeaderDateValues("OPFMessageCopySentTime", objElem));
						p_objEmailItem.SentOn = Convert.ToDateTime(readHeaderDateValues("OPFMessageCopySentTime", objElem));
						objMessage.DateSent = Convert.ToDateTime(readHeaderDateValues("OPFMessageCopySentTime", objElem));
					}
				}
				catch (Exception err)
				{
					m_objLogFile.LogError(CLASS_NAME, procName + "[Sent Time]", err);
				}

				try
				{
					// When a received element exists it sets ReceivedDateTime and Date, and fills
					// dtRecdTime only if no sent time was read. Otherwise both take dtRecdTime,
					// which is the sent time or DateTime.MinValue when neither date exists.
					if (objElem.GetElementsByTagName("OPFMessageCopyReceivedTime")[0] != null)
					{
						if (dtRecdTime == DateTime.MinValue)
							dtRecdTime = Convert.ToDateTime(readHeaderDateValues("OPFMessageCopyReceivedTime", objElem));

						p_objEmailItem.ReceivedDateTime = Convert.ToDateTime(readHeaderDateValues("OPFMessageCopyReceivedTime", objElem));
						objMessage.Date = Convert.ToDateTime(readHeaderDateValues("OPFMessageCopyReceivedTime", objElem));
					}
					else
					{
						p_objEmailItem.ReceivedDateTime = dtRecdTime;
						objMessage.Date = dtRecdTime;

					}
				}
				catch (Exception err)
				{
					m_objLogFile.LogError(CLASS_NAME, procName + "[Received Time]", err);
				}

				// This mirrors the fallback above, so a message with only one date gets it in both
				// fields; for example, a received time R alone gives SentOn = R and
				// ReceivedDateTime = R.
				if (objElem.GetElementsByTagName("OPFMessageCopySentTime")[0] == null)
					p_objEmailItem.SentOn = dtRecdTime;
				#region Sender Email address

				// The XPath begins with "//", so it searches the whole document rather than only
				// below objElem. Addresses are joined with ";", for example "a@x;b@y", while
				// strFromName keeps only the last display name seen.
				XmlNodeList nodelist = objElem.SelectNodes("//OPFMessageCopyFromAddresses//emailAddress");

				foreach (XmlNode senn in nodelist)
				{
					try
					{
						// The separator is added before every entry after the first, so the list
						// never starts with ";".
						if (strFrom != "")
							strFrom += ";";
						if (senn.Attributes["OPFContactEmailAddressAddress"] != null)
							strFrom += senn.Attributes["OPFContactEmailAddressAddress"].Value;
						if (senn.Attributes["OPFContactEmailAddressName"] != null)
							strFromName = senn.Attributes["OPFContactEmailAddressName"].Value;
					}
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName + "[From Email address]", err);
					}
				}

				if (strFrom != null || strFrom != "")
				{
					p_objEmailItem.SenderEmailAddress = strFrom;
					// From.Email receives the whole joined string, so several senders end up in
					// one address value.
					objMessage.From.Email = strFrom;
				}

				if (strFrom != null || strFrom != "")
				{
					p_objEmailItem.SenderName = strFromName;
					objMessage.From.DisplayName = strFromName;
				}
				#endregion

				//***********************************************
				//To Email addresses
				try
				{
					// Recipients are joined the same way, and the joined list goes to To.Add as a
					// single string.
					nodelist = objElem.SelectNodes("//OPFMessageCopyToAddresses//emailAddress");
				}
				catch (Exception err)
				{
					m_objLogFile.LogError(CLASS_NAME, procName + "[copy to Email address]", err);
				}
				// strFrom still holds the sender list at this point; without this reset the
				// recipients would be appended after the sender addresses.
				strFrom = "";
				foreach (XmlNode aun in nodelist)
				{
					try
					{
						if (strFrom != "")
							strFrom += ";";
						if (aun.Attributes["OPFContactEmailAddressAddress"] != null)
							strFrom += aun.Attributes["OPFContactEmailAddressAddress"].Value;
					}
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName + "[email address address]", err);
					}
				}

				if (strFrom != null || strFrom != "")
				{
					p_objEmailItem.To = strFrom;
					objMessage.To.Add(strFrom);
				}

				//***********************************************
				//CC Email addresses
				try
				{
					// CC addresses follow the same pattern as the To list, again reusing nodelist
					// and strFrom.
					nodelist = objElem.SelectNodes("//OPFMessageCopyCCAddresses//emailAddress");
				}

				catch (Exception err)
				{
					m_objLogFile.LogError(CLASS_NAME, procName + "[CC email address]", err);
				}

				// Reset for the same reason as before the To list, since strFrom now holds the
				// recipients.
				strFrom = "";
				foreach (XmlNode cun in nodelist)
				{
					try
					{
						if (strFrom != "")
							strFrom += ";";
						if (cun.Attributes["OPFContactEmailAddressAddress"] != null)
							strFrom += cun.Attributes["OPFContactEmailAddressAddress"].Value;
					}
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName + "[Contact email address]", err);
					}
				}


				if (strFrom != null || strFrom != "")
				{
					p_objEmailItem.CC = strFrom;
					objMessage.Cc.Add(strFrom);
				}
				//******************************
				try
				{
					// Subject text is copied unchanged into both objects.
					if (objElem.GetElementsByTagName("OPFMessageCopySubject")[0] != null)
					{
						objMessage.Subject = objElem.GetElementsByTagName("OPFMessageCopySubject")[0].InnerText;
						p_objEmailItem.Subject = objElem.GetElementsByTagName("OPFMessageCopySubject")[0].InnerText;
					}
				}
				catch (Exception err)
				{
					m_objLogFile.LogError(CLASS_NAME, procName + "[Subject]", err);
				}

				try
				{
					// The plain body goes to both objects; the HTML body below is handled
					// separately.
					if (objElem.GetElementsByTagName("OPFMessageCopyBody")[0] != null)
					{
						objMessage.BodyPlainText = objElem.GetElementsByTagName("OPFMessageCopyBody")[0].InnerText;
						p_objEmailItem.Body = objElem.GetElementsByTagName("OPFMessageCopyBody")[0].InnerText;
					}
				}
				catch (Exception err)
				{
					m_objLogFile.LogError(CLASS_NAME, procName + "[Body]", err);
				}


				// The HTML body is copied only when OPFMessageGetHasHTML is exactly "1" and an
				// HTML body element exists; otherwise only the plain body is set.
				if (objElem.GetElementsByTagName("OPFMessageGetHasHTML")[0] != null)
				{
					if (objElem.GetElementsByTagName("OPFMessageGetHasHTML")[0].InnerText.Equals("1"))
					{
						if (objElem.GetElementsByTagName("OPFMessageCopyHTMLBody")[0] != null)
						{
							objMessage.BodyHtmlText = objElem.GetElementsByTagName("OPFMessageCopyHTMLBody")[0].InnerText;
							p_objEmailItem.HTMLBody = objElem.GetElementsByTagName("OPFMessageCopyHTMLBody")[0].InnerText;
						}
					}
				}


				int nAttachCount = 0;

				// The path built here is under m_sPathToSave\TempEML with a fresh GUID name. No
				// file is written in this method: the path acts as the key that getMailAttachments
				// records for each attachment and that addAttachment compares with
				// m_strCurrentEMLPath.
				mailFolder = m_sPathToSave + "\\TempEML";

				#region Save Email to EML format

				uId = System.Guid.NewGuid().ToString();
				stEmlPath = mailFolder + "\\" + uId + ".eml";
				m_strCurrentEMLPath = stEmlPath;

                // getMailAttachments returns true only when the XML lists at least one attachment.
                // The result is kept in the m_bAttachmentPending field, so it is still set after
                // this method returns.
                m_bAttachmentPending = getMailAttachments(p_objXmlDoc, stEmlPath, out nAttachCount, ref p_objAttachmentPath);

				strContent = string.Empty;
				#endregion

                if (!m_bAttachmentPending)
                {
                    if (strContent != string.Empty)
                    {
                        m_intErrorCount++;
                        m_objLogFile.LogDebug("---------------------------------------------------------------");
                        throw new System.Exception(stEmlPath + "            " + strContent);
                    }
                }
                else
                {
                    #region List containing the non-attachment entries that are the same as attachment entries
                    // objAttachTemp collects the archive entries that addAttachment matches to
                    // this message, so they can be taken out of m_objAttachmentEntries after the
                    // loop; removing them inside the foreach over Keys would break the
                    // enumeration.
                    objAttachTemp = new ArrayList();
                    #endregion

                    #region Attachments
                    bool bRet = false;

                    // Every known attachment entry in the archive is tried. addAttachment returns
                    // true when the entry's path is among this message's attachment references,
                    // even if its bytes were not read.
                    foreach (ZipEntryOffset objKey in m_objAttachmentEntries.Keys)
                    {
                        byte[] data = null;
                        AttachmentEntry objZipAttach = null;
                        string objKey2 = null;
                        string ContentID = null;

                        try
                        {
                            // addAttachment also replaces m_objAttachProp, whose name and length
                            // are read below, so these properties belong to the entry just passed.
                            bRet = addAttachment(p_objZipFileStream, objKey.FileName, objKey, ref data, ref ContentID);
                            if (bRet)
                            {
                                // Each attachment gets a new GUID; its AttachmentID combines
                                // reader, mailbox, folder and mail IDs with that GUID.
                                string sAttachmentID = System.Guid.NewGuid().ToString();
                                objAttachment = new Attachment();
                                objAttachment.AsArray = data;
                                data = null;
                                objAttachID = new AttachmentID(m_objMailbox.m_objMailboxID.m_strReaderID,
                                 			m_objMailbox.m_objMailboxID.m_strMailboxID, p_objMailId.m_objFolderID.m_strFolderID,
                                            p_objMailId.m_strMailID, sAttachmentID);
                                objAttachment.Attachment_ID = objAttachID;
                                objAttachment.FileName = m_objAttachProp.StrFileName;
                                // FileSize is the stored byte span EndOffset - StartOffset cast to
                                // int; for example offsets 1000 and 5096 give 4096.
                                objAttachment.FileSize = (int)m_objAttachProp.LngFileLength;
                                // A content ID marks the attachment as inline, so it is also set
                                // Hidden.
                                if (!string.IsNullOrEmpty(ContentID))
                                {
                                    objAttachment.ContentID = ContentID;
                                    objAttachment.Hidden = true;
                                }

                                try
                                {
                                    objAttachment.Extension = System.IO.Path.GetExtension(m_objAttachProp.StrFileName);
                                    // The extension check ignores case. Exceptions from
                                    // processEmbeddedAttachment or GetExtension are ignored,
                                    // leaving the attachment with whatever values were already
                                    // set.
                                    if (objAttachment.Extension.ToLower().Equals(".eml") || objAttachment.Extension.ToLower().Equals(".msg"))
                                    {
                                        processEmbeddedAttachment(ref objAttachment, p_objEmailItem.m_strFolderPath);
                                    }
                                    else
                                    {
                                        objAttachment.IsEmbeded = false;
                                    }
                                }
                                catch (System.Exception err) { }

                                // The AttachmentEntry keeps the archive offsets, ID, name and
                                // folder so that ReadAttachment can read the bytes again later by
                                // attachment ID.
                                objZipAttach = new AttachmentEntry(objKey, objAttachID,
                                    m_objAttachProp.StrFileName, p_objEmailItem.m_strFolderPath);
                                objZipAttach.m_sContentID = ContentID;
                                // m_objAttachmentsList is keyed by the new GUID; an existing key
                                // only leads to a debug log line and the entry is not stored.
                                if (!m_objAttachmentsList.ContainsKey(objAttachID.m_strAttachmentID))
                                {
                                    m_objAttachmentsList.Add(objAttachID.m_strAttachmentID, objZipAttach);
                                }
                                else
                                {
                                    m_objLogFile.LogDebug("****Duplicate entry found***** Key: " + objKey2);
                                }
                                objZipAttach = null;

                                // Subscribers to eAttachment see each attachment before it is
                                // added to the mail item's list.
                                if (eAttachment != null)
                                {
                                    eAttachment(objAttachment);
                                }

                                //Setting attachment information in mail item
                                if (((GenericMessageItem)p_objEmailItem).Attachments == null)
                                {
                                    ((GenericMessageItem)p_objEmailItem).Attachments = new ArrayList();
                                }
                                ((GenericMessageItem)p_objEmailItem).Attachments.Add(objAttachment);
                                // The field is cleared so the finally block and the next loop pass
                                // do not hold this attachment.
                                objAttachment = null;
                            }
                            if (strContent != string.Empty)
                            {
                                m_intErrorCount++;
                                m_objLogFile.LogDebug("---------------------------------------------------------------");

                                throw new System.Exception(stEmlPath + "            " + strContent);
                            }
                        }
                        catch (Exception err)
                        {
                            // A failure on one entry is logged and the loop goes on to the next
                            // entry.
                            m_objLogFile.LogError(CLASS_NAME, procName + "[ForEach:In createMailItem--While getting Attachments]", err);
                        }
                        finally
                        {
                            data = null;
                            objZipAttach = null;
                            objKey2 = null;
                        }
                    }

                    #region Remove Non-Attachment valid entries that match attachment entries
                    // Taking the matched entries out of m_objAttachmentEntries means later
                    // messages do not scan or claim them again.
                    if (objAttachTemp.Count > 0)
                    {
                        for (int i = 0; i < objAttachTemp.Count; i++)
                        {
                            if (m_objAttachmentEntries.Contains(objAttachTemp[i]))
                            {
                                m_objAttachmentEntries.Remove(objAttachTemp[i]);
                            }
                        }
                    }
                    #endregion
                }

                #endregion

                strFrom = null;
                strFromName = null;
                uId = null;
                mailFolder = null;
                stEmlPath = null;
            }
            #endregion
            #region Catch and Finally
			catch (Exception err)
			{
				// Anything thrown outside the per-field try blocks ends processing here; the
				// message is returned with whatever had been filled in.
				m_objLogFile.LogError(CLASS_NAME, procName + "[Main method]", err);
			}
			finally
			{
				objNode = null;
				objElem = null;
				strContent = null;
				objAttachment = null;
				objAttachID = null;
			}
            #endregion

			procName = null;

			return objMessage;
		}


		/// <summary>
		/// Writes f_objMail as &lt;new GUID&gt;.eml into m_sPathToSave, creating the folder when
		/// needed, and hands the path back through p_strEmlPath. p_strXmlFileName is passed by
		/// value, so the GUID assigned to it is not seen by the caller. p_bEmlExist is true only
		/// when a file with that name already exists, and then nothing is written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveEML(MailBee.Mime.MailMessage f_objMail, string p_strDestFolderPath, ref string p_strEmlPath, string p_strXmlFileName, ref bool p_bEmlExist)
		{
			string procName = "getMimeFromChilkat";
			string strMailFolder = string.Empty;
			#region try block
			try
			{
				strMailFolder = m_sPathToSave;
				if (!(Directory.Exists(strMailFolder)))
				{
					Directory.CreateDirectory(strMailFolder);
				}

				p_strXmlFileName = System.Guid.NewGuid().ToString();
				strMailFolder = strMailFolder + "\\" + p_strXmlFileName + ".eml";

				if (System.IO.File.Exists(strMailFolder))
				{
					p_bEmlExist = true;
				}
				else
				{
					p_bEmlExist = false;
					// MailBee's SaveMessage writes the message to the given file path.
					f_objMail.SaveMessage(strMailFolder);
				}
				p_strEmlPath = strMailFolder;
				strMailFolder = null;
			}
			#endregion

			#region catch and finally
			catch (Exception e)
			{
				m_objLogFile.LogError(CLASS_NAME, procName, e);
			}

			finally
			{
			}
			#endregion

			procName = null;
		}

        /// <summary>
        /// Rebuilds m_objEmailAttachmentEntries from the messageAttachment nodes of p_objXmlDoc,
        /// with f_strEmailPath recorded as the owning message. f_intAttachCount is the node count.
        /// Returns true when at least one node exists, even if some nodes fail; it returns false
        /// when the stop flag is set, when no node exists, or after an outer exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getMailAttachments(XmlDocument p_objXmlDoc, string f_strEmailPath, out int f_intAttachCount, ref ArrayList p_objAttachmentPath)
        {
            string procName = "getMailAttachments";
            f_intAttachCount = 0;
            XmlNodeList nodelistAttach = null;
            AttachmentObject objAttachObject = null;
            string strContent = null;

            #region try block
            try
            {
                if (m_bStopProcess == true)
                    return false;

                // A new map per message means addAttachment only sees the current message's
                // references.
                m_objEmailAttachmentEntries = new ListDictionary();

                #region Attachments
                nodelistAttach = p_objXmlDoc.SelectNodes("//OPFMessageCopyAttachmentList//messageAttachment");
                f_intAttachCount = nodelistAttach.Count;
                string sFileName;
                string sFilePath;
                string strFileExtension;

                if (nodelistAttach.Count > 0)
                {
                    foreach (XmlNode attchNode in nodelistAttach)
                    {
                        try
                        {
                            sFileName = null;
                            sFilePath = null;
                            strFileExtension = null;
                            strContent = null;

                            // A node without OPFAttachmentURL ends the whole loop through break,
                            // so later nodes are skipped; the method still returns true.
                            if (attchNode.Attributes["OPFAttachmentURL"] != null)
                            {
                                sFilePath = attchNode.Attributes["OPFAttachmentURL"].Value;
                                // Every URL seen is added to the caller's list, repeats included.
                                if (p_objAttachmentPath != null)
                                {
                                    p_objAttachmentPath.Add(sFilePath);
                                }
                            }
                            else
                            {
                                break;
                            }

                            if (attchNode.Attributes["OPFAttachmentName"] != null)
                            {
                                sFileName = attchNode.Attributes["OPFAttachmentName"].Value;
                            }

                            if (attchNode.Attributes["OPFAttachmentContentExtension"] != null)
                            {
                                strFileExtension = attchNode.Attributes["OPFAttachmentContentExtension"].Value;
                            }

                            if (attchNode.Attributes["OPFAttachmentContentID"] != null)
                            {
                                strContent = attchNode.Attributes["OPFAttachmentContentID"].Value;
                            }

                            // Nodes with the same URL share one AttachmentObject, so names and
                            // email paths accumulate while the extension and content ID keep the
                            // last node's values; for example URL U listed as "a.pdf" and then
                            // "b.pdf" gives file names ["a.pdf", "b.pdf"].
                            if (!m_objEmailAttachmentEntries.Contains(sFilePath))
                                objAttachObject = new AttachmentObject();
                            else
                                objAttachObject = (AttachmentObject)m_objEmailAttachmentEntries[sFilePath];

                            objAttachObject.f_objFileNames.Add(sFileName);
                            objAttachObject.f_objsEmailPaths.Add(f_strEmailPath);
                            objAttachObject.f_sFileExtension = strFileExtension;
                            objAttachObject.f_sContentID = strContent;

                            try
                            {
                                if (!m_objEmailAttachmentEntries.Contains(sFilePath))
                                    m_objEmailAttachmentEntries.Add(sFilePath, objAttachObject);
                                else
                                    m_objEmailAttachmentEntries[sFilePath] = objAttachObject;
                            }
                            catch(Exception err)
                            {
                                m_objLogFile.LogError(CLASS_NAME, procName, err);
                            }
                            sFileName = null;
                            sFilePath = null;
                        }
                        catch (Exception err)
                        {
                            m_objLogFile.LogError(CLASS_NAME, procName, err);
                        }
                    }
                    return true;

                }
                #endregion
            }
            #endregion
            #region Catch and Finally
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, procName, e);
            }
            finally
            {
                procName = null;
                nodelistAttach = null;
                objAttachObject = null;
            }
            #endregion
            return false;
        }

		/// <summary>
		/// Seeks to StartOffset and reads EndOffset - StartOffset bytes into a new array with one
		/// Read call; these are the bytes stored between the offsets, with no decompression done
		/// here. On failure the error is logged and p_objData may stay null. The stream is left
		/// past the data, so callers restore its position themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void readAttachmentBytes(FileStream p_objZipFileStream, ZipEntryOffset p_objOffsetEntry, ref byte[] p_objData)
		{
			string procName = "readAttachmentBytes";

			long nBufferSize = 8192;
			long nStartReadOffset = p_objOffsetEntry.StartOffset;
			long nAttachSize = p_objOffsetEntry.EndOffset - p_objOffsetEntry.StartOffset;
			MemoryStream ms = null;

			try
			{
				if (nAttachSize <= nBufferSize)
					nBufferSize = nAttachSize;

				p_objZipFileStream.Seek(nStartReadOffset, SeekOrigin.Begin);
				p_objData = new byte[nAttachSize];
				p_objZipFileStream.Read(p_objData, 0, (int)nAttachSize);
			}
			catch (Exception err)
			{
                m_objLogFile.LogError(CLASS_NAME, procName + "[addAttachment:ReadAllBytes ] ", err);
			}
			finally
			{
				ms = null;
			}
		}

		/// <summary>
		/// Returns false when p_strFileName is not among this message's references. Otherwise it
		/// returns true even if reading fails, and resets m_objAttachProp with the first recorded
		/// name and raw path. Only when the first recorded email path equals m_strCurrentEMLPath
		/// does it set ContentID, offsets and length, read bytes under the attachment filter, and
		/// add the entry to objAttachTemp; since getMailAttachments records the current path for
		/// every node, that holds for this message's entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool addAttachment(FileStream p_objZipFileStream, string p_strFileName, ZipEntryOffset p_objOffsetEntry, ref byte[] p_objData, ref string ContentID)
		{
			string procName = "addAttachment";
			ContentID = null;
			#region TryBlock
			try
			{
				m_objAttachProp = new AttachmentProperties();
				if (m_objEmailAttachmentEntries.Contains(p_strFileName))
				{
					#region TryBlock
					try
					{
						AttachmentObject objAttachObject = (AttachmentObject)m_objEmailAttachmentEntries[p_strFileName];
						int count = objAttachObject.f_objMailObjects.Count;
                        string strFileName = objAttachObject.f_objFileNames[0].ToString();
						m_objAttachProp.StrFileName = strFileName;
						m_objAttachProp.StrRawFilePath = p_strFileName;
						if (objAttachObject.f_objsEmailPaths[0].ToString() == m_strCurrentEMLPath)
						{
							ContentID = objAttachObject.f_sContentID;
							m_objAttachProp.LngFileLength = p_objOffsetEntry.EndOffset - p_objOffsetEntry.StartOffset;
							m_objAttachProp.LngStartOffset = p_objOffsetEntry.StartOffset;
							m_objAttachProp.LngEndOffset = p_objOffsetEntry.EndOffset;
							//Storing Files
							long nCurrentPos = p_objZipFileStream.Position;

                            // Without a configured filter the bytes are always read. ExcludeAll
                            // skips reading and leaves p_objData null. ExcludeSpecific reads only
                            // when the extension is not a substring of ExtToExclude, ignoring
                            // case; with ".exe;.bat", ".exe" is skipped and ".pdf" is read.
                            if (m_objScanParams != null && m_objScanParams.m_objGetParams != null && m_objScanParams.m_objGetParams.AttachFilter != null)
                            {
                                if (m_objScanParams.m_objGetParams.AttachFilter.ExcludeAll == false && m_objScanParams.m_objGetParams.AttachFilter.ExcludeSpecific == false)
                                {
                                    readAttachmentBytes(p_objZipFileStream, p_objOffsetEntry, ref p_objData);
                                }
                                if (m_objScanParams.m_objGetParams.AttachFilter.ExcludeSpecific == true)
                                {
                                    if (m_objScanParams.m_objGetParams.AttachFilter.ExtToExclude.ToLower().Contains(objAttachObject.f_sFileExtension.ToLower()) == false)
                                        readAttachmentBytes(p_objZipFileStream, p_objOffsetEntry, ref p_objData);
                                }
                            }
                            else
                            {
                                readAttachmentBytes(p_objZipFileStream, p_objOffsetEntry, ref p_objData);
                            }

							// Restoring the position leaves the caller's stream where it was
							// before the read.
							p_objZipFileStream.Position = nCurrentPos;

							// Recorded so createMailItem can remove this entry from
							// m_objAttachmentEntries after its loop.
							objAttachTemp.Add(p_objOffsetEntry);
						}
						strFileName = null;
						objAttachObject = null;
					}
					#endregion

					#region Catch

					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName, err);
					}

					#endregion
					#region Finally
					finally
					{
                        // A full garbage collection runs after each matched entry, whether or not
                        // bytes were read.
                        System.GC.Collect();
					}
					#endregion
					return true;
				}
			}
			#endregion
			#region Catch

			catch (Exception err)
			{
				m_objLogFile.LogError(CLASS_NAME, procName, err);

			}
			#endregion
			#region Finally
			finally
			{
				procName = null;
			}
			#endregion

			return false;
		}

        /// <summary>
        /// Reads one attachment again from its recorded AttachmentEntry, opening its own read-only
        /// stream on the archive FileName, and fills p_objAttachment's name, content ID and Hidden
        /// flag, size, extension and bytes. The same filter rules as addAttachment apply, taken
        /// from p_oGetParams and checked against the extension of the stored file name. The stream
        /// is closed in the inner finally, and the stop flag ends the call before anything is
        /// opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadAttachment(AttachmentEntry p_objZipFileEntry, ref TORTEZA.SysMessagingItems.Attachment p_objAttachment, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            string procName = "ReadAttachment";
            try
            {
                FileStream objZipFileStream = null;
                #region TryBlock
                try
                {
                    if (m_bStopProcess == true)
                        return;

                    objZipFileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                    m_objAttachProp = new AttachmentProperties();
                    #region TryBlock
                    try
                    {
                        byte[] data = null;
                        m_objAttachProp.StrRawFilePath = p_objZipFileEntry.m_objOffsetEntry.FileName;
                        string strFileName = p_objZipFileEntry.m_strFileName;
                        
                        p_objAttachment.FileName = p_objZipFileEntry.m_strFileName;
                        if (!string.IsNullOrEmpty(p_objZipFileEntry.m_sContentID))
                        {
                            p_objAttachment.ContentID = p_objZipFileEntry.m_sContentID;
                            p_objAttachment.Hidden = true;
                        }
                        m_objAttachProp.LngFileLength = p_objZipFileEntry.m_objOffsetEntry.EndOffset - p_objZipFileEntry.m_objOffsetEntry.StartOffset;

                        try
                        {
                            // Size and extension errors are ignored so the byte read below still
                            // runs.
                            p_objAttachment.FileSize = (int)(p_objZipFileEntry.m_objOffsetEntry.EndOffset - p_objZipFileEntry.m_objOffsetEntry.StartOffset);
                            p_objAttachment.Extension = System.IO.Path.GetExtension(p_objZipFileEntry.m_strFileName);
                        }
                        catch (Exception) { }
                        m_objAttachProp.LngStartOffset = p_objZipFileEntry.m_objOffsetEntry.StartOffset;
                        m_objAttachProp.LngEndOffset = p_objZipFileEntry.m_objOffsetEntry.EndOffset;
                        //Storing Files
                        long nCurrentPos = objZipFileStream.Position;

                        if (p_oGetParams != null && p_oGetParams.AttachFilter != null)
                        {
                            if (p_oGetParams.AttachFilter.ExcludeAll == false && p_oGetParams.AttachFilter.ExcludeSpecific == false) // no option selected
                            {
                                readAttachmentBytes(objZipFileStream, p_objZipFileEntry.m_objOffsetEntry, ref data);
                            }

                            if (p_oGetParams.AttachFilter.ExcludeSpecific == true) // excluded specific extensions
                            {
                                if (p_oGetParams.AttachFilter.ExtToExclude.ToLower().Contains(p_objAttachment.Extension.ToLower()) == false)
                                    readAttachmentBytes(objZipFileStream, p_objZipFileEntry.m_objOffsetEntry, ref data);
                            }
                        }
                        else
                        {
                            readAttachmentBytes(objZipFileStream, p_objZipFileEntry.m_objOffsetEntry, ref data);
                        }
                        // When the filter excludes the attachment, data is still null and AsArray
                        // is set to null.
                        p_objAttachment.AsArray = data;
                        data = null;
                        objZipFileStream.Position = nCurrentPos;
                    }
                    #endregion

                    #region Catch
                    catch (Exception err)
                    {
                        m_objLogFile.LogError(CLASS_NAME, procName, err);
                    }
                    #endregion
                    #region Finally
                    finally
                    {
                        if (objZipFileStream != null)
                            objZipFileStream.Close();

                        objZipFileStream = null;

                        System.GC.Collect();
                    }
                    #endregion
                }
                #endregion
                #region Catch
                catch (Exception err)
                {
                    m_objLogFile.LogError(CLASS_NAME, procName, err);

                }
                #endregion
                #region Finally
                finally
                {
                    objZipFileStream = null;
                }
                #endregion
            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, procName, err);
            }
            finally
            {
            }

            procName = null;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addAttachmentEMLMail(AttachmentObject p_objAttachObject, int p_intCount, string p_strFilePath)
		{
			string procName = "addAttachmentEMLMail";
			procName = null;

        }

		/// <summary>
		/// Opens the archive and reads the 30-byte zip local file header at
		/// p_objZipEntry.StartOffset, taking signature, version, flags, method, time, date, CRC-32,
		/// both sizes and the name and extra-field lengths in ZIP order. It then reads the name as
		/// UTF-8 into FileName, skips the extra field and moves both StartOffset values to the
		/// first data byte; for example a header at 100 with name length 20 and extra length 8
		/// gives 158.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init_ZipLocalHeader(ref ZipEntryOffset p_objZipEntry, ref ZipLocalHeader p_objHeader)
		{
			string procName = "initZipLocalHeader";
			byte[] data = null;
			byte[] filename = null;
			FileStream strFile = null;
			BinaryReader objBinReader = null;

			#region Try Block
			try
			{
				// This preset is overwritten from the file below, so it only stays when reading
				// fails before that point.
				p_objHeader.Signature = 0x04034B50;

				strFile = new FileStream(FileName, FileMode.Open, FileAccess.Read);
				strFile.Position = p_objZipEntry.StartOffset;
				objBinReader = new BinaryReader(strFile);
				data = new byte[30];
				data = objBinReader.ReadBytes(30);
				try
				{
					int i = 0;
					// BitConverter uses the machine's byte order, which matches ZIP's
					// little-endian layout on little-endian hosts.
					p_objHeader.Signature = BitConverter.ToInt32(data, i);
					i += 4;
					p_objHeader.Version = BitConverter.ToInt16(data, i);
					i += sizeof(ushort);
					p_objHeader.GenPurposeFlag = BitConverter.ToInt16(data, i);
					i += sizeof(ushort);
					p_objHeader.CompressionMethod = BitConverter.ToInt16(data, i);
					i += sizeof(ushort);
					p_objHeader.LastModFileTime = BitConverter.ToInt16(data, i);
					i += sizeof(ushort);
					p_objHeader.LastModFileDate = BitConverter.ToInt16(data, i);
					i += sizeof(ushort);
					p_objHeader.Crc = BitConverter.ToInt32(data, i);
					i += 4;
					p_objHeader.CompressedSize = BitConverter.ToInt32(data, i);
					i += 4;
					p_objHeader.UncompressedSize = BitConverter.ToInt32(data, i);
					i += 4;
					p_objHeader.FileNameLength = BitConverter.ToInt16(data, i);
					i += sizeof(ushort);
					p_objHeader.ExtraFieldLength = BitConverter.ToInt16(data, i);
					try
					{
						filename = new byte[p_objHeader.FileNameLength];
						filename = objBinReader.ReadBytes(p_objHeader.FileNameLength);
						p_objZipEntry.FileName = System.Text.Encoding.UTF8.GetString(filename);
					}
					#region Catch
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName, err);
					}
					#endregion
					#region Finallly

					finally
					{
						filename = null;
					}
					#endregion
					float ratio = (float)(p_objHeader.CompressedSize) / (float)(p_objHeader.UncompressedSize);
					if (p_objHeader.ExtraFieldLength > 0)
					{
						// BaseStream is strFile itself, so advancing it here also moves
						// strFile.Position past the extra field.
						objBinReader.BaseStream.Position = objBinReader.BaseStream.Position + p_objHeader.ExtraFieldLength;
					}

					// The header's StartOffset and the entry's StartOffset now both point at the
					// entry's stored data rather than at the header.
					p_objHeader.StartOffset = strFile.Position;
					p_objZipEntry.StartOffset = strFile.Position;
				}
				#region Catch

				catch (Exception err)
				{
					m_objLogFile.LogError(CLASS_NAME, procName, err);

				}
				#endregion

				#region Finally

				finally
				{
					if (strFile != null)
					{
						strFile.Close();
					}
					strFile = null;
					objBinReader = null;
					data = null;
					procName = null;
					filename = null;
				}
				#endregion
			}
			#endregion

			#region catch
			catch (Exception err)
			{
				m_objLogFile.LogError(CLASS_NAME, procName, err);
			}
			#endregion
		}

		/// <summary>
		/// Looks up the folder ID in m_objFolderWiseList, then the mail ID in that folder's
		/// m_objMailList; when both exist ReadMail2 builds the Mail and its m_objMailID is set to
		/// the requested ID. Returns null when the stop flag is set, when either key is missing, or
		/// after a logged exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Mail processMail(GetParams p_objGetParams, MailID p_objMailId)
		{
			string procName = "processMail";
			Mail objMail = null;
			ZipFileObjectEntry objFileEntry = null;
			#region TryBlock
			try
			{
				if (m_bStopProcess == true)
					return null;

				if (m_objFolderWiseList.ContainsKey(p_objMailId.m_objFolderID.m_strFolderID) && m_objFolderWiseList[p_objMailId.m_objFolderID.m_strFolderID].m_objMailList.ContainsKey(p_objMailId.m_strMailID))
				{
					objFileEntry = m_objFolderWiseList[p_objMailId.m_objFolderID.m_strFolderID].m_objMailList[p_objMailId.m_strMailID];
                    objMail = ReadMail2(objFileEntry, p_objGetParams);
					objFileEntry = null;
					// A null result from ReadMail2 makes this assignment throw; the error is
					// logged and null is returned.
					objMail.m_objMailID = p_objMailId;
				}
			}
			#endregion
			#region Catch

			catch (Exception err)
			{
				m_objLogFile.LogError(CLASS_NAME, procName, err);
			}
			#endregion
			#region Finally
			finally
			{
				objFileEntry = null;
			}
			#endregion
			return objMail;
		}

		/// <summary>
		/// Passes null GetParams, so ReadMail2 decides what a missing parameter set means.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public TORTEZA.SysMessagingItems.Mail GetMail(MailID p_objMailID)
		{
			TORTEZA.SysMessagingItems.Mail objMail = processMail(null, p_objMailID);
			return objMail;
		}

        /// <summary>
        /// Same lookup as the overload above, with the caller's GetParams passed on to ReadMail2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TORTEZA.SysMessagingItems.Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
		{
			TORTEZA.SysMessagingItems.Mail objMail = processMail(p_objGetParams, p_objMailId);
			return objMail;
		}

		/// <summary>
		/// Processes each ID in order, raises eMail for each mail found and returns how many were
		/// found; missing IDs and per-ID exceptions are skipped. The stop flag is checked before
		/// the loop and before each ID, so a stop partway returns the count so far, and a null
		/// array is logged with a result of 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetMailList(MailID[] p_objMailId)
		{
			string procName = "GetMailList";
			TORTEZA.SysMessagingItems.Mail objMail = null;
			uint nCount = 0;
			#region TryBlock
			try
			{
				if (m_bStopProcess == true)
					return nCount;

				foreach (MailID objID in p_objMailId)
				{
					try
					{
						if (m_bStopProcess == true)
							break;

						objMail = null;
						objMail = processMail(null, objID);
						if (objMail != null)
						{
							if (eMail != null)
							{
								eMail(objMail);
							}
							nCount++;
						}
					}
					catch (Exception err)
					{
						m_objLogFile.LogError(CLASS_NAME, procName, err);
					}
				}
			}
			#endregion
			#region Catch
			catch (Exception err)
			{
				m_objLogFile.LogError(CLASS_NAME, procName + "[Main method]", err);
			}
			#endregion
			procName = null;
			return nCount;
		}
        #endregion
    }
}
