/*
 * Turns a contact item into a TIFF image by way of a temporary EML file. The constructor loads a
 * table of property details from an XML file under the application path. GetPropertiesInHtmlFormat
 * walks that table and, for each entry flagged ShowInTiff, has
 * AppendPropertyNameAndValueInHtmlFormat write a name/value row into an HTML table.
 * convertContactToTIFF checks the parameters, builds that HTML, writes it with the contact's
 * attachments into an EML file in a temporary folder, converts the EML to TIFF through the shared
 * Methods object and deletes the EML. Drive-full notices from Methods are passed on through this
 * class's own event, and failures are logged and returned as false or null rather than thrown.
 */
using System;
using System.Collections.Generic;

using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using System.Text;
using System.IO;

namespace TIFFWriter
{
    class ContactToTIFFConverter
    {
        #region Member Variables

        public const string CLASS_NAME = "ContactToTIFFConverter";

        //Object of class Methods - which contains various methods .. like convert to pdf, get stylesheet etc..
        private Methods objMethods;

        /// <summary>
        /// Property table loaded once in the constructor; the order in which the dictionary
        /// enumerates its entries sets the order of rows in the HTML. It stays null if the load
        /// throws, and the HTML then holds only the heading and an empty table.
        /// </summary>
        private Dictionary<string, PropertyDetails> m_dictPropertyDetails;

        #endregion

        #region Event declaration

        /// <summary>
        /// Raised when the Methods object reports a full drive; TIFFManager subscribes to it to
        /// pass the notice on.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        public delegate void ExportDriveFullInfo();

        #endregion

        //Constructor
        public ContactToTIFFConverter()
        {
            try
            {
                //Configure Log4net
                log4net.Config.XmlConfigurator.Configure();

                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                // The XML file name comes from MessageClass and is looked for in an XML subfolder
                // of the application path; if creating Methods or loading the file throws, the
                // catch below only logs it.
                m_dictPropertyDetails = m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.ContactPropertiesXmlFileName);
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + CLASS_NAME + " :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the drive-full notice from Methods to this class's subscribers; the null check
        /// skips the call when nobody has subscribed, and an exception thrown by a subscriber is
        /// logged here instead of reaching Methods.
        /// </summary>
        void objMethods_eDriveFullInfo()
        {
            try
            {
                if (null != eDriveFullInfo)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->objMethods_eDriveFullInfo :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
        }
        
        //ConvertContactsIntoTIFF
        internal bool SaveContact(CreateParams ObjParams, out string SavedFilePath)
        {
            bool isConverted = false;
            SavedFilePath = null;
            try
            {
                isConverted = convertContactToTIFF(ObjParams, out SavedFilePath);
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->SaveContact :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);
            }
            finally
            {
                // Only clears this method's copy of the reference.
                ObjParams = null;
            }

            return isConverted;
        }

        //Convert contact to tiff
        private bool convertContactToTIFF(CreateParams ObjParams, out string SavedFilePath)
        {
            bool converted = false;
            string propertiesString = null;
            string temporaryEmlFolderPath = null;
            bool isEmlFolderCreated = false;
            bool isEmlCreated = false;
            string fileNameWithoutTiffExtension = null;
            string fileName = null;
            SavedFilePath = null;

            try
            {
                // A failed check returns false with SavedFilePath still null; no folder or file
                // has been made yet.
                if (false == objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath))
                {
                    return converted;
                }

                // The cleaned name is stored back in ObjParams so the EML file and the TIFF path
                // below are both built from the same name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                //Get Contact Properties in Html format
                propertiesString = GetPropertiesInHtmlFormat((ContactItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);
                // Also catches the null that GetPropertiesInHtmlFormat returns after an exception.
                if (string.IsNullOrEmpty(propertiesString))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertContactToTIFF :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return converted;
                }

                //Create Eml Folder For Storing Eml File
                temporaryEmlFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out isEmlFolderCreated);
                if (false == isEmlFolderCreated)
                {
                    // The logged path is rebuilt from TempStorageFolderPath and TempEmlFolderName;
                    // a trailing backslash is trimmed so the joined path has just one separator.
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertContactToTIFF :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return converted;
                }

                //Create EML file with contact properties as Html body and attachments(if any)
                fileName = objMethods.CreateTemporaryEmlFileWithHtmlBody(propertiesString, 
                    ((GenericMessageItem)(ContactItem)ObjParams.objGenericMsgItem).Attachments, 
                    ObjParams.TempStorageFolderPath, 
                    temporaryEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out isEmlCreated);
                // Steps run in order: HTML, EML folder, EML file, then TIFF; each failure returns
                // early so later steps never run on missing input.
                if (false == isEmlCreated)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertContactToTIFF :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return converted;
                }

                //Find out filename of tiff, in case the characters of filename exceeds 260 characters, then make it's name shortened to 260 characters
                fileNameWithoutTiffExtension = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, 
                    ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);

