/*
 * Builds lists of reader and writer plugin descriptions from two XML files. GetReaders and
 * GetWriters follow the same path: check that the file exists, load it, collect each element
 * carrying the reader or writer tag name, and turn each element with all six required attributes
 * into a ReaderDetails or WriterDetails entry. Both methods share the static logger. Neither lets
 * an exception escape: a missing file, malformed XML or a file without the tag is logged, and the
 * list built so far is returned.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Logger;

namespace MailExaminer.Classes
{
    class PluginManager
    {
        #region Internal classes
        /// <summary>
        /// Holds one reader entry as read from the XML. Every field starts as an empty string, but
        /// GetReaders stores null in IconPath when the icon file cannot be found, so that field can
        /// still be null.
        /// </summary>
        internal class ReaderDetails
        {                        
            internal String Name;
            /// <summary>
            /// Raw text of the extensions attribute, kept as one unsplit string.
            /// </summary>
            internal String Extensions;
            internal String DllName;
            internal String IconPath;
            internal String Description;
            internal String Version;

            public ReaderDetails()
            {
                this.Name = System.String.Empty;
                this.Extensions = System.String.Empty;
                this.DllName = System.String.Empty;
                this.IconPath = System.String.Empty;
                this.Description = System.String.Empty;
                this.Version=System.String.Empty;
            }
        }
        /// <summary>
        /// Same shape as ReaderDetails, for writer entries. GetWriters fills it by the same rules,
        /// including a null IconPath when the icon file is missing.
        /// </summary>
        internal class WriterDetails
        {
            internal String Name;
            internal String Extensions;
            internal String DllName;
            internal String IconPath;
            internal String Description;
            internal String Version;
            public WriterDetails()
            {
                this.Name = System.String.Empty;
                this.Extensions = System.String.Empty;
                this.DllName = System.String.Empty;
                this.IconPath = System.String.Empty;
                this.Description = System.String.Empty;
                this.Version = System.String.Empty;
            }
        }
        #endregion
        #region Constants
        /// <summary>
        /// Passed as the class name on every log entry written by this class.
        /// </summary>
        public const String CLASS_NAME = "MailExaminer";
        #endregion
        #region Private Members
        /// <summary>
        /// Static, so one logger is shared by every instance and by both methods. It is created
        /// with an empty string argument.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        #endregion

        #region Public Methods

        /// <summary>
        /// Method to Get Readers
        /// </summary>
        /// <param name="ReaderXmlFilePath">Reader Xml File Path</param>
        /// <returns>ArrayList of Reader Details.</returns>
        internal ArrayList GetReaders(String ReaderXmlFilePath)
        {
            // Created before the try block so the caller always gets a list back. It is empty when
            // loading fails and keeps any entries added before an exception.
            ArrayList ReaderList = new ArrayList();
            try
            {
                // A missing file is turned into an exception so it takes the same catch-and-log
                // path as a load or parse failure.
                if (!File.Exists(ReaderXmlFilePath))
                {
                    throw new Exception("Unable to find readers xml file at location:'" + ReaderXmlFilePath + "'");
                }
                XmlDocument doc = new XmlDocument();
                // With no resolver set, loading fetches no external resources such as DTDs or
                // external entities referenced by the file.
                doc.XmlResolver = null;
                doc.Load(ReaderXmlFilePath);
                // Matches elements with this name at any depth in the document, in document order.
                XmlNodeList list = doc.GetElementsByTagName(MailExaminer.Classes.MessageClass.Reader.TAG_NAME);
                if (list != null)
                {
                    // An empty match is thrown as an error, so the catch below logs it and the
                    // method returns an empty list.
                    if (list.Count > 0)
                    {
                        String Name;
                        String Extensions;
                        String DllName;
                        String Version;
                        String iconfilename;
                        String IconPath;
                        String Description;

                        ReaderDetails objReader;
                        foreach (XmlNode x in list)
                        {
                            // An element missing any one of the six attributes is skipped without
                            // logging, so a partly filled entry never reaches the list.
                            if (x != null && x.Name == MailExaminer.Classes.MessageClass.Reader.TAG_NAME && 
                               x.Attributes[MailExaminer.Classes.MessageClass.Reader.NAME] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Reader.EXTENSIONS] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Reader.DLL] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Reader.ICON] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Reader.Description] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Reader.VERSION] != null)
                            {
                                Name = x.Attributes[MailExaminer.Classes.MessageClass.Reader.NAME].Value;
                                Extensions = x.Attributes[MailExaminer.Classes.MessageClass.Reader.EXTENSIONS].Value.ToString();
                                DllName = x.Attributes[MailExaminer.Classes.MessageClass.Reader.DLL].Value;
                                Version = x.Attributes[MailExaminer.Classes.MessageClass.Reader.VERSION].Value;
                                iconfilename = x.Attributes[MailExaminer.Classes.MessageClass.Reader.ICON].Value;
                                // Reset for each element so that a previous element's icon path
                                // cannot carry over when this element's icon is missing.
                                IconPath = null;
                                Description = x.Attributes[MailExaminer.Classes.MessageClass.Reader.Description].Value;
                                // The path is plain string concatenation, so ICON_PATH must
                                // already end with any directory separator. For example, a prefix
                                // "Icons\" and an icon "a.ico" give "Icons\a.ico".
                                if (File.Exists(MailExaminer.Classes.MessageClass.Reader.ICON_PATH + iconfilename))
                                {
                                    IconPath = MailExaminer.Classes.MessageClass.Reader.ICON_PATH + iconfilename;
                                }
                                else
                                {
                                    // A missing icon is only logged; the entry is still added with
                                    // IconPath left null.
                                    m_objLogFile.LogError(CLASS_NAME, "GetReaders", "Unable to find icon '" + iconfilename + "' at location '" + IconPath + "'");
                                }
                                // A new object is made for each element because the list keeps
                                // references; reusing one instance would make every entry
                                // identical.
                                objReader = new ReaderDetails();
                                objReader.Name = Name;
                                objReader.Extensions = Extensions;
                                objReader.DllName = DllName;
                                objReader.IconPath = IconPath;
                                objReader.Description = Description;
                                objReader.Version = Version;
                                ReaderList.Add(objReader);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Unable to find tag '" + MailExaminer.Classes.MessageClass.Reader.TAG_NAME + "' in readers xml file.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging here ends the method normally, so callers can tell a failure from an
                // empty result only through the log.
                m_objLogFile.LogError(CLASS_NAME, "GetReaders", ex);
            }
            return ReaderList;
        }

        /// <summary>
        /// Method to Get Writers
        /// </summary>
        /// <param name="WriterXmlFilePath">Writer Xml File Path</param>
        /// <returns>ArrayList of Writer Details.</returns>
        internal ArrayList GetWriters(String WriterXmlFilePath)
        {
            // As in GetReaders, the list exists before the try so that a failure still returns it,
            // empty or partly filled.
            ArrayList WriterList = new ArrayList();
            try
            {
                if (!File.Exists(WriterXmlFilePath))
                {
                    throw new Exception("Unable to find writers xml file at location:'" + WriterXmlFilePath + "'");
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(WriterXmlFilePath);
                XmlNodeList list = doc.GetElementsByTagName(MailExaminer.Classes.MessageClass.Writer.TAG_NAME);
                if (list != null)
                {
                    if (list.Count > 0)
                    {
                        String Name;
                        String Extensions;
                        String DllName;
                        String Version;
                        String iconfilename;
                        String IconPath;
                        String Description;
                        WriterDetails objWriter;
                        foreach (XmlNode x in list)
                        {
                            // Elements lacking any required attribute are dropped silently, the
                            // same as for readers.
                            if (x != null && x.Name == MailExaminer.Classes.MessageClass.Writer.TAG_NAME &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Writer.NAME] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Writer.EXTENSIONS] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Writer.DLL] != null &&                               
                               x.Attributes[MailExaminer.Classes.MessageClass.Writer.ICON] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Writer.Description] != null &&
                               x.Attributes[MailExaminer.Classes.MessageClass.Writer.VERSION] != null)
                            {
                                Name = x.Attributes[MailExaminer.Classes.MessageClass.Writer.NAME].Value;
                                Extensions = x.Attributes[MailExaminer.Classes.MessageClass.Writer.EXTENSIONS].Value.ToString();
                                DllName = x.Attributes[MailExaminer.Classes.MessageClass.Writer.DLL].Value;
                                // The Version attribute's presence is checked in the condition
                                // above, like the other attributes.
                                Version = x.Attributes[MailExaminer.Classes.MessageClass.Writer.VERSION].Value;
                                iconfilename = x.Attributes[MailExaminer.Classes.MessageClass.Writer.ICON].Value;
                                // Reset for each element so a missing icon leaves null rather than
                                // the previous writer's path.
                                IconPath = null;
                                Description = x.Attributes[MailExaminer.Classes.MessageClass.Writer.Description].Value;
                                if (File.Exists(MailExaminer.Classes.MessageClass.Writer.ICON_PATH + iconfilename))
                                {
                                    IconPath = MailExaminer.Classes.MessageClass.Writer.ICON_PATH + iconfilename;
                                }
                                else
                                {
                                    // A missing icon is logged, and the writer is still added with
                                    // a null IconPath.
                                    m_objLogFile.LogError(CLASS_NAME, "GetReaders", "Unable to find icon '" + iconfilename + "' at location '" + IconPath + "'");
                                }
                                objWriter = new WriterDetails();
                                objWriter.Name = Name;
                                objWriter.Extensions = Extensions;
                                objWriter.DllName = DllName;
                                objWriter.IconPath = IconPath;
                                objWriter.Description = Description;
                                objWriter.Version = Version;
                                WriterList.Add(objWriter);
                            }
                        }
                    }
                    else
                    {
                        // A document without writer elements is logged by the catch below and
                        // yields an empty list.
                        throw new Exception("Unable to find tag '" + MailExaminer.Classes.MessageClass.Writer.TAG_NAME + "' in writers xml file.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaders", ex);
            }
            return WriterList;
        }
        #endregion

    }
}
