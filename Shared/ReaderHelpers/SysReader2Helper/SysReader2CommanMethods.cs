using System;
using System.IO;
using MimeKit;
using MimeKit.Utils;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Work the readers share: which items pass the caller's filter, which item kinds a scan raises,
    /// and the calendar pieces (recurrence, time zone, ICS file) of appointments and tasks.
    /// </summary>
    public partial class SysReader2CommanMethods
    {
        /// <summary>
        /// Sets p_bIsValid to whether the item passes the filter of p_objGetParams: its kind is one the
        /// caller checked, it is not a deleted (or sent) item when those are left out, and its date lies
        /// in the caller's range for its kind. A mail may be given as a Mail or as the path of its EML file.
        /// No filter, or "all documents", lets every item pass.
        /// </summary>
        public void applyFilter(ref bool p_bIsValid, GetParams p_objGetParams, object p_objItem, MailItemType p_objItemType)
        {
            p_bIsValid = true;
            if (p_objGetParams == null || p_objGetParams.ObjectFilter == null || p_objItem == null)
            {
                return;
            }
            FilterOption objFilter = p_objGetParams.ObjectFilter;
            if (objFilter.bAllDocument)
            {
                return;
            }
            CheckItemType objTypes = objFilter.ObjChkItemType;
            bool bCheckAll = objTypes == null || objTypes.bChkAll;
            GenericMessageItem objItem = p_objItem as GenericMessageItem;
            if (objFilter.bExcludeDelItem && objItem != null && objItem.IsDeleted)
            {
                p_bIsValid = false;
                return;
            }
            switch (p_objItemType)
            {
                case MailItemType.EMAIL:
                    DateTime dtMail;
                    string strFolderPath;
                    if (!GetMailDetails(p_objItem, out dtMail, out strFolderPath))
                    {
                        return;
                    }
                    if (!bCheckAll && !objTypes.bCkhMail)
                    {
                        p_bIsValid = false;
                    }
                    else if (objFilter.bExcludeSentItem && IsSentFolder(strFolderPath))
                    {
                        p_bIsValid = false;
                    }
                    else if (objFilter.bIsEmailFilter)
                    {
                        p_bIsValid = InRange(dtMail, objFilter.ObjDateMailFrom, objFilter.ObjDateMailTo);
                    }
                    break;
                case MailItemType.APPOINTMENT:
                    AppointmentItem objAppointment = p_objItem as AppointmentItem;
                    if (!bCheckAll && !objTypes.bCkhCalendar)
                    {
                        p_bIsValid = false;
                    }
                    else if (objFilter.bIsCalFilter && objAppointment != null)
                    {
                        p_bIsValid = InRange(objAppointment.Start, objFilter.ObjDateCalFrom, objFilter.ObjDateCalTo);
                    }
                    break;
                case MailItemType.TASK:
                    TaskItem objTask = p_objItem as TaskItem;
                    if (!bCheckAll && !objTypes.bCkhTask)
                    {
                        p_bIsValid = false;
                    }
                    else if (objFilter.bIsTaskFilter && objTask != null)
                    {
                        DateTime dtTask = objTask.StartDate != DateTime.MinValue ? objTask.StartDate : objTask.DueDate;
                        p_bIsValid = InRange(dtTask, objFilter.ObjDateTaskFrom, objFilter.ObjDateTaskTo);
                    }
                    break;
                case MailItemType.NOTE:
                    if (!bCheckAll && !objTypes.bCkhNote)
                    {
                        p_bIsValid = false;
                    }
                    break;
            }
        }

        /// <summary>Fills the scan object from the item kinds the caller checked (none given: every kind).</summary>
        public void GetScanObject(CheckItemType p_objCheckItemType, ref scanObject p_objScanObject)
        {
            if (p_objScanObject == null)
            {
                p_objScanObject = new scanObject();
            }
            bool bAll = p_objCheckItemType == null || p_objCheckItemType.bChkAll;
            p_objScanObject.m_bMail = bAll || p_objCheckItemType.bCkhMail;
            p_objScanObject.m_bCalendar = bAll || p_objCheckItemType.bCkhCalendar;
            p_objScanObject.m_bContact = bAll || p_objCheckItemType.bCkhContact;
            p_objScanObject.m_bDistList = bAll || p_objCheckItemType.bCkhContact;
            p_objScanObject.m_bJournal = bAll || p_objCheckItemType.bCkhJournal;
            p_objScanObject.m_bNote = bAll || p_objCheckItemType.bCkhNote;
            p_objScanObject.m_bTask = bAll || p_objCheckItemType.bCkhTask;
        }

        /// <summary>The date (sent, else received) and folder of a mail given as a Mail or as an EML file path.</summary>
        private static bool GetMailDetails(object p_objItem, out DateTime p_dtMail, out string p_strFolderPath)
        {
            p_dtMail = DateTime.MinValue;
            p_strFolderPath = null;
            Mail objMail = p_objItem as Mail;
            if (objMail != null)
            {
                p_dtMail = objMail.SentOn != DateTime.MinValue ? objMail.SentOn : objMail.ReceivedDateTime;
                p_strFolderPath = objMail.m_strFolderPath ?? objMail.FolderPath;
                return true;
            }
            string strEmlPath = p_objItem as string;
            if (string.IsNullOrEmpty(strEmlPath) || !File.Exists(strEmlPath))
            {
                return false;
            }
            HeaderList objHeaders;
            using (FileStream objStream = File.OpenRead(strEmlPath))
            {
                objHeaders = HeaderList.Load(objStream);
            }
            DateTimeOffset dtDate;
            if (DateUtils.TryParse(objHeaders[HeaderId.Date] ?? string.Empty, out dtDate))
            {
                p_dtMail = dtDate.LocalDateTime;
            }
            return true;
        }

        /// <summary>A folder path whose last folder is a sent-items folder ("Sent", "Sent Items", "Sent Mail"…).</summary>
        private static bool IsSentFolder(string p_strFolderPath)
        {
            if (string.IsNullOrEmpty(p_strFolderPath))
            {
                return false;
            }
            string strFolder = p_strFolderPath.TrimEnd('\\', '/');
            int iCut = Math.Max(strFolder.LastIndexOf('\\'), strFolder.LastIndexOf('/'));
            strFolder = strFolder.Substring(iCut + 1);
            return strFolder.StartsWith("Sent", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the date lies in [from, to]; an unset bound (DateTime.MinValue) is open, and a "to"
        /// given as a bare date takes in that whole day.
        /// </summary>
        private static bool InRange(DateTime p_dtValue, DateTime p_dtFrom, DateTime p_dtTo)
        {
            if (p_dtFrom != DateTime.MinValue && p_dtValue < p_dtFrom)
            {
                return false;
            }
            if (p_dtTo != DateTime.MinValue)
            {
                DateTime dtEnd = p_dtTo.TimeOfDay == TimeSpan.Zero ? p_dtTo.AddDays(1) : p_dtTo.AddTicks(1);
                if (p_dtValue >= dtEnd)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
