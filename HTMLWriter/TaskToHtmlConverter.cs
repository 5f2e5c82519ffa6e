/*
 * Builds an HTML page from a task item and saves it, relying on one HtmlWriter.Methods helper for
 * parameter checks, file-name cleaning, path shortening, header and footer markup, row output and
 * the file write. The constructor reads which task properties to show from an XML file in the
 * application's XML folder. SaveTask calls convertTaskToHtml, which validates, builds the
 * destination path and markup through GetDestinationFilePathAndHtmlFormat, saves, and on a failed
 * save retries once with a short-folder path. The page holds the subject as a title and, for each
 * property marked ShowInHtml, output from AppendPropertyNameAndValueInHtmlFormat. Failures are
 * logged and surface as false or null rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using log4net;
using HtmlWriter;

namespace HTMLWriter
{
    /// <summary>
    /// Saves Task to HTML Format
    /// </summary>
    class TaskToHtmlConverter
    {
        /// <summary>
        /// Prefix for every log entry this class writes.
        /// </summary>
        public const string CLASS_NAME = "TaskToHtmlConverter";

        /// <summary>
        /// Signature of the drive-full notification forwarded from the helper.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Fired by objMethods_eDriveFullInfo each time the helper raises its own drive-full event.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>
        /// Single helper per converter; it does the shared work and raises the drive-full event
        /// chained in the constructor.
        /// </summary>
        HtmlWriter.Methods objMethods;
        /// <summary>
        /// Task properties to render, loaded once from XML; also passed to the recurrence rendering
        /// so it can consult the same settings.
        /// </summary>
        Dictionary<string, HtmlWriter.Methods.PropertyDetails> m_dictPropertyDetails;

        public TaskToHtmlConverter()
        {
            try
            {
                // Reads log4net settings from the application configuration so the logging below
                // has somewhere to go.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new HtmlWriter.Methods();
                // Forwards the helper's drive-full notification to subscribers of this class.
                objMethods.eDriveFullInfo += new HtmlWriter.Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                // An empty list is kept if loading fails, giving pages with a title and no
                // property rows.
                m_dictPropertyDetails = new Dictionary<string, Methods.PropertyDetails>();
                // Same loading routine as the other item types, pointed at the task properties
                // file in the "\XML\" folder under the application path.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + @"\XML\" + MessageClass.TaskPropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                // Only logged; the converter is still returned, and later calls report failure
                // through their own catch blocks.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->TaskToHtmlConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // Avoids calling a null delegate when nothing has subscribed.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        // Main method to start HTML conversion and save to HTML
        /// </summary>
        /// <param name="ObjParams">CreateParams containing all the details required in HTML format conversion</param>
        /// <param name="SavedFilePath">This is an output variable. This will tell the path of the message saved</param>
        /// <returns>TRUE -> Success FALSE-> Failure</returns>
        internal bool SaveTask(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            // Defaults to false so an exception from the conversion reads as "not saved".
            bool blnResult = false;
            // Must be assigned before the try; stays null unless a save succeeds far enough to
            // report a path.
            SavedFilePath = null;
            try
            {
                // Validation, path building and the retry all happen inside convertTaskToHtml.
                blnResult = convertTaskToHtml(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->SaveTask :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                // Only the local reference is cleared; the caller still holds its CreateParams.
                ObjParams = null;
            }
            return blnResult;
        }



        /// <summary>
        // Main method to start HTML conversion and validation
        /// </summary>
        /// <returns>True -> Success False->Failure</returns>
        private bool convertTaskToHtml(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool blnResult = false;
            string strHtmlFormat = null;
            string DestinationFilePath = null;
            SavedFilePath = null;
            try
            {
                // Folder, file name and task item are checked together; a false result ends the
                // call without a log entry here.
                bool blnIsValid = objMethods.ValidateParameters(ObjParams.DestinationFolderPath,
                   ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                if (!blnIsValid)
                    return blnResult;
                // The cleaned file name is stored back into CreateParams, so the caller sees it
                // and both attempts use it.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
                // First attempt passes false for SaveFileDirectlyInShortFolderPath and leaves path
                // shortening to GetShortFilePathIfExceedsLongPath.
                GetDestinationFilePathAndHtmlFormat(ObjParams, false, out strHtmlFormat, out DestinationFilePath);
                // Null or empty markup means something below threw and was already logged; no file
                // is written.
                if (string.IsNullOrEmpty(strHtmlFormat))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertTaskToHtml :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return blnResult;
                }
                // Returns success and sets SavedFilePath to where the file was written.
                blnResult = objMethods.SaveToHtml(strHtmlFormat, DestinationFilePath, out SavedFilePath);
                // Second attempt happens only after a failed save and only when ShortFolderPath is
                // non-empty; otherwise the first result stands.
                if ((blnResult == false) && (!string.IsNullOrEmpty(ObjParams.ShortFolderPath)))
                {
                    // The markup is regenerated because the new destination path feeds the
                    // attachment rendering.
                    GetDestinationFilePathAndHtmlFormat(ObjParams, true, out strHtmlFormat, out DestinationFilePath);
                    if (string.IsNullOrEmpty(strHtmlFormat))
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->convertTaskToHtml :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                        return blnResult;
                    }
                    // Whatever this save returns is the final result.
                    blnResult = objMethods.SaveToHtml(strHtmlFormat, DestinationFilePath, out SavedFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->convertTaskToHtml :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strHtmlFormat = null;
                DestinationFilePath = null;
                
            }
            // False covers invalid parameters, empty markup, both saves failing, or a caught
            // exception.
            return blnResult;
        }

        /// <summary>
        /// Main method to convert the tasks details to HTML format
        /// </summary>
        /// <param name="ObjParams">CreateParams containing all the details required in HTML format conversion</param>
        /// <param name="DestinationFilePath">This is an output variable. This will tell the path of the file where the message will be saved</param>
        /// <param name="HtmlFormat">This is an output variable. This tells the total HTML format(including html header and message details)</param>
        private void GetDestinationFilePathAndHtmlFormat(TORTEZA.Writer.CreateParams ObjParams, bool SaveFileDirectlyInShortFolderPath, out string HtmlFormat, out string DestinationFilePath)
        {
            HtmlFormat = null;
            DestinationFilePath = null;
            try
            {
                // Trailing backslashes are trimmed so "D:\Tasks\" plus "Report" becomes
                // "D:\Tasks\Report" plus MessageClass.FileExtension, never a doubled separator.
                DestinationFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + @"\" +
                                        ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension, SaveFileDirectlyInShortFolderPath);
                // Casting to TaskItem throws for any other item type; the catch then returns null
                // markup while the path may already be filled in.
                HtmlFormat = GetPropertiesInHtmlFormat((TORTEZA.SysMessagingItems.TaskItem)ObjParams.objGenericMsgItem, DestinationFilePath, ObjParams.CssStyleSheetFilePath, ObjParams.TempStorageFolderPath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetDestinationFilePathAndHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }


        /// <summary>
        /// This method will convert the Tasks property details to HTML format
        /// </summary>
        /// <param name="objTaskItem">TORTEZA.SysMessagingItems.Taskitem</param>
        /// <returns>string-> Converted HTML format string during the convertion is failed ir returns null</returns>
        private string GetPropertiesInHtmlFormat(TORTEZA.SysMessagingItems.TaskItem objTaskItem, string DestinationHtmlFilePath, string CSSFilePath, string TempStoragePath)
        {
            // Holds the whole page before the line pass below rewrites it.
            StringBuilder sb = new StringBuilder();
            StringReader objStringReader = null;
            StringWriter objStringWriter = null;
            string HtmlFormat;

            try
            {
                // The header, given the CSS path, must come first so the title and table follow
                // it.
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);
                // Subject is encoded so characters like "<" and "&" show literally.
                sb.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objTaskItem.Subject) + "</h1>");
                sb.Append("<table border=1 align=center>");
                // Guards against a missing or empty property list; the page then has only title,
                // table start and footer.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, HtmlWriter.Methods.PropertyDetails> objDictionaryEntry in m_dictPropertyDetails)
                    {
                        // Entries with ShowInHtml unset are skipped; the rest are rendered in
                        // dictionary enumeration order.
                        if (objDictionaryEntry.Value.ShowInHtml)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objTaskItem, objDictionaryEntry.Value, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        }
                    }
                }
                
                // Footer goes after all property output and before line breaks are rewritten.
                objMethods.AddHtmlFooterDetails(ref sb);
                objStringReader = new StringReader(sb.ToString());
                objStringWriter = new StringWriter();
                string sLine;
                // Each line of the page is written back followed by "<br>" with its line break
                // removed, so "x\ny" ends up as "x<br>y<br>".
                while (objStringReader.Peek() > -1)
                {
                    sLine = objStringReader.ReadLine();
                    objStringWriter.Write(sLine + "<br>");
                }
                // Reads the rewritten text from the writer's internal builder.
                HtmlFormat = objStringWriter.GetStringBuilder().ToString();
                return HtmlFormat;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                // Also runs after the return above; the string to return has already been
                // produced, so closing the reader and writer does not affect it.
                sb = null;
                objTaskItem = null;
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
            // Only reached after an exception was caught and logged.
            return null;
        }

        /// <summary>
        /// This method will convert the tasks property details to HTML format
        /// </summary>
        /// <param name="objTaskItem"> TORTEZA.SysMessagingItems.TaskItem</param>
        /// <param name="objPropDetails"> HtmlWriter.Methods.PropertyDetails</param>
        /// <param name="sb"> StringBuilder sb</param>
        private void AppendPropertyNameAndValueInHtmlFormat(TORTEZA.SysMessagingItems.TaskItem objTaskItem, HtmlWriter.Methods.PropertyDetails objPropDetails, ref StringBuilder sb, string DestinationHtmlFilePath, string TempStoragePath)
        {
            string objPropValue = null;
            bool blnIsValueFound = false;
            object objFieldValue = null;

            try
            {
                // Matching uses the lower-cased name, so the XML may spell property names in any
                // case.
                switch (objPropDetails.Name.ToLower())
                {
                    // Give proper name of property.

                    case "actualwork":
                        // Values turned into strings here are encoded when the row is added after
                        // the switch.
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.ActualWork.ToString();
                        break;
                    case "bodyformat":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.BodyFormat.ToString();
                        break;
                    case "delegationstate":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.DelegationState.ToString();
                        break;
                    case "flagicon":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.FlagIcon.ToString();
                        break;
                    case "flags":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.Flags.ToString();
                        break;
                    case "flagstatus":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.FlagStatus.ToString();
                        break;
                    case "objectrecurrence":
                        // Recurrence details are written straight into the builder by the helper,
                        // using the same property list, so no plain row follows.
                        blnIsValueFound = false;
                        objMethods.AppendRecurrenceProperties(objTaskItem.ObjectRecurrence, ref sb, m_dictPropertyDetails);
                        break;
                    case "ownership":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.Ownership.ToString();
                        break;
                    case "priority":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.Priority.ToString();
                        break;
                    case "sensitivity":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.Sensitivity.ToString();
                        break;
                    case "taskhistory":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.TaskHistory.ToString();
                        break;
                    case "taskmode":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.TaskMode.ToString();
                        break;
                    case "taskstate":
                        blnIsValueFound = true;
                        objPropValue = objTaskItem.TaskState.ToString();
                        break;
                    case "attachments":
                        // Attachments are emitted as links by AppendHyperLink using the
                        // destination and temp paths; the flag stays false to avoid a duplicate
                        // row.
                        blnIsValueFound = false;
                        objMethods.AppendHyperLink(objPropDetails.DisplayName, ((TORTEZA.SysMessagingItems.GenericMessageItem)objTaskItem).Attachments, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        break;
                    case "importance":
                        blnIsValueFound = true;
                        // Importance goes through the helper's mapping to readable text instead of
                        // the raw value.
                        objPropValue = objMethods.GetImportanceString(objTaskItem.Importance);
                        break;
                    case "ipmclass":
                        blnIsValueFound = true;
                        // Message class likewise goes through the helper's mapping before display.
                        objPropValue = objMethods.GetIPMClassString(((TORTEZA.SysMessagingItems.GenericMessageItem)objTaskItem).IPMClass);
                        break;
                    case "m_objcustompropertieshash":
                        blnIsValueFound = false;
                        // Custom properties are appended by the helper directly, so the flag stays
                        // false.
                        objMethods.AppendCustomProperties(((TORTEZA.SysMessagingItems.GenericMessageItem)objTaskItem).m_objCustomPropertiesHash, ref sb);
                        break;
                    case "rtfbody":
                        blnIsValueFound = true;
                        // RTF is converted to HTML first; when that yields nothing, plain text
                        // from the RTF is encoded here instead, since the final append leaves
                        // rtfbody unencoded.
                        objPropValue = objMethods.ConvertRtfToHtml(objTaskItem.RTFBody);
                        if (string.IsNullOrEmpty(objPropValue))
                            objPropValue = System.Net.WebUtility.HtmlEncode(objMethods.GetPlainTextFromRtfScript(objTaskItem.RTFBody));
                        break;
                    case "rtfscript":
                        blnIsValueFound = true;
                        // Raw RTF source, shown as text because the final append encodes it.
                        objPropValue = objTaskItem.RTFBody;
                        break;
                default:
                blnIsValueFound = false;
                        // Any other name is looked up on the task by name; null means no row,
                        // strings are encoded and other values go to the helper as they are.
                        objFieldValue = objMethods.GetFieldValue(objTaskItem, objPropDetails.Name);
                        if (objFieldValue != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objFieldValue is string ? System.Net.WebUtility.HtmlEncode((string)objFieldValue) : objFieldValue, ref sb);
                        }
                        break;
                }
                if (blnIsValueFound)
                {
                    // rtfbody is the one value left unencoded so its converted HTML renders as
                    // markup.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropDetails.Name.ToLower() == "rtfbody" ? objPropValue : System.Net.WebUtility.HtmlEncode(objPropValue), ref sb);
                }
            }
            catch (Exception ex)
            {
                // Errors are contained to this property; the caller's loop continues with the next
                // one.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objTaskItem = null;
                objPropDetails = null;
            }
        }
    }
}
