/*
 * Converts one mail item to an HTML file on disk by delegating to a Methods helper. SaveMail is
 * the entry point: it runs convertMailToHtml, which validates the destination, picks a usable file
 * path and writes the HTML. If that write fails, it retries once using the short folder path.
 * Drive-full notices from the helper are forwarded through this class's own eDriveFullInfo event,
 * and errors are logged and returned as false instead of thrown.
 */
using System;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
using System.Collections;
using System.Windows.Forms;

namespace HtmlWriter
{
    internal class MailToHtmlConverter
    {
        public const string CLASS_NAME = "MailToHtmlConverter";
        public event ExportDriveFullInfo eDriveFullInfo;
        private Methods objMethods;

        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// If setup throws here, objMethods stays null, so later conversions fail inside their
        /// catch blocks and return false.
        /// </summary>
        public MailToHtmlConverter()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToHtmlConverter->MailToHtmlConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Re-raises the helper's drive-full event to this class's subscribers, and logs a handler
        /// exception instead of passing it back to the helper.
        /// </summary>
        void objMethods_eDriveFullInfo()
        {
            try
            {
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToHtmlConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when the conversion wrote the file, and any exception is logged and
        /// gives false.
        /// </summary>
        internal bool SaveMail(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged)
        {
            bool Function_retVal = false;
            SavedFilePath = null; FileNameChanged = false;

            try
            {
                Function_retVal = convertMailToHtml(ObjParams, out SavedFilePath, out FileNameChanged);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToHtmlConverter->SaveMail :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }

            return Function_retVal;
        }

        private bool convertMailToHtml(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, out bool FileNameChanged)
        {
            bool Function_retVal = false;
            string destinationFilePath = null;
            SavedFilePath = null; FileNameChanged = false;
            bool blnvalidParameters;
            try
            {
                blnvalidParameters = objMethods.ValidateParameters(
                    ObjParams.DestinationFolderPath,
                    ObjParams.DestinationFileNameWithoutExtension,
                    ObjParams.objGenericMsgItem);

                // An invalid folder, file name or item stops here with false and no saved path.
                if (!blnvalidParameters)
                {
                    return Function_retVal;
                }

                // The candidate path joins folder and name with exactly one backslash, e.g. folder
                // C:\Out\ and name msg give C:\Out\msg plus MessageClass.FileExtension.
                // GetValidPathName may return a different name and reports that through
                // FileNameChanged.
                destinationFilePath = objMethods.GetValidPathName(ObjParams.DestinationFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension, ObjParams.ShortFolderPath, false, out FileNameChanged);

                // The chosen name and folder are written back into ObjParams, which is also passed
                // to convertToHtml; the folder is everything before the last backslash.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.GetFileNameWithoutExtension(destinationFilePath);

                ObjParams.DestinationFolderPath = destinationFilePath.Substring(0, destinationFilePath.LastIndexOf("\\"));

                // The cast requires the item to be a Mail, so any other item type throws here, is
                // logged, and gives false.
                Function_retVal = objMethods.convertToHtml(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams, out SavedFilePath);

                // A second attempt runs only when the first failed and a short folder path exists.
                // The true argument switches GetValidPathName to its alternative path, and the
                // same write-back precedes the retry.
                if (Function_retVal == false && !string.IsNullOrEmpty(ObjParams.ShortFolderPath))
                {
                    destinationFilePath = objMethods.GetValidPathName(ObjParams.DestinationFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension, ObjParams.ShortFolderPath, true, out FileNameChanged);

                    ObjParams.DestinationFileNameWithoutExtension = objMethods.GetFileNameWithoutExtension(destinationFilePath);

                    ObjParams.DestinationFolderPath = destinationFilePath.Substring(0, destinationFilePath.LastIndexOf("\\"));

                    Function_retVal = objMethods.convertToHtml(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams, out SavedFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToHtmlConverter->convertMailToHtml :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                destinationFilePath = null;
            }

            return Function_retVal;
        }
    }
}
