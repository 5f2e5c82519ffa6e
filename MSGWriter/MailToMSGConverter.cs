/*
 * Converts a mail item whose content is already an .eml file on disk into an .MSG file, using the
 * MailBee Outlook converter. SaveMail stores the disk-full flag and calls convertMailToMSG, which
 * validates the inputs, builds the target path, may shorten it, then runs the embedded attachment
 * check and the conversion. When that fails and the target is still a long path, it retries once
 * with a forced short path. A changed name that ends in success is announced through
 * eOnLongPathToExport, and disk-full notices from the Methods helper are relayed through
 * eDriveFullInfo.
 */
using System;
using System.Collections.Generic;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using MailBee.Mime;
using MailBee.Outlook;
using log4net.Config;

namespace MSGWriter
{
    internal class MailToMSGConverter
    {
        #region Constants
        public const string CLASS_NAME = "MailToMSGConverter";
        #endregion

        #region Declarations
        public delegate void ExportDriveFullInfo();   // declare the exportdiskfull Event type
        public delegate void ExportFileNameChanged(ExportFileInfo p_objEptFileInfo);
        private bool m_blDiskFullContinue = false;
        private Methods objMethods = null;
        #endregion

        #region Events
        public event ExportDriveFullInfo eDriveFullInfo;   // public export diskfull event
        /// <summary>
        /// Raised only when a changed file name led to a successful conversion, and carries both
        /// the original and the changed paths.
        /// </summary>
        public event ExportFileNameChanged eOnLongPathToExport;
        #endregion

        #region MailToMSGConverter
        /// <summary>
        /// Constructor
        /// </summary>
        public MailToMSGConverter()
        {
            try
            {
                XmlConfigurator.Configure();
                objMethods = new Methods();
                //handle the objmethods diskfull event
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                // The license key is a static property of MsgConvert, set here before any
                // conversion runs.
                MailBee.Outlook.MsgConvert.LicenseKey = MessageClass.RegKey;
            }

            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->MailToMSGConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        #endregion

        #region objMethods_eDriveFullInfo
        /// <summary>
        /// To raise the export disk full event for diskfull in case of attachment export
        /// </summary>
        private void objMethods_eDriveFullInfo()
        {
            // Subscriber exceptions are logged here and do not travel back into the helper that
            // raised the notice.
            try
            {
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        #endregion

        #region SaveMail
        /// <summary>
        /// Function to convert the eml file to msg file
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <param name="SavedFilePath"></param>
        /// <param name="FileNameChanged"></param>
        /// <param name="p_blDiskFullContinue"></param>
        /// <returns></returns>
        internal bool SaveMail(CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged, bool p_blDiskFullContinue)
        {
            bool blResult = false;
            SavedFilePath = null;
            FileNameChanged = false;
            // Stored before conversion because convertMailToMSG pushes it into the helper around
            // each attachment check.
            m_blDiskFullContinue = p_blDiskFullContinue;
            try
            {
                //check whether all the input details are correct or not!! If it is wrong return false
                blResult = convertMailToMSG(ObjParams, out SavedFilePath, out FileNameChanged);

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToMSGConverter->SaveMail :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return blResult;
        }
        #endregion

        #region convertMailToMSG
        /// <summary>
        /// Function to convert the eml file to msg file
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <param name="SavedFilePath"></param>
        /// <param name="FileNameChanged"></param>
        /// <returns></returns>
        private bool convertMailToMSG(CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged)
        {
            bool blResult = false;
            string strTargetFilePath = null;
            SavedFilePath = null;
            bool blFileNameChanged = false;
            bool blExceedsLimit = false;
            FileNameChanged = false;

            try
            {
                // Unlike the calendar path, no temp storage folder is checked here, because the
                // item already has its own .eml file.
                bool blValidate = this.objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                if (!blValidate)
                {
                    return blResult;
                }

                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                // Demo settings go into static MessageClass fields, so they stay in effect for
                // later items until another item brings its own.
                if (ObjParams.demoLimitationDetails != null)
                {
                    MessageClass.DEMO_HTML_TEXT = ObjParams.demoLimitationDetails.HTMLDEMOTEXT;
                    MessageClass.IsDemoVersion = ObjParams.demoLimitationDetails.IS_DEMO_VERSION;
                }

                // For example, folder "C:\Out\" and name "Mail1" give "C:\Out\Mail1" followed by
                // MessageClass.FileExtension.
                strTargetFilePath = ObjParams.DestinationFolderPath.TrimEnd('\\') + @"\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                // First pass with false; the returned path replaces the target, and the out flag
                // is copied to FileNameChanged.
                strTargetFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, strTargetFilePath, false, out blFileNameChanged);
                FileNameChanged = blFileNameChanged;

                //To check for the Attachments and attachmend folder length exceeds the limit.
                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
                // Unlike the calendar path, the check gets the full target file path, not the
                // destination folder.
                blResult = objMethods.CheckEmbededAttachment(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams.TempStorageFolderPath, strTargetFilePath, ref blExceedsLimit);
                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;

                // Conversion runs only when the check returns false and reports no exceeded limit;
                // a true check result is returned as it is.
                if (!blResult && !blExceedsLimit)
                {
                    blResult = objMethods.ConvertEmlToMSG(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, strTargetFilePath);
                }

                // The second attempt needs a failed first pass, a target still counted as long,
                // and a non-empty ShortFolderPath; it overwrites FileNameChanged with the result
                // of the forced pass.
                if (!blResult && objMethods.IsLongFilePath(strTargetFilePath))
                {
                    if (!string.IsNullOrEmpty(ObjParams.ShortFolderPath))
                    {
                        strTargetFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, strTargetFilePath, true, out blFileNameChanged);

                        FileNameChanged = blFileNameChanged;
                        objMethods.m_blDiskFullContinue = m_blDiskFullContinue;

                        //To check for the Attachments and attachmend folder length exceeds the limit.
                        blResult = objMethods.CheckEmbededAttachment(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams.TempStorageFolderPath, strTargetFilePath, ref blExceedsLimit);
                        objMethods.m_blDiskFullContinue = m_blDiskFullContinue;

                        if (!blResult && !blExceedsLimit)
                        {
                            blResult = objMethods.ConvertEmlToMSG(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, strTargetFilePath);
                        }
                    }
                }

                // OriginalFileName is rebuilt from the cleaned name, so it is the unshortened
                // path, while ChangedFileName is the path actually used.
                if (FileNameChanged)
                {
                    if (blResult)
                    {
                        //Raising OnLongPathText Event
                        ExportFileInfo objEptFileInfo = new ExportFileInfo();
                        objEptFileInfo.OriginalFileName = ObjParams.DestinationFolderPath.TrimEnd('\\') + @"\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                        objEptFileInfo.ChangedFileName = strTargetFilePath;
                        if (eOnLongPathToExport != null)
                        {
                            eOnLongPathToExport(objEptFileInfo);
                        }
                    }
                }

                // Set even when blResult is false; only an exception before this line leaves
                // SavedFilePath null.
                SavedFilePath = strTargetFilePath;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method returns whatever result was last assigned.
                MessageClass.ObjLogger.Error("MailToMSGConverter->convertMailToMSG :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strTargetFilePath = null;
            }
            return blResult;
        }
        #endregion

    }
}
