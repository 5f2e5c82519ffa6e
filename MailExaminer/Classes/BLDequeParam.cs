/*
 * Carries one item and its context through a dequeue step: an optional worker counter, a flag for
 * decrementing it, a folder ID, and duplicate and privilege flags.
 */
using System;

namespace MailExaminer.Classes
{
    internal class BLDequeParam
    {
        internal Object objItem;
        internal WorkerCounter objWorkerCounter;
        internal bool blDecrWorkerCounter;
        internal string FolderID;
        internal bool IsDup;
        internal bool IsPrivilege;
        /// <summary>
        /// Contructor of the class
        /// </summary>
        internal BLDequeParam()
        {
            objItem = null;
            objWorkerCounter = null;
            blDecrWorkerCounter = false;
            IsDup = false;
            IsPrivilege = false;
        }
    }
}
