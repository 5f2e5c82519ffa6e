/*
 * Turns journal and task items into MSG files. Each converter renders a configured set of the
 * item's properties as an HTML table, writes that HTML with the item's attachments into a
 * temporary EML file, and hands the EML to Methods for conversion. Each converter loads its
 * property list from an XML file when it is constructed. SaveJournal or SaveTask stores the
 * caller's disk-full flag, and the conversion then copies that flag onto the converter's own
 * Methods instance. Drive-full notifications from Methods are passed on through each converter's
 * eDriveFullInfo event, and MSGWriterFactory separately picks the MSG writer for a writer subtype
 * and records the choice in MessageClass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using TORTEZA.SysMessagingItems;
using RecurrenceType = TORTEZA.SysMessagingItems.RecurrenceType;

namespace MSGWriter
{
    using System.Linq;

    /// <summary>
    /// One entry from a properties XML file: which item member to render, the label to show for it,
    /// and whether to render it at all.
    /// </summary>
    class PropertyDetails
    {
        /// <summary>
        /// Lowercased to pick a switch case in AppendPropertyNameAndValueInHtmlFormat, and passed
        /// unchanged to GetFieldValue when no case matches, so its casing matters only on that
        /// fallback path.
        /// </summary>
        public string Name;

        /// <summary>
        /// Label passed to AppendPropertyNameAndValue as the row's name.
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// Defaults to true; when false, the GetPropertiesInHtmlFormat loop skips the entry
        /// entirely, including the custom-property entry that would write its own rows.
        /// </summary>
        public bool ShowInMSG = true;
    }
    /// <summary>
    /// Converts a JournalItem to MSG. SaveJournal is the only entry point, and callers subscribe to
    /// eDriveFullInfo to hear when the owned Methods instance reports a full drive.
    /// </summary>
    class JournalToMSGConverter
    {
        public const string CLASS_NAME = "JournalToMSGConverter";
        /// <summary>
        /// Raised for this converter's subscribers whenever the owned Methods instance raises its
        /// own eDriveFullInfo.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>
        /// Set on each call by SaveJournal and copied onto objMethods.m_blDiskFullContinue around
        /// the embedded-attachment check.
        /// </summary>
        bool m_blDiskFullContinue = false;
        Methods objMethods;
        /// <summary>
        /// Loaded once in the constructor and reused by every SaveJournal call on this instance.
        /// </summary>
        Dictionary<string, PropertyDetails> m_dictPropertyDetails;

        public JournalToMSGConverter()
        {

            try
            {
                // Configures log4net from the application configuration on every construction,
                // before this class logs anything through MessageClass.ObjLogger.
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // Subscribed right after creation, so disk-full reports raised during later
                // conversions reach objMethods_eDriveFullInfo.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                this.m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                // If this load throws, the empty dictionary from the line above remains, and
                // GetPropertiesInHtmlFormat then emits a heading with no property rows. If the
                // Methods constructor itself throws, objMethods stays null and every later
                // conversion fails in its catch.
                this.m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.JournalPropertiesXmlFileName);


            }

            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToMSGConverter->JournalToMSGConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the Methods notification on to this converter's subscribers.
        /// </summary>
        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // An event with no subscribers is null, so it is raised only when someone listens.
                // A subscriber's exception is logged here and does not reach Methods.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToMSGConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when the conversion reports success. SavedFilePath is null on every
        /// failure, and also when the embedded-attachment check succeeds, because ConvertMailToMSG
        /// then never runs.
        /// </summary>
        internal bool SaveJournal(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, bool p_blDiskFullContinue)
        {
          bool blnRetVal = false;
          // Stored before converting because convertJournalToMSG reads the flag from this field,
          // not from a parameter.
          this.m_blDiskFullContinue = p_blDiskFullContinue;
          SavedFilePath = null;

          try
          {

            blnRetVal = convertJournalToMSG(ObjParams, out SavedFilePath);

          }
          catch (Exception ex)
          {
            MessageClass.ObjLogger.Error("JournalToMSGConverter->SaveJournal :: ", ex);
            MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
          }
          finally
          {
            ObjParams = null;
          }
          return blnRetVal;

        }

        /// <summary>
        /// Pipeline: validate, sanitize the file name, build the HTML, create the temporary folder,
        /// write the temporary EML, run the embedded-attachment check or the EML-to-MSG conversion,
        /// then delete the EML. Each failed step logs and returns false.
        /// </summary>
        private bool convertJournalToMSG(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
          bool blnRetVal = false;
          string strEmlContent = null;

          bool blnEmlFolderCreated = false;
          string strEmlFolderPath = null;
          string strEmlTempFilePath = null;
          bool blnEmlFileCreated = false;
          string strMimeType = null;
          bool blbIsMimeTag = false;
          SavedFilePath = null;

          try
          {
            bool blnIsValidParams = objMethods.ValidateParameters(ObjParams.DestinationFolderPath,
                ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem,
                ObjParams.TempStorageFolderPath);

            // Invalid parameters return false without a log entry from this method.
            if (!blnIsValidParams)
            {
              return blnRetVal;
            }

            // Written back into ObjParams, so both the temporary EML name and ConvertMailToMSG,
            // which receives ObjParams, use the sanitized name.
            ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
            // The cast throws InvalidCastException for an item that is not a JournalItem; the
            // outer catch logs it and false is returned.
            strEmlContent = GetPropertiesInHtmlFormat((JournalItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);

            // GetPropertiesInHtmlFormat returns null after any exception, and this check turns
            // that into a logged failure.
            if (string.IsNullOrEmpty(strEmlContent))
            {
              MessageClass.ObjLogger.Error("JournalToMSGConverter->convertJournalToMSG :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
              return blnRetVal;
            }

            strEmlFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out blnEmlFolderCreated);

            if (!blnEmlFolderCreated)
            {
              // TrimEnd removes every trailing backslash before one is added back. For example,
              // C:\Temp\\ becomes C:\Temp\ followed by MessageClass.TempEmlFolderName.
              MessageClass.ObjLogger.Error("JournalToMSGConverter->convertJournalToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder +
                                           "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
              return blnRetVal;
            }
            // The first attempt passes false as the last argument. If it throws before reporting
            // success, the catch retries once with the six-argument form. An exception from that
            // retry reaches the outer catch.
            try
            {
              strEmlTempFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strEmlContent, ((JournalItem)ObjParams.objGenericMsgItem).Attachments,
                  ObjParams.TempStorageFolderPath, strEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out blnEmlFileCreated, false);
            }
            catch
            {
              if (!blnEmlFileCreated)
                strEmlTempFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strEmlContent, ((JournalItem)ObjParams.objGenericMsgItem).Attachments,
                  ObjParams.TempStorageFolderPath, strEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out blnEmlFileCreated);
            }
            // Reached when neither attempt reported success; the logged name is the sanitized
            // destination name plus .eml.
            if (!blnEmlFileCreated)
            {
              MessageClass.ObjLogger.Error("JournalToMSGConverter->convertJournalToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFile +
                                           "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" +
                                           ObjParams.DestinationFileNameWithoutExtension + ".eml");
              return blnRetVal;
            }
            // The flag is written to the shared Methods instance on both sides of the check, so it
            // holds the caller's value for the check and again before ConvertMailToMSG.
            objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
            blnRetVal = objMethods.CheckEmbededAttachment(strEmlTempFilePath, ObjParams.TempStorageFolderPath, strMimeType, ref blbIsMimeTag);
            objMethods.m_blDiskFullContinue = m_blDiskFullContinue;
            // ConvertMailToMSG runs only when the check returned false and left blbIsMimeTag
            // unset. A true result from the check is returned as success, and a false result with
            // the flag set is returned as failure without any conversion.
            if (!blnRetVal && !blbIsMimeTag)
            {
              blnRetVal = objMethods.ConvertMailToMSG(ObjParams, out SavedFilePath, strEmlTempFilePath);
            }

            //delete temp eml file
            objMethods.DeleteFile(strEmlTempFilePath);
          }
          catch (Exception ex)
          {
            MessageClass.ObjLogger.Error("JournalToMSGConverter->convertJournalToMSG :: ", ex);
            MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
          }
          finally
          {
            ObjParams = null;
            strEmlContent = null;
            strEmlFolderPath = null;
            strEmlTempFilePath = null;
            strMimeType = null;
          }

          return blnRetVal;

        }

        /// <summary>
        /// Builds the HTML header, a heading holding the item's Subject as stored, a bordered table
        /// with one entry per shown property, and the footer. Every line is then re-emitted with
        /// &lt;br&gt; appended.
        /// </summary>
        private string GetPropertiesInHtmlFormat(JournalItem objJournalItem, string CSSFilePath)
        {

            StringBuilder sb = new StringBuilder();
            StringReader strReader = null;
            StringWriter strWriter = null;
            try
            {
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);
                sb.Append("<h1 align=center>" + objJournalItem.Subject + "</h1>");
                sb.Append("<table border=1 align=center>");

                // Rows follow the dictionary's enumeration order; a null or empty dictionary
                // yields only the header, heading, table start and footer.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> pair in m_dictPropertyDetails)
                    {
                        if (pair.Value.ShowInMSG)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objJournalItem, pair.Value, ref sb);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref sb);


                // Each line of the built markup is written back with <br> appended, so line breaks
                // inside it show in the rendered output. For example, "a\nb" becomes "a<br>b<br>".
                // Peek returns -1 only once all the text has been read.
                strReader = new StringReader(sb.ToString());
                strWriter = new StringWriter();
                while (strReader.Peek() > -1)
                {
                    String line = strReader.ReadLine();
                    strWriter.Write(line + "<br>");
                }
                return strWriter.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToMSGConverter->GetPropertiesInHtmlFormat :: ", ex);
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

            // Reached only after the catch, so any exception while building produces null.
            return null;
        }

        /// <summary>
        /// Chooses how one property is rendered: special cases compute a display string and set the
        /// flag, while the custom-property entry and unknown names write to sb themselves and leave
        /// the flag false.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(JournalItem objJournalItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            String strValueToAppend = null;
            bool blnAppendPropertyNameAndValue = false;
            object strType = null;
            try
            {
                // ToLower makes matching case-insensitive. A null Name throws here, the catch logs
                // it, and that entry is skipped.
                switch (objPropDetails.Name.ToLower())
                {
                    case "attachments":
                        {
                            blnAppendPropertyNameAndValue = true;
                            // Attachment names are joined into one value by Methods; the cell
                            // shows names, not contents.
                            strValueToAppend = objMethods.GetAttachmentNames(objJournalItem.Attachments);
                            break;
                        }
                    case "importance":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objMethods.GetImportanceString(objJournalItem.Importance);
                            break;

                        }
                    case "priority":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objJournalItem.Priority.ToString();
                            break;
                        }
                    case "bodyformat":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objJournalItem.BodyFormat.ToString();
                            break;
                        }
                    case "logflags":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objJournalItem.LogFlags.ToString();
                            break;
                        }
                    case "taskmode":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objJournalItem.TaskMode.ToString();
                            break;
                        }
                    // Custom properties write their own rows straight into sb, so the flag stays
                    // false and no extra row is added after the switch.
                    case "m_objcustompropertieshash":
                        {
                            blnAppendPropertyNameAndValue = false;
                            objMethods.AppendCustomProperties(objJournalItem.m_objCustomPropertiesHash, ref sb);
                            break;
                        }
                    // HTML conversion is tried first; a null or empty result falls back to plain
                    // text taken from the same RTF.
                    case "rtfbody":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objMethods.ConvertRtfToHtml(objJournalItem.RTFBody);
                            if (string.IsNullOrEmpty(strValueToAppend))
                                strValueToAppend = objMethods.GetPlainTextFromRtfScript(objJournalItem.RTFBody);

                            break;
                        }
                    // Unlike rtfbody, this shows the raw RTF text unconverted.
                    case "rtfscript":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objJournalItem.RTFBody;
                            break;
                        }
                    // Any other name is read from the item by GetFieldValue using the name as
                    // configured. A null value adds no row, and a non-null value is passed on as
                    // an object without converting it to a string first.
                    default:
                        {
                            blnAppendPropertyNameAndValue = false;
                            strType = objMethods.GetFieldValue(objJournalItem, objPropDetails.Name);

                            if (strType != null)
                            {
                                objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strType, ref sb);
                            }
                            break;
                        }

                }

                // Only cases that set the flag reach this call, and strValueToAppend is passed
                // even when it is null.
                if (blnAppendPropertyNameAndValue)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strValueToAppend, ref sb);
                }


            }

            catch (Exception ex)
            {
                // The exception is logged and swallowed, so GetPropertiesInHtmlFormat continues
                // with the next property.
                MessageClass.ObjLogger.Error("JournalToMSGConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }

            finally
            {
                objJournalItem = null;
                objPropDetails = null;
            }
        }

    }
    /// <summary>
    /// Creates the MSG writer for a requested subtype and records which one was chosen in
    /// MessageClass.
    /// </summary>
    internal class MSGWriterFactory : TORTEZA.Writer.IWriterFactory
    {
        private const string CLASS_NAME = "MSGWriterFactory";

        public override TORTEZA.Writer.IWriter CreateInstance(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
        {
            string l_strMethodName = "CreateInstance";
            MSGWriter objMsgWriter = null;
            try
            {
                TORTEZA.Writer.SysWriterCommon.WriterSubTypes objWriterSubType = p_objCreateParam.objWriterSubTypes;
                // MSGASPOSE selects MSGManagerForAspose; every other subtype, including unknown
                // values, selects MSGManager. Both receive p_strPath.
                switch (objWriterSubType)
                {
                    case TORTEZA.Writer.SysWriterCommon.WriterSubTypes.MSGASPOSE:
                        // This MessageClass setting is shared, so the last factory call decides it
                        // for every later reader, not only for the writer returned here.
                        MessageClass.m_objWrite_Msg_As = MessageClass.WRITE_MSG_FROM.WRITE_FROM_ASPOSE;
                        objMsgWriter = new MSGManagerForAspose(p_objCreateParam.p_strPath);
                        break;
                    default:
                        MessageClass.m_objWrite_Msg_As = MessageClass.WRITE_MSG_FROM.WRITE_FROM_MAILB;
                        objMsgWriter = new MSGManager(p_objCreateParam.p_strPath);
                        break;
                }
            }
            catch (Exception ex)
            {
                // On exception the method returns null, though the MessageClass mode may already
                // be set for the failed choice.
                MessageClass.ObjLogger.Error("MSGWriterFactory->" + l_strMethodName + " :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                p_objCreateParam = null;
            }
            return objMsgWriter;
        }

    }
    /// <summary>
    /// Converts a TaskItem to MSG through the same pipeline as JournalToMSGConverter, with its own
    /// properties XML and a larger set of special-cased members.
    /// </summary>
    internal class TaskToMSGConverter
    {
      private const string CLASS_NAME = "TaskToMSGConverter";
      public delegate void ExportDriveFullInfo();
      public event ExportDriveFullInfo eDriveFullInfo;

      /// <summary>
      /// Set on each call by SaveTask and copied onto objMethods.m_blDiskFullContinue around the
      /// embedded-attachment check.
      /// </summary>
      bool m_blDiskFullContinue = false;
        Methods objMethods;
        Dictionary<string, PropertyDetails> m_dictPropertyDetails;

        public TaskToMSGConverter()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                this.m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                // Loads the task properties XML; if the load throws, the empty dictionary from the
                // line above remains, so task output has no property rows.
                this.m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.TaskPropertiesXmlFileName);

            }

            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMSGConverter->TaskToMSGConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the Methods notification on to this converter's subscribers; subscriber
        /// exceptions are logged with their message only.
        /// </summary>
        private void objMethods_eDriveFullInfo()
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
            MessageClass.ObjLogger.Error("TaskToMSGConverter->objMethods_eDriveFullInfo :: " + ex.Message);
            MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
          }
        }

        /// <summary>
        /// Returns true only on reported success. SavedFilePath stays null on failure and when the
        /// embedded-attachment check alone succeeds.
        /// </summary>
        internal bool SaveTask(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, bool p_blDiskFullContinue)
        {
          bool blnRetVal = false;
          // Stored before converting because convertTaskToMSG reads the flag from this field.
          this.m_blDiskFullContinue = p_blDiskFullContinue;
          SavedFilePath = null;

          try
          {

            blnRetVal = convertTaskToMSG(ObjParams, out SavedFilePath);

          }
          catch (Exception ex)
          {
            MessageClass.ObjLogger.Error("TaskToMSGConverter->SaveTask :: ", ex);
            MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
          }
          finally
          {
            ObjParams = null;
          }
          return blnRetVal;

        }

        /// <summary>
        /// Same steps as the journal conversion: validate, sanitize, build the HTML, create the
        /// temporary folder and EML, then check or convert, and delete the EML. Each failed step
        /// logs and returns false.
        /// </summary>
        private bool convertTaskToMSG(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath)
        {
          bool blnRetVal = false;
          string strEmlContent = null;

          bool blnEmlFolderCreated = false;
          string strEmlFolderPath = null;
          string strEmlTempFilePath = null;
          bool blnEmlFileCreated = false;
          string strMimeType = null;
          SavedFilePath = null;

          try
          {
            bool blnIsValidParams = objMethods.ValidateParameters(ObjParams.DestinationFolderPath,
                ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem,
                ObjParams.TempStorageFolderPath);

            if (!blnIsValidParams)
            {
              return blnRetVal;
            }

            // Written back into ObjParams, so the EML name and ConvertMailToMSG both use the
            // sanitized name.
            ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
            // A non-TaskItem item throws InvalidCastException here, which is logged by the outer
            // catch before false is returned.
            strEmlContent = GetPropertiesInHtmlFormat((TaskItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);

            if (string.IsNullOrEmpty(strEmlContent))
            {
              MessageClass.ObjLogger.Error("TaskToMSGConverter->convertTaskToMSG :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
              return blnRetVal;
            }

            strEmlFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out blnEmlFolderCreated);

            if (!blnEmlFolderCreated)
            {
              MessageClass.ObjLogger.Error("TaskToMSGConverter->convertTaskToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder +
                                           "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
              return blnRetVal;
            }
            // The first attempt passes false as the last argument; if it throws before reporting
            // success, the catch retries once with the six-argument form.
            try
            {
              strEmlTempFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strEmlContent, ((TaskItem)ObjParams.objGenericMsgItem).Attachments,
                  ObjParams.TempStorageFolderPath, strEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out blnEmlFileCreated, false);
            }
            catch
            {
              if (!blnEmlFileCreated)
                strEmlTempFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(strEmlContent, ((TaskItem)ObjParams.objGenericMsgItem).Attachments,
                  ObjParams.TempStorageFolderPath, strEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out blnEmlFileCreated);
            }
            if (!blnEmlFileCreated)
            {
              MessageClass.ObjLogger.Error("TaskToMSGConverter->convertTaskToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFile +
                                           "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" +
                                           ObjParams.DestinationFileNameWithoutExtension + ".eml");
              return blnRetVal;
            }

            // Filled by CheckEmbededAttachment through ref and read only by the condition below.
            bool blbIsMimeTag = false;
            objMethods.m_blDiskFullContinue = m_blDiskFullContinue;

            blnRetVal = objMethods.CheckEmbededAttachment(strEmlTempFilePath, ObjParams.TempStorageFolderPath, strMimeType, ref blbIsMimeTag);
            objMethods.m_blDiskFullContinue = m_blDiskFullContinue;

            // Conversion runs only when the check returned false without setting blbIsMimeTag;
            // otherwise the check's own result is returned.
            if (!blnRetVal && !blbIsMimeTag)
            {
              blnRetVal = objMethods.ConvertMailToMSG(ObjParams, out SavedFilePath, strEmlTempFilePath);
            }

            //delete temp eml file
            objMethods.DeleteFile(strEmlTempFilePath);


          }
          catch (Exception ex)
          {
            MessageClass.ObjLogger.Error("TaskToMSGConverter->convertTaskToMSG :: ", ex);
            MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
          }
          finally
          {
            ObjParams = null;
            strEmlContent = null;
            strEmlFolderPath = null;
            strEmlTempFilePath = null;
            strMimeType = null;
          }

          return blnRetVal;

        }

        /// <summary>
        /// Builds the task HTML the same way as the journal version: header, Subject heading, one
        /// entry per shown property, footer, then &lt;br&gt; after every line.
        /// </summary>
        private string GetPropertiesInHtmlFormat(TaskItem objTaskItem, string CSSFilePath)
        {

            StringBuilder sb = new StringBuilder();
            StringReader strReader = null;
            StringWriter strWriter = null;
            try
            {
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);
                sb.Append("<h1 align=center>" + objTaskItem.Subject + "</h1>");
                sb.Append("<table border=1 align=center>");

                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> pair in m_dictPropertyDetails)
                    {
                        if (pair.Value.ShowInMSG)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objTaskItem, pair.Value, ref sb);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref sb);


                strReader = new StringReader(sb.ToString());
                strWriter = new StringWriter();
                // Re-emits each line with <br> appended; for example, "x\ny" becomes "x<br>y<br>".
                while (strReader.Peek() > -1)
                {
                    String line = strReader.ReadLine();
                    strWriter.Write(line + "<br>");
                }
                return strWriter.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMSGConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                sb = null;
                objTaskItem = null;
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

            // Reached only after the catch, which convertTaskToMSG treats as a failure to build
            // the HTML.
            return null;
        }

        /// <summary>
        /// Chooses how one task property is rendered: named members go through ToString or a
        /// Methods helper, while custom properties and recurrence write directly into sb.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(TaskItem objTaskItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            String strValueToAppend = null;
            bool blnAppendPropertyNameAndValue = false;
            object strType = null;
            try
            {
                switch (objPropDetails.Name.ToLower())
                {
                    // Members with their own case are rendered from the ToString of their value,
                    // so their display follows that type's default formatting.
                    case "actualwork":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.ActualWork.ToString();

                            break;
                        }
                    case "bodyformat":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.BodyFormat.ToString();

                            break;
                        }
                    case "delegationstate":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.DelegationState.ToString();

                            break;
                        }
                    case "flagicon":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.FlagIcon.ToString();

                            break;

                        }
                    case "flags":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.Flags.ToString();
                            break;
                        }
                    case "flagstatus":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.FlagStatus.ToString();
                            break;
                        }
                    // Recurrence writes its own rows and also receives the whole property
                    // dictionary; the flag stays false so no second row is appended for it.
                    case "objectrecurrence":
                        {
                            blnAppendPropertyNameAndValue = false;
                            objMethods.AppendRecurrenceProperties(objTaskItem.ObjectRecurrence, ref sb, m_dictPropertyDetails);
                            break;
                        }
                    case "ownership":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.Ownership.ToString();
                            break;
                        }
                    case "priority":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.Priority.ToString();
                            break;

                        }
                    case "sensitivity":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.Sensitivity.ToString();
                            break;
                        }
                    case "taskhistory":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.TaskHistory.ToString();
                            break;
                        }
                    case "taskmode":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.TaskMode.ToString();
                            break;
                        }
                    case "taskstate":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.TaskState.ToString();
                            break;
                        }
                    case "attachments":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objMethods.GetAttachmentNames(objTaskItem.Attachments);
                            break;
                        }
                    case "importance":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objMethods.GetImportanceString(objTaskItem.Importance);
                            break;

                        }
                    // The IPM class is turned into display text by Methods rather than shown
                    // through plain ToString.
                    case "ipmclass":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objMethods.GetIPMClassString(objTaskItem.IPMClass);
                            break;
                        }
                    case "m_objcustompropertieshash":
                        {
                            blnAppendPropertyNameAndValue = false;
                            objMethods.AppendCustomProperties(objTaskItem.m_objCustomPropertiesHash, ref sb);
                            break;
                        }
                    // HTML conversion first, then plain text from the same RTF when the HTML comes
                    // back null or empty.
                    case "rtfbody":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objMethods.ConvertRtfToHtml(objTaskItem.RTFBody);
                            if (string.IsNullOrEmpty(strValueToAppend))
                                strValueToAppend = objMethods.GetPlainTextFromRtfScript(objTaskItem.RTFBody);

                            break;
                        }
                    case "rtfscript":
                        {
                            blnAppendPropertyNameAndValue = true;
                            strValueToAppend = objTaskItem.RTFBody;
                            break;
                        }
                    // Unlisted names fall back to GetFieldValue with the configured name, and a
                    // null value adds no row.
                    default:
                        {
                            blnAppendPropertyNameAndValue = false;
                            strType = objMethods.GetFieldValue(objTaskItem, objPropDetails.Name);

                            if (strType != null)
                            {
                                objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strType, ref sb);
                            }
                            break;
                        }

                }

                if (blnAppendPropertyNameAndValue)
                {
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strValueToAppend, ref sb);
                }


            }

            catch (Exception ex)
            {
                // The exception is logged and swallowed so the remaining task properties still
                // render.
                MessageClass.ObjLogger.Error("TaskToMSGConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }

            finally
            {
                objTaskItem = null;
                objPropDetails = null;
            }
        }
    }
}
