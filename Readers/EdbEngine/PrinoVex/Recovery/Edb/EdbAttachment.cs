/*
 * Builds attachment records for a mail database reader from per-row column dictionaries, where
 * each key names a column and the first element of its ArrayList holds the value. SetFields and
 * SetFields_2010 fill this object's fields, and their out overloads also fill a new Attachment.
 * SetFields_2013 reads named columns and decodes a binary property blob. Embedded messages are
 * fetched through EdbTable.FindRecord, with the shared m_hshMessageMap as a handoff: a marker
 * value is placed under the record id before the search, and the entry is taken out afterwards.
 * The static GetAttachment methods drive FindRecord, collect the result from m_hshAttachmentMap
 * and then clear m_hshEmbeddedAttachment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TORTEZA.SysMessagingItems;
using EdbEngine;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// This class contains all the functions and properties to extract the attachments information
	/// and does this for all the six attachment objects corresponding six nst_Mode values.
	/// </summary>
	public class EdbAttachment
	{
		#region Variables

		/// <summary>
		/// File name read from S3707, S3704 or S3001, or from fallbacks after the loop for embedded
		/// items; CreateAttachmentFile combines it with the temp2 folder, so it must be set before
		/// export.
		/// </summary>
		public string m_strAttachmentFileName;
		/// <summary>
		/// Record id read from Q3f88 or Q674a. The embedded paths use it as the key into
		/// m_hshEmbeddedAttachment or m_hshAttachmentMap, and the out overloads also parse it as an
		/// integer link id.
		/// </summary>
		internal string m_strAttachmentId;
		public string m_strExtention;
		/// <summary>
		/// Content id from S3712. IsHidden follows it: true when it is non-empty, false when it is
		/// empty.
		/// </summary>
		public string m_strContentId;

		public bool IsHidden;
		public bool AttachmentContactPhoto;
		/// <summary>
		/// Message class read from S1a in the 2010 paths. The embedded lookups pass it by ref to
		/// FindRecord, after replacing a null or empty value with IPM.Note.
		/// </summary>
		public string strType;

		/// <summary>
		/// Embedded message returned by the EdbMessage overload of GetEmbeddedAttachment; it stays
		/// null when the attachment is not embedded or no record came back.
		/// </summary>
		public EdbMessage Message;

		private bool m_IsEmbedded;

		/// <summary>
		/// Raw attachment bytes, filled either by stream extraction in the F3701 case or from the
		/// inline N3701 column. The normal-attachment branches read N3701 only while this is still
		/// null, and CreateAttachmentFile writes these bytes out.
		/// </summary>
		public byte[] m_btAttachmentData;
		/// <summary>
		/// When true, the F3701 case skips stream extraction, so any data can only come from the
		/// N3701 column.
		/// </summary>
		internal bool m_IsPartial;
		/// <summary>
		/// Shared application state. It holds the message, attachment and alternate maps with their
		/// locks, the hex helper, the stop flag and the stream path.
		/// </summary>
		private EdbEngine.ApplicationVariables m_appVariables;

		#endregion Variables

		#region Properties

		/// <summary>
		/// The property and the field behind it are set inside the loops when the attachment-method
		/// column reads "5". SetFields_2010 has no case that sets the flag, so for that method it
		/// must already be true for the embedded branch to run.
		/// </summary>
		public bool IsEmbedded
		{
			get
			{
				return m_IsEmbedded;
			}
			internal set
			{
				m_IsEmbedded = value;
			}
		}

		#endregion Properties

		#region Constructor

		/// <summary>
		/// Constructor which creates the object of this class and initializes its properties.
		/// </summary>
		/// <param name="p_appVariables">information related to the application.</param>
		internal EdbAttachment(EdbEngine.ApplicationVariables p_appVariables)
		{
			// Every flag starts false and the type starts empty. As a result, the embedded lookups
			// fall back to IPM.Note, and F3701 extraction runs unless m_IsPartial is changed
			// before SetFields.
			m_appVariables = p_appVariables;
			m_IsPartial = false;
			IsHidden = false;
			AttachmentContactPhoto = false;
			IsEmbedded = false;

			Message = null;
			strType = "";
		}

		#endregion Constructor

		#region Methods

        /// <summary>
        /// This function Sets the Fields associated with the Attachment Object in an EDB file (.rec = 1-24).
		/// Identified by the nst_Mode value = 6. This function is specific to the Exchange 2003.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary containing the column values as keys grouped as the columns of 1-24 file
        /// and column values as values.</param>
        /// <returns>A boolean value to represent the success or failure of the function.</returns>
		internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal)
		{
			// Stays false unless the method gets through without an uncaught exception. A failure
			// on a single column is logged by the inner catch and does not change the result.
			bool blRetVal = false;
			F3701 objF3701 = null;
			string strLastWrite = "";
			try
			{
				// Each key is handled on its own. Anything that depends on several columns is
				// settled after the loop: the embedded message, the fallback names, the dates from
				// Te06 and the N3701 data. For these, the order in which the dictionary yields its
				// keys does not matter.
				foreach (string key in p_dictColVal.Keys)
				{
					ArrayList alColVal = p_dictColVal[key];
					try
					{
						// Only the first list element is read. A null list or a null first element
						// skips the key, and an empty list makes [0] throw, which the inner catch
						// logs before it moves on to the next key.
						if (alColVal != null && alColVal[0] != null)
						{
							switch (key)
							{
								case ("L3705"):
									// Compares the text form, so both an integer 5 and the string
									// "5" mark the attachment as embedded. Any other value leaves
									// IsEmbedded as it was.
									if (alColVal[0].ToString() == "5")
									{
										IsEmbedded = true;
									}
									break;

								case ("B7fff"):
									try
									{
										string tempString = alColVal[0].ToString();
										if (tempString.ToLower() == "true")
										{
											AttachmentContactPhoto = true;
										}
									}
									catch (Exception ee)
									{
									}
									break;
								case ("S3707"):
									m_strAttachmentFileName = alColVal[0].ToString();
									break;

								case ("Q3f88"):
									m_strAttachmentId = alColVal[0].ToString();
									break;

								case ("S3703"):
									m_strExtention = alColVal[0].ToString();
									break;

								case ("S3712"):
									m_strContentId = alColVal[0].ToString();
									// Example: a content id "img001" sets IsHidden true, and an
									// empty string sets it false. A null value never reaches this
									// point because of the check above.
									if (m_strContentId != null && m_strContentId != "")
									{
										IsHidden = true;
									}
									else
										IsHidden = false;
									break;

								case "F3701":  //If the attachment is not an embedded message
									// A byte-array value becomes uppercase hex with the dashes
									// removed, so bytes 0x0A,0xFF give "0AFF"; other values use
									// ToString. F3701.Init parses that text, and
									// Stm.ExtractAttachment then reads the data from the stream
									// file at strStmPath into btAttachment.
									objF3701 = new F3701();
									if (m_IsPartial == false)
									{
										alColVal = p_dictColVal["F3701"];
										if (alColVal != null && alColVal[0] != null)
										{
											string m_strlocation = "";
											// The value's type name is compared in upper case,
											// which singles out byte[] values from strings already
											// in hex form.
											if (alColVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
												m_strlocation = BitConverter.ToString((byte[])alColVal[0]).Replace("-", "");
											else
												m_strlocation = alColVal[0].ToString();
											//Process Attachment F3701 Column Value to Get the Required Values
											objF3701.Init(m_strlocation, m_appVariables);

											// Extract all the data blocks for the attachment by using the S-Tree - Structure Class
											byte[] btAttachment = null;
											// Stm.m_appVariables is a static member and so is
											// shared by every caller. It is assigned just before
											// the static ExtractAttachment call.
											Stm.m_appVariables = m_appVariables;
											Stm.ExtractAttachment(ref objF3701, out btAttachment, m_appVariables.strStmPath);
											m_btAttachmentData = btAttachment;
										}
									}
									break;

								case ("Te06"):      // This is for embedded message attachments
									// Kept as text and parsed only after the loop, where it
									// becomes the sent and received time of the embedded message.
									strLastWrite = alColVal[0].ToString();
									break;

								default:
									break;
							}
						}
					}
					catch (Exception e1)
					{
						// The per-key catch logs the error and the loop continues, so one bad
						// column does not stop the others from being read.
						EdbEngine.ObjectHolder.m_objLogFile.Error(e1.Message);
						EdbEngine.ObjectHolder.m_objLogFile.Error(e1.StackTrace.ToString());
					}
				}
				// For an embedded attachment, N67b0 holds the id of the embedded message record.
				// That id is looked up in the "Msg" table through the message map.
				if (IsEmbedded == true)
				{
					if (p_dictColVal.ContainsKey("N67b0"))
					{
						ArrayList alTempVal = p_dictColVal["N67b0"];

						if (alTempVal != null)
						{
							if (alTempVal[0] != null)
							{
								string id = alTempVal[0].ToString();
								EdbMessage objMessage;
								GetEmbeddedAttachment(id, "Msg", out objMessage);
								Message = objMessage;

								// Name fallback order is S3707 from the loop, then S3704, then the
								// subject of the embedded message. When a name does exist, it is
								// copied onto the message subject instead.
								if ((m_strAttachmentFileName == null || m_strAttachmentFileName == "") && p_dictColVal.ContainsKey("S3704"))
								{
									alTempVal = p_dictColVal["S3704"];
									if (alTempVal != null)
										if (alTempVal[0] != null)
											m_strAttachmentFileName = alTempVal[0].ToString();
								}

								// Using the message subject when the attachment has no name, otherwise the other way round
								if ((m_strAttachmentFileName == null || m_strAttachmentFileName == "") && Message != null)
									m_strAttachmentFileName = Message.strSubject;
								else if (Message != null)
									Message.strSubject = m_strAttachmentFileName;
								// long.Parse throws when Te06 was absent (leaving an empty string)
								// or was not numeric, and a null Message throws as well; in either
								// case the empty catch leaves both times unset. The number is read
								// as a Windows file time in 100-nanosecond ticks.
								try
								{
									// Setting the message Sent and Received times 
									Message.SentOn = DateTime.FromFileTime(long.Parse(strLastWrite));
									Message.ReceivedTime = DateTime.FromFileTime(long.Parse(strLastWrite));
								}
								catch
								{
								}
								// Only attachments whose embedded message was found are
								// registered. The key is m_strAttachmentId, and the stored value
								// is this EdbAttachment itself.
								if (objMessage != null)
									m_appVariables.m_hshEmbeddedAttachment[m_strAttachmentId] = this;
							}
						}
					}
				}
				else //For Normal Attachments
				{
					// F3701 extraction takes precedence, and the inline N3701 column is used only
					// when no stream data was produced. A byte[] is taken as is; any other value
					// is treated as a hex string.
					if (m_btAttachmentData == null)
					{
						if (p_dictColVal.ContainsKey("N3701"))
						{
							ArrayList alList = p_dictColVal["N3701"];
							if (alList != null && alList[0] != null)
							{
								if (alList[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
									m_btAttachmentData = (byte[])alList[0];
								else
									m_btAttachmentData = m_appVariables.m_objHelper.HexStringToByteArray(alList[0].ToString());
							}
						}
					}
				}
				blRetVal = true;
			}
			catch (Exception ee)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
			}
			return blRetVal;
		}

		/// <summary>
		/// This function Sets the Fields associated with the Attachment Object in an EDB file (.rec = 1-24).
		/// Identified by the nst_Mode value = 6. This function is specific to the Exchange 2003.
		/// And this function creates the attachment object.
		/// </summary>
		/// <param name="p_dictColVal">Dictionary containing the column values as keys grouped as the columns of 1-24 file
		/// and column values as values.</param>
		/// <returns>A boolean value to represent the success or failure of the function.</returns>
		internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal, out Attachment p_attachment)
		{
			bool blRetVal = false;
			F3701 objF3701 = null;
			// The Attachment is created before the try, so callers always receive a non-null
			// object, even when the method returns false.
			p_attachment = new Attachment();
			string strLastWrite = "";
			try
			{
				foreach (string key in p_dictColVal.Keys)
				{
					// The stop flag is checked once per column. When it is raised, the method
					// returns false at once and leaves the attachment partly filled.
					if (m_appVariables.isStopEventRaised)
						return false;
					ArrayList alColVal = p_dictColVal[key];
					try
					{
						if (alColVal != null && alColVal[0] != null)
						{
							switch (key)
							{
								case ("L3705"):
									if (alColVal[0].ToString() == "5")
									{
										// The chained assignment keeps the Attachment flag and
										// this object's IsEmbedded in step.
										p_attachment.IsEmbeded = IsEmbedded = true;
									}
									break;

								case ("B7fff"):
									try
									{
										string tempString = alColVal[0].ToString();
										if (tempString.ToLower() == "true")
										{
											p_attachment.AttachmentContactPhoto = AttachmentContactPhoto = true;
										}
									}
									catch (Exception ee)
									{
									}
									break;
								case ("S3707"):
                                // S3707 and S3704 share this case, so whichever of the two the
                                // dictionary yields last supplies the file name.
                                case ("S3704"):
									p_attachment.FileName = m_strAttachmentFileName = alColVal[0].ToString();
									break;

								case ("Q3f88"):
									m_strAttachmentId = alColVal[0].ToString();
									try
									{
										// A non-numeric id such as "1A" makes int.Parse throw, and
										// AttachmentLinkID keeps its default; m_strAttachmentId
										// still keeps the text.
										p_attachment.AttachmentLinkID = int.Parse(m_strAttachmentId);
									}
									catch
									{
									}
									break;

								case ("S3703"):
									p_attachment.Extension = m_strExtention = alColVal[0].ToString();
									break;

								case ("S3712"):
									p_attachment.ContentID = m_strContentId = alColVal[0].ToString();
									if (m_strContentId != null && m_strContentId != "")
									{
										p_attachment.Hidden = IsHidden = true;
									}
									else
										p_attachment.Hidden = IsHidden = false;
									break;

								case "F3701":  //If the attachment is not an embedded message
									objF3701 = new F3701();
									if (m_IsPartial == false)
									{
										alColVal = p_dictColVal["F3701"];
										if (alColVal != null && alColVal[0] != null)
										{
											string m_strlocation = "";
											if (alColVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
												m_strlocation = BitConverter.ToString((byte[])alColVal[0]).Replace("-", "");
											else
												m_strlocation = alColVal[0].ToString();
											//Process Attachment F3701 Column Value to Get the Required Values
											objF3701.Init(m_strlocation, m_appVariables);

											// Extract all the data blocks for the attachment by using the S-Tree - Structure Class
											byte[] btAttachment = null;
											Stm.m_appVariables = m_appVariables;
											Stm.ExtractAttachment(ref objF3701, out btAttachment, m_appVariables.strStmPath);
                                            // The extracted bytes go into both the Attachment and
                                            // m_btAttachmentData. Setting the field is what later
                                            // makes the N3701 fallback skip.
                                            p_attachment.AsArray = m_btAttachmentData = btAttachment;
										}
									}
									break;

								case ("Te06"):      // This is for embedded message attachments
									strLastWrite = alColVal[0].ToString();
									break;

								default:
									break;
							}
						}
					}
					catch (Exception e1)
					{
						EdbEngine.ObjectHolder.m_objLogFile.Error(e1.Message);
						EdbEngine.ObjectHolder.m_objLogFile.Error(e1.StackTrace.ToString());
					}
				}
				if (IsEmbedded == true)
				{
					if (p_dictColVal.ContainsKey("N67b0"))
					{
						ArrayList alTempVal = p_dictColVal["N67b0"];

						if (alTempVal != null)
						{
							if (alTempVal[0] != null)
							{
								string id = alTempVal[0].ToString();
								// Uses the EmailItemWorker overload, so the embedded item is
								// either taken from the map as stored or wrapped by
								// GetEmailItemWorker.
								EmailItemWorker objMessage;
								GetEmbeddedAttachment(id, "Msg", out objMessage);
								p_attachment.EmbeddedMessage = objMessage;

                                if ((m_strAttachmentFileName == null || m_strAttachmentFileName == "") && p_dictColVal.ContainsKey("S3704"))
                                {
                                    alTempVal = p_dictColVal["S3704"];
                                    if (alTempVal != null)
                                        if (alTempVal[0] != null)
                                            p_attachment.FileName = m_strAttachmentFileName = alTempVal[0].ToString();
                                }
                                // Third fallback for embedded items: S3001 is used when neither
                                // S3707 nor S3704 gave a name.
                                if (string.IsNullOrEmpty(m_strAttachmentFileName) && p_dictColVal.ContainsKey("S3001"))
                                {
                                    alTempVal = p_dictColVal["S3001"];
                                    if (alTempVal != null)
                                        if (alTempVal[0] != null)
                                            p_attachment.FileName = m_strAttachmentFileName = alTempVal[0].ToString();
                                }
                                if (string.IsNullOrEmpty(p_attachment.FileName))
                                    p_attachment.FileName = m_strAttachmentFileName;
                                // Everything below shares one try. If objMessage or its m_oMail is
                                // null, the first access throws, and the subject fallback, the
                                // .eml extension and the times are all skipped together. Example:
                                // with no name and subject "Hi\0", the FileName becomes "Hi ",
                                // because the null is replaced by a space.
                                try
                                {
                                    if (string.IsNullOrEmpty(p_attachment.FileName))
                                        p_attachment.FileName = objMessage.m_oMail.Subject.Replace('\0', ' ');

                                    if (string.IsNullOrEmpty(objMessage.m_oMail.Subject))
                                        objMessage.m_oMail.Subject = m_strAttachmentFileName;
                                    
                                    // An embedded message gets the .eml extension here and
                                    // replaces any S3703 value, but only if none of the statements
                                    // above threw.
                                    p_attachment.Extension = ".eml";
                                    // Setting the message Sent and Received times 
                                    objMessage.m_oMail.SentOn = DateTime.FromFileTime(long.Parse(strLastWrite));
                                    objMessage.m_oMail.ReceivedDateTime = DateTime.FromFileTime(long.Parse(strLastWrite));
                                }
                                catch
                                {
                                }
							}
						}
					}
				}
				else //For Normal Attachments
				{
					// Reached only for normal attachments. When F3701 extraction ran,
					// m_btAttachmentData is already set and the N3701 column is ignored.
					if (m_btAttachmentData == null)
					{
						if (p_dictColVal.ContainsKey("N3701"))
						{
							ArrayList alList = p_dictColVal["N3701"];
							if (alList != null && alList[0] != null)
							{
								if (alList[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
									p_attachment.AsArray = (byte[])alList[0];
								else
									p_attachment.AsArray = m_appVariables.m_objHelper.HexStringToByteArray(alList[0].ToString());
							}
						}
					}

                    // An extension is taken from the name only when the name contains a dot and
                    // the stored extension is empty or lacks a leading dot. Example: name
                    // "report.pdf" with extension "pdf" gives ".pdf"; an extension of ".PDF" is
                    // kept; the name "readme" leaves the extension unchanged.
                    if (!string.IsNullOrEmpty(p_attachment.FileName) && p_attachment.FileName.LastIndexOf('.') != -1)
                    {
                        if (string.IsNullOrEmpty(p_attachment.Extension) || (!string.IsNullOrEmpty(p_attachment.Extension) && !p_attachment.Extension.StartsWith(".")))
                        {
                            string sExt = Path.GetExtension(p_attachment.FileName);
                            if (!string.IsNullOrEmpty(sExt))
                            {
                                p_attachment.Extension = sExt;
                            }
                        }
                    }

                    // Example: a 2048-byte payload with FileSize 0 gives FileSize 2048, and a Type
                    // of 0 becomes 1. A non-zero FileSize is kept.
                    if (p_attachment.FileSize == 0 && p_attachment.AsArray != null)
                    {
                        p_attachment.FileSize = p_attachment.AsArray.Length;

                        if (p_attachment.Type == 0)
                        {
                            p_attachment.Type = 1;
                        }
                    }
                }
                // Only nulls are trimmed, from both ends. "doc.txt\0\0" becomes "doc.txt", but
                // spaces that replaced nulls earlier remain.
                if (p_attachment != null && !string.IsNullOrEmpty(p_attachment.FileName))
                {
                    p_attachment.FileName = p_attachment.FileName.Trim(new char[] { '\0' });
                }

				blRetVal = true;
			}
			catch (Exception ee)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
			}
			return blRetVal;
		}

        /// <summary>
        /// This function Sets the Fields associated with the Attachment Object in an EDB file (.rec = 1-23).
        /// Identified by the nst_Mode value = 6. This function is specific to the Exchange 2010.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary containing the column values as keys grouped as the columns of 1-23 file
        /// and column values as values.</param>
        /// <returns>A boolean value to represent the success or failure of the function.</returns>
        internal bool SetFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, EdbTable p_objTable)
        {
            bool blRetVal = false;
            // Info logging runs on every call, including the name written at the end, which is
            // logged even when the method fails.
            EdbEngine.ObjectHolder.m_objLogFile.Info("In Set attachment fields");
            string strLastWrite = "";
            try
            {
                // This loop has no case for the attachment-method or F3701 columns. The embedded
                // branch therefore depends on IsEmbedded having been set before the call, and data
                // can come only from N3701.
                foreach (string key in p_dictColVal.Keys)
                {
                    ArrayList alColVal = p_dictColVal[key];
                    try
                    {
                        if (alColVal != null && alColVal[0] != null)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Key " + key);
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Value " + alColVal[0]);
                            switch (key)
                            {     
                                case ("B7fff"):
                                    try
                                    {
                                        string tempString = alColVal[0].ToString();
                                        if (tempString.ToLower() == "true")
                                        {
                                            AttachmentContactPhoto = true;
                                        }
                                    }
                                    catch (Exception ee)
                                    {
                                    }
                                    break;

                                // In this layout, S3001 supplies the file name.
                                case ("S3001"):
                                    m_strAttachmentFileName = alColVal[0].ToString();
                                    break;

                                // In this layout, Q674a supplies the id that later keys
                                // m_hshEmbeddedAttachment.
                                case ("Q674a"):
                                    m_strAttachmentId = alColVal[0].ToString();
                                    break;

                                case ("S3703"):
                                    m_strExtention = alColVal[0].ToString();
                                    break;

                                case ("S3712"):
                                    m_strContentId = alColVal[0].ToString();
                                    if (m_strContentId != null && m_strContentId != "")
                                    {
                                        IsHidden = true;
                                    }
                                    else
                                        IsHidden = false;
                                    break;

                                // The message class text is later passed to FindRecord when the
                                // embedded message is looked up; when it is empty, IPM.Note is
                                // used there instead.
                                case ("S1a"):
                                    strType = alColVal[0].ToString();
                                    break;

                                // The last-write text read from T39 is parsed after the loop into
                                // the embedded message's times, in the same way as Te06 in
                                // SetFields.
                                case ("T39"):      // This is for embedded message attachments
                                    strLastWrite = alColVal[0].ToString();
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception e1)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(e1.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(e1.StackTrace.ToString());
                    }
                }
                if (IsEmbedded == true)
                {
                    if (p_dictColVal.ContainsKey("N67b0"))
                    {
                        ArrayList alTempVal = p_dictColVal["N67b0"];

                        if (alTempVal != null)
                        {
                            if (alTempVal[0] != null)
                            {
                                string id = alTempVal[0].ToString();
                                EdbMessage objMessage;
                                // The search uses the table this row came from,
                                // p_objTable.m_strTableName, rather than the fixed "Msg" table
                                // used by SetFields.
                                GetEmbeddedAttachment(id, p_objTable.m_strTableName, out objMessage);
                                Message = objMessage;

                                // Setting the messages subject as attachment name
                                if (Message != null)
                                    Message.strSubject = m_strAttachmentFileName;
                                try
                                {
                                    // Setting the message Sent and Received times 
                                    Message.SentOn = DateTime.FromFileTime(long.Parse(strLastWrite));
                                    Message.ReceivedTime = DateTime.FromFileTime(long.Parse(strLastWrite));
                                }
                                catch
                                {
                                }
                                // As in SetFields, this object is registered under
                                // m_strAttachmentId only when an embedded message was returned.
                                if (objMessage != null)
                                    m_appVariables.m_hshEmbeddedAttachment[m_strAttachmentId] = this;
                            }
                        }
                    }
                }
                else //For Normal Attachments
                {
                    if (m_btAttachmentData == null)
                    {
                        if (p_dictColVal.ContainsKey("N3701"))
                        {
                            ArrayList alList = p_dictColVal["N3701"];
                            if (alList != null && alList[0] != null)
                            {
                                if (alList[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    m_btAttachmentData = (byte[])alList[0];
                                else
                                    m_btAttachmentData = m_appVariables.m_objHelper.HexStringToByteArray(alList[0].ToString());
                            }
                        }
                    }
                }
                blRetVal = true;
            }
            catch (Exception ee)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }
            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment name " + m_strAttachmentFileName);
            return blRetVal;
        }

        /// <summary>
        /// This function Sets the Fields associated with the Attachment Object in an EDB file (.rec = 1-23).
        /// Identified by the nst_Mode value = 6. This function is specific to the Exchange 2010.
        /// And this function creates the attachment object.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary containing the column values as keys grouped as the columns of 1-23 file
        /// and column values as values.</param>
        /// <returns>A boolean value to represent the success or failure of the function.</returns>
        internal bool SetFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, EdbTable p_objTable, out Attachment p_attachment)
        {
            bool blRetVal = false;
            // Created before the try, so the caller always gets an object, even when the method
            // stops early or fails.
            p_attachment = new Attachment();
            EdbEngine.ObjectHolder.m_objLogFile.Info("In Set attachment fields");
            string strLastWrite = "";
            try
            {
                foreach (string key in p_dictColVal.Keys)
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    ArrayList alColVal = p_dictColVal[key];
                    try
                    {
                        if (alColVal != null && alColVal[0] != null)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Key " + key);
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment Value " + alColVal[0]);
                            switch (key)
                            {
                                case ("B7fff"):
                                    try
                                    {
                                        string tempString = alColVal[0].ToString();
                                        if (tempString.ToLower() == "true")
                                        {
                                            p_attachment.AttachmentContactPhoto = AttachmentContactPhoto = true;
                                        }
                                    }
                                    catch (Exception ee)
                                    {
                                    }
                                    break;

                                case ("S3001"):
                                    p_attachment.FileName = m_strAttachmentFileName = alColVal[0].ToString();
                                    break;

                                case ("Q674a"):
                                    m_strAttachmentId = alColVal[0].ToString();
                                    try
                                    {
                                        p_attachment.AttachmentLinkID = int.Parse(m_strAttachmentId);
                                    }
                                    catch
                                    {
                                    }
                                    break;

                                case ("S3703"):
                                    p_attachment.Extension = m_strExtention = alColVal[0].ToString();
                                    break;

                                case ("S3712"):
                                    p_attachment.ContentID = m_strContentId = alColVal[0].ToString();
                                    if (m_strContentId != null && m_strContentId != "")
                                    {
                                        p_attachment.Hidden = IsHidden = true;
                                    }
                                    else
                                        p_attachment.Hidden = IsHidden = false;
                                    break;

                                case ("S1a"):
                                    strType = alColVal[0].ToString();
                                    break;

                                case ("T39"):      // This is for embedded message attachments
                                    strLastWrite = alColVal[0].ToString();
                                    break;

                                // Le08 gives the stored size. A non-numeric value makes
                                // Convert.ToInt32 throw, and the size stays 0, so the
                                // payload-length fallback below applies.
                                case ("Le08"):
                                    try
                                    {
                                        if (alColVal[0] != null)
                                        {
                                            p_attachment.FileSize = Convert.ToInt32(alColVal[0].ToString());
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception e1)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(e1.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(e1.StackTrace.ToString());
                    }
                }
                if (IsEmbedded == true)
                {
                    if (p_dictColVal.ContainsKey("N67b0"))
                    {
                        ArrayList alTempVal = p_dictColVal["N67b0"];

                        if (alTempVal != null)
                        {
                            if (alTempVal[0] != null)
                            {
                                string id = alTempVal[0].ToString();
                                EmailItemWorker objMessage;
                                GetEmbeddedAttachment(id, p_objTable.m_strTableName, out objMessage);

                                // Since this loop has no attachment-method case, the Attachment is
                                // marked embedded here, and only when an N67b0 id exists.
                                p_attachment.IsEmbeded = true;
                                p_attachment.EmbeddedMessage = objMessage;

                                // An embedded message without a size of its own takes the Le08
                                // size read in the loop; a message that already has a size keeps
                                // it.
                                if (objMessage != null && objMessage.m_oMail != null && objMessage.m_oMail.Size == 0)
                                {
                                    objMessage.m_oMail.Size = p_attachment.FileSize;
                                }
                                // The name is reset from the field. The field holds the same S3001
                                // value set in the loop, or null when S3001 was absent, in which
                                // case the subject fallback below applies.
                                p_attachment.FileName = m_strAttachmentFileName;
                                try
                                {
                                    if (string.IsNullOrEmpty(p_attachment.FileName))
                                        p_attachment.FileName = objMessage.m_oMail.Subject.Replace('\0', ' ');

                                    if (string.IsNullOrEmpty(objMessage.m_oMail.Subject))
                                        objMessage.m_oMail.Subject = m_strAttachmentFileName;
                                    // Setting the message Sent and Received times 
                                    objMessage.m_oMail.SentOn = DateTime.FromFileTime(long.Parse(strLastWrite));
                                    objMessage.m_oMail.ReceivedDateTime = DateTime.FromFileTime(long.Parse(strLastWrite));
                                }
                                catch
                                {
                                }
								// The Attachment is stored in the shared attachment map under
								// m_strAttachmentId, inside the map's lock; GetAttachment later
								// reads this map by id. It is stored even when no message came
								// back, with EmbeddedMessage null.
								lock (m_appVariables.lock_hshAttachmentMap)
								{
									m_appVariables.m_hshAttachmentMap[m_strAttachmentId] = p_attachment;
								}
                            }
                        }
                    }
                }
                else //For Normal Attachments
                {
                    if (m_btAttachmentData == null)
                    {
                        if (p_dictColVal.ContainsKey("N3701"))
                        {
                            ArrayList alList = p_dictColVal["N3701"];
                            // When N3701 is present but empty, O3701 is tried instead. When N3701
                            // is missing entirely, neither column is read.
                            if (alList == null || alList[0] == null)
                            {
                                if (p_dictColVal.ContainsKey("O3701"))
                                {
                                    alList = p_dictColVal["O3701"];
                                }
                            }
                            if (alList != null && alList[0] != null)
                            {
                                if (alList[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    p_attachment.AsArray = (byte[])alList[0];
                                else
                                    p_attachment.AsArray = m_appVariables.m_objHelper.HexStringToByteArray(alList[0].ToString());
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(p_attachment.FileName) && p_attachment.FileName.LastIndexOf('.') != -1)
                    {
                        if (string.IsNullOrEmpty(p_attachment.Extension) || (!string.IsNullOrEmpty(p_attachment.Extension) && !p_attachment.Extension.StartsWith(".")))
                        {
                            string sExt = Path.GetExtension(p_attachment.FileName);
                            if (!string.IsNullOrEmpty(sExt))
                            {
                                p_attachment.Extension = sExt;
                            }
                        }
                    }

                    // FileSize may already hold the Le08 value; in that case the payload length is
                    // not used.
                    if (p_attachment.FileSize == 0 && p_attachment.AsArray != null)
                    {
                        p_attachment.FileSize = p_attachment.AsArray.Length;

                        if (p_attachment.Type == 0)
                        {
                            p_attachment.Type = 1;
                        }
                    }
                }
                if (p_attachment != null && !string.IsNullOrEmpty(p_attachment.FileName))
                {
                    p_attachment.FileName = p_attachment.FileName.Trim(new char[] { '\0' });
                }
                blRetVal = true;
            }
            catch (Exception ee)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }
            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment name " + m_strAttachmentFileName);
            return blRetVal;
        }

        /// <summary>
        /// This function Sets the Fields associated with the Attachment Object in an EDB file (.rec = 2}).
        /// Identified by the nst_Mode value = 6. This function is specific to the Exchange 2013.
        /// And this function creates the attachment object.
        /// </summary>
        /// <param name="p_dictColVal">Dictionary containing the column values as keys grouped as the columns of 2} file
        /// and column values as values.</param>
        /// <returns>A boolean value to represent the success or failure of the function.</returns>
        internal bool SetFields_2013(
            ref Dictionary<string, ArrayList> p_dictColVal, 
            string p_strMailboxID, 
            out Attachment p_attachment
            )
        {
            bool blRetVal = false;
            p_attachment = new Attachment();

            try
            {
                // Rows in this layout are keyed by column names. The SubobjectsBlob case copies
                // m_strAttachmentFileName, so the name it sees depends on whether Name was yielded
                // earlier. Either order ends with the Name value, because Name sets the file name
                // whenever it is read.
                foreach (string key in p_dictColVal.Keys)
                {
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    ArrayList alColVal = p_dictColVal[key];
                    try
                    {
                        if (alColVal != null && alColVal[0] != null)
                        {
                            switch (key)
                            {
                                // A byte[] is used directly, and the break inside the if keeps the
                                // hex conversion below from overwriting it; any other value is
                                // parsed as hex text.
                                case ("Content"):
                                    if (alColVal[0] == null)
                                        break;

                                    if (alColVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        p_attachment.AsArray = (byte[])alColVal[0];
                                        break;
                                    }

                                    p_attachment.AsArray = m_appVariables.m_objHelper.HexStringToByteArray(alColVal[0].ToString());
                                    break;

                                // Example: "5" marks the attachment embedded and sets Type to 5;
                                // "6" sets IsOLEObject and Type to 6; "1" only sets Type to 1.
                                // Text that is not a number leaves Type unchanged.
                                case ("AttachmentMethod"):
                                    if (alColVal[0] != null && alColVal[0].ToString() == "5")
                                    {
                                        IsEmbedded = true;
                                        p_attachment.IsEmbeded = true;
                                    }

                                    if (alColVal[0] != null && alColVal[0].ToString() == "6")
                                    {
                                        p_attachment.IsOLEObject = true;
                                    }

                                    if (alColVal[0] != null && !string.IsNullOrEmpty(alColVal[0].ToString()))
                                    {
                                        try
                                        {
                                            p_attachment.Type = Convert.ToInt32(alColVal[0].ToString());
                                        }
                                        catch (Exception ee)
                                        {
                                        }
                                    }
                                    break;

                                case ("Size"):
                                    // Convert.ToInt32 throws on a non-numeric value. The per-key
                                    // catch logs it, and the size stays 0.
                                    p_attachment.FileSize = Convert.ToInt32(alColVal[0].ToString());
                                    break;

                                case ("RenderingPosition"):
                                    p_attachment.Position = Convert.ToInt32(alColVal[0].ToString());
                                    break;

                                case ("Name"):   
                                    // Nulls are stripped only from the Attachment copy, and
                                    // m_strAttachmentFileName keeps them. Because SubobjectsBlob
                                    // can copy the field back, the name is trimmed again after the
                                    // loop.
                                    p_attachment.FileName = m_strAttachmentFileName = alColVal[0].ToString();
                                    if (!string.IsNullOrEmpty(p_attachment.FileName))
                                        p_attachment.FileName = p_attachment.FileName.Trim(new Char[]{'\0'});
                                    break;

                                case ("ContentId"):
                                    // The ContentId column's value is stored in Extension and
                                    // m_strExtention. The Attachment's ContentID and Hidden flag
                                    // are set from the property blob instead.
                                    p_attachment.Extension = m_strExtention = alColVal[0].ToString();
                                    break;

                                case ("PropertyBlob"):
                                    // The ToString of a byte[] is its type name, so this
                                    // comparison picks out byte arrays; any other value is treated
                                    // as hex text before it goes to SetProperties_2013.
                                    byte[] btTemp = null;
                                    if (alColVal[0] != null)
                                    {
                                        if (alColVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btTemp = (byte[])alColVal[0];
                                        }
                                        else
                                        {
                                            btTemp = m_appVariables.m_objHelper.HexStringToByteArray(alColVal[0].ToString());
                                        }
                                    }
                                    if (btTemp != null)
                                    {
                                        SetProperties_2013(btTemp, p_strMailboxID, p_attachment);
                                    }
                                    break;

                                case ("SubobjectsBlob"):
                                    // The blob is turned into hex text because
                                    // GetAttachmentIds_2013 searches that text and converts it
                                    // back to bytes itself.
                                    ArrayList alTempValue = null;
                                    string[] saAttachmentIDs = null;
                                    try
                                    {
                                        alTempValue = p_dictColVal["SubobjectsBlob"];
                                        if (alTempValue[0] != null)
                                        {
                                            string strSubObjectsData = string.Empty;
                                            if (alTempValue[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                strSubObjectsData = BitConverter.ToString((byte[])alTempValue[0]).Replace("-", "");
                                            }
                                            else
                                            {
                                                strSubObjectsData = alTempValue[0].ToString();
                                            }
                                            saAttachmentIDs = null;

                                            if (!string.IsNullOrEmpty(strSubObjectsData))
                                            {
                                                GetAttachmentIds_2013(strSubObjectsData, out saAttachmentIDs, m_appVariables);
                                            }
                                            if (saAttachmentIDs != null)
                                            {
                                                // Each id is fetched from the table named
                                                // "Attachment_" plus the mailbox id, so mailbox "7"
                                                // gives "Attachment_7". Every pass overwrites
                                                // EmbeddedMessage, so with several ids the last
                                                // fetch remains, and IsEmbeded is set even when that
                                                // fetch returned null.
                                                for (int iCnt = 0; iCnt < saAttachmentIDs.Length; iCnt++)
                                                {
                                                    EmailItemWorker emailWorkerParam;
                                                    GetEmbeddedAttachment_2013(saAttachmentIDs[iCnt], p_strMailboxID, "Attachment_" + p_strMailboxID, out emailWorkerParam);

                                                    p_attachment.IsEmbeded = true;

                                                    p_attachment.EmbeddedMessage = emailWorkerParam;

                                                    if (emailWorkerParam != null && emailWorkerParam.m_oMail != null && emailWorkerParam.m_oMail.Size == 0)
                                                    {
                                                        emailWorkerParam.m_oMail.Size = p_attachment.FileSize;
                                                    }

                                                    p_attachment.FileName = m_strAttachmentFileName;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ee)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
                                    }
                                    finally
                                    {
                                        alTempValue = null;
                                        saAttachmentIDs = null;
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace.ToString());
                    }
                }

                if (p_attachment != null && !string.IsNullOrEmpty(p_attachment.FileName))
                {
                    p_attachment.FileName = p_attachment.FileName.Trim(new char[] { '\0' });
                }
                blRetVal = true;
            }
            catch (Exception ee)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }
            return blRetVal;
        }

        /// <summary>
        /// This function Sets the Fields associated with the Attachment's PropertyBlob in an EDB file (Folder 2q).
        /// Identified by the nst_Mode value = 6. This function is specific to the Exchange 2013.
        /// </summary>
        /// <param name="p_btData">Property blob of the attachment.</param>
        /// <param name="p_strMailboxId">Id of the mailbox the attachment belongs to.</param>
        /// <param name="p_attachment">Attachment object to fill.</param>
        internal bool SetProperties_2013(
            byte[] p_btData,
            string p_strMailboxId,
            Attachment p_attachment
            )
        {
            bool blRetVal = false;
            // The reader covers the whole blob, and the offsets stored in each entry are positions
            // within this same array.
            MemoryStream msTemp = new MemoryStream(p_btData);
            BinaryReader bnrTemp = new BinaryReader(msTemp);
            ushort stCount = 0;
            uint dataOffset = 0;
            ushort propType = 0;
            ushort propId = 0;
            ulong intDate = 0;
            uint propertyValue = 0;
            DateTime dtRetVal = DateTime.Now;
            string strTemp = "";
            ushort uintIndex = 0;

            try
            {
                // Nothing is read unless the mailbox id is found in hshMailbox, because that
                // mailbox's extended property mapping is used to translate the ids.
                EdbMailbox objMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (objMailbox != null)
                {
                    // Layout as read here: 6 bytes are skipped, then comes a 16-bit entry count,
                    // then 8-byte entries, each holding a 16-bit type, a 16-bit id and a 32-bit
                    // field.
                    msTemp.Position += 6;
                    stCount = bnrTemp.ReadUInt16();
                    // The loop stops when the count runs out or fewer than 8 bytes remain.
                    // Example: a count of 3 in a 30-byte blob reads the entries at bytes 8 and 16;
                    // at byte 24 only 6 bytes remain, so the third entry is never read.
                    while (stCount > 0 && (bnrTemp.BaseStream.Length - bnrTemp.BaseStream.Position >= 8))
                    {
                        try
                        {
                            propType = bnrTemp.ReadUInt16();
                            propId = bnrTemp.ReadUInt16();
                            dataOffset = bnrTemp.ReadUInt32();

                            // For these two types the 32-bit field is the value itself. For the
                            // types handled below, it is an offset into the blob.
                            if (propType == 6168 || propType == 2056)
                            {
                                propertyValue = dataOffset;
                            }
                            else if (propType == 14392)
                            {
                                DateTime date;
                                // The entry position is saved, the 64-bit value is read one byte
                                // past the offset, and then the position is restored, so the next
                                // entry is read from where the entry table left off.
                                uintIndex = (ushort)bnrTemp.BaseStream.Position;
                                dtRetVal = DateTime.Now;

                                bnrTemp.BaseStream.Position = dataOffset + 1;
                                intDate = bnrTemp.ReadUInt64();
                                try
                                {
                                    if (bnrTemp.BaseStream.Length - bnrTemp.BaseStream.Position >= 8)
                                        date = DateTime.FromFileTime((long)intDate);
                                }
                                catch (Exception ee)
                                {

                                }
                                bnrTemp.BaseStream.Position = uintIndex;
                            }
                            else if (propType == 51400)
                            {
                                // String-like values are decoded by the helper at the given offset
                                // into strTemp. Two of these types use the UTF-8 code page.
                                m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, dataOffset, out strTemp);
                            }
                            else if (propType == 18504)
                            {
                                m_appVariables.m_objHelper.ReadRecord(p_btData, dataOffset, Encoding.UTF8.CodePage, out strTemp);
                            }
                            else if (propType == 20560)
                            {
                                m_appVariables.m_objHelper.ReadRecord(p_btData, dataOffset, Encoding.UTF8.CodePage, out strTemp);
                            }
                            else if (propType == 12336)
                            {
                                // Uses the same save, jump to offset + 1, read and restore pattern
                                // for an 8-byte double. It also resets propertyValue to 0, so the
                                // id switch below sees 0 for this entry.
                                uintIndex = (ushort)bnrTemp.BaseStream.Position;
                                propertyValue = 0;
                                bnrTemp.BaseStream.Position = dataOffset + 1;
                                double extractRool = bnrTemp.ReadDouble();
                                bnrTemp.BaseStream.Position = uintIndex;
                            }
                            // When the mailbox maps this id, written as decimal text, to another
                            // number, the mapped value replaces propId before the switch. A
                            // non-numeric mapping makes Convert.ToUInt16 throw, and the id is left
                            // as read.
                            if (objMailbox.m_extendedPropertyNameMapping != null && objMailbox.m_extendedPropertyNameMapping.ContainsKey(propId.ToString()))
                            {
                                try
                                {
                                    string strVal = objMailbox.m_extendedPropertyNameMapping[propId.ToString()] as string;
                                    if (!string.IsNullOrEmpty(strVal))
                                    {
                                        propId = Convert.ToUInt16(strVal);
                                    }
                                    
                                }
                                catch (Exception ee)
                                {
                                }
                            }

                            // strTemp and propertyValue are not cleared between entries, so each
                            // case uses the latest value read by this entry or an earlier one. A
                            // non-empty string sets the content id and marks the attachment
                            // hidden; the other handled id marks it hidden when the value is 1.
                            switch (propId)
                            {
                                case 14098:
                                    if (!string.IsNullOrEmpty(strTemp))
                                    {
                                        p_attachment.ContentID = strTemp;
                                        p_attachment.Hidden = true;
                                    }

                                    break;
                                case 12286:
                                    break;
                                case 32766:
                                    if (propertyValue == 1)
                                    {
                                        p_attachment.Hidden = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // The count goes down only when an entry is processed without an
                            // exception. After a caught exception, the loop reads the next 8 bytes
                            // with the same count.
                            stCount--;
                        }
                        catch (Exception ee)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }

            return blRetVal;
        }
		#region Embedded

		/// <summary>
		/// Will fetch the embedded message email as Message object embedded in an attachment object.
		/// </summary>
		/// <param name="p_strId">long variable to store the ndx_ID of the email to be retrived.</param>
		/// <param name="p_strAttachmentTable">string variable that contains the table name of the file of the email to be retrived</param>
		/// <param name="p_objMsg">out variable of type Message organizing the retrived values</param>
		/// <returns>boolean value representing success or failure</returns>
		private bool GetEmbeddedAttachment(string p_strId, string p_strAttachmentTable, out EdbMessage p_objMsg)
		{
			bool b = false;
			p_objMsg = null;
			try
			{
                if (m_appVariables.isStopEventRaised)
                    return false;
                
                // The message map acts as a handoff. The id is first entered with the
                // RECOVER_AS_EDB_MESSAGE_OBJ marker, FindRecord runs, and afterwards whatever the
                // map holds under the id is cast and removed. If the id is already present, the
                // stored entry is taken directly.
                if (!m_appVariables.m_hshMessageMap.Contains(p_strId))
				{
					MsgParam mpFindRec = new MsgParam();
					mpFindRec.boolIsPartial = false;
					try
					{
						lock (m_appVariables.lock_hshMessageMap)
						{
							m_appVariables.m_hshMessageMap.Add(p_strId, enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ);
						}
						EdbEngine.ObjectHolder.m_objLogFile.Info("Find Record for Embedded Attachments");
						// When no S1a value was read, the message class defaults to IPM.Note.
						// strType is passed by ref, so FindRecord can change it for later calls on
						// this object.
						if (strType == null || strType == "")
							strType = "IPM.Note";
						b = EdbTable.FindRecord(p_strAttachmentTable, p_strId, ref mpFindRec, ref strType, m_appVariables);
						lock (m_appVariables.lock_hshMessageMap)
						{
							// When the entry under the id is not an EdbMessage, the cast throws
							// inside the lock. The empty catch then leaves p_objMsg null, and b
							// keeps the value FindRecord returned.
							if (b == true && m_appVariables.m_hshMessageMap.Contains(p_strId))
							{
								p_objMsg = (EdbMessage)m_appVariables.m_hshMessageMap[p_strId];
								m_appVariables.m_hshMessageMap.Remove(p_strId);
								b = true;
							}
						}
					}
					catch (Exception ee)
					{
					}
				}
				else
				{

					// The stored entry is cast before it is removed. If it is not an EdbMessage,
					// such as the marker, the cast throws before the removal, and the outer catch
					// logs it and returns false.
					lock (m_appVariables.lock_hshMessageMap)
					{
						p_objMsg = (EdbMessage)m_appVariables.m_hshMessageMap[p_strId];
						m_appVariables.m_hshMessageMap.Remove(p_strId);
					}

					b = true;
				}
			}
			catch (Exception ex)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
			}
			return b;
		}

        /// <summary>
        /// Will fetch the embedded message email as Message object embedded in an attachment object.
        /// </summary>
        /// <param name="p_strId">long variable to store the ndx_ID of the email to be retrived.</param>
        /// <param name="p_strAttachmentTable">string variable that contains the table name of the file of the email to be retrived</param>
        /// <param name="p_objMsg">out variable of type Message organizing the retrived values</param>
        /// <returns>boolean value representing success or failure</returns>
        internal bool GetEmbeddedAttachment_2013(string p_strId, string p_mailBoxId, string p_strAttachmentTable, out EmailItemWorker p_emailItemWorker)
        {
            bool blRetVal = false;

            p_emailItemWorker = null;
            try
            {
                // Keys join the record id and the mailbox id, so "2F" and "3" give "2F3". The
                // type-name test separates a finished entry from the marker: any value whose type
                // is not the marker's enum type counts as already recovered.
                if (m_appVariables.m_hshMessageMap.Contains(p_strId + p_mailBoxId) && m_appVariables.m_hshMessageMap[p_strId + p_mailBoxId].GetType().ToString() != enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ.GetType().ToString())
                {
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        // A stored EmailItemWorker is taken and its entry removed. Any other
                        // object is handled by GetEmailItemWorker, which reads m_hshAlternateMap
                        // under the same key and leaves this map's entry in place.
                        p_emailItemWorker = m_appVariables.m_hshMessageMap[p_strId + p_mailBoxId] as EmailItemWorker;
                        if (p_emailItemWorker != null)
                        {
                            m_appVariables.m_hshMessageMap.Remove(p_strId + p_mailBoxId);
                        }
                        else
                        {
                            p_emailItemWorker = GetEmailItemWorker(p_strId + p_mailBoxId);
                        }
                    }
                    blRetVal = true;
                }
                else
                {
					MsgParam mpFindRec = new MsgParam();
                    mpFindRec.boolIsPartial = false;
                    try
                    {
                        lock(m_appVariables.lock_hshMessageMap)
                        {
                            // Indexer assignment overwrites a marker that is already present, so
                            // it does not throw on a repeated id the way Add would.
                            m_appVariables.m_hshMessageMap[p_strId + p_mailBoxId]= enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }
                        if (strType == null || strType == "")
                            strType = "IPM.Note";

                        // FindRecord receives the plain record id, while the result is collected
                        // under the combined key.
                        blRetVal = EdbTable.FindRecord(p_strAttachmentTable, p_strId, ref mpFindRec, ref strType, m_appVariables);
                        lock(m_appVariables.lock_hshMessageMap)
                        {
                            if(blRetVal == true && m_appVariables.m_hshMessageMap.Contains(p_strId + p_mailBoxId))
                            {
                                p_emailItemWorker = m_appVariables.m_hshMessageMap[p_strId + p_mailBoxId] as EmailItemWorker;
                                if (p_emailItemWorker != null)
                                {
                                    m_appVariables.m_hshMessageMap.Remove(p_strId + p_mailBoxId);
                                }
                                else
                                    p_emailItemWorker = GetEmailItemWorker(p_strId + p_mailBoxId);

                                blRetVal = true;
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                    }
                }
            }
            catch (Exception ee)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }
            return blRetVal;
        }

        internal EmailItemWorker GetEmailItemWorker(string p_strMessageIndex)
        {
            // Every cast reads the same entry and gives null when the type does not match. The
            // branches below are tested in the order calendar, journal, task, contact, note, and
            // only the first match is copied.
            EmailItemWorker objMessage = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EmailItemWorker;
            EdbCalendar objCalendar = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbCalendar;
            EdbJounal objJournal = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbJounal;
            EdbTask objTask = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbTask;
            EdbContact objContact = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbContact;
            EdbNote objNote = m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbNote;
            if (objMessage == null)
            {
                // When the entry is not an EmailItemWorker, a new worker is created, and the
                // non-mail item, if any, is attached to it together with its message and
                // attachment offsets.
                objMessage = new EmailItemWorker(m_appVariables);
            }

            if (objCalendar != null)
            {
                objMessage.m_embededMsgOtherThanMail = objCalendar.m_oCalendar;

                objMessage.m_edbMessageOffset = objCalendar.m_edbMessageOffset;
                objMessage.m_attachOffsetList = objCalendar.m_attachOffsetList;
            }
            else if (objJournal != null)
            {
                objMessage.m_embededMsgOtherThanMail = objJournal.m_oJournal;

                objMessage.m_edbMessageOffset = objJournal.m_edbMessageOffset;
                objMessage.m_attachOffsetList = objJournal.m_attachOffsetList;
            }
            else if (objTask != null)
            {
                objMessage.m_embededMsgOtherThanMail = objTask.m_oTaskItem;

                objMessage.m_edbMessageOffset = objTask.m_edbMessageOffset;
                objMessage.m_attachOffsetList = objTask.m_attachOffsetList;
            }
            else if (objContact != null)
            {
                // A contact entry carries either a contact or a distribution list; the contact is
                // used when it is present.
                if (objContact.m_oContact != null)
                {
                    objMessage.m_embededMsgOtherThanMail = objContact.m_oContact;
                }
                else
                {
                    objMessage.m_embededMsgOtherThanMail = objContact.m_oDistList;
                }
                objMessage.m_edbMessageOffset = objContact.m_edbMessageOffset;
                objMessage.m_attachOffsetList = objContact.m_attachOffsetList;
            }
            else if(objNote != null)
            {
                objMessage.m_embededMsgOtherThanMail = objNote.m_oNoteItem;

                objMessage.m_edbMessageOffset = objNote.m_edbMessageOffset;
                objMessage.m_attachOffsetList = objNote.m_attachOffsetList;
            }

            // The alternate entry is removed after use, so each item is consumed only once.
            if (m_appVariables.m_hshAlternateMap.ContainsKey(p_strMessageIndex))
            {
                m_appVariables.m_hshAlternateMap.Remove(p_strMessageIndex);
            }
            return objMessage;
        }

        /// <summary>
        /// Will fetch the embedded message email as Message object embedded in an attachment object.
        /// </summary>
        /// <param name="p_strId">long variable to store the ndx_ID of the email to be retrived.</param>
        /// <param name="p_strAttachmentTable">string variable that contains the table name of the file of the email to be retrived</param>
        /// <param name="p_objMsg">out variable of type Message organizing the retrived values</param>
        /// <returns>boolean value representing success or failure</returns>
        internal bool GetEmbeddedAttachment(string p_strId, string p_strAttachmentTable, out EmailItemWorker p_emailItemWorker)
        {
            bool blRetVal = false;

            p_emailItemWorker = null;
            try
            {
                // Same handoff as the mailbox-keyed variant, but keyed by the plain record id. A
                // finished entry of any type other than the marker's enum is taken without a new
                // search.
                if (m_appVariables.m_hshMessageMap.Contains(p_strId) && m_appVariables.m_hshMessageMap[p_strId].GetType().ToString() != enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ.GetType().ToString())
                {
                    lock (m_appVariables.lock_hshMessageMap)
                    {
                        p_emailItemWorker = m_appVariables.m_hshMessageMap[p_strId] as EmailItemWorker;
                        if (p_emailItemWorker != null)
                        {
                            m_appVariables.m_hshMessageMap.Remove(p_strId);
                        }
                        else
                        {
                            
                                p_emailItemWorker = GetEmailItemWorker(p_strId);
                        }
                    }
                    blRetVal = true;
                }
                else
                {
                    MsgParam mpFindRec = new MsgParam();
                    mpFindRec.boolIsPartial = false;
                    try
                    {
                        lock(m_appVariables.lock_hshMessageMap)
                        {
                            // The marker is set before the search, so the entry can be checked
                            // once FindRecord returns.
                            m_appVariables.m_hshMessageMap[p_strId]= enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                        }
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Find Record for Embedded Attachments");
                        if (strType == null || strType == "")
                            strType = "IPM.Note";
                        blRetVal = EdbTable.FindRecord(p_strAttachmentTable, p_strId, ref mpFindRec, ref strType, m_appVariables);
                        lock(m_appVariables.lock_hshMessageMap)
                        {
                            // A successful search whose entry is still present yields either the
                            // stored EmailItemWorker or one built from the alternate map. In the
                            // second case the message-map entry stays in place.
                            if(blRetVal == true && m_appVariables.m_hshMessageMap.Contains(p_strId))
                            {
                                p_emailItemWorker = m_appVariables.m_hshMessageMap[p_strId] as EmailItemWorker;
                                if (p_emailItemWorker != null)
                                {
                                    m_appVariables.m_hshMessageMap.Remove(p_strId);
                                }
                                else
                                {

                                        p_emailItemWorker = GetEmailItemWorker(p_strId);
                                }
                                blRetVal = true;
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                    }
                }
            }
            catch (Exception ee)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }
            return blRetVal;
        }
		#endregion Embedded

		#region Static

		/// <summary>
		/// This function extracts the attachment that is not the embedded message from the EDB file.
		/// The search is done using the ID of the attachment message.
		/// </summary>
		/// <param name="p_strAttachmentId">Id of the attachment</param>
		/// <param name="p_objAttachment">out parameter Message Object of the attachment</param>
		/// <param name="p_objAppvar">Project wide variable information</param>
		/// <returns>bool value representing the success or failure of the function.</returns>
        internal static bool GetAttachment_2013(
            string p_strAttachmentId,
            string p_mailBoxId,
            bool p_blIsPartial, 
            string p_strAttachmentTable, 
            out Attachment p_Attachment, 
            ApplicationVariables m_appVariables
            )
        {
            bool blRetVal = false;
            p_Attachment = null;
            string strType = null;
            try
            {   
                // A search runs only when the combined key (attachment id plus mailbox id) is not
                // yet in the attachment map. If it is already there, nothing is taken, and the
                // method returns false with p_Attachment null.
                if (!m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId + p_mailBoxId))
                {
                    MsgParam mptemp = new MsgParam();
                    mptemp.boolIsPartial = p_blIsPartial;
                    try
                    {
                        // strType is null here and passed by ref. The search uses the plain
                        // attachment id, while the result is expected under the combined key.
                        blRetVal = EdbTable.FindRecord(p_strAttachmentTable, p_strAttachmentId, ref mptemp, ref strType, m_appVariables);

                        if (blRetVal && m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId + p_mailBoxId))
						{
							lock (m_appVariables.lock_hshAttachmentMap)
							{
								p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId + p_mailBoxId];
								m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId + p_mailBoxId);
							}
                            blRetVal = true;
                        }
                    }
                    catch (Exception ee)
                    { 
                    }

                    // The payload length replaces any stored size, for example 512 bytes gives
                    // FileSize 512. An attachment without a payload keeps its own size.
                    if (p_Attachment != null)
                    {
                        if (p_Attachment.AsArray != null)
                            p_Attachment.FileSize = p_Attachment.AsArray.Length;
                    }
                }
            }
            catch (Exception ee)
            {
                blRetVal = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }
            finally
            {
                // The embedded-attachment map is cleared on every exit, so entries registered
                // during this search do not carry over to the next lookup.
                if (m_appVariables.m_hshEmbeddedAttachment.Count > 0)
                {
                    m_appVariables.m_hshEmbeddedAttachment.Clear();
                }
            }

            return blRetVal;
        }

		/// <summary>
		/// This function extracts the attachment that is not the embedded message from the EDB file.
		/// The search is done using the ID of the attachment message.
		/// </summary>
		/// <param name="p_strAttachmentId">Id of the attachment</param>
		/// <param name="p_objAttachment">out parameter Message Object of the attachment</param>
		/// <param name="p_objAppvar">Project wide variable information</param>
		/// <returns>bool value representing the success or failure of the function.</returns>
        internal static bool GetAttachment(
            string p_strAttachmentId, 
            bool p_blIsPartial, 
            string p_strAttachmentTable, 
            out Attachment p_Attachment, 
            ApplicationVariables m_appVariables
            )
        {
            bool blRetVal = false;
            p_Attachment = null;
            string strType = null;
            try
            {   
                if (!m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                {
                    MsgParam mptemp = new MsgParam();
                    mptemp.boolIsPartial = p_blIsPartial;
                    try
                    {
                        // With these two page sizes, the caller's table name is searched.
                        // Otherwise the first of the fixed tables "1-23", "1-24" and "1-78271C"
                        // found in m_hshTabNameMap is used, and if none is found blRetVal stays
                        // false.
                        if (m_appVariables.m_intPageSize == 16384 || m_appVariables.m_intPageSize == 32768)
                        {
                            blRetVal = EdbTable.FindRecord(p_strAttachmentTable, p_strAttachmentId, ref mptemp, ref strType, m_appVariables);
                        }
                        else
                        {
                            if (m_appVariables.m_hshTabNameMap.Contains("1-23"))
                            {
                                blRetVal = EdbTable.FindRecord("1-23", p_strAttachmentId, ref mptemp, ref strType, m_appVariables);
                            }
                            else if (m_appVariables.m_hshTabNameMap.Contains("1-24"))
                            {
                                blRetVal = EdbTable.FindRecord("1-24", p_strAttachmentId, ref mptemp, ref strType, m_appVariables);
                            }
                            else if (m_appVariables.m_hshTabNameMap.Contains("1-78271C"))
                            {                                
                                blRetVal = EdbTable.FindRecord("1-78271C", p_strAttachmentId, ref mptemp, ref strType, m_appVariables);
                            }
                            else
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("Niether 1-23 nor 1-24 present");
                            }
                        }

                        // After a successful search, the result is looked for in three places in
                        // order: the attachment map, then the embedded-attachment map, then a
                        // second search of "1-24".
                        if (blRetVal)
                        {
                            if (m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                            {
                                lock (m_appVariables.lock_hshAttachmentMap)
                                {
                                    p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                                    m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                                }
                                blRetVal = true;
                            }
                            else if (m_appVariables.m_hshEmbeddedAttachment.Contains(p_strAttachmentId))
                            {
                                // An entry that is not an Attachment gives null here, and the
                                // result becomes false.
                                p_Attachment = m_appVariables.m_hshEmbeddedAttachment[p_strAttachmentId] as Attachment;
                                m_appVariables.m_hshEmbeddedAttachment.Remove(p_strAttachmentId);
                                blRetVal = p_Attachment != null;
                            }
                            else
                            {
                                blRetVal = EdbTable.FindRecord("1-24", p_strAttachmentId, ref mptemp, ref strType, m_appVariables);
                                lock (m_appVariables.lock_hshAttachmentMap)
                                {
                                    if (blRetVal && m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                                    {
                                        p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                                        m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                                        blRetVal = true;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ee)
                    { 
                    }

                    try
                    {
                        // "1-A" is the last resort. It is tried whenever everything above left
                        // blRetVal false, including after a search threw.
                        if (!blRetVal)
                        {
                            blRetVal = EdbTable.FindRecord("1-A", p_strAttachmentId, ref mptemp, ref strType, m_appVariables);

                            lock (m_appVariables.lock_hshAttachmentMap)
                            {
                                if (blRetVal && m_appVariables.m_hshAttachmentMap.Contains(p_strAttachmentId))
                                {
                                    p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                                    m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                                    blRetVal = true;
                                }
                            }
                        }
                    }
                    catch (Exception ee)
                    { 
                    }
                }
                else
                {
                    // The attachment was already in the map before any search, so it is taken and
                    // its entry removed.
                    lock (m_appVariables.lock_hshAttachmentMap)
                    {
                        p_Attachment = (Attachment)m_appVariables.m_hshAttachmentMap[p_strAttachmentId];
                        m_appVariables.m_hshAttachmentMap.Remove(p_strAttachmentId);
                    }
                    blRetVal = true;
                }

                // A payload's length always wins. An embedded message with no payload takes the
                // Size of the embedded mail, when the message is an EmailItemWorker.
                if (p_Attachment != null && p_Attachment.AsArray != null)
                {
                    p_Attachment.FileSize = p_Attachment.AsArray.Length;
                }
                else if (p_Attachment != null && p_Attachment.IsEmbeded && p_Attachment.EmbeddedMessage != null)
                {
                    EmailItemWorker objEmbeddedMessage = p_Attachment.EmbeddedMessage as EmailItemWorker;
                    if (objEmbeddedMessage != null && objEmbeddedMessage.m_oMail != null)
                        p_Attachment.FileSize = objEmbeddedMessage.m_oMail.Size;
                }
            }
            catch (Exception ee)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
            }
            finally
            {
                try
                {
                    // The clear runs in its own try, so a failure here cannot replace the result
                    // already computed.
                    if (m_appVariables.m_hshEmbeddedAttachment.Count > 0)
                    {
                        m_appVariables.m_hshEmbeddedAttachment.Clear();
                    }
                }
                catch
                {
                }
            }

            return blRetVal;
        }

		/// <summary>
		/// This function does the extraction of the attachment ids. This function finds 
		/// the ids from the subjecs string and returns a string array that contains the 
		/// ndx_IDs of the attachments.
		/// </summary>		
		/// <param name="p_strN67b3">String from which id of attachments is to be extracted.</param>
		/// <param name="p_strAttachmentIds">ref variable to hold id list of all attachments.</param>
		/// <returns>bool value signifying the success or failure of the function.</returns>
		internal static bool GetAttachmentIds(string p_strN67b3, out string[] p_strAttachmentIds)
		{
			p_strAttachmentIds = null;
			int iCount = 0;
			bool blRetVal = false;
			try
			{
				// The text is split into 24-character records, and the first 16 characters of each
				// are kept. Example: a 48-character string gives two ids, characters 0–15 and
				// 24–39. A length of 30 or 0 returns false with a null array, and a null string is
				// caught and logged.
				if (p_strN67b3.Length % 24 == 0 && p_strN67b3.Length != 0)
				{
					int j = 0;
					p_strAttachmentIds = new string[p_strN67b3.Length / 24];
					iCount = p_strN67b3.Length / 24;
					for (int i = 0; i < iCount; i++)
					{
						p_strAttachmentIds[i] = p_strN67b3.Substring(j, 24);
						p_strAttachmentIds[i] = p_strAttachmentIds[i].Substring(0, 16);

						j = j + 24;

					}
					blRetVal = true;
				}


			}
			catch (Exception ee)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(ee.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(ee.StackTrace);
			}
			return blRetVal;
		}

		#endregion Static

		#region Export
		/// <summary>
		///  A function to write the attachments onto temp from where they are to be taken by gui side for export.
		/// </summary>		
		/// <returns>a string value of the path of the file created for the export of the attachment object.</returns>
		internal string CreateAttachmentFile()
		{
			string strRetVal = "";
			string strPathToWrite = "";
			try
			{
				// The target is temp2 under the process's current directory. The folder is not
				// created here, so FileStream throws if it does not exist.
				strPathToWrite = System.Environment.CurrentDirectory + "\\temp2";
				// A null name passes this test, and then Path.Combine throws
				// ArgumentNullException. The outer catch logs it, and an empty string is returned.
				if (m_strAttachmentFileName != "")
				{
					string strBaseFolder = Path.GetFullPath(strPathToWrite);
					strPathToWrite = Path.GetFullPath(Path.Combine(strBaseFolder, m_strAttachmentFileName));
					// Both paths are made absolute and compared with a trailing separator. A name
					// such as "..\x.bin" or a rooted path resolves outside temp2 and raises
					// IOException, which the outer catch logs, so the result is empty. The
					// separator also stops a sibling folder such as temp2x from matching.
					if (!strPathToWrite.StartsWith(strBaseFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
						throw new IOException("Attachment file name points outside the export folder: " + m_strAttachmentFileName);
					FileStream objFileStream = new FileStream(strPathToWrite, FileMode.Create);
					BinaryWriter objBinaryWriter = new BinaryWriter(objFileStream);
					try
					{
						// Null data makes BinaryWriter.Write throw, and the catch logs it after
						// the file has already been created.
						objBinaryWriter.Write(m_btAttachmentData);
						objBinaryWriter.Close();
						strRetVal = strPathToWrite;
					}
					catch (Exception e1)
					{
						EdbEngine.ObjectHolder.m_objLogFile.Error(e1.Message);
						EdbEngine.ObjectHolder.m_objLogFile.Error(e1.StackTrace);
					}
					finally
					{
                        // The finally closes the writer again and sets the return path, so the
                        // path is returned even when the write failed.
                        objBinaryWriter.Close();
						strRetVal = strPathToWrite;
					}
				}
			}
			catch (Exception e)
			{
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
				EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
			}
			return strRetVal;
		}
		#endregion Export

        #region GetAttachmentIds_2013

        public static bool GetAttachmentIds_2013(string p_subObjectsData, out string[] p_attachIDList, ApplicationVariables p_objAppvar)
        {
            bool blRetVal = false;
            int intTemp = 0;
            int i = 0;
            byte[] btSubObjectsData = null;
            // This text is searched for in the hex string, and its character index marks where the
            // id list begins.
            string strSearchPattern = "182";
            int length = 0;
            int value = 0;
            int index = 0;
            p_attachIDList = null;
            try
            {
                if (!string.IsNullOrEmpty(p_subObjectsData))
                {
                    // The bytes feed the reader, while the pattern search runs on the text, so
                    // character positions are converted to byte positions by halving.
                    btSubObjectsData = p_objAppvar.m_objHelper.HexStringToByteArray(p_subObjectsData);
                    if (btSubObjectsData != null)
                    {
                        BinaryReader reader = new BinaryReader(new MemoryStream(btSubObjectsData));
                        index = p_subObjectsData.IndexOf(strSearchPattern);
                        if (index != -1)
                        {
                            // The id count is the byte written as hex characters 4 and 5, so "03"
                            // gives 3 ids. It is taken from the text no matter where the pattern
                            // was found.
                            string strTemp = p_subObjectsData.Substring(4, 2);
                            intTemp = getNumberFromHexString(strTemp, p_objAppvar);
                            p_attachIDList = new string[intTemp];
                            if (intTemp > 0)
                            {
                                // Integer halving turns the pattern's character index into a byte
                                // index, and reading starts one byte further on. Example: a
                                // pattern at character 10 gives byte 5, so reading starts at byte
                                // 6.
                                reader.BaseStream.Position = (index / 2) + 1;
                                // The low four bits of this byte give the width of the key that
                                // follows. Example: 0x22 gives 2, so a 16-bit key is read; a width
                                // other than 1, 2 or 4 gives 0 without reading anything.
                                length = Convert.ToInt16(reader.ReadByte().ToString()) & 0xf;
                                value = getLocalPageKey(length, reader);
                                // The key is formatted as uppercase hex with no padding, so 300
                                // becomes "12C", and the helper turns that text into a record
                                // index.
                                p_attachIDList[i] = p_objAppvar.m_objHelper.GetEdb2013RecordIndex(value.ToString("X"), true);
                                i++;
                                if (intTemp > 1)
                                {
                                    // The loop runs until all counted ids are filled. Running out
                                    // of bytes throws EndOfStreamException, which is logged, and
                                    // the method returns false with the array partly filled.
                                    while (i != intTemp)
                                    {
                                        // Between entries the reader skips one byte, then one more
                                        // while i is at most 127 and two more after that, before
                                        // it reads the next width byte.
                                        reader.BaseStream.Position += 1;
                                        if (i <= 127)
                                            reader.BaseStream.Position += 1;
                                        else
                                            reader.BaseStream.Position += 2;

                                        length = Convert.ToInt16(reader.ReadByte().ToString()) & 0xf;
                                        value = getLocalPageKey(length, reader);
                                        p_attachIDList[i] = p_objAppvar.m_objHelper.GetEdb2013RecordIndex(value.ToString("X"), true);
                                        i++;
                                    }
                                }
                                blRetVal = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
            }
            return blRetVal;
        }

        /// <summary>
        /// Reads a key of the given width at the current position in little-endian order. The 2-
        /// and 4-byte forms are signed, so 0xFFFF reads as -1.
        /// </summary>
        private static int getLocalPageKey(int f_nextByteToReadIndicator, BinaryReader f_binaryReader)
        {
            int intReturn = f_nextByteToReadIndicator;
            switch (intReturn)
            {
                case 1:
                    return Convert.ToInt16(f_binaryReader.ReadByte().ToString());
                case 2:
                    return f_binaryReader.ReadInt16();
                case 4:
                    return f_binaryReader.ReadInt32();
            }
            return 0;
        }

        /// <summary>
        /// A single byte is parsed from the text as hex, giving 0–255. Two or four bytes are read
        /// with BitConverter in the machine's byte order, and any other length gives 0.
        /// </summary>
        private static int getNumberFromHexString(string f_tempNo, ApplicationVariables p_objAppVar)
        {
            int intRetValue = 0;
            byte[] mybytes = p_objAppVar.m_objHelper.HexStringToByteArray(f_tempNo);
            if (mybytes != null)
            {
                switch (mybytes.Length)
                {
                    case 1:
                        intRetValue = int.Parse(f_tempNo, System.Globalization.NumberStyles.HexNumber);
                        break;
                    case 2:
                        intRetValue = System.BitConverter.ToInt16(mybytes, 0);
                        break;
                    case 4:
                        intRetValue = System.BitConverter.ToInt32(mybytes, 0);
                        break;
                }
            }
            return intRetValue;
        }
        #endregion
		#endregion Methods
	}
}
