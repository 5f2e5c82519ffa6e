/*
 * Tests how the OLM reader fills item fields. Each test zips one XML entry into a fresh archive,
 * scans it with the fixture's quick options and checks the item the fixture collected. One test
 * checks that a time zone given on one appointment is not applied to a later appointment that has
 * none. The other checks that a task's reminder time is read when no priority element is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Readers.Olm.Tests
{
    public class OlmItemFieldTests
    {
        /// <summary>
        /// Builds the archive from the given entry followed by an empty Local/ entry, writes it as
        /// Archive.olm in the fixture and fails the test unless the scan returns true.
        /// </summary>
        private static void Scan(OlmFixture f, string p_strEntry, string p_strXml)
        {
            List<KeyValuePair<string, byte[]>> objEntries = new List<KeyValuePair<string, byte[]>>();
            OlmFixture.Add(objEntries, p_strEntry, p_strXml);
            OlmFixture.Add(objEntries, "Local/", new byte[0]);
            IReader2 objReader = f.Create(f.Write("Archive.olm", OlmFixture.Zip(objEntries)));
            Assert.True(objReader.Scan(OlmFixture.Quick()));
        }

        [Fact]
        public void An_appointment_without_a_time_zone_keeps_its_times_after_one_with_an_offset()
        {
            using (OlmFixture f = new OlmFixture())
            {
                Scan(f, "Local/Calendar/Calendar.xml", "<appointments><appointment><OPFCalendarEventCopySummary>India call</OPFCalendarEventCopySummary>"
                    + "<OPFCalendarEventCopyTimeZone>(UTC+05:30) Chennai</OPFCalendarEventCopyTimeZone>"
                    + "<OPFCalendarEventCopyStartTime>2020-03-05T09:00:00</OPFCalendarEventCopyStartTime><OPFCalendarEventCopyEndTime>2020-03-05T10:00:00</OPFCalendarEventCopyEndTime></appointment>"
                    + "<appointment><OPFCalendarEventCopySummary>Budget review</OPFCalendarEventCopySummary>"
                    + "<OPFCalendarEventCopyStartTime>2020-03-06T09:00:00</OPFCalendarEventCopyStartTime><OPFCalendarEventCopyEndTime>2020-03-06T10:00:00</OPFCalendarEventCopyEndTime></appointment></appointments>");

                // The second appointment's start must stay at the 09:00 written in its own XML;
                // applying the first appointment's +05:30 offset would move it.
                AppointmentItem objSecond = f.Items.OfType<AppointmentItem>().Single(o => o.Subject == "Budget review");
                Assert.Equal(new DateTime(2020, 3, 6, 9, 0, 0), objSecond.Start);
            }
        }

        [Fact]
        public void A_task_without_a_priority_still_gets_its_reminder()
        {
            using (OlmFixture f = new OlmFixture())
            {
                Scan(f, "Local/Tasks/Tasks.xml", "<tasks><task><OPFTaskCopyName>Call back</OPFTaskCopyName>"
                    + "<OPFTaskCopyReminderTime>2020-03-06T09:00:00</OPFTaskCopyReminderTime></task></tasks>");

                // The expected value is the XML time passed through the machine's local time zone,
                // so the test expects the reminder to be read as UTC and given in local time.
                Assert.Equal(TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(2020, 3, 6, 9, 0, 0)), f.Item<TaskItem>().ReminderTime);
            }
        }
    }
}
