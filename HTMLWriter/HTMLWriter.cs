/*
 * Abstract base for HTML export writers. It implements IWriter but leaves folder and item writing,
 * the writer ID and Release to subclasses. It also supplies the four export events and public
 * Raise methods that subclasses or callers use to notify subscribers. Each Raise method checks for
 * subscribers first, so raising with no handlers attached does nothing.
 */
using System;
using TORTEZA.Writer;
using log4net;
using HtmlWriter;

namespace HTMLWriter
{
    public abstract class HTMLWriter : IWriter
    {

        #region Public Events

        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;

        /// <summary>
        /// Handlers run synchronously on the caller's thread in subscription order, and an
        /// exception thrown by a handler propagates out of this method.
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
            if ((this.onExportFileNameChanged != null))
            {
                this.onExportFileNameChanged(p_objEptFileInfo);
            }
        }

        #endregion

        #region IWriter Members

        public abstract bool AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder);
        public abstract bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.SysMessagingItems.GenericMessageItem[] p_objItems);
        /// <summary>
        /// Plain auto-property with no logic here, so it stays false until a caller sets it.
        /// </summary>
        public bool DiskFullContinue { get; set; }
        public abstract bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams[] p_objParams);
        public abstract bool AddItem(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams p_objParams);
        public abstract System.Guid GetWriterID();
        public abstract void Release();

        #endregion
    }
}
