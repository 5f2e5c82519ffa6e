// Item model: the kind of a calendar entry. Callers spell one kind several ways; the spellings of one kind share one value.
namespace TORTEZA.SysMessagingItems
{
    public enum AppoinmentType
    {
        APPOINTMENT = 0,
        Appointment = APPOINTMENT,
        Appoinemnt = APPOINTMENT,

        REMINDER = 1,
        Reminder = REMINDER,

        ANNIVERSARY = 2,
        Anniversery = ANNIVERSARY,

        ALLDAYEVENT = 3,
        AllDayEvent = ALLDAYEVENT,
        Event = ALLDAYEVENT,

        MEETING = 4,
        Meeting = MEETING
    }
}
