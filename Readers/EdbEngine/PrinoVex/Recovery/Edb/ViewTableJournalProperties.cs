/*
 * Holds eight string fields for one record; the class has no methods, so nothing converts or
 * checks them.
 */
namespace PrinoVex.Recovery.Edb
{
    internal class ViewTableJournalProperties
    {
        internal string Id;
        internal string HasAttachment;
        internal string From;
        internal string Subject;
        internal string Type;
        internal string FolderID;
        internal string Postedon;
        internal string StartTime;
    }
}
