/*
 * Numbers attendee roles from 1: required, optional, resource.
 */
namespace PrinoVex.Recovery.Edb
{
    enum AttendeeType
    {
        Required = 1,
        Optional = 2,
        Resource = 3,
    }
}
