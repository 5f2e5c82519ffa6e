/*
 * Builds a Windows Forms right-click menu whose items are picked by the flags in a
 * ContextMenuOptions object, and later fills in their icons from a caller-supplied handler. The
 * constructor creates every menu item but adds only those whose flag is set; privilege items also
 * need Features.IsPrivilagesView, and evidence and review items need Features.IsBookmarksView.
 * Export, Delete and Send for review can get sub-items, and each sub-item takes its parent's Image
 * as it stands during construction. SetContextMenuImage is meant to be called afterwards with the
 * same options; it asks GetImageEvent for one image per flagged item and assigns it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MailExaminer.Classes
{
    internal class ContextMenuClass
    {
        /// <summary>
        /// Tells the image handler which item's icon is wanted; SetContextMenuImage requests each
        /// value only for the one menu item it matches.
        /// </summary>
        internal enum RequiredImage
        {
            Export, Evidence, 
            SendForReview, AddComments,
            Delete, Search, View,
            Remove, Restart, Stop,
            MarkPrivilege, UnMarkPrivilege
        }


        /// <summary>
        /// The handler returns the image to show for the requested item, and the result is assigned
        /// straight to the item's Image property.
        /// </summary>
        internal delegate Image GetImageDelegate(RequiredImage objImageRequired);
        private const string CLASS_NAME = "ContextMenuClass";
        private Logger.ExceptionLogger m_objLogFile;
        /// <summary>
        /// Resource manager bound to the OutlookView form's resources, created once in the
        /// constructor.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager resources;
        #region Events


        /// <summary>
        /// With no subscriber, SetContextMenuImage returns at once and no item gets an image; with
        /// several subscribers, only the last handler's return value is used, as with any multicast
        /// delegate.
        /// </summary>
        internal event GetImageDelegate GetImageEvent;
        #endregion
        #region Public Variable
        /// <summary>
        /// All items below are created by the constructor even when their flag is off, so none is
        /// null afterwards, but an item appears only if it was added to m_objContextMenu.
        /// </summary>
        internal ContextMenuStrip m_objContextMenu;
        internal ToolStripMenuItem m_deleteMenuItem;
        internal ToolStripMenuItem m_exportMenuItem;
        internal ToolStripMenuItem m_addToEvidenceMenuItem;
        internal ToolStripMenuItem m_markAsPrivilegeItem;
        internal ToolStripMenuItem m_unMarkAsPrivilegeItem;
        internal ToolStripMenuItem m_sendForReview;
        internal ToolStripMenuItem m_addComments;
        internal ToolStripMenuItem m_Search;
        internal ToolStripMenuItem m_View;
        internal ToolStripMenuItem m_Restart;
        internal ToolStripMenuItem m_Remove;
        internal ToolStripMenuItem m_Stop;
        #endregion


        #region Constructor
        /// <summary>
        /// The logger is created before initialiseContext, so it exists for any later call to
        /// SetContextMenuImage.
        /// </summary>
        internal ContextMenuClass(ContextMenuOptions p_objContextOption)
        {
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            resources= new System.ComponentModel.ComponentResourceManager(typeof(MailExaminer.Forms.OutlookView));
            initialiseContext(p_objContextOption);
        } 
        #endregion


        #region Private Function


        /// <summary>
        /// The order of the Add calls sets the top-to-bottom order of the menu: View, Search,
        /// privilege items, Export, Delete, evidence, comments, Restart, Remove, Stop, then Send
        /// for review.
        /// </summary>
        private void initialiseContext(ContextMenuOptions p_objContextOption)
        {
            m_objContextMenu = new ContextMenuStrip(); 
            m_deleteMenuItem = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.deleteMenuName);
            m_exportMenuItem = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.exportMenuItem);
            m_sendForReview = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.sendForReview);
            m_addToEvidenceMenuItem = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.addToEvidenceMenuName);
            m_addComments = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.addComments);
            m_markAsPrivilegeItem = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.markAsPrivilege);
            m_unMarkAsPrivilegeItem = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.unMarkAsPrivilege);
            m_Search = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.searchMenuItem);
            m_View= new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.viewMenuItem);
            m_Restart = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.Restart);
            m_Remove = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.Remove);
            m_Stop = new ToolStripMenuItem(MessageClass.constants.ContextMenuClassConstants.Stop);
            if (p_objContextOption.View)
            {
                m_objContextMenu.Items.Add(m_View);
            }
            if (p_objContextOption.Search)
            {
                m_objContextMenu.Items.Add(m_Search);
            }
            // Both privilege items need the option flag and the global privileges feature; with
            // the feature off, neither is shown whatever the options say.
            if (p_objContextOption.MarkAsPrivilegeItem && Features.IsPrivilagesView)
            {
                m_objContextMenu.Items.Add(m_markAsPrivilegeItem);
            }
            if (p_objContextOption.UnMarkAsPrivilegeItem && Features.IsPrivilagesView)
            {
                m_objContextMenu.Items.Add(m_unMarkAsPrivilegeItem);
            }
            if (p_objContextOption.ExportMenuItem)
            {
                m_objContextMenu.Items.Add(m_exportMenuItem);
                if (p_objContextOption.ExportAsMail)
                {
                    // The parent's Image is read here, before SetContextMenuImage has assigned
                    // anything, so the sub-item gets whatever image the parent has at this point.
                    m_exportMenuItem.DropDownItems.Add(MessageClass.constants.ContextMenuClassConstants.exportAsMail, m_exportMenuItem.Image);
                }
                if (p_objContextOption.ExportAsAttachment)
                {
                    m_exportMenuItem.DropDownItems.Add(MessageClass.constants.ContextMenuClassConstants.exportAsAttachment, m_exportMenuItem.Image);
                }
            }
            if (p_objContextOption.DeleteMenuItem)
            {
                m_objContextMenu.Items.Add(m_deleteMenuItem);
                // ShowSingleItem and ShowSelectedItem choose the sub-items of both Delete and Send
                // for review, so one options object cannot set them apart for the two menus.
                if (p_objContextOption.ShowSingleItem)
                {
                    m_deleteMenuItem.DropDownItems.Add(MessageClass.constants.ContextMenuClassConstants.deleteCurrentItem, m_deleteMenuItem.Image);
                }
                if (p_objContextOption.ShowSelectedItem)
                {
                    m_deleteMenuItem.DropDownItems.Add(MessageClass.constants.ContextMenuClassConstants.deleteSelectedItems, m_deleteMenuItem.Image);
                }
            }
            // The evidence item, like Send for review below, appears only while the bookmarks
            // feature is on.
            if (p_objContextOption.AddToEvidenceMenuItem && Features.IsBookmarksView)
            {
                m_objContextMenu.Items.Add(m_addToEvidenceMenuItem);
            }
            if (p_objContextOption.AddComments)
            {
                m_objContextMenu.Items.Add(m_addComments);
            }
            if (p_objContextOption.Restart)
            {
                m_objContextMenu.Items.Add(m_Restart);
            }
            if (p_objContextOption.Remove)
            {
                m_objContextMenu.Items.Add(m_Remove);
            }
            if (p_objContextOption.Stop)
            {
                m_objContextMenu.Items.Add(m_Stop);
            }
            if (p_objContextOption.SendForReview && Features.IsBookmarksView)
            {
                m_objContextMenu.Items.Add(m_sendForReview);
                if (p_objContextOption.ShowSingleItem)
                {
                    m_sendForReview.DropDownItems.Add(MessageClass.constants.ContextMenuClassConstants.sendForReviewViaMail, m_sendForReview.Image);
                }
                if (p_objContextOption.ShowSelectedItem)
                {
                    m_sendForReview.DropDownItems.Add(MessageClass.constants.ContextMenuClassConstants.sendForReview_SharedLoc, m_sendForReview.Image);
                    // The shared-location entry was just added, so it is the last one in
                    // DropDownItems and Count - 1 addresses it; it is hidden rather than left out
                    // when MessageClass.ShowSendForReviewViaSharedLoc is false.
                    if (MessageClass.ShowSendForReviewViaSharedLoc)
                        m_sendForReview.DropDownItems[m_sendForReview.DropDownItems.Count - 1].Visible = true;
                    else
                        m_sendForReview.DropDownItems[m_sendForReview.DropDownItems.Count - 1].Visible = false;
                    // The smart review entry is added whenever ShowSelectedItem is set, whether or
                    // not the shared-location entry above is visible.
                    m_sendForReview.DropDownItems.Add(MessageClass.constants.ContextMenuClassConstants.smartReview, m_sendForReview.Image);
                }
            }
        }
        #endregion


        #region Public Function
        ///<summary>
        ///This Method is used to set Context Menu Image
        ///supplied through GetImageEvent
        ///</summary>
        ///<param name="p_objContextOption">objContextOption Object represent context menu
        ///</param>
        internal void SetContextMenuImage(ContextMenuOptions p_objContextOption)
        {
            const string METHOD_NAME = "SetContextMenuImage";
            Image objImage = null;
            try
            {
                // This check runs inside the try, so a missing handler simply ends the call with
                // no images set and nothing logged.
                if (GetImageEvent == null)
                {
                    return;
                }
                // Only option flags are tested here, not the Features flags, so an item kept out
                // of the menu by a feature check still gets its image set.
                if (p_objContextOption.View)
                {
                    objImage = GetImageEvent(RequiredImage.View);
                    m_View.Image = objImage;
                }
                if (p_objContextOption.Search)
                {
                    objImage = GetImageEvent(RequiredImage.Search);
                    m_Search.Image = objImage;
                }
                if (p_objContextOption.ExportMenuItem)
                {
                    objImage = GetImageEvent(RequiredImage.Export);
                    m_exportMenuItem.Image = objImage;
                }
                if (p_objContextOption.DeleteMenuItem)
                {
                    objImage = GetImageEvent(RequiredImage.Delete);
                    m_deleteMenuItem.Image = objImage;
                }
                if (p_objContextOption.AddComments)
                {
                    objImage = GetImageEvent(RequiredImage.AddComments);
                    m_addComments.Image = objImage;
                }
                // Only the parent item gets the image; sub-items added during construction keep
                // the image they took then.
                if (p_objContextOption.SendForReview)
                {
                    objImage = GetImageEvent(RequiredImage.SendForReview);
                    m_sendForReview.Image = objImage;
                }
                if (p_objContextOption.AddToEvidenceMenuItem)
                {
                    objImage = GetImageEvent(RequiredImage.Evidence);
                    m_addToEvidenceMenuItem.Image = objImage;
                }
                if (p_objContextOption.MarkAsPrivilegeItem)
                {
                    objImage = GetImageEvent(RequiredImage.MarkPrivilege);
                    m_markAsPrivilegeItem.Image = objImage;
                }
                if (p_objContextOption.UnMarkAsPrivilegeItem)
                {
                    objImage = GetImageEvent(RequiredImage.UnMarkPrivilege);
                    m_unMarkAsPrivilegeItem.Image = objImage;
                }
                if (p_objContextOption.Restart)
                {
                    objImage = GetImageEvent(RequiredImage.Restart);
                    m_Restart.Image = objImage;
                }
                if (p_objContextOption.Remove)
                {
                    objImage = GetImageEvent(RequiredImage.Remove);
                    m_Remove.Image = objImage;
                }
                if (p_objContextOption.Stop)
                {
                    objImage = GetImageEvent(RequiredImage.Stop);
                    m_Stop.Image = objImage;
                }
            }
            catch (System.Exception objException)
            {
                // The exception is logged and not rethrown; items handled before the failure keep
                // their images and later ones stay without.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME,objException);
            }
            finally { objImage = null; }
        } 
        #endregion
    }


    /// <summary>
    /// All fields default to false, so a fresh instance passed as is builds an empty menu; the same
    /// instance should be passed to both the constructor and SetContextMenuImage.
    /// </summary>
    internal class ContextMenuOptions
    {
        #region Variable
        /// <summary>
        /// Together with ShowSelectedItem, this has an effect only when DeleteMenuItem or
        /// SendForReview is also set.
        /// </summary>
        internal bool ShowSingleItem;
        internal bool ShowSelectedItem;
        /// <summary>
        /// Export sub-item flags are read only when ExportMenuItem is true.
        /// </summary>
        internal bool ExportAsMail;
        internal bool ExportAsAttachment;
        internal bool DeleteMenuItem;
        internal bool ExportMenuItem;
        internal bool AddToEvidenceMenuItem;
        internal bool MarkAsPrivilegeItem;
        internal bool UnMarkAsPrivilegeItem;
        internal bool SendForReview;
        internal bool ForwardMenuItem; 
        internal bool AddComments;
        internal bool Search;
        internal bool View;
        internal bool Restart;
        internal bool Remove;
        internal bool Stop;

        #endregion

    }
}
