/*
 * Builds an HTML page from a journal item and saves it, with a second attempt under the short
 * folder path if the first write fails. At construction a journal property table is read from an
 * XML file under the application path, and the helper's drive-full event is relayed to this
 * object's own event. SaveJournal delegates to convertJournalToHTML, which validates inputs,
 * sanitizes the file name, obtains the target path and markup from
 * GetDestinationFilePathAndHtmlFormat and writes through Methods. Rows come from XML entries
 * flagged ShowInHtml, rendered one at a time by AppendPropertyNameAndValueInHtmlFormat. Exceptions
 * are logged and turned into false or null.
 */
using System;
using System.Collections.Generic;
using System.Text;

using TORTEZA.SysMessagingItems;
using HtmlWriter;
using System.IO;
using TORTEZA.Writer;

namespace HTMLWriter
{
    /// <summary>
    /// Converts Journal file to html format.
    /// </summary>
    internal class JournalToHtmlConverter
    {
        /// <summary>
        /// Contains the class name.
        /// </summary>
        public const string CLASS_NAME = "TaskToHtmlConverter";

        /// <summary>
        /// Specifies an event delegate.
        /// </summary>
        public delegate void ExportDriveFullInfo();

        /// <summary>
        /// Specifies the windows Engine event object.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>
        /// Specifies the Methods class object.
        /// </summary>
        private Methods objMethods = null;

        #region "-- Variables --EX_S_11_24_2010 - initParam"
        /// <summary>
        /// Journal property table shared by every conversion on this instance; it decides which
        /// rows appear, and the page has no property rows when it is null or empty.
        /// </summary>
        private Dictionary<string, Methods.PropertyDetails> m_dictPropertyDetails = null;
        #endregion

