/*
 * Builds one mail item from a data row of named columns plus recipient and attachment data handed
 * in through a SysItemMapperParams object, and stores the result back into that object. The
 * constructor runs a fixed sequence: reset every mail field to a default, read recipients, copy
 * and convert the column values, read attachments, then hash the finished mail with the
 * MessagingHelper mail manipulator. readMailProperties maps each recognised column name onto a
 * mail property, logging and skipping any column whose conversion throws. After the loop it
 * decodes the HTML body, infers a missing body format, formats the sender, and rewrites the To, CC
 * and BCC lists.
 */
using System;
using System.Data;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Handles Mapping of a Mail 
    /// </summary>
    [Serializable]
    public class SysMessagingMailMapper : SysMessagingMapper
    {
        /// <summary>
        /// Helper used only to compute the MD5 value of the finished mail in the constructor.
        /// </summary>
        private TORTEZA.MessagingHelper.MailManipulator f_oMailMapping;
        /// <summary>
        /// Holds the hash computed in the constructor; it is also copied onto the mail's MD5
        /// property.
        /// </summary>
        private string Md5Value;
        /// <summary>
        /// SysMessagingMailMapper
        /// </summary>
        /// <param name="p_objSysItemParams"></param>
        internal SysMessagingMailMapper(SysItemMapperParams p_objSysItemParams)
        {
            // The new Mail is stored in the caller's params object, so the caller reads the mapped
            // result from m_objMail after construction rather than from this mapper.
            f_oMailMapping = new TORTEZA.MessagingHelper.MailManipulator();
            p_objSysItemParams.m_objMail = new TORTEZA.SysMessagingItems.Mail();
            // initialize must run before any read step, because it overwrites every field it
            // touches and would erase values already copied from the row.
            this.initialize(p_objSysItemParams.m_objMail);
            this.readRecipients(p_objSysItemParams.m_objMail, p_objSysItemParams.m_Recipients);
            // readMailProperties rewrites To, CC and BCC only when p_objMail.Recipients is
            // non-null, so the recipient read is placed before it.
            this.readMailProperties(p_objSysItemParams.m_objMail, p_objSysItemParams.m_objDataRow);
            this.readAttachments(p_objSysItemParams.m_objMail, p_objSysItemParams.m_Attachments);

            if (p_objSysItemParams.m_objMail != null)
            {
                // The hash is taken last so that it covers the properties, recipients and
                // attachments filled in by the preceding steps.
                Md5Value = f_oMailMapping.GetMD5Value(p_objSysItemParams.m_objMail);
            }
            p_objSysItemParams.m_objMail.MD5 = Md5Value;
        }

        /// <summary>
        /// Copies each non-empty column of the row into the mail by matching the exact column name,
        /// then derives the fields that depend on several columns. Column names with no matching
        /// case are ignored. It returns true whenever it returns at all; per-column conversion
        /// errors are logged rather than returned.
        /// </summary>
        private bool readMailProperties(TORTEZA.SysMessagingItems.Mail p_objMail, System.Data.DataRow p_objDataRow)
        {
            string strVal = string.Empty;
            string strUnicodValue = string.Empty;
            // Forces the item type to a note regardless of any IPM Class column value, which only
            // sets the IPMClass string.
            p_objMail.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_NOTE;

            // Columns are visited in table order, so when two columns write the same property the
            // later column wins. For example, both "Appointment Reminder Time" and "Reminder Time"
            // set ReminderTime.
            foreach (DataColumn objColumn in p_objDataRow.Table.Columns)
            {
                // Each column has its own try, so a failed cast or parse (for example int.Parse on
                // non-numeric text) logs the column name and stops only that column; the loop
                // continues with the next one.
                try
                {                  
                    // DBNull and values whose text is empty are skipped, leaving the defaults from
                    // initialize in place.
                    if (p_objDataRow[objColumn.ColumnName] == DBNull.Value || p_objDataRow[objColumn.ColumnName].ToString() == null || p_objDataRow[objColumn.ColumnName].ToString() == string.Empty)
                        continue;
                    switch (objColumn.ColumnName)
                    {
                        case "Task Due Date":
                            // Unlike most columns, a bad due date is swallowed here without
                            // logging, and FlagDueBy keeps DateTime.MinValue.
                            try
                            {
                                p_objMail.FlagDueBy = DateTime.Parse(p_objDataRow[objColumn].ToString());
                            }
                            catch { }
                            break;
                        case "IsDeleted":
                            // This is a direct cast, so the column must hold a boolean; any other
                            // type throws and is logged by the outer catch.
                            p_objMail.IsDeleted = (bool)p_objDataRow[objColumn];
                            break;
                        case "PrAlternate Recipient Allowed":
                            // Only the exact text "1" maps to true; every other text, including
                            // "0", gives false. The other "== \"1\"" cases below follow the same
                            // rule.
                            p_objMail.AlternateRecipientAllowed = p_objDataRow[objColumn].ToString() == "1" ? true : false;
                            break;
                        case "BCC Addresses":
                            p_objMail.BCC = p_objDataRow[objColumn].ToString();
                            break;
                        case "Billing Information":
                            p_objMail.BillingInformation = p_objDataRow[objColumn].ToString();
                            break;
                        case "Plain Text Email Body":
                            p_objMail.Body = p_objDataRow[objColumn].ToString();
                            break;
                        case "Body Prefix":
                            p_objMail.BodyPrefix = p_objDataRow[objColumn].ToString();
                            break;
                        case "Body Format":
                            p_objMail.BodyFormat = int.Parse(p_objDataRow[objColumn].ToString());
                            break;
                        case "Keywords":
                            p_objMail.Categories = p_objDataRow[objColumn].ToString();
                            break;
                        case "CC Addresses":
                            p_objMail.CC = p_objDataRow[objColumn].ToString();
                            break;
                        case "Task Companies":
                            p_objMail.Companies = p_objDataRow[objColumn].ToString();
                            break;
                        case "Contacts":
                            p_objMail.Contacts = p_objDataRow[objColumn].ToString();
                            break;
                        case "Conversation Index":
                            try
                            {
                                // Only byte-array values are converted; any other type leaves
                                // ConversationIndex null. BitConverter text with the dashes
                                // removed turns bytes { 0x01, 0xAB } into "01AB".
                                if (p_objDataRow[objColumn].GetType().ToString().ToLower().Equals(("system.byte[]")))
                                {
                                    p_objMail.ConversationIndex = BitConverter.ToString((byte[])p_objDataRow[objColumn]).Replace("-", "");
                                }
                            }
                            catch
                            {
                            }
                            break;
                        case "Conversation Topic":
                            p_objMail.ConversationTopic = p_objDataRow[objColumn].ToString();
                            break;
                        // Dates are parsed with DateTime.Parse, so the text must be in a format
                        // the current culture accepts; otherwise the column is logged and skipped.
                        case "Creation Date":
                            if (p_objDataRow[objColumn] != DBNull.Value && p_objDataRow[objColumn].ToString() != "")
                            {
                                p_objMail.CreationTime = DateTime.Parse(p_objDataRow[objColumn].ToString());
                            }
                            break;
                        case "PrEntry ID":
                            p_objMail.EntryID = p_objDataRow[objColumn].ToString();
                            break;
                        case "Appointment Reminder Time":
                            if (p_objDataRow[objColumn] != DBNull.Value && p_objDataRow[objColumn].ToString() != "")
                            {
                                p_objMail.ReminderTime = DateTime.Parse(p_objDataRow[objColumn].ToString());
                            }
                            break;
                        case "PR_FLAG_ICON":
                            p_objMail.FlagIcon = int.Parse(p_objDataRow[objColumn].ToString());
                            break;
                        case "FollowUp":
                            p_objMail.FlagRequest = p_objDataRow[objColumn].ToString();
                            break;
                        case "Flags":
                            // Bit 0x01 marks the mail as read and bit 0x08 clears Sent. For
                            // example, a value of 9 (0x09) gives UnRead false and Sent false, and
                            // a value of 0 gives UnRead true and Sent true. The raw number is also
                            // kept in Flags.
                            int nRead = int.Parse(p_objDataRow[objColumn].ToString());
                            int nStatus = 0;
                            nStatus = ((nRead & 0x01) == 0x01) ? nStatus | 0x01 : nStatus;
                            p_objMail.UnRead = ((nRead & 0x01) == 0x01) ? false : true;
                            nStatus = ((nRead & 0x08) == 0x08) ? nStatus | 0x08 : nStatus;
                            p_objMail.Sent = ((nRead & 0x08) == 0x08) ? false : true;
                            p_objMail.Flags = nRead;
                            break;
                        case "Hide Attachments":
                            p_objMail.HidePaperClip = p_objDataRow[objColumn].ToString() == "1" ? true : false;
                            break;
                        case "HTML Email Body":
                            // Only the raw bytes are kept here. They are decoded after the loop,
                            // once the Internet Code Page column has been read, whatever its
                            // position in the table.
                            p_objMail.ByteArrHtmlBody = (byte[])p_objDataRow[objColumn];

                            break;
                        case "Importance Level":
                            // Only 0, 1 and 2 are accepted; any other number leaves the default of
                            // 1 set in initialize.
                            int nImportance = int.Parse(p_objDataRow[objColumn].ToString());
                            if (nImportance == 2 || nImportance == 1 || nImportance == 0)
                            {
                                p_objMail.Importance = nImportance;
                            }
                            break;
                        case "Internet Code Page":
                            p_objMail.InternetCodepage = int.Parse(p_objDataRow[objColumn].ToString());
                            break;
                        case "Modification Date":
                            if (p_objDataRow[objColumn] != DBNull.Value && p_objDataRow[objColumn].ToString() != "")
                            {
                                p_objMail.LastModificationTime = DateTime.Parse(p_objDataRow[objColumn].ToString());
                            }
                            break;
                        case "IPM Class":
                            p_objMail.IPMClass = p_objDataRow[objColumn].ToString();
                            break;

                        case "Mileage":
                            p_objMail.Mileage = p_objDataRow[objColumn].ToString();
                            break;
                        case "No Aging":
                            p_objMail.NoAging = p_objDataRow[objColumn].ToString() == "1" ? true : false;
                            break;
                        case "Global Delivery Report":
                            p_objMail.OriginatorDeliveryReportRequested = p_objDataRow[objColumn].ToString() == "1" ? true : false;
                            break;
                        case "Outllok Internal Version":
                            p_objMail.OutlookInternalVersion = int.Parse(p_objDataRow[objColumn].ToString());
                            break;
                        case "Outlook Version":
                            p_objMail.OutlookVersion = p_objDataRow[objColumn].ToString();
                            break;
                        case "Read Receipt":
                            p_objMail.ReadReceiptRequested = p_objDataRow[objColumn].ToString() == "1" ? true : false;
                            break;
                        case "Outlook Recipient Structure Name":
                            p_objMail.ReceivedByName = p_objDataRow[objColumn].ToString();
                            break;
                        case "Date":
                            if (p_objDataRow[objColumn] != DBNull.Value && p_objDataRow[objColumn].ToString() != "")
                            {
                                p_objMail.ReceivedDateTime = DateTime.Parse(p_objDataRow[objColumn].ToString());
                            }
                            break;
                        case "Reassignment Prohibited":
                            p_objMail.RecipientReassignmentProhibited = p_objDataRow[objColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Alarm":
                            p_objMail.ReminderSet = p_objDataRow[objColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Time":
                            if (p_objDataRow[objColumn] != DBNull.Value && p_objDataRow[objColumn].ToString() != "")
                            {
                                p_objMail.ReminderTime = DateTime.Parse(p_objDataRow[objColumn].ToString());
                            }
                            break;
                        case "RTF Compressed Body":
                            // Only non-empty byte arrays are decoded.
                            // GenericMessageItem.LzfuDecoderVersion2 writes its text into
                            // strUnicodValue, which becomes RTFBody.
                            if (p_objDataRow[objColumn].GetType().ToString().ToLower().Equals(("system.byte[]")))
                            {
                                byte[] byRTFBody = (byte[])p_objDataRow[objColumn];
                                if (byRTFBody != null && byRTFBody.Length > 0)
                                {
                                    GenericMessageItem.LzfuDecoderVersion2(byRTFBody, out strUnicodValue);
                                    p_objMail.RTFBody = strUnicodValue;
                                }
                            }
                            break;
                        case "Second Sender Address":
                            p_objMail.SenderEmailAddress = p_objDataRow[objColumn].ToString();
                            break;
                        case "Second Sender Access Method":
                            p_objMail.SenderEmailType = p_objDataRow[objColumn].ToString();
                            break;
                        case "Second Sender Structure":
                            // The value is cast to byte[] and written as uppercase hex with no
                            // separators. A value of another type fails the cast and is logged.
                            p_objMail.SenderEntryID = (byte[])p_objDataRow[objColumn] == null ? "" : BitConverter.ToString((byte[])p_objDataRow[objColumn]).Replace("-", "").ToString();
                            break;
                        case "Second Sender Structure Name":
                            p_objMail.SenderName = p_objDataRow[objColumn].ToString();
                            break;
                        case "Sensitivity":
                            int nSensitivity = int.Parse(p_objDataRow[objColumn].ToString());
                            // Sensitivity is accepted only in the range 0 to 3; any other value
                            // keeps the default 0.
                            if (nSensitivity == 3 || nSensitivity == 0 || nSensitivity == 1 || nSensitivity == 2)
                                p_objMail.Sensitivity = nSensitivity;
                            break;
                        case "Submit date":
                            if (p_objDataRow[objColumn] != DBNull.Value && p_objDataRow[objColumn].ToString() != "")
                            {
                                p_objMail.SentOn = DateTime.Parse(p_objDataRow[objColumn].ToString());
                            }
                            break;
                        case "Sender Address":
                            p_objMail.SentOnBehalfOfEmailAddress = p_objDataRow[objColumn].ToString();
                            break;
                        case "Sender Access Method":
                            p_objMail.SentOnBehalfOfEmailType = p_objDataRow[objColumn].ToString();
                            break;
                        case "Sender Structure":
                            p_objMail.SentOnBehalfOfEntryID = (byte[])p_objDataRow[objColumn] == null ? "" : BitConverter.ToString((byte[])p_objDataRow[objColumn]).Replace("-", "").ToString();
                            break;
                        case "Sender Structure Name":
                            p_objMail.SentOnBehalfOfName = p_objDataRow[objColumn].ToString();
                            break;
                        case "Message Size":
                            p_objMail.Size = int.Parse(p_objDataRow[objColumn].ToString());
                            break;
                        case "Email Subject":
                            // The subject is passed through TrimString from the base mapper before
                            // it is stored.
                            p_objMail.Subject = TrimString(p_objDataRow[objColumn].ToString());
                            break;
                        case "Sent To Address":
                            p_objMail.To = p_objDataRow[objColumn].ToString();
                            break;
                        case "Email InetAcctID":
                            p_objMail.InetAcctID = p_objDataRow[objColumn].ToString();
                            break;
                        case "Email InetAcctName":
                            p_objMail.InetAcctName = p_objDataRow[objColumn].ToString();
                            break;
                        case "Email RemoteEID":
                            // Like the sender structures, the value is written as hex without
                            // dashes, so the column must hold bytes.
                            p_objMail.RemoteEID = BitConverter.ToString((byte[])p_objDataRow[objColumn]).Replace("-", "").ToString();
                            break;
                        case "x-mailer":
                            p_objMail.XMailer = p_objDataRow[objColumn].ToString();
                            break;
                        case "Email NextSendAcct":
                            p_objMail.NextSendAcct = p_objDataRow[objColumn].ToString();
                            break;
                        case "Email PrimarySendAcct":
                            p_objMail.PrimarySentAcct = p_objDataRow[objColumn].ToString();
                            break;
                        case "Email Header":
                            p_objMail.TransportMessageHeader = p_objDataRow[objColumn].ToString();
                            break;
                        case "Message ID":
                            p_objMail.InternetMessageID = p_objDataRow[objColumn].ToString();
                            break;
                        case "PR_LIST_UNSUBSCRIBE_W":
                            p_objMail.ListUnsubscribe = p_objDataRow[objColumn].ToString();
                            break;
                    }
                }
                catch (Exception e)
                {
                    PSTReaderManager.m_objLogFile.Fatal("Error for column : " + objColumn.ColumnName);
                    PSTReaderManager.m_objLogFile.Fatal(e.Message);
                    PSTReaderManager.m_objLogFile.Fatal(e.StackTrace);
                }
            }
            // The HTML bytes are converted from the mail's code page to UTF-8 and then read as
            // UTF-8, which decodes them in that code page. InternetCodepage stays 0 from
            // initialize unless a column set it, so the ISO-8859-1 branch is taken only when a
            // column supplied -1. This block has no try, so a code page GetEncoding rejects throws
            // to the constructor's caller.
            if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
            {
                if (p_objMail.InternetCodepage != -1)
                    p_objMail.HTMLBody = System.Text.Encoding.UTF8.GetString(
                    System.Text.Encoding.Convert(
                         System.Text.Encoding.GetEncoding(p_objMail.InternetCodepage),
                         System.Text.Encoding.UTF8,
                          p_objMail.ByteArrHtmlBody));
                else
                    p_objMail.HTMLBody = System.Text.Encoding.UTF8.GetString(
                    System.Text.Encoding.Convert(
                         System.Text.Encoding.GetEncoding("iso-8859-1"),
                         System.Text.Encoding.UTF8,
                          p_objMail.ByteArrHtmlBody));
            }
            // A format of 0 means no Body Format column set it. The checks run in order: no HTML
            // body gives 3; HTML without RTF gives 2; HTML and RTF with an empty Body or
            // BodyPrefix gives 1. When all four texts are present, the format stays 0.
            if (p_objMail.BodyFormat == 0)
            {
                #region if BodyFormat is not defined
                if (string.IsNullOrEmpty(p_objMail.HTMLBody))
                    p_objMail.BodyFormat = 3;
                else if (string.IsNullOrEmpty(p_objMail.RTFBody))
                    p_objMail.BodyFormat = 2;
                else if (string.IsNullOrEmpty(p_objMail.Body) || string.IsNullOrEmpty(p_objMail.BodyPrefix))
                    p_objMail.BodyFormat = 1;
                #endregion
            }

            try
            {
                if (!string.IsNullOrEmpty(p_objMail.SenderName) && !string.IsNullOrEmpty(p_objMail.SenderEmailAddress) && !p_objMail.SenderName.Contains("@") && p_objMail.SenderEmailAddress.Contains("@"))
                    p_objMail.SenderEmailAddress = p_objMail.SenderName + " <" + p_objMail.SenderEmailAddress + ">";
                else if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                    p_objMail.SenderEmailAddress = p_objMail.SenderName;
            }
            catch { }

            // Each of the To, CC and BCC lists is converted through getEmailAddrFrmRecipientNames,
            // but only when recipients are present and that list is non-empty.
            if (p_objMail.Recipients != null)
            {
                if (!string.IsNullOrEmpty(p_objMail.To))
                {
                    p_objMail.To = getEmailAddrFrmRecipientNames(p_objMail, p_objMail.To);
                }

                if (!string.IsNullOrEmpty(p_objMail.CC))
                {
                    p_objMail.CC = getEmailAddrFrmRecipientNames(p_objMail, p_objMail.CC);
                }

                if (!string.IsNullOrEmpty(p_objMail.BCC))
                {
                    p_objMail.BCC = getEmailAddrFrmRecipientNames(p_objMail, p_objMail.BCC);
                }
            }
            return true;
        }

        /// <summary>
        /// Puts every listed mail field into a known starting state before the row is read. Most
        /// fields become null, false, 0 or DateTime.MinValue. The non-zero defaults are Flags 1,
        /// Importance 1, IPMClass "IPM.Note" and Sent true. readMailProperties relies on several of
        /// these: BodyFormat 0 triggers format inference, and Importance 1 and Sensitivity 0 stay
        /// in place when a column is out of range.
        /// </summary>
        private void initialize(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            #region Email Initialization
            p_objMail._Reserved4 = 0;
            p_objMail._Reserved5 = 0;
            p_objMail.AlternateRecipientAllowed = false;
            p_objMail.AutoForwarded = false;
            p_objMail.BCC = null;
            p_objMail.BillingInformation = null;
            p_objMail.Body = null;
            p_objMail.BodyFormat = 0;
            p_objMail.Categories = null;
            p_objMail.CC = null;
            p_objMail.Companies = null;
            p_objMail.ConversationIndex = null;
            p_objMail.ConversationTopic = null;
            p_objMail.CreationTime = DateTime.MinValue;
            p_objMail.DeferredDeliveryTime = DateTime.MinValue;
            p_objMail.DeleteAfterSubmit = false;
            p_objMail.DownloadPictures = false;
            p_objMail.EntryID = null;
            p_objMail.ExpiryTime = DateTime.MinValue;
            // Flags starts at 1, which has the read bit set, and UnRead starts as false to match.
            // A Flags column later replaces both values.
            p_objMail.Flags = 1;
            p_objMail.FlagDueBy = DateTime.MinValue;
            p_objMail.FlagIcon = 0;
            p_objMail.FlagRequest = null;
            p_objMail.FlagStatus = 0;
            p_objMail.HidePaperClip = false;
            p_objMail.HTMLBody = null;
            p_objMail.Importance = 1;
            p_objMail.IPMClass = "IPM.Note";
            p_objMail.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_NOTE;
            // The code page starts at 0 rather than -1, so without a code page column the HTML
            // body is decoded with GetEncoding(0), not ISO-8859-1.
            p_objMail.InternetCodepage = 0;
            p_objMail.LastModificationTime = DateTime.MinValue;
            p_objMail.Mileage = null;
            p_objMail.Modified = false;
            p_objMail.NoAging = false;
            p_objMail.OriginatorDeliveryReportRequested = false;
            p_objMail.OutlookInternalVersion = 0;
            p_objMail.OutlookVersion = null;
            p_objMail.Parent = null;
            p_objMail.ReadReceiptRequested = false;
            p_objMail.ReceivedByEntryID = null;
            p_objMail.ReceivedByName = null;
            p_objMail.ReceivedOnBehalfOfEntryID = null;
            p_objMail.ReceivedOnBehalfOfName = null;
            p_objMail.ReceivedDateTime = DateTime.MinValue;
            p_objMail.RecipientReassignmentProhibited = false;
            p_objMail.ReminderOverrideDefault = false;
            p_objMail.ReminderPlaySound = false;
            p_objMail.ReminderSet = false;
            p_objMail.ReminderSoundFile = null;
            p_objMail.ReminderTime = DateTime.MinValue;
            p_objMail.ReplyRecipientNames = null;
            p_objMail.RTFBody = null;
            p_objMail.SenderEmailAddress = null;
            p_objMail.SenderEmailType = null;
            p_objMail.SenderEntryID = null;
            p_objMail.SenderName = null;
            p_objMail.Sensitivity = 0;
            // Sent defaults to true; only a Flags value with bit 0x08 set turns it off.
            p_objMail.Sent = true;
            p_objMail.SentOn = DateTime.MinValue;
            p_objMail.SentOnBehalfOfEmailAddress = null;
            p_objMail.SentOnBehalfOfEmailType = null;
            p_objMail.SentOnBehalfOfEntryID = null;
            p_objMail.SentOnBehalfOfName = null;
            p_objMail.Size = 0;
            p_objMail.Subject = null;
            p_objMail.Submitted = null;
            p_objMail.To = null;
            p_objMail.UnRead = false;
            p_objMail.VotingOptions = null;
            p_objMail.VotingResponse = null;
            p_objMail.InetAcctID = null;
            p_objMail.InetAcctName = null;
            p_objMail.RemoteEID = null;
            p_objMail.XMailer = null;
            p_objMail.NextSendAcct = null;
            p_objMail.PrimarySentAcct = null;
            p_objMail.TransportMessageHeader = null;
            p_objMail.InternetMessageID = null;
            p_objMail.ListUnsubscribe = null;
            #endregion
        }
    }
}
