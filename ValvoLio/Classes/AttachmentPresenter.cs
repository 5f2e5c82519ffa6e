/*
 * Turns a list of message attachments into labelled, icon-bearing items on a ToolStrip and, when
 * previewing is switched on, opens an attachment on double-click. AddAttachments cleans each name
 * and hands it to AddAttachment, which builds the label and gets a small icon from GetIcon by
 * copying an empty placeholder file to a name carrying the attachment's extension. A double-click
 * creates a MailControl, points it at a temp folder on the assembly's drive and forwards the
 * click. When that control asks for bytes, the request is relayed to whoever handles
 * EventGetSelectedAttachmentData. The static theme and preview settings are shared by every
 * instance and are read each time an item is added.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using SelriVel.UI.MailPreview;
using TORTEZA.SysMessagingItems;

namespace ValvoLio.Classes
{   
    internal class AttachmentPresenter
    {
        /// <summary>
        /// Class label passed to every LogError call in this class.
        /// </summary>
        private string CLASS_NAME = "AttachmentPresenter";
        /// <summary>
        /// Native release for the icon handle that GetIcon receives in shinfo.hIcon.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
        /// <summary>
        /// Supplies the raw bytes for an attachment ID: the host subscribes to
        /// EventGetSelectedAttachmentData, and the preview path reaches it through
        /// mailControlObj_EventGetSelectedAttachmentData.
        /// </summary>
        public delegate byte[] GetAttachmentData(object SelectedAttachmentID);
        public event GetAttachmentData EventGetSelectedAttachmentData;
        public static MailControl.PreviewAttachment m_attachPreview;
        /// <summary>
        /// AddAttachment builds items only when this is Classic, so any other value leaves the
        /// strip unchanged.
        /// </summary>
        public static MailControl.AttachmentUITheme m_attachmentTheme;
        
        /// <summary>
        /// Each item is handled inside its own try, so an item that is not an Attachment, or has a
        /// null FileName, is logged and skipped while the rest are still added. A null or empty
        /// list adds nothing.
        /// </summary>
        internal void AddAttachments(ArrayList ArrAttachmentObj, ref ToolStrip AttachmentToolStrip)
        {
            TORTEZA.SysMessagingItems.Attachment attachObj = null;
            try
            {
                if ((ArrAttachmentObj != null) && (ArrAttachmentObj.Count > 0))
                {
                    for (int i = 0; i < ArrAttachmentObj.Count; i++)
                    {
                        try
                        {
                            if (ArrAttachmentObj[i] != null)
                            {
                                string AttachmentName = null;
                                attachObj = (TORTEZA.SysMessagingItems.Attachment) ArrAttachmentObj[i];
                                // Trailing NUL characters are stripped and written back to the
                                // attachment object itself, not only to the displayed name.
                                attachObj.FileName = attachObj.FileName.TrimEnd('\0');
                                string name;
                                // Embedded items lose everything from the last dot of their
                                // cleaned name and gain Extension, or ".eml" when Extension is
                                // empty. Example: "Re: Plan.msg" with no Extension becomes "Re_
                                // Plan" and then "Re_ Plan.eml".
                                if (attachObj.IsEmbeded)
                                {
                                    name = attachObj.FileName;
                                    name = RemoveInvalidCharsFromFileName(name);
                                    if (name.Contains("."))
                                    {
                                        name = name.Substring(0, name.LastIndexOf('.'));
                                    }
                                    else
                                    {
                                        name = attachObj.FileName;
                                        name = RemoveInvalidCharsFromFileName(name);
                                    }
                                    if (string.IsNullOrEmpty(attachObj.Extension))
                                    {
                                        AttachmentName = name + ".eml";
                                    }
                                    else
                                    {
                                        AttachmentName = name + attachObj.Extension;
                                    }
                                }
                                else
                                {
                                    AttachmentName = attachObj.FileName;
                                    AttachmentName = RemoveInvalidCharsFromFileName(AttachmentName);
                                }
                                // Not highlighted, so the label takes the strip's background
                                // colour, and the attachment ID becomes the label's Tag.
                                AddAttachment(AttachmentName, attachObj.Attachment_ID, false, Color.Empty, ref AttachmentToolStrip);
                                attachObj = null;
                            }
                        }
                        catch (Exception excp)
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "AddAttachments", excp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AddAttachments", ex);
            }
            finally
            {
                ArrAttachmentObj = null;
            }
        }

        /// <summary>
        /// Replaces every character the platform forbids in file names with '_' and then keeps at
        /// most the first 250 characters. The cut happens before AddAttachments appends an
        /// extension to embedded items, so their final names can exceed 250. For other items, the
        /// end of a longer name, extension included, is dropped. A null filename throws here.
        /// </summary>
        private string RemoveInvalidCharsFromFileName(string filename)
        {
            string filenameWithNoInvalidChars = filename;
            char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
            foreach (char invalidFileNameChar in invalidFileNameChars)
            {
                filenameWithNoInvalidChars = filenameWithNoInvalidChars.Replace(invalidFileNameChar, '_');
            }
            if (filenameWithNoInvalidChars.Length > 250)
            {
                filenameWithNoInvalidChars = filenameWithNoInvalidChars.Substring(0, 250);
            }
            return filenameWithNoInvalidChars;
        }

        /// <summary>
        /// Only the Classic theme produces a label. Any exception, including one from a null Value,
        /// is logged and swallowed.
        /// </summary>
        public void AddAttachment(string Value, object Tag, bool blHighlight, System.Drawing.Color p_objColor, ref ToolStrip AttachmentToolStrip)
        {
            try
            {
                if (Value.EndsWith("\0"))
                {
                    Value = Value.TrimEnd('\0');
                }
                if (m_attachmentTheme == MailControl.AttachmentUITheme.Classic)
                {
                    ToolStripLabel ToolStripLable = new ToolStripLabel();
                    if (blHighlight == true)
                    {
                        ToolStripLable.BackColor = p_objColor;
                    }
                    else
                    {
                        ToolStripLable.BackColor = AttachmentToolStrip.BackColor;
                    }
                    ToolStripLable.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    // Icons come from an Icons folder beside the executing assembly. The Icon is
                    // converted to a Bitmap and disposed at once, so the label holds only the
                    // Bitmap; a null icon leaves the label without an image.
                    Icon attachmentIcon = GetIcon(Value, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Icons\\");
                    if (attachmentIcon != null)
                    {
                        ToolStripLable.Image = attachmentIcon.ToBitmap();
                        attachmentIcon.Dispose();
                    }
                    ToolStripLable.TextImageRelation = TextImageRelation.ImageBeforeText;
                    ToolStripLable.Text = Value;
                    ToolStripLable.AutoSize = true;
                    ToolStripLable.Tag = Tag;
                    // Double-click is enabled on every label, but it only acts when preview is Yes
                    // and the handler below is attached.
                    ToolStripLable.DoubleClickEnabled = true;
                    ToolStripLable.Dock = DockStyle.Fill;
                    AttachmentToolStrip.Items.Add(ToolStripLable);
                    if (m_attachPreview == MailControl.PreviewAttachment.Yes)
                    {
                        ToolStripLable.DoubleClick += Attachment_DoubleClick;
                    }
                    ToolStripLable = null;
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AddAttachment", Ex);
            }
            finally
            {
                Tag = null;
            }
        }

        /// <summary>
        /// Uses a temp folder at the root of the assembly's drive: an assembly under D:\App\bin
        /// gives "D:\temp". The folder is created if needed and stored in MailControl's static
        /// preview path before the control is created. A new MailControl is made per double-click,
        /// and the -= before += leaves exactly one subscription of the relay on it.
        /// </summary>
        private void Attachment_DoubleClick(object sender, EventArgs e)
        {
            string FUNC_NAME = "Attachment_DoubleClick";
            MailControl objMailControl = null;
            try
            {
                string m_sDefaultDrive = Path.GetPathRoot(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                m_sDefaultDrive += @"temp";
                if (!Directory.Exists(m_sDefaultDrive))
                {
                    Directory.CreateDirectory(m_sDefaultDrive);
                }
                MailControl.m_strPreViewFolderPath = m_sDefaultDrive;

                objMailControl = new MailControl();
                objMailControl.EventGetSelectedAttachmentData -= mailControlObj_EventGetSelectedAttachmentData;
                objMailControl.EventGetSelectedAttachmentData += mailControlObj_EventGetSelectedAttachmentData;
                objMailControl.AttachmentPreview_Click(sender, e);
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, FUNC_NAME, ex);
            }
            finally
            {
                objMailControl = null;
            }
        }
 
        /// <summary>
        /// Returns null when nobody subscribes or the handler throws, in which case the error is
        /// logged. With several subscribers, the delegate returns the last one's result.
        /// </summary>
        internal byte[] mailControlObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            string FUNC_NAME = "mailControlObj_EventGetSelectedAttachmentData";
            byte[] attachmentBytes = null;
            try
            {
                if (EventGetSelectedAttachmentData != null)
                {
                    attachmentBytes = EventGetSelectedAttachmentData(SelectedAttachmentID);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, FUNC_NAME, ex);
            }

            return attachmentBytes;
        }

        /// <summary>
        /// Appends a counter from 0 to f_oldFileName until no file of that name plus
        /// f_fileExtention exists in p_previewFolderPath; the extension is joined directly, so it
        /// must carry its dot. Example: with report0.txt and report1.txt present, "report" and
        /// ".txt" yield "report2". A counter is always appended, even when report.txt is free.
        /// </summary>
        private void RenameFileWithNewName(string f_oldFileName, ref string f_fileName, string p_previewFolderPath, string f_fileExtention)
        {
            int iCnt = 0;
            string newFileName = string.Empty;
            try
            {
                while (true)
                {
                    newFileName = f_oldFileName;
                    newFileName += iCnt;
                    if (File.Exists(p_previewFolderPath + "\\" + newFileName + f_fileExtention))
                    {
                        iCnt++;
                    }
                    else
                    {
                        break;
                    }
                }
                f_fileName = newFileName;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "RenameFileWithNewName", ex);
            }
            finally
            {
                p_previewFolderPath = null;
                f_oldFileName = null;
                newFileName = null;
            }
        }

        /// <summary>
        /// Gets a small icon by extension alone. An empty Archiving.C placeholder is created once
        /// in PathToStoreIcons and copied to Archiving plus the extension, and that path goes to
        /// Helper.SHGetFileInfo. PathToStoreIcons is joined without a separator, so it must end
        /// with a backslash.
        /// </summary>
        private Icon GetIcon(string fileName, string PathToStoreIcons)         
        {
            Icon icon;
            Helper.SHFILEINFO shinfo = new Helper.SHFILEINFO();
            string FileExtention = null;
            SHGFI flags = SHGFI.Icon;

            string directoryPath = PathToStoreIcons;

            flags = flags | SHGFI.SmallIcon;

            try
            {
                //DirectoryInfo class can be used to deal with directory stuff, like check for existance, create new one, deleting etc
                DirectoryInfo d = new DirectoryInfo(directoryPath);
                if (d.Exists == false)  //Checking Existance of Directory
                    d.Create();  //If the icon Directory doesnot exist, then this statement creates it

                //Creating a file to store the default icon
                FileInfo fi = new FileInfo(directoryPath + @"Archiving.C");
                if (fi.Exists == false)  //Checking Existance of File
                {
                    FileStream fs = fi.Create(); //Creates file named Archiving.C
                    fs.Close();
                }

                string FilePath = fileName;
                // The extension runs from the last dot, so "a.b.pdf" gives ".pdf". A name with no
                // dot uses ".", which makes the copy "Archiving.".
                if (FilePath.Contains("."))
                {
                    FileExtention = fileName.Substring(fileName.LastIndexOf('.'));
                }
                else
                {
                    FileExtention = ".";
                }

                // Each extension's copy is made only once and then reused; the copies stay in the
                // folder.
                if (File.Exists(directoryPath + @"Archiving" + FileExtention) == false)
                {
                    File.Copy(directoryPath + @"Archiving.C", directoryPath + @"Archiving" + FileExtention);
                }

                // If UnauthorizedAccessException: Application doesn't have permission then code; ShFileInfo struct is null and hence getfileicon under exception returns null;  
                // if ArgumentException: Given extension is not valid, file doesn't exist then exception is thrown and getfileicon function will get null for ShFileInfo struct

                IntPtr Hicon = Helper.SHGetFileInfo(directoryPath + @"Archiving" + FileExtention, 0, out shinfo, (uint)Marshal.SizeOf(shinfo), flags);
            }
            catch (Exception)
            {
            }

            // Any failure above is swallowed and shinfo stays as it was. If hIcon is then
            // unusable, the throw below is caught and null is returned, which AddAttachment treats
            // as no image.
            try
            {
                Icon shellIcon = Icon.FromHandle(shinfo.hIcon);
                icon = (Icon)shellIcon.Clone();
                shellIcon.Dispose();
                // Off Windows the handle is the shared system icon of Helper, which must stay.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    DestroyIcon(shinfo.hIcon);
                return icon;
            }
            catch
            {
                icon = null;
                return null;
            }
        }
    }
}
