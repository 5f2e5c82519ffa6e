/*
 * Every IReader2 getter here, single-item and list alike, throws NotSupportedException on entry
 * without reading its arguments or any state of the analyser. The other parts of this partial
 * class therefore carry all the mail reading. Callers that walk every item kind must catch the
 * exception for these five kinds rather than expect null or a zero count.
 */
using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.EudoraEngine
{
    /// <summary>
    /// The IReader2 getters for items an Eudora store does not hold (calendar, task, note, journal,
    /// distribution list): like the other mail readers, they are not supported.
    /// </summary>
    public partial class EudoraMailAnalyser
    {
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The list form throws too instead of returning 0, so no count of processed items is ever
        /// reported for these kinds.
        /// </summary>
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            throw new NotSupportedException();
        }

        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            throw new NotSupportedException();
        }

        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            throw new NotSupportedException();
        }

        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            throw new NotSupportedException();
        }

        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNoteIDs)
        {
            throw new NotSupportedException();
        }

        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            throw new NotSupportedException();
        }

        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            throw new NotSupportedException();
        }

        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            throw new NotSupportedException();
        }

        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objDistributionListIDs)
        {
            throw new NotSupportedException();
        }
    }
}
