/*
 * Turns a journal item into a TIFF file in three stages: its selected properties are rendered as
 * an HTML page, that page and the item's attachments are written into a temporary EML file, and
 * the shared Methods helper converts that file to TIFF. The constructor loads the property list
 * from an XML file once, and each conversion reads that list to decide which properties become
 * table rows and in what order. SaveJournal is the entry point. convertJournalToTIFF runs the
 * stages in a fixed order and stops at the first failed step. Drive-full notifications from the
 * helper are passed on through this class's own event.
 */
using System;
using System.Collections.Generic;

using TORTEZA.SysMessagingItems;
using System.IO;
using System.Text;


namespace TIFFWriter
{
    /// <summary>
    /// One instance holds one helper and one property list, so it can convert many journal items
    /// without reading the XML file again.
    /// </summary>
    class JournalToTIFFConverter
    {
        #region Properties
        /// <summary>
        /// Used as the prefix of the failure messages that convertJournalToTIFF logs.
        /// </summary>
        public const string CLASS_NAME = "JournalToTIFFConverter";
        /// <summary>
        /// Helper that does validation, file handling, HTML assembly and the TIFF conversion; it is
        /// created in the constructor and used by every method below.
        /// </summary>
        Methods objMethods = null;

        /// <summary>
        /// Maps property names to their display settings; only entries whose ShowInTiff is true
        /// become rows of the rendered table.
        /// </summary>
        Dictionary<string, PropertyDetails> m_dictPropertyDetails = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Exceptions during setup are logged and not rethrown.
        /// </summary>
        public JournalToTIFFConverter()
        {
            try
            {
                // Applies log4net configuration from the application's config file.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // Subscribes to the helper's drive-full event so that any such notification it
                // raises reaches this class's subscribers.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);                
                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                // The empty dictionary created above is replaced by the one read from the journal
                // properties XML file in the application's XML folder.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\" + CDO2TIFF.Common.CommonFolderName.XML_FOLDER_NAME + "\\" + MessageClass.JournalPropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToTIFFConverter->JournalToTIFFConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }

        }

        #endregion

        #region Events

        /// <summary>
        /// Signature of the passed-on drive-full notification; it carries no details.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        
        /// <summary>
        /// Receives the helper's drive-full notification. When no handler is attached, the
        /// notification is dropped.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>
        /// Handler for the helper's event. It raises eDriveFullInfo again and logs any exception
        /// thrown by a subscriber instead of passing it on.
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
                MessageClass.ObjLogger.Error("JournalToTIFFConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Returns true only when convertJournalToTIFF returns true; SavedFilePath then holds the
        /// path that the TIFF conversion reported. On failure it returns false, and SavedFilePath
        /// keeps whatever the conversion had set, which is null if the conversion stopped before
        /// the TIFF step.
        /// </summary>
        internal bool SaveJournal(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool bResult = false;
            SavedFilePath = null;
            try
            {
                bResult = convertJournalToTIFF(ObjParams, out SavedFilePath);                
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToTIFFConverter->SaveJournal :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                // Clears only this method's copy of the reference; the caller's CreateParams
                // object is not affected.
                ObjParams = null;
            }
            return bResult;
        }

        /// <summary>
        /// Each step needs the output of the one before it: validate, clean the file name, build
        /// the HTML, create the temporary EML folder, write the EML, resolve the destination path,
        /// convert, then delete the EML. A failed check logs a message and returns false before any
        /// later step runs.
        /// </summary>
        private bool convertJournalToTIFF(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool result = false;
            string strMessage = null;
            bool flag = false;
            string EmlFolderPath = null;
            string tempEmlFilePath = null;
            bool isTempEmlFileCreated = false;
            string strFilePath = null;
            SavedFilePath = null;            
            try
            {
                //Validate the Parameters value
                bool isValid = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath);
                // Nothing is written when validation fails. After validation passes, the cleaned
                // file name is stored back into ObjParams, so the EML name and the TIFF name below
                // both use the cleaned value.
                if (!isValid)
                    return result;

                // remove invalid chars from FileName which contain subject.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                //get the properties of Journal in html format
                strMessage = GetPropertiesInHtmlFormat((JournalItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);
                // GetPropertiesInHtmlFormat returns null when building fails, and that ends the
                // conversion here. If the message item is not a JournalItem, the cast above throws
                // instead; the catch below logs it and the method returns false.
                if (string.IsNullOrEmpty(strMessage))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name + " :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return result;
                }

                //create Eml folder in destination folder
                EmlFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out flag);
                // flag is the helper's success indicator for creating the folder. The logged path
                // is rebuilt from TempStorageFolderPath and TempEmlFolderName for the log only.
                if (!flag)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name + " :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return result;
                }

                //create a temporary eml file with the html generated above
                tempEmlFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strMessage, ((GenericMessageItem)((JournalItem)ObjParams.objGenericMsgItem)).Attachments, ObjParams.TempStorageFolderPath, EmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out isTempEmlFileCreated);
                // The EML combines the generated HTML body with the item's attachments, which are
                // read through a GenericMessageItem cast. The logged path assumes the file is
                // named after the cleaned destination name with ".eml" in the EML folder.
                if (!isTempEmlFileCreated)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + System.Reflection.MethodBase.GetCurrentMethod().Name + " :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return result;
                }
                
