/*
 * Converts a contact item into an MSG file by rendering its properties as an HTML page, wrapping
 * that page in a temporary EML file and handing the EML to a helper for final conversion. The
 * constructor configures log4net, creates the shared Methods helper, subscribes to its disk-full
 * event and loads the list of contact properties from an XML file in the application's XML folder.
 * SaveContact stores the disk-full flag and calls convertContactToMSG. That method validates the
 * parameters, cleans the file name, builds the HTML through GetPropertiesInHtmlFormat and
 * AppendPropertyNameAndValueInHtmlFormat, writes the EML, checks it for embedded attachments and
 * then converts it. Exceptions are caught and logged, and failure is reported as a false result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using TORTEZA.SysMessagingItems;

namespace MSGWriter
{
    class ContactToMSGConverter
    {
        public const string CLASS_NAME = "ContactToMSGConverter";

        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Raised again to this class's subscribers when the helper reports a full drive; it
        /// carries no arguments.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;


        /// <summary>
        /// Shared helper that does validation, file handling, HTML building and the final
        /// conversion; its m_blDiskFullContinue field is set from this class before the attachment
        /// check.
        /// </summary>
        private Methods objMethods;

        /// <summary>
        /// Property definitions read from the XML file; only entries with ShowInMSG set become rows
        /// of the contact table, and if this is null or empty the table gets no property rows.
        /// </summary>
        private Dictionary<string, PropertyDetails> m_dictPropertyDetails;

        public ContactToMSGConverter()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();

                objMethods = new Methods();
                // Subscribing here lets the helper's drive-full notice reach callers of this class
                // through objMethods_eDriveFullInfo.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                // If loading throws, the catch below only logs, and the dictionary stays null, so
                // later HTML output contains just the heading and an empty table.
                m_dictPropertyDetails = m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.ContactPropertiesXmlFileName);

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("ContactToMSGConverter->ContactToMSGConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the helper's event; the null check skips it when nobody has subscribed, and any
        /// exception thrown by a subscriber is logged rather than passed back to the helper.
        /// </summary>
        private void objMethods_eDriveFullInfo()
        {
            try
            {
                if (null != eDriveFullInfo)
                { eDriveFullInfo(); }
            }
            catch (Exception exReadingAfterCallingCDO)
            {
                MessageClass.ObjLogger.Error("ContactToMSGConverter->objMethods_eDriveFullInfo :: " + exReadingAfterCallingCDO.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + exReadingAfterCallingCDO.StackTrace);
            }

        }


        /// <summary>
        /// Holds the caller's disk-full choice for the current SaveContact call so
        /// convertContactToMSG can pass it on to the helper.
        /// </summary>
        private bool m_blDiskFullContinue;

        /// <summary>
        /// Entry point; returns the result of convertContactToMSG, or false if that throws.
        /// SavedFilePath starts as null and is only set by the helper's final conversion step.
        /// </summary>
        internal bool SaveContact(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, Boolean p_blDiskFullContinue)
        {
            bool blRetVal = false;
            SavedFilePath = null;

            m_blDiskFullContinue = p_blDiskFullContinue;
            try
            {
                blRetVal = convertContactToMSG(ObjParams, out SavedFilePath);
            }
            catch (Exception exTryBlock)
            {
                MessageClass.ObjLogger.Error("ContactToMSGConverter->SaveContact :: ", exTryBlock);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exTryBlock.StackTrace);
            }
            finally
            {
                // Only clears the local parameter; the caller's reference to the params object is
                // not affected.
                ObjParams = null;
            }//End of try-catch-finally

            return blRetVal;
        }//End of Function SaveContact(ObjParams)

        /// <summary>
        /// Runs the stages in order, and each stage that fails returns false at once. An item that
        /// is not a ContactItem fails the cast below, and the outer catch turns that into false.
        /// </summary>
        private bool convertContactToMSG(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool blRetVal = false;
            string str_htmlData = null;
            bool blEmbededAttachIsPresent = false;
            string emlFolderPath = null;
            bool blEmlFolderCreated = false;
            string emlFilePath = null;
            bool blEmlFileCreated = false;
            string strDestFilePath = null;
            SavedFilePath = null;

            try
            {
                bool blValidationFlag = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath);

                if (!blValidationFlag)
                {
                    return blRetVal;
                }

                // The cleaned name is written back into ObjParams, so both the EML file and the
                // final conversion use the same name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);



                #region Get Properties in HTML format
                str_htmlData = GetPropertiesInHtmlFormat((TORTEZA.SysMessagingItems.ContactItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);
                if (string.IsNullOrEmpty(str_htmlData))
                {
                    MessageClass.ObjLogger.Error("ContactToMSGConverter->convertContactToMSG :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return blRetVal;
                }
                #endregion

                #region Create a Folder to create a Eml file

                // The EML folder is created under the temp storage path; the out flag, not the
                // returned path, decides whether to continue.
                emlFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out blEmlFolderCreated);
                if (!blEmlFolderCreated)
                {
                    MessageClass.ObjLogger.Error("ContactToMSGConverter->convertContactToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return blRetVal;
                }
                #endregion

                #region Generate Eml File from HTML Data.

                // The first attempt passes false as the last argument. If it throws while the
                // created flag is still false, the call is retried with the overload that omits
                // that argument; an exception in the retry goes to the outer catch.
                try
                {
                    emlFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(str_htmlData, ((GenericMessageItem)((TORTEZA.SysMessagingItems.ContactItem)ObjParams.objGenericMsgItem)).Attachments, ObjParams.TempStorageFolderPath, emlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out blEmlFileCreated, false);
                }
                catch
                {
                    if (!blEmlFileCreated)
                    {
                        emlFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(str_htmlData, ((GenericMessageItem)((TORTEZA.SysMessagingItems.ContactItem)ObjParams.objGenericMsgItem)).Attachments, ObjParams.TempStorageFolderPath, emlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out blEmlFileCreated);
                    }
                }

                // Reached only when neither attempt threw; the logged path is rebuilt from the
                // temp folder, folder name and file name, not taken from the helper.
                if (!blEmlFileCreated)
                {
                    MessageClass.ObjLogger.Error("ContactToMSGConverter->convertContactToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return blRetVal;
                }
                #endregion
                // The flag is copied into the helper before the check, and assigned again
                // afterwards so the helper's field holds this call's value whatever the check did
                // to it. strDestFilePath is still null when passed.
                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
                blRetVal = objMethods.CheckEmbededAttachment(emlFilePath, ObjParams.TempStorageFolderPath, strDestFilePath, ref blEmbededAttachIsPresent);
                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
                // The direct conversion runs only when the check returned false and found no
                // embedded attachment. If the check returns true, that true becomes the result,
                // ConvertContactToMSG is skipped and SavedFilePath stays null.
                if (!blRetVal && !blEmbededAttachIsPresent)
                {
                    blRetVal = objMethods.ConvertContactToMSG(ObjParams, out SavedFilePath, emlFilePath);
                }
                // The temporary EML is removed on every path that reaches here, but not when an
                // earlier step throws.
                objMethods.DeleteFile(emlFilePath);
            }
            catch (Exception exTryBlock)
            {
                MessageClass.ObjLogger.Error("ContactToMSGConverter->convertContactToMSG :: ", exTryBlock);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exTryBlock.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strDestFilePath = null;
            }//End of try-catch-finally

            return blRetVal;
        }
        /// <summary>
        /// Builds the full HTML page: the helper's header, the subject as a centred heading, a
        /// bordered table of property rows and the helper's footer. Every source line then gets
        /// "&lt;br&gt;" appended, so "a\nb" becomes "a&lt;br&gt;b&lt;br&gt;". Returns null if
        /// anything throws.
        /// </summary>
        private string GetPropertiesInHtmlFormat(TORTEZA.SysMessagingItems.ContactItem objContactItem, string CSSFilePath)
        {
            //Original Email Source Code
            StringBuilder sb = new StringBuilder();
            StringReader strReader = null;
            StringWriter strWriter = null;
            //Original Email Source Code

            try
            {
                #region create the HTML document for the Email
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);
                sb.Append("<h1 align=center>" + objContactItem.Subject + "</h1>");
                sb.Append("<table border=1 align=center>");//Original Email Source Code - To convert borderless tables to table with borders

		
				if (null != m_dictPropertyDetails && m_dictPropertyDetails.Count > 0)
				{
					foreach (KeyValuePair<string, PropertyDetails> objPropDetails in m_dictPropertyDetails)
					{
					    // Rows follow the dictionary's enumeration order, and properties whose
					    // ShowInMSG is false are skipped.
					    if (objPropDetails.Value.ShowInMSG)
						AppendPropertyNameAndValueInHtmlFormat(objContactItem, objPropDetails.Value, ref sb);
					}//End of For-Each Loop: For getting item Property Objects
				}
				
                objMethods.AddHtmlFooterDetails(ref sb);//Complete the HTML document
                #region Convert Source of Email Properties into Html Format
                //Original Email Source Code
                strReader = new StringReader(sb.ToString());
                strWriter = new StringWriter();
                // Peek returns -1 at the end of the text, so the loop reads every line of the
                // built markup exactly once.
                while (strReader.Peek() > -1)
                {
                    string sLine = strReader.ReadLine();
                    strWriter.Write(sLine + "<br>");
                    
                }
                return strWriter.GetStringBuilder().ToString();
                //Original Email Source Code
                #endregion
                #endregion

            }
            catch (Exception exTryBlock)
            {
                MessageClass.ObjLogger.Error("ContactToMSGConverter->GetPropertiesInHtmlFormat :: ", exTryBlock);
                MessageClass.ObjLogger.Error("StackTrace :: " + exTryBlock.StackTrace);
            }
            finally
            {
                // Runs after the return value has already been computed, so clearing sb here does
                // not affect the string returned.
                sb = null;
                objContactItem = null;
                if (strReader != null)
                {
                    strReader.Close();
                    strReader = null;
                }
                if (strWriter != null)
                {
                    strWriter.Close();
                    strWriter = null;
                }
            }//End of try-catch-finally

            // Reached only when the try block threw, and the caller treats null as a failure to
            // build the HTML.
            return null;
        }//End of Function GetPropertiesInHtmlFormat()

        /// <summary>
        /// Chooses how to render one property from its lower-cased name. The named cases compute a
        /// string and set blConvertFurther so that a single append at the end writes the row.
        /// Custom properties and the default case write into sb themselves.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(TORTEZA.SysMessagingItems.ContactItem objContactItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            string str_FieldValue = null;
            bool blConvertFurther = false;
            object objFldValue = null;

            try
            {
                switch (objPropDetails.Name.ToLower())
                {
                    case "attachments":
                        str_FieldValue = objMethods.GetAttachmentNames(((GenericMessageItem)objContactItem).Attachments);
                        blConvertFurther = true;
                        break;

                    case "importance":
                        str_FieldValue = objMethods.GetImportanceString(objContactItem.Importance);
                        blConvertFurther = true;
                        break;

                    case "ipmclass":
                        str_FieldValue = objMethods.GetIPMClassString(((GenericMessageItem)objContactItem).IPMClass);
                        blConvertFurther = true;
                        break;

                        #region Add Custom Properties
                    // The helper writes the custom property hash straight into sb, so no single
                    // name/value row is added afterwards.
                    case "m_objcustompropertieshash":
                        blConvertFurther = false;
                        objMethods.AppendCustomProperties(((GenericMessageItem)objContactItem).m_objCustomPropertiesHash, ref sb);
                        break;
                        #endregion

                    case "rtfbody":

                        blConvertFurther = true;
                        // When the RTF-to-HTML conversion yields null or empty text, the plain
                        // text pulled from the same RTF is used instead.
                        str_FieldValue = objMethods.ConvertRtfToHtml(objContactItem.RTFBody);//Converting RTF content into HTML format
                        if (String.IsNullOrEmpty(str_FieldValue))
                        {
                            str_FieldValue = objMethods.GetPlainTextFromRtfScript(objContactItem.RTFBody);//Converting RTF content into plain text format
                        }
                        break;
                    case "rtfscript":

                        blConvertFurther = true;
                        // Shows the raw RTF body text as it is, without converting it.
                        str_FieldValue = objContactItem.RTFBody;
                        break;

                    default:

                        blConvertFurther = false;
                        // The value is read from the contact by property name. A null value adds
                        // no row, unlike the named cases, which append even when their string is
                        // null.
                        objFldValue = objMethods.GetFieldValue(objContactItem, objPropDetails.Name);
                        if (objFldValue != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objFldValue, ref sb);
                        }
                        break;
                }//End of Switch case

                if (blConvertFurther)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, str_FieldValue, ref sb);
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged, so the caller's loop carries on with the next
                // property, and any text already appended to sb stays.
                MessageClass.ObjLogger.Error("ContactToMSGConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objContactItem = null;
                objPropDetails = null;
            }//End of try-catch-finally
        }//End of Function AppendPropertyNameAndValueInHtmlFormat()
    }
}
