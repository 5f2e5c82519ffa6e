/*
 * Builds an .eml file from a recovered EdbMessage using the Chilkat Email object. CreateEml copies
 * the subject, the sent date, the flag and priority headers, picks one body source in a fixed
 * order, and adds attachments, To, CC and BCC recipients and the sender. It then saves to the
 * given path. Every step runs inside one try block, so a thrown exception is logged through the
 * shared EdbEngine log and the call returns false instead of propagating.
 */
using Chilkat;
using System;
using System.Text;

namespace PrinoVex.Recovery.Edb
{
    internal class ChilkatManager
    {
        /// <summary>
        /// Returns the result of SaveEml; retval starts false and stays false if any earlier step
        /// throws. The caller's path is passed unchanged to SaveEml.
        /// </summary>
        internal static bool CreateEml(String p_strEmlPath, EdbMessage p_objMessage)
        {
            bool retval = false;
            Email objEmail = null;
            try
            {
                objEmail = new Email();
                objEmail.VerboseLogging = true;
                objEmail.Subject = p_objMessage.strSubject;
                objEmail.EmailDate = p_objMessage.SentOn;
                // FlagRequest is copied verbatim as a custom header, whatever its value.
                objEmail.AddHeaderField("FlagRequest", p_objMessage.FlagRequest);
                // Importance maps to X-Priority: 2 gives 1, 0 gives 5, 1 gives 3. Any other value
                // adds no priority header.
                switch (p_objMessage.Importance.ToString())
                {
                    case "2":
                       objEmail.AddHeaderField("X-Priority", "1");
                        break;
                    case "0":
                        objEmail.AddHeaderField("X-Priority", "5");
                        break;
                    case "1":
                        objEmail.AddHeaderField("X-Priority", "3");
                        break;
                }
                // Only one body source is used, in priority order: the string body, then the raw
                // byte body as HTML, then the RTF text. If all three are empty or null, the
                // message is saved without a body.
                if (p_objMessage.m_strMessageBody != "" && p_objMessage.m_strMessageBody != null)
                {
                    // Logs which branch was taken and, for text bodies, the full body text.
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Case 1");
                    EdbEngine.ObjectHolder.m_objLogFile.Info(p_objMessage.m_strMessageBody);
                    objEmail.Body = p_objMessage.m_strMessageBody;
                }
                else if (p_objMessage.m_btMessageBody != null)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Case 2");
                    // The bytes are first decoded as ASCII and set as a provisional HTML body only
                    // so the Email object can report a Charset. The body is then cleared and the
                    // original bytes are set again with that charset, falling back to utf-8 when
                    // none is reported.
                    ASCIIEncoding objASCII = new ASCIIEncoding();
                    objEmail.SetHtmlBody(objASCII.GetString(p_objMessage.m_btMessageBody));
                    string strCharSet = objEmail.Charset;
                    objEmail.SetHtmlBody("");
                    if (strCharSet == "" || strCharSet == null)
                    {
                        objEmail.SetMbHtmlBody("utf-8", p_objMessage.m_btMessageBody);
                    }
                    else
                    {
                        objEmail.SetMbHtmlBody(strCharSet, p_objMessage.m_btMessageBody);
                    }
                }
                else if (p_objMessage.RTFBody != null && p_objMessage.RTFBody != "")
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Case 3");
                    EdbEngine.ObjectHolder.m_objLogFile.Info(p_objMessage.RTFBody);
                    objEmail.Body = p_objMessage.RTFBody;
                }

                if ((p_objMessage.objAttachment != null))
                {
                    // Each entry is cast to EdbAttachment, so a non-null entry of another type
                    // throws and ends the whole call with false. Null entries and those with an
                    // empty file name are skipped.
                    foreach (object objAtt in p_objMessage.objAttachment)
                    {
                        EdbAttachment objAttachment = (EdbAttachment)objAtt;
                        if (objAttachment != null && objAttachment.m_strAttachmentFileName != "")
                        {
                            objEmail.AddDataAttachment(objAttachment.m_strAttachmentFileName, objAttachment.m_btAttachmentData);
                        }
                    }
                }

                if (p_objMessage.To != null)
                {
                    // A recipient with no address is added with its display name in both the name
                    // and address slots; for example, name "Sales" with an empty address becomes
                    // AddTo("Sales", "Sales"). CC and BCC below follow the same rule.
                    for (int intTo = 0; intTo < p_objMessage.To.Length; intTo++)
                    {
                        EdbRecipient objTempRecipient = p_objMessage.To[intTo];
                        if (objTempRecipient.strEmail == null || objTempRecipient.strEmail == "")
                        {
                            objEmail.AddTo(objTempRecipient.strName, objTempRecipient.strName);
                        }
                        else
                        {
                            objEmail.AddTo(objTempRecipient.strName, objTempRecipient.strEmail);
                        }
                    }
                }
                if (p_objMessage.CC != null)
                {
                    for (int intCc = 0; intCc < p_objMessage.CC.Length; intCc++)
                    {
                        EdbRecipient objTempRecipient = p_objMessage.CC[intCc];
                        if (objTempRecipient.strEmail == null || objTempRecipient.strEmail == "")
                        {
                            objEmail.AddCC(objTempRecipient.strName, objTempRecipient.strName);
                        }
                        else
                        {
                            objEmail.AddCC(objTempRecipient.strName, objTempRecipient.strEmail);
                        }
                    }
                }
                if (p_objMessage.BCC != null)
                {
                    for (int intBcc = 0; intBcc < p_objMessage.BCC.Length; intBcc++)
                    {
                        EdbRecipient objTempRecipient = p_objMessage.BCC[intBcc];
                        if (objTempRecipient.strEmail == null || objTempRecipient.strEmail == "")
                        {
                            objEmail.AddBcc(objTempRecipient.strName, objTempRecipient.strName);
                        }
                        else
                        {
                            objEmail.AddBcc(objTempRecipient.strName, objTempRecipient.strEmail);
                        }
                    }
                }
                if (p_objMessage.From != null)
                {
                    // The sender's display name is set as From; its address is carried over when present.
                    if (p_objMessage.From.strEmail == null || p_objMessage.From.strEmail == "")
                    {
                        // With no address, the display name alone is assigned to the whole From
                        // value.
                        objEmail.From = p_objMessage.From.strName;
                    }
                    else
                    {
                        objEmail.FromName = p_objMessage.From.strName;
                        objEmail.FromAddress = p_objMessage.From.strEmail;
                    }
                }

                retval = objEmail.SaveEml(p_strEmlPath);
            }
            catch (Exception exc)
            {
                // Failures are logged, not rethrown, so the caller sees only the false return.
                EdbEngine.ObjectHolder.m_objLogFile.Info(exc.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(exc.StackTrace);
            }
            return retval;
        }
    }
}
