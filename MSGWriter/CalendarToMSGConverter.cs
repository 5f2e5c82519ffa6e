/*
 * Turns a calendar appointment into an .MSG file by way of a temporary .eml file. The constructor
 * loads a map of property details from an XML file under the application path. SaveCalendar stores
 * the disk-full flag and hands off to convertCalToMSG. That method validates the inputs and
 * renders the appointment's shown properties as HTML. It then writes that HTML with the
 * attachments into a temporary .eml, checks the embedded attachments, and converts to .MSG only
 * when that check returns false and reports no exceeded limit. Disk-full notices from the shared
 * Methods helper are relayed through this class's own eDriveFullInfo event, and failures are
 * logged and returned as false instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using log4net.Config;



namespace MSGWriter
{
    /// <summary>
    /// Internal, so only code in this assembly creates it; each instance owns its own Methods
    /// helper and its own property map.
    /// </summary>
    internal class CalendarToMSGConverter
    {
        #region Constants

        public const string CLASS_NAME = "CalendarToMSGConverter";

        #endregion


        #region Declarations

        /// <summary>
        /// Parameterless handler type for eDriveFullInfo, with the same shape as
        /// Methods.ExportDriveFullInfo, so relaying a notice needs no arguments.
        /// </summary>
        public delegate void ExportDriveFullInfo();   // declare the exportdiskfull Event type

        /// <summary>
        /// Helper that does validation, HTML building, .eml creation and conversion; it stays null
        /// if the constructor throws before creating it, and later calls on it then throw and are
        /// caught and logged.
        /// </summary>
        private Methods objMethods = null;

        /// <summary>
        /// Maps a property name to its PropertyDetails as read from the calendar properties XML;
        /// enumeration order sets the row order in the HTML table, and only entries with ShowInMSG
        /// set are rendered.
        /// </summary>
        private Dictionary<string, PropertyDetails> m_dictPropertyDetails;

        /// <summary>
        /// Copied from each SaveCalendar call and pushed into the helper around the embedded
        /// attachment check.
        /// </summary>
        private bool m_blDiskFullContinue = false;
        #endregion


        #region Events

        public event ExportDriveFullInfo eDriveFullInfo;   // public export diskfull event

        #endregion


        #region CalendarToMSGConverter

        /// <summary>
        /// Any exception here is logged and swallowed, so a constructed object may still have a
        /// null helper or an empty property map.
        /// </summary>
        public CalendarToMSGConverter()
        {
            try
            {
                // Configures log4net from the application configuration before anything is logged.
                XmlConfigurator.Configure();
                objMethods = new Methods();
                //handle the objmethods diskfull event
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                // If loading the XML then throws, this empty map stays in place and the HTML gets
                // only its heading and an empty table.
                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                //Get the Property details
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.CalendarPropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->CalendarToMSGConverter :: ", ex);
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
            // Exceptions from subscribers are logged here and do not travel back into the helper
            // that raised the notice.
            try
            {
                // The null check skips raising when nothing has subscribed to the event.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        #endregion

        #region SaveCalendar
        /// <summary>
        /// Function to convert the Calendar to .MSG file
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <param name="SavedFilePath"></param>
        /// <param name="p_blDiskFullContinue"></param>
        /// <returns></returns>
        internal bool SaveCalendar(CreateParams ObjParams, out string SavedFilePath, bool p_blDiskFullContinue)
        {
            bool blResult = false;
            // Stored before the conversion starts, because convertCalToMSG hands this value to the
            // helper.
            m_blDiskFullContinue = p_blDiskFullContinue;
            SavedFilePath = null;
            try
            {
                //check whether all the input details are correct or not!! If it is wrong return false
                blResult = convertCalToMSG(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->SaveCalendar :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                // Clearing the parameter only drops this method's reference; the caller's
                // CreateParams object is unchanged.
                ObjParams = null;
            }
            return blResult;
        }

        #region convertCalToMSG
        /// <summary>
        /// Function to convert the Calendar to .MSG file
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <param name="SavedFilePath"></param>
        /// <returns></returns>
        private bool convertCalToMSG(CreateParams ObjParams, out string SavedFilePath)
        {
            bool blResult = false;
            string strRegisterHtmlFileName = string.Empty;
            bool blCreatedHtmlFolder = false;
            string strTempEmlFilePath = string.Empty;
            string strHtml = string.Empty;
            bool blCreatedEmlFile = false;
            bool blExceedsLimit = false;
            string strDestFolder = null;
            SavedFilePath = null;

            try
            {

                // The temp storage folder is part of the check because this path writes a
                // temporary .eml there; a failed check returns false with SavedFilePath still
                // null.
                bool blValidate = this.objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath);
                if (!blValidate)
                {
                    return blResult;
                }

                // The cleaned name is written back into ObjParams, so the .eml file name, the
                // error messages and ConvertMailToMSG all use it.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                //To Extract the ObjAppointmentItem Properties in HTML format, this html will be used to
                //create the temporary eml file.
                strHtml = GetPropertiesInHtmlFormat((AppointmentItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);

                // A null result means GetPropertiesInHtmlFormat caught an exception, so the
                // conversion stops before any folder or file is created.
                if (string.IsNullOrEmpty(strHtml))
                {
                    MessageClass.ObjLogger.Error("CalendarToMSGConverter->convertCalToMSG :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return blResult;
                }

                //Create the Eml folder for Temporarily Registering MHTML File in TempStoragePath 
                strRegisterHtmlFileName = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out blCreatedHtmlFolder);

                // The logged path is the temp folder with its trailing backslashes trimmed, then a
                // backslash and the temp eml folder name.
                if (blCreatedHtmlFolder == false)
                {
                    MessageClass.ObjLogger.Error("CalendarToMSGConverter->convertCalToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + @"\" + MessageClass.TempEmlFolderName + "'");
                    return blResult;
                }

                //To create the Temporary .eml file for Extracting the Attachments linked with html using MailBee API
                try
                {
                    // The first attempt passes false as an extra last argument; if it throws, the
                    // catch below may retry without that argument.
                    strTempEmlFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strHtml, ((GenericMessageItem)(AppointmentItem)ObjParams.objGenericMsgItem).Attachments, ObjParams.TempStorageFolderPath, strRegisterHtmlFileName, ObjParams.DestinationFileNameWithoutExtension, out blCreatedEmlFile, false);
                }
                catch
                {
                    // A retry happens only when the first attempt had not yet reported a created
                    // file; an exception from the retry goes to the outer catch.
                    if (!blCreatedEmlFile)
                    {
                        strTempEmlFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strHtml, ((GenericMessageItem)(AppointmentItem)ObjParams.objGenericMsgItem).Attachments, ObjParams.TempStorageFolderPath, strRegisterHtmlFileName, ObjParams.DestinationFileNameWithoutExtension, out blCreatedEmlFile);
                    }
                }

                // The logged path is built the same way as the folder path above, with the cleaned
                // file name and ".eml" added.
                if (blCreatedEmlFile == false)
                {
                    MessageClass.ObjLogger.Error("CalendarToMSGConverter->convertCalToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + @"\" + MessageClass.TempEmlFolderName + @"\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return blResult;
                }

                //To check the Eml has attachment and attachment folder length exceeds the limit.
                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
                strDestFolder = ObjParams.DestinationFolderPath;

                blResult = objMethods.CheckEmbededAttachment(strTempEmlFilePath, ObjParams.TempStorageFolderPath, strDestFolder, ref blExceedsLimit);
                // Written again after the check, so the helper's field holds this converter's
                // value whatever the check left in it.
                objMethods.m_blDiskFullContinue = m_blDiskFullContinue;

                // When the check returns true, that value becomes the result without
                // ConvertMailToMSG being called, and SavedFilePath stays null.
                if (!blResult && !blExceedsLimit)
                {
                    //To Convert the temporary .Eml message to .MSG format
                    blResult = objMethods.ConvertMailToMSG(ObjParams, out SavedFilePath, strTempEmlFilePath);
                }

                //deleting the eml file
                objMethods.DeleteFile(strTempEmlFilePath);
            }
            catch (Exception ex)
            {
                // Any exception above skips the deletion of the temporary .eml, and the result
                // keeps its last assigned value.
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->convertCalToMSG :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // Nulling these locals and the parameter has no effect on the caller or on the
                // files already written.
                ObjParams = null;
                strHtml = null;
                strRegisterHtmlFileName = null;
                strTempEmlFilePath = null;
                strDestFolder = null;
            }
            return blResult;
        }
        #endregion

        #region GetPropertiesInHtmlFormat
        /// <summary>
        /// Read the properties through reflection to create the Html for the current   AppoinmentItem
        /// </summary>
        /// <param name="objAppointItem"></param>
        /// <returns></returns>
        private string GetPropertiesInHtmlFormat(AppointmentItem objAppointItem, string CSSFilePath)
        {
            // One StringBuilder is shared by reference with the helper methods, which add the
            // header, the rows and the footer in turn.
            StringBuilder sb = new StringBuilder();
            StringReader stringReader = null;
            StringWriter stringWriter = null;

            try
            {
                //To Add Head Details of the Html
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);

                //Add the mail’s subject line inside an H1 tag
                sb.Append("<h1 align=center>" + objAppointItem.Subject + "</h1>");
                sb.Append("<table border=1 align=center>");

                // With a null or empty map, the table gets no property rows.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> kvp in m_dictPropertyDetails)
                    {
                        // Entries whose ShowInMSG is false are skipped, so the XML alone decides
                        // which properties appear.
                        if (kvp.Value.ShowInMSG)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objAppointItem, kvp.Value, ref sb);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref sb);

                // Each line of the built markup gets "<br>" added, so a newline inside a value
                // shows as a line break; for example "a\nb" becomes "a<br>b<br>".
                stringReader = new StringReader(sb.ToString());
                stringWriter = new StringWriter();

                // Peek returns -1 at the end of the text, which ends the loop.
                while (stringReader.Peek() > -1)
                {
                    string strLine = stringReader.ReadLine();
                    stringWriter.Write(strLine + "<br>");
                }
                return stringWriter.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                // After logging, control falls through to return null, which convertCalToMSG
                // treats as failure.
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                sb = null;
                objAppointItem = null;

                // The finally block closes the reader and writer on both paths, and only after the
                // return value has been built.
                if (stringReader != null)
                {
                    stringReader.Close();
                    stringReader = null;
                }
                if (stringWriter != null)
                {
                    stringWriter.Close();
                    stringWriter = null;
                }
            }
            return null;
        }
        #endregion

        #region AppendPropertyNameAndValueInHtmlFormat
        /// <summary>
        /// Function to append the Property name as "<B>Name</B>" and
        /// Property value as "Value<br> in a new Line".
        /// </summary>
        /// <param name="objAppointmentItem"></param>
        /// <param name="objPropDetails"></param>
        /// <param name="sb"></param>
        private void AppendPropertyNameAndValueInHtmlFormat(AppointmentItem objAppointmentItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            // blAppend decides whether the shared step after the switch writes a row with strVal;
            // cases that write their own rows leave it false.
            string strVal = null;
            bool blAppend = false;
            object objValue = null;
            try
            {
                // Matched on the lowercased name, so the XML's casing of Name does not matter; any
                // name without a case here falls to default.
                switch (objPropDetails.Name.ToLower())
                {
                    // Coded fields such as the appointment type are turned into display text by
                    // the helper before they are appended.
                    case "appoinmenttype":
                        strVal = objMethods.GetAppointmentString(objAppointmentItem.AppoinmentType);
                        blAppend = true;
                        break;
                    // Attachments live on the GenericMessageItem base, so the item is cast before
                    // their names are listed.
                    case "attachments":
                        strVal = objMethods.GetAttachmentNames(((GenericMessageItem)objAppointmentItem).Attachments);
                        blAppend = true;
                        break;
                    case "busystatus":
                        strVal = objMethods.GetBusyString(objAppointmentItem.BusyStatus);
                        blAppend = false;
                        break;
                    case "importance":
                        strVal = objMethods.GetImportanceString(objAppointmentItem.Importance);
                        blAppend = true;
                        break;
                    case "ipmclass":
                        strVal = objMethods.GetIPMClassString(((GenericMessageItem)objAppointmentItem).IPMClass);
                        blAppend = true;
                        break;
                    case "recurrencetype":
                        strVal = objMethods.GetRecurrenceTypeString(objAppointmentItem.RecurrenceType);
                        break;
                    // The helper writes the recurrence rows straight into the shared builder and
                    // gets the property map to choose and label them.
                    case "recurrenceobject":
                        blAppend = false;
                        objMethods.AppendRecurrenceProperties(objAppointmentItem.RecurrenceObject, ref sb, m_dictPropertyDetails);
                        break;
                    // Appends the RTF body text without conversion.
                    case "rtfscript":
                        blAppend = true;
                        strVal = objAppointmentItem.RTFBody;
                        break;
                    // The RTF is converted to HTML first; if that gives null or empty text, plain
                    // text taken from the RTF is used instead.
                    case "rtfbody":
                        blAppend = true;
                        strVal = objMethods.ConvertRtfToHtml(objAppointmentItem.RTFBody);
                        if (string.IsNullOrEmpty(strVal))
                        {
                            strVal = objMethods.GetPlainTextFromRtfScript(objAppointmentItem.RTFBody);
                        }
                        break;
                    // Any other name is read by name through GetFieldValue, and a row is written
                    // only when a non-null value comes back.
                    default:
                        blAppend = false;
                        objValue = objMethods.GetFieldValue(objAppointmentItem, objPropDetails.Name);
                        if (objValue != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objValue, ref sb);
                        }
                        break;
                }

                if (blAppend)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strVal, ref sb);
                }
            }
            catch (Exception ex)
            {
                // A failure on one property is logged and swallowed, so GetPropertiesInHtmlFormat
                // goes on with the next entry.
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objAppointmentItem = null;
                objPropDetails = null;
            }
        }
        #endregion

        #endregion
    }
}
