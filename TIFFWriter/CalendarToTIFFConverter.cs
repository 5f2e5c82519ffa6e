/*
 * Turns a calendar appointment into a TIFF file by way of an HTML page and a temporary EML file.
 * The constructor reads an XML file that lists which appointment properties to show and what to
 * label them. The appointment's properties are rendered as an HTML table, that HTML is written
 * with the appointment's attachments into a temporary EML file, and the shared Methods helper
 * converts the EML to TIFF. SaveCalendar is the entry point and delegates to convertCalToTIFF.
 * Each step logs its failure and returns false rather than throwing. A drive-full notice from the
 * helper is re-raised through this class's own eDriveFullInfo event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

using TORTEZA;
using TORTEZA.SysMessagingItems;

namespace TIFFWriter
{
    class CalendarToTIFFConverter
    {
        public const string CLASS_NAME = "CalendarToTIFFConverter";

        #region-------------------------------------------- Events --------------------------------------------
        /// <summary>
        /// Raised whenever the Methods helper reports a full export drive; it carries no arguments,
        /// so subscribers only learn that it happened.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        public delegate void ExportDriveFullInfo();
        #endregion-----------------------------------------------------------------------------------------------

        #region-------------------------------------------- Class level variables --------------------------------------------
        /// <summary>
        /// Single helper instance created in the constructor and used by every conversion step; its
        /// drive-full event is wired to objMethods_eDriveFullInfo.
        /// </summary>
        Methods objMethods;
        /// <summary>
        /// Property name to details map loaded from the calendar properties XML; it decides which
        /// rows the HTML table gets and is also handed to AppendRecurrenceProperties.
        /// </summary>
        Dictionary<string, PropertyDetails> m_dictPropertyDetails;
        #endregion-------------------------------------------------------------------------------------------------------------

        #region-------------------------------------------- Constructor --------------------------------------------

        /// <summary>
        /// Exceptions are logged, not rethrown, so construction always completes even if logging
        /// setup, the helper or the XML read fails; later calls then fail inside their own try
        /// blocks and return false or null.
        /// </summary>
        public CalendarToTIFFConverter()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();

                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                // Assigning an empty map first means that if the XML read throws, the field stays
                // non-null and conversions produce a table with no property rows instead of
                // failing on the map.
                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();

                //Read Xml file containing properties details - show in TIFF & display name
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.CalendarPropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToTIFFConverter->CalendarToTIFFConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        #endregion-----------------------------------------------------------------------------------------------------------

        #region-------------------------------- Event Handlers for Methods class -------------------------------------------
        /// <summary>
        /// Forwards the helper's drive-full notice; the null check covers the case where nobody has
        /// subscribed to this class's event.
        /// </summary>
        private void objMethods_eDriveFullInfo()
        {
            try
            {
                if (eDriveFullInfo != null) { eDriveFullInfo(); }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToTIFFConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        #endregion-------------------------------------------------------------------------------------------------------------


        #region -------------------------- Internal method to call -------------------------------------------

        /// <summary>
        /// Returns true only when convertCalToTIFF reports the TIFF saved; SavedFilePath comes from
        /// that call and stays null if conversion stops before the TIFF step or throws.
        /// </summary>
        internal bool SaveCalendar(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool blnReturn = false;
            SavedFilePath = null;

            try
            {
                blnReturn = convertCalToTIFF(ObjParams ,out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToTIFFConverter->SaveCalendar :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                // Only clears this method's own parameter variable; the caller's reference to the
                // params object is unaffected.
                ObjParams = null;
            }
            
            return blnReturn;
        }

        #endregion

        #region --------------------------- Methods for converting appointment item to TIFF --------------------------------------------

        /// <summary>
        /// Runs the steps in a fixed order: validate, clean the file name, build HTML, create the
        /// temp EML folder, write the EML, resolve the target path, convert, delete the EML. Each
        /// later step depends on an earlier result, and any failure returns false at once. If
        /// objGenericMsgItem is not an AppointmentItem, the cast throws, the exception is logged
        /// and false is returned.
        /// </summary>
        private bool convertCalToTIFF(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool blnSavedToTiff = false;
            string RTFFilePath = null;
            bool blnTempEmlFolderCreated = false;
            string TempEMLFolderPath = null;
            string TempEmlPath = null;
            bool blnEMLSaved = false;
            string tempPath = null;
            SavedFilePath = null;
            bool blnNoExceptionInOptionsTraversal;

            try
            {
                #region------------------------ Validate Parameters ------------------------
                blnNoExceptionInOptionsTraversal = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath);
                // A false from validation ends the conversion without a log entry here.
                if (!blnNoExceptionInOptionsTraversal)
                {
                    return blnSavedToTiff;
                }
                #endregion--------------------------------------------------------------------
                // Writing the cleaned name back into ObjParams makes the temp EML and the TIFF
                // both use the same cleaned name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                #region--------- Convert calendar contents to html format ---------

                // Despite its name, this variable receives the HTML markup itself, not a file
                // path; null means building the HTML threw.
                RTFFilePath = GetPropertiesInHtmlFormat((AppointmentItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);
                if (string.IsNullOrEmpty(RTFFilePath))
                {
                    MessageClass.ObjLogger.Error("CalendarToTIFFConverter->convertCalToTIFF :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return blnSavedToTiff;
                }

                #endregion-------------------------------------------------------------

                #region----------------- Create Folder For Temporarily EML File--------------------

                // Success is judged by the out flag, not by the returned path.
                TempEMLFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out blnTempEmlFolderCreated);
                if (!blnTempEmlFolderCreated)
                {
                    MessageClass.ObjLogger.Error("CalendarToTIFFConverter->convertCalToTIFF :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return blnSavedToTiff;
                }


                #endregion------------------------------------------------------------------------

                #region--------------------------- Temporarily Create Eml File from Converted RTF ---------------------

                // The EML is named after the cleaned destination file name and gets the
                // appointment's own attachments alongside the HTML body.
                TempEmlPath = objMethods.CreateTemporaryEmlFileWithHtmlBody(RTFFilePath, ((AppointmentItem)ObjParams.objGenericMsgItem).Attachments, ObjParams.TempStorageFolderPath, TempEMLFolderPath, ObjParams.DestinationFileNameWithoutExtension, out blnEMLSaved);
                if (!blnEMLSaved)
                {
                    MessageClass.ObjLogger.Error("CalendarToTIFFConverter->convertCalToTIFF :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return blnSavedToTiff;
                }

                #endregion----------------------------------------------------------------------------------------------

                #region---------------------- Convert Temporary EML File to TIFF --------------------

                // Builds folder + "\" + name + extension, trimming a trailing backslash first so
                // that a folder such as "D:\Out\" and name "Meeting" give "D:\Out\Meeting" plus
                // the extension rather than a doubled separator. The helper returns the path
                // actually used, given ShortFolderPath.
                tempPath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);
                // The Show* and separate-folder flags pass straight through to the helper, which
                // also sets SavedFilePath.
                blnSavedToTiff = objMethods.convertToTiff(TempEmlPath, tempPath, ObjParams.ShowSender, ObjParams.ShowReceiver, ObjParams.ShowCC, ObjParams.ShowSubject, ObjParams.ShowDate, ObjParams.ShowAttachment, ObjParams.ShowImages, ObjParams.ShowRfcHeaders, ObjParams.CreateSeperateFolderForAttachment, out SavedFilePath);

                #endregion -------------------------------------------------------------------------

                #region ------------------ Delete Temporary EML File -----------------

                // Runs whatever convertToTiff returned, but sits inside the try, so an exception
                // in any earlier step skips it.
                objMethods.DeleteFile(TempEmlPath);

                #endregion  ------------------------------------------------------------

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToTIFFConverter->convertCalToTIFF :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
               
                // These assignments only clear local variables and the parameter copy.
                ObjParams = null;
                RTFFilePath = null;
                TempEMLFolderPath = null;
                TempEmlPath = null;
                tempPath = null;
            }
            return blnSavedToTiff;

        }

        /// <summary>
        /// Builds the whole page: a CSS header, the HTML-encoded subject as a heading, a bordered
        /// table with one entry per property whose ShowInTiff is true, and a footer. It then turns
        /// line breaks into &lt;br&gt;. Returns the markup, or null if anything throws.
        /// </summary>
        private string GetPropertiesInHtmlFormat(AppointmentItem objAppointItem, string CSSFilePath)
        {
            StringBuilder sbHtmlFile = new StringBuilder();
            System.IO.StringReader sr = null;
            System.IO.StringWriter sw = null;
            try
            {
                //Add Html header with CSS file defining style sheet
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sbHtmlFile);
                //creating header
                sbHtmlFile.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objAppointItem.Subject) + "</h1>");
                //creating table
                sbHtmlFile.Append("<table border=1 align=center>");

                // A null or empty map still yields a valid page, containing only the heading and
                // an empty table.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    //Append Calendar Properties in Html format
                    foreach (KeyValuePair<string, PropertyDetails> objProp in m_dictPropertyDetails)
                    {
                        #region ---------------- ShowInTiff == false ------------------
                        if (!objProp.Value.ShowInTiff)
                        { continue; }
                        #endregion--------------------------------------------------------
                        AppendPropertyNameAndValueInHtmlFormat(objAppointItem, objProp.Value, ref sbHtmlFile);
                    }
                }
                objMethods.AddHtmlFooterDetails(ref sbHtmlFile);

                #region -------- 'sbHtmlFile' containing *\n char(s) ------- 
                // Each line of the built HTML, property values included, is rewritten followed by
                // <br>, so multi-line text keeps its breaks when rendered; for example "a\nb"
                // becomes "a<br>b<br>". The final line also gets a trailing <br>.
                sr = new System.IO.StringReader(sbHtmlFile.ToString());
                sw = new System.IO.StringWriter();
                string line;
                // Peek returns -1 at the end of the string, which ends the loop after the last
                // line.
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine();
                    sw.Write(line + "<br>");
                }
                string res = sw.GetStringBuilder().ToString();
                #endregion ---------------------------------


                return res;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToTIFFConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                sbHtmlFile = null;
                objAppointItem = null;
                // Both the reader and the writer are closed on success and on failure.
                if (sr != null) { sr.Close(); sr = null; }
                if (sw != null) { sw.Close(); sw = null; }
            }
            return null;
        }

        /// <summary>
        /// Adds the row or rows for one property. Special names get their value from a Methods
        /// conversion helper. "recurrenceobject" writes its own rows via the helper. Any other name
        /// is looked up with GetFieldValue. An exception is logged and only this property is lost;
        /// the caller goes on to the next one.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(AppointmentItem objAppointmentItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            string aType = null;
            bool appendPropNameAndVal = false;
            object objFieldVal = null;
            try
            {
                // Comparing the lowercased Name makes matching case-insensitive, but the XML name
                // must otherwise match these spellings exactly, including "appoinmenttype".
                switch (objPropDetails.Name.ToLower())
                {
                    case "appoinmenttype":
                        aType = objMethods.GetAppointmentString(objAppointmentItem.AppoinmentType);
                        appendPropNameAndVal = true;
                        break;
                    case "attachments":
                        aType = objMethods.GetAttachmentNames(objAppointmentItem.Attachments);
                        appendPropNameAndVal = true;
                        break;
                    case "busystatus":
                        aType = objMethods.GetBusyString(objAppointmentItem.BusyStatus);
                        appendPropNameAndVal = true;
                        break;
                    case "importance":
                        aType = objMethods.GetImportanceString(objAppointmentItem.Importance);
                        appendPropNameAndVal = true;
                        break;
                    case "ipmclass":
                        aType = objMethods.GetIPMClassString(objAppointmentItem.IPMClass);
                        appendPropNameAndVal = true;
                        break;
                    case "recurrencetype":
                        aType = objMethods.GetRecurrenceTypeString(objAppointmentItem.RecurrenceType);
                        appendPropNameAndVal = true;
                        break;
                    case "recurrenceobject":
                        // The recurrence helper appends its rows itself, using the property map
                        // for their settings, so no single name/value row is added here.
                        appendPropNameAndVal = false;
                        objMethods.AppendRecurrenceProperties(objAppointmentItem.RecurrenceObject, ref sb, m_dictPropertyDetails);
                        break;
                    case "rtfscript":
                        appendPropNameAndVal = true;
                        // Shows the raw RTF text of the body, unconverted.
                        aType = objAppointmentItem.RTFBody;
                        break;
                    case "rtfbody":
                        appendPropNameAndVal = true;
                        aType = objMethods.ConvertRtfToHtml(objAppointmentItem.RTFBody);
                        // If RTF-to-HTML conversion gives nothing, the plain text extracted from
                        // the RTF is shown instead.
                        if (string.IsNullOrEmpty(aType))
                        {
                            aType = objMethods.GetPlainTextFromRtfScript(objAppointmentItem.RTFBody);
                        }
                        break;
                    default:
                        appendPropNameAndVal = false;
                        objFieldVal = objMethods.GetFieldValue(objAppointmentItem, objPropDetails.Name);
                        // A null field value adds no row, unlike the named cases above, which
                        // append even when their string is null.
                        if (objFieldVal != null) { objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objFieldVal, ref sb); }
                        break;
                }



                // Set only by the named cases, so default and recurrence handling never add a
                // second row here.
                if (appendPropNameAndVal)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, aType, ref sb);
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToTIFFConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {

                objAppointmentItem = null;
                objPropDetails = null;
            }
        }
        #endregion //-------------------------------------------------------------------
    }
}
