/*
 * Turns a task item into a TIFF file in three stages. First it renders selected task properties as
 * HTML, then it wraps that HTML and the task's attachments in a temporary EML file, and then it
 * converts that file and deletes it. The constructor loads the property list from an XML file into
 * m_dictPropertyDetails. That dictionary decides which properties appear and under which display
 * names. GetPropertiesInHtmlFormat walks the dictionary and calls
 * AppendPropertyNameAndValueInHtmlFormat for each entry whose ShowInTiff is true. Every step uses
 * the single Methods helper, whose drive-full event is forwarded. Failures are logged and give
 * false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using System.IO;
using log4net;
using TORTEZA.Reader;

namespace TIFFWriter
{
    /// <summary>
    /// All work goes through objMethods and m_dictPropertyDetails, which are set in the
    /// constructor. If construction fails, SaveTask ends in a logged exception and returns false.
    /// </summary>
    class TaskToTIFFConverter
    {
        #region Private Variables

        private const string CLASS_NAME = "TaskToTIFFConverter";
        private Methods objMethods;
        /// <summary>
        /// Holds the entries read from the task properties XML file; GetPropertiesInHtmlFormat
        /// walks them in enumeration order. If it is null or empty, the HTML contains only the
        /// header, the subject title, the opening table tag and the footer.
        /// </summary>
        private Dictionary<string, PropertyDetails> m_dictPropertyDetails = null;
        
        #endregion

        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;

        public TaskToTIFFConverter()
        {
            try
            {
                // Loads the log4net settings from the application configuration file before the
                // logger is used.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                // If the XML load on the next line throws, no assignment happens and this empty
                // dictionary stays, so tasks still render without property rows.
                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                // Builds the path by plain concatenation. For example, an application path of
                // "C:\App" gives "C:\App\XML\TaskProperties.xml".
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() +
                                                @"\XML\" + MessageClass.TaskPropertiesXmlFileName);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "TaskToTIFFConverter :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
        }

        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // A null delegate means no one subscribed, and invoking it would throw.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + 
                    "objMethods_eDriveFullInfo :: " + exp.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + exp.StackTrace);
            }
        }


        /// <summary>
        /// SavedFilePath is null unless convertToTiff sets it. The method returns false on
        /// validation failure, on any failed step, or on an exception.
        /// </summary>
        internal bool SaveTask(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            bool bRetVal = false;
            SavedFilePath = null;
            try
            {
                bRetVal = convertTaskToTIFF(ObjParams, out SavedFilePath);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "SaveTask :: ", exp);
                MessageClass.ObjLogger.Error(" StackTrace:: " + exp.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return bRetVal;
        }

        #region Private Funciton

        /// <summary>
        /// The steps must run in order, because each uses the result of the one before. The HTML
        /// feeds the EML file, the EML needs the temporary folder, and the TIFF is made from the
        /// EML. The file name is cleaned of invalid characters before it is used in either the EML
        /// or the TIFF path.
        /// </summary>
        private bool convertTaskToTIFF(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
            #region Variables...

            bool bRetVal = false;
            string strTaskDetailsHtml = null;
            bool bIsTempFolderPathCreated = false;
            string strTempFolderPath = null;
            string strTempEmlFilePath = null;

            string strTiffSavingFilePath = null;
            SavedFilePath = null;            

            #endregion

            try
            {
                /// 1. validate the parameters                
                //
                bool bRetValue = objMethods.ValidateParameters(ObjParams.DestinationFolderPath,
                                    ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem,
                                    ObjParams.TempStorageFolderPath);
                // Returns false before anything is written, including the cleanup of the file
                // name.
                if (!bRetValue)
                {
                    return bRetVal;
                }

                // - remove invalid chars from the 'filename'
                //
                ObjParams.DestinationFileNameWithoutExtension = 
                    objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                /// 2. convert task to html
                //
                strTaskDetailsHtml = GetPropertiesInHtmlFormat((TaskItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);
                // GetPropertiesInHtmlFormat gives null only from its catch block, because its
                // normal output always holds at least the title and "<br>" markers.
                if (string.IsNullOrEmpty(strTaskDetailsHtml))
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "convertTaskToTIFF :: " +
                                                    MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return bRetVal;
                }

                /// 3. create temporary eml folder for storing temp eml file
                //
                strTempFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath,
                                                                                out bIsTempFolderPathCreated);
                // A false flag means the folder could not be created. The log shows
                // TempStorageFolderPath with the separator trimmed, plus "\" and
                // TempEmlFolderName; for example, "D:\Tmp\" becomes "D:\Tmp\" followed by that
                // folder name.
                if (!bIsTempFolderPathCreated)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "convertTaskToTIFF :: " +
                                        MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" +
                            ObjParams.TempStorageFolderPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + 
                            @"\" + MessageClass.TempEmlFolderName + "'");
                    return bRetVal;
                }

                /// 4. Creat eml file on temp path
                //
                strTempEmlFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strTaskDetailsHtml,
                                    ((GenericMessageItem)(TaskItem)ObjParams.objGenericMsgItem).Attachments, 
                                    ObjParams.TempStorageFolderPath, strTempFolderPath, 
                                    ObjParams.DestinationFileNameWithoutExtension,
                                    out bIsTempFolderPathCreated);
                // The same flag variable is reused as the out result of the EML step, so false
                // here means the EML file was not created. The logged path ends in the cleaned
                // file name plus ".eml".
                if (!bIsTempFolderPathCreated)
                {
                    MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "convertTaskToTIFF :: " +
                                    MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " +

                           ObjParams.TempStorageFolderPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + @"\" +
                           MessageClass.TempEmlFolderName + @"\" + ObjParams.DestinationFileNameWithoutExtension +
                           ".eml");
                    return bRetVal;
                }

                // - get the shortFilePath if the path is too long
                //
                strTiffSavingFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath,
                                        ObjParams.DestinationFolderPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) +
                                        @"\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);


                /// 5. Convert eml file to tiff
                //
                bRetVal = objMethods.convertToTiff(strTempEmlFilePath, strTiffSavingFilePath,
                                        ObjParams.ShowSender, ObjParams.ShowReceiver, ObjParams.ShowCC,
                                        ObjParams.ShowSubject, ObjParams.ShowDate,
                                        ObjParams.ShowAttachment, ObjParams.ShowImages,
                                        ObjParams.ShowRfcHeaders, ObjParams.CreateSeperateFolderForAttachment,
                                        out SavedFilePath);
                // Runs after convertToTiff returns, whether the result is true or false. If
                // convertToTiff throws, control skips this line and goes to the catch block.
                objMethods.DeleteFile(strTempEmlFilePath);
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "convertTaskToTIFF :: ", exp);
                MessageClass.ObjLogger.Error("Stack Strace :: " + exp.StackTrace);
            }
            finally
            {
                // Clears local references only; SavedFilePath keeps whatever convertToTiff
                // assigned.
                ObjParams = null;
                strTaskDetailsHtml = null;
                strTempFolderPath = null;
                strTempEmlFilePath = null;
                strTiffSavingFilePath = null;
            }
            return bRetVal;
        }

        /// <summary>
        /// Builds the HTML in a fixed order: header, subject heading, table start, shown property
        /// rows, footer. It then rewrites every line break as "&lt;br&gt;". Any exception is logged
        /// and gives null.
        /// </summary>
        private string GetPropertiesInHtmlFormat(TaskItem objTaskItem, string CSSFilePath)
        {
            System.Text.StringBuilder strBuilder = new StringBuilder();
            StringReader strRead = null;
            StringWriter strStrWr = null;
            try
            {
                // The helper appends to the same builder through ref, so the header comes before
                // everything written below.
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref strBuilder);

                // The subject goes into the markup as it is, with no encoding.
                strBuilder.Append("<h1 align=center>" + objTaskItem.Subject + "</h1>");
                strBuilder.Append("<table border=1 align=center>");

                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> pairprop in m_dictPropertyDetails)
                    {
                        // Entries with ShowInTiff false are skipped, so the XML file alone
                        // controls which rows appear.
                        if (pairprop.Value.ShowInTiff == true)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objTaskItem, pairprop.Value, ref strBuilder);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref strBuilder);

                strRead = new StringReader(strBuilder.ToString());
                strStrWr = new StringWriter();
                // Peek returns -1 at the end of the text. Each line is written followed by "<br>",
                // so "a\nb" becomes "a<br>b<br>". The last line also gets "<br>", even without a
                // trailing newline.
                while (strRead.Peek() > -1)
                {
                    string strNextLine = strRead.ReadLine();
                    strStrWr.Write(strNextLine + "<br>");
                }
                // The finally block still runs before this value reaches the caller, closing both
                // the reader and the writer.
                return strStrWr.GetStringBuilder().ToString();
            }
            catch (Exception exp)
            {
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "GetPropertiesInHtmlFormat :: ", exp);
                MessageClass.ObjLogger.Error("StackTrace :: " + exp.StackTrace);
            }
            finally
            {
                strBuilder = null;
                objTaskItem = null;
                if (strRead != null)
                {
                    strRead.Close();
                    strRead = null;
                }
                if (strStrWr != null)
                {
                    strStrWr.Close();
                    strStrWr = null;
                }
            }
            // Reached only after the catch block, which is why the caller treats null as failure.
            return null;
        }

        /// <summary>
        /// Chooses how to render one property by its lowercased Name. Most cases store a string in
        /// strPropValue and set IsBoolType so that the shared append after the switch writes the
        /// row. The objectrecurrence case, the custom-properties case and the default case write to
        /// sb themselves and leave IsBoolType false, which prevents a second row.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(TaskItem objTaskItem, PropertyDetails objPropDetails, ref System.Text.StringBuilder sb)
        {
            #region variables

            string strPropValue = null;
            bool IsBoolType = false;
            object objFieldValue = null;
            #endregion

            try
            {

                // Lowercasing makes the XML names match regardless of case; for example,
                // "ActualWork" selects the "actualwork" case. A null Name throws here, and the
                // catch block logs it without adding a row.
                switch (objPropDetails.Name.ToLower())
                {
                    case "actualwork":
                        IsBoolType = true;
                        strPropValue = objTaskItem.ActualWork.ToString();
                        break;
                    case "bodyformat":
                        IsBoolType = true;
                        strPropValue = objTaskItem.BodyFormat.ToString();
                        break;
                    case "delegationstate":
                        IsBoolType = true;
                        strPropValue = objTaskItem.DelegationState.ToString();
                        break;
                    case "flagicon":
                        IsBoolType = true;
                        strPropValue = objTaskItem.FlagIcon.ToString();
                        break;
                    case "flags":
                        IsBoolType = true;
                        strPropValue = objTaskItem.Flags.ToString();
                        break;
                    case "flagstatus":
                        IsBoolType = true;
                        strPropValue = objTaskItem.FlagStatus.ToString();
                        break;
                    case "objectrecurrence":
                        IsBoolType = false;
                        // Writes the recurrence rows straight into sb and passes the whole
                        // property dictionary along to the helper.
                        objMethods.AppendRecurrenceProperties(objTaskItem.ObjectRecurrence, ref sb, m_dictPropertyDetails);
                        break;
                    case "ownership":
                        IsBoolType = true;
                        strPropValue = objTaskItem.Ownership.ToString();
                        break;
                    case "priority":
                        IsBoolType = true;
                        strPropValue = objTaskItem.Priority.ToString();
                        break;
                    case "sensitivity":
                        IsBoolType = true;
                        strPropValue = objTaskItem.Sensitivity.ToString();
                        break;
                    case "taskhistory":
                        IsBoolType = true;
                        strPropValue = objTaskItem.TaskHistory.ToString();
                        break;
                    case "taskmode":
                        IsBoolType = true;
                        strPropValue = objTaskItem.TaskMode.ToString();
                        break;
                    case "taskstate":
                        IsBoolType = true;
                        strPropValue = objTaskItem.TaskState.ToString();
                        break;

                    // GenericMessageItem		
                    case "attachments":
                        IsBoolType = true;
                        // The cast to GenericMessageItem gives access to Attachments, whose names
                        // the helper joins into one value.
                        strPropValue = objMethods.GetAttachmentNames(((GenericMessageItem)objTaskItem).Attachments);
                        break;
                    case "importance":
                        IsBoolType = true;
                        strPropValue = objMethods.GetImportanceString(objTaskItem.Importance);
                        break;
                    case "ipmclass":
                        IsBoolType = true;
                        strPropValue = objMethods.GetIPMClassString(((GenericMessageItem)objTaskItem).IPMClass);
                        break;
                    case "m_objcustompropertieshash":
                        IsBoolType = false;
                        objMethods.AppendCustomProperties(((GenericMessageItem)objTaskItem).m_objCustomPropertiesHash, ref sb);
                        break;
                    case "rtfbody":
                        IsBoolType = true;
                        strPropValue = objMethods.ConvertRtfToHtml(objTaskItem.RTFBody);
                        // When the HTML conversion gives null or empty, the row falls back to
                        // plain text taken from the same RTF body.
                        if (string.IsNullOrEmpty(strPropValue))
                        {
                            strPropValue = objMethods.GetPlainTextFromRtfScript(objTaskItem.RTFBody);
                        }
                        break;
                    case "rtfscript":
                        IsBoolType = true;
                        // Shows the RTFBody text unchanged, with no conversion.
                        strPropValue = objTaskItem.RTFBody;
                        break;
                    default:
                        IsBoolType = false;
                        // Looks the value up by the property's Name. A null result adds no row at
                        // all, unlike the cases above, which append even when the value is null.
                        objFieldValue = objMethods.GetFieldValue(objTaskItem, objPropDetails.Name);
                        if (objFieldValue != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objFieldValue, ref sb);
                        }
                        break;
                }

                // The shared append for every case that set the flag. The value can be null, for
                // example when both RTF conversions give null.
                if (IsBoolType)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strPropValue, ref sb);
                }
            }
            catch (Exception exp)
            {
                // The exception is only logged. The row for this property is left out, and the
                // caller moves on to the next entry.
                MessageClass.ObjLogger.Error(CLASS_NAME + "->" + "AppendPropertyNameAndValueInHtmlFormat :: ", exp);
            }
            finally
            {
                objTaskItem = null;
                objPropDetails = null;
            }
        }

        #endregion
    }
}
