/*
 * Base for writers that export message items as TIFF files. Subclasses supply folder and item
 * handling, the writer ID and release. This class owns the four export events and the public
 * methods that raise them.
 */
using System;
using TORTEZA.SysMessagingItems;
using TIFFWriter;
using CDO2TIFF.Common;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Convert a Email message to Tiff file
    /// </summary>
    public abstract class TIFFWriter : IWriter
    {
       
        #region Abstract Methods
        public abstract bool AddFolder(Folder p_objFolder);
        /// <summary>
        /// The two overloads take either message items alone or CreateParams with per-item options.
        /// </summary>
        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);
        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);
        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        public abstract Guid GetWriterID();
        public abstract void Release();
        #endregion

        #region "Event"

        /// <summary>
        /// Each raise method below checks for subscribers first, so raising an event that has no
        /// handler does nothing.
        /// </summary>
        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;

        //Raises the OnExportSuccess event
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
            {
                OnExportSuccess(p_Info);
            }
        }
        //Raises the OnExportFailure event
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
            {
                OnExportFailure(p_Info);
            }
        }
        //Raises the OnExportDriveFull event
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
            {
                OnExportDriveFull();
            }
        }

        /// <summary>
        /// Passes the file info object to onExportFileNameChanged handlers as it is.
        /// </summary>
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (onExportFileNameChanged != null)
            {
                onExportFileNameChanged(p_objEptFileInfo);
            }
 
        }
        #endregion
    }                    
}
