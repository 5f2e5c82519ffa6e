/*
 * Declares plain carrier classes that bundle values handed between parts of the program: offset
 * and size lists, a file entry, mailbox and folder objects with counts, keyword-search UI objects,
 * and export arguments. None has logic, and every constructor is empty, so each field stays null
 * or zero until a caller assigns it.
 */
namespace MailExaminer.Classes
{
    using TORTEZA.FileSystemItems;
    using TORTEZA.SysMessagingItems;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class E01FileTag
    {
        /// <summary>
        /// Neither list is created here, so a caller must assign both before adding items.
        /// </summary>
        internal List<long> Offsets;
        internal List<long> Sizes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public E01FileTag()
        {
        }
    }

    /// <summary>
    /// Runtime serialization of this class also serializes FileEntry, so SysFile must be
    /// serializable as well.
    /// </summary>
    [Serializable]
    internal class E01Entry
    {
        internal SysFile FileEntry;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public E01Entry()
        {
        }
    }

    internal class MailBoxEventParams
    {
        internal int FileItemCount;
        internal Mailbox MailBoxObj;
        internal int MailBoxItemCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailBoxEventParams()
        {
        }
    }

    internal class FolderFoundEventParams
    {
        internal Folder FolderObj;
        internal int FolderItemCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderFoundEventParams()
        {
        }
    }

    internal class KeywordSearchParams
    {
        /// <summary>
        /// Unlike the other carriers, this class exposes its fields as public.
        /// </summary>
        public SysFramework.Tools.SysTreeView.SysTreeView f_objTreeView;
        public DataTable f_ObjDTReaders;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeywordSearchParams()
        {
        }
    }

    internal class ExportWorkerParam
    {
        internal MailXaminerCommonUtility.ExportArguments ExpArgument;
        internal Dictionary<string, MailXaminerCommonUtility.ExportValue> ExpDictionary;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExportWorkerParam()
        {
        }
    }
}
