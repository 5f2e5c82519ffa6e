/*
 * Turns one contact item into an HTML page and writes it to disk, retrying under a short folder
 * path when the first save fails. The constructor loads the property table from an XML file under
 * the application path and forwards the helper's drive-full event to this class's subscribers.
 * SaveContact calls convertContactToHtml, which validates the parameters, cleans the file name and
 * gets a path and page from GetDestinationFilePathAndHtmlFormat before saving through Methods.
 * GetPropertiesInHtmlFormat adds one row per XML entry marked ShowInHtml through
 * AppendPropertyNameAndValueInHtmlFormat. Errors are logged and come back as false or null rather
 * than thrown.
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
    /// Converts Contact file to html format.
    /// </summary>
    internal class ContactToHtmlConverter
    {
        /// <summary>
        /// Contains the class name.
        /// </summary>
        public const string CLASS_NAME = "ContactToHtmlConverter";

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
        /// Property table loaded once in the constructor and reused for every item this instance
        /// converts; when it is null or empty the page gets only its header, title and footer.
        /// </summary>
        private Dictionary<string, Methods.PropertyDetails> m_dictPropertyDetails = null;
        #endregion

        #region "-- Constructor --"
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContactToHtmlConverter()
        {
            try
            {
                // log4net is configured before anything else so that failures further down in the
                // constructor can reach MessageClass.ObjLogger.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // Subscribing here lets a drive-full signal from any Methods call during a save
                // reach this object's eDriveFullInfo subscribers through
                // objMethods_eDriveFullInfo.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                //------CR_02_12_2010
                m_dictPropertyDetails = new Dictionary<string, Methods.PropertyDetails>();
                // The file is read from "<application path>\XML\" plus the contact file name. If
                // the load throws, the catch below leaves the empty dictionary from the line above
                // in place, so conversions still run with no property rows.
                m_dictPropertyDetails = m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.ContactPropertiesXmlFileName);
            }
            catch (System.Exception ex)
            {
                // The constructor never throws. If Methods itself could not be created, objMethods
                // stays null, and later calls fail inside their own try blocks and return false.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->ContactToHtmlConverter :: ", ex);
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
                // The null check covers the case where the helper raises the event while nothing
                // is subscribed here; without it the invoke would throw and end up only in the
                // log.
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
        /// To save Contact item as HTML.
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <param name="SavedFilePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SaveContact(CreateParams ObjParams, out string SavedFilePath)
        {
            // The out value is cleared first so the caller gets null, not an unassigned value,
            // when convertContactToHtml throws before setting it.
            bool IsSaved = false;
            SavedFilePath = null;

            try
            {
                // All of the work happens in convertContactToHtml; this wrapper only adds one more
                // catch so that the caller always gets a bool.
                IsSaved = convertContactToHtml(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->SaveContact :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return IsSaved;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool convertContactToHtml(CreateParams ObjParams, out string SavedFilePath)
        {
            bool IsSaved = false;
            string l_strHtmlFormat = null;
            string DestinationFilePath = null;
            SavedFilePath = null;

            try
            {
                // ValidateParameters checks the folder, the file name and the generic item; when
                // it fails, nothing is built and false is returned with SavedFilePath still null.
                bool IsParamsValid = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                if (!IsParamsValid)
                {
                    return IsSaved;
                }

                // The cleaned name is written back into ObjParams, so the first attempt and the
                // short-folder retry both build their paths from the same cleaned name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
                // false means the normal destination folder is tried first. The page is built
                // against that path because attachment links are written relative to where the
                // HTML will live.
                GetDestinationFilePathAndHtmlFormat(ObjParams, false, out l_strHtmlFormat, out DestinationFilePath);

                // Null or empty content here means the path or page step threw, for example
                // because the generic item is not a ContactItem. This is logged and reported as
                // not saved.
                if (string.IsNullOrEmpty(l_strHtmlFormat))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->convertContactToHtml :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return IsSaved;
                }

                // SaveToHtml reports success and gives back the path it actually wrote, which is
                // passed to the caller through SavedFilePath.
                IsSaved = objMethods.SaveToHtml(l_strHtmlFormat, DestinationFilePath, out SavedFilePath);

                //If IsSaved is false and the ShortFolderPath is specified then try saving HTML file in ShortFolderPath. MailFile is directly saved in the ShortFolderPath.
                if (!IsSaved && !string.IsNullOrEmpty(ObjParams.ShortFolderPath))
                {
                    // The page is rebuilt rather than reused because the target path changes, and
                    // the attachment links inside the HTML depend on that path.
                    GetDestinationFilePathAndHtmlFormat(ObjParams, true, out l_strHtmlFormat, out DestinationFilePath);
                    if (string.IsNullOrEmpty(l_strHtmlFormat))
                    {
                        MessageClass.ObjLogger.Error(CLASS_NAME + "->convertContactToHtml :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                        return IsSaved;
                    }

                    IsSaved = objMethods.SaveToHtml(l_strHtmlFormat, DestinationFilePath, out SavedFilePath);
                }
            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->convertContactToHtml :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }

            finally
            {
                ObjParams = null;
                DestinationFilePath = null;
            }
            return IsSaved;
        }

        /// <summary>
        /// Gets destination file path and html format.
        /// </summary>
        /// <param name="eCreate_Params"></param>
        /// <param name="saveFileDirectlyInShortFolderPath"></param>
        /// <param name="HtmlFormat"></param>
        /// <param name="DestinationFilePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetDestinationFilePathAndHtmlFormat(CreateParams eCreate_Params, bool saveFileDirectlyInShortFolderPath, out string HtmlFormat, out string DestinationFilePath)
        {
            HtmlFormat = null;
            DestinationFilePath = null;

            try
            {
                // Builds the full name from the folder with trailing backslashes trimmed, so
                // "C:\Out\" with name "Bob" gives "C:\Out\Bob.html". That name, ShortFolderPath
                // and the flag go to GetShortFilePathIfExceedsLongPath, whose result is the path
                // used for saving.
                DestinationFilePath = objMethods.GetShortFilePathIfExceedsLongPath(eCreate_Params.ShortFolderPath, eCreate_Params.DestinationFolderPath.TrimEnd('\\') + "\\" + eCreate_Params.DestinationFileNameWithoutExtension + MessageClass.FileExtension, saveFileDirectlyInShortFolderPath);
                // The cast throws if the generic item is not a ContactItem; the catch below logs
                // it, and HtmlFormat stays null for the caller to reject.
                HtmlFormat = GetPropertiesInHtmlFormat((ContactItem)eCreate_Params.objGenericMsgItem, DestinationFilePath, eCreate_Params.CssStyleSheetFilePath, eCreate_Params.TempStorageFolderPath);
            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetDestinationFilePathAndHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Construct's the html format.
        /// </summary>
        /// <param name="objContactItem"></param>
        /// <param name="DestinationHtmlFilePath"></param>
        /// <param name="CSSFilePath"></param>
        /// <param name="TempStoragePath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetPropertiesInHtmlFormat(ContactItem objContactItem, string DestinationHtmlFilePath, string CSSFilePath, string TempStoragePath)
        {
            StringBuilder sb = new StringBuilder();
            StringReader strReader = null;
            StringWriter strWriter = null;

            try
            {
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);
                // The subject is HTML-encoded so that characters such as < or & in it are shown as
                // text and do not become markup.
                sb.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objContactItem.Subject) + "</h1>");
                sb.Append("<table border=1 align=center>");

                // Fill data from xml file to create html file dynamically
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    // Rows appear in the dictionary's enumeration order, and only entries whose
                    // ShowInHtml flag is set produce output.
                    foreach (KeyValuePair<string, Methods.PropertyDetails> kp in m_dictPropertyDetails)
                    {
                        if (kp.Value.ShowInHtml)
                        {
                            // This method catches its own errors, so one failing property drops
                            // only its row and the loop goes on.
                            AppendPropertyNameAndValueInHtmlFormat(objContactItem, kp.Value, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref sb);

                // Re-reads the finished HTML line by line and adds "<br>" after each line, so text
                // "a\r\nb" becomes "a<br>b<br>". Peek returns -1 once the reader is exhausted.
                strReader = new StringReader(sb.ToString());
                strWriter = new StringWriter();
                string line;
                while (strReader.Peek() > -1)
                {
                    line = strReader.ReadLine();
                    strWriter.Write(line + "<br>");
                }

                return strWriter.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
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
            }
            // Only reached after an exception has been logged; the null return makes
            // convertContactToHtml treat the build as failed.
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AppendPropertyNameAndValueInHtmlFormat(ContactItem objContactItem, Methods.PropertyDetails objPropDetails, ref StringBuilder sb, string DestinationHtmlFilePath, string TempStoragePath)
        {
            string l_strOut = null;
            bool IsOut = false;
            object objOut = null;

            try
            {
                // The name is lowercased so that it matches the lowercase PropertyNames constants.
                // Names that match no case fall through to the generic lookup in the default
                // branch.
                switch (objPropDetails.Name.ToLower())
                {
                    case MessageClass.PropertyNames.Attachments:
                        IsOut = false;
                        // Attachment rows are written directly by AppendHyperLink, which gets the
                        // destination and temp paths; IsOut stays false so no second row is added.
                        objMethods.AppendHyperLink(objPropDetails.DisplayName, objContactItem.Attachments, ref sb, DestinationHtmlFilePath, TempStoragePath);
                        break;

                    case MessageClass.PropertyNames.Importance:
                        // Importance and IPMClass are turned into display strings by Methods and
                        // then HTML-encoded by the shared step after the switch.
                        l_strOut = objMethods.GetImportanceString(objContactItem.Importance);
                        IsOut = true;
                        break;

                    case MessageClass.PropertyNames.IPMCLASS:
                        l_strOut = objMethods.GetIPMClassString(objContactItem.IPMClass);
                        IsOut = true;
                        break;

                    case MessageClass.PropertyNames.CustomProperties:
                        IsOut = false;
                        // Custom properties are written straight into sb by Methods and skip the
                        // shared append.
                        objMethods.AppendCustomProperties(objContactItem.m_objCustomPropertiesHash, ref sb);
                        break;

                    case MessageClass.PropertyNames.RTFBody:
                        IsOut = true;
                        // The RTF is first converted to HTML. If that yields nothing, the plain
                        // text taken from the RTF is encoded instead, so in both cases l_strOut is
                        // already HTML and is not encoded again below.
                        l_strOut = objMethods.ConvertRtfToHtml(objContactItem.RTFBody);

                        if (string.IsNullOrEmpty(l_strOut))
                        {
                            l_strOut = System.Net.WebUtility.HtmlEncode(objMethods.GetPlainTextFromRtfScript(objContactItem.RTFBody));
                        }
                        break;

                    case MessageClass.PropertyNames.RTFScript:
                        IsOut = true;
                        // The raw RTF body text becomes the value of this row, and the shared step
                        // below HTML-encodes it so that it shows as text.
                        l_strOut = objContactItem.RTFBody;
                        break;

                    default:
                        IsOut = false;
                        // Any other property is read by name through GetFieldValue. A null result
                        // writes no row at all; strings are HTML-encoded and other values are
                        // passed through as objects.
                        objOut = objMethods.GetFieldValue(objContactItem, objPropDetails.Name);
                        if (objOut != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objOut is string ? System.Net.WebUtility.HtmlEncode((string)objOut) : objOut, ref sb);
                        }
                        break;
                }

                if (IsOut)
                {
                    // Every case that set IsOut ends here. Only the RTFBody value skips encoding,
                    // because that value is already HTML.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropDetails.Name.ToLower() == MessageClass.PropertyNames.RTFBody ? l_strOut : System.Net.WebUtility.HtmlEncode(l_strOut), ref sb);
                }
            }
            catch (Exception ex)
            {
                // Only the message and exception are logged here; the error does not reach
                // GetPropertiesInHtmlFormat, so the page is still finished without this row.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objContactItem = null;
                objPropDetails = null;
            }
        }
    }//end of class ContactToHtmlConverter

}//end of namespace HTMLWriter
