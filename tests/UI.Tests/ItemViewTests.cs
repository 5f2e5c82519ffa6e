/*
 * Builds each detail view control, fills it from one messaging item through AssignValues, then
 * reads the designer's child controls by field name to check the text they show. Each view is
 * disposed by its using block. One test swaps the thread culture for the invariant culture and
 * restores it in a finally block, so later tests keep the original culture.
 */
using System;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;
using ValvoLio.UserControls;
using ValvoLio.UserControls.Contacts;
using ValvoLio.UserControls.Journal;
using ValvoLio.UserControls.Task;
using Xunit;

namespace UI.Tests
{
    public class ItemViewTests
    {
        /// <summary>
        /// Field.Get finds the named instance field by reflection, public or not, and casts it to
        /// Control; a misspelled name finds no field, so the test fails with an exception rather
        /// than an assertion.
        /// </summary>
        private static string Text(Control p_objView, string p_strField)
        {
            return Field.Get<Control>(p_objView, p_strField).Text;
        }

        [Fact]
        public void ContactViewShowsNameAndEmails()
        {
            using (DetailContactView objView = new DetailContactView())
            {
                ContactItem objContact = new ContactItem { FullName = "Ada Lovelace", NickName = "Ada", Email1Address = "ada@example.org" };
                objView.AssignValues(objContact, null);
                Assert.Equal("Ada Lovelace", Text(objView, "tbxName"));
                Assert.Equal("Ada", Text(objView, "tbxNickName"));
                // Only requires the address to appear somewhere in the emails box text.
                Assert.Contains("ada@example.org", Text(objView, "tbxEmails"));
                Assert.Equal("Name:", Text(objView, "lblName"));
            }
        }

        [Fact]
        public void CalendarViewShowsSubjectAndLocation()
        {
            using (DetailCalendarView objView = new DetailCalendarView())
            {
                AppointmentItem objItem = new AppointmentItem { Subject = "Review", Location = "Room 4", Start = new DateTime(2024, 3, 5, 10, 0, 0), End = new DateTime(2024, 3, 5, 11, 0, 0) };
                objView.AssignValues(objItem);
                Assert.Equal("Review", Text(objView, "textBox_Subject"));
                Assert.Equal("Room 4", Text(objView, "txtBox_Location"));
            }
        }

        [Fact]
        public void TaskViewShowsSubjectOwnerAndPercentComplete()
        {
            using (DetailTaskView objView = new DetailTaskView())
            {
                TaskItem objItem = new TaskItem { Subject = "Write report", Owner = "Bob", PercentComplete = 40 };
                objView.AssignValues(objItem);
                Assert.Equal("Write report", Text(objView, "textBox_Subject"));
                // PercentComplete 40 is expected as the bare text "40", with no percent sign.
                Assert.Equal("40", Text(objView, "percentCompTxtBox"));
            }
        }

        [Fact]
        public void JournalViewShowsSubjectCompanyAndDuration()
        {
            using (DetailJournalView objView = new DetailJournalView())
            {
                JournalItem objItem = new JournalItem { Subject = "Call", Companies = "Acme", Type = "Phone call", Duration = 30 };
                objView.AssignValues(objItem);
                Assert.Equal("Call", Text(objView, "tbxSubject"));
                Assert.Equal("Acme", Text(objView, "tbxCompany"));
                Assert.Equal("Phone call", Text(objView, "tbxEntryType"));
                // Duration is in minutes: 30 is under 60, so the text has no hours part.
                Assert.Equal("30 minutes", Text(objView, "tbxDuration"));
            }
        }

        [Fact]
        public void CalendarViewShowsAMorningStartAsAMUnderA24HourClock()
        {
            System.Globalization.CultureInfo objCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The invariant culture's short time pattern is 24-hour, so the AM and PM text
            // expected below shows that the view formats times on its own rather than through the
            // culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                using (DetailCalendarView objView = new DetailCalendarView())
                {
                    objView.AssignValues(new AppointmentItem { Subject = "Review", Start = new DateTime(2024, 3, 5, 9, 30, 0), End = new DateTime(2024, 3, 5, 14, 0, 0) });
                    // A 12-hour clock is expected: 9:30 has no leading zero and 14:00 becomes 2:00
                    // PM.
                    Assert.Equal("9:30 AM", Text(objView, "txtBox_StrtTime"));
                    Assert.Equal("2:00 PM", Text(objView, "txtBox_EndTime"));
                }
            }
            finally
            {
                // Restores the saved culture even when an assertion throws, because the culture
                // belongs to the thread and later tests may run on it.
                System.Threading.Thread.CurrentThread.CurrentCulture = objCulture;
            }
        }

        [Fact]
        public void JournalViewKeepsTheDurationWhenShownAgain()
        {
            using (DetailJournalView objView = new DetailJournalView())
            {
                JournalItem objItem = new JournalItem { Subject = "Call", Duration = 90 };
                objView.AssignValues(objItem);
                // A second call on the same item must give the same text and leave Duration at 90.
                objView.AssignValues(objItem);
                // 90 minutes splits into 90 / 60 = 1 hour and 90 % 60 = 30 minutes; the unit stays
                // "hours" even for one.
                Assert.Equal("1 hours 30 minutes", Text(objView, "tbxDuration"));
                Assert.Equal(90, objItem.Duration);
            }
        }

        [Fact]
        public void NoteViewShowsThePlainBody()
        {
            using (DetailNoteView objView = new DetailNoteView())
            {
                objView.AssignValues(new NoteItem { Body = "Buy milk" });
                Assert.Equal("Buy milk", Text(objView, "sysrichTextBox_Note"));
            }
        }
    }
}