                // The destination is the folder with trailing backslashes trimmed, one backslash,
                // the cleaned name and MessageClass.FileExtension. For example, folder "C:\Out\"
                // and name "Call" give "C:\Out\Call" followed by the extension. The helper also
                // receives ShortFolderPath, and convertToTiff writes to the path it returns. The
                // display flags and the attachment-folder option are passed through unchanged, and
                // the temporary EML is deleted once convertToTiff returns, whether or not it
                // succeeded.
                strFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);

                //convert the eml file to tiff format
                result = objMethods.convertToTiff(tempEmlFilePath, strFilePath
                    , ObjParams.ShowSender
                    , ObjParams.ShowReceiver
                    , ObjParams.ShowCC
                    , ObjParams.ShowSubject
                    , ObjParams.ShowDate
                    , ObjParams.ShowAttachment
                    , ObjParams.ShowImages
                    , ObjParams.ShowRfcHeaders
                    , ObjParams.CreateSeperateFolderForAttachment,
                out SavedFilePath);
                //delete temporary eml file
                objMethods.DeleteFile(tempEmlFilePath);
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including the casts, land here. result stays false
                // unless convertToTiff had already returned true.
                MessageClass.ObjLogger.Error("JournalToTIFFConverter->convertJournalToTIFF :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strMessage = null;
                EmlFolderPath = null;
                tempEmlFilePath = null;
                strFilePath = null;
            }
            return result;
        }

        /// <summary>
        /// Builds the page in this order: the helper's header with the stylesheet path, the subject
        /// as a centred heading, a bordered table opened here, one row per displayed property, and
        /// the helper's footer. Finally a "&lt;br&gt;" is added after every line. Returns null if
        /// anything throws, and the caller treats that as failure.
        /// </summary>
        private string GetPropertiesInHtmlFormat(JournalItem objJournalItem, string CSSFilePath)
        {
            StringBuilder stb_HtmlMessage = new StringBuilder();
            StringReader objStringReader = null;
            StringWriter objStringWriter = null;
            try
            {
                //Add html header details
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref stb_HtmlMessage);

                #region Subject
                stb_HtmlMessage.Append("<h1 align=center>" + objJournalItem.Subject + "</h1>");
                #endregion

                #region Properties in table
                stb_HtmlMessage.Append("<table border=1 align=center>");

                //Iterate and append the Property Name and value in Html format
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    // Rows follow the dictionary's enumeration order. A missing or empty
                    // dictionary gives a page with the heading and no property rows.
                    foreach (KeyValuePair<string, PropertyDetails> kvp in m_dictPropertyDetails)
                    {
                        if (kvp.Value.ShowInTiff)
                        {
                            // Each property is appended by a separate call that catches its own
                            // exceptions, so an unreadable property only loses its own row.
                            AppendPropertyNameAndValueInHtmlFormat(objJournalItem, kvp.Value, ref stb_HtmlMessage);
                        }
                    }
                }
                #endregion

                //Add html footer details
                objMethods.AddHtmlFooterDetails(ref stb_HtmlMessage);

                #region Add <br> for each line and return the message in html format

                // Re-reads the whole page line by line so that each line break becomes an HTML
                // break. For example, "A\r\nB" becomes "A<br>B<br>". ReadLine drops the newline
                // characters, so the result contains none.
                objStringReader = new StringReader(stb_HtmlMessage.ToString());
                objStringWriter = new StringWriter();
                string strLine;

                // Peek returns -1 only at the end of the text, so empty lines also get a "<br>". A
                // final newline adds no extra one.
                while (objStringReader.Peek() > -1)
                {
                    strLine = objStringReader.ReadLine();
                    objStringWriter.Write(strLine + "<br>");
                }
                return objStringWriter.GetStringBuilder().ToString();

                #endregion
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToTIFFConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                stb_HtmlMessage = null;
                objJournalItem = null;
                // Both the reader and the writer are closed here, so they are released on the
                // success path and after an exception.
                if (objStringReader != null)
                {
                    objStringReader.Close();
                    objStringReader = null;
                }
                if (objStringWriter != null)
                {
                    objStringWriter.Close();
                    objStringWriter = null;
                }
            }
            // Reached only after an exception was caught; the success path returns from inside the
            // try block.
            return null;
        }


        /// <summary>
        /// Appends the row for one property. Names that need conversion or formatting are matched
        /// in lower case and set isHandled, so the shared append after the switch writes
        /// DisplayName with strValue. The other cases append inside their own branch and leave
        /// isHandled false, so no second row is added.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(JournalItem objJournalItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            string strValue = null;
            bool isHandled = false;
            object objValue = null;
            try
            {
                switch (objPropDetails.Name.ToLower())
                {
                    case "attachments":
                        isHandled = true;
                        // Shows the attachment names built by the helper rather than the
                        // collection object.
                        strValue = objMethods.GetAttachmentNames(objJournalItem.Attachments);
                        break;
                    case "importance":
                        isHandled = true;
                        strValue = objMethods.GetImportanceString(objJournalItem.Importance);
                        break;
                    // Priority, body format, log flags and task mode are shown as the text
                    // returned by ToString.
                    case "priority":
                        isHandled = true;
                        strValue = objJournalItem.Priority.ToString();
                        break;
                    case "bodyformat":
                        isHandled = true;
                        strValue = objJournalItem.BodyFormat.ToString();
                        break;
                    case "logflags":
                        isHandled = true;
                        strValue = objJournalItem.LogFlags.ToString();
                        break;
                    case "taskmode":
                        isHandled = true;
                        strValue = objJournalItem.TaskMode.ToString();
                        break;
                    // The helper writes the custom properties straight into sb, so isHandled stays
                    // false and no separate row is added here.
                    case "m_objcustompropertieshash":
                        isHandled = false;
                        objMethods.AppendCustomProperties(objJournalItem.m_objCustomPropertiesHash, ref sb);
                        break;
                    // The RTF body is converted to HTML. If that gives null or empty text, plain
                    // text extracted from the same RTF is used instead.
                    case "rtfbody":
                        isHandled = true;
                        strValue = objMethods.ConvertRtfToHtml(objJournalItem.RTFBody);
                        if (string.IsNullOrEmpty(strValue))
                            strValue = objMethods.GetPlainTextFromRtfScript(objJournalItem.RTFBody);
                        break;
                    // Shows the RTF body text as it is, without conversion.
                    case "rtfscript":
                        isHandled = true;
                        strValue = objJournalItem.RTFBody;
                        break;

                    // Any other configured name is read from the item by name through the helper,
                    // and a null value adds no row.
                    default:
                        isHandled = false;
                        objValue = objMethods.GetFieldValue(objJournalItem, objPropDetails.Name);
                        if (objValue != null)
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objValue, ref sb);
                        break;
                }
                if (isHandled)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strValue, ref sb);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller's loop moves on to the next
                // property.
                MessageClass.ObjLogger.Error("JournalToTIFFConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objJournalItem = null;
                objPropDetails = null;
            }
        }
        #endregion
    }
}
