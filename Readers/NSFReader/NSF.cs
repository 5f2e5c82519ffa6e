/*
 * Holds the fields read from one Domino mail document, plus string constants for view and folder
 * names and two attachment codes. NSFProperties is a plain bag of internal fields whose
 * constructor gives every string and date a non-null default. NSF_MessageClass only declares
 * constants, each view or folder name written as ($Name).
 */
#region Using Directives
using System;
using System.Collections;

using Domino;
using Logger;
#endregion

namespace TORTEZA.NSFReader
{
    /// <summary>
    /// This class holds the NSF Properties
    /// </summary>
    public class NSFProperties
    {
        /// <summary>
        /// Created empty by the constructor, so items can be added without a null check.
        /// </summary>
        internal ArrayList Attachmentlist;
        /// <summary>
        /// The three counts, Importance and the two bool fields are not set by the constructor, so
        /// they start at 0 and false.
        /// </summary>
        internal int count_CC;
        internal int count_BCC; 
        internal int count_Sendto; 
        internal int Importance; 
        internal string EnterBlindCopyTo; 
        internal string BlindCopyTo; 
        internal string CopyTo; 
        internal string From; 
        internal string FromAddr;
        internal string Body; 
        internal string SendTo; 
        internal string Received; 
        internal string DeliveryPriority; 
        internal string Size; 
        internal string InetHeader; 
        internal string Form;
        internal string ConfidentialString; 
        internal string Subject; 
        internal string FollowupStatus; 
        internal string EmlPath;
        internal string MessageId; 
        internal bool ReturnReceiptStatus;
        internal bool IsDeleted; 
        internal DateTime PostedDate; 
        internal DateTime DeliveredDate; 
        internal DateTime ForwardedDate; 
        internal DateTime OriginalModTime; 
        internal DateTime SentToRepositoryDate; 
        internal DateTime RevisionsDate; 
        internal DateTime DisplayDate; 
        internal DateTime DocCreatedDate;
        internal DateTime FollowUpDate;
        internal DateTime FollowUpTime;
        #region Constructor
        /// <summary>
        /// Sets every string to string.Empty and every date to DateTime.MinValue, so readers can
        /// test for these values instead of null. DateTime is a value type and cannot be null,
        /// which is why MinValue marks a date that was never filled.
        /// </summary>
        public NSFProperties()
        {
            Attachmentlist = new ArrayList();
            EnterBlindCopyTo = string.Empty;
            BlindCopyTo = string.Empty;
            CopyTo = string.Empty;
            From = string.Empty;
            FromAddr = string.Empty;
            Body = string.Empty;
            SendTo = string.Empty;
            Received = string.Empty;
            DeliveryPriority = string.Empty;
            Size = string.Empty;
            InetHeader = string.Empty;
            Form = string.Empty;
            ConfidentialString = string.Empty;
            Subject = string.Empty;
            FollowupStatus = string.Empty;
            EmlPath = string.Empty;
            MessageId = string.Empty;
            PostedDate = DateTime.MinValue;
            DeliveredDate = DateTime.MinValue;
            ForwardedDate = DateTime.MinValue;
            OriginalModTime = DateTime.MinValue;
            SentToRepositoryDate = DateTime.MinValue;
            RevisionsDate = DateTime.MinValue;
            DisplayDate = DateTime.MinValue;
            DocCreatedDate = DateTime.MinValue;
            FollowUpDate = DateTime.MinValue;
            FollowUpTime = DateTime.MinValue;
        }
        #endregion
    }

    class NSF_MessageClass
    {
        #region Constants      
        internal const string AllDocument = @"($All)";
        internal const string Sent = @"($Sent)";          //Folder
        internal const string Trash = @"($Trash)";
        internal const string Inbox = @"($Inbox)";
        internal const string Journal = @"($Journal)";
        internal const string JunkMail = @"($JunkMail)";
        internal const string Drafts = @"($Drafts)";
        internal const string Meetings = @"($Meetings)";
        internal const string People = @"($People)";
        internal const string Contacts = @"($Contacts)";
        internal const string ToDo = @"($ToDo)";
        /// <summary>
        /// The attachment kinds are kept as strings, so they compare equal only to string values,
        /// not to numbers.
        /// </summary>
        internal const string Attachment = @"0";
        internal const string RelatedAttachment = @"1";
        #endregion
    }
}