        #region "-- Constructor --"
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JournalToHtmlConverter()
        {
            try
            {
                // Logging is set up first so that exceptions from the rest of the constructor can
                // be recorded through MessageClass.ObjLogger.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // The helper raises eDriveFullInfo during its own work, and this handler re-raises
                // it here so that callers of SaveJournal can react to a full drive.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                //------CR_02_12_2010
                m_dictPropertyDetails = new Dictionary<string, Methods.PropertyDetails>();
                // The path is the application path plus "\XML\" plus the journal properties file
                // name. If this call throws, the empty dictionary created just above stays in use.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.JournalPropertiesXmlFileName);
            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->JournalToHtmlConverter :: ", ex);
                // Constructor errors are only logged; a null objMethods then makes later
                // conversions fail inside their own try blocks and return false.
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// Called to raise the event when the Methods class raises it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // Invoking with no subscribers would throw; checking first makes a drive-full
                // signal with no listeners a no-op.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// To save Journal item as HTML.
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <param name="SavedFilePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SaveJournal(CreateParams ObjParams, out string SavedFilePath)
        {
            // Both the result and the out path start as failure values, so an exception from the
            // conversion still leaves the caller with false and null.
            bool IsSaved = false;
            SavedFilePath = null;

            try
            {
                // convertJournalToHTML does all the work; this wrapper exists so that no exception
                // escapes to the caller.
                IsSaved = convertJournalToHTML(ObjParams, out SavedFilePath); ;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->SaveJournal :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return IsSaved;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool convertJournalToHTML(CreateParams ObjParams, out string SavedFilePath)
        {
            bool IsSaved = false;
            string l_strHtmlFormat = null;
            string DestinationFilePath = null;
            SavedFilePath = null;

            try
            {
                // Invalid parameters end the call at once, returning false without building or
                // writing anything.
                bool IsParamsValid = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                if (!IsParamsValid)
                {
                    return IsSaved;
                }

                // The sanitized name replaces the one in ObjParams, so both the first attempt and
                // the fallback use the same safe name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
                // The first attempt targets the regular destination folder. The markup is built
                // for that exact path because Methods uses it when writing attachment links.
                GetDestinationFilePathAndHtmlFormat(ObjParams, false, out l_strHtmlFormat, out DestinationFilePath);

                // An empty result means GetDestinationFilePathAndHtmlFormat caught an exception,
                // such as a failed cast to JournalItem; the error is logged and false returned.
                if (string.IsNullOrEmpty(l_strHtmlFormat))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertJournalToHTML :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return IsSaved;
                }

                // On success, SavedFilePath receives whatever path SaveToHtml reports it wrote to.
                IsSaved = objMethods.SaveToHtml(l_strHtmlFormat, DestinationFilePath, out SavedFilePath);

                //If IsSaved is false and the ShortFolderPath is specified then try saving HTML file in ShortFolderPath. MailFile is directly saved in the ShortFolderPath.
                if (!IsSaved && !string.IsNullOrEmpty(ObjParams.ShortFolderPath))
                {
                    // With true the short folder path is used for saving. Markup is generated
                    // again because links to attachments are built from the new destination.
                    GetDestinationFilePathAndHtmlFormat(ObjParams, true, out l_strHtmlFormat, out DestinationFilePath);
                    if (string.IsNullOrEmpty(l_strHtmlFormat))
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->convertJournalToHTML :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                        // A failed rebuild on the retry is logged like the first failure and
                        // leaves IsSaved false from the first attempt.
                        return IsSaved;
                    }

                    IsSaved = objMethods.SaveToHtml(l_strHtmlFormat, DestinationFilePath, out SavedFilePath);
                }
            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->convertJournalToHTML :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                l_strHtmlFormat = null;
                DestinationFilePath = null;
            }
            return IsSaved;
        }

        /// <summary>
        /// Gets destination file path and html format.
        /// </summary>
        /// <param name="eCreate_Params"></param>
        /// <param name="SaveFileDirectlyInShortFolderPath"></param>
        /// <param name="HtmlFormat"></param>
        /// <param name="DestinationFilePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetDestinationFilePathAndHtmlFormat(CreateParams eCreate_Params, bool SaveFileDirectlyInShortFolderPath, out string HtmlFormat, out string DestinationFilePath)
        {
            HtmlFormat = null;
            DestinationFilePath = null;

            try
            {
                // Trailing backslashes are trimmed from the folder before joining, so "D:\Exp\\"
                // with name "Log1" gives "D:\Exp\Log1.html". The name is then resolved against
                // ShortFolderPath by GetShortFilePathIfExceedsLongPath, and the flag says whether
                // to save straight into the short folder.
                DestinationFilePath = objMethods.GetShortFilePathIfExceedsLongPath(eCreate_Params.ShortFolderPath, eCreate_Params.DestinationFolderPath.TrimEnd('\\') + "\\" + eCreate_Params.DestinationFileNameWithoutExtension + MessageClass.FileExtension, SaveFileDirectlyInShortFolderPath);

                // A generic item of another type makes the cast throw; the catch logs it, and
                // HtmlFormat is left null while DestinationFilePath may already be set.
                HtmlFormat = GetPropertiesInHtmlFormat((JournalItem)eCreate_Params.objGenericMsgItem, DestinationFilePath, eCreate_Params.CssStyleSheetFilePath, eCreate_Params.TempStorageFolderPath);
            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetDestinationFilePathAndHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Construct's the html format.
        /// </summary>
        /// <param name="objJournalItem"></param>
        /// <param name="DestinationHtmlFilePath"></param>
        /// <param name="CSSFilePath"></param>
        /// <param name="TempStoragePath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetPropertiesInHtmlFormat(JournalItem objJournalItem, string DestinationHtmlFilePath, string CSSFilePath, string TempStoragePath)
        {
            StringBuilder sb = new StringBuilder();
            StringReader strReader = null;
            StringWriter strWriter = null;

            try
            {
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);
                // Encoding the subject keeps characters like < and & from being read as tags in
                // the heading.
                sb.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objJournalItem.Subject) + "</h1>");
                sb.Append("<table border=1 align=center>");

                // Fill data from xml file to create html file dynamically
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    // Rows follow the dictionary's enumeration order, and entries with ShowInHtml
                    // off are skipped entirely.
                    foreach (KeyValuePair<string, Methods.PropertyDetails> kp in m_dictPropertyDetails)
                    {
                        if (kp.Value.ShowInHtml)
                        {
                            // Errors in a single property are caught inside the call, so the
                            // remaining rows are still written.
                            AppendPropertyNameAndValueInHtmlFormat(objJournalItem, kp.Value, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref sb);

                // Splits the assembled HTML into lines and writes each back followed by "<br>";
                // for "x\ny" the result is "x<br>y<br>". The loop stops when Peek reports -1.
                strReader = new StringReader(sb.ToString());
                strWriter = new StringWriter();
                string line;
                while (strReader.Peek() > -1)
                {
                    line = strReader.ReadLine();
                    strWriter.Write(line + "<br>");
                }

                // The StringWriter's builder holds the rewritten text; its string is the page that
                // convertJournalToHTML checks and saves.
                return strWriter.GetStringBuilder().ToString();
            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                sb = null;
                objJournalItem = null;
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
            }
            // Null here signals that an exception was already logged, and the caller treats that
            // as "Html format is null".
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AppendPropertyNameAndValueInHtmlFormat(JournalItem objJournalItem, Methods.PropertyDetails objPropDetails, ref StringBuilder sb, string DestinationHtmlFilePath, string TempStoragePath)
        {
            string l_strOut = null;
            bool IsOut = false;
            object objOut = null;

            try
            {
                // Lowercasing lets the XML name match the lowercase PropertyNames constants
                // regardless of its casing; any other name goes to the default branch.
                switch (objPropDetails.Name.ToLower())
                {
                    case MessageClass.PropertyNames.Attachments:
                        IsOut = false;
                        // Attachments are written as links by AppendHyperLink using the
                        // destination and temp paths, so no value row is added afterwards.
                        objMethods.AppendHyperLink(objPropDetails.DisplayName, objJournalItem.Attachments, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        break;

                    case MessageClass.PropertyNames.Importance:
                        IsOut = true;
                        l_strOut = objMethods.GetImportanceString(objJournalItem.Importance);
                        break;

                    case MessageClass.PropertyNames.Priority:
                        IsOut = true;
                        // Priority, BodyFormat, LogFlags and TaskMode are shown through ToString
                        // on the item's values, and the shared step below encodes the text.
                        l_strOut = objJournalItem.Priority.ToString();
                        break;

                    case MessageClass.PropertyNames.BodyFormat:
                        IsOut = true;
                        l_strOut = objJournalItem.BodyFormat.ToString();
                        break;

                    case MessageClass.PropertyNames.LogFlags:
                        IsOut = true;
                        l_strOut = objJournalItem.LogFlags.ToString();
                        break;

                    case MessageClass.PropertyNames.TaskMode:
                        IsOut = true;
                        l_strOut = objJournalItem.TaskMode.ToString();
                        break;

                    case MessageClass.PropertyNames.CustomProperties:
                        IsOut = false;
                        // Custom properties are emitted directly by Methods, so IsOut stays false.
                        objMethods.AppendCustomProperties(objJournalItem.m_objCustomPropertiesHash, ref sb);
                        break;

                    case MessageClass.PropertyNames.RTFBody:
                        IsOut = true;
                        // RTF is converted to HTML, with encoded plain text extracted from the RTF
                        // as a fallback when conversion gives nothing. Either result is ready-made
                        // HTML, which the final append leaves unencoded.
                        l_strOut = objMethods.ConvertRtfToHtml(objJournalItem.RTFBody);

                        if (string.IsNullOrEmpty(l_strOut))
                        {
                            l_strOut = System.Net.WebUtility.HtmlEncode(objMethods.GetPlainTextFromRtfScript(objJournalItem.RTFBody));
                        }
                        break;

                    case MessageClass.PropertyNames.RTFScript:
                        IsOut = true;
                        // The row shows the raw RTF body source, which is encoded below so that
                        // its control words show as text.
                        l_strOut = objJournalItem.RTFBody;
                        break;

                    default:
                        IsOut = false;
                        // Unlisted properties are read by name through GetFieldValue. Null values
                        // produce no row; string values are encoded before appending, and others
                        // are passed through as they are.
                        objOut = objMethods.GetFieldValue(objJournalItem, objPropDetails.Name);
                        if (objOut != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objOut is string ? System.Net.WebUtility.HtmlEncode((string)objOut) : objOut, ref sb);
                        }
                        break;
                }


                if (IsOut)
                {
                    // The single append for every case that set IsOut; RTFBody is the only value
                    // not encoded, because it already contains HTML.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropDetails.Name.ToLower() == MessageClass.PropertyNames.RTFBody ? l_strOut : System.Net.WebUtility.HtmlEncode(l_strOut), ref sb);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and absorbed, so the calling loop moves on to the next
                // property.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objJournalItem = null;
                objPropDetails = null;
            }
        }
    }//end of class JournalToHtmlConverter

}//end of namespace HTMLWriter