                //Convert Html Body of eml to Tiff
                converted = objMethods.convertToTiff(fileName, fileNameWithoutTiffExtension, ObjParams.ShowSender, ObjParams.ShowReceiver, ObjParams.ShowCC, ObjParams.ShowSubject, ObjParams.ShowDate, ObjParams.ShowAttachment, ObjParams.ShowImages, ObjParams.ShowRfcHeaders, ObjParams.CreateSeperateFolderForAttachment, out SavedFilePath);
                
                //Delete eml file
                objMethods.DeleteFile(fileName);
            }
            catch (Exception Ex)
            {
                // An exception from any step lands here; the EML file is deleted only when
                // convertToTiff returns, whatever its result.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->convertContactToTIFF :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);
            }
            finally
            {
                ObjParams = null;  fileNameWithoutTiffExtension = null;
            }

            return converted;
        }

        // This function gets all properties of Contact object in HTML format
        private string GetPropertiesInHtmlFormat(ContactItem objContactItem, string CSSFilePath)
        {
            // Builds the header, a centred heading with the contact's Subject, then a bordered
            // table of property rows and the footer. The whole string is then read back line by
            // line and each line gets "<br>" appended, so every line break in the built HTML,
            // including breaks inside property values, becomes an HTML break. Example:
            // "<html>\n<table>" becomes "<html><br><table><br>"; the last line gets a break too.
            StringBuilder strBldObj = new StringBuilder();
            System.IO.StringReader sr = null;
            System.IO.StringWriter outputWriter = null;
            string line;

            try
            {
                //Add basic HTML header statements
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref strBldObj);

                //Add Subject of Item
                strBldObj.Append("<h1 align=center>" + objContactItem.Subject + "</h1>");
                strBldObj.Append("<table border=1 align=center>");
                
                // Only entries whose ShowInTiff flag is set become rows; the others are skipped.
                if (null != m_dictPropertyDetails && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> kv in m_dictPropertyDetails)
                    {
                        if (kv.Value.ShowInTiff)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objContactItem, kv.Value, ref strBldObj);
                        }
                    }
                }

                //Add basic HTML footer details
                objMethods.AddHtmlFooterDetails(ref strBldObj);

                //Append a line break after each line of the HTML string
                sr = new StringReader(strBldObj.ToString());
                outputWriter = new StringWriter();
                // Peek returns -1 at the end of the string, which ends the loop.
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine();
                    outputWriter.Write(line + "<br>");
                }

                // The string is taken before the finally block closes the reader and writer.
                return  outputWriter.GetStringBuilder().ToString();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetPropertiesInHtmlFormat :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                strBldObj = null; objContactItem = null;
                if (null != sr)
                {
                    sr.Close();
                    sr = null;
                }
                if (null != outputWriter)
                {
                    outputWriter.Close();
                    outputWriter = null;
                }
            }

            // Reached only after an exception was caught; callers treat null as failure.
            return null;
        }

        /// <summary>
        /// Chooses how to render one property by its lower-cased Name, e.g. "RTFBody" becomes
        /// "rtfbody". The named cases work out a string and set showAppend so a single row is
        /// appended after the switch; custom properties write their own rows; any other name is
        /// read from the contact by name through GetFieldValue and appended only when the value is
        /// not null.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(ContactItem objContactItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            string val = null;
            bool showAppend = false;
            object value = null;
            
            try
            {
                switch (objPropDetails.Name.ToLower())
                {
                    case "attachments":
                        val = objMethods.GetAttachmentNames(((GenericMessageItem)objContactItem).Attachments);
                        showAppend = true;
                        break;

                    case "importance":
                        val = objMethods.GetImportanceString(objContactItem.Importance);
                        showAppend = true;
                        break;

                    case "ipmclass":
                        val = objMethods.GetIPMClassString(((GenericMessageItem)objContactItem).IPMClass);
                        showAppend = true;
                        break;

                    // AppendCustomProperties writes straight into sb, so showAppend stays false to
                    // avoid a second row.
                    case "m_objcustompropertieshash":
                        showAppend = false;
                        objMethods.AppendCustomProperties(((GenericMessageItem)objContactItem).m_objCustomPropertiesHash, ref sb);
                        break;

                    // Falls back to plain text taken from the RTF when the HTML conversion gives
                    // null or an empty string.
                    case "rtfbody":
                        showAppend = true;
                        val = objMethods.ConvertRtfToHtml(objContactItem.RTFBody);
                        if (string.IsNullOrEmpty(val))
                        {
                            val = objMethods.GetPlainTextFromRtfScript(objContactItem.RTFBody);
                        }
                        break;

                    // Shows the raw RTF text as stored, without conversion.
                    case "rtfscript":
                        showAppend = true;
                        val = objContactItem.RTFBody;
                        break;

                    default:
                        showAppend = false;
                        value = objMethods.GetFieldValue(objContactItem, objPropDetails.Name);
                        if (true == (null != value))
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, value, ref sb);
                        }
                        break;
                }

                if (showAppend)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, val, ref sb);
                }
            }
            catch (Exception Ex)
            {
                // An exception here loses only this property's row; the caller's loop goes on with
                // the next entry.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->AppendPropertyNameAndValueInHtmlFormat :: ", Ex);
            }
            finally
            {
                objContactItem = null; objPropDetails = null;
            }
        }
    }
}
