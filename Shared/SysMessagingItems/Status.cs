// Item model: the state of a task. Callers spell one state several ways; the spellings of one state share one value.
namespace TORTEZA.SysMessagingItems
{
    public enum Status
    {
        ATTOL_TODO_NOTSTARTED = 0,
        notStarted = ATTOL_TODO_NOTSTARTED,
        NotStarted = ATTOL_TODO_NOTSTARTED,

        ATTOL_TODO_INPROGRESS = 1,
        inProgress = ATTOL_TODO_INPROGRESS,
        InProgress = ATTOL_TODO_INPROGRESS,
        NoteBegun = ATTOL_TODO_INPROGRESS,

        ATTOL_TODO_COMPLETE = 2,
        complete = ATTOL_TODO_COMPLETE,
        Completed = ATTOL_TODO_COMPLETE,
        NoteCompleted = ATTOL_TODO_COMPLETE,

        ATTOL_TODO_WAITING = 3,
        waitingOnOthers = ATTOL_TODO_WAITING,
        Waiting = ATTOL_TODO_WAITING,

        ATTOL_TODO_DEFERRED = 4,
        deferred = ATTOL_TODO_DEFERRED,
        Deferred = ATTOL_TODO_DEFERRED,
        NoteDeferred = ATTOL_TODO_DEFERRED
    }
}
