/*
 * Enumeration of five task states, numbered explicitly from zero through four.
 */
namespace PrinoVex.Recovery.Email
{
    enum TaskStatus
    {
        NotStarted = 0,

        InProgress = 1,
        Complete = 2,

        Waiting = 3,
        Deferred = 4,


    }
}
