/*
 * Holds one mail message's summary values (sender, subject, date, folder, flags, size) as plain
 * internal fields with no logic of their own, so each field keeps its default (null, false, zero,
 * DateTime.MinValue) until assigned.
 */
using System;
using Oyster.Math;
using log4net;
using System.Security.Permissions;
using System.Security;
using System.Runtime.CompilerServices;


namespace PrinoVex.Recovery.Edb
{
    class ViewTableMailProperties
    {
        internal string Id;
        internal string From;
        internal string Subject;
        internal string Type;
        internal DateTime Date;
        internal string FolderID;
        internal string HasAttachment;
        internal bool Read;
        internal string Importance;
        internal string FollowUp;
        internal string Sensitivity;
        internal string MessageID;
        internal int Size;

        /// <summary>
        /// NoInlining keeps the JIT from inlining this empty constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewTableMailProperties()
        {
        }
    }
}
