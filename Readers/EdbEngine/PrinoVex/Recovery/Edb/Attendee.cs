/*
 * Holds one attendee's name, email address and type code.
 */
namespace PrinoVex.Recovery.Edb
{
    public struct Attendee
    {
        public string Name;
        public string EmailID;
        public short AttendeeType;
    }
}
