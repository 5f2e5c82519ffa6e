/*
 * Abstract base for writers that implement IWriter. It holds the export events, the methods that
 * raise them, and the disk-full-continue flag. Subclasses supply adding folders and items, the
 * writer ID and release.
 */
using System;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using System.Runtime.InteropServices;
using log4net;
using log4net.Config;

namespace MSGWriter
{
    public abstract class MSGWriter : TORTEZA.Writer.IWriter
    {
        #region Declarations
        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;
        /// <summary>
        /// Backing field for DiskFullContinue; it is internal, so code in this assembly may also
        /// read or set it directly.
        /// </summary>
        internal bool m_blDiskFullContinue = false;
        #endregion

        #region RaiseEvents
        /// <summary>
        /// Each Raise method checks for null first, because invoking an event that has no handlers
        /// throws NullReferenceException.
        /// </summary>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (this.OnExportSuccess != null)
            {
                this.OnExportSuccess(p_Info);
            }
        }
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (this.OnExportFailure != null)
            {
                this.OnExportFailure(p_Info);
            }
        }
        public void RaiseOnExportDriveFull()
        {
            if (this.OnExportDriveFull != null)
            {
                this.OnExportDriveFull();
            }
        }
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (this.onExportFileNameChanged != null)
            {
                this.onExportFileNameChanged(p_objEptFileInfo);
            }
        }

        #endregion

        #region DiskFullContinue

        public bool DiskFullContinue
        {
            get
            {
                return m_blDiskFullContinue;
            }
            set
            {
                m_blDiskFullContinue = value;
            }
        }

        #endregion

        public abstract bool AddFolder(Folder p_objFolder);

        /// <summary>
        /// Two overloads: one takes the message items as they are, the other takes CreateParams
        /// that wrap each item with its export settings.
        /// </summary>
        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        public abstract Guid GetWriterID();

        public abstract void Release();
    }
}
