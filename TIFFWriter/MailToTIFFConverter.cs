/*
 * Converts a mail item to a TIFF file by handing the EML file path stored on the item to a shared
 * Methods helper. The constructor sets up log4net, creates the one Methods instance the class
 * uses, and forwards that helper's drive-full event through this class's own event. SaveMail is
 * the entry point and calls convertMailToTIFF. That method validates the parameters, builds the
 * target file path, and then calls convertToTiff with the display flags. The saved path comes back
 * through the out parameter, and any exception is logged through MessageClass.ObjLogger and gives
 * false.
 */
using System;
using System.Collections.Generic;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using System.Collections;
using log4net;
using TORTEZA.Reader;

namespace TIFFWriter
{
    /// <summary>
    /// Every conversion depends on objMethods. If the constructor fails, it stays null, and
    /// convertMailToTIFF then ends in its logged catch block and returns false.
    /// </summary>
    class MailToTIFFConverter
    {
        #region Private Variables

        /// <summary>
        /// Used as the prefix of every log entry written by this class, in the form
        /// "MailToTIFFConverter-&gt;Method :: ".
        /// </summary>
        public const string CLASS_NAME = "MailToTIFFConverter";
        private Methods objMethods;
        
        #endregion

        #region Public Function

        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Raised with no arguments, and only after the Methods helper raises its own drive-full
        /// event.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        public MailToTIFFConverter()
        {
            try
            {
                // With no arguments, log4net reads its settings from the application configuration
                // file, so this must run before the logger writes anything.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "MailToTIFFConverter :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
        }

        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // An event with no subscribers is null, and invoking it would throw.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "objMethods_eDriveFullInfo :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
        }

        /// <summary>
        /// SavedFilePath is null unless convertToTiff assigns it. The method gives false when
        /// validation fails or an exception is thrown.
        /// </summary>
        internal bool SaveMail(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool bRetVal = false;
            SavedFilePath = null;
            try
            {
                bRetVal = convertMailToTIFF(ObjParams, out SavedFilePath);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "SaveMail :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
            finally
            {
                // This only clears the local reference; the caller's CreateParams object is
                // unaffected.
                ObjParams = null;
            }
            return bRetVal;
        }

        #endregion

        #region Private functions

        private bool convertMailToTIFF(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool bRetVal = false;
            string strTiffSavingFilePath = null;
            SavedFilePath = null;

            // Steps in order: validate, build the path, convert. Path example:
            // DestinationFolderPath "C:\Out\" and name "msg1" become "C:\Out\msg1.tiff" after
            // TrimEnd removes the trailing separator. The (Mail) cast throws when the item is of
            // another type, and the catch then logs it.
            try
            {
                /// 1. validate the params
                //  
                bool bRetVal1 = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, 
                                    ObjParams.DestinationFileNameWithoutExtension, 
                                    ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath);
                // Validation failed, so the method returns false before building any path or
                // touching the cast to Mail.
                if (!bRetVal1)
                {
                    return bRetVal;
                }

                // - Get a valid file path
                //
                strTiffSavingFilePath = objMethods.GetValidPathName(ObjParams.DestinationFolderPath,
                                        ObjParams.DestinationFolderPath.TrimEnd(
                                        System.IO.Path.DirectorySeparatorChar) + @"\" +
                                        ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);

                /// 2. convert Mail to TIFF
                //
                bRetVal = objMethods.convertToTiff((((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath), 
                                        strTiffSavingFilePath, ObjParams.ShowSender, ObjParams.ShowReceiver,
                                        ObjParams.ShowCC, ObjParams.ShowSubject, ObjParams.ShowDate,
                                        ObjParams.ShowAttachment, ObjParams.ShowImages, ObjParams.ShowRfcHeaders,
                                        ObjParams.CreateSeperateFolderForAttachment,
                                        out SavedFilePath);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "convertMailToTIFF :: ", exp);
                MessageClass.ObjLogger.Error("Stack Strace :: " + exp.StackTrace);
            }
            finally
            {
                // Clears only local references; the out value already assigned to SavedFilePath
                // stays.
                ObjParams = null;
                strTiffSavingFilePath = null;
            }
            return bRetVal;
        }
        
        #endregion
    }
}
