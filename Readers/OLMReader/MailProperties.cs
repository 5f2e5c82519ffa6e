/*
 * Defines the data holders for a mail item and its attachments, plus fixed text values for
 * recurrence pattern, free/busy status and importance. MailProperties carries one message's
 * headers, times, offsets and attachment list. AttachmentProperties describes one attachment
 * either by start and end offsets and a length or by a byte array, a path and a zip entry. The
 * three lookup classes expose their values as static fields.
 */
using System;
using System.Collections;
using System.Xml.XPath;

namespace TORTEZA.OLMReader
{
    #region Mail properties
    /// <summary>
    ///		Specifies mailProperties for each email 
    /// </summary>
    /// 
    public class MailProperties
    {
        public string StrSubject;
        public string StrSenderName;
        public string StrSenderEmailAddr;
        public string StrTo;
        public string StrCC;
        public string StrBcc;
        public string StrFileName;
        public string StrFolderPath;
        /// <summary>
        /// Neither DateTime is set in the constructor, so an unfilled time stays at
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ObjReceivedTime;
        public DateTime ObjSentTime;
        public long LngStartOffset;
        public long LngEndOffset;
        public int IntAttachCount;
        public int IntIsAttachment;
        /// <summary>
        /// The constructor does not create this list, so it is null until a caller assigns one;
        /// code that adds attachments must create it first.
        /// </summary>
        public ArrayList ObjArrayAttachments;
        public MailProperties()
        {
            StrSubject = string.Empty;
            StrSenderName = string.Empty;
            StrSenderEmailAddr = string.Empty;
            StrTo = string.Empty;
            StrCC = string.Empty;
            StrBcc = string.Empty;
            StrFileName = string.Empty;
            StrFolderPath = string.Empty;
        }
    }
    #endregion

    #region Attachment Properties

    /// <summary>
    /// Attachment Properties
    /// </summary>
    public class AttachmentProperties
    {
        public string StrFileName;
        public string StrRawFilePath;
        public long LngStartOffset;
        public long LngEndOffset;
        public long LngFileLength;
        /// <summary>
        /// Unlike StrFileName and StrRawFilePath, the constructor leaves FilePath, Data and the zip
        /// entry null, and the offsets and the length start at 0.
        /// </summary>
        public string FilePath;
        public byte[] Data;

        public ZipFileEntry m_objZipFileEntry;
        public AttachmentProperties()
        {
            StrFileName = string.Empty;
            StrRawFilePath = string.Empty;
        }

    }
    #endregion

    #region Recurrence pattern to get the type of calendar(Appointment) type
    /// <summary>
    /// Class to hold the recurrence pattern types
    /// </summary>
    public class RecPattern
    {
        /// <summary>
        /// These are static fields, not constants, so their values are read at run time and can be
        /// reassigned by any code that can see the class.
        /// </summary>
        public static string AbsoluteYearly = "Absolute Yearly";
        public static string RelativeYearly = "Relative Yearly";
        public static string AbsoluteMonthly = "Absolute Monthly";
        public static string RelativeMonthly = "Relative Monthly";
        public static string Weekly = "Weekly";
        public static string Daily = "Daily";
    }
    #endregion

    #region Status from Outlook
    /// <summary>
    /// Status list from outlook
    /// </summary>
    public class Status
    {
        public static string StrCompleted = "Complete";
        public static string StrFree = "Free";
        public static string StrTentative = "Tentative";
        public static string StrBusy = "Busy";
        public static string StrOutOfOffice = "OutOfOffice";
    }
    #endregion

    #region Priority from Outlook
    /// <summary>
    /// Importance list from outlook
    /// </summary>
    public class Importance
    {
        public static string StrHigh = "High";
        public static string StrNormal = "Normal";
        public static string StrLow = "Low";
    }
    #endregion
}
