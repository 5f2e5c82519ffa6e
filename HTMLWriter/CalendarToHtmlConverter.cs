/*
 * Converts an appointment item into an HTML page and writes it to disk. SaveCalendar is the entry
 * point and hands off to convertCalendarToHtml, which validates the inputs, cleans the file name,
 * asks GetDestinationPathAndHtmlFormat for a path and the HTML, and saves. If that save fails and
 * a short folder path is given, it builds and saves once more for the short folder. The HTML comes
 * from GetPropertiesInHtmlFormat, which walks the property dictionary loaded in the constructor
 * and calls AppendPropertyNameAndValueInHtmlFormat for each shown entry. Drive-full notices from
 * the shared helper are re-raised through this class's own event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORTEZA.SysMessagingItems;
using System.IO;
using System.Windows.Forms;
using log4net;
using System.Collections;
using HtmlWriter;

namespace HTMLWriter
{
    /// <summary>
    /// Renders an appointment as an HTML table whose rows come from the calendar properties XML
    /// file.
    /// </summary>
    internal class CalendarToHtmlConverter
    {
        /// <summary>
        /// Used as the prefix of the empty-format error messages in convertCalendarToHtml; the
        /// other log messages spell out the class name themselves.
        /// </summary>
        public const string CLASS_NAME = "CalendarToHtmlConverter";
        /// <summary>
        /// Raised whenever the helper reports a full drive; handlers receive no arguments.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;
        /// <summary>
        /// Shared helper used by every method for validation, path handling, value formatting and
        /// writing the file; it is created in the constructor.
        /// </summary>
        private Methods objMethods;
        /// <summary>
        /// Gives both the row order and which rows appear, through ShowInHtml; it is also handed to
        /// the recurrence helper.
        /// </summary>
        private Dictionary<string, Methods.PropertyDetails> m_dictPropertyDetails;

        public delegate void ExportDriveFullInfo();
        public CalendarToHtmlConverter()
        {
            try
            {
                // Sets up log4net from the application configuration before any logging happens.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // Subscribing before any save lets a drive-full report from the helper's save
                // reach this class's subscribers.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                // If the XML read below throws, this empty dictionary stays in place.
                m_dictPropertyDetails = new Dictionary<string, Methods.PropertyDetails>();

                // The property list is read once here; if the read fails the dictionary may end up
                // null, and pages then hold only the title and an empty table.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(
                    String.Concat(objMethods.getApplicationPath(), "\\XML\\", MessageClass.CalendarPropertiesXmlFileName));
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToHtmlConverter->CalendarToHtmlConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Forwards the helper's event; the null check makes it a no-op when nobody has subscribed,
        /// and an exception from a subscriber is logged instead of reaching the helper.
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
                MessageClass.ObjLogger.Error("CalendarToHtmlConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when a file was written, with SavedFilePath taken from the save call;
        /// any exception is logged and gives false with a null path.
        /// </summary>
        internal bool SaveCalendar(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool Function_retVal = false;
            SavedFilePath = null;

            try
            {
                Function_retVal = convertCalendarToHtml(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToHtmlConverter->SaveCalendar :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }

            return Function_retVal;
        }
        /// <summary>
        /// Same two-attempt pattern as the mail converter, but the HTML is built again for each
        /// attempt because it depends on the destination path.
        /// </summary>
        private bool convertCalendarToHtml(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool Function_retVal = false;
            string destinationFilePath = null;
            string htmlFormat = null;
            SavedFilePath = null;
            try
            {
                // A failed validation returns false without logging anything here.
                if (!objMethods.ValidateParameters(
                    ObjParams.DestinationFolderPath,
                    ObjParams.DestinationFileNameWithoutExtension,
                    ObjParams.objGenericMsgItem))
                {
                    return Function_retVal;
                }

                // Invalid characters are removed before building the path, so both attempts use
                // the same cleaned name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                // The first attempt passes false, so the helper is not asked to put the file
                // directly in the short folder.
                GetDestinationPathAndHtmlFormat(ObjParams, false, out destinationFilePath, out htmlFormat);

                // A null or empty result means building the HTML failed, so nothing is written.
                if (String.IsNullOrEmpty(htmlFormat))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertCalendarToHtml :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return Function_retVal;
                }

                Function_retVal = objMethods.SaveToHtml(htmlFormat, destinationFilePath, out SavedFilePath);

                // The retry runs only when the first save failed and a short folder path exists;
                // it passes true so the helper places the file directly in the short folder.
                if (Function_retVal == false && !String.IsNullOrEmpty(ObjParams.ShortFolderPath))
                {
                    GetDestinationPathAndHtmlFormat(ObjParams, true, out destinationFilePath, out htmlFormat);

                    if (String.IsNullOrEmpty(htmlFormat))
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->convertCalendarToHtml :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                        return Function_retVal;
                    }

                    // The second attempt's result is the final result, and SavedFilePath is
                    // replaced by its value.
                    Function_retVal = objMethods.SaveToHtml(htmlFormat, destinationFilePath, out SavedFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToHtmlConverter->convertCalendarToHtml :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                destinationFilePath = null;
                htmlFormat = null;
            }

            return Function_retVal;
        }
        /// <summary>
        /// Any failure leaves both out values null, and the caller handles that through the
        /// empty-format check.
        /// </summary>
        private void GetDestinationPathAndHtmlFormat(TORTEZA.Writer.CreateParams ObjParams, bool SaveFileDirectlyInShortFolderPath,
            out string DestinationFilePath, out string HtmlFormat)
        {
            DestinationFilePath = null;
            HtmlFormat = null;

            try
            {
                // The full path is the folder with trailing backslashes removed, a single
                // backslash, the name and the extension, so "C:\Out\\" and "Meeting" give
                // "C:\Out\Meeting" plus the extension; the helper then picks the final path from
                // it, the short folder path and the flag.
                DestinationFilePath = objMethods.GetShortFilePathIfExceedsLongPath(
                    ObjParams.ShortFolderPath, 
                    ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension, SaveFileDirectlyInShortFolderPath);

                // The destination path is passed in because attachment hyperlinks are built
                // relative to it.
                HtmlFormat = GetPropertiesInHtmlFormat((AppointmentItem)ObjParams.objGenericMsgItem, DestinationFilePath, ObjParams.CssStyleSheetFilePath, ObjParams.TempStorageFolderPath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToHtmlConverter->GetDestinationPathAndHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns null on any failure. The table rows follow the dictionary's order and include
        /// only entries marked ShowInHtml.
        /// </summary>
        private string GetPropertiesInHtmlFormat(AppointmentItem objAppointItem, string DestinationHtmlFilePath, string CSSFilePath, string TempStoragPath)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            StringReader objStringReader = null;
            StringWriter objStringWriter = null;
            try
            {
                // The order is fixed: header, title, table opening, rows, then footer, so each row
                // lands inside the table the footer closes.
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);

                // The subject is HTML-encoded, so characters such as < or & show as text rather
                // than markup.
                sb.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objAppointItem.Subject) + "</h1>");
                sb.Append("<table border=1 align=center>");

                // With a null or empty dictionary the table gets no rows, but the page is still
                // produced.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, Methods.PropertyDetails> kvp in m_dictPropertyDetails)
                    {
                        if (kvp.Value.ShowInHtml)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objAppointItem, kvp.Value, ref sb, DestinationHtmlFilePath, TempStoragPath);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref sb);

                string line;

                objStringReader = new StringReader(sb.ToString());

                objStringWriter = new StringWriter();

                // Each source line break becomes a trailing <br>, so three lines come out as
                // a<br>b<br>c<br>.
                while (objStringReader.Peek() > -1)
                {
                    line = objStringReader.ReadLine();
                    objStringWriter.Write(line + "<br>");
                }

                // The string is taken before the finally block closes the reader and writer.
                return objStringWriter.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToHtmlConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                sb = null;
                objAppointItem = null;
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

            // Reached only when an exception was caught above.
            return null;
        }
        /// <summary>
        /// Most cases only fill s and set the flag, and the row is written after the switch; the
        /// attachment, recurrence and default cases write their own output.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(AppointmentItem objAppointmentItem, Methods.PropertyDetails objPropDetails, 
            ref System.Text.StringBuilder sb, string DestinationHtmlFilePath, string TempStoragePath)
        {
            string s = null;
            bool blnAppendDetails = false;
            object val = null;

            try
            {
                // The name is lower-cased so matching ignores case; "BusyStatus" and "busystatus"
                // both hit the same case. The labels keep the spellings of the item's members as
                // they stand.
                switch (objPropDetails.Name.ToLower())
                {
                    case "appoinmenttype":
                        s = objMethods.GetAppointmentString(objAppointmentItem.AppoinmentType);
                        blnAppendDetails = true;
                        break;

                    case "attachments":
                        blnAppendDetails = false;
                        // The helper writes its own row of links from the attachments, using the
                        // display name, the destination path and the temporary storage path.
                        objMethods.AppendHyperLink(objPropDetails.DisplayName, objAppointmentItem.Attachments, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        break;

                    case "busystatus":
                        s = objMethods.GetBusyString(objAppointmentItem.BusyStatus);
                        blnAppendDetails = true;
                        break;

                    case "importance":
                        s = objMethods.GetImportanceString(objAppointmentItem.Importance);
                        blnAppendDetails = true;
                        break;

                    case "ipmclass":
                        s = objMethods.GetIPMClassString(objAppointmentItem.IPMClass);
                        blnAppendDetails = true;
                        break;

                    case "recurrencetype":
                        s = objMethods.GetRecurrenceTypeString(objAppointmentItem.RecurrenceType);
                        blnAppendDetails = true;
                        break;

                    case "recurrenceobject":
                        blnAppendDetails = false;
                        // The recurrence helper gets the whole dictionary so it can pick and label
                        // its own rows.
                        objMethods.AppendRecurrenceProperties(objAppointmentItem.RecurrenceObject, ref sb, m_dictPropertyDetails);
                        break;

                    // Puts the raw RTF body into the page as its value.
                    case "rtfscript":
                        blnAppendDetails = true;
                        // Because s goes through the encoding step after the switch, the RTF
                        // markup appears as visible text instead of being interpreted.
                        s = objAppointmentItem.RTFBody;
                        break;

                    case "rtfbody":
                        blnAppendDetails = true;
                        // Uses the HTML conversion when it gives something, and otherwise falls
                        // back to the plain text taken from the RTF.
                        s = objMethods.ConvertRtfToHtml(objAppointmentItem.RTFBody);
                        // Breaking here keeps the converted HTML as it is; the step after the
                        // switch skips encoding only for rtfbody, because s is then either HTML or
                        // already encoded plain text.
                        if (!String.IsNullOrEmpty(s)) { break; }
                        s = System.Net.WebUtility.HtmlEncode(objMethods.GetPlainTextFromRtfScript(objAppointmentItem.RTFBody));
                        break;

                    default:
                        blnAppendDetails = false;
                        // Other names are looked up as fields of the item, and properties with a
                        // null value are left out.
                        val = objMethods.GetFieldValue(objAppointmentItem, objPropDetails.Name);
                        if (val != null)
                        {
                            // Only string values are encoded; other values are passed on as
                            // objects for the helper to format.
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, val is string ? System.Net.WebUtility.HtmlEncode((string)val) : val, ref sb);
                        }
                        break;
                }

                if (blnAppendDetails)
                {
                    // Every other case that sets the flag has s encoded here, so mapped strings
                    // such as busy status text can't inject markup.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropDetails.Name.ToLower() == "rtfbody" ? s : System.Net.WebUtility.HtmlEncode(s), ref sb);
                }
            }
            catch (Exception ex)
            {
                // An exception affects only this property; whatever was appended before it stays
                // in sb, and the caller's loop moves on to the next entry.
                MessageClass.ObjLogger.Error("CalendarToHtmlConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objAppointmentItem = null;
                objPropDetails = null;
            }
        }
    }
}
