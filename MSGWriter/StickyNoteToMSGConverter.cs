/*
 * Turns a sticky note into an MSG file by rendering its properties as an HTML page, writing that
 * page into a temporary EML file, and handing the EML file to the shared Methods helper for
 * conversion. The constructor loads property settings from an XML file, and these settings decide
 * which note fields become rows of the HTML table. SaveStickyNotes is the entry point: it stores
 * the disk-full continuation flag, which convertStickyNoteToMSG copies onto the helper before the
 * attachment check and before conversion. A drive-full event raised by the helper is passed on to
 * this class's own subscribers. Exceptions are logged and end as a false or null result instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORTEZA.SysMessagingItems;
using System.Collections;
using System.IO;
using TORTEZA.Writer;

namespace MSGWriter
{
    class StickyNoteToMSGConverter
    {
        public const string CLASS_NAME = "StickyNoteToMSGConverter";

        /// <summary>
        /// Helper that does validation, file creation and conversion. If the constructor throws
        /// before this is assigned, it stays null, and every conversion then ends in a caught
        /// exception and a false result.
        /// </summary>
        private Methods objMethods = null;
        /// <summary>
        /// Set on each SaveStickyNotes call and pushed onto the helper before its attachment check
        /// and conversion steps.
        /// </summary>
        private bool m_blDiskFullContinue = false;

        /// <summary>
        /// Keyed by property name. Only entries whose ShowInMSG is true are rendered, and a null or
        /// empty dictionary produces a table with no rows.
        /// </summary>
        Dictionary<string, PropertyDetails> m_dictPropertyDetails = null;

        /// <summary>
        /// Raised whenever the helper reports that the drive is full.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;
        public delegate void ExportDriveFullInfo();

        public StickyNoteToMSGConverter()
        {
            try
            {
                // Sets up log4net before anything in this class writes to the logger.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // Subscribes to the helper's drive-full event so it can be passed on through this
                // class's own event.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                // Replaces the empty dictionary from the previous line. If loading throws, that
                // empty dictionary stays in place, so notes render with only the subject heading.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.StickyNotePropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->StickyNoteToMSGConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        void objMethods_eDriveFullInfo()
        {
            try
            {
                // The event is null when nobody has subscribed, so invoking it without this check
                // would throw.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends message to MSG converter and creates the MSG file
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <returns></returns>
        internal bool SaveStickyNotes(CreateParams ObjParams, out string SavedFilePath, bool p_blDiskFullContinue)
        {
            bool blnReturn = false;
            m_blDiskFullContinue = p_blDiskFullContinue;
            // An out parameter must be assigned before any exception path. It stays null unless
            // ConvertMailToMSG sets it.
            SavedFilePath = null;
            try
            {
                //Send the Message to the MSG Converter
                blnReturn = convertStickyNoteToMSG(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->SaveStickyNotes :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                // Clears only the local copy of the reference; the caller's object is untouched.
                ObjParams = null;
            }
            return blnReturn;
        }

        /// <summary>
        /// Sends message to MSG converter and creates the MSG file
        /// </summary>
        /// <returns></returns>
        private bool convertStickyNoteToMSG(CreateParams ObjParams, out string SavedFilePath)
        {
            bool blnReturn = false;
            string strMessageContent = null;
            string strEmlFolder = null;
            string strEmlFile = null;
            bool blFileExists = false;
            string taskInFile = null;
            bool flag = false;
            SavedFilePath = null;

            try
            {
                // If validation fails, the method returns false without logging anything here.
                bool blnFlag = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath);
                if (!blnFlag)
                {
                    return blnReturn;
                }
                // The cleaned name is also used for the temporary EML file name and in the error
                // messages below.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
                // If the item is not a NoteItem, the cast throws, and the outer catch logs it and
                // returns false.
                strMessageContent = GetPropertiesInHtmlFormat((NoteItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);
                if (string.IsNullOrEmpty(strMessageContent))
                {
                    MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->convertStickyNoteToMSG :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return blnReturn;
                }
                // At this point blFileExists reports whether the temporary folder exists, not the
                // file.
                strEmlFolder = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out blFileExists);
                if (!blFileExists)
                {
                    MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->convertStickyNoteToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return blnReturn;
                }

                // The first attempt passes false as the last argument. On an exception, a retry
                // uses that parameter's default. Out arguments are written through by reference,
                // so the retry runs only if the first call had already stored false before
                // throwing. An exception in the retry reaches the outer catch.
                try
                {
                    strEmlFile = objMethods.CreateTemporaryEmlFileWithHtmlBody(strMessageContent, ((GenericMessageItem)(NoteItem)ObjParams.objGenericMsgItem).Attachments, ObjParams.TempStorageFolderPath, strEmlFolder, ObjParams.DestinationFileNameWithoutExtension, out blFileExists, false);
                }
                catch
                {
                    if (!blFileExists)
                    {
                        strEmlFile = objMethods.CreateTemporaryEmlFileWithHtmlBody(strMessageContent, ((GenericMessageItem)(NoteItem)ObjParams.objGenericMsgItem).Attachments, ObjParams.TempStorageFolderPath, strEmlFolder, ObjParams.DestinationFileNameWithoutExtension, out blFileExists);
                    }
                }

                // From here on, blFileExists refers to the EML file.
                if (!blFileExists)
                {
                    MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->convertStickyNoteToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return blnReturn;
                }

                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
                // taskInFile is still null here. If this returns true, true becomes the result and
                // no conversion is done. If it returns false but sets flag, the result is false
                // and conversion is skipped. Only when both are false does ConvertMailToMSG decide
                // the result.
                blnReturn = objMethods.CheckEmbededAttachment(strEmlFile, ObjParams.TempStorageFolderPath, taskInFile, ref flag);

                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
                if (!blnReturn && !flag)
                {
                    blnReturn = objMethods.ConvertMailToMSG(ObjParams, out SavedFilePath, strEmlFile);
                }

                // The temporary EML file is removed after the conversion step. It is not removed
                // if an exception is thrown earlier in this try block.
                objMethods.DeleteFile(strEmlFile);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->convertStickyNoteToMSG :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // These assignments clear only locals; they have no effect outside the method.
                ObjParams = null;
                strMessageContent = null;
                strEmlFolder = null;
                strEmlFile = null;
                taskInFile = null;
            }
            return blnReturn;
        }

        /// <summary>
        /// Converts the properties of the sticky note into a string content in HTML format
        /// similar to an HTML body
        /// </summary>
        /// <returns></returns>
        private string GetPropertiesInHtmlFormat(NoteItem objNoteItem, string CSSFilePath)
        {
            // The page is built in order: helper header, subject heading, bordered table, one row
            // per shown property, then helper footer.
            StringBuilder HtmlStr = new StringBuilder();
            StringReader textReader = null;
            StringWriter stringWriter = null;
            try
            {
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref HtmlStr);
                HtmlStr.Append("<h1 align=center>" + objNoteItem.Subject + "</h1>");
                HtmlStr.Append("<table border=1 align=center>");
                // A null or empty settings dictionary leaves the table without rows.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> kvp in m_dictPropertyDetails)
                    {
                        // Entries with ShowInMSG false are left out of the MSG body.
                        if (kvp.Value.ShowInMSG)
                            AppendPropertyNameAndValueInHtmlFormat(objNoteItem, kvp.Value, ref HtmlStr);
                    }
                }
                objMethods.AddHtmlFooterDetails(ref HtmlStr);                

                string htmlBody = HtmlStr.ToString();
                // ReadLine strips line endings, so each line of the built HTML is rewritten with
                // "<br>" after it, keeping the breaks visible. For example, "a\nb" becomes
                // "a<br>b<br>".
                textReader = new StringReader(htmlBody);

                stringWriter = new StringWriter();
                string line = null;
                // Peek returns -1 at the end of the text, which stops the loop.
                while ((textReader.Peek() > -1))
                {
                    line = textReader.ReadLine();
                    stringWriter.Write(line + "<br>");
                }
                string HTMLContent = stringWriter.GetStringBuilder().ToString();

                return HTMLContent;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                HtmlStr = null;
                objNoteItem = null;
                if (textReader != null)
                {
                    textReader.Close();
                    textReader = null;
                }
                if (stringWriter != null)
                {
                    stringWriter.Close();
                    stringWriter = null;
                }
            }
            // Reached only after an exception. The caller treats null as a failure and logs the
            // null-HTML error.
            return null;
        }

        /// <summary>
        /// Matches the configured property name case-insensitively. Cases that set flag produce a
        /// string that is added as one row after the switch. The custom-property case and the
        /// default case write their rows directly and leave flag false.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(NoteItem objNoteItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            string strPropValue = null;
            bool flag = false;
            object obj = null;
            try
            {
                switch (objPropDetails.Name.ToLower())
                {
                    case "top":
                        flag = true;
                        strPropValue = objNoteItem.Top.ToString();
                        break;

                    case "taskmode":
                        flag = true;
                        strPropValue = objNoteItem.TaskMode.ToString();
                        break;

                    case "priority":
                        flag = true;
                        strPropValue = objNoteItem.Priority.ToString();
                        break;

                    case "left":
                        flag = true;
                        strPropValue = objNoteItem.Left.ToString();
                        break;

                    case "color":
                        flag = true;
                        strPropValue = objNoteItem.Color.ToString();
                        break;

                    case "attachments":
                        flag = true;
                        // The row shows the names the helper builds from the attachment list, not
                        // the attachment contents.
                        strPropValue = objMethods.GetAttachmentNames(((GenericMessageItem)objNoteItem).Attachments);
                        break;

                    case "m_objcustompropertieshash":
                        flag = false;
                        // The custom property hash adds its own rows, so no single row is added
                        // afterwards.
                        objMethods.AppendCustomProperties(((GenericMessageItem)objNoteItem).m_objCustomPropertiesHash, ref sb);
                        break;

                    case "importance":
                        strPropValue = objMethods.GetImportanceString(objNoteItem.Importance);
                        flag = true;
                        break;

                    case "ipmclass":
                        strPropValue = objMethods.GetIPMClassString(((GenericMessageItem)objNoteItem).IPMClass);
                        flag = true;
                        break;

                    case "rtfbody":
                        flag = true;
                        // The RTF body is first converted to HTML. If that yields null or empty,
                        // the plain text extracted from the same RTF is used instead.
                        strPropValue = objMethods.ConvertRtfToHtml(objNoteItem.RTFBody);
                        if (string.IsNullOrEmpty(strPropValue))
                        {
                            strPropValue = objMethods.GetPlainTextFromRtfScript(objNoteItem.RTFBody);
                        }
                        break;

                    case "rtfscript":
                        flag = true;
                        // Shows the raw RTF text without conversion.
                        strPropValue = objNoteItem.RTFBody;
                        break;
                    // flag stays false here, so recipients never produce a row.
                    case "recipients":
                        break;

                    default:
                        flag = false;
                        // Looks up the value by the configured name. A row is added only when the
                        // value is non-null.
                        obj = objMethods.GetFieldValue(objNoteItem, objPropDetails.Name);
                        if (obj != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, obj, ref sb);
                        }
                        break;
                }
                if (flag)
                {
                    // strPropValue may still be null here, and it is passed on with the display
                    // name.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strPropValue, ref sb);
                }
            }
            catch (Exception ex)
            {
                // A failing property is logged and skipped. The caller's loop goes on, so the
                // remaining rows are still rendered.
                MessageClass.ObjLogger.Error("StickyNoteToMSGConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objNoteItem = null;
                objPropDetails = null;
            }
        }
    }
}
