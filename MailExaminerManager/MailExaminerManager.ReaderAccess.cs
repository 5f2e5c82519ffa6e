/*
 * Supplies per-message values for search indexing and forwards reader, writer, storage and service
 * calls for the MailExaminerManager class. GetPropertyValue routes note items to
 * GetMailPropertyValue, which turns a requested name into a value. Its body value is found by
 * trying, in order, stripped HTML text, the HTML byte array decoded by its charset, RTF converted
 * through a RichTextBox, the plain body and the body prefix. Before indexing, a field Hashtable is
 * filled in place: CombineValuesIntoSingleFieldForPreDefinedSearch joins six fields into
 * "AllNotAnalyzed", and FillHashTableWithStartsWithAndEndsWith stores whitespace-free leading and
 * trailing slices of the same fields. The remaining methods forward to m_objReaderManager,
 * m_objWriterManager, m_Client or m_objStorageManager. Most methods catch exceptions, log them
 * through m_objLogFile and return null or false rather than rethrowing.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

using PrinoVex.ISearch;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

using MailExaminerManager.Classes;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;

namespace MailExaminerManager
{
    public partial class MailExaminerManager
    {
        #region Methods
        /// <summary>
        /// Rebuilds the "AllNotAnalyzed" entry of the table in place by joining sender, To, CC,
        /// BCC, subject and body, each but the last followed by " \r\n". It only overwrites: the
        /// key must already be in the table along with all six source keys, or the table is left
        /// unchanged and nothing is logged. Any exception is logged and swallowed, so the caller
        /// cannot tell whether the entry was refreshed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CombineValuesIntoSingleFieldForPreDefinedSearch(ref System.Collections.Hashtable p_ListOfFieldsForIndexing)
        {
            try
            {
                #region "Create searchstring field saperated by line field for predefined search"

                if (p_ListOfFieldsForIndexing != null && p_ListOfFieldsForIndexing.Count > 0)
                {
                    // The target key is part of the check, so a table without a pre-seeded
                    // "AllNotAnalyzed" entry never gains one here.
                    if (p_ListOfFieldsForIndexing.ContainsKey("AllNotAnalyzed") &&
                        p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_SenderEmailAddress) &&
                        p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_To) &&
                        p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_CC) &&
                        p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_BCC) &&
                        p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_Subject) &&
                        p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_Body))
                    {
                        string AllNotAnalyzed = "";

                        // Hashtable values are objects, and string concatenation turns a null
                        // value into empty text, so a field with no value leaves only its
                        // separator. For example, sender "a@x" with To null gives "a@x \r\n \r\n"
                        // followed by the CC part.
                        AllNotAnalyzed = p_ListOfFieldsForIndexing[m_FieldName_SenderEmailAddress] + " \r\n"+
                        p_ListOfFieldsForIndexing[m_FieldName_To] + " \r\n" +
                        p_ListOfFieldsForIndexing[m_FieldName_CC] + " \r\n" +
                        p_ListOfFieldsForIndexing[m_FieldName_BCC] + " \r\n" +
                        p_ListOfFieldsForIndexing[m_FieldName_Subject] + " \r\n" +
                        p_ListOfFieldsForIndexing[m_FieldName_Body];

                        p_ListOfFieldsForIndexing["AllNotAnalyzed"] = AllNotAnalyzed;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CombineValuesIntoSingleFieldForPreDefinedSearch", ex);
            }
        }

        /// <summary>
        /// For subject, body, sender, To, CC and BCC in turn, strips all whitespace from the value
        /// with GetStringWithoutWhiteSpace, then writes its first and last
        /// m_NumOfCharsToStoreForStartsWithAndEndsWith characters into that field's StartsWith and
        /// EndsWith entries using GetNCharactersFromString with Position.Start and Position.End.
        /// Because whitespace is removed first, the slices count only non-space characters. Each
        /// field pair is handled on its own: a missing pair is logged and skipped while the rest
        /// continue. A single try covers all six, so an exception stops the fields that follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillHashTableWithStartsWithAndEndsWith(ref System.Collections.Hashtable p_ListOfFieldsForIndexing)
        {
            string subject = null;
            string body = null;
            string sender = null;
            string to = null;
            string cc = null;
            string bcc = null;

            try
            {
                // A null or empty table writes nothing and logs nothing.
                if (p_ListOfFieldsForIndexing != null && p_ListOfFieldsForIndexing.Count > 0)
                {
                    //Get the starts with and ends with from the subject
                    subject = GetStringWithoutWhiteSpace(p_ListOfFieldsForIndexing, m_FieldName_Subject);

                    // Both target keys must already be present; the method only replaces existing
                    // entries and never adds keys.
                    if (p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_Subject_StartsWith) && p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_Subject_EndsWith))
                    {
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_Subject_StartsWith] = GetNCharactersFromString(subject,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.Start);
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_Subject_EndsWith] = GetNCharactersFromString(subject,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.End);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithStartsWithAndEndsWith", "unable to find field 'Subject_StartsWith or Subject_EndsWith' in hashTable");
                    }
                    //Get the starts with and ends with from the Body
                    body = GetStringWithoutWhiteSpace(p_ListOfFieldsForIndexing, m_FieldName_Body);

                    if (p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_Body_StartsWith) && p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_Body_EndsWith))
                    {
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_Body_StartsWith] = GetNCharactersFromString(body,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.Start);
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_Body_EndsWith] = GetNCharactersFromString(body,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.End);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithStartsWithAndEndsWith", "unable to find field 'Body_StartsWith or Body_EndsWith' in hashTable");
                    }

                    //Get the starts with and ends with from the sender
                    sender = GetStringWithoutWhiteSpace(p_ListOfFieldsForIndexing, m_FieldName_SenderEmailAddress);

                    if (p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_Sender_StartsWith) && p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_Sender_EndsWith))
                    {
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_Sender_StartsWith] = GetNCharactersFromString(sender,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.Start);
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_Sender_EndsWith] = GetNCharactersFromString(sender,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.End);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithStartsWithAndEndsWith", "unable to find field 'SenderEmailAddress_StartsWith or SenderEmailAddress_EndsWith' in hashTable");
                    }
                    //Get the starts with and ends with from the To
                    to = GetStringWithoutWhiteSpace(p_ListOfFieldsForIndexing, m_FieldName_To);

                    if (p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_To_StartsWith) && p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_To_EndsWith))
                    {
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_To_StartsWith] = GetNCharactersFromString(to,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.Start);
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_To_EndsWith] = GetNCharactersFromString(to,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.End);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithStartsWithAndEndsWith", "unable to find field 'To_StartsWith or To_EndsWith' in hashTable");
                    }

                    //Get the starts with and ends with from the CC
                    cc = GetStringWithoutWhiteSpace(p_ListOfFieldsForIndexing, m_FieldName_CC);

                    if (p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_CC_StartsWith) && p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_CC_EndsWith))
                    {
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_CC_StartsWith] = GetNCharactersFromString(cc,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.Start);
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_CC_EndsWith] = GetNCharactersFromString(cc,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.End);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithStartsWithAndEndsWith", "unable to find field 'CC_StartsWith or CC_EndsWith' in hashTable");
                    }

                    //Get the starts with and ends with from the BCC
                    bcc = GetStringWithoutWhiteSpace(p_ListOfFieldsForIndexing, m_FieldName_BCC);

                    if (p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_BCC_StartsWith) && p_ListOfFieldsForIndexing.ContainsKey(m_Concatenated_Field_BCC_EndsWith))
                    {
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_BCC_StartsWith] = GetNCharactersFromString(bcc,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.Start);
                        p_ListOfFieldsForIndexing[m_Concatenated_Field_BCC_EndsWith] = GetNCharactersFromString(bcc,
                                                                                                                m_NumOfCharsToStoreForStartsWithAndEndsWith,
                                                                                                                Position.End);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithStartsWithAndEndsWith", "unable to find field 'BCC_StartsWith or BCC_EndsWith' in hashTable");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithStartsWithAndEndsWith", ex);
            }
        }


        /// <summary>
        /// Reads one field from the table, converts it with Convert.ToString and passes the text
        /// through RemoveWhiteSpace. Returns null when the table is null or empty, when the key is
        /// absent (which is logged), when the stored value is null, or when an exception occurs.
        /// The finally block clears only this method's local copies of the arguments, so the
        /// caller's table is not affected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetStringWithoutWhiteSpace(System.Collections.Hashtable p_ListOfFieldsForIndexing, string FieldName)
        {
            object objFieldValue = null;
            string strFieldValue = null;
            try
            {
                if (p_ListOfFieldsForIndexing != null && p_ListOfFieldsForIndexing.Count > 0)
                {
                    if (p_ListOfFieldsForIndexing.ContainsKey(FieldName))
                    {
                        objFieldValue = p_ListOfFieldsForIndexing[FieldName];

                        if (objFieldValue != null)
                        {
                            strFieldValue = RemoveWhiteSpace(Convert.ToString(objFieldValue));
                        }
                    }
                    else
                    {
                        // FillHashTableWithStartsWithAndEndsWith calls this once per source field,
                        // so a table missing several source fields produces one log entry per
                        // missing field per call.
                        m_objLogFile.LogError(CLASS_NAME, "GetStringWithoutWhiteSpace", "Unable to find field '" + FieldName +" in hashTable");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetStringWithoutWhiteSpace", ex);
            }
            finally
            {
                objFieldValue = null;
                p_ListOfFieldsForIndexing = null;
                FieldName = null;
            }
            return strFieldValue;
        }

        /// <summary>
        /// Casts the item to GenericMessageItem and picks a value source from its
        /// m_objIPMClassType. Note messages go to GetMailPropertyValue and contacts to
        /// GetContactPropertyValue. The name "ItemType", matched without regard to case, returns
        /// the matching ISearch.ItemType value for either class instead. Any other class type
        /// yields null. A null item, an item of another type, or a null property name raises an
        /// exception that is logged, and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetPropertyValue(object objectToCheck, string propertyName)
        {
            string strFunctionName = "GetPropertyValue";
            object objValue = null;
            try
            {
                switch (((GenericMessageItem)objectToCheck).m_objIPMClassType)
                {
                    case IPMClassType.ipmClassNoteMessage:
                        {
                            // Both sides are lowered, so "itemtype" and "ITEMTYPE" match as well.
                            if (propertyName.ToLower() ==
                                "ItemType".ToLower())
                            {
                                objValue = ISearch.ItemType.Outlook;
                            }
                            else
                            {
                                objValue = GetMailPropertyValue(objectToCheck, propertyName);
                            }
                            break;
                        }
                    case IPMClassType.ipmClassContactMessage:
                        {
                            if (propertyName.ToLower() ==
                                "ItemType".ToLower())
                            {
                                objValue = ISearch.ItemType.Contact;
                            }
                            else
                            {
                                objValue = GetContactPropertyValue(objectToCheck, propertyName);
                            }
                            break;
                        }
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return objValue;
        }

        /// <summary>
        /// Casts the item to Mail and maps a property name to a value. The switch is on the lowered
        /// name, so the listed cases match in any casing. Identifiers, body, sender, recipients and
        /// attachments get special handling, and any other name is read by reflection. Exceptions,
        /// including a failed cast, are swallowed without logging, and the method returns objValue
        /// as it stood when the exception occurred.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetMailPropertyValue(object objectToCheck, string propertyName)
        {
            object objValue = null;
            try
            {
                Mail msgObject = (Mail)objectToCheck;

                switch (propertyName.ToLower())
                {
                    // The folder identifier is obtained from MailID, through its FolderID, via
                    // GetUniqueFolderID.
                    case "m_strfolderid":
                        MailID objMailId = msgObject.m_objMailID;                        
                        FolderID objFolderId = objMailId.m_objFolderID;
                        objValue = objFolderId.GetUniqueFolderID();
                        break;

                    // Although the case label matched in any casing, the original propertyName is
                    // passed to GetFieldValue, which uses Type.GetField and matches names with
                    // case. The caller's spelling must therefore equal the MailboxID field name
                    // exactly, or null is returned.
                    case "m_strmailboxid":
                        objMailId = msgObject.m_objMailID;
                        MailboxID objMailboxId = objMailId.m_objFolderID.m_objMailboxId;                        
                        objValue = GetFieldValue(objMailboxId, propertyName);
                        break;

                    // Reads the field named by propertyName from the same MailboxID object as the
                    // mailbox case, so the same exact-casing rule applies.
                    case "m_strreaderid":
                        objMailId = msgObject.m_objMailID;
                        MailboxID objReaderId = objMailId.m_objFolderID.m_objMailboxId;                        
                        objValue = GetFieldValue(objReaderId, propertyName);
                        break;

                    // The mail's own identifier comes from MailID.GetUniqueID.
                    case "m_strmailid":
                        objMailId = msgObject.m_objMailID;
                        objValue = objMailId.GetUniqueID();
                        break;

                    // Each later stage runs only while strBody is still null or empty. If tag
                    // stripping yields nothing from non-empty HTML, the raw HTML is kept. For
                    // example, "<p></p>" strips to "" and is therefore stored as "<p></p>" itself.
                    case "body":
                        {
                            //Plain text taken from the html body first, then from the html bytes, the rtf body, the body and the body prefix
                            string strBody = GetPlainTextFromHtml(msgObject.HTMLBody);
                            if (!string.IsNullOrEmpty(msgObject.HTMLBody) && string.IsNullOrEmpty(strBody))
                            {
                                strBody = msgObject.HTMLBody;
                            }

                            if (string.IsNullOrEmpty(strBody))
                            {
                                // GetHtmlBodyFromByteArr decodes ByteArrHtmlBody using its
                                // declared charset. The result is then stripped, and is kept raw
                                // when stripping empties it.
                                string strHtmlBody = GetHtmlBodyFromByteArr(msgObject);
                                strBody = GetPlainTextFromHtml(strHtmlBody);
                                if (!string.IsNullOrEmpty(strHtmlBody) && string.IsNullOrEmpty(strBody))
                                {
                                    strBody = strHtmlBody;
                                }
                            }

                            if (string.IsNullOrEmpty(strBody))
                            {
                                // GetPlainTextFromRtfScript returns null on invalid RTF, in which
                                // case the raw RTF text is kept so that the body is not lost.
                                strBody = GetPlainTextFromRtfScript(msgObject.RTFBody);
                                if (!string.IsNullOrEmpty(msgObject.RTFBody) && string.IsNullOrEmpty(strBody))
                                {
                                    strBody = msgObject.RTFBody;
                                }
                            }

                            // These last two fallbacks take the values as they are; if both are
                            // empty, the body value ends as null or empty.
                            if (string.IsNullOrEmpty(strBody))
                            {
                                strBody = msgObject.Body;
                            }

                            if (string.IsNullOrEmpty(strBody))
                            {
                                strBody = msgObject.BodyPrefix;
                            }

                            objValue = strBody;
                            break;
                        }

                    case "senderemailaddress":
                        {
                            // An empty address falls back to the sender's display name, so this
                            // value may not be an email address.
                            objValue = msgObject.SenderEmailAddress;

                            if (objValue == null || objValue.ToString() == "")
                            {
                                objValue = msgObject.SenderName;
                            }

                            break;
                        }

                    case "to":
                        {
                            objValue = msgObject.To;
                            // A null To is returned as null. Otherwise, Trim removes runs of ';'
                            // and ',' only at the two ends, so ";a@x;b@y;;" becomes "a@x;b@y",
                            // while a trailing "; " is left untouched because it ends in a space.
                            if (objValue != null)
                            {
                                //to trim the ';' with the string
                                objValue = objValue.ToString().
                                Trim(';', ',');

                            }
                            break;
                        }

                    case "cc":
                        {
                            // CC is trimmed in the same way as To.
                            objValue = msgObject.CC;
                            if (objValue != null)
                            {
                                //to trim the ';' with the string
                                objValue = objValue.ToString().
                                Trim(';', ',');

                            }
                            break;
                        }

                    case "bcc":
                        {
                            // BCC is trimmed in the same way as To.
                            objValue = msgObject.BCC;
                            if (objValue != null)
                            {
                                //to trim the ';' with the string
                                objValue = objValue.ToString().
                                Trim(';', ',');

                            }
                            break;
                        }

                    // Both names return a string rather than a bool: "NoAttachment" for a null or
                    // empty collection, otherwise "Yes".
                    case "attachment present":
                    case "hasattachment":
                        {
                            if (msgObject.Attachments == null || msgObject.Attachments.Count == 0)
                            {
                                objValue = "NoAttachment";
                            }
                            else
                            {
                                objValue = "Yes";
                            }
                            break;
                        }

                    case "attachment name(s)":
                        {
                            // Concatenating onto a null object gives the first name with no
                            // leading text. FileName is used when present, otherwise DisplayName,
                            // and each name is followed by ';'. For example, "a.pdf" plus an
                            // attachment with an empty FileName and DisplayName "Note" gives
                            // "a.pdf;Note;". If every entry is null, the value stays null.
                            objValue = null;

                            if (msgObject.Attachments != null && msgObject.Attachments.Count > 0)
                            {
                                foreach (Attachment attach in msgObject.Attachments)
                                {
                                    if (attach != null)
                                    {
                                        if (!String.IsNullOrEmpty(attach.FileName))
                                            objValue += attach.FileName + ";";
                                        else
                                            objValue += attach.DisplayName + ";";
                                    }
                                }
                            }
                            else
                                objValue = null;

                            break;
                        }

                    default:
                        {
                            // Type.GetProperty matches public property names with case, so a name
                            // outside the cases above must use the exact casing of the Mail
                            // property. An unknown name leaves the value null.
                            Type objMessageType = objectToCheck.GetType();

                            if (objMessageType.GetProperty(propertyName) != null)
                            {
                                objValue = objMessageType.GetProperty(propertyName).
                                GetValue(objectToCheck, null);
                            }
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
            return objValue;
        }

        /// <summary>
        /// Removes markup in one pass. Every character from '&lt;' up to and including the next
        /// '&gt;' is dropped, and everything outside brackets is copied. The buffer is sized to the
        /// source because the output can only be shorter. For example, "&lt;b&gt;Hi&lt;/b&gt;
        /// there" gives "Hi there". Entities such as "&amp;amp;" are not decoded, and text between
        /// tags such as script contents is kept. An unclosed '&lt;' drops the rest of the input. A
        /// null or empty source returns null, not an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetPlainTextFromHtml(string source)
        {
            char[] array = null;
            int arrayIndex = 0;
            bool inside = false;
            string strFunctionName = "GetPlainTextFromHtml";
            try
            {
                if (!string.IsNullOrEmpty(source))
                {
                    array = new char[source.Length];

                    for (int i = 0; i < source.Length; i++)
                    {
                        char @let = source[i];

                        // The bracket characters themselves are skipped as well as switching the
                        // state, so they never reach the output.
                        if (@let == '<')
                        {
                            inside = true;
                            continue;
                        }
                        if (@let == '>')
                        {
                            inside = false;
                            continue;
                        }
                        if (!inside)
                        {
                            array[arrayIndex] = @let;
                            arrayIndex++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            if (array != null)
            {
                // Only the first arrayIndex characters were filled, so the rest of the buffer is
                // left out.
                return new string(array, 0, arrayIndex);
            }

            return null;
        }


        /// <summary>
        /// Converts RTF to plain text by loading it into a temporary WinForms RichTextBox and
        /// reading its Text, disposing the control when done. Null or empty input returns null
        /// without creating a control. RTF that the control rejects raises an exception, which is
        /// logged, and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetPlainTextFromRtfScript(string RtfScript)
        {
            string BodyInPlainText = null;
            try
            {
                if (!string.IsNullOrEmpty(RtfScript))
                {
                    using (RichTextBox rtBox = new RichTextBox())
                    {
                        rtBox.Rtf = RtfScript;
                        BodyInPlainText = rtBox.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetPlainTextFromRtfScript", ex);
            }
            finally
            {
                RtfScript = null;
            }
            return BodyInPlainText;
        }

        /// <summary>
        /// Decodes the mail's HTML byte array. The bytes are first read as UTF-8 only to find a
        /// "charset=" declaration, and the chosen encoding is then applied to the original bytes. A
        /// missing mail or empty byte array returns null. An unknown charset name makes
        /// Encoding.GetEncoding throw, which is logged under "GetHtmlBody", and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetHtmlBodyFromByteArr(Mail objMail)
        {
            string strFileCharSet = "";
            string strHTMLBody = null;

            try
            {
                if (objMail != null && objMail.ByteArrHtmlBody != null && objMail.ByteArrHtmlBody.Length > 0)
                {
                    // This UTF-8 text is used only to locate the charset name and is not the
                    // returned body.
                    string strContent = new System.Text.UTF8Encoding().GetString(objMail.ByteArrHtmlBody);

                    string FlGendata = "charset=";

                    //Get position of the charset value
                    Int32 fPositionStart = strContent.IndexOf(FlGendata, StringComparison.OrdinalIgnoreCase);

                    // findex holds the position of the closing delimiter and yie the charset name
                    // length; both stay at their defaults when no delimiter is found.
                    Int32 findex = -1;
                    Int32 yie = 0;

                    if (fPositionStart != -1)
                    {
                        // Moves past "charset=" and any opening quote so the index points at the
                        // first character of the name.
                        fPositionStart = fPositionStart + FlGendata.Length;

                        if (fPositionStart < strContent.Length && strContent[fPositionStart] == '"')
                        {
                            fPositionStart++;
                        }

                        // The end of the name is found by trying delimiters in a fixed order: a
                        // double quote, then ';', then a space. The first kind that occurs
                        // anywhere after the start wins, even if a different delimiter sits
                        // closer. For example, charset="windows-1252" starts after the quote and
                        // ends at the next quote, giving windows-1252. For charset=utf-8; with no
                        // later quote anywhere in the text, the ';' gives utf-8.
                        findex = strContent.IndexOf("\"", fPositionStart + 1);

                        if (findex == -1)
                        {
                            findex = strContent.IndexOf(";", fPositionStart + 1);
                        }

                        if (findex == -1)
                        {
                            findex = strContent.IndexOf(" ", fPositionStart + 1);
                        }

                        // A positive length requires the delimiter to lie after the start;
                        // otherwise strFileCharSet stays empty and falls through to UTF-8 below.
                        if (findex != -1 && findex > fPositionStart)
                        {
                            yie = findex - fPositionStart;
                        }

                        if (yie > 0)
                        {
                            strFileCharSet = strContent.Substring(fPositionStart, yie);
                        }
                    }

                    System.Text.Encoding encode = null;

                    // A known code page on the mail overrides whatever charset the HTML declares.
                    if (objMail.InternetCodepage != -1)
                    {
                        encode = System.Text.Encoding.GetEncoding(objMail.InternetCodepage);
                    }
                    else if (strFileCharSet.Contains("unicode") || strFileCharSet.Trim() == "")
                    {
                        encode = System.Text.Encoding.GetEncoding("utf-8");
                    }
                    else
                    {
                        encode = System.Text.Encoding.GetEncoding(strFileCharSet);
                    }

                    strHTMLBody = encode.GetString(objMail.ByteArrHtmlBody);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetHtmlBody", ex);
            }

            return strHTMLBody;
        }


        /// <summary>
        /// Asks the reader manager whether the source file is already present. When
        /// m_objReaderManager is null, the exception thrown here is caught at once and logged, and
        /// false is returned. The same throw-then-log pattern is used by the wrappers below, so
        /// callers receive null or false rather than an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckIfSourceFileIsAlreadyPresent(string SourceFilePath)
        {
            bool bIsSourcePresent = false;
            try
            {
                if (m_objReaderManager == null)
                {
                    throw new Exception("Reader manager object is null.");
                }

                bIsSourcePresent = m_objReaderManager.CheckIfSourceFileIsAlreadyPresent(SourceFilePath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfSourceFileIsAlreadyPresent", ex);
            }
            return bIsSourcePresent;
        }

        /// <summary>
        /// Reads a public field by name through reflection. Type.GetField matches with case, so an
        /// unknown or differently cased name yields null. A null object causes an exception that is
        /// logged, and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetFieldValue(object objectToCheck, string PropertyName)
        {
            object objValue = null;
            try
            {
                Type objType = objectToCheck.GetType();

                if (objType.GetField(PropertyName) != null)
                {
                    objValue = objType.GetField(PropertyName).GetValue(objectToCheck);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFieldValue", ex);
            }
            return objValue;
        }

        /// <summary>
        /// Returns the reader list from the reader manager, or null when the manager is missing or
        /// the call fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList GetAllSupportedSourceTypes()
        {
            ArrayList p_lstAllReaders = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    p_lstAllReaders = m_objReaderManager.GetAllReaders();
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSupportedSourceTypes", ex);
            }
            return p_lstAllReaders;
        }

        /// <summary>
        /// Passes all arguments through in the same order and returns the reader object, or null on
        /// failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object DeserializeReader(string p_FilePath, string p_DllPath, string ClassName, string p_CaseID, string p_ReaderMd5, object[] p_objParams)
        {
            object objReader = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    objReader = m_objReaderManager.DeserializeReader(p_FilePath, p_DllPath, ClassName, p_CaseID, p_ReaderMd5, p_objParams);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeserializeReader", ex);
            }
            return objReader;
        }

        /// <summary>
        /// This overload hands p_CaseID to the reader manager before p_ReaderMd5, the reverse of
        /// its own parameter order, so both signatures need checking before either is changed.
        /// Returns false when the manager is missing or the call fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeserializeReader(string p_FilePath, string ReaderGuid, string p_ReaderMd5, string p_CaseID)
        {
            string strFucntionName = "DeserializeReader";
            bool bDeserialize = false;
            try
            {
                if (m_objReaderManager != null)
                {
                    bDeserialize = m_objReaderManager.DeserializeReader(p_FilePath, ReaderGuid, p_CaseID, p_ReaderMd5);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFucntionName, ex);
            }
            return bDeserialize;
        }

        /// <summary>
        /// Chooses a manager by the file name of the XML path, without extension and in any casing.
        /// For example, "...\Reader.xml" gives "reader" and uses the reader manager with the MD5
        /// and case id, while "writer" uses the writer manager, which takes neither. Any other name
        /// throws "Invalid xml file.", which is logged. If the XML file does not exist, null is
        /// returned and nothing is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object CreateInstance(string p_FilePath, string p_DllPath, string p_DllXMlPath, string ClassName, string p_ReaderMd5, string p_CaseID, object[] p_objParams)
        {
            object objObject = null;
            try
            {
                if (File.Exists(p_DllXMlPath))
                {
                    string strFileType = Path.GetFileNameWithoutExtension(p_DllXMlPath);

                    //should compare as lower case
                    if (strFileType.ToLower() == "reader")
                    {
                        if (m_objReaderManager != null)
                        {
                            objObject = m_objReaderManager.CreateInstance(p_FilePath, p_DllPath, ClassName, p_ReaderMd5, p_CaseID, p_objParams);
                        }
                        else
                        {
                            throw new Exception("ReaderManager object is null.");
                        }
                    }
                    else if (strFileType.ToLower() == "writer")
                    {
                        if (m_objWriterManager != null)
                        {
                            objObject = m_objWriterManager.CreateInstance(p_FilePath, p_DllPath, ClassName, p_objParams);
                        }
                        else
                        {
                            throw new Exception("WriterManager object is null.");
                        }
                    }
                    else
                    {
                        throw new Exception("Invalid xml file.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateInstance", ex);
            }
            return objObject;
        }

        /// <summary>
        /// Returns nothing itself; any result is produced by the reader manager's GetMailList using
        /// the supplied array. Failures are logged only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetMailList(string FilePath, MailID[] p_objMailIds)
        {
            try
            {
                if (m_objReaderManager != null)
                {
                    m_objReaderManager.GetMailList(FilePath, p_objMailIds);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailList", ex);
            }
        }

        /// <summary>
        /// Forwards the source path and the given identifier array to the reader manager's
        /// GetMailListFromMailIds. Nothing is returned, and failures are logged only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetMailListFromMailIds(string FilePath, MailID[] p_objFolderIds)
        {
            try
            {
                if (m_objReaderManager != null)
                {
                    m_objReaderManager.GetMailListFromMailIds(FilePath, p_objFolderIds);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailListFromMailIds", ex);
            }
        }

        /// <summary>
        /// When MessageClass.ImageProcessing is on, sets Extension to ".human" in TBL_ATTACH for
        /// each attachment whose CompAttachId is in HumanImageAttachmentId. It builds one equality
        /// Filter per id and combines them with OR in a single UpdateRecord call. The finally block
        /// runs even after the early return, so HumanImageAttachmentId is set to null on every
        /// call, including when processing is off. A later call therefore needs the list filled
        /// again; otherwise reading Count throws, which is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHumanImageEntries(string p_ReaderMd5, string casId)
        {
            string[] strUpdateColumnNames = null;
            string[] strUpdateColumnValues = null;

            Filter[] objWhereFilters = null;
            try
            {
                if (!MessageClass.ImageProcessing)
                {
                    return;
                }
                // A filter that fails to build is logged and leaves a null slot in the array,
                // while the loop continues with the other ids.
                objWhereFilters = new Filter[HumanImageAttachmentId.Count];
                for (int i = 0; i < HumanImageAttachmentId.Count; i++)
                {
                    try
                    {
                        Filter objWhereFilter = new Filter("CompAttachId", Operator.Equals, HumanImageAttachmentId[i]);
                        objWhereFilters[i] = objWhereFilter;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "UpdateHumanImageEntries() [For Loop]", ex);
                    }
                }

                // The list is released once the filters hold its values, before the update is
                // attempted.
                HumanImageAttachmentId = null;

                strUpdateColumnNames = new string[] { "Extension" };
                strUpdateColumnValues = new string[] { ".human" };

                UpdateRecord(p_ReaderMd5, casId, TableType.TBL_ATTACH, strUpdateColumnNames, strUpdateColumnValues, objWhereFilters, Logical_Operator.OR_Operator);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateHumanImageEntries", ex);
            }
            finally
            {
                strUpdateColumnNames = null;
                strUpdateColumnValues = null;
                objWhereFilters = null;
                HumanImageAttachmentId = null;
            }
        }

        /// <summary>
        /// Reads a mail from the source file through the reader manager, returning null when the
        /// manager is missing or the call fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetMail(string FilePath, MailID MailID, GetParams objParams)
        {
            string strFucntionName = "GetMail";

            object objMail = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    objMail = m_objReaderManager.GetMail(FilePath, MailID, objParams);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFucntionName, ex);
            }
            return objMail;
        }

        /// <summary>
        /// Prefers the service client when it exists and reports a connection; otherwise reads the
        /// stored mail through the storage manager. A failing client call is logged and returns
        /// null, with no retry through storage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetMail(string p_ReaderMD5, string p_CaseId, string UniQueMailId, bool IsAttachData)
        {
            string strFucntionName = "GetMail";
            object objMail = null;
            try
            {
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    objMail = m_Client.GetMail(p_ReaderMD5, p_CaseId, UniQueMailId, IsAttachData);
                }
                else
                {
                    if (m_objStorageManager != null)
                    {
                        objMail = m_objStorageManager.GetMailObject(p_ReaderMD5, p_CaseId, UniQueMailId, IsAttachData);
                    }
                    else
                    {
                        throw new Exception("StorageManager object is null.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFucntionName, ex);
            }
            return objMail;
        }

        /// <summary>
        /// Reads an attachment from the source file through the reader manager, returning null when
        /// the manager is missing or the call fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetAttachment(string FilePath, AttachmentID p_objAttachmentId)
        {
            object objAttachment = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    objAttachment = m_objReaderManager.GetAttachment(FilePath, p_objAttachmentId);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment", ex);
            }
            return objAttachment;
        }

        /// <summary>
        /// Uses the same client-first, storage-second choice as the stored GetMail overload, keyed
        /// by MD5, case id and unique attachment id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetAttachment(string p_ReaderMD5, string p_CaseId, string p_strUniqAttachId)
        {
            string strFucntionName = "GetAttachment";
            object objAttachment = null;
            try
            {
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    objAttachment = m_Client.GetAttachment(p_ReaderMD5, p_CaseId, p_strUniqAttachId);
                }
                else
                {
                    if (m_objStorageManager != null)
                    {
                        objAttachment = m_objStorageManager.GetAttachmentObject(p_ReaderMD5, p_CaseId, p_strUniqAttachId);
                    }
                    else
                    {
                        throw new Exception("StorageManager object is null.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFucntionName, ex);
            }
            return objAttachment;
        }

        /// <summary>
        /// Looks up the reader GUID for a source path, returning null when the manager is missing
        /// or the lookup fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetReaderGUID_FilePath(string SourceFilePath)
        {
            string strReaderGUID = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    strReaderGUID = m_objReaderManager.GetReaderGUID_FilePath(SourceFilePath);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderGUID_FilePath", ex);
            }
            return strReaderGUID;
        }

        /// <summary>
        /// Looks up the reader GUID from the reader MD5, returning null when the manager is missing
        /// or the lookup fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetReaderGUID_FileMd5(string p_ReaderMd5)
        {
            string strReaderGUID = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    strReaderGUID = m_objReaderManager.GetReaderGUID_FileMd5(p_ReaderMd5);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderGUID_FileMd5", ex);
            }
            return strReaderGUID;
        }

        /// <summary>
        /// Chooses the lookup by the id's runtime type. An AttachmentID goes to
        /// GetSearchAttachment, while a MailID or ContactID goes to GetSearchItem as a
        /// GenericItemID. Any other type, or null, returns null without logging. The manager check
        /// comes first, so a missing manager is logged even when the id is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetSearchItem(Object p_ItemId)
        {
            object objSearchItem = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    if (p_ItemId is AttachmentID)
                    {
                        objSearchItem = m_objReaderManager.GetSearchAttachment(p_ItemId as AttachmentID);
                    }
                    else if (p_ItemId is MailID || p_ItemId is ContactID)
                    {
                        objSearchItem = m_objReaderManager.GetSearchItem(p_ItemId as GenericItemID);
                    }
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSearchItem", ex);
            }
            finally
            {
                p_ItemId = null;
            }
            return objSearchItem;
        }
        #endregion
    }
}
