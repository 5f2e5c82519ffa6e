/*
 * Builds identity strings for mailbox items so that copies of the same item can be matched. Mail
 * produces an uppercase MD5 hex digest, either from a caller-chosen list of property names or from
 * a fixed field layout. Contacts, appointments, journals, tasks and notes produce plain
 * comma-separated strings of key fields. Each item method reads properties, normalises them
 * (trimming, doubling single quotes, zero-padding date parts through createDateTime or
 * ANSIDateFormat) and joins them in a fixed order, so any change to that order or format changes
 * every result. Every method catches its own exceptions, logs them through the shared static
 * logger and returns whatever it had built so far.
 */
using System;
using System.Text;
using System.Collections.Generic;
using TORTEZA.MessagingHelper;
using System.Reflection;
using System.Security.Cryptography;
using TORTEZA.SysMessagingItems;



namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Has no instance fields; the only shared state is the static logger, used by every method and
    /// every instance.
    /// </summary>
    class HashCodeCalculator
    {
        private const string CLASS_NAME = "HashCodeCalculator";
        /// <summary>
        /// Shared by all instances. Each catch block records the class name, the method name and
        /// the exception here instead of rethrowing, so callers see failures only as null, empty or
        /// partial return values.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");

        /// <summary>
        /// Builds a mail digest from the listed properties, processed in list order. Each non-empty
        /// piece is appended with a trailing comma, trailing commas are trimmed and the whole
        /// string is MD5-hashed. Names are matched case-insensitively against the special cases
        /// below and otherwise looked up by reflection. If the list is empty or yields no pieces,
        /// retStr is still null when TrimEnd runs; that throws, is logged, and the method returns
        /// null. A failure part-way returns the unhashed partial string.
        /// </summary>
        internal string getMailHashCode(Mail p_objMail, List<string> MD5PropertyList)
        {
            string retStr = null;
            string sSenderMailAddress = string.Empty;
            string sTemp = string.Empty;
            string sDateTime = null;
            string sAttachmentFileName = string.Empty;
            string strTemp = string.Empty;

            try
            {
                // A name listed twice contributes its piece twice, so both list order and
                // duplicates change the digest.
                foreach (string Pname in MD5PropertyList)
                {
                    // Lowercasing affects only the switch; the default branch still passes the
                    // original Pname to reflection.
                    switch (Pname.ToLower())
                    {
                        #region Received Date-Time
                        case "receiveddatetime":
                            {
                                bool flag = (p_objMail.ReceivedDateTime == null);
                                sDateTime = p_objMail.ReceivedDateTime.ToString();

                                // createDateTime takes day, month, second, minute, hour, year in
                                // that order. A time of 09:05:00 yields 09:04:00 because a zero
                                // second steps the minute back; 09:05:07 passes through unchanged.
                                sDateTime = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month, p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute, p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);

                                if (!string.IsNullOrEmpty(sDateTime))
                                    retStr += sDateTime + ",";

                                sTemp = null;

                                break;
                            }
                        #endregion
                        #region AttachmentsFilenames
                        // The label is spelled attachmentsfilename, with an s, while the count
                        // case below is attachmentcount; list entries must use these exact
                        // spellings, in any letter case.
                        case "attachmentsfilename":
                            {
                                if (p_objMail.Attachments != null)
                                {
                                    for (int iCntr = 0; iCntr < p_objMail.Attachments.Count; iCntr++)
                                    {
                                        // Each item is cast to Attachment, so a collection holding
                                        // anything else throws InvalidCastException, which the
                                        // outer catch logs. Names are joined with dashes: files
                                        // a.txt and b.pdf give a.txt-b.pdf once the trailing dash
                                        // is trimmed.
                                        sAttachmentFileName = sAttachmentFileName + ((Attachment)p_objMail.Attachments[iCntr]).FileName + "-";
                                    }
                                }

                                // An empty collection, or attachments whose names are all empty,
                                // adds no piece: two empty names build "--", which trims to an
                                // empty string.
                                if (!string.IsNullOrEmpty(sAttachmentFileName))
                                {
                                    // TrimEnd removes every trailing dash, including any that end
                                    // the last file name itself.
                                    sAttachmentFileName = sAttachmentFileName.TrimEnd('-');
                                    retStr += sAttachmentFileName + ",";
                                }

                                // Reset so a second attachmentsfilename entry in the list starts
                                // fresh; in C# a null string concatenates as empty.
                                sAttachmentFileName = null;

                                break;
                            }
                        #endregion
                        #region AttachmentsCount
                        // Uses Attachments.Count rather than an AttachmentCount property, because
                        // this lowered name never reaches the reflection branch. A null collection
                        // adds nothing, while an empty one adds 0.
                        case "attachmentcount":
                            {
                                if (p_objMail.Attachments != null)
                                {
                                    retStr += p_objMail.Attachments.Count + ",";
                                }
                                break;
                            }
                        #endregion
                        #region Body
                        // Only one body source is used, chosen in priority order: HTMLBody,
                        // ByteArrHtmlBody, RTFBody, Body, BodyPrefix. If all of them are empty,
                        // the mail contributes no body piece.
                        case "body":
                            {
                                #region HTMLBODY
                                // Because this checks for empty as well as null, an empty HTMLBody
                                // falls through to the byte-array and text bodies.
                                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                                {
                                    strTemp = p_objMail.HTMLBody.Trim();

                                    // Every space is stripped after trimming, so HTML that differs
                                    // only in spaces hashes the same; tabs and newlines inside it
                                    // are kept. This is the only body branch that appends a comma
                                    // after its hash.
                                    retStr += createMD5Hash(strTemp.Replace(" ", string.Empty)) + ",";

                                    strTemp = null;
                                    // Leaves the switch so that the fallback bodies below are not
                                    // examined.
                                    break;
                                }
                                #endregion

                                #region RTF BODY
                                // Raw bytes take precedence over RTFBody, Body and BodyPrefix.
                                if ((p_objMail.ByteArrHtmlBody != null) && (p_objMail.ByteArrHtmlBody.Length > 0))
                                {
                                    // ASCII decoding turns each byte above 0x7F into a question
                                    // mark before hashing.
                                    strTemp = System.Text.Encoding.ASCII.GetString(p_objMail.ByteArrHtmlBody);
                                    // No comma follows this hash or those of the later fallbacks,
                                    // so the hash joins directly to the next piece; the final
                                    // digest depends on that exact joining.
                                    retStr += createMD5Hash(strTemp);
                                    strTemp = null;
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                                {
                                    strTemp = p_objMail.RTFBody.Trim();
                                    retStr += createMD5Hash(strTemp);
                                    strTemp = null;
                                }
                                #endregion RTF BODY

                                #region PLAIN TEXTBODY
                                else if (!string.IsNullOrEmpty(p_objMail.Body))
                                {
                                    strTemp = p_objMail.Body.Trim();
                                    retStr += createMD5Hash(strTemp);
                                    strTemp = null;
                                }
                                #endregion

                                #region EMAIL'S BODYPREFIX
                                else if (!string.IsNullOrEmpty(p_objMail.BodyPrefix))
                                {
                                    strTemp = p_objMail.BodyPrefix.Trim();
                                    retStr += createMD5Hash(strTemp);
                                    strTemp = null;
                                }
                                #endregion
                                break;
                            }
                        #endregion
                        #region Other mail properties
                        default:
                            {
                                // Reflection reads any public property whose name matches Pname
                                // exactly, case included; an unknown name contributes nothing.
                                // Convert.ToString turns a null value into an empty string, which
                                // is then skipped like any other empty value.
                                System.Type objMailType = p_objMail.GetType();
                                if (objMailType.GetProperty(Pname) != null)
                                {
                                    string s = Convert.ToString(objMailType.GetProperty(Pname).GetValue(p_objMail, null));
                                    if (!string.IsNullOrEmpty(s))
                                        retStr += s + ",";
                                }

                                break;
                            }
                        #endregion

                    }
                }

                // TrimEnd removes all trailing commas; on a null retStr this call throws and the
                // catch path returns null.
                retStr = retStr.TrimEnd(',');
                // The result is 32 uppercase hexadecimal characters produced by createMD5Hash.
                retStr = createMD5Hash(retStr);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHashCode", ex);
            }
            sSenderMailAddress = null;
            sTemp = null;
            sDateTime = null;
            sAttachmentFileName = null;
            strTemp = null;

            return retStr;
        }

        /// <summary>
        /// Builds a fixed-layout mail digest: sender, subject, received time, AttachmentCount and
        /// the dash-joined attachment names, separated by commas. The MD5 of one body follows
        /// immediately, and the whole string is then hashed again. Its body order (HTMLBody, Body,
        /// RTFBody, BodyPrefix) and its null-only checks differ from the list-driven overload, so
        /// the two overloads give different digests for the same mail. On an exception, the
        /// partially built, unhashed string is returned.
        /// </summary>
        internal string getMailHashCode(Mail p_objMail)
        {
            string strSub = string.Empty;
            string strSenderEmailAddr = string.Empty;
            string strDateTime = null;
            string strDelimeter;
            int iCntr;
            string strAttachmentFileName = string.Empty;
            string strBody = string.Empty;
            string strHashCode = string.Empty;
            try
            {
                #region Subject

                // A null or empty subject becomes an empty slot, so the comma layout stays fixed.
                if (string.IsNullOrEmpty(p_objMail.Subject))
                {
                    strSub = "";
                }
                else
                {

                    strSub = p_objMail.Subject;
                    strSub = strSub.Trim();

                    // Single quotes are doubled, so a subject of Don't becomes Don''t in the
                    // hashed text.
                    strSub = strSub.Replace("'", "''");

                }
                #endregion
                #region Sender Email Address

                if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                {
                    strSenderEmailAddr = "";
                }
                else
                {
                    strSenderEmailAddr = p_objMail.SenderEmailAddress;

                    // The address is quoted the same way, but it is trimmed only when joined
                    // below.
                    strSenderEmailAddr = strSenderEmailAddr.Replace("'", "''");

                }
                #endregion
                #region Received Date-Time
                {
                    bool flag = (p_objMail.ReceivedDateTime == null);
                    strDateTime = p_objMail.ReceivedDateTime.ToString();

                    // Same zero-second rule as the list-driven overload: a received time ending in
                    // :00 moves back one minute unless the minute is already 0.
                    strDateTime = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month, p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute, p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);
                }
                #endregion
                #region AttachmentsFilenames and AttachmentsCount
                if (p_objMail.Attachments != null)
                {
                    // Each item must be an Attachment; names are joined with dashes, as in the
                    // list-driven overload.
                    for (iCntr = 0; iCntr < p_objMail.Attachments.Count; iCntr++)
                        strAttachmentFileName = strAttachmentFileName + ((Attachment)p_objMail.Attachments[iCntr]).FileName + "-";
                }

                // With no attachments this is an empty string, and the layout still keeps its
                // comma slot.
                strAttachmentFileName = strAttachmentFileName.TrimEnd('-');
                strDelimeter = ",";

                // The count comes from the AttachmentCount property, not from Attachments.Count,
                // so the two values need not agree. The body hash is appended below with no
                // separator.
                strHashCode = strSenderEmailAddr.Trim() + strDelimeter + strSub.Trim() + strDelimeter + strDateTime.Trim() + strDelimeter + p_objMail.AttachmentCount + strDelimeter + strAttachmentFileName.Trim();
                #endregion
                #region BODY OF EMAIL

                #region HTMLBODY
                // This is a null check only: an empty HTMLBody is still chosen, hashes the empty
                // string and stops the fallbacks. HTML spaces are not removed here, unlike in the
                // list-driven overload.
                if (p_objMail.HTMLBody != null)
                {
                    strBody = p_objMail.HTMLBody.Trim();
                    strHashCode = strHashCode + createMD5Hash(strBody);
                    strBody = null;
                }
                #endregion

                #region PLAIN TEXTBODY
                else if (p_objMail.Body != null)
                {
                    strBody = p_objMail.Body.Trim();
                    strHashCode = strHashCode + createMD5Hash(strBody);
                    strBody = null;
                }
                #endregion

                #region RTF BODY
                else if (p_objMail.RTFBody != null)
                {
                    strBody = p_objMail.RTFBody.Trim();
                    strHashCode = strHashCode + createMD5Hash(strBody);
                    strBody = null;
                }
                #endregion

                #region EMAIL'S BODYPREFIX
                else if (p_objMail.BodyPrefix != null)
                {
                    strBody = p_objMail.BodyPrefix.Trim();
                    strHashCode = strHashCode + createMD5Hash(strBody);
                    strBody = null;
                }
                #endregion
                #endregion
                // Hashing the concatenation gives a 32-character uppercase hex result, whatever
                // the field lengths.
                strHashCode = createMD5Hash(strHashCode);

            }
            // Catch Error, if any
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHashCode", ex);
            }
            finally
            {

                strSub = null;
                strSenderEmailAddr = null;
                strDateTime = null;
                strAttachmentFileName = null;
                strBody = null;

            }
            return strHashCode;
        }

        /// <summary>
        /// Function Name    : getContactHashCode
        /// Argument         : ContactItem
        /// Return           : String 
        /// Description      : This functions returns the hash string of a contact using key properties 
        ///                          
        /// </summary>               
        internal string getContactHashCode(ContactItem p_objContact)
        {
            // Returns the plain, unhashed text FullName,Email1Address,FileAs, each field with
            // single quotes doubled and trimmed. Null or empty fields leave empty slots between
            // the commas.
            string strFullName = "";
            string strEmail1Address = "";
            string strFileAs = "";
            string strHashCode = "";
            try
            {
                #region Name And FullName
                if (string.IsNullOrEmpty(p_objContact.FullName))
                {
                    strFullName = "";
                }
                else
                {
                    strFullName = p_objContact.FullName;
                    strFullName = strFullName.Replace("'", "''");
                }
                if (string.IsNullOrEmpty(p_objContact.Email1Address))
                {
                    strEmail1Address = "";
                }
                else
                {
                    strEmail1Address = p_objContact.Email1Address;
                    strEmail1Address = strEmail1Address.Replace("'", "''");
                }
                #endregion

                #region FileAs And E-mail1Address

                if (string.IsNullOrEmpty(p_objContact.FileAs))
                {
                    strFileAs = "";
                }
                else
                {
                    strFileAs = p_objContact.FileAs;
                    strFileAs = strFileAs.Replace("'", "''");
                }
                #endregion
                // Example: FullName Sales Team, no address and FileAs Team, Sales give Sales
                // Team,,Team, Sales.
                strHashCode = strFullName.Trim() + "," + strEmail1Address.Trim() + "," + strFileAs.Trim();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getContactHashCode", ex);
            }
            return strHashCode;
        }
        /// <summary>
        /// Function Name    : getCalenderHashCode
        /// Argument         : AppointmentItem
        /// Return           : String
        /// Description      : This functions returns the hash string of an Appointment using Location,
        ///                     Start Date-Time and Subject as key properties 
        ///                          
        /// </summary>                       
        internal string getCalenderHashCode(AppointmentItem p_objCalender)
        {
            // The start date-time is part of the hash string so that appointments
            // having the same subject and location are told apart.
            string strSub = null;
            // Returns plain text in the form Location,Start,Subject, not an MD5 digest. The
            // subject is trimmed and quote-doubled; the location is quote-doubled but not trimmed,
            // so surrounding spaces in it change the result.
            string strlocation = null;
            string strStartDateTime = "";
            string strHashCode = "";
            try
            {
                #region Subject & Location Details
                if (string.IsNullOrEmpty(p_objCalender.Subject))
                {
                    strSub = "";
                }
                else
                {
                    strSub = p_objCalender.Subject;
                    strSub = strSub.Trim();
                    strSub = strSub.Replace("'", "''");
                }
                if (string.IsNullOrEmpty(p_objCalender.Location))
                {
                    strlocation = "";
                }
                else
                {
                    strlocation = p_objCalender.Location;
                    strlocation = strlocation.Replace("'", "''");
                }
                #endregion

                #region Calender Start Date-Time Details
                // OnlyDate is false, so the start is rendered as year-MM-dd HH:mm:ss with no
                // minute adjustment: hour 9, minute 4, second 0 gives 09:04:00.
                strStartDateTime = ANSIDateFormat(p_objCalender.Start.Year, p_objCalender.Start.Month, p_objCalender.Start.Day, p_objCalender.Start.Hour, p_objCalender.Start.Minute, p_objCalender.Start.Second,false);

                strHashCode = strlocation + "," + strStartDateTime + "," + strSub.Trim();
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getCalenderHashCode", ex);
            }
            return strHashCode;
        }

        /// <summary>
        /// Function Name    : getJournalHashCode
        /// Argument         : JournalItem
        /// Return           : String 
        /// Description      : This functions returns the hash string of a Journal using Subject,Type and 
        ///                     Start Date-time properties         
        ///                          
        /// </summary>                       
        internal string getJournalHashCode(JournalItem p_objJournal)
        {
            // Returns plain text in the form Subject,Type,Start. Only the subject has its quotes
            // doubled; Type is copied as is, and both are trimmed when joined.
            string strSub = "";
            string strType = "";
            string strStartDateTime = "";
            string strHashCode = "";
            try
            {
                #region Subject And Type

                if (string.IsNullOrEmpty(p_objJournal.Subject))
                {
                    strSub = "";
                }
                else
                {
                    strSub = p_objJournal.Subject;
                    strSub = strSub.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objJournal.Type))
                {
                    strType = "";
                }
                else
                {
                    strType = p_objJournal.Type;
                }
                #endregion

                #region Journal Start Date-Time Details
                // Unlike the mail path, a zero second is kept here, so the minute is never stepped
                // back.
                strStartDateTime = ANSIDateFormat(p_objJournal.Start.Year, p_objJournal.Start.Month, p_objJournal.Start.Day, p_objJournal.Start.Hour, p_objJournal.Start.Minute, p_objJournal.Start.Second,false);

                strHashCode = strSub.Trim() + "," + strType.Trim() + "," + strStartDateTime;
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getJournalHashCode", ex);
            }
            return strHashCode;
        }

        /// <summary>
        /// Function Name    : getTaskHashCode
        /// Argument         : TaskItem
        /// Return           : String 
        /// Description      : This functions returns the hash string of a Task using Subject, Categories,
        ///                     Owner and Start Date-Time properties          
        ///                          
        /// </summary>                       
        internal string getTaskHashCode(TaskItem p_objTask)
        {
            // Returns plain text in the form Subject,Categories,Owner,StartDate. Only the subject
            // is quote-doubled, and all three text fields are trimmed when joined; an empty
            // category or owner leaves an empty slot between commas.
            string strSub = "";
            string strCategory = "";
            string strOwner = "";
            string strStartDateTime = "";
            string strHashCode = "";
            try
            {
                #region Subject,Category And Owner

                if (string.IsNullOrEmpty(p_objTask.Subject))
                {
                    strSub = "";
                }
                else
                {
                    strSub = p_objTask.Subject;
                    strSub = strSub.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objTask.Categories))
                {
                    strCategory = "";
                }
                else
                {
                    strCategory = p_objTask.Categories;
                }
                if (string.IsNullOrEmpty(p_objTask.Owner))
                {
                    strOwner = "";
                }
                else
                {
                    strOwner = p_objTask.Owner;
                }
                #endregion

                #region Task Start Date-Time 
                // Each part of StartDate is read separately and zero-padded to two digits by
                // ANSIDateFormat, except the year.
                strStartDateTime = ANSIDateFormat(p_objTask.StartDate.Year, p_objTask.StartDate.Month, p_objTask.StartDate.Day, p_objTask.StartDate.Hour, p_objTask.StartDate.Minute, p_objTask.StartDate.Second,false);

                strHashCode = strSub.Trim() + "," + strCategory.Trim() + "," + strOwner.Trim() + "," + strStartDateTime;
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getTaskHashCode", ex);
            }
            return strHashCode;
        }

        /// <summary>
        /// Function Name    : getNoteHashCode
        /// Argument         : NoteItem
        /// Return           : String 
        /// Description      : This functions returns the hash string of a Note using Received Date-Time 
        ///                     and Subject properties          
        ///                          
        /// </summary>                       
        internal string getNoteHashCode(NoteItem p_objNote)
        {
            // Returns plain text made of the received time with its second advanced by one, then a
            // comma, then the subject with its quotes doubled and trimmed.
            int iDate = 0;
            int iMonth = 0;
            int iMinute = 0;
            int iSecond = 0;
            int iHour = 0;
            int iDecr = 0;
            int iIncre = 0;
            string strSub = "";
            string strHour = "";
            string sbegSecond = "";
            string sEndSecond = "";
            string sbegTime = "";
            string sEndTime = "";
            string sBegDate = "";
            string sDatePeriod = "";
            string strNoteHashCode = "";
            try
            {
                #region Subject And Date Time
                if (string.IsNullOrEmpty(p_objNote.Subject))
                {
                    strSub = "";
                }
                else
                {
                    strSub = p_objNote.Subject;
                    strSub = strSub.Replace("'", "''");
                }

                #region Date Time of Note
                iDate = p_objNote.ReceivedTime.Day;
                iMonth = p_objNote.ReceivedTime.Month;
                iMinute = p_objNote.ReceivedTime.Minute;
                iSecond = p_objNote.ReceivedTime.Second;
                iHour = p_objNote.ReceivedTime.Hour;

                #region Continuise Check Hour
                // Each part below is zero-padded by hand to two digits; the year is left unpadded.
                if (iHour < 10)
                {
                    strHour = "0" + iHour.ToString();
                }
                else
                {
                    strHour = iHour.ToString();
                }
                #endregion

                // sEndTime first holds the padded minute; it is overwritten with the full end
                // timestamp once both strings are formatted.
                if (iMinute < 10)
                {
                    sEndTime = "0" + iMinute.ToString();
                }
                else
                {
                    sEndTime = iMinute.ToString();
                }

                if (iSecond > 0)
                {
                    iDecr = iSecond - 1;
                    if (iDecr < 10)
                    {
                        sbegSecond = "0" + iDecr.ToString();
                    }
                    else
                    {
                        sbegSecond = iDecr.ToString();
                    }
                }
                else
                {
                    iDecr = iSecond;
                    sbegSecond = "0" + iDecr.ToString();
                }

                // The end second is the received second plus one: 20 gives 21 and 8 gives 09. For
                // 59, iIncre keeps its initial 0, so the second becomes 00 while the minute, hour
                // and date stay unchanged.
                if (iSecond < 59)
                {
                    iIncre = iSecond + 1;
                    if (iIncre < 10)
                    {
                        sEndSecond = "0" + iIncre.ToString();
                    }
                    else
                    {
                        sEndSecond = iIncre.ToString();
                    }
                }
                else
                {
                    iDecr = iSecond;
                    sEndSecond = "0" + iIncre.ToString();
                }


                // Day and month are padded like the time parts.
                if (iDate < 10)
                {
                    sBegDate = "0" + iDate.ToString();
                }
                else
                {
                    sBegDate = iDate.ToString();
                }

                if (iMonth < 10)
                {
                    sDatePeriod = "0" + iMonth.ToString();
                }
                else
                {
                    sDatePeriod = iMonth.ToString();
                }

                StringBuilder begTime = new StringBuilder(100);
                StringBuilder endTime = new StringBuilder(100);

                begTime.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", p_objNote.ReceivedTime.Year, sDatePeriod, sBegDate, strHour, sEndTime, sbegSecond);
                // Uses the same year, date, hour and minute as the received time; only the seconds
                // part differs from the received value.
                endTime.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", p_objNote.ReceivedTime.Year, sDatePeriod, sBegDate, strHour, sEndTime, sEndSecond);

                sbegTime = begTime.ToString();
                sEndTime = endTime.ToString();

                // endTime is a StringBuilder; concatenation calls its ToString, so this equals the
                // formatted end time followed by a comma and the subject, for example ending in
                // 14:30:21,Subject.
                strNoteHashCode = endTime + "," + strSub.Trim();

                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getNoteHashCode", ex);
            }
            return strNoteHashCode;
        }

        /// <summary>  
        /// Name    :    createDateTime
        /// <summary>  
        /// This function creates a datetime from structure elements based
        /// on args
        /// <summary>			
        /// <param name="p_iDay">Received Day</param>
        /// <param name="p_iMonth">Received Month</param>
        /// <param name="p_iSec">Received Second</param>
        /// <param name="p_iMin">Received Minutes</param>
        /// <param name="p_iHr">Received Hour</param>
        /// <param name="p_iYear">Received Yr </param>
        /// <returns>A modified datetime is returned</returns> 
        private string createDateTime(int p_iDay, int p_iMonth, int p_iSec,
                                                                            int p_iMin, int p_iHr, int p_iYear)
        {

            // Renders the parts as year-MM-dd HH:mm:ss, padding every part except the year to two
            // digits. A second of 0 is written as 00 and also lowers the minute by one when the
            // minute is above 0. Nonzero seconds, the hour and the date always pass through
            // unchanged.
            int iDate = 0;
            int iMonth = 0;
            int iMinute = 0;
            int iSecond = 0;
            int iHour = 0;
            int iIncre = 0;

            string sDate = "";
            string sMonth = "";
            string sNewSecond = "";
            string sNewMinute = "";
            string sNewHour = "";
            string sNewYear = "";

            string sNewTime = "";
            string sNewDateTime = "";
            try
            {
                {
                    iDate = p_iDay;
                    iMonth = p_iMonth;
                    iSecond = p_iSec;
                    iMinute = p_iMin;
                    iHour = p_iHr;
                    sNewYear = p_iYear.ToString();

                    if (iSecond > 0)
                    {
                        iIncre = iSecond;
                        if (iIncre < 10)
                        {
                            sNewSecond = "0" + iIncre.ToString();
                        }
                        else
                        {
                            sNewSecond = iIncre.ToString();
                        }
                    }
                    else
                    {
                        iIncre = iSecond;

                        // 10:15:00 becomes 10:14:00, while 10:00:00 stays 10:00:00 because the
                        // hour is never touched.
                        if (iMinute > 0)
                            iMinute--;
                        sNewSecond = "0" + iIncre.ToString();
                    }


                    if (iMinute < 10)
                    {
                        sNewMinute = "0" + iMinute.ToString();
                    }
                    else
                    {
                        sNewMinute = iMinute.ToString();
                    }

                    if (iHour < 10)
                    {
                        sNewHour = "0" + iHour.ToString();
                    }
                    else
                    {
                        sNewHour = iHour.ToString();
                    }

                    if (iDate < 10)
                    {
                        sDate = "0" + iDate.ToString();
                    }
                    else
                    {
                        sDate = iDate.ToString();
                    }

                    if (iMonth < 10)
                    {
                        sMonth = "0" + iMonth.ToString();
                    }
                    else
                    {
                        sMonth = iMonth.ToString();
                    }

                    StringBuilder begTime = new StringBuilder(100);
                    // The year is not padded, so a year below 1000 yields fewer than four digits.
                    begTime.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", sNewYear, sMonth, sDate, sNewHour, sNewMinute, sNewSecond);
                    sNewDateTime = begTime.ToString();


                }
            }
            //Catch Error, if any
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "createDateTime", ex);
            }
            return sNewDateTime;

        }
        /// <summary>  
        /// Name    :    createMD5Hash
        /// <summary>  
        /// This function creates MD5 hash from String
        /// <summary> 
        /// <param name="input">String</param>	
        /// <returns>String hash</returns>           
        private string createMD5Hash(string input)
        {
            // Encodes the input as ASCII, hashes it with MD5 and writes the 16-byte hash as 32
            // uppercase hexadecimal characters. Characters outside ASCII become question marks
            // before hashing, so strings that differ only in such characters give the same digest.
            // A null input makes GetBytes throw; the exception is logged and an empty string is
            // returned.
            StringBuilder sb = new StringBuilder();
            try
            {
                MD5 md5 = MD5.Create();
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hash = md5.ComputeHash(inputBytes);

                for (int i = 0; i < hash.Length; i++)
                {
                    // X2 gives two uppercase hex digits per byte, keeping leading zeros: byte 10
                    // becomes 0A.
                    sb.Append(hash[i].ToString("X2"));
                }

            }
            //Catch Error, if any
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "createMD5Hash", ex);
            }
            return sb.ToString();

        }

        /// <summary>  
        /// Name            :   ANSIDateFormat
        /// <summary>  
        /// This function reformats given Date and Time according to 24 hour format
        /// <summary> 
        /// <param name="p_iYear">Year</param>	
        /// <param name="p_iMonth">Month</param>	
        /// <param name="p_iDay">Open Date</param>
        /// <param name="p_iHr">Hour</param>
        /// <param name="p_iMin">Minute</param>
        /// <param name="p_iSec">Second</param>
        /// <param name="OnlyDate">Return the date part only</param>
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec,bool OnlyDate)
        {
            // Zero-pads month, day, hour, minute and second to two digits and leaves the year as
            // given; unlike createDateTime, it never adjusts the minute. With OnlyDate true, only
            // year-MM-dd is returned, but every caller in this class passes false. On an exception
            // the empty string is returned.
            int iDay = 0;
            int iMonth = 0;
            int iHour = 0;
            int iMinute = 0;
            int iSec = 0;
            string sSec = "";
            string sMinute = "";
            string sHour = "";
            string sDay = "";
            string sdate = "";
            string sMonth = "";
            string sReturn = "";
            try
            {
                iMonth = p_iMonth;
                iDay = p_iDay;
                iHour = p_iHr;
                iMinute = p_iMin;
                iSec = p_iSec;
                sdate = p_iYear.ToString();

                if (iMonth < 10)
                {
                    sMonth = "0" + iMonth.ToString();
                }
                else
                {
                    sMonth = iMonth.ToString();
                }
                if (iDay < 10)
                {
                    sDay = "0" + iDay.ToString();
                }
                else
                {
                    sDay = iDay.ToString();
                }

                if (iHour < 10)
                {
                    sHour = "0" + iHour.ToString();
                }
                else
                {
                    sHour = iHour.ToString();
                }

                if (iMinute < 10)
                {
                    sMinute = "0" + iMinute.ToString();
                }
                else
                {
                    sMinute = iMinute.ToString();
                }
                if (iSec < 10)
                {
                    sSec = "0" + iSec.ToString();
                }
                else
                {
                    sSec = iSec.ToString();
                }

                StringBuilder begTime = new StringBuilder(100);
                // Month 3, day 5 with hour 9, minute 4 and second 0 gives -03-05 09:04:00 after
                // the year.
                if (OnlyDate)
                {
                    begTime.AppendFormat("{0}-{1}-{2}", sdate, sMonth, sDay);
                }
                else
                {
                    begTime.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", sdate, sMonth, sDay, sHour, sMinute, sSec);
                }
                sReturn = begTime.ToString();
            }
            //Catch Error, if any
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ANSIDateFormat", ex);
            }
            return sReturn;

        }

    }
}
