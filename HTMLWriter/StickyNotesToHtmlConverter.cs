/*
 * Renders a sticky-note item as an HTML page and writes it to disk, handing parameter checks,
 * file-name cleaning, path shortening, header and footer markup, row output and the file write to
 * one shared HtmlWriter.Methods helper. The constructor loads the list of note properties to show
 * from an XML file in the application's XML folder. SaveStickyNotes calls convertStickyNoteToHTML,
 * which validates, builds the path and markup through GetDestinationFilePathAndHtmlFormat, then
 * saves. Each listed property is rendered by AppendPropertyNameAndValueInHtmlFormat, from a fixed
 * set of known names or by a field lookup by name. Exceptions are caught and logged at every
 * level, so callers only see false or a null path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using log4net;
using System.Windows.Forms;
using HtmlWriter;

namespace HTMLWriter
{
    /// <summary>
    /// The helper and property list are set once in the constructor and only read afterwards, so
    /// one instance can save several notes; each call keeps its own state in locals.
    /// </summary>
    class StickyNotesToHtmlConverter
    {
        /// <summary>
        /// Prefixed to every log entry written by this class so the source method can be found in
        /// the log.
        /// </summary>
        public const string CLASS_NAME = "StickyNotesToHtmlConverter";

        /// <summary>
        /// Signature of the notification this class re-raises when the helper reports a full drive.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Raised from objMethods_eDriveFullInfo whenever the helper fires its own drive-full
        /// event; it stays null until a caller subscribes.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>
        /// object of Methods classs
        /// </summary>
        HtmlWriter.Methods objMethods;
        /// <summary>
        /// Dictionary that contatins Property details
        /// </summary>
        Dictionary<string, HtmlWriter.Methods.PropertyDetails> m_dictPropertyDetails;

        /// <summary>
        /// Constructor
        /// </summary>
        public StickyNotesToHtmlConverter()
        {
            try
            {
                // Loads log4net settings from the application configuration before anything below
                // can log through MessageClass.ObjLogger.
                log4net.Config.XmlConfigurator.Configure();
                // Initializing the Methods class object.
                objMethods = new HtmlWriter.Methods();
                // Chains the helper's drive-full event to this class's event so callers only need
                // to subscribe here.
                objMethods.eDriveFullInfo += new HtmlWriter.Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                // Starts as an empty list, so if loading on the next line throws, pages still get
                // a title and table start but no property rows.
                m_dictPropertyDetails = new Dictionary<string, Methods.PropertyDetails>();
                // Path is the application folder plus "\XML\" plus the note file name; a null
                // result is tolerated later by the null check in GetPropertiesInHtmlFormat.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + @"\XML\" + MessageClass.StickyNotePropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the object is still created; if the helper
                // itself failed to build, later calls throw and are caught by their own handlers.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->StickyNotesToHtmlConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // Skips the call when no one has subscribed, which would otherwise throw on a null
                // delegate.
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
        /// Main method to start HTML conversion and save to HTML
        /// </summary>
        /// <param name="ObjParams">CreateParams Classs containing all the details required in HTML format conversion</param>
        /// <param name="SavedFilePath">This is an output variable. This will tell the path of the message saved</param>
        /// <returns>TRUE if successfully saved FALSE if it Failed to save</returns>
        internal bool SaveStickyNotes(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            // Stays false when the conversion throws, so any failure reads as "not saved".
            bool blnResult = false;
            // Null unless SaveToHtml hands back a path; the out parameter must be assigned before
            // the try in case the call throws.
            SavedFilePath = null;
            try
            {
                // All validation, path building and retry logic lives in convertStickyNoteToHTML.
                blnResult = convertStickyNoteToHTML(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->SaveStickyNotes :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                // Clears only this method's copy of the reference; the caller's object is not
                // affected.
                ObjParams = null;
            }
            return blnResult;
        }



        /// <summary>
        /// Main method to start HTML conversion and validation
        /// </summary>
        /// <returns>True -> Success False->Failure</returns>
        private bool convertStickyNoteToHTML(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool blnResult = false;
            string strHtmlFormat = null;
            string DestinationFilePath = null;
            string TempStorageFolder = null;
            SavedFilePath = null;
            try
            {
                // Checks the destination folder, file name and message item together; on false the
                // method returns false without logging here.
                bool blnIsValid = objMethods.ValidateParameters(ObjParams.DestinationFolderPath,
                        ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                if (!blnIsValid)
                    return blnResult;
                // Written back into the caller's CreateParams, so both save attempts below, and
                // the caller, see the cleaned name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                // First attempt passes false for SaveFileDirectlyInShortFolderPath, leaving the
                // choice of short path to GetShortFilePathIfExceedsLongPath.
                GetDestinationFilePathAndHtmlFormat(ObjParams, false, out strHtmlFormat, out DestinationFilePath);
                // Empty markup means path building or rendering threw and was logged lower down;
                // nothing is written.
                if (string.IsNullOrEmpty(strHtmlFormat))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertStickyNoteToHTML :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return blnResult;
                }
                // SaveToHtml reports success and sets the path the file actually went to.
                blnResult = objMethods.SaveToHtml(strHtmlFormat, DestinationFilePath, out SavedFilePath);
                // Retries only when the first save failed and a short folder is configured; with
                // ShortFolderPath empty, a failed save returns false at once.
                if ((blnResult == false) && (!string.IsNullOrEmpty(ObjParams.ShortFolderPath)))
                {
                    // Markup is rebuilt rather than reused because the destination path is passed
                    // into the attachment rendering and has changed.
                    GetDestinationFilePathAndHtmlFormat(ObjParams, true, out strHtmlFormat, out DestinationFilePath);
                    if (string.IsNullOrEmpty(strHtmlFormat))
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->convertStickyNoteToHTML :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                        return blnResult;
                    }
                    // The second attempt's result is final; there is no third try.
                    blnResult = objMethods.SaveToHtml(strHtmlFormat, DestinationFilePath, out SavedFilePath);
                }
                objMethods.DeleteFile(TempStorageFolder);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->convertStickyNoteToHTML :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strHtmlFormat = null;
                DestinationFilePath = null;
                TempStorageFolder = null;
            }
            // False on validation failure, empty markup, failed saves or any exception.
            return blnResult;
        }

        /// <summary>
        /// Main method to convert the NoteItem details to HTML format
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
                // Trailing backslashes are trimmed first so the join never doubles them: "C:\Out\"
                // and "Note1" give "C:\Out\Note1" followed by MessageClass.FileExtension.
                DestinationFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + @"\" +
                                        ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension, SaveFileDirectlyInShortFolderPath);
                // The cast throws if the item is not a NoteItem; the catch then leaves HtmlFormat
                // null while DestinationFilePath may already be set.
                HtmlFormat = GetPropertiesInHtmlFormat((TORTEZA.SysMessagingItems.NoteItem)ObjParams.objGenericMsgItem, DestinationFilePath, ObjParams.CssStyleSheetFilePath, ObjParams.TempStorageFolderPath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetDestinationFilePathAndHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }



        /// <summary>
        /// This method will convert the notes property details to HTML format
        /// </summary>
        /// <param name="objNoteItem">TORTEZA.SysMessagingItems.NoteItem</param>
        /// <returns>string-> Converted HTML format string during the convertion is failed ir returns null</returns>
        private string GetPropertiesInHtmlFormat(TORTEZA.SysMessagingItems.NoteItem objNoteItem, string DestinationHtmlFilePath, string CSSFilePath, string TempStoragePath)
        {
            // Collects the whole page: header, subject title, table start, one entry per shown
            // property, then footer.
            StringBuilder sb = new StringBuilder();
            StringReader objStringReader = null;
            StringWriter objStringWriter = null;
            string HtmlFormat;

            try
            {
                // Header goes first and receives the CSS file path from CreateParams.
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);
                // Subject is HTML-encoded so markup in it shows as text, for example "<b>" becomes
                // "&lt;b&gt;".
                sb.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objNoteItem.Subject) + "</h1>");
                sb.Append("<table border=1 align=center>");
                // A null or empty property list still yields a page with just the title and
                // footer.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, HtmlWriter.Methods.PropertyDetails> objDictionaryEntry in m_dictPropertyDetails)
                    {
                        // Only entries marked ShowInHtml produce output; rows appear in the
                        // dictionary's enumeration order.
                        if (objDictionaryEntry.Value.ShowInHtml)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objNoteItem, objDictionaryEntry.Value, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        }
                    }
                }
                // Footer is appended after all rows and before the line pass below.
                objMethods.AddHtmlFooterDetails(ref sb);
                objStringReader = new StringReader(sb.ToString());
                objStringWriter = new StringWriter();
                string sLine;
                // Rewrites the page so every line ends with "<br>" and the line breaks themselves
                // are dropped: "a\r\nb" becomes "a<br>b<br>". Peek returns -1 once the reader is
                // exhausted.
                while (objStringReader.Peek() > -1)
                {
                    sLine = objStringReader.ReadLine();
                    objStringWriter.Write(sLine + "<br>");
                }
                // The writer's underlying builder already holds the rewritten text.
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
                // Runs on the success path too; the reader and writer are closed after the return
                // value was taken.
                sb = null;
                objNoteItem = null;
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
        /// This method will convert the Notes property details to HTML format
        /// </summary>
        /// <param name="objNoteItem">TORTEZA.SysMessagingItems.NotesItem</param>
        /// <param name="objPropDetails">HtmlWriter.Methods.PropertyDetails</param>
        /// <param name="sb">StringBuilder</param>
        private void AppendPropertyNameAndValueInHtmlFormat(TORTEZA.SysMessagingItems.NoteItem objNoteItem, HtmlWriter.Methods.PropertyDetails objPropDetails, ref StringBuilder sb, string DestinationHtmlFilePath, string TempStoragePath)
        {
            string objPropValue = null;
            bool blnIsValueFound = false;
            object objFieldValue = null;

            try
            {
                // Lower-casing makes the XML names match case-insensitively, so "RTFBody" and
                // "rtfbody" both hit the same case.
                switch (objPropDetails.Name.ToLower())
                {
                    // Give proper name of property.
                    case "top":
                        // Simple values are turned into strings here and HTML-encoded when the row
                        // is appended at the end.
                        blnIsValueFound = true;
                        objPropValue = objNoteItem.Top.ToString();
                        break;
                    case "taskmode":
                        blnIsValueFound = true;
                        objPropValue = objNoteItem.TaskMode.ToString();
                        break;
                    case "priority":
                        blnIsValueFound = true;
                        objPropValue = objNoteItem.Priority.ToString();
                        break;
                    case "left":
                        blnIsValueFound = true;
                        objPropValue = objNoteItem.Left.ToString();
                        break;
                    case "color":
                        blnIsValueFound = true;
                        objPropValue = objNoteItem.Color.ToString();
                        break;
                    case "attachments":
                        // Attachments write their own markup through AppendHyperLink, so the flag
                        // stays false to avoid a second, plain row.
                        blnIsValueFound = false;
                        objMethods.AppendHyperLink(objPropDetails.DisplayName, ((TORTEZA.SysMessagingItems.GenericMessageItem)objNoteItem).Attachments, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        break;
                    case "m_objcustompropertieshash":
                        // Custom properties are written straight into the builder by the helper,
                        // again with no plain row.
                        blnIsValueFound = false;
                        objMethods.AppendCustomProperties(((TORTEZA.SysMessagingItems.GenericMessageItem)objNoteItem).m_objCustomPropertiesHash, ref sb);
                        break;
                    case "importance":
                        // Importance is mapped to display text by the helper rather than using the
                        // raw value's ToString.
                        objPropValue = objMethods.GetImportanceString(objNoteItem.Importance);
                        blnIsValueFound = true;
                        break;
                    case "ipmclass":
                        objPropValue = objMethods.GetIPMClassString(((TORTEZA.SysMessagingItems.GenericMessageItem)objNoteItem).IPMClass);
                        blnIsValueFound = true;
                        break;
                    case "rtfbody":
                        blnIsValueFound = true;
                        // RTF is converted to HTML; if that gives null or empty, plain text is
                        // pulled from the RTF and encoded here, because the append below skips
                        // encoding for rtfbody.
                        objPropValue = objMethods.ConvertRtfToHtml(objNoteItem.RTFBody);
                        if (string.IsNullOrEmpty(objPropValue))
                            objPropValue = System.Net.WebUtility.HtmlEncode(objMethods.GetPlainTextFromRtfScript(objNoteItem.RTFBody));
                        break;
                    case "rtfscript":
                        blnIsValueFound = true;
                        // Raw RTF source, encoded at the append below, so its control words show
                        // as text.
                        objPropValue = objNoteItem.RTFBody;
                        break;
                    // Recipients are matched on purpose so they skip the field lookup and produce
                    // no output at all.
                    case "recipients":
                        break;
                    default:
                        // If the property name is not exactly match with any of the above case just set the flag blnIsValueFound = false and try to get 
                        // property by reflection.
                        blnIsValueFound = false;
                        // Unlisted names are read from the item by name; a null result adds no
                        // row. Strings are encoded, other values are passed to the helper
                        // unchanged.
                        objFieldValue = objMethods.GetFieldValue(objNoteItem, objPropDetails.Name);
                        if (objFieldValue != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objFieldValue is string ? System.Net.WebUtility.HtmlEncode((string)objFieldValue) : objFieldValue, ref sb);
                        }
                        break;
                }
                if (blnIsValueFound)
                {
                    // Every found value is encoded except rtfbody, whose converted HTML must keep
                    // its markup.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropDetails.Name.ToLower() == "rtfbody" ? objPropValue : System.Net.WebUtility.HtmlEncode(objPropValue), ref sb);
                }
            }
            catch (Exception ex)
            {
                // Caught per property, so a failing property is logged and the caller's loop moves
                // on to the next one.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objNoteItem = null;
                objPropDetails = null;
            }
        }

    }
}
