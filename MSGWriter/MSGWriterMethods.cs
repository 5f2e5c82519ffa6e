/*
 * Helpers shared by the MSG converters turn an exported item into an Outlook .msg file. For a
 * non-mail item, a caller builds an HTML property table in a StringBuilder (header, property rows,
 * footer). CreateTemporaryEmlFileWithHtmlBody then wraps that table and the item's attachments in
 * a temporary EML through MimeKit, and ConvertMailToMSG or ConvertContactToMSG writes the .msg
 * through MsgKit. Target names are cleaned of invalid characters, shortened or moved to the
 * issue-file folder when too long, and numbered when taken. MsgKit writes and the choice of a free
 * name hold the instance's m_Lock, while the static MessageClass supplies the logger, limits and
 * flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Itenso.Rtf;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Support;
using MimeKit;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using TORTEZA.MailExaminerCommon;

namespace MSGWriter
{
    /// <summary>
    /// Methods : helpers every MSG converter calls: parameter checks, path shortening, the HTML
    /// property pages of non-mail items, the temporary EML built from such a page and the EML to
    /// MSG conversion (MsgKit).
    /// </summary>
    public class Methods
    {
        #region Constants
        private const string CLASS_NAME = "Methods";
        #endregion

        #region Private Variables
        /// <summary>
        /// Serializes the MsgKit writes and the choice of a free target name. Because it is an
        /// instance field, it orders only calls made on the same Methods object; calls on two
        /// different instances do not wait for each other.
        /// </summary>
        private object m_Lock = new object();
        #endregion

        #region Public Variables
        /// <summary>
        /// Set by the converters from the writer's DiskFullContinue before each conversion.
        /// </summary>
        public bool m_blDiskFullContinue = false;
        #endregion

        #region Events
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;
        #endregion

        #region Constructor

        /// <summary>
        /// Each new instance calls log4net's parameterless XmlConfigurator.Configure, which reads
        /// the logging setup from the application's configuration file again. A failure there is
        /// only logged, so construction still completes and the object can be used.
        /// </summary>
        public Methods()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->Methods :: ", Exception);
                MessageClass.ObjLogger.Error("Stack Trace :: " + Exception.StackTrace);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// ValidateParameters: This method will be used to validate the input parmetres.
        /// </summary>
        /// <param name="DestinationFolderPath"></param>
        /// <param name="DestinationFileName"></param>
        /// <param name="objGenericMsgItem"></param>
        /// <param name="TempStoragePath"></param>
        /// <returns></returns>
        internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, GenericMessageItem objGenericMsgItem, string TempStoragePath)
        {
            // Every check runs even after an earlier one fails, so one call can log several
            // messages. The result is false when any of the four inputs is null or empty, and true
            // otherwise.
            bool parametersOk = true;
            try
            {
                if (string.IsNullOrEmpty(DestinationFolderPath))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestinationFolderPath_Is_Null);
                    parametersOk = false;
                }
                if (string.IsNullOrEmpty(DestinationFileName))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestFileName_Is_Null);
                    parametersOk = false;
                }
                if (objGenericMsgItem == null)
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_AppointmentObj_Is_Null);
                    parametersOk = false;
                }
                if (string.IsNullOrEmpty(TempStoragePath))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_TempStoragePath_Is_Null);
                    parametersOk = false;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->ValidateParameters :: ", Exception);
                MessageClass.ObjLogger.Error("Stack Trace :: " + Exception.StackTrace);
            }
            finally
            {
                DestinationFolderPath = null;
                DestinationFileName = null;
                objGenericMsgItem = null;
                TempStoragePath = null;
            }
            return parametersOk;
        }

        /// <summary>
        /// ValidateParameters: This method will be used to validate the input parmetres.
        /// </summary>
        /// <param name="DestinationFolderPath"></param>
        /// <param name="DestinationFileName"></param>
        /// <param name="objGenericMsgItem"></param>
        /// <returns></returns>
        internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, GenericMessageItem objGenericMsgItem)
        {
            // Same checks as the overload above, without the temporary storage path. The result is
            // false when the folder path or file name is null or empty, or when the item is null.
            bool parametersOk = true;
            try
            {
                if (string.IsNullOrEmpty(DestinationFolderPath))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestinationFolderPath_Is_Null);
                    parametersOk = false;
                }
                if (string.IsNullOrEmpty(DestinationFileName))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestFileName_Is_Null);
                    parametersOk = false;
                }
                if (objGenericMsgItem == null)
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_AppointmentObj_Is_Null);
                    parametersOk = false;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->ValidateParameters :: ", Exception);
                MessageClass.ObjLogger.Error("Stack Trace :: " + Exception.StackTrace);
            }
            finally
            {
                DestinationFolderPath = null;
                DestinationFileName = null;
                objGenericMsgItem = null;

            }
            return parametersOk;
        }

        /// <summary>
        /// RemoveInvalidCharsFromFileName: This method will be use to remove invalid chars from file name.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        internal string RemoveInvalidCharsFromFileName(string filename)
        {
            // Replaces each character listed by Path.GetInvalidFileNameChars with an underscore,
            // one character kind per pass. For example, "Re: a/b?" becomes "Re_ a_b_". A null name
            // makes Replace throw; the exception is logged and null is returned.
            string FileName = filename;
            try
            {
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                foreach (char c in invalidFileNameChars)
                {
                    FileName = FileName.Replace(c, '_');
                }
            }
            catch (Exception Exception)
            {

                MessageClass.ObjLogger.Error("Methods->RemoveInvalidCharsFromFileName :: ", Exception);
                MessageClass.ObjLogger.Error("Stack Trace :: " + Exception.StackTrace);
            }
            return FileName;
        }

        /// <summary>
        /// GetAppointmentString: This method will return the appoinmentString.
        /// </summary>
        /// <param name="objAppointment"></param>
        /// <returns></returns>
        internal string GetAppointmentString(AppoinmentType objAppointment)
        {
            string AppointmentString = null;
            try
            {
                // Maps the five appointment kinds to display text. Any other value leaves the
                // result null.
                switch (objAppointment)
                {
                    case AppoinmentType.APPOINTMENT:
                        {
                            AppointmentString = "Appoinment";
                            break;
                        }
                    case AppoinmentType.REMINDER:
                        {
                            AppointmentString = "Reminder";
                            break;
                        }
                    case AppoinmentType.ANNIVERSARY:
                        {
                            AppointmentString = "Anniversary";
                            break;
                        }
                    case AppoinmentType.ALLDAYEVENT:
                        {
                            AppointmentString = "All day event";
                            break;
                        }
                    case AppoinmentType.MEETING:
                        {
                            AppointmentString = "Meeting";
                            break;
                        }
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetAppointmentString :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            return AppointmentString;

        }

        internal string GetAttachmentNames(ArrayList Attachments)
        {
            // Joins the non-empty file names of the attachments, skipping null entries and entries
            // without a name, and puts ", " before each one. For a.txt and b.doc the loop builds
            // ", a.txt, b.doc", and the two trims then strip the leading comma. With no usable
            // names the result stays null.
            string result = null;
            try
            {
                if (Attachments != null && Attachments.Count > 0)
                {
                    foreach (Attachment item in Attachments)
                    {
                        if (item != null && !string.IsNullOrEmpty(item.FileName))
                        {
                            result = result + ", " + item.FileName;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(result))
                {
                    result = result.Trim();
                    result = result.Trim(new Char[] { ',' });
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetAttachments :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                Attachments = null;
            }

            return result;
        }

        internal string GetDateTimeValue(DateTime objDateTime)
        {
            string DateTimeValue = null;
            try
            {
                // DateTime.MinValue is treated as an unset date and yields null, which makes
                // AppendPropertyNameAndValue skip the row. Any other value is formatted by
                // Convert.ToString in the current culture, so the text follows the machine's
                // regional date format.
                if (objDateTime == DateTime.MinValue)
                {
                    DateTimeValue = null;
                }
                else
                {
                    DateTimeValue = Convert.ToString(objDateTime);
                }

            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetDateTimeValue :: " + Exception.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            return DateTimeValue;
        }

        internal Dictionary<string, PropertyDetails> GetPropertyDetailsFromXMLFile(string XmlFilePath)
        {
            XmlDocument objXmlDocument = null;
            // A dictionary is always returned. It stays empty when the file is missing, when the
            // decrypted text is empty, or when the document holds no Property elements.
            Dictionary<string, PropertyDetails> dict_PropertyDetails = new Dictionary<string, PropertyDetails>();
            bool showInPDF = true;
            try
            {
                string FilePath = XmlFilePath;

                // The existence check comes first, so a missing file logs its path instead of
                // failing inside DecryptXMLFile.
                if (File.Exists(FilePath))
                {
                    // The file is read through FileProtection.DecryptXMLFile, and only non-empty
                    // text returned by it is parsed as XML.
                    FileProtection objCommon = new FileProtection();
                    string xmlStr = objCommon.DecryptXMLFile(XmlFilePath);
                    if (!string.IsNullOrEmpty(xmlStr))
                    {
                        objXmlDocument = new XmlDocument();
                        // With no resolver, loading the document fetches no external DTDs or
                        // entities.
                        objXmlDocument.XmlResolver = null;
                        objXmlDocument.LoadXml(xmlStr);
                        // GetElementsByTagName finds Property elements at any depth in the
                        // document, not only directly under the root.
                        XmlNodeList propertyNodeList = objXmlDocument.GetElementsByTagName("Property");
                        if (propertyNodeList != null && propertyNodeList.Count > 0)
                        {
                            PropertyDetails objPropertyDetails;
                            foreach (XmlNode propertyNode in propertyNodeList)
                            {
                                try
                                {
                                    // A Property element is used only when it has all three
                                    // attributes: name, display name and the PDF flag. An element
                                    // lacking any of them is skipped without a log entry.
                                    if (propertyNode.Attributes[MessageClass.Attribute_Name] != null && propertyNode.Attributes[MessageClass.Attribute_DisplayName] != null && propertyNode.Attributes[MessageClass.Attribute_ShowInPDF] != null)
                                    {
                                        objPropertyDetails = new PropertyDetails();
                                        objPropertyDetails.Name = propertyNode.Attributes[MessageClass.Attribute_Name].Value;
                                        objPropertyDetails.DisplayName = propertyNode.Attributes[MessageClass.Attribute_DisplayName].Value;
                                        // bool.TryParse sets showInPDF to false when the attribute
                                        // is not valid boolean text, so an unreadable value hides
                                        // the property rather than showing it. The PDF attribute
                                        // is what fills ShowInMSG.
                                        bool.TryParse(propertyNode.Attributes[MessageClass.Attribute_ShowInPDF].Value, out showInPDF);
                                        objPropertyDetails.ShowInMSG = showInPDF;
                                        // When names repeat, the first element wins and later ones
                                        // are dropped without a log entry. Lookups such as those
                                        // in AppendRecurrenceProperties therefore see the first
                                        // display name given for a key.
                                        if (!dict_PropertyDetails.ContainsKey(propertyNode.Attributes[MessageClass.Attribute_Name].Value))
                                        {
                                            dict_PropertyDetails.Add(propertyNode.Attributes[MessageClass.Attribute_Name].Value, objPropertyDetails);
                                        }
                                        objPropertyDetails = null;
                                    }
                                }
                                catch (Exception)
                                {
                                    // A failure on one element is logged, and the loop goes on
                                    // with the next element.
                                    MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: while reading property from xml file");
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: " + MessageClass.ErrMsg_UnableToFindXMLFile + " at location " + FilePath);
                }

            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);

            }
            return dict_PropertyDetails;
        }

        internal string getApplicationPath()
        {
            string applicationPath = "getApplicationPath";
            try
            {
                // The folder of the assembly that contains this class, taken from the assembly's
                // Location.
                applicationPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->getApplicationPath :: " + Exception.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Exception.StackTrace);
            }
            return applicationPath;
        }

        /// <summary>
        /// GetAttachmentBytes: This method returns the attachment in byte format.
        /// </summary>
        /// <param name="objAttachment"></param>
        /// <param name="TempStorageFolderPath"></param>
        /// <returns></returns>
        internal byte[] GetAttachmentBytes(Attachment objAttachment, string TempStorageFolderPath)
        {
            byte[] Bytes = new byte[255];
            object objectEmbeddedMessage = null;
            Mail objMail = null;
            MailManipulator objMailManipulator = null;
            try
            {
                // A plain attachment gives its stored bytes. An embedded mail is first written out
                // as an EML under TempStorageFolderPath, and the bytes of that file are returned.
                if (!objAttachment.IsEmbeded)
                {
                    Bytes = objAttachment.AsArray;
                }
                else
                {
                    objectEmbeddedMessage = objAttachment.EmbeddedMessage;
                    if (objectEmbeddedMessage != null)
                    {
                        // EmbeddedMessage is cast to Mail, so an embedded item of another type
                        // throws; the exception is logged by the catch below.
                        objMail = (Mail)objectEmbeddedMessage;
                        objMailManipulator = new MailManipulator();
                        // The mail is passed by ref, so the EML path is read from objMail after
                        // the call rather than before it.
                        bool Result = objMailManipulator.convertEmailItemToEml(ref objMail, objMail.m_strEMLFilePath, TempStorageFolderPath);
                        if (Result)
                        {
                            Bytes = File.ReadAllBytes(objMail.m_strEMLFilePath);
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetAttachmentBytes :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                objectEmbeddedMessage = null;
                objMail = null;
                objMailManipulator = null;
            }
            return Bytes;
        }

        internal void AppendCustomProperties(Hashtable CustomProperties, ref StringBuilder sb)
        {
            string[] hashKeys = null;
            object objPropertyValue = null;
            try
            {

                // The keys are first copied to a string array. A key that is not a string makes
                // the copy throw, the outer catch logs it, and no custom rows are added.
                if (CustomProperties != null && CustomProperties.Count > 0)
                {
                    hashKeys = new string[CustomProperties.Count];
                    CustomProperties.Keys.CopyTo(hashKeys, 0);
                    for (int i = 0; i < hashKeys.Length; i++)
                    {
                        // Each key has its own try block, so one property that fails to render is
                        // logged and the rest are still appended. Null values are skipped without
                        // a row.
                        try
                        {
                            objPropertyValue = CustomProperties[hashKeys[i]];
                            if (objPropertyValue != null)
                            {
                                AppendPropertyNameAndValue(hashKeys[i], objPropertyValue, ref sb);
                            }
                        }
                        catch (Exception Exception)
                        {
                            MessageClass.ObjLogger.Error("Methods->AppendCustomProperties :: while appending custom property", Exception);

                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AppendCustomProperties :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                CustomProperties = null;
                hashKeys = null;
                objPropertyValue = null;
            }

        }

        internal string CreateFolderForTempStoringEmlFiles(string TempStoragePath, out bool FolderCreated)
        {
            string TempEmlFolderPath = null;
            FolderCreated = false;
            try
            {
                // The temporary EML folder is MessageClass.TempEmlFolderName under
                // TempStoragePath. An existing folder of that name is reused as it is.
                TempEmlFolderPath = CreateFolder(TempStoragePath, MessageClass.TempEmlFolderName, out FolderCreated);
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->CreateFolderForTempStoringEmlFiles :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                TempStoragePath = null;
            }
            return TempEmlFolderPath;
           
        }

        internal string CreateFolder(string PathToCreateFolderIn, string FolderName, out bool FolderCreated)
        {
            string FinalPath = null;
            FolderCreated = false;
            try
            {
                // FolderCreated is true both when the folder is made and when it already exists,
                // so it means the returned path is usable. On failure the path is null and the
                // flag is false.
                string PathToCreateFolder = System.IO.Path.Combine(PathToCreateFolderIn, FolderName);
                if (!System.IO.Directory.Exists(PathToCreateFolder))
                {
                    System.IO.Directory.CreateDirectory(PathToCreateFolder);
                    FinalPath = PathToCreateFolder;
                    FolderCreated = true;
                }
                else
                {
                    FinalPath = PathToCreateFolder;
                    FolderCreated = true;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->CreateFolder :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                PathToCreateFolderIn = null;
                FolderName = null;
            }
            return FinalPath;
   
        }

        internal string GetBusyString(int Busy)
        {
            // Only 1 means busy. Every other value, including 0, 2 and negative numbers, reads as
            // free.
            string BusyStr = Convert.ToString(Busy);
            switch (BusyStr)
            {
                case "1":
                    return "Busy";
                default:
                    return "Free";
            }

        }

        internal string GetImportanceString(int p_Importance)
        {
            string strImportance = null;
            try
            {

                // 0, 1 and 2 map to Low, Normal and High. Any other number returns null.
                switch (p_Importance.ToString())
                {
                    case "0":
                        strImportance = "Low";
                        break;
                    case "1":
                        strImportance = "Normal";
                        break;
                    case "2":
                        strImportance = "High";
                        break;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetImportanceString :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            return strImportance;
        }

        /// <summary>
        /// GetIPMClassString: 
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        internal string GetIPMClassString(string Type)
        {
            // Matching is exact and case-sensitive on the lower-case full type name, so a caller
            // must pass an already lowered name. For example, "torteza.sysmessagingitems.noteitem"
            // gives "StickyNoteItem", while any unlisted text, or the same name with capitals,
            // gives null.
            switch (Type)
            {
                case "torteza.sysmessagingitems.appointmentitem":
                    return "AppointmentItem";
                case "torteza.sysmessagingitems.contactitem":
                    return "ContactItem";
                case "torteza.sysmessagingitems.journalitem":
                    return "JournalItem";
                case "torteza.sysmessagingitems.mail":
                    return "MailItem";
                case "torteza.sysmessagingitems.noteitem":
                    return "StickyNoteItem";
                case "torteza.sysmessagingitems.taskitem":
                    return "TaskItem";
                default: return null;

            }
        }

        /// <summary>
        /// AppendRecurrenceProperties: This method will append the recurrence properties to messagestring
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="sb"></param>
        internal void AppendRecurrenceProperties(Recurrence rec, ref StringBuilder sb, Dictionary<string, PropertyDetails> dict_PropertyDetails)
        {
            Custom objCustomRecurrence = null;
            Daily objDailyRecurrence = null;
            Monthly objMonthlyRecurrence = null;
            Weekly objWeeklyRecurrence = null;
            Yearly objYearlyRecurrence = null;
            try
            {
                // Rows are written in this order: custom, daily, monthly, the move setting,
                // weekly, yearly. Each label comes from dict_PropertyDetails, so a missing key
                // throws KeyNotFoundException and the catch logs it. The rows after that point are
                // not written, while rows already appended stay in sb.
                if (rec != null)
                {
                    if (rec.CustomRecurrence != null)
                    {
                        objCustomRecurrence = rec.CustomRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["Duration"].DisplayName, objCustomRecurrence.Duration, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatEndDates"].DisplayName, objCustomRecurrence.RepeatEndDates, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatStartDates"].DisplayName, objCustomRecurrence.RepeatStartDates, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }
                    // The pattern checks are independent if blocks. An item with several patterns
                    // set writes rows for each, so labels such as Interval and RepeatDates can
                    // appear more than once.
                    if (rec.DailyRecurrence != null)
                    {
                        objDailyRecurrence = rec.DailyRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, objDailyRecurrence.Interval, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, objDailyRecurrence.NoEndDate, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, objDailyRecurrence.Occurrence, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, objDailyRecurrence.RepeatforUnit, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }
                    if (rec.MonthlyRecurrence != null)
                    {
                        objMonthlyRecurrence = rec.MonthlyRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["DayOfMonth"].DisplayName, objMonthlyRecurrence.DayOfMonth, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, objMonthlyRecurrence.Interval, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, objMonthlyRecurrence.NoEndDate, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, objMonthlyRecurrence.Occurrence, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RecSubType"].DisplayName, objMonthlyRecurrence.RecSubType.ToString(), ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, objMonthlyRecurrence.RepeatforUnit, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Week_Day"].DisplayName, objMonthlyRecurrence.Week_Day, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }
                    // The move setting is written whenever rec is not null, whether or not any
                    // recurrence pattern is set.
                    MoveRecurrence objMoveRecurrence = rec.MoveRecurrence;
                    AppendPropertyNameAndValue(dict_PropertyDetails["MoveRecurrence"].DisplayName, objMoveRecurrence.ToString(), ref sb);
                    if (rec.WeeklyRecurrence != null)
                    {
                        objWeeklyRecurrence = rec.WeeklyRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, objWeeklyRecurrence.Interval, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, objWeeklyRecurrence.NoEndDate, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, objWeeklyRecurrence.Occurrence, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, objWeeklyRecurrence.RepeatforUnit, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["WeekDays"].DisplayName, objWeeklyRecurrence.WeekDays, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }
                    if (rec.YearlyRecurrence != null)
                    {
                        objYearlyRecurrence = rec.YearlyRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["DayOfMonth"].DisplayName, objYearlyRecurrence.DayOfMonth, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, objYearlyRecurrence.Interval, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["MonthOfYearEnum"].DisplayName, objYearlyRecurrence.MonthOfYearEnum.ToString(), ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, objYearlyRecurrence.NoEndDate, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, objYearlyRecurrence.Occurrence, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RecSubType"].DisplayName, objYearlyRecurrence.RecSubType.ToString(), ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, objYearlyRecurrence.RepeatforUnit, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["WeekDaysEnum"].DisplayName, objYearlyRecurrence.WeekDaysEnum.ToString(), ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["WeekEnum"].DisplayName, objYearlyRecurrence.WeekEnum.ToString(), ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }

                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AppendRecurrenceProperties :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                rec = null;
                objCustomRecurrence = null;
                objDailyRecurrence = null;
                objMonthlyRecurrence = null;
                objWeeklyRecurrence = null;
                objYearlyRecurrence = null;
                dict_PropertyDetails = null;
            }

        }

        internal object GetFieldValue(object objectToCheck, string PropertyName)
        {
            object returnObject = null;
            try
            {
                // Looks up a public instance property by name through reflection, and an unknown
                // name gives null. A null object makes GetType throw; that is logged and also
                // gives null, as does a name that matches more than one property.
                Type objType = objectToCheck.GetType();
                if (objType.GetProperty(PropertyName) != null)
                {
                    returnObject = objType.GetProperty(PropertyName).GetValue(objectToCheck, null);
                }

            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetFieldValue :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace ::" + Exception.StackTrace);
            }
            return returnObject;
        }

        internal string GetPlainTextFromRtfScript(string RtfScript)
        {
            String PlainText = RtfScript;
            RichTextBox objRichTextBox = null;
            try
            {
                // The RichTextBox parses the RTF, and its Text property gives the plain text. When
                // the Rtf setter rejects the script, the original RTF string is returned
                // unchanged.
                objRichTextBox = new RichTextBox();
                objRichTextBox.Rtf = RtfScript;
                PlainText = objRichTextBox.Text;
                
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetPlainTextFromRtfScript :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace ::" + Exception.StackTrace);
            }
            finally
            {
                objRichTextBox = null;
            }
            return PlainText;
        }

        internal void AppendPropertyNameAndValue(string PropertyName, object objPropertyValue, ref StringBuilder objStringBuilder)
        {
            try
            {
                // A value whose text is empty writes nothing. A DateTime is first formatted by
                // GetDateTimeValue, so DateTime.MinValue becomes null and its row is dropped by
                // the second check.
                if (objPropertyValue!=null && !string.IsNullOrEmpty(Convert.ToString(objPropertyValue.ToString())))
                {
                    string Value = null;
                    // The check uses the runtime type name, so it matches any boxed DateTime,
                    // including a nullable DateTime that holds a value.
                    if (objPropertyValue!=null && objPropertyValue.GetType().Name.Equals("DateTime"))
                    {
                        objPropertyValue = GetDateTimeValue((DateTime)objPropertyValue);
                    }
                    if (objPropertyValue != null && !string.IsNullOrEmpty(Convert.ToString(objPropertyValue.ToString())))
                    {
                        Value = Convert.ToString(objPropertyValue.ToString());
                    }
                    if (!string.IsNullOrEmpty(Value))
                    {
                        objStringBuilder.Append("<tr>");
                        // Name and value are HTML-encoded before they go into one row of two
                        // cells, with the name in bold and not wrapped. A name such as Tom & Co is
                        // written as Tom &amp; Co.
                        Value = "<td nowrap><B>" + System.Net.WebUtility.HtmlEncode(PropertyName) + "</B></td><td>" + System.Net.WebUtility.HtmlEncode(Value) + "</td>";
                        objStringBuilder.Append(Value);
                        objStringBuilder.Append("</tr>");
                    }
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AppendPropertyNameAndValue :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);

            }
            finally
            {
                PropertyName = null;
                objPropertyValue = null;
            }
        }

        internal void AddHtmlFooterDetails(ref StringBuilder sb)
        {
            try
            {
                // Closes a table and the document. The header writes no opening table, so the
                // caller has to open the table and write its rows between the two calls.
                sb.Append("</table>");
                sb.Append("</html>");
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AddHtmlFooterDetails :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
        }

        internal void AddHtmlHeaderDetails(string CSSFilePath, ref StringBuilder sb)
        {
            try
            {
                sb.Append("<html>");
                sb.Append("<head>");
                // The stylesheet link is added only when the CSS file exists at the given path.
                // The path goes into the href as it is.
                if (!string.IsNullOrEmpty(CSSFilePath) && File.Exists(CSSFilePath))
                {
                    sb.Append("<link rel='stylesheet' type='text/css' href='" + CSSFilePath + "'>");
                }
                sb.Append("</head>");
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AddHtmlHeaderDetails :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
        }

        /// <summary>
        /// GetRecurrenceTypeString: This method is use to get the recurrence as string
        /// </summary>
        /// <param name="RecurrenceType"></param>
        /// <returns></returns>
        internal string GetRecurrenceTypeString(int RecurrenceType)
        {
            try
            {
                // 0 to 4 map to Daily, Weekly, Monthly, Yearly and Custom. Any other number falls
                // through to the final null.
                switch (RecurrenceType.ToString())
                {
                    case "0":
                        return "Daily";
                    case "1":
                        return "Weekly";
                    case "2":
                        return "Monthly";
                    case "3":
                        return "Yearly";
                    case "4":
                        return "Custom";
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetRecurrenceTypeString :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// DeleteFile: This function will be use to delete file from a location.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        internal bool DeleteFile(string FilePath)
        {
            bool Deleted = false;
            try
            {
                // True means no file is left at the path, so an empty path and a missing file also
                // count as deleted. Only a delete that throws returns false.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    if (File.Exists(FilePath))
                    {
                        File.Delete(FilePath);
                        Deleted = true;
                    }
                    else
                    {
                        Deleted = true;
                    }
                }
                else
                {
                    Deleted = true;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->DeleteFile :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace ::" + Exception.StackTrace);
            }
            finally
            {
                FilePath = null;
            }
            return Deleted;
        }

        /// <summary>
        /// IsLongFilePath: This method will be provide to tell whether the path is greater than maximum allowed path.
        /// </summary>
        /// <param name="p_DestinationFilePath"></param>
        /// <returns></returns>
        internal bool IsLongFilePath(string DestinationFilePath)
        {
            bool IsLongFilePath = false;
            try
            {
                // Only a path strictly longer than MessageClass.LongFilePathLimit counts as long.
                // A path exactly at the limit, or a null or empty path, does not.
                if (!string.IsNullOrEmpty(DestinationFilePath) && DestinationFilePath.Length > MessageClass.LongFilePathLimit)
                {
                    IsLongFilePath = true;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->IsLongFilePath :: ",Exception);
            }
            finally
            {
                DestinationFilePath=null;
            }
            return IsLongFilePath;
        }

        /// <summary>
        /// ConvertRtfToHtml: This method is use to convert an RTF script to HTML.
        /// It will use third party component for conversion.
        /// </summary>
        /// <param name="RtfScript"></param>
        /// <returns></returns>
        internal string ConvertRtfToHtml(string RtfScript)
        {
            IRtfDocument objDocument = null;
            RtfHtmlConvertSettings objSettings = null;
            RtfHtmlConverter objConverter = null;
            String sHtmlContent = null;
            try
            {
                // NUL characters are removed before parsing. The All scope makes the converter
                // emit a whole HTML document rather than only body content. Any failure while
                // building or converting is logged, and null is returned.
                if(!string.IsNullOrEmpty(RtfScript))
                {
                    RtfScript=RtfScript.Replace("\0","");
                    
                }
                objDocument = RtfInterpreterTool.BuildDoc(RtfScript);
                objSettings = new RtfHtmlConvertSettings();
                objSettings.ConvertScope = RtfHtmlConvertScope.All;
                objConverter = new RtfHtmlConverter(objDocument, objSettings);

                sHtmlContent = objConverter.Convert();

            }
            catch (Exception Exception)
            {
               MessageClass.ObjLogger.Error("Methods->ConvertRtfToHtml :: ", Exception);
               MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                objDocument = null;
                objSettings = null;
                objConverter = null;
                RtfScript = null;
            }
            return sHtmlContent;

        }

        /// <summary>
        /// GetNewFileName: This method is used to create new file name if file exixt with already same name.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private String GetNewFileName(String FilePath)
        {
            int count = 0;
            String strFilePath = null;
            String strNewFileName = null;
            String strFileExt = null;
            String NewFileName = null;
            try
            {
                // Returns only the file name with its extension, not the folder: the first free
                // one of name, name(1), name(2) and so on. For C:\out\a.msg, with a.msg and
                // a(1).msg present, the result is a(2).msg. A path without a backslash makes
                // Substring throw; the exception is logged and null is returned.
                strFilePath = FilePath.Substring(0, FilePath.LastIndexOf('\\')).TrimEnd(new Char[] { '\\' });
                strNewFileName = Path.GetFileNameWithoutExtension(FilePath);
                strFileExt = Path.GetExtension(FilePath);
                if (!string.IsNullOrEmpty(strFileExt) && !strFileExt.Contains("."))
                {
                    strFileExt = "." + strFileExt;
                }
                NewFileName = strNewFileName;
                // The free name is checked only against files present at this moment, and nothing
                // is reserved. GetTargetFilePath therefore holds m_Lock around this call.
                while (File.Exists(strFilePath.TrimEnd(new Char[] { '\\' }) + "\\" + NewFileName + strFileExt))
                {
                    count++;
                    NewFileName = strNewFileName + "(" + count + ")";
                }
                strNewFileName = NewFileName + strFileExt;
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetNewFileName :: ",Exception);
                MessageClass.ObjLogger.Error("StackTrace :: ",Exception);
            }
            return strNewFileName;
           
        }

        /// <summary>
        /// GetShortFilePathIfExceedsLongPath: keeps the path when it is short enough. A long path
        /// first gets a shorter file name in its own folder; when that is still too long, or when
        /// SaveFileDirectlyInShortFolderPath is set, the file goes to the issue-file folder under
        /// ShortFolderPath. FileNameChanged tells whether the returned path differs.
        /// </summary>
        internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath, bool SaveFileDirectlyInShortFolderPath, out bool FileNameChanged)
        {
            string strFilePath = DestinationFilePath;
            FileNameChanged = false;
            try
            {
                // A null or empty path comes back as it is, with FileNameChanged false. A path
                // without a backslash makes Substring throw; the exception is logged and the
                // original path is returned.
                if (string.IsNullOrEmpty(DestinationFilePath))
                {
                    return DestinationFilePath;
                }
                string strFolder = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                string strFileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                // The extension is the part from the last dot of the file name, so
                // report.final.msg splits into report.final and .msg.
                string strExtension = Path.GetExtension(strFileName);
                string strNameWithoutExtension = strFileName.Substring(0, strFileName.Length - strExtension.Length);
                // SaveFileDirectlyInShortFolderPath sends the file to the issue folder even when
                // the path is short. Otherwise, a path within the limit is kept unchanged.
                if (SaveFileDirectlyInShortFolderPath)
                {
                    strFilePath = GetPathInIssueFolder(ShortFolderPath, strFolder, strNameWithoutExtension, strExtension);
                }
                else if (IsLongFilePath(DestinationFilePath))
                {
                    // The first step keeps the folder and cuts the name. When the cut path is
                    // still over the limit and a short folder is given, the file moves to the
                    // issue folder instead. Without a short folder, the cut path is returned even
                    // if it is still long.
                    strFilePath = GetShortFilePath(strFolder, strNameWithoutExtension, strExtension);
                    if (IsLongFilePath(strFilePath) && !string.IsNullOrEmpty(ShortFolderPath))
                    {
                        strFilePath = GetPathInIssueFolder(ShortFolderPath, strFolder, strNameWithoutExtension, strExtension);
                    }
                }
                // The comparison is ordinal, so any difference, such as a cut name or an
                // issue-folder path, counts as changed.
                FileNameChanged = !string.Equals(strFilePath, DestinationFilePath, StringComparison.Ordinal);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetShortFilePathIfExceedsLongPath :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            return strFilePath;
        }

        /// <summary>
        /// The file in the issue-file folder under ShortFolderPath (or in its own folder when no
        /// short folder is given), under a name no file has yet, cut to fit the path limit.
        /// </summary>
        private string GetPathInIssueFolder(string ShortFolderPath, string OwnFolder, string FileNameWithoutExtension, string Extension)
        {
            // Without a ShortFolderPath, the file stays in its own folder but still gets a free
            // numbered name and the cut.
            string strFolder = OwnFolder;
            if (!string.IsNullOrEmpty(ShortFolderPath))
            {
                // The issue folder is MessageClass.IssueFileFolderName directly under
                // ShortFolderPath, and it is created when missing.
                strFolder = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                if (!Directory.Exists(strFolder))
                {
                    Directory.CreateDirectory(strFolder);
                }
            }
            // MessageClass.IssueFilePath is shared static state. It records the numbered path
            // before the cut, and each call overwrites it.
            MessageClass.IssueFilePath = strFolder + "\\" + GetNewFileName(strFolder + "\\" + FileNameWithoutExtension + Extension);
            string strNewName = Path.GetFileNameWithoutExtension(MessageClass.IssueFilePath.Substring(MessageClass.IssueFilePath.LastIndexOf('\\') + 1));
            // The numbered name is then cut with GetShortFilePath inside the chosen folder.
            return GetShortFilePath(strFolder, strNewName, Extension);
        }

        /// <summary>
        /// Cuts the file name one character at a time until the path without its extension is at
        /// most 241 characters; the name keeps at least one character.
        /// </summary>
        private string GetShortFilePath(string FolderPath, string FileNameWithoutExtension, string Extension)
        {
            // Example: a 230-character folder and a 20-character name give 251 characters before
            // the extension. When that path plus the extension is over the limit, the loop drops
            // one character at a time and stops at 241 characters, leaving a 10-character name. A
            // folder of 240 or more characters ends with a one-character name and stays over 241.
            string strPath = FolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension;
            int intLength = FileNameWithoutExtension.Length;
            // The cut starts only when the full path with its extension exceeds
            // MessageClass.LongFilePathLimit. It then aims at 241 characters without the
            // extension, a fixed figure separate from that limit.
            if ((strPath + Extension).Length > MessageClass.LongFilePathLimit)
            {
                while (strPath.Length > 241 && intLength > 1)
                {
                    intLength--;
                    // Each pass rebuilds the path from the folder and a one-character-shorter
                    // prefix of the original name, so characters are lost from the end of the
                    // name.
                    strPath = FolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension.Substring(0, intLength);
                }
            }
            return strPath + Extension;
        }

        /// <summary>
        /// CreateTemporaryEmlFileWithHtmlBody: writes TemporaryEmlStorageFolderPath\FileName.eml with
        /// the HTML page as body and the item's attachments (embedded mails as .eml). With
        /// SkipUnreadableAttachments false an attachment that cannot be read stops the call with an
        /// exception; with true it is logged and left out.
        /// </summary>
        internal string CreateTemporaryEmlFileWithHtmlBody(string HtmlString, ArrayList Attachments, string TempStorageFolderPath, string TemporaryEmlStorageFolderPath, string FileNameWithoutExtension, out bool FileCreated, bool SkipUnreadableAttachments = true)
        {
            string TempEmlFilePath = null;
            FileCreated = false;
            // Attachments are gathered before the message is made. With SkipUnreadableAttachments
            // false, a failing attachment throws out of the method before any file is written, and
            // FileCreated stays false.
            BodyBuilder objBody = new BodyBuilder();
            objBody.HtmlBody = HtmlString;
            if (Attachments != null)
            {
                foreach (object objItem in Attachments)
                {
                    // Entries that are not Attachment objects are ignored.
                    Attachment objAttachment = objItem as Attachment;
                    if (objAttachment == null)
                    {
                        continue;
                    }
                    try
                    {
                        // GetAttachmentBytes catches and logs its own failures. An exception
                        // reaching this catch comes from naming or adding the attachment, for
                        // example a null file name or null data.
                        byte[] Bytes = GetAttachmentBytes(objAttachment, TempStorageFolderPath);
                        string strName = objAttachment.FileName;
                        // An embedded mail without an extension is given the name .eml. MimeKit
                        // derives the attachment's content type from the file name, so the type
                        // marks the attachment as a mail.
                        if (objAttachment.IsEmbeded && string.IsNullOrEmpty(Path.GetExtension(strName)))
                        {
                            strName = strName + ".eml";
                        }
                        objBody.Attachments.Add(strName, Bytes);
                    }
                    catch (Exception Exception)
                    {
                        if (!SkipUnreadableAttachments)
                        {
                            throw;
                        }
                        MessageClass.ObjLogger.Error("Methods->CreateTemporaryEmlFileWithHtmlBody :: while adding attachment", Exception);
                    }
                }
            }
            try
            {
                // The message carries only the file name as subject and the current time as date;
                // no sender or recipients are set. A failure here, such as a null folder path, is
                // logged and returns null with FileCreated false.
                MimeMessage objMessage = new MimeMessage();
                objMessage.Subject = FileNameWithoutExtension;
                objMessage.Date = DateTimeOffset.Now;
                objMessage.Body = objBody.ToMessageBody();
                // The EML path joins the temporary folder, trimmed of trailing backslashes, with
                // the given name plus .eml.
                TempEmlFilePath = TemporaryEmlStorageFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + FileNameWithoutExtension + ".eml";
                objMessage.WriteTo(TempEmlFilePath);
                FileCreated = true;
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->CreateTemporaryEmlFileWithHtmlBody :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
                TempEmlFilePath = null;
            }
            return TempEmlFilePath;
        }

        /// <summary>
        /// CheckEmbededAttachment: reads the EML and checks where its attachments would be saved
        /// beside DestinationPath (a file path or a folder; null skips the check). ExceedsLimit is
        /// set when one of those paths is longer than the path limit, and the caller then writes
        /// nothing. Returns true only when the check has written the item itself, which it never
        /// does here: false tells the caller to convert.
        /// </summary>
        internal bool CheckEmbededAttachment(string EmlFilePath, string TempStorageFolderPath, string DestinationPath, ref bool ExceedsLimit)
        {
            // ExceedsLimit is reset before any check, so a value left over from an earlier call is
            // never kept.
            ExceedsLimit = false;
            try
            {
                // Nothing is checked when there is no destination or the EML file is missing.
                if (string.IsNullOrEmpty(DestinationPath) || !File.Exists(EmlFilePath))
                {
                    return false;
                }
                string strFolder = DestinationPath;
                // A destination with an extension is taken as a file, and its attachments are
                // checked in a folder of the same name. C:\out\mail.msg gives C:\out\mail, so an
                // attachment a.pdf is measured as C:\out\mail\a.pdf.
                if (!string.IsNullOrEmpty(Path.GetExtension(DestinationPath)))
                {
                    strFolder = DestinationPath.Substring(0, DestinationPath.Length - Path.GetExtension(DestinationPath).Length);
                }
                // MimeMessage.Load parses the whole file. A parse failure lands in the catch and
                // leaves ExceedsLimit as set so far.
                MimeMessage objMessage = MimeMessage.Load(EmlFilePath);
                foreach (MimeEntity objEntity in objMessage.Attachments)
                {
                    // The name comes from the Content-Disposition file name, with the Content-Type
                    // name as fallback. Attachments with neither are not checked. The loop does
                    // not stop at the first hit, so every long attachment is logged.
                    string strName = objEntity.ContentDisposition?.FileName ?? objEntity.ContentType.Name;
                    if (!string.IsNullOrEmpty(strName) && IsLongFilePath(strFolder.TrimEnd('\\') + "\\" + strName))
                    {
                        MessageClass.ObjLogger.Error("Methods->CheckEmbededAttachment :: " + MessageClass.ErrMsg_FilePath_Is_Long + " Attachment: " + strName);
                        ExceedsLimit = true;
                    }
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->CheckEmbededAttachment :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// ConvertEmlToMSG: writes the EML as an Outlook message (MsgKit). A demo version puts the
        /// demo text before the body.
        /// </summary>
        internal bool ConvertEmlToMSG(string EmlFilePath, string MsgFilePath)
        {
            bool blResult = false;
            try
            {
                // A missing source is logged and false is returned before the target file is
                // opened, so no empty .msg is left behind.
                if (!File.Exists(EmlFilePath))
                {
                    MessageClass.ObjLogger.Error("Methods->ConvertEmlToMSG :: " + MessageClass.ErrMsg_SourceFileDoesNotExists + " at location: " + EmlFilePath);
                    return false;
                }
                // The lock covers opening, converting and closing, so two calls on this instance
                // never write MsgKit output at the same time.
                lock (m_Lock)
                {
                    // FileMode.Create replaces any existing file at the target path. Both streams
                    // are closed by the using blocks before the result is checked or the target is
                    // deleted in the catch.
                    using (Stream objEml = GetEmlStream(EmlFilePath))
                    using (FileStream objMsg = new FileStream(MsgFilePath, FileMode.Create, FileAccess.ReadWrite))
                    {
                        MsgKit.Converter.ConvertEmlToMsg(objEml, objMsg);
                    }
                }
                // Success is judged by the target file existing after the write.
                blResult = File.Exists(MsgFilePath);
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->ConvertEmlToMSG :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
                // A partly written target is removed. DeleteFile treats a missing file as already
                // deleted.
                DeleteFile(MsgFilePath);
            }
            return blResult;
        }

        private Stream GetEmlStream(string EmlFilePath)
        {
            // The full version hands MsgKit the EML file stream as it is.
            if (!MessageClass.IsDemoVersion)
            {
                return File.OpenRead(EmlFilePath);
            }
            MimeMessage objMessage = MimeMessage.Load(EmlFilePath);
            // In the demo version, MessageClass.DEMO_HTML_TEXT is put in front of each text body
            // part that is not an attachment. HTML parts get a line break element between the demo
            // text and the body; plain text parts get CRLF.
            foreach (TextPart objPart in objMessage.BodyParts.OfType<TextPart>())
            {
                if (objPart.IsAttachment)
                {
                    continue;
                }
                objPart.Text = objPart.IsHtml ? MessageClass.DEMO_HTML_TEXT + "<br>" + objPart.Text : MessageClass.DEMO_HTML_TEXT + "\r\n" + objPart.Text;
            }
            MemoryStream objStream = new MemoryStream();
            objMessage.WriteTo(objStream);
            // The rewritten message is held in memory and rewound to the start, so MsgKit reads it
            // from its first byte. The caller's using block disposes it.
            objStream.Position = 0;
            return objStream;
        }

        /// <summary>
        /// ConvertMailToMSG: writes the temporary EML of a non-mail item as DestinationFolderPath\
        /// DestinationFileNameWithoutExtension.msg (shortened when too long, numbered when taken).
        /// </summary>
        internal bool ConvertMailToMSG(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, string EmlFilePath)
        {
            bool blResult = false;
            SavedFilePath = null;
            try
            {
                // The target path is chosen first, so a taken name gets a number before
                // conversion. SavedFilePath stays null unless the .msg exists afterwards.
                string strTargetFilePath = GetTargetFilePath(ObjParams);
                blResult = ConvertEmlToMSG(EmlFilePath, strTargetFilePath);
                if (blResult)
                {
                    SavedFilePath = strTargetFilePath;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->ConvertMailToMSG :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            return blResult;
        }

        /// <summary>
        /// ConvertContactToMSG: writes the contact as an Outlook contact (IPM.Contact) with its
        /// names, e-mail address and importance, the temporary EML's page as body and its attachments.
        /// </summary>
        internal bool ConvertContactToMSG(TORTEZA.Writer.CreateParams ObjParams, out string SavedFilePath, string EmlFilePath)
        {
            bool blResult = false;
            SavedFilePath = null;
            try
            {
                // The cast throws when the item is not a ContactItem. Like any other failure here,
                // that is logged and false is returned.
                ContactItem objContactItem = (ContactItem)ObjParams.objGenericMsgItem;
                MimeMessage objMessage = MimeMessage.Load(EmlFilePath);
                string strTargetFilePath = GetTargetFilePath(ObjParams);
                // The display name falls back from FullName to FileAs to an empty string. It
                // labels both the sender and the e-mail address.
                string strDisplayName = objContactItem.FullName ?? objContactItem.FileAs ?? "";
                // The contact is created with the display name as its subject and with both
                // further flags off.
                using (MsgKit.Contact objContact = new MsgKit.Contact(new MsgKit.Sender(objContactItem.Email1Address ?? "", strDisplayName), strDisplayName, false, false))
                {
                    // Name parts, suffix, title and file-as text are copied straight across, and
                    // null values are passed on as they are.
                    objContact.GivenName = objContactItem.FirstName;
                    objContact.MiddleName = objContactItem.MiddleName;
                    objContact.SurName = objContactItem.LastName;
                    objContact.Generation = objContactItem.Suffix;
                    objContact.Title = objContactItem.Title;
                    objContact.FileUnder = objContactItem.FileAs;
                    // The e-mail address entry is added only when an address exists.
                    if (!string.IsNullOrEmpty(objContactItem.Email1Address))
                    {
                        objContact.Email1 = new MsgKit.Address(objContactItem.Email1Address, strDisplayName, MsgKit.Enums.AddressType.Smtp);
                    }
                    // Importance is clamped to 0 through 2 before the cast, so 5 becomes 2 and -1
                    // becomes 0.
                    objContact.Importance = (MsgKit.Enums.MessageImportance)Math.Max(0, Math.Min(2, objContactItem.Importance));
                    // Both the HTML and plain text bodies of the temporary EML are copied. Either
                    // one is null when the EML lacks that form.
                    objContact.BodyHtml = objMessage.HtmlBody;
                    objContact.BodyText = objMessage.TextBody;
                    // Only MimePart attachments are copied. An attached mail stored as
                    // message/rfc822 is a MessagePart rather than a MimePart, so it is left out.
                    // Each part is decoded from its transfer encoding into a memory stream that is
                    // then rewound.
                    foreach (MimePart objPart in objMessage.Attachments.OfType<MimePart>())
                    {
                        MemoryStream objStream = new MemoryStream();
                        objPart.Content.DecodeTo(objStream);
                        objStream.Position = 0;
                        // -1 is passed as the rendering position, and the attachment is added as a
                        // non-inline file with no content id.
                        objContact.Attachments.Add(objStream, objPart.FileName, -1, false, null);
                    }
                    lock (m_Lock)
                    {
                        // Saving holds m_Lock, the same lock ConvertEmlToMSG uses, so contact
                        // writes and message writes on this instance do not overlap.
                        objContact.Save(strTargetFilePath);
                    }
                }
                blResult = File.Exists(strTargetFilePath);
                if (blResult)
                {
                    SavedFilePath = strTargetFilePath;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->ConvertContactToMSG :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            return blResult;
        }

        private string GetTargetFilePath(TORTEZA.Writer.CreateParams ObjParams)
        {
            bool blFileNameChanged;
            // Example: folder C:\out and name Re: Plan give C:\out\Re_ Plan followed by
            // MessageClass.FileExtension. The path is then shortened when needed, but it is never
            // forced into the issue folder.
            string strTargetFilePath = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension) + MessageClass.FileExtension;
            strTargetFilePath = GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, strTargetFilePath, false, out blFileNameChanged);
            // The free name is picked under m_Lock and joined back to the chosen folder. The file
            // itself is written later by the caller.
            lock (m_Lock)
            {
                return strTargetFilePath.Substring(0, strTargetFilePath.LastIndexOf('\\')) + "\\" + GetNewFileName(strTargetFilePath);
            }
        }

        #endregion
    }
}
