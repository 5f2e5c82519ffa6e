/*
 * Holds one task row's identifier, attachment flag, sender, subject, type, folder ID and its date,
 * start, due and posted times.
 */
using System;

namespace PrinoVex.Recovery.Edb
{
    class ViewTableTaskProperties
    {
        internal string Id;
        internal string HasAttachment;
        internal string From;
        internal string Subject;
        internal DateTime Date;
        internal DateTime StartDate;
        internal DateTime DueDate;
        internal string Type;
        internal string FolderID;
        internal DateTime Postedon;

    }
}
