/*
 * Renders messaging items such as contacts, appointments, recurrences and custom properties as
 * HTML fragments, and converts mail files to TIFF through the MailConverter component. Callers
 * build a page in a StringBuilder passed by reference. AddHtmlHeaderDetails opens the document.
 * AppendPropertyNameAndValue, directly or through AppendCustomProperties and
 * AppendRecurrenceProperties, adds HTML-encoded table rows, and AddHtmlFooterDetails closes the
 * document. Row labels come from an encrypted XML file that GetPropertyDetailsFromXMLFile loads
 * into a name-keyed dictionary. Path helpers replace invalid characters, move over-long paths into
 * an issue folder and pick unused file or folder names by appending counters; convertToTiff holds
 * an instance lock while it picks a name and converts. Most methods log exceptions through
 * MessageClass.ObjLogger and return a fallback value instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Itenso.Rtf;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Support;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using TORTEZA.MailExaminerCommon;
using MailConverter;

namespace TIFFWriter
{
    /// <summary>
    /// Methods : This class will provide methods required to generating HTML for generic messages.
    /// </summary>
    public class Methods
    {

        #region Constants
        private const string CLASS_NAME = "Methods";
        #endregion

        #region Private Variables
        private object m_Lock = new object();
        public AutoResetEvent m_objAutoReset;
        #endregion

        #region Events
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;
        #endregion

        #region Public Variables
	
        /// <summary>
        /// Locked by convertToTiff around choosing a free output name and running the conversion.
        /// It is an instance field, so calls on the same Methods instance are serialized with each
        /// other, while separate instances do not block one another.
        /// </summary>
        public object m_objLock = new object();
        #endregion
	
        #region Private Variables

        private bool Registered;
        
        /// <summary>
        /// Converter instance created and registered in the constructor; it stays null if creating
        /// it throws.
        /// </summary>
        private MailConverter.MailConverterX objMailConvert;
	
        #endregion
	
        #region Constructor

        public Methods()
        {
            // Configures log4net from the application configuration, then creates the converter
            // and passes MessageClass.RegName and MessageClass.RegKey to Register. A failure in
            // any step is logged and swallowed, so the object is still constructed when the
            // converter could not be created or registered.
            try
            {
                log4net.Config.XmlConfigurator.Configure();
                this.objMailConvert = new MailConverter.MailConverterXClass();
                objMailConvert.Register(MessageClass.RegName, MessageClass.RegKey);
               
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
        /// GetContactFileName: This method will return the File name for contact.
        /// </summary>
        /// <param name="contactObj"></param>
        /// <returns></returns>
        internal string GetContactFileName(ContactItem contactObj)
        {
            // Returns FullName when it is set. Otherwise it joins Title, FirstName, MiddleName,
            // LastName and Suffix, skipping empty parts. Example: Title "Dr", FirstName "Jane",
            // LastName "Roe" gives "Dr Jane Roe". Without a Title the result starts with a space
            // (" Jane Roe"), because each part after Title is prefixed with one. If every part is
            // empty the result is an empty string, not null. A null contactObj throws on the first
            // property read, and the catch returns null.
            string FileName = null;
            try
            {

                if (string.IsNullOrEmpty(contactObj.FullName))
                {
                    string fileName = "";
                    if (!string.IsNullOrEmpty(contactObj.Title))
                    {
                        fileName += contactObj.Title;
                    }
                    if (!string.IsNullOrEmpty(contactObj.FirstName))
                    {
                        fileName = fileName + " " + contactObj.FirstName;
                    }
                    if (!string.IsNullOrEmpty(contactObj.MiddleName))
                    {
                        fileName = fileName + " " + contactObj.MiddleName;
                    }
                    if (!string.IsNullOrEmpty(contactObj.LastName))
                    {
                        fileName = fileName + " " + contactObj.LastName;
                    }
                    if (!string.IsNullOrEmpty(contactObj.Suffix))
                    {
                        fileName = fileName + " " + contactObj.Suffix;

                    }
                    FileName = fileName;
                }
                else
                {
                    FileName = contactObj.FullName;
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetContactFileName :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace ::" + Exception.StackTrace);
            }
            finally
            {
                contactObj = null;
            }
            return FileName;
        }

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
            // The checks do not stop at the first failure, so one call logs every missing input
            // rather than only the first. The result is false if any of the four inputs is null or
            // empty.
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
            // Same checks as the four-argument overload without the TempStoragePath check. All
            // three checks run and each failure is logged separately.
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

        internal string GetTextFromHTMLScript(string source)
        {
            // Turns HTML into plain text with a fixed sequence of regex passes: flatten
            // whitespace, drop head, script and style blocks, map layout tags to tabs and carriage
            // returns, strip remaining tags, decode a few entities, then shorten runs of breaks
            // and tabs. The order matters: tags are removed before entities are decoded, and
            // output line breaks are "\r", not "\n". A null source throws on the first Replace and
            // the catch returns that null; any other failure returns the input unchanged.
            try
            {
                string result;

                // Remove new lines since they are not visible in HTML
                result = source.Replace("\r", " ");
                // Newlines become spaces first. This also lets the later ".*?" block patterns span
                // what were separate lines, because "." without RegexOptions.Singleline does not
                // match "\n".
                result = result.Replace("\n", " ");

                // Remove tab spaces
                result = result.Replace("\t", string.Empty);

                // Remove multiple white spaces from HTML
                result = Regex.Replace(result, "( )+", " ");

                // Remove HEAD tag
                result = Regex.Replace(result, "<( )*head([^>])*>", "<head>", RegexOptions.IgnoreCase);
                // The opening head tag, with any attributes, was just rewritten to a bare
                // "<head>". This does the same for closing tags written with stray spaces, such as
                // "< / head >", so the block pattern below sees exact "<head>" and "</head>"
                // markers.
                result = Regex.Replace(result, @"(<( )*(/)( )*head( )*>)", "</head>", RegexOptions.IgnoreCase);
                // ".*?" is lazy, so each "<head>" block is removed only up to its own "</head>",
                // keeping any text between separate blocks. The same applies to script and
                // style below.
                result = Regex.Replace(result, "(<head>).*?(</head>)", string.Empty, RegexOptions.IgnoreCase);

                // remove all scripts (prepare first by clearing attributes)
                result = Regex.Replace(result, "<( )*script([^>])*>", "<script>", RegexOptions.IgnoreCase);
                // Same normalization as for head. After the two rewrites every script block is
                // delimited by a literal "<script>" and "</script>", and the next pattern removes
                // them together with the code between them.
                result = Regex.Replace(result, @"(<( )*(/)( )*script( )*>)", "</script>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(<script>).*?(</script>)", string.Empty, RegexOptions.IgnoreCase);

                // remove all styles (prepare first by clearing attributes)
                result = Regex.Replace(result, "<( )*style([^>])*>", "<style>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*style( )*>)", "</style>", RegexOptions.IgnoreCase);
                // Style blocks are removed the same way. Because they go before the generic tag
                // strip, CSS text does not survive into the output as loose words.
                result = Regex.Replace(result, "(<style>).*?(</style>)", string.Empty, RegexOptions.IgnoreCase);

                // insert tabs in spaces of <td> tags
                result = Regex.Replace(result, "<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);

                // insert line breaks in places of <BR> and <LI> tags
                result = Regex.Replace(result, "<( )*br( )*>", "\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "<( )*li( )*>", "\r", RegexOptions.IgnoreCase);

                // insert line paragraphs (double line breaks) in place
                // if <P>, <DIV> and <TR> tags
                result = Regex.Replace(result, "<( )*div([^>])*>", "\r\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "<( )*tr([^>])*>", "\r\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "<( )*p([^>])*>", "\r\r", RegexOptions.IgnoreCase);

                // Remove remaining tags like <a>, links, images,
                // comments etc - anything thats enclosed inside < >
                result = Regex.Replace(result, "<[^>]*>", string.Empty, RegexOptions.IgnoreCase);

                // replace special characters:
                result = Regex.Replace(result, " ", " ", RegexOptions.IgnoreCase);

                // Only the named entities listed here are decoded. The catch-all after them
                // deletes any other "&...;" sequence of two to six characters between the
                // ampersand and the semicolon. For example, "&euro;" and "&#233;" both disappear.
                result = Regex.Replace(result, "&bull;", " * ", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "&lsaquo;", "<", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "&rsaquo;", ">", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "&trade;", "(tm)", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "&frasl;", "/", RegexOptions.IgnoreCase);
                // "&lt;" and "&gt;" are decoded only after all tags are removed. Decoded angle
                // brackets are therefore never mistaken for markup.
                result = Regex.Replace(result, "&lt;", "<", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "&gt;", ">", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "&copy;", "(c)", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "&reg;", "(r)", RegexOptions.IgnoreCase);
                // Remove all others.
                result = Regex.Replace(result, @"&(.{2,6});", string.Empty, RegexOptions.IgnoreCase);
                result = result.Replace("\n", "\r"); 

                // Remove extra line breaks and tabs:
                // Prepare first to remove any whitespaces inbetween
                // the escaped characters and remove redundant tabs inbetween linebreaks
                result = Regex.Replace(result, "(\r)( )+(\r)", "\r\r", RegexOptions.IgnoreCase);
                // These passes delete spaces between "\r" and "\t" characters, so sequences such
                // as "\r \r" become "\r\r" before the run-shortening loop below sees them.
                result = Regex.Replace(result, "(\t)( )+(\t)", "\t\t", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\t)( )+(\r)", "\t\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\r)( )+(\t)", "\r\t", RegexOptions.IgnoreCase);
                // A line holding only tabs between two breaks is emptied ("\r\t\t\r" becomes
                // "\r\r"). The next pass reduces tabs at the start of a line to one ("\r\t\t\tX"
                // becomes "\r\tX").
                result = Regex.Replace(result, "(\r)(\t)+(\r)", "\r\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\r)(\t)+", "\r\t", RegexOptions.IgnoreCase);

                // Remove over 2 breaks with 2 and over 4 tabs with 4. 
                string breaks = "\r\r\r";
                // The search strings start at three breaks and five tabs and grow by one each
                // pass. Each pass replaces every non-overlapping occurrence of the current search
                // string: runs of breaks with two "\r" and runs of tabs with four "\t". Example:
                // "X\r\r\rY" becomes "X\r\rY" on the first pass.
                string tabs = "\t\t\t\t\t";
                // result.Length is read again on each pass, so the number of passes follows the
                // text's current length, which shrinks as replacements take effect.
                for (int index = 0; index < result.Length; index++)
                {
                    result = result.Replace(breaks, "\r\r");
                    result = result.Replace(tabs, "\t\t\t\t");
                    breaks += "\r";
                    tabs += "\t";
                }
                return result;
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetTextFromHTMLScript :: " + Exception.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
                return source;
            }
        }

        /// <summary>
        /// RemoveInvalidCharsFromFileName: This method will be use to remove invalid chars from file name.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        internal string RemoveInvalidCharsFromFileName(string filename)
        {
            // Replaces every character from Path.GetInvalidFileNameChars with '_'. That set
            // includes both slash characters, so a full path passed here would have its separators
            // replaced too. Example: "a:b?.txt" becomes "a_b_.txt". A null input throws on the
            // first Replace, and the catch returns null.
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
            // Maps each AppoinmentType member handled below to its display text; any other value
            // leaves the result null.
            string AppointmentString = null;
            try
            {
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
            // Joins attachment file names with ", ", skipping null entries and empty names. Every
            // name is prefixed with the separator, so the joined text starts with ", ". Trim and
            // then Trim(',') remove the leading comma but keep the space after it. Example:
            // "a.txt" and "b.pdf" give " a.txt, b.pdf". A null or empty list, or no usable names,
            // yields null.
            string result = null;
            try
            {
                if (Attachments != null && Attachments.Count > 0)
                {
                    // foreach casts each element to Attachment. An element of another type throws
                    // InvalidCastException, which ends the loop and skips the trimming below.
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

        internal string CreateTemporaryEmlFileWithHtmlBody(string HtmlString, ArrayList Attachments, string TempStorageFolderPath, string TemporaryEmlStorageFolderPath, string FileNameWithoutExtension, out bool FileCreated)
        {
            // Builds an email whose body is the given HTML, adds attachment data through
            // AddAttachments, and saves it as FileNameWithoutExtension plus ".eml" inside
            // TemporaryEmlStorageFolderPath. Trailing backslashes on the folder are trimmed so
            // exactly one separator is used. Example: folder "C:\tmp\" and name "msg" give
            // "C:\tmp\msg.eml".
            string TempEmlFilePath = null;
            Chilkat.Email objEmailHelper = null;
            FileCreated = false;
            try
            {
                objEmailHelper = new Chilkat.Email();
                objEmailHelper.Body = HtmlString;
                // AddAttachments logs each failing attachment and goes on, so the EML is still
                // written without the attachments that failed.
                AddAttachments(ref objEmailHelper, Attachments, TempStorageFolderPath);
                TempEmlFilePath = TemporaryEmlStorageFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + FileNameWithoutExtension + ".eml";
                objEmailHelper.SaveEml(TempEmlFilePath);
                // FileCreated is set only after SaveEml returns without throwing. If SaveEml
                // throws, the path computed above is still returned, so callers must test
                // FileCreated rather than the returned path.
                FileCreated = true;
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->CreateTemporaryEmlFileWithHtmlBody :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                if (objEmailHelper != null)
                {
                    objEmailHelper = null;
                }
                HtmlString = null;
                TemporaryEmlStorageFolderPath = null;
                FileNameWithoutExtension = null;
                Attachments = null;
            }
            return TempEmlFilePath;

        }

        internal string GetDateTimeValue(DateTime objDateTime)
        {
            // DateTime.MinValue is treated as "no date" and yields null, which makes
            // AppendPropertyNameAndValue skip the row. Any other value is formatted by
            // Convert.ToString, which uses the current thread culture.
            string DateTimeValue = null;
            try
            {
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
            // Maps each property name to its display settings, read from an XML file that
            // FileProtection.DecryptXMLFile turns into text. The dictionary is never null. A
            // missing file, empty decrypted text or a load failure returns it empty, and a failure
            // partway through keeps the entries already added.
            Dictionary<string, PropertyDetails> dict_PropertyDetails = new Dictionary<string, PropertyDetails>();
            // Shared across loop iterations, but bool.TryParse overwrites it every time. An
            // unparsable ShowInPDF value such as "yes" sets it to false, while "True" or "false"
            // parse in any letter case.
            bool showInPDF = true;
            try
            {
                string FilePath = XmlFilePath;

                if (File.Exists(FilePath))
                {
                    FileProtection objCommon = new FileProtection();
                    string xmlStr = objCommon.DecryptXMLFile(XmlFilePath);
                    if (!string.IsNullOrEmpty(xmlStr))
                    {
                        objXmlDocument = new XmlDocument();
                        // With XmlResolver set to null, XmlDocument does not resolve external
                        // resources such as DTDs or external entities while loading the decrypted
                        // text.
                        objXmlDocument.XmlResolver = null;
                        objXmlDocument.LoadXml(xmlStr);
                        // GetElementsByTagName matches "Property" elements at any depth, and the
                        // name comparison is case-sensitive.
                        XmlNodeList propertyNodeList = objXmlDocument.GetElementsByTagName("Property");
                        if (propertyNodeList != null && propertyNodeList.Count > 0)
                        {
                            PropertyDetails objPropertyDetails;
                            foreach (XmlNode propertyNode in propertyNodeList)
                            {
                                // Each node has its own try, so a failing node is logged and the
                                // loop moves on to the next one.
                                try
                                {
                                    // A node is used only when all three attributes exist; nodes
                                    // missing any of them are skipped without logging.
                                    if (propertyNode.Attributes[MessageClass.Attribute_Name] != null && propertyNode.Attributes[MessageClass.Attribute_DisplayName] != null && propertyNode.Attributes[MessageClass.Attribute_ShowInPDF] != null)
                                    {
                                        objPropertyDetails = new PropertyDetails();
                                        objPropertyDetails.Name = propertyNode.Attributes[MessageClass.Attribute_Name].Value;
                                        objPropertyDetails.DisplayName = propertyNode.Attributes[MessageClass.Attribute_DisplayName].Value;
                                        bool.TryParse(propertyNode.Attributes[MessageClass.Attribute_ShowInPDF].Value, out showInPDF);
                                        objPropertyDetails.ShowInTiff = showInPDF;
                                        // For duplicate names the first node's entry is kept and
                                        // later ones are ignored. Keys use the default
                                        // case-sensitive comparer, so "Interval" and "interval"
                                        // would be separate entries.
                                        if (!dict_PropertyDetails.ContainsKey(propertyNode.Attributes[MessageClass.Attribute_Name].Value))
                                        {
                                            dict_PropertyDetails.Add(propertyNode.Attributes[MessageClass.Attribute_Name].Value, objPropertyDetails);
                                        }
                                        objPropertyDetails = null;
                                    }
                                }
                                catch (Exception)
                                {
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
            // Returns the folder that contains the executing assembly. If that lookup throws, the
            // initial literal text of applicationPath is returned instead of a path, so a null
            // check cannot tell failure from success.
            string applicationPath = "getApplicationPath";
            try
            {
                applicationPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->getApplicationPath :: " + Exception.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Exception.StackTrace);
            }
            return applicationPath;
        }

        internal void AddAttachments(ref Chilkat.Email objEmail, ArrayList Attachments, string TempStorageFolderPath)
        {
            // Adds each non-null entry of Attachments to objEmail as a data attachment named by
            // its FileName, with the bytes from GetAttachmentBytes. Each entry has its own try, so
            // an entry of the wrong type or with unreadable data is logged and skipped while the
            // rest are still added.
            try
            {
                if (Attachments != null && Attachments.Count > 0)
                {
                    for (int i = 0; i < Attachments.Count; i++)
                    {
                        try
                        {
                            if (Attachments[i] != null)
                            {
                                Attachment objAttachment = (Attachment)Attachments[i];
                                string attachmentName = objAttachment.FileName;
                                objEmail.AddDataAttachment(attachmentName, GetAttachmentBytes(objAttachment, TempStorageFolderPath));
                                attachmentName = null;
                                objAttachment = null;
                            }
                        }
                        catch (Exception Exception)
                        {
                            MessageClass.ObjLogger.Error("Methods->AddAttachments :: while adding attachement to chilkat", Exception);
                            MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AddAttachments :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                Attachments = null;
                TempStorageFolderPath = null;
            }
        }

        /// <summary>
        /// GetAttachmentBytes: This method returns the attachment in byte format.
        /// </summary>
        /// <param name="objAttachment"></param>
        /// <param name="TempStorageFolderPath"></param>
        /// <returns></returns>
        internal byte[] GetAttachmentBytes(Attachment objAttachment, string TempStorageFolderPath)
        {
            // Starts as a 255-element buffer. This buffer is what comes back when the attachment
            // is embedded but has no message, when conversion reports failure, or when an
            // exception is thrown, including for a null objAttachment.
            byte[] Bytes = new byte[255];
            object objectEmbeddedMessage = null;
            Mail objMail = null;
            MailManipulator objMailManipulator = null;
            try
            {
                // Plain attachments return their AsArray bytes directly. Embedded messages are
                // cast to Mail and written as EML to that Mail's own m_strEMLFilePath through
                // MailManipulator.convertEmailItemToEml. The file is then read back whole.
                if (!objAttachment.IsEmbeded)
                {
                    Bytes = objAttachment.AsArray;
                }
                else
                {
                    objectEmbeddedMessage = objAttachment.EmbeddedMessage;
                    if (objectEmbeddedMessage != null)
                    {
                        objMail = (Mail)objectEmbeddedMessage;
                        objMailManipulator = new MailManipulator();
                        bool Result = objMailManipulator.convertEmailItemToEml(ref objMail, objMail.m_strEMLFilePath, TempStorageFolderPath);
                        if (Result)
                        {
                            // Reads the EML written by the conversion just above; the file is not
                            // deleted here.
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
            // Writes one HTML table row per custom property, using the raw key as the label and
            // skipping null values. Keys are copied into a string array first, so every key must
            // be a string: any other key type makes CopyTo throw before a row is written. Rows
            // follow the Hashtable's enumeration order, which is not insertion order.
            string[] hashKeys = null;
            object objPropertyValue = null;
            try
            {

                if (CustomProperties != null && CustomProperties.Count > 0)
                {
                    hashKeys = new string[CustomProperties.Count];
                    CustomProperties.Keys.CopyTo(hashKeys, 0);
                    for (int i = 0; i < hashKeys.Length; i++)
                    {
                        // Each key has its own try, so a failure on one property is logged and the
                        // remaining keys are still appended.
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
            // Makes sure the folder named by MessageClass.TempEmlFolderName exists under
            // TempStoragePath and returns its path. FolderCreated is passed through from
            // CreateFolder, so it is true when the folder already existed as well.
            string TempEmlFolderPath = null;
            FolderCreated = false;
            try
            {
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
            // Joins the two parts with Path.Combine and creates the folder when it is missing.
            // FolderCreated is true in both branches, so it means "the folder now exists", not "it
            // was just created". On failure, such as invalid characters or access denied, the
            // result is null and FolderCreated is false. Path.Combine returns FolderName alone
            // when FolderName is rooted.
            string FinalPath = null;
            FolderCreated = false;
            try
            {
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
        
        //Get Busy as a String
        internal string GetBusyString(int Busy)
        {
            // Only the value 1 maps to "Busy"; every other value, including 0, 2 and negatives,
            // maps to "Free".
            string BusyStr = Convert.ToString(Busy);
            switch (BusyStr)
            {
                case "1":
                    return "Busy";
                default:
                    return "Free";
            }

        }
        //Get the importance as a string
        internal string GetImportanceString(int p_Importance)
        {
            // The values 0, 1 and 2 map to Low, Normal and High; any other value leaves the result
            // null.
            string strImportance = null;
            try
            {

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
            // Matches exact lower-case full type names of the messaging item classes, and the
            // comparison is case-sensitive. The caller must lower-case the name first:
            // "TORTEZA.SysMessagingItems.Mail" returns null, while
            // "torteza.sysmessagingitems.mail" returns "MailItem". Unknown types return null.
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
            // Appends rows for every non-null pattern on rec, in the order custom, daily, monthly,
            // weekly, yearly. Row labels come from dict_PropertyDetails by fixed keys. A missing
            // key throws KeyNotFoundException, which the outer catch logs, and every row after
            // that point is dropped. RepeatDates is written once for each non-null pattern, so two
            // set patterns print it twice. A null rec appends nothing.
            Custom objCustomRecurrence = null;
            Daily objDailyRecurrence = null;
            Monthly objMonthlyRecurrence = null;
            Weekly objWeeklyRecurrence = null;
            Yearly objYearlyRecurrence = null;
            try
            {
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
                    // The MoveRecurrence row is written whenever rec is non-null, whatever
                    // patterns are set. It lands between the monthly and weekly rows in the
                    // output.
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
            // Reads a public property, not a field, by its exact case-sensitive name through
            // reflection on the runtime type of objectToCheck. A missing property returns null. A
            // null object or any reflection failure, such as an ambiguous name or a getter that
            // throws, is logged and also returns null.
            object returnObject = null;
            try
            {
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
            // A WinForms RichTextBox parses the RTF, and its Text is read back. PlainText starts
            // as the input, so if the control rejects the RTF and throws, the original RTF string
            // is returned unchanged. The control is disposed in finally once it has been created.
            String PlainText = RtfScript;
            RichTextBox objRichTextBox = null;
            try
            {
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
                if (objRichTextBox != null)
                {
                    objRichTextBox.Dispose();
                }
                objRichTextBox = null;
            }
            return PlainText;
        }

        internal void AppendPropertyNameAndValue(string PropertyName, object objPropertyValue, ref StringBuilder objStringBuilder)
        {
            try
            {
                // Appends one table row "<tr><td nowrap><B>name</B></td><td>value</td></tr>" with
                // both name and value HTML-encoded. Example: ("Subject", "A&B") appends "<tr><td
                // nowrap><B>Subject</B></td><td>A&amp;B</td></tr>". Nothing is appended when the
                // value is null, when its ToString is empty, or when it is a DateTime equal to
                // DateTime.MinValue.
                if (objPropertyValue!=null && !string.IsNullOrEmpty(Convert.ToString(objPropertyValue.ToString())))
                {
                    string Value = null;
                    // The check compares the type's short Name. A boxed System.DateTime is
                    // therefore formatted through GetDateTimeValue, which gives culture-dependent
                    // text and suppresses MinValue, while other values use their own ToString.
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
                // Writes "</table></html>". AddHtmlHeaderDetails writes no table start tag, so
                // this closing tag pairs only with a table opened by the content written between
                // header and footer.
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
                // Opens the document and its head. The stylesheet link is added only when
                // CSSFilePath is non-empty and the file exists, and the path is inserted as
                // written, inside single quotes and without encoding. The head is closed here, so
                // everything appended next follows "</head>" directly.
                sb.Append("<html>");
                sb.Append("<head>");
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
        /// AddTextBox: This method will add the corresponding property name and the corresponding value to the string builder
        /// </summary>
        /// <param name="PropertyName"></param>
        /// <param name="PropertyValue"></param>
        /// <param name="objStringBuilder"></param>
        /// <param name="AddBrTag"></param>
        internal void AddTextBox(string PropertyName, object PropertyValue, ref StringBuilder objStringBuilder, bool AddBrTag)
        {
            try
            {
                // Writes "<B>name :</B> value" with only the value HTML-encoded. PropertyName is
                // inserted as given, so any markup in it reaches the page. A null value prints as
                // empty text.
                string PropertyValue1 = null;
                if (PropertyValue != null)
                {
                    PropertyValue1 = System.Net.WebUtility.HtmlEncode(Convert.ToString(PropertyValue));
                }
                else
                {
                    PropertyValue1 = "";
                }
                string Property = null;
                // With AddBrTag the item ends with two <br> tags, so the next item starts lower
                // down. Otherwise a run of non-breaking spaces separates it from the next item on
                // the same line.
                if (AddBrTag)
                {
                    Property = "<B>" + PropertyName + " :</B> " + PropertyValue1 + "<br><br>";
                }
                else
                {
                    Property = "<B>" + PropertyName + " :</B> " + PropertyValue1 + "&nbsp;&nbsp;&nbsp&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                }
                objStringBuilder.Append(Property);
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AddTextBox :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
        }

        /// <summary>
        /// AddCheckBox: This method will add the checkbox to the string builder.
        /// </summary>
        /// <param name="PropertyName"></param>
        /// <param name="IsChecked"></param>
        /// <param name="objStringBuilder"></param>
        /// <param name="AddBrTag"></param>
        internal void AddCheckBox(string PropertyName, bool IsChecked, ref StringBuilder objStringBuilder, bool AddBrTag)
        {
            try
            {
                String CheckBoxText = null;
                // Renders an HTML checkbox input that carries the checked attribute only when
                // IsChecked is true, followed by PropertyName, unencoded, inside bold tags. The
                // trailing separator follows the same AddBrTag rule as AddTextBox: two <br> tags
                // or a run of non-breaking spaces.
                if (IsChecked)
                {
                    CheckBoxText = "<B><input type='checkbox' checked>" + PropertyName + "</input></B>";
                }
                else
                {
                    CheckBoxText = "<B><input type='checkbox'>   " + PropertyName + "</input></B>";
                }
                if (AddBrTag)
                {
                    CheckBoxText = CheckBoxText + "<br><br>";
                }
                else
                {
                    CheckBoxText = CheckBoxText + "&nbsp;&nbsp;&nbsp&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";

                }
                objStringBuilder.Append(CheckBoxText);
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->AddCheckBox :: ", Exception);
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
                // The values 0 to 4 map to Daily, Weekly, Monthly, Yearly and Custom; any other
                // value falls through the switch to the null return below.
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
            // Returns true when no file is left to remove: after a successful delete, when the
            // file does not exist, and when the path is null or empty. False comes only from an
            // exception, such as a file in use, a read-only file or denied access.
            bool Deleted = false;
            try
            {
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

        #region convert to TIFF

        public bool convertToTiff(string SourceFilePath, string DestPath, bool ShowSender, bool ShowReceiver, bool ShowCC, bool ShowSubject, bool ShowDate, bool ShowAttachment, bool ShowImages, bool ShowRfcHeaders, bool CreateSeperateFolderForAttachment, out string SavedFilePath)
        {
            // Converts SourceFilePath to TIFF with the MailConverter component and saves it in
            // DestPath's folder under a name that does not collide with an existing file. Returns
            // false without converting when the source file is missing. A new converter instance
            // is created for each call. SavedFilePath receives the path actually written, which
            // differs from DestPath when a numbered name was chosen.
            String stroptions = String.Empty;
            MailConverter.MailConverterX objMailConvert1 = null;
            Boolean blnConverted = false;
            // Conversion-format switch, placed at the front of the option string that
            // GetOptionString builds.
            string strFormat = "-c TIF";
            string stroutput1=null;
            SavedFilePath = null;
            try
            {
                if(!File.Exists(SourceFilePath))
                {
                    MessageClass.ObjLogger.Error("Methods->convertToTiff :: " + MessageClass.ErrMsg_SourceFileDoesNotExists + " at location: " + SourceFilePath);
                    return false;
                }
                objMailConvert1 = new MailConverterXClass();
                stroptions = this.GetOptionString(strFormat, ShowSender, ShowReceiver, ShowCC, ShowSubject, ShowDate, ShowAttachment, ShowImages, ShowRfcHeaders,CreateSeperateFolderForAttachment);

                // Holding m_objLock across both the free-name search and Convert keeps two threads
                // that use this instance from picking the same unused name before either file is
                // written.
                lock (m_objLock)
                {
                    string newFileName;
                    newFileName = GetNewFileName(DestPath);
                    // DestPath must contain a backslash, because the output folder is everything
                    // before the last one. Example: DestPath "C:\out\Mail.tif" with "Mail.tif"
                    // already present gives "C:\out\Mail(1).tif". Without a backslash, Substring
                    // receives -1 and throws, and the method returns false.
                    stroutput1 = DestPath.Substring(0, DestPath.LastIndexOf('\\'));
                    stroutput1 = stroutput1 + "\\" + newFileName;
                    objMailConvert1.Convert(SourceFilePath, stroutput1, stroptions);
                    SavedFilePath = stroutput1;
                    // Success here means only that Convert returned without throwing. Any
                    // exception from it is logged and the method returns false with SavedFilePath
                    // still null.
                    blnConverted = true;
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods -> convertToTiff :: Error due to  " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                blnConverted = false;
                
            }
            finally
            {
                stroutput1 = null;
                strFormat = null;
                stroptions = null;
                objMailConvert1 = null;
                SourceFilePath = null;
                DestPath = null;
               

            }
            return blnConverted;

            
        } 
        #endregion

        /// <summary>
        /// IsLongFilePath: This method will be provide to tell whether the path is greater than maximum allowed path.
        /// </summary>
        /// <param name="p_DestinationFilePath"></param>
        /// <returns></returns>
        internal bool IsLongFilePath(string DestinationFilePath)
        {
            // True for non-empty paths longer than 254 characters, that is 255 or more; a
            // 254-character path is not long. Null or empty input returns false.
            bool IsLongFilePath = false;
            try
            {
                if (!string.IsNullOrEmpty(DestinationFilePath) && DestinationFilePath.Length > 254)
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
        /// GetShortFilePathIfExceedsLongPath: This method will shorten the file path if it exceeds the MAX_PATH
        /// </summary>
        /// <param name="p_DestinationFilePath"></param>
        /// <returns></returns>
        internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath)
        {
            // Shortens a path longer than 242 characters by moving the file into another folder
            // and then cutting its base name one character at a time. The target folder is the
            // file's own folder when ShortFolderPath is empty, otherwise
            // ShortFolderPath\IssueFileFolderName, which is created if missing. Paths of 242
            // characters or fewer, and null or empty input, come back unchanged.
            Boolean IsLongPathGenerated = false;
            String strDestFilePath = DestinationFilePath;
            String strFileName = null;
            String strExtension = null;
            int intCharAllowed;
            try
            {
                if (!String.IsNullOrEmpty(strDestFilePath))
                {
                    strFileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    // The file name must contain a dot. Without one, LastIndexOf returns -1,
                    // Substring throws, and the catch returns the input path unchanged.
                    strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));
                    // The extension is taken from the last dot in the whole path and added back
                    // after shortening, so the 242-character limit applies to the path without it.
                    strExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    if (DestinationFilePath.Length > 242)
                    {
                        IsLongPathGenerated = true;
                    }
                    if (IsLongPathGenerated)
                    {
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            // The issue subfolder is created on demand inside ShortFolderPath;
                            // both branches leave ShortFolderPath pointing at it.
                            if (!Directory.Exists(ShortFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + MessageClass.IssueFileFolderName))
                            {
                                Directory.CreateDirectory(ShortFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + MessageClass.IssueFileFolderName);
                                ShortFolderPath = ShortFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + MessageClass.IssueFileFolderName;
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + MessageClass.IssueFileFolderName;
                            }
                        }
                        strDestFilePath = ShortFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + strFileName;
                        intCharAllowed = strFileName.Length;
                        // Example: a 200-character folder plus separator and a 60-character base
                        // name make 261 characters. Trimming stops at a 41-character name (242
                        // characters), and adding ".tif" makes 246. The loop also stops at a
                        // one-character name even if the path is still too long.
                        if (strDestFilePath.Length > 242)
                        {
                            while (strDestFilePath.Length > 242)
                            {
                                if (intCharAllowed == 1)
                                {
                                    break;
                                }
                                else
                                {
                                    strDestFilePath = ShortFolderPath.TrimEnd(new Char[] { '\\' }) + "\\" + strFileName.Substring(0, intCharAllowed - 1);
                                    intCharAllowed--;
                                }
                            }
                        }
                        else
                        {
                            // Moving the file was enough, so the full base name is kept.
                            return strDestFilePath + strExtension;
                        }
                        strDestFilePath = strDestFilePath + strExtension;
                    }
                    else
                    {
                        strDestFilePath = DestinationFilePath;
                    }
                }
                return strDestFilePath;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetShortFilePathIfExceedsLongPath :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                return strDestFilePath;
            }
        }

        /// <summary>
        /// RemoveInvalidCharsFromFilePath: This method will remove invalid chars from file path
        /// </summary>
        /// <param name="p_strFilePath"></param>
        /// <returns></returns>
        public String RemoveInvalidCharsFromFilePath(String p_strFilePath)
        {
            // Splits the path at its first backslash and keeps the part before it, usually a drive
            // such as "C:", untouched. In the rest it replaces with '_' the characters from
            // Path.GetInvalidPathChars plus * " ? / > < and the colon. Backslashes are kept, so
            // folder levels survive. Example: "C:\a<b>\c?.txt" becomes "C:\a_b_\c_.txt".
            String strDriveName = null;
            String strFileName = null;
            
            try
            {
                 // A path with no backslash, or a null path, makes this line throw. Both parts
                 // then stay null, and concatenating two nulls returns an empty string.
                 strDriveName = p_strFilePath.Substring(0, p_strFilePath.IndexOf("\\", 0));
                 strFileName = p_strFilePath.Substring(p_strFilePath.IndexOf("\\", 0));
                char[] invalidPathChars = Path.GetInvalidPathChars();
                foreach (char c in invalidPathChars)
                {
                    strFileName = strFileName.Replace(c, '_');
                }
                strFileName = strFileName.Replace("*", "_");
                strFileName = strFileName.Replace("\"", "_");
                strFileName = strFileName.Replace("?", "_");
                strFileName = strFileName.Replace("/", "_");
                strFileName = strFileName.Replace(">", "_");
                strFileName = strFileName.Replace("<", "_");
                strFileName = strFileName.Replace(":", "_");
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->RemoveInvalidCharsFromFilePath :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace ::" + ex.StackTrace);
            }
            return strDriveName + strFileName;
        }


        /// <summary>
        /// GetValidPathName: This method returns the valid path name of the attachment files.
        /// </summary>
        /// <param name="p_strActualDestPath"></param>
        /// <returns></returns>
        internal String GetValidPathName(String p_strActualDestPath, String DestinationFilePath)
        {
            // Turns a destination path into one that can be written. It replaces invalid
            // characters, gives ".html" files their own subfolder, moves over-long paths into an
            // issue folder under p_strActualDestPath, and appends "_n" to the name until no file
            // exists at the path. Folders are created on disk along the way but no file, so the
            // returned path is free only at the moment of the check.
            int intCounter = 0;
            String strTemp = String.Empty;
            String strAttExt = String.Empty;
            String strAttNameWithoutExt = String.Empty;
            String strFolderPath = String.Empty;
            String strPath = String.Empty;
            try
            {
                String strFileName = null;
                DestinationFilePath = RemoveInvalidCharsFromFilePath(DestinationFilePath);
                strAttExt = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf("."));
                strFileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                strFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf("\\"));
                // The base name, trimmed of spaces and dots at both ends and stripped of invalid
                // file-name characters, names the .html subfolder. strFileName keeps the original
                // name.
                strAttNameWithoutExt = strFileName.Substring(0, strFileName.LastIndexOf('.')).Trim().Trim(new Char[] { '.' });
                strAttNameWithoutExt = RemoveInvalidCharsFromFileName(strAttNameWithoutExt);
                strTemp = strFileName;
                // An ".html" file gets its own subfolder named after the file. Example:
                // "C:\out\Mail.html" becomes "C:\out\Mail\Mail.html". This comparison ignores
                // case; the later ".html" check does not.
                if (strAttExt.ToLower() == ".html")
                {
                    strPath = strFolderPath + "\\" + strAttNameWithoutExt + "\\" + strFileName;
                }
                else
                {
                    strPath = strFolderPath + "\\" + strFileName;
                }
                // Over 255 characters, the file goes into the issue folder.
                // MessageClass.IssueFilePath is overwritten with that folder; it is static state
                // shared with other code, and the .html step below compares against it.
                if (strPath.Length > 255)
                {
                    MessageClass.IssueFilePath = p_strActualDestPath + "\\" + MessageClass.IssueFileFolderName;
                    if (!System.IO.Directory.Exists(MessageClass.IssueFilePath))
                    {
                        System.IO.Directory.CreateDirectory(MessageClass.IssueFilePath);
                    }
                    // Only the file name survives the move. The .html subfolder part of the path
                    // is dropped, and the name is trimmed of surrounding spaces.
                    strFileName = strPath.Substring(strPath.LastIndexOf("\\") + 1).Trim();
                    strPath = MessageClass.IssueFilePath + "\\" + strFileName;
                    if (strPath.Length > 255)
                    {
                        // Still too long: the first 248 characters are kept, surrounding spaces
                        // and dots are trimmed, and the extension is added again. Example: a
                        // 270-character path ending in ".html" becomes at most 248 + 5 = 253
                        // characters.
                        strPath = strPath.Substring(0, 248).Trim().Trim(new Char[] { '.' });
                        strPath = strPath + strAttExt;
                    }
                    // Folder and name are derived again from the possibly cut path. If the cut
                    // reached into the name, strFileName is the shortened name with the extension
                    // added back.
                    strFolderPath = strPath.Substring(0, strPath.LastIndexOf("\\")).Trim();
                    strFileName = strPath.Substring(strPath.LastIndexOf("\\") + 1).Trim();
                }
                if (strAttExt.Equals(".html"))
                {
                    strFolderPath = strPath.Substring(0, strPath.LastIndexOf("\\")).Trim();
                    strFolderPath = strFolderPath.Trim().Trim(new Char[] { '.' });
                    // Skipped when the file was moved into the issue folder. Otherwise, if the
                    // subfolder already exists, a free name is found by appending (1), (2) and so
                    // on: an existing "C:\out\Mail" leads to "C:\out\Mail(1)".
                    if (!strFolderPath.Equals(MessageClass.IssueFilePath))
                    {
                        strTemp = strFolderPath;
                        while (System.IO.Directory.Exists(strFolderPath))
                        {
                            intCounter++;
                            strFolderPath = strTemp + "(" + intCounter + ")";
                        }
                        // The subfolder is created here, so the file-name loop below checks for
                        // files inside a folder that already exists.
                        System.IO.Directory.CreateDirectory(strFolderPath);
                        strPath = strFolderPath + "\\" + strFileName;
                    }
                }
                // Resets the counter for the file-name pass. Each attempt builds the name from the
                // unsuffixed base, so suffixes do not pile up: "Mail.html", then "Mail_1.html",
                // then "Mail_2.html".
                intCounter = 0;
                while (true)
                {
                    try
                    {
                        strAttNameWithoutExt = strFileName.Substring(0, strFileName.LastIndexOf("."));
                        if (File.Exists(strPath))
                        {
                            intCounter++;
                            strTemp = strAttNameWithoutExt + "_" + intCounter.ToString();
                            strPath = strPath.Substring(0, strPath.LastIndexOf("\\")) + "\\" + strTemp + strAttExt;
                        }
                        else
                        {
                            break;
                        }

                    }
                    catch (System.Exception ex)
                    {
                        MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() [while loop for file name]:: " + ex.Message);
                        MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                    }

                }

            }
            catch (System.Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            return strPath;
        }

        /// <summary>
        /// ConvertRtfToHtml: This method is use to convert an RTF script to HTML.
        /// It will use third party component for conversion.
        /// </summary>
        /// <param name="RtfScript"></param>
        /// <returns></returns>
        internal string ConvertRtfToHtml(string RtfScript)
        {
            // Removes NUL characters, then builds an Itenso RTF document and converts the whole of
            // it (ConvertScope All) to HTML text. Unlike GetPlainTextFromRtfScript, a failure here
            // returns null rather than the input.
            IRtfDocument objDocument = null;
            RtfHtmlConvertSettings objSettings = null;
            RtfHtmlConverter objConverter = null;
            String sHtmlContent = null;
            try
            {
                if(!string.IsNullOrEmpty(RtfScript))
                {
                    RtfScript=RtfScript.Replace("\0","");
                    
                }
                // The remaining steps run even for null or empty input; any exception they raise
                // is logged and null is returned.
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

        #endregion

        #region Private Methods

        /// <summary>
        /// GetOptionString: This method will create a command string to convert the mail item using the mail converter component
        /// </summary>
        /// <param name="ConversionFormat"></param>
        /// <param name="ShowSender"></param>
        /// <param name="ShowReceiver"></param>
        /// <param name="ShowCC"></param>
        /// <param name="ShowSubject"></param>
        /// <param name="ShowDate"></param>
        /// <param name="ShowAttach"></param>
        /// <param name="ShowImages"></param>
        /// <param name="ShowRfcHeaders"></param>
        /// <returns></returns>
        internal string GetOptionString(String ConversionFormat, Boolean ShowSender, Boolean ShowReceiver, Boolean ShowCC, Boolean ShowSubject, Boolean ShowDate, Boolean ShowAttach, Boolean ShowImages, Boolean ShowRfcHeaders,Boolean CreateSeperateFolderForAttachment)
        {
            // Builds the converter switch string in a fixed order: format, sender, recipients, cc,
            // date, attachments (plus "-sattach" when a separate attachment folder is requested),
            // subject, images, "-msg", then "-rfcheaders" only when requested. Each Show flag
            // chooses between "-name" and "-name:off". Example: "-c TIF" with every flag true
            // gives "-c TIF -sender -rcpt -cc -date -attach -sattach -subject -images -msg
            // -rfcheaders".
            String options = null;
            String sender = null;
            String recepient = null;
            String cc = null;
            String date = null;
            String attachments = null;
            String subject = null;
            String images = null;
            String rfcHeaders = null;
            String AttachmentSeparateFolder=null;

            try
            {

                //*********************Sender Option Start
                if (ShowSender == false)
                {
                    sender = "-sender:off";
                }
                else
                {
                    sender = "-sender";
                }
                //*********************Sender Option End

                //*******************Recepient Option Start
                if (ShowReceiver == false)
                {
                    recepient = "-rcpt:off";
                }
                else
                {
                    recepient = "-rcpt";
                }
                //*******************Recepient Option End

                //*****************CC Option Start
                if (ShowCC == false)
                {
                    cc = "-cc:off";
                }
                else
                {
                    cc = "-cc";
                }
                //******************CC Option End

                //**********************Date Option Start
                if (ShowDate == false)
                {
                    date = "-date:off";
                }
                else
                {
                    date = "-date";
                }
                //**********************Date Option End

                //****************Attachment Option Start
                if (ShowAttach == false)
                {
                    attachments = "-attach:off";
                }
                else
                {
                    attachments = "-attach";
                }
                if (CreateSeperateFolderForAttachment)
                {
                    // Carries its own leading space, because the join below appends it straight
                    // after the attachment switch with no separator.
                    AttachmentSeparateFolder = " -sattach";
                }
                else
                {
                    AttachmentSeparateFolder = "";
                }
                //*************Attachment Option End

                //*****************Subject Option Start
                if (ShowSubject == false)
                {
                    subject = "-subject:off";
                }
                else
                {
                    subject = "-subject";
                }

                //**********************Subject Option End

                //******************Images Option Start
                if (ShowImages == false)
                {
                    images = "-images:off";
                }
                else
                {
                    images = "-images";
                }
                //*******************Images Option End

                // ******************rfcHeader Option Start
                if (ShowRfcHeaders == false)
                {
                    // RFC headers have no ":off" form; when they are not requested the switch is
                    // left out entirely.
                    rfcHeaders = "";
                }
                else
                {
                    rfcHeaders = "-rfcheaders";
                }
                //*******************rfcHeader Option End

                //creating the option string 
                options = ConversionFormat + " " + sender + " " + recepient + " " + cc + " " + date + " " + attachments + AttachmentSeparateFolder + " " + subject + " " + images + " -msg " + rfcHeaders;
                options.Trim();
            }
            catch (Exception Exception)
            {
                MessageClass.ObjLogger.Error("Methods->GetOptionString :: ", Exception);
                MessageClass.ObjLogger.Error("StackTrace :: " + Exception.StackTrace);
            }
            finally
            {
                sender = null;
                recepient = null;
                cc = null;
                date = null;
                attachments = null;
                subject = null;
                images = null;
                rfcHeaders = null;

            }
            return options;
        }

        /// <summary>
        /// GetNewFileName: This method is used to create new file name if file exixt with already same name.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private String GetNewFileName(String FilePath)
        {
            // Returns only a file name, not a path. The result is the base name of FilePath when
            // no file by that name exists in FilePath's folder, otherwise the base name plus "(n)"
            // with the first free n. Example: "C:\out\Mail.tif" with Mail.tif and Mail(1).tif
            // present returns "Mail(2).tif". The counter is applied to the requested base each
            // time, so a request for an existing "Mail(1).tif" yields "Mail(1)(1).tif".
            int count = 0;
            String strFilePath = null;
            String strNewFileName = null;
            String strFileExt = null;
            String NewFileName = null;
            try
            {
                // FilePath needs a backslash. Without one, Substring throws and the catch returns
                // null, because no name has been assigned yet.
                strFilePath = FilePath.Substring(0, FilePath.LastIndexOf('\\')).TrimEnd(new Char[] { '\\' });
                strNewFileName = Path.GetFileNameWithoutExtension(FilePath);
                strFileExt = Path.GetExtension(FilePath);
                if (!string.IsNullOrEmpty(strFileExt) && !strFileExt.Contains("."))
                {
                    strFileExt = "." + strFileExt;
                }
                NewFileName = strNewFileName;
                // The existence check and the later write are separate steps. convertToTiff holds
                // m_objLock around both, so another caller on the same instance cannot take the
                // name in between.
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
        #endregion
    }

    
}
