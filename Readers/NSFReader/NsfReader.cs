/*
 * Converts the documents of one Notes mail database into mail, appointment, contact, task and
 * journal objects through the Domino COM interop. A caller first obtains the shared static session
 * with LoadDominoAssembly, with ReadRegistry supplying its version string, and fills the time zone
 * cache with GetAllTimeZones. It then calls getFolders, which opens the database into
 * m_objNotesDB, gives each scanned view a new folder id and sums the views' entry counts.
 * GetFolderItems then walks one view at a time, picks a converter from each document's Form value,
 * raises the matching event and reports progress against that sum. Mail is gathered into a
 * property bag, written to an EML file by createEml and parsed back. Appointments share
 * m_objListOfAppt, so each ApptUNID is converted only once across all folders and the single-item
 * GetXFromID lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MemoryMappedFiles;
using TORTEZA.SysMessagingItems;
using Logger;
using System.Configuration;
using PrinoVexInternalLib;
using CHILKATMAILLib2;
using TORTEZA.SysReader2Helper;
using System.Reflection;
using Domino;

namespace TORTEZA.NSFReader
{
    /// <summary>
    /// Reads one mail database through the Domino COM API and turns its documents into mail,
    /// appointment, contact, task and journal objects. Each object is raised through the events
    /// below, and progress is reported as a percentage.
    /// </summary>
    public class NSFReader
    {
        #region Structures

        /// <summary>
        /// One registry time zone. getoffset derives the numeric offset from the display name.
        /// </summary>
        public struct StructTimeZone
        {
            /// <summary>
            /// Hour part of the offset, set only when both the hour and the minute pieces are
            /// non-empty. It is never negative, because the piece it is parsed from has had the
            /// sign split off; the sign lives only in f_stroffsetsign and f_strofsetname.
            /// </summary>
            public int f_inthroffset;
            /// <summary>
            /// Minute part of the offset, for example 30 for "+05:30". Like the hour, it carries no
            /// sign, so a reader of the struct must combine it with f_stroffsetsign.
            /// </summary>
            public int f_intminoffset;
            /// <summary>
            /// Registry "Display" text that getoffset parses. GetAllTimeZones copies it in before
            /// calling getoffset, so a struct built any other way has no offsets until this is set
            /// and getoffset runs.
            /// </summary>
            public String f_strdisplayname;
            /// <summary>
            /// Registry subkey name of the zone. GetAllTimeZones also uses it as the cache key, and
            /// GetFormattedTimeZone stores it on appointments as their time zone names.
            /// </summary>
            public String f_strstandardname;
            /// <summary>
            /// A single "+" or "-" character, taken from the first sign found anywhere in the
            /// display name, not only inside the parentheses.
            /// </summary>
            public String f_stroffsetsign;
            /// <summary>
            /// Compact offset such as "+0530" or "-0300", or "0000" for a display name without any
            /// sign. Appointments receive it as their start and end time zone offsets.
            /// </summary>
            public String f_strofsetname;

            /// <summary>
            /// Parses an offset such as "(GMT+05:30) ..." into hour 5, minute 30 and offset name
            /// "+0530". A display name without '+' or '-' gives zero offsets and "0000".
            /// </summary>
            public void getoffset()
            {
                // Every step below can throw on a display name of an unexpected shape. The catch
                // only logs, so the fields already set before the failure stay on the struct.
                try
                {
                    if (!string.IsNullOrEmpty(f_strdisplayname))
                    {
                        // The single '|' evaluates both Contains calls; for these bool operands
                        // the result is the same as with '||'.
                        if ((f_strdisplayname.Contains("+")) | (f_strdisplayname.Contains("-")))
                        {
                            // Removes "(", "GMT" and ")" as separators, so "(GMT+05:30) City"
                            // gives "+05:30" as its first non-empty piece.
                            string[] arrbrace = { "(", "GMT", ")" };
                            // This value is overwritten below. It only matters if a later step
                            // throws.
                            f_strofsetname = f_strdisplayname.Split(arrbrace, StringSplitOptions.RemoveEmptyEntries)[0].ToString();
                            int intcolon = f_strofsetname.IndexOf(':');
                            char[] arrSigns = { '+', '-' };
                            int intindex = f_strdisplayname.IndexOfAny(arrSigns);
                            // IndexOfAny searches the whole display name, so a '+' or '-' in the
                            // zone's descriptive text is taken as the sign only when no offset
                            // sign comes before it.
                            f_stroffsetsign = f_strdisplayname[intindex].ToString();
                            string[] arrbrace1 = { ")" };
                            // Keeps the text before the first ')', for example "(GMT+05:30". The
                            // last piece after splitting on '+'/'-' is "05:30".
                            string strbrace = f_strdisplayname.Split(arrbrace1, StringSplitOptions.RemoveEmptyEntries)[0];
                            char[] arrofseign = { '+', '-' };
                            // Splitting "(GMT+05:30" on both signs gives "(GMT" and "05:30". Only
                            // the last piece is used, so whatever text precedes the sign inside
                            // the bracket does not change the result.
                            string[] arrsplit = strbrace.Split(arrofseign);
                            // Splitting on ':' separates hours and minutes, "05:30" into "05" and
                            // "30". A piece with no ':' has a single element, so reading index 1
                            // just below throws and the catch takes over.
                            string[] arrdbrace = arrsplit[arrsplit.Length - 1].Split(':');
                            // Sign, hours and minutes are joined without the colon, for example
                            // "+" + "05" + "30" = "+0530".
                            f_strofsetname = f_stroffsetsign + arrdbrace[0] + arrdbrace[1];
                            // Convert.ToInt32("05") gives 5 and Convert.ToInt32("30") gives 30. If
                            // either piece is empty, the numeric offsets keep their earlier
                            // values, which are zero for a freshly created struct.
                            if (!string.IsNullOrEmpty(arrdbrace[0]) && !string.IsNullOrEmpty(arrdbrace[1]))
                            {
                                f_inthroffset = Convert.ToInt32(arrdbrace[0]);
                                f_intminoffset = Convert.ToInt32(arrdbrace[1]);
                            }

                        }
                        else
                        {
                            // No sign anywhere in the display name means an offset of zero. It is
                            // written as "0000" with no leading sign, unlike the signed names
                            // produced above.
                            f_inthroffset = 0;
                            f_intminoffset = 0;
                            f_strofsetname = "0000";

                        }
                    }
                    else
                    {
                        // A zone with no display name keeps zero offsets and a null offset name.
                        m_objLogFile.LogDebug("display name is null in getoffset");
                    }
                }
                catch (Exception ex)
                {
                    // The struct is a value type, so fields set before the failure remain on the
                    // caller's copy. GetAllTimeZones caches that copy whether or not parsing
                    // succeeded.
                    m_objLogFile.LogError("struct StructTimeZone ->", "getoffset() :", ex);
                }
            }
        }
        #endregion

        #region Constants
        /// <summary>
        /// Prefix of every mail folder path built in GetFolderItems: "\\" + mailbox name + "\" +
        /// folder + "\".
        /// </summary>
        internal const string MAILBOX_PATH_SEP = "\\\\";
        /// <summary>
        /// A single backslash character at runtime, while MAILBOX_PATH_SEP holds two.
        /// </summary>
        internal const string FOLDER_PATH_SEP = "\\";

        #endregion

        #region Delegates
        /// <summary>
        /// The item delegates take Object. The receiver gets a Mail, AppointmentItem, ContactItem,
        /// TaskItem or JournalItem and has to cast it to the type that matches the event.
        /// </summary>
        public delegate void NSFCalendarFound(Object p_obj);
        /// <summary>
        /// Carries the folder id and the number of view entries visited. It is raised once at the
        /// end of GetFolderItems.
        /// </summary>
        public delegate void FolderCompletion(ClsFolderCompletion p_obj);
        public delegate void NSFContactFound(Object p_obj);
        public delegate void NSFTaskFound(Object p_obj);
        public delegate void NSFEmailFound(Object p_obj);
        public delegate void NSFJournalFound(Object p_obj);
        /// <summary>
        /// Receives the whole-number percentage that CalculatePercent derives from the running
        /// entry count and the total of all registered views.
        /// </summary>
        public delegate void GetPercent(int p_obj);
        /// <summary>
        /// Receives each attachment that getrelateditemlist or getAttachmentList builds from a
        /// parsed mail object.
        /// </summary>
        public delegate void AttachmentFound(Attachment p_obj);

        #endregion

        #region Events
        /// <summary>
        /// Raised from GetFolderItems only while the ($Meetings) view is walked, and from
        /// GetCalendarFromID when that call asks for an event.
        /// </summary>
        public event NSFCalendarFound eCalendarFound;
        /// <summary>
        /// Raised for every Person or DPABperson document when contacts are selected, in whichever
        /// folder the document appears.
        /// </summary>
        public event NSFContactFound eContactFound;
        public event NSFTaskFound eTaskFound;
        /// <summary>
        /// Raised once per converted mail, after its folder path is set and after its EML path has
        /// been recorded in the caller's per-folder dictionary.
        /// </summary>
        public event NSFEmailFound eEmailFound;
        /// <summary>
        /// Raised for every journal document when journals are selected; journal entries get no
        /// date filter.
        /// </summary>
        public event NSFJournalFound eJournalFound;
        /// <summary>
        /// Raised after every view entry, so a folder of 500 entries raises it 500 times, even for
        /// entries that were skipped.
        /// </summary>
        public event GetPercent eGetPercent;
        /// <summary>
        /// Raised once per attachment by getrelateditemlist and getAttachmentList, including
        /// attachments whose bytes ExcludeAll keeps off disk.
        /// </summary>
        public event AttachmentFound OnAttachmentFound;
        /// <summary>
        /// Raised at the end of GetFolderItems, also after an exception inside the walk. It is not
        /// raised when the view name is not found, because that path returns early.
        /// </summary>
        public event FolderCompletion OnFolderCompletion;


        #endregion

        #region Public Varaibles
        /// <summary>
        /// Static so the nested StructTimeZone can log without a reader instance.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("NsfReader");
        /// <summary>
        /// Prefix for log entries. Every constructor sets it, and each method passes it to the
        /// logger together with its own function name.
        /// </summary>
        public string CLASS_NAME;
        #endregion

        #region Private Varaibles
        /// <summary>
        /// Registry key name to StructTimeZone. It is filled by GetAllTimeZones and read by
        /// TimezoneConversion, so GetAllTimeZones has to run first or every lookup returns an empty
        /// zone.
        /// </summary>
        Hashtable m_objHashTimeZone;

        /// <summary>
        /// ApptUNID values of appointments already converted. A later document with the same
        /// ApptUNID is skipped, which stops each repeat instance of a meeting from becoming its own
        /// appointment.
        /// </summary>
        ArrayList m_objListOfAppt;

        /// <summary>
        /// Shared by every reader in the process. LoadDominoAssembly creates it only once, and
        /// CloseSession only drops the reference.
        /// </summary>
        public static Domino.NotesSession m_lotesNotesSession = null;
        /// <summary>
        /// Opened by initialiseNotesDB during getFolders and then used by GetFolderItems,
        /// ReturnFolderID and the GetXFromID lookups. getFolders has to run before any of them, or
        /// each call throws and logs.
        /// </summary>
        public Domino.NotesDatabase m_objNotesDB;
        ArrayList m_objListOfToDoUNID;

        /// <summary>
        /// Supplies the number used as each EML file name in createEml.
        /// </summary>
        Random m_objRandom;

        /// <summary>
        /// Path of the database file that getFolders opens through initialiseNotesDB.
        /// </summary>
        internal string m_strNSFName;
        /// <summary>
        /// Text that checkLDAPAddress appends after '@'. Only the LDAP constructor sets it; the
        /// others leave it empty.
        /// </summary>
        string m_domainName;
        /// <summary>
        /// Root for the EML files and for the AttachFolder subfolder. Only the second constructor
        /// sets it; the other two leave it empty.
        /// </summary>
        string m_strEmlFolder;

        /// <summary>
        /// Counter for the "Dup_N" folders that hold attachments whose names already exist. It
        /// grows for the life of the reader and is never reset.
        /// </summary>
        int m_siAttachCnt;
        /// <summary>
        /// Sum of the entry counts of every view registered by ReturnFolderID. It is the divisor
        /// for the progress percentage.
        /// </summary>
        internal int m_intTotalItemCount;
        /// <summary>
        /// Entries visited across all folders so far. GetFolderItems increments it once per view
        /// entry, whether or not the entry was converted.
        /// </summary>
        internal int m_CurrentItemCount;
        /// <summary>
        /// When set by the caller, GetFolderItems stops before the next entry.
        /// </summary>
        public bool m_bStopFlag;
        /// <summary>
        /// Starts as true and is set to false only when a folder loop ends because of m_bStopFlag.
        /// </summary>
        public bool m_bIsScanStopped;
        /// <summary>
        /// Set by createNDLFile to the folder of the last .ndl file it wrote.
        /// </summary>
        public string m_strAttachmentPath;
        /// <summary>
        /// Reader id text written into the AttachmentID of every attachment that getAttachments
        /// extracts.
        /// </summary>
        string m_ReaderID;
        /// <summary>
        /// Only the LDAP constructor sets it. Otherwise it stays false, and checkLDAPAddress
        /// returns each address unchanged.
        /// </summary>
        bool m_LDAPCheck;
        /// <summary>
        /// Read by GetFolderItems to build each mail folder path. This class never assigns it, so
        /// it has to be set from outside before the folders are walked.
        /// </summary>
        public string m_MailBoxName;
        object m_LockObject;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NSFReader()
        {
            CLASS_NAME = "NsfReader Class -> ";
            m_objHashTimeZone = new Hashtable();
            m_objListOfAppt = new ArrayList();
            m_objListOfToDoUNID = new ArrayList();
            m_objRandom = new Random();
            m_strNSFName = string.Empty;
            m_domainName = string.Empty;
            m_strEmlFolder = string.Empty;
            // The three constructors share this initialisation. Any new field must be set in all
            // of them.
            m_bIsScanStopped = true;
            m_ReaderID = string.Empty;
            m_LockObject = new object();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_strSourcePath"></param>
        /// <param name="p_strEmlFolder"></param>
        /// <param name="p_ReaderId"></param>
        public NSFReader(string p_strSourcePath, string p_strEmlFolder, Guid p_ReaderId)
        {
            CLASS_NAME = "NsfReader Class -> ";
            m_objHashTimeZone = new Hashtable();
            m_objListOfAppt = new ArrayList();
            m_objListOfToDoUNID = new ArrayList();
            m_objRandom = new Random();
            m_strNSFName = string.Empty;
            m_domainName = string.Empty;
            m_strEmlFolder = string.Empty;
            m_bIsScanStopped = true;
            m_ReaderID = string.Empty;
            m_LockObject = new object();
            // The source path replaces the empty default assigned a few lines above.
            m_strNSFName = p_strSourcePath;
            m_strEmlFolder = p_strEmlFolder;
            // The default Guid format: 32 hexadecimal digits in five hyphen-separated groups.
            m_ReaderID = p_ReaderId.ToString();
        }

        /// <summary>
        /// Used when LDAP-style names (CN=.../O=...) are rewritten into "name@DomainName"
        /// addresses.
        /// </summary>
        public NSFReader(bool LDAPCheck, string DomainName, string p_strNSFFile, Guid p_ReaderId)
        {
            CLASS_NAME = "NsfReader Class -> ";
            m_objHashTimeZone = new Hashtable();
            m_objListOfAppt = new ArrayList();
            m_objListOfToDoUNID = new ArrayList();
            m_objRandom = new Random();
            m_strNSFName = string.Empty;
            m_domainName = string.Empty;
            m_strEmlFolder = string.Empty;
            m_bIsScanStopped = true;
            m_ReaderID = string.Empty;
            m_LockObject = new object();

            // This constructor does not set m_strEmlFolder, so it keeps the empty value assigned
            // above.
            m_LDAPCheck = LDAPCheck;
            m_domainName = DomainName;
            m_strNSFName = p_strNSFFile;
            m_ReaderID = p_ReaderId.ToString();
        }
        #endregion
        #region methods
        /// <summary>
        /// Returns the first value under HKCR\Lotus.NotesSession\CurVer, which names the registered
        /// session class. The result can be passed to LoadDominoAssembly. Without the key, it
        /// returns an empty string.
        /// </summary>
        public string ReadRegistry()
        {
            const string CONST_READ_REGISTRY = "ReadRegistry()";
            // Stays empty unless a value is found, so a missing key, a key with no values and a
            // failure all return the empty string.
            string str = string.Empty;
            // The value found here is compared with the version cases in LoadDominoAssembly, for
            // example "Lotus.NotesSession.7.0".
            const string LNK_PATH = "Lotus.NotesSession\\CurVer";
            try
            {
                // OpenSubKey opens the key read-only and returns null when it is absent, which the
                // next check turns into an early empty result.
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(LNK_PATH);
                if (key == null)
                    return str;
                // The key's default value, when it is set, is listed here with an empty name.
                var subkeys = key.GetValueNames();
                foreach (var subkey in subkeys)
                {
                    // Only the first value is used; the loop exits right after it.
                    str = key.GetValue(subkey).ToString();
                    break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_READ_REGISTRY, ex);
            }
            return str;
        }

        /// <summary>
        /// FUnction to load the Domino Assembly
        /// </summary>
        /// <returns></returns>
        public Domino.NotesSession LoadDominoAssembly(string p_strNotesVersion)
        {
            const string FUNCTION_NAME = "LoadDominoAssembly()";
            try
            {
            
                Assembly objAssembly = null;
                // Any other string, including the empty result that ReadRegistry gives when its
                // key is missing, loads the copy under Assembly\Default.
                switch (p_strNotesVersion)
                {
                    case "Lotus.NotesSession.6.5":
                        // Each version's interop assembly sits in its own folder,
                        // Assembly\<version>, below the application's base directory.
                        objAssembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\6.5\Interop.Domino.dll"));
                        break;

                    case "Lotus.NotesSession.6.53":
                        objAssembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\6.53\Interop.Domino.dll"));
                        break;

                    case "Lotus.NotesSession.7.0":
                        objAssembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\7.0\Interop.Domino.dll"));
                        break;

                    default:
                        objAssembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\Default\Interop.Domino.dll"));
                        break;
                }

                // The assembly is loaded and scanned on every call, even when a session already
                // exists. A load failure then only logs, and the existing session is still
                // returned.
                Type[] typeslist = objAssembly.GetTypes();
                Type objType = null;

                foreach (Type type in typeslist)
                {
                    // The first type whose simple name is NotesSessionClass is used. With no match
                    // objType stays null, CreateInstance below throws, and the session stays null.
                    if (type.Name == "NotesSessionClass")
                    {
                        objType = type;
                        break;
                    }
                }
                // The session is created only on the first successful call. Later calls return the
                // existing session, even if they name a different version.
                if (m_lotesNotesSession == null)
                {
                    m_lotesNotesSession = (Domino.NotesSession)Activator.CreateInstance(objType);
                    // Initialize(null) starts the session without passing a password.
                    m_lotesNotesSession.Initialize(null);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown; the caller learns of them only through a
                // null result on the first call.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }

            // Returns null if loading or initialising failed on the first call.
            return m_lotesNotesSession;
        }

        //<summary>
        //function to replace empty character to ".".
        //</summary>
        //<param name="f_strEmailAddr"></param>
        //<returns></returns>
        private string str_LDAPreplace(string f_strEmailAddr)
        {
            const string FUNCTION_NAME = "str_LDAPreplace()";
            // Built one character at a time, so "John Doe" becomes "John.Doe". A null input throws
            // at ToCharArray, and the method then returns the empty string.
            string value = "";
            try
            {
                char[] arrEmailAddress = f_strEmailAddr.ToCharArray();
                for (int sicnt = 0; sicnt < arrEmailAddress.Length; sicnt++)
                {
                    if (arrEmailAddress[sicnt] != ' ')
                    {
                        value = value + arrEmailAddress[sicnt];
                    }
                    else
                    {
                        value = value + ".";
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return value;
        }

        //function for modify LDAP address.
        //result will be Email Address merge with the domain.
        private string checkLDAPAddress(string f_strEmailAddress, bool p_bIsLDAP)
        {
            const string FUNCTION_NAME = "checkLDAPAddress()";
            // Stays empty on failure, so a null address with the LDAP option on returns the empty
            // string instead of throwing.
            string FullEmailAddress = "";
            try
            {
                
                // With the LDAP option off, addresses pass through unchanged.
                if (p_bIsLDAP == false)
                    return f_strEmailAddress;

                string Address;
                // The "CN=" test is case-sensitive; a lowercase "cn=" value goes through the else
                // branch unchanged.
                if (f_strEmailAddress.Contains("CN="))
                {
                    // A value with "CN=" but no '/' enters neither inner branch, so the empty
                    // FullEmailAddress is returned for it.
                    if (f_strEmailAddress.Contains("/"))
                    {
                        // The length IndexOf("/") - 3 is right when "CN=" starts the string. For
                        // "CN=John Doe/O=Org" the '/' is at 11, so 8 characters are taken: "John
                        // Doe".
                        Address = f_strEmailAddress.Substring(f_strEmailAddress.IndexOf("CN=") + 3, f_strEmailAddress.IndexOf("/") - 3);
                        // For "CN=/O=Org" the '/' sits at index 3, so the length is 0 and Address
                        // is empty. The original text is then kept.
                        if (Address != "")
                        {
                            // Spaces become dots before the domain is added, so "John Doe" ends as
                            // "John.Doe@" followed by m_domainName.
                            Address = str_LDAPreplace(Address);
                            Address = Address + "@";
                            Address = Address + m_domainName;

                            FullEmailAddress = FullEmailAddress + Address;
                        }
                        else
                        {
                            FullEmailAddress = FullEmailAddress + f_strEmailAddress;
                        }
                    }
                }
                else
                {
                    FullEmailAddress = FullEmailAddress + f_strEmailAddress;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return FullEmailAddress;
        }
        internal bool CloseSession()
        {

            // Clears the static session for every reader in the process. The next
            // LoadDominoAssembly call creates a new one.
            m_lotesNotesSession = null;
            // Always returns true.
            return true;
        }

        /// <summary>
        /// Function to initialise the Database Member
        /// </summary>
        /// <param name="p_strFilePath"></param>
        /// <returns></returns>
        internal bool initialiseNotesDB(string p_strFilePath)
        {
            const string FUNCTION_NAME = "initialiseNotesDB()";
            try
            {
               // An empty server name opens the file on the local machine. On failure the
               // exception is logged and false is returned.
               m_objNotesDB = m_lotesNotesSession.GetDatabase("", p_strFilePath, false);
                
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the map from view name to a new FolderID for every folder to scan. It returns
        /// null when the database cannot be opened.
        /// </summary>
        public Dictionary<string, FolderID> getFolders(MailboxID p_objMailBoxID)
        {
            const string FUNCTION_NAME = "getFolders()";
            // Keys are view names exactly as passed to GetView; values carry the generated folder
            // ids.
            Dictionary<string, FolderID> objFolderDictionaty = new Dictionary<string, FolderID>();
            try
            {
              
                FolderID objFolderID = new FolderID();
                // A failed open leaves m_objNotesDB null, so the check below returns null.
                if (!initialiseNotesDB(m_strNSFName))
                {
                    m_objNotesDB = null;
                }
                if (m_objNotesDB == null)
                {
                    m_objLogFile.LogDebug(CLASS_NAME + FUNCTION_NAME + " [Database object is null] :");
                    // null, not an empty dictionary, tells the caller that the database could not
                    // be opened.
                    return null;
                }
                // If Views is not an object array, the cast gives null and the foreach below
                // throws. The outer catch then returns only the system views registered before it.
                object[] notesView = m_objNotesDB.Views as object[];
                // The system views are registered first, so their names are always present. The
                // IsFolder checks below then find them as existing keys.
                ReturnFolderID("($All)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($Sent)", p_objMailBoxID,ref objFolderDictionaty);
                ReturnFolderID("($Trash)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($Inbox)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($Journal)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($JunkMail)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($Drafts)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($Meetings)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($People)", p_objMailBoxID, ref objFolderDictionaty);
                ReturnFolderID("($ToDo)", p_objMailBoxID,ref objFolderDictionaty);
                // Every view is visited. The two contact views are added even though they are not
                // folders. Other folders are added once each, because each call is guarded by
                // ContainsKey.
                foreach (var item in notesView)
                {
                    Domino.NotesView objNotesView = null;
                    try
                    {
                        // An entry that is not a NotesView gives null here. Reading Name in the
                        // next check then throws, and the inner catch logs it and moves on to the
                        // next view.
                        objNotesView = item as Domino.NotesView;
                        
                        // Matched by exact, case-sensitive name.
                        if (objNotesView.Name == "(Recent Contacts)" || objNotesView.Name == "My Contacts")
                        {
                            if (!objFolderDictionaty.ContainsKey(objNotesView.Name))
                            {
                                ReturnFolderID(objNotesView.Name, p_objMailBoxID, ref objFolderDictionaty);
                            }
                        }
                        // Each folder is added once. A ($...) system folder registered above is
                        // skipped here by ContainsKey, so its entries are not counted twice.
                        if ((objNotesView != null) && objNotesView.IsFolder && (!objFolderDictionaty.ContainsKey(objNotesView.Name)))
                        {
                            ReturnFolderID(objNotesView.Name, p_objMailBoxID,ref objFolderDictionaty);
                        }

                        // This check is covered by the one above it. Any folder it matches is
                        // already a key by this point.
                        if ((objNotesView != null) && objNotesView.IsFolder && (!objNotesView.Name.StartsWith("($")) && (!objFolderDictionaty.ContainsKey(objNotesView.Name)))
                        {
                            ReturnFolderID(objNotesView.Name, p_objMailBoxID, ref objFolderDictionaty);
                        }
                        if (objNotesView != null)
                        {
                            // Views are released as soon as they are checked, so COM references do
                            // not pile up over a database with many views.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objNotesView);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(item);
                        }
                        objNotesView = null;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [For Loop] :", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error outside the loop still returns the entries collected so far.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return objFolderDictionaty;
        }

        /// <summary>
        /// Gets the Items associated with the Folder Id
        /// </summary>
        /// <param name="p_objFolderId"></param>
        /// <param name="p_objFilter"></param>
        /// <param name="p_objMode"></param>
        /// <returns></returns>
        internal uint GetFolderItems(  FolderID p_objFolderId, Filter p_objFilter, Mode p_objMode,LotusNotesReader p_objNotesReader,string p_FolderPath,ref Dictionary<string, MailItem> p_FolderDic, AttachFilterOptions p_AttachFilterObj)
        {
            const string FUNCTION_NAME = "GetFolderItems()";
            string strFolderId = string.Empty;
            Mail objMail = null;
            AppointmentItem objAppointmentItem = null;
            TaskItem objTaskItem = null;
            ContactItem objContactItem = null;
           
            JournalItem objJournalItem = null;
            Domino.NotesView objNotesView = null;
            Domino.NotesDocument objNotesCurrentDoc = null;
            string strFolderName = string.Empty;
            string strFolderPath = string.Empty;
            
            // Counts only items that were converted and raised; it becomes the return value.
            uint sucessItemCount = 0;

            // Stays 0 when the view is missing or empty, and the completion event then reports 0.
            int intItemCount = 0;
            string strEmlFolderPath = string.Empty;
           
            try
            {
                strFolderId = p_objFolderId.m_strFolderID;

                AttachFilterOptions AttachFilter = p_AttachFilterObj;
                // The same text is the name used to look up the view and the base of the mail
                // folder path.
                strFolderPath = p_FolderPath;
                // Attachments for every item in the folder are extracted under <eml
                // folder>\AttachFolder.
                strEmlFolderPath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder";
                // Views are looked up by name (p_FolderPath), not by the generated folder id.
                objNotesView = m_objNotesDB.GetView(strFolderPath);
                // A missing view returns 0 here, before the completion event at the end, so
                // OnFolderCompletion is not raised for it.
                if (objNotesView == null)
                {
                    
                    return 0;
                }

                // An empty view skips the loop and only logs. The completion event still fires,
                // with a count of 0.
                if (objNotesView.AllEntries.Count > 0)
                {
                    objNotesCurrentDoc = objNotesView.GetFirstDocument();
                    // The loop runs over AllEntries.Count but moves with GetNextDocument. A null
                    // document still costs one step and still advances the progress count.
                    intItemCount = objNotesView.AllEntries.Count;
                    for (int i = 0; i < intItemCount; i++)
                    {
                        // The stop flag is checked once per entry, so a stop takes effect between
                        // documents.
                        if (m_bStopFlag == true)
                        {
                            m_bIsScanStopped = false;
                            break;
                        }
                        m_CurrentItemCount++;
                        // A null current document skips all conversion but still raises progress
                        // below.
                        if (objNotesCurrentDoc != null)
                        {
                            // The first value of the Form item decides how the document is
                            // treated. An empty Form is handled as mail.
                            string strCurInboxDocForm = (objNotesCurrentDoc.GetItemValue("Form") as object[])[0] as string;
                            #region For Email

                            // Mail forms are compared after ToUpper, while the calendar, task,
                            // contact and journal forms below are compared exactly. A null Form
                            // value is not "", so ToUpper throws and the outer catch ends this
                            // folder.
                            if (strCurInboxDocForm == "" || strCurInboxDocForm.ToUpper() == "MEMO" || strCurInboxDocForm.ToUpper() == "REPLY" || strCurInboxDocForm.ToUpper() == "RETURN RECEIPT" || strCurInboxDocForm.ToUpper() == "PERSONAL STATIONERY" || strCurInboxDocForm.ToUpper() == "BOOKMARK" || strCurInboxDocForm.ToUpper() == "NONDELIVERY REPORT")
                            {
                                // Reset for each document, so a mail built for an earlier entry is
                                // never raised again.
                                objMail = null;
                                // bCkhAll selects every item type; otherwise only bCkhMail turns
                                // on mail conversion.
                                if ((p_objFilter.ObjChkItem.bCkhMail == true) || (p_objFilter.ObjChkItem.bCkhAll == true))
                                {
                                    #region Date range for mail
                                    if (p_objFilter.bIsEmailFilter)
                                    {
                                        DateTime emailDate = DateTime.MinValue;
                                        emailDate = readDates(objNotesCurrentDoc, "DeliveredDate");

                                        // DeliveredDate is missing on mail that was never
                                        // received, such as sent items, so PostedDate is used
                                        // instead.
                                        if (emailDate == DateTime.MinValue)
                                        {
                                            emailDate = readDates(objNotesCurrentDoc, "PostedDate");

                                        }

                                        // The From and To days themselves are in the range.
                                        if (emailDate.Date >= p_objFilter.ObjDateMailFrom.Date && emailDate.Date <= p_objFilter.ObjDateMailTo.Date)
                                        {
                                            objMail = AddMailTableData(strEmlFolderPath, objNotesCurrentDoc, m_lotesNotesSession, p_objFilter.bIsHTML, p_objNotesReader, p_objFolderId, AttachFilter);
                                        }
                                    }
                                    else
                                    {
                                        // Without the mail date filter, every document with a mail
                                        // form is converted.
                                        objMail = AddMailTableData(strEmlFolderPath, objNotesCurrentDoc, m_lotesNotesSession, p_objFilter.bIsHTML, p_objNotesReader, p_objFolderId, AttachFilter);
                                    }
                                    #endregion
                                }
                                // AddMailTableData returns the Mail it started with when
                                // conversion throws partway, so a partly converted mail is still
                                // raised and counted here.
                                if (objMail != null)
                                {
                                    objMail.m_strFolderPath = p_FolderPath;
                                    // System view names such as "($Inbox)" are shortened to "Inbox"
                                    // for the folder path.
                                    if (objMail.m_strFolderPath.Contains("($") && objMail.m_strFolderPath.Contains(")"))
                                    {
                                        objMail.m_strFolderPath = objMail.m_strFolderPath.TrimEnd(')');
                                        objMail.m_strFolderPath = objMail.m_strFolderPath.TrimStart('(');
                                        objMail.m_strFolderPath = objMail.m_strFolderPath.TrimStart('$');
                                    }
                                    // With mailbox name "Box" and view "($Inbox)", the path
                                    // becomes two backslashes, then "Box\Inbox", then a trailing
                                    // backslash: "\\Box\Inbox\".
                                    objMail.m_strFolderPath = MAILBOX_PATH_SEP + m_MailBoxName + "\\" + objMail.m_strFolderPath + "\\";
                                    string strUniqueMailId = objMail.m_objMail_ID.GetUniqueID();
                                    m_objLogFile.LogInformation("count---------" +p_FolderDic.Count);
                                    // The mail's EML path is recorded under its unique id in the
                                    // caller's per-folder list. It is recorded only once, and only
                                    // when an EML file was written.
                                    if (p_FolderDic.ContainsKey(p_objFolderId.m_strFolderID))
                                    {
                                        m_objLogFile.LogInformation("folder id is  present--" + p_objFolderId.m_strFolderID);
                                        // The MailItem stored for this folder is changed in place;
                                        // the dictionary itself is passed by ref but never
                                        // replaced.
                                        MailItem objNewMailitem = p_FolderDic[p_objFolderId.m_strFolderID];
                                        if (objNewMailitem.MailList == null)
                                        {
                                            // MailList is created on first use for this folder.
                                            objNewMailitem.MailList = new Dictionary<string, String>();
                                        }
                                        if (!objNewMailitem.MailList.ContainsKey(strUniqueMailId) && objMail != null && !string.IsNullOrEmpty(objMail.m_strEMLFilePath))
                                        {
                                            objNewMailitem.MailList.Add(strUniqueMailId, objMail.m_strEMLFilePath);
                                        }
                                    }
                                    else
                                    {
                                        m_objLogFile.LogInformation("folder id is not present---" + p_objFolderId.m_strFolderID);
                                    }
                                    if (this.eEmailFound != null)
                                    {
                                        eEmailFound(objMail);
                                    }

                                    sucessItemCount = sucessItemCount + 1;
                                }
                            }
                            #endregion

                            #region For Calendar

                            // Appointments and notices are converted only while the ($Meetings)
                            // view is being walked. The same documents seen through other folders
                            // are skipped here.
                            if (strCurInboxDocForm == "Appointment" || strCurInboxDocForm == "Notice")
                            {
                                // The comparison uses the live view name, so the same documents
                                // reached through ($All) or any other folder add nothing.
                                if (objNotesView.Name.Equals("($Meetings)"))
                                {
                                    objAppointmentItem = null;
                                    // Calendar items need bCkhCalendar or bCkhAll.
                                    if ((p_objFilter.ObjChkItem.bCkhCalendar == true) || (p_objFilter.ObjChkItem.bCkhAll == true))
                                    {
                                        #region Date range for Calender
                                        if (p_objFilter.bIsCalFilter)
                                        {
                                            DateTime calendarDate = DateTime.MinValue;
                                            calendarDate = readDates(objNotesCurrentDoc, "STARTDATETIME");

                                            if (calendarDate == DateTime.MinValue)
                                            {
                                                calendarDate = readDates(objNotesCurrentDoc, "StartDate");

                                            }


                                            // Same date rule as mail. For entries
                                            // without STARTDATETIME, StartDate is used.
                                            if (calendarDate.Date >= p_objFilter.ObjDateCalFrom.Date && calendarDate.Date <= p_objFilter.ObjDateCalTo.Date)
                                            {
                                                // addCalendarTableData returns null for cancelled
                                                // notices and for an ApptUNID already converted, so
                                                // those documents add nothing.
                                                objAppointmentItem = addCalendarTableData(objNotesCurrentDoc, strEmlFolderPath, p_objFolderId, p_objMode);
                                            }
                                        }
                                        else
                                        {
                                            objAppointmentItem = addCalendarTableData(objNotesCurrentDoc, strEmlFolderPath, p_objFolderId, p_objMode);
                                        }

                                        #endregion
                                    }

                                    if (objAppointmentItem != null)
                                    {
                                        if (eCalendarFound != null)
                                        {
                                            eCalendarFound(objAppointmentItem);
                                        }

                                        sucessItemCount = sucessItemCount + 1;
                                    }
                                }
                            }
                            #endregion

                            #region For ToDo
                            if (strCurInboxDocForm == "Task")
                            {
                                if (objNotesView.Name.Equals("($ToDo)"))
                                {
                                    objTaskItem = null;
                                    if ((p_objFilter.ObjChkItem.bCkhTask == true) || (p_objFilter.ObjChkItem.bCkhAll == true))
                                    {
                                        #region Date range for ToDO
                                        if (p_objFilter.bIsTaskFilter)
                                        {
                                            DateTime taskDate = DateTime.MinValue;
                                            // Only STARTDATETIME is checked, with no fallback. A
                                            // task without it reads as MinValue and falls outside
                                            // any real range when the filter is on.
                                            taskDate = readDates(objNotesCurrentDoc, "STARTDATETIME");
                                            // The task date filter reuses the calendar From/To
                                            // dates.
                                            if (taskDate.Date >= p_objFilter.ObjDateCalFrom.Date && taskDate.Date <= p_objFilter.ObjDateCalTo.Date)
                                            {
                                                objTaskItem = addToDoTableData(objNotesCurrentDoc, strEmlFolderPath, p_objFolderId);
                                            }
                                        }
                                        else
                                        {
                                            objTaskItem = addToDoTableData(objNotesCurrentDoc, strEmlFolderPath, p_objFolderId);
                                        }
                                        #endregion
                                    }

                                    // The event fires and the count increases only when a task
                                    // was converted.
                                    if (objTaskItem != null)
                                    {
                                        if (this.eTaskFound != null)
                                        {
                                            eTaskFound(objTaskItem);
                                        }

                                        sucessItemCount = sucessItemCount + 1;
                                    }
                                }
                            }
                            #endregion

                            #region For Contact

                            // Contacts are converted in whichever folder they are found.
                            if (strCurInboxDocForm == "Person" || strCurInboxDocForm == "DPABperson")
                            {
                                objContactItem = null;
                                // Contacts are never date-filtered.
                                if ((p_objFilter.ObjChkItem.bCkhContact == true) || (p_objFilter.ObjChkItem.bCkhAll == true))
                                {

                                    objContactItem = addContactTableData(objNotesCurrentDoc, strEmlFolderPath, p_objFolderId, p_objMode);
                                }

                                // addContactTableData creates its item before reading any field
                                // and returns it even after a failure, so every selected contact
                                // document is raised and counted.
                                if (objContactItem != null)
                                {
                                    if (this.eContactFound != null)
                                    {
                                        eContactFound(objContactItem);
                                    }

                                    sucessItemCount = sucessItemCount + 1;
                                }
                            }
                            #endregion

                            #region For Journal

                            // Journal entries are not date-filtered, and the event fires only when
                            // the journal type is selected.
                            if (strCurInboxDocForm == "Journal" || strCurInboxDocForm == "JournalEntry")
                            {
                                // Journal items need bCkhJournal or bCkhAll.
                                if ((p_objFilter.ObjChkItem.bCkhJournal == true) || (p_objFilter.ObjChkItem.bCkhAll == true))
                                {
                                    DateTime journalDate = DateTime.MinValue;
                                    journalDate = readDates(objNotesCurrentDoc, "DiaryDate");
                                    objJournalItem = addJournalTableData(objNotesCurrentDoc, strEmlFolderPath, p_objFolderId);

                                    if (this.eJournalFound != null)
                                    {
                                        eJournalFound(objJournalItem);
                                    }
                                    sucessItemCount = sucessItemCount + 1;
                                }
                            }
                            #endregion
                        }
                        // Progress is raised after every entry, including skipped ones.
                        int intCount = CalculatePercent(m_CurrentItemCount, m_intTotalItemCount);
                        if (this.eGetPercent != null)
                        {
                            eGetPercent(intCount);
                        }

                        // Each document is advanced relative to the current one. A null current
                        // document ends the walk early through an exception.
                        objNotesCurrentDoc = objNotesView.GetNextDocument(objNotesCurrentDoc);
                    }

                }
                else
                {
                    // Reached when AllEntries.Count is 0.
                    m_objLogFile.LogDebug(objNotesView.Name + " contains NO ENTRY");
                }
            }
            catch (Exception ex)
            {
                // An exception while handling any one document lands here and ends the walk over
                // the rest of the folder. The completion event below still fires.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
            }
            if (OnFolderCompletion != null)
            {
                ClsFolderCompletion objClsFolderCmp = new ClsFolderCompletion();
                objClsFolderCmp.m_objFolderID = p_objFolderId;
                // Reports the number of view entries, not the number of converted items.
                objClsFolderCmp.m_uiFolderItemsCnt = (uint)intItemCount;
                OnFolderCompletion(objClsFolderCmp);
            }
            return sucessItemCount;
        }
        #endregion

        /// <summary>
        /// Integer percentage of p_intCurrentCount in p_intTotalCount, rounded down. For example,
        /// 37 of 250 gives 3700 / 250 = 14. A total of zero returns 0.
        /// </summary>
        public int CalculatePercent(int p_intCurrentCount, int p_intTotalCount)
        {
            const string FUNCTION_NAME = "CalculatePercent()";
            int percent = 0;
            try
            {
                if (p_intTotalCount != 0)
                {
                    // The product is computed in int before dividing, so above about 21.4 million
                    // entries it wraps when overflow checking is off.
                    percent = (p_intCurrentCount * 100) / (p_intTotalCount);
                }
                else
                {
                    m_objLogFile.LogDebug(FUNCTION_NAME + " throw new divide-by-Zero-Exception");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return percent;
        }
        /// <summary>
        /// Registers view p_strKey under a new random folder id. A missing view adds nothing, and
        /// an existing key keeps its first id.
        /// </summary>
        public void ReturnFolderID(string p_strKey, MailboxID p_objMailBoxID, ref Dictionary<string, FolderID> p_objFoldDic)
        {
            string strFunction = "ReturnFolderID";
            FolderID objFoldId = null;
            Domino.NotesView objNotesView = null;
            try
            {
                // GetView takes the view name. A name the database lacks gives null, and nothing
                // is then registered or counted.
                objNotesView = m_objNotesDB.GetView(p_strKey);

                if (objNotesView != null)
                {
                    // The total is increased before the duplicate check, so a view passed in twice
                    // is counted twice.
                    m_intTotalItemCount += objNotesView.AllEntries.Count;
                    // A fresh GUID on each call. The id is not derived from the view, so ids
                    // differ between two scans of the same database.
                    string strFolderID = System.Guid.NewGuid().ToString();
                    // Every folder gets the generic folder type, whatever the view is.
                    objFoldId = new FolderID(p_objMailBoxID.m_strReaderID, p_objMailBoxID.m_strMailboxID, strFolderID, (FolderType)(Enum.Parse(typeof(FolderType), Enum.GetName(typeof(FolderType), FolderType.FOLDER_GENERIC))));
                    if (!p_objFoldDic.ContainsKey(p_strKey))
                    {
                        p_objFoldDic.Add(p_strKey, objFoldId);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunction, ex);
            }

        }

        //<summary>
        //function to get the email Id on the basis of whether its external or internal.
        //</summary>
        //<param name="p_strEmailID"></param>
        //<returns></returns>
        private string getFormattedID(string p_strEmailID)
        {
            const string FUNCTION_NAME = "getFormattedID()";
            try
            {
                
                // Null or empty input is returned unchanged.
                if (p_strEmailID != "" && p_strEmailID != null)
                {
                    // Both angle brackets must be present, but their order is not checked.
                    if (p_strEmailID.Contains("<") && p_strEmailID.Contains(">"))
                    {
                        int CharacterIndex = p_strEmailID.IndexOf("<");
                        // Keeps everything after the first '<', so "Name <user@host>" becomes
                        // "user@host>", and TrimEnd then drops the '>'. Text after the '>' would
                        // remain, because TrimEnd only strips trailing '>' characters.
                        p_strEmailID = p_strEmailID.Substring(CharacterIndex + 1);
                        p_strEmailID = p_strEmailID.TrimEnd('>');
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return p_strEmailID;
        }

        /// <summary>
        /// Function to get the Integer Equivalent for Delivery Priority
        /// </summary>
        /// <param name="p_strDelivery"></param>
        /// <returns></returns>
        private int getDeliveryPriority(string p_strDelivery)
        {
            const string FUNCTION_NAME = "getDeliveryPriority()";
            int iPriority = 0;
            try
            {
                // Case-insensitive: "h" gives 2, "l" gives 0, and "n" or any other value gives 1.
                // A null string throws at ToUpper, and the method then returns 0.
                switch (p_strDelivery.ToUpper())
                {
                    case "N": { iPriority = 1; break; }
                    case "L": { iPriority = 0; break; }
                    case "H": { iPriority = 2; break; }
                    default: { iPriority = 1; break; }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return iPriority;
        }

        /// <summary>
        /// function to read the string attributes form the notesdocument
        /// </summary>
        /// <param name="p_objNotesMailDoc"></param>
        /// <param name="p_strkey"></param>
        /// <returns></returns>
        private string readAttribute(Domino.NotesDocument p_objNotesMailDoc, string p_strkey)
        {
            const string FUNCTION_NAME = "readAttribute()";
            string strval = string.Empty;
            try
            {
                // Only the first value is taken, and only when it is a string. A numeric or date
                // first value gives null here, which becomes the empty string.
                strval = (p_objNotesMailDoc.GetItemValue(p_strkey) as Array).GetValue(0) as String;
                if (strval == null)
                {
                    strval = "";
                }
            }
            catch (Exception ex)
            {
                strval = "";
                // Failures for CopyTo return the empty string without a log entry; failures for
                // every other key are logged.
                if (p_strkey != "CopyTo")
                {
                    m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + "[" + p_strkey + "]", ex);
                    
                }
            }
            return strval;


        }

        /// <summary>
        /// function to read the Date attributes form the notesdocument
        /// </summary>
        /// <param name="p_objNotesMailDoc"></param>
        /// <param name="p_strkey"></param>
        /// <returns></returns>
        private DateTime readDates(Domino.NotesDocument p_objNotesMailDoc, string p_strkey)
        {
            const string FUNCTION_NAME = "readDates()";
            DateTime dt = DateTime.MinValue;
            try
            {
                // A DBNull first value leaves dt at MinValue without reaching the cast.
                if (!(p_objNotesMailDoc.GetItemValue(p_strkey) as Array).GetValue(0).Equals(System.DBNull.Value))
                {
                    // A first value whose text is empty also gives MinValue, the value every
                    // caller treats as missing.
                    if (!string.IsNullOrEmpty((p_objNotesMailDoc.GetItemValue(p_strkey) as Array).GetValue(0).ToString()))
                    {
                        // The cast throws if the first value is not a date. The exception is
                        // logged and MinValue is returned.
                        dt = (DateTime)((p_objNotesMailDoc.GetItemValue(p_strkey) as Array).GetValue(0));
                    }
                    else
                    {
                        dt = DateTime.MinValue;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + "[" + p_strkey + "]", ex);
            }
            return dt;
        }

        // function to handle the attachments with the long name. 
        private string handleLongAttachName(string p_strAttachmentName)
        {
            const string FUNCTION_NAME = "handleLongAttachName()";
            string p_strAttachName = "";
            try
            {
                // Tabs are replaced first, and then every character that is invalid in a file
                // name.
                p_strAttachmentName = p_strAttachmentName.Replace("\t", "_");
                char[] invalidChars = Path.GetInvalidFileNameChars();
                foreach (char invalidChar in invalidChars)
                {
                    p_strAttachmentName = p_strAttachmentName.Replace(invalidChar, '_');
                }
                string fileName = Path.GetFileNameWithoutExtension(p_strAttachmentName);
                string fileExtension = Path.GetExtension(p_strAttachmentName);
                char[] arrCountChar = fileName.ToCharArray();
                //Handle the file name more than 50 char.
                if (arrCountChar.Length > 50)
                {
                    fileName = fileName.Substring(0, 49);
                }

                p_strAttachName = fileName + fileExtension;
            }
            catch (Exception ex)
            {
                // After a failure the empty string is returned.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " AttachName [" + p_strAttachmentName + "]", ex);
            }
            return p_strAttachName;
        }

        /// <summary>
        /// function to get the attachments from the notesdocument
        /// </summary>
        /// <param name="p_objDocAttachment"></param>
        /// <param name="p_strAttachmentPath"></param>
        /// <param name="p_strFolderId"></param>
        /// <param name="p_strMailBoxId"></param>
        /// <param name="p_strMailID"></param>
        /// <param name="p_objClassType"></param>
        /// <returns></returns>
        private ArrayList getAttachments(Domino.NotesDocument p_objDocAttachment, string p_strAttachmentPath, string p_strFolderId, string p_strMailBoxId, string p_strMailID, IPMClassType p_objClassType)
        {
            const string FUNCTION_NAME = "getAttachments()";
            ArrayList objAttachmentFileList = null;
            ArrayList arrFile = null;
            string filePathName = null;
            string attachmentGuid = string.Empty;
            string subject = string.Empty;
            Attachment objAttachment = null;
            try
            {
                // Read once, only for the log entries written when an extraction fails.
                subject = this.readAttribute(p_objDocAttachment, "Subject");
                // Created before any item is examined, so the method returns an empty list rather
                // than null when the document has no $FILE items.
                objAttachmentFileList = new ArrayList();
                arrFile = new ArrayList();
                object[] names = p_objDocAttachment.Items as object[];
                string[] arrFileName = null;
                // An Items value that is not an object array makes Length throw; the outer catch
                // then returns the empty list.
                if (names.Length > 0)
                {
                    // The folder is created only when the document has items at all.
                    if (!Directory.Exists(p_strAttachmentPath))
                    {
                        // The folder is created even if none of the items turns out to be a $FILE
                        // attachment.
                        Directory.CreateDirectory(p_strAttachmentPath);
                    }
                    for (int i = 0; i < names.Length; i++)
                    {
                        // A new GUID for each document item, used in the AttachmentID of any
                        // attachment found under that item.
                        attachmentGuid = System.Guid.NewGuid().ToString();
                        AttachmentID objAttachmentID = new AttachmentID(m_ReaderID, p_strMailBoxId, p_strFolderId, p_strMailID, attachmentGuid, p_objClassType);
                        try
                        {
                            if ((names[i] as Domino.NotesItem) != null)
                            {
                                // Item names are compared after ToUpper, so "$File" and "$FILE"
                                // both match.
                                if (((Domino.NotesItem)(names[i] as Domino.NotesItem)).Name.ToUpper() == "$FILE")
                                {
                                    objAttachment = new Attachment();

                                    // A $FILE item holds attachment names. Each name is looked up
                                    // with GetAttachment, and a null value ends that item.
                                    foreach (object itemValue in ((Domino.NotesItem)(names[i] as Domino.NotesItem)).Values as Array)
                                    {
                                        try
                                        {
                                            if (itemValue == null)
                                            {
                                                break;
                                            }
                                            // GetAttachment looks the name up on the document. A
                                            // name it does not find gives null and is skipped.
                                            Domino.NotesEmbeddedObject objEmbed = p_objDocAttachment.GetAttachment(itemValue.ToString()) as Domino.NotesEmbeddedObject;
                                            if (objEmbed != null)
                                            {
                                                String strFileName = objEmbed.Name;
                                                if (!arrFile.Contains(strFileName))
                                                {
                                                    objAttachment.DisplayName = strFileName;
                                                    objAttachment.FileName = strFileName;
                                                    m_objLogFile.LogDebug("FileName ==" + strFileName);
                                                    if (!string.IsNullOrEmpty(strFileName))
                                                    {
                                                        // For a name containing commas, only the part after
                                                        // the last comma is used as the file name.
                                                        if (strFileName.Contains(","))
                                                        {
                                                            arrFileName = strFileName.Split(',');
                                                            strFileName = arrFileName[arrFileName.Length - 1];
                                                        }
                                                        char[] invalidChars = Path.GetInvalidFileNameChars();
                                                        // Each invalid file-name character becomes '_', so
                                                        // "a?b.txt" is saved as "a_b.txt".
                                                        foreach (char invalidChar in invalidChars)
                                                        {
                                                            strFileName = strFileName.Replace(invalidChar, '_');
                                                        }

                                                        // The check is against the shared attachment folder,
                                                        // which also holds files extracted from earlier
                                                        // documents.
                                                        FileInfo ft = new FileInfo(Path.Combine(p_strAttachmentPath, strFileName));
                                                        if (ft.Exists)
                                                        {
                                                            // Each clash gets its own folder (Dup_1, Dup_2,
                                                            // ...), so the original file name is kept.
                                                            m_siAttachCnt = m_siAttachCnt + 1;
                                                            string path = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);

                                                            if (!Directory.Exists(path))
                                                            {

                                                                Directory.CreateDirectory(path);
                                                            }
                                                            filePathName = Path.Combine(path, strFileName);
                                                            try
                                                            {
                                                                objEmbed.ExtractFile(filePathName);
                                                                m_objLogFile.LogDebug("File : " + filePathName);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [ExtractFile()1]", ex);
                                                                m_objLogFile.LogDebug("Attachment Name :: " + strFileName);
                                                                m_objLogFile.LogDebug("Subject Name : " + subject);
                                                            }


                                                        }
                                                        else
                                                        {
                                                            // Without a clash, the file goes straight into the
                                                            // attachment folder under its cleaned name.
                                                            filePathName = Path.Combine(p_strAttachmentPath, strFileName);
                                                            try
                                                            {
                                                                objEmbed.ExtractFile(filePathName);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [ExtractFile()2]", ex);
                                                                m_objLogFile.LogDebug("Attachment Name :: " + strFileName);
                                                                m_objLogFile.LogDebug("Subject Name : " + subject);
                                                            }

                                                        }
                                                    }

                                                    // PathName is the path just written, which after a
                                                    // clash lies inside the Dup_N folder.
                                                    objAttachment.PathName = filePathName;
                                                    // The file is read straight back into memory. If
                                                    // extraction failed above, this throws and the
                                                    // attachment is left out of the list.
                                                    objAttachment.AsArray = File.ReadAllBytes(filePathName);
                                                    objAttachment.Attachment_ID = objAttachmentID;
                                                    objAttachmentFileList.Add(objAttachment);
                                                }
                                            }
                                            if (objEmbed != null)
                                            {
                                                // The embedded object is released for each name so
                                                // that COM objects do not build up across many
                                                // attachments.
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(objEmbed);
                                            }
                                            objEmbed = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure with one name is logged, and the loop
                                            // moves on to the next name of the same item.
                                            m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Inside 2nd For Loop] " , ex);
                                        }
                                        
                                    }

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Inside 1st For Loop] :", ex);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
                m_objLogFile.LogDebug("Subject Name : " + subject);
            }
            return objAttachmentFileList;
        }

        /// <summary>
        /// Builds a Mail for one document. The Notes items go into an NSFProperties bag, createEml
        /// writes them to an EML file, and that file is parsed back into the returned Mail. Only
        /// the size of the first Mail object is carried over.
        /// </summary>
        private Mail AddMailTableData(string p_strAttachPath, Domino.NotesDocument p_objCurrentDoc, Domino.NotesSession p_objLotesSession, bool p_bIsHtml, LotusNotesReader p_objNotesReader, FolderID p_objFolderId, AttachFilterOptions p_AttachFilter)
        {
            const string CONST_ADD_MAIL = "AddMailTableData()";
            string strSubject = "";
            ArrayList arrNdlList = null;
            bool IsDeleted = false;
            String filePath = string.Empty;
            // Collects every value that createEml needs to write the EML file.
            NSFProperties p_objNsfProp = new NSFProperties();
            // Filled while the document is read, and returned as it stands if any step throws
            // before the EML is parsed back.
            Mail objMail = new Mail();
            string strMailGuid = string.Empty;
            string strMailId=string.Empty;
            Conversion objConversion=null;
            AttachFilterOptions AttachFilter = null;
            try
            {
                objMail.m_objCustomPropertiesHash = new Hashtable();
                // Marks the item as a mail note.
                objMail.m_objIPMClassType = IPMClassType.NOTE;
                AttachFilter = p_AttachFilter;
                System.Guid objNewGuid = System.Guid.NewGuid();
                strMailId = objNewGuid.ToString();
                // The mail id is a new GUID on every call, so converting the same document twice
                // gives two different ids.
                MailID objMailID = new MailID(p_objFolderId.m_objMailboxId.m_strReaderID, p_objFolderId.m_objMailboxId.m_strMailboxID, p_objFolderId.m_strFolderID, strMailId);
                objMail.m_objMailID = objMailID;
                try
                {
                    // Read in its own try, so a failure here does not stop the conversion.
                    IsDeleted = p_objCurrentDoc.IsDeleted;
                    p_objNsfProp.IsDeleted = IsDeleted;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + "[IsDeleted] :", ex);
                }

                string strForm = readAttribute(p_objCurrentDoc, "Form");
                string From = readAttribute(p_objCurrentDoc, "INetFrom");
                string DspFrom = readAttribute(p_objCurrentDoc, "dspFrom");
                if (string.IsNullOrEmpty(DspFrom)) DspFrom = readAttribute(p_objCurrentDoc, "From");
                // INetFrom holds the internet address and dspFrom/From the display name. "Name
                // <addr>" is built and then reduced by getFormattedID, so the address wins
                // whenever INetFrom has a real value. A lone "." counts as empty.
                if (string.IsNullOrEmpty(From) || From == ".")
                    From = DspFrom;
                else
                    From = DspFrom + " <" + From + ">";

                // With DspFrom "Name" and INetFrom "user@host", From is "Name <user@host>", and
                // getFormattedID reduces it to "user@host".
                From = getFormattedID(From);
                // Only a "CN=" form that contains '/' is rewritten, so a From built from an
                // internet address passes through unchanged.
                From = checkLDAPAddress(From, m_LDAPCheck);
                // The property bag keeps the display name in From and the address in FromAddr;
                // createEml writes both into the mail.
                p_objNsfProp.From = DspFrom;
                p_objNsfProp.Form = strForm;
                p_objNsfProp.FromAddr = From;
                objMail.SenderName = DspFrom;
                objMail.SenderEmailAddress = From;

                //New attribute added for encryption
                string ConfidentialString = string.Empty;
                ConfidentialString = readAttribute(p_objCurrentDoc, "ConfidentialString");
                p_objNsfProp.ConfidentialString = ConfidentialString;
                // Stored under the key "ConfidentialString" even when the value is empty.
                objMail.m_objCustomPropertiesHash.Add("ConfidentialString", ConfidentialString);

                string strCurSendTo = null;
                string obj_strCurSendTo = null;
                string objEnterSendTo = null;
                string objSendtoPerson = null;

                // Recipients are taken from the first non-empty list in this order: InetSendTo,
                // SendTo, AltSendTo, EnterSendTo. A single "." counts as empty. The values are
                // joined with ';'.
                try
                {
                    //Sendto : 1
                    if ((p_objCurrentDoc.GetItemValue("InetSendTo") as Array).Length > 0)
                    {
                        objSendtoPerson = (p_objCurrentDoc.GetItemValue("InetSendTo") as Array).GetValue(0) as String;
                        if (!string.IsNullOrEmpty(objSendtoPerson) && objSendtoPerson != ".")
                        {
                            // GetItemValue is called again on each pass, and the loop bound is the
                            // item's value count.
                            for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("InetSendTo") as Array).Length; iIndex++)
                            {

                                objEnterSendTo = (p_objCurrentDoc.GetItemValue("InetSendTo") as Array).GetValue(iIndex) as String;
                                if (!string.IsNullOrEmpty(objEnterSendTo) && objEnterSendTo != ".")
                                {
                                    // Removing "CN=", "OU=" and "O=" turns "CN=John
                                    // Doe/OU=Sales/O=Org" into "John Doe/Sales/Org".
                                    objEnterSendTo = objEnterSendTo.Replace("CN=", "");
                                    objEnterSendTo = objEnterSendTo.Replace("OU=", "");
                                    // The removals apply anywhere in the value, not only at the
                                    // start of a name part.
                                    objEnterSendTo = objEnterSendTo.Replace("O=", "");
                                    objEnterSendTo = getFormattedID(objEnterSendTo);
                                    objEnterSendTo = checkLDAPAddress(objEnterSendTo, m_LDAPCheck);
                                    // Entries are joined with ';', and the trailing ';' is removed
                                    // after the loop, so "a;b;" becomes "a;b".
                                    strCurSendTo = strCurSendTo + objEnterSendTo + ";";
                                }
                                objEnterSendTo = null;
                            }
                            if (!string.IsNullOrEmpty(strCurSendTo))
                            {
                                strCurSendTo = strCurSendTo.TrimEnd(';');
                            }
                        }
                        else
                        {
                            // Here the first value is empty or "." readAttribute returns that same
                            // first value, so the result stays empty or "." and the SendTo step
                            // below takes over.
                            objEnterSendTo = checkLDAPAddress(readAttribute(p_objCurrentDoc, "InetSendTo"),m_LDAPCheck);
                            strCurSendTo = objEnterSendTo as string;
                        }
                    }

                    if (string.IsNullOrEmpty(strCurSendTo) || strCurSendTo == ".")
                    {
                        if ((p_objCurrentDoc.GetItemValue("SendTo") as Array).Length > 0)
                        {
                            obj_strCurSendTo = (p_objCurrentDoc.GetItemValue("SendTo") as Array).GetValue(0) as String;
                            if (!string.IsNullOrEmpty(obj_strCurSendTo) && obj_strCurSendTo != ".")
                            {
                                for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("SendTo") as Array).Length; iIndex++)
                                {
                                    objEnterSendTo = (p_objCurrentDoc.GetItemValue("SendTo") as Array).GetValue(iIndex) as String;

                                    // Only null entries are skipped in this loop, so an empty
                                    // entry adds an empty name between separators.
                                    if (objEnterSendTo != null)
                                    {
                                        objEnterSendTo = objEnterSendTo.Replace("CN=", "");
                                        objEnterSendTo = objEnterSendTo.Replace("OU=", "");
                                        objEnterSendTo = objEnterSendTo.Replace("O=", "");
                                        objEnterSendTo = getFormattedID(objEnterSendTo);
                                        objEnterSendTo = checkLDAPAddress(objEnterSendTo, m_LDAPCheck);
                                        strCurSendTo = strCurSendTo + objEnterSendTo + ";";
                                    }
                                    objEnterSendTo = null;
                                }
                                if (!string.IsNullOrEmpty(strCurSendTo))
                                {
                                    strCurSendTo = strCurSendTo.TrimEnd(';');
                                }

                            }
                            else
                            {
                                // As above, the first value is empty or "." here, so the next list
                                // is tried.
                                objEnterSendTo = getFormattedID(readAttribute(p_objCurrentDoc, "SendTo"));
                                strCurSendTo = objEnterSendTo as string;

                            }
                        }
                    }
                    //Sendto AltSent
                    if (string.IsNullOrEmpty(strCurSendTo) || strCurSendTo == ".")
                    {
                        if ((p_objCurrentDoc.GetItemValue("AltSendTo") as Array).Length > 0)
                        {
                            objSendtoPerson = (p_objCurrentDoc.GetItemValue("AltSendTo") as Array).GetValue(0) as String;
                            if (!string.IsNullOrEmpty(objSendtoPerson) && objSendtoPerson != ".")
                            {
                                for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("AltSendTo") as Array).Length; iIndex++)
                                {
                                    objEnterSendTo = (p_objCurrentDoc.GetItemValue("AltSendTo") as Array).GetValue(iIndex) as String;
                                    if (!string.IsNullOrEmpty(objEnterSendTo) && objEnterSendTo != ".")
                                    {
                                        objEnterSendTo = objEnterSendTo.Replace("CN=", "");
                                        objEnterSendTo = objEnterSendTo.Replace("OU=", "");
                                        objEnterSendTo = objEnterSendTo.Replace("O=", "");
                                        objEnterSendTo = getFormattedID(objEnterSendTo);
                                        objEnterSendTo = checkLDAPAddress(objEnterSendTo, m_LDAPCheck);
                                        strCurSendTo = strCurSendTo + objEnterSendTo + ";";
                                    }
                                    objEnterSendTo = null;
                                }
                                if (!string.IsNullOrEmpty(strCurSendTo))
                                {
                                    strCurSendTo = strCurSendTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                objEnterSendTo = checkLDAPAddress(readAttribute(p_objCurrentDoc, "AltSendTo"),m_LDAPCheck);
                                strCurSendTo = objEnterSendTo as string;
                            }
                        }
                    }
                    //Sendto EnterTo Send
                    if (string.IsNullOrEmpty(strCurSendTo) || strCurSendTo == ".")
                    {
                        if ((p_objCurrentDoc.GetItemValue("EnterSendTo") as Array).Length > 0)
                        {
                            objSendtoPerson = (p_objCurrentDoc.GetItemValue("EnterSendTo") as Array).GetValue(0) as String;
                            if (!string.IsNullOrEmpty(objSendtoPerson) && objSendtoPerson != ".")
                            {
                                for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("EnterSendTo") as Array).Length; iIndex++)
                                {
                                    objEnterSendTo = (p_objCurrentDoc.GetItemValue("EnterSendTo") as Array).GetValue(iIndex) as String;
                                    if (!string.IsNullOrEmpty(objEnterSendTo) && objEnterSendTo != ".")
                                    {
                                        objEnterSendTo = objEnterSendTo.Replace("CN=", "");
                                        objEnterSendTo = objEnterSendTo.Replace("OU=", "");
                                        objEnterSendTo = objEnterSendTo.Replace("O=", "");
                                        objEnterSendTo = getFormattedID(objEnterSendTo);
                                        objEnterSendTo = checkLDAPAddress(objEnterSendTo, m_LDAPCheck);
                                        strCurSendTo = strCurSendTo + objEnterSendTo + ";";
                                    }
                                    objEnterSendTo = null;
                                }
                                if (!string.IsNullOrEmpty(strCurSendTo))
                                {
                                    strCurSendTo = strCurSendTo.TrimEnd(';');
                                }
                            }
                            else
                            {

                                objEnterSendTo = checkLDAPAddress(readAttribute(p_objCurrentDoc, "EnterSendTo"), m_LDAPCheck);
                                strCurSendTo = objEnterSendTo as string;
                            }
                        }
                    }
                    // Stays null when every item returns an empty array. createEml needs a
                    // non-null value here.
                    p_objNsfProp.SendTo = strCurSendTo;
                    objMail.To = strCurSendTo;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + "[SendTo] :", ex);
                }

                //newly Added for cc i.e CopyTo 
                string strCopySendTo = null;
                string objCcSendtoPerson = null;
                string objCcSendTo = null;
                string objAltCopyTo = null;
                string objEnterCopyTo = null;

                try
                {
                    //CopyTo
                    if ((p_objCurrentDoc.GetItemValue("InetCopyTo") as Array).Length > 0)
                    {

                        objCcSendtoPerson = (p_objCurrentDoc.GetItemValue("InetCopyTo") as Array).GetValue(0) as String;
                        if (!string.IsNullOrEmpty(objCcSendtoPerson) && objCcSendtoPerson != ".")
                        {

                            for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("InetCopyTo") as Array).Length; iIndex++)
                            {
                                objCcSendTo = (p_objCurrentDoc.GetItemValue("InetCopyTo") as Array).GetValue(iIndex) as String;
                                if (!string.IsNullOrEmpty(objCcSendTo as string) && objCcSendTo as string != ".")
                                {
                                    objCcSendTo = getFormattedID(objCcSendTo as string);
                                    strCopySendTo = strCopySendTo + objCcSendTo + ";";
                                }
                                objCcSendTo = null;
                            }
                            if (!string.IsNullOrEmpty(strCopySendTo))
                            {
                                strCopySendTo = strCopySendTo.TrimEnd(';');
                            }

                        }
                        else
                        {
                            objCcSendTo = getFormattedID(readAttribute(p_objCurrentDoc, "InetCopyTo"));
                            strCopySendTo = objCcSendTo as string;
                        }
                    }
                    if (string.IsNullOrEmpty(strCopySendTo) || strCopySendTo == ".")
                    {
                        if ((p_objCurrentDoc.GetItemValue("CopyTo") as Array).Length > 0)
                        {
                            objCcSendtoPerson = (p_objCurrentDoc.GetItemValue("CopyTo") as Array).GetValue(0) as String;
                            if (!string.IsNullOrEmpty(objCcSendtoPerson) && objCcSendtoPerson != ".")
                            {

                                for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("CopyTo") as Array).Length; iIndex++)
                                {
                                    objEnterCopyTo = (p_objCurrentDoc.GetItemValue("CopyTo") as Array).GetValue(iIndex) as String;
                                    if (objEnterCopyTo != null)
                                    {
                                        objEnterCopyTo = objEnterCopyTo.Replace("CN=", "");
                                        objEnterCopyTo = objEnterCopyTo.Replace("OU=", "");
                                        objEnterCopyTo = objEnterCopyTo.Replace("O=", "");
                                        // CopyTo values also lose "C=", which the To lists keep.
                                        objEnterCopyTo = objEnterCopyTo.Replace("C=", "");
                                        objEnterCopyTo = getFormattedID(objEnterCopyTo);
                                        objEnterCopyTo = checkLDAPAddress(objEnterCopyTo, m_LDAPCheck);
                                        strCopySendTo = strCopySendTo + objEnterCopyTo + ";";
                                    }
                                    objEnterCopyTo = null;
                                }
                                if (strCopySendTo != null && strCopySendTo != "")
                                {
                                    strCopySendTo = strCopySendTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                objEnterCopyTo = checkLDAPAddress(readAttribute(p_objCurrentDoc, "CopyTo"), m_LDAPCheck);
                                strCopySendTo = objEnterCopyTo as string;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(strCopySendTo) || strCopySendTo == ".")
                    {
                        //CopyTo AltCopyTo
                        if ((p_objCurrentDoc.GetItemValue("AltCopyTo") as Array).Length > 0)
                        {
                            objCcSendtoPerson = (p_objCurrentDoc.GetItemValue("AltCopyTo") as Array).GetValue(0) as String;
                            if (!string.IsNullOrEmpty(objCcSendtoPerson) && objCcSendtoPerson != ".")
                            {

                                for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("AltCopyTo") as Array).Length; iIndex++)
                                {
                                    objAltCopyTo = (p_objCurrentDoc.GetItemValue("AltCopyTo") as Array).GetValue(iIndex) as String;
                                    if (!string.IsNullOrEmpty(objAltCopyTo as string) && objAltCopyTo as string != ".")
                                    {
                                        // AltCopyTo and EnterCopyTo entries go through the LDAP
                                        // rewrite only, with no prefix removal and no
                                        // angle-bracket handling.
                                        objAltCopyTo = checkLDAPAddress(objAltCopyTo as string, m_LDAPCheck);
                                        strCopySendTo = strCopySendTo + objAltCopyTo + ";";
                                    }
                                    objAltCopyTo = null;
                                }
                                if (!string.IsNullOrEmpty(strCopySendTo))
                                {
                                    strCopySendTo = strCopySendTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                objAltCopyTo = checkLDAPAddress(readAttribute(p_objCurrentDoc, "AltCopyTo"), m_LDAPCheck);
                                strCopySendTo = objAltCopyTo as string;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(strCopySendTo) || strCopySendTo == ".")
                    {
                        //CopyTo EnterCopyTo
                        if ((p_objCurrentDoc.GetItemValue("EnterCopyTo") as Array).Length > 0)
                        {
                            objCcSendtoPerson = (p_objCurrentDoc.GetItemValue("EnterCopyTo") as Array).GetValue(0) as String;
                            if (!string.IsNullOrEmpty(objCcSendtoPerson) && objCcSendtoPerson != ".")
                            {
                                for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("EnterCopyTo") as Array).Length; iIndex++)
                                {
                                    objEnterCopyTo = (p_objCurrentDoc.GetItemValue("EnterCopyTo") as Array).GetValue(iIndex) as String;
                                    if (!string.IsNullOrEmpty(objEnterCopyTo as string) && objEnterCopyTo as string != ".")
                                    {
                                        objEnterCopyTo = checkLDAPAddress(objEnterCopyTo as string, m_LDAPCheck);
                                        strCopySendTo = strCopySendTo + objEnterCopyTo + ";";
                                    }
                                    objEnterCopyTo = null;
                                }
                                if (!string.IsNullOrEmpty(strCopySendTo))
                                {
                                    strCopySendTo = strCopySendTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                objEnterCopyTo = checkLDAPAddress(readAttribute(p_objCurrentDoc, "EnterCopyTo"), m_LDAPCheck);
                                strCopySendTo = objEnterCopyTo as string;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(strCopySendTo))
                    {
                        // Leading and trailing dots left over from "." placeholders are removed.
                        strCopySendTo = strCopySendTo.Trim('.');
                    }
                    p_objNsfProp.CopyTo = strCopySendTo;
                    objMail.CC = strCopySendTo;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + "[CopyTo] :", ex);
                }
              
                //New added for Blind copy i.e BCC
                string strBlindCopySendTo = null;
                string objBlindCopyTo = null;
                object objInetBlindCopyTo = null;
            
                try
                {
                    //BlindCopyTo
                    if ((p_objCurrentDoc.GetItemValue("BlindCopyTo") as Array).Length > 0)
                    {
                        objBlindCopyTo = (p_objCurrentDoc.GetItemValue("BlindCopyTo") as Array).GetValue(0) as String;

                        if (!string.IsNullOrEmpty(objBlindCopyTo as string) && objBlindCopyTo as string != ".")
                        {
                            for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("BlindCopyTo") as Array).Length; iIndex++)
                            {
                                objInetBlindCopyTo = (p_objCurrentDoc.GetItemValue("BlindCopyTo") as Array).GetValue(iIndex) as String;
                                if (!string.IsNullOrEmpty(objInetBlindCopyTo as string) && objInetBlindCopyTo as string != ".")
                                {
                                    objInetBlindCopyTo = objInetBlindCopyTo.ToString().Replace("CN=", "");
                                    objInetBlindCopyTo = objInetBlindCopyTo.ToString().Replace("OU=", "");
                                    objInetBlindCopyTo = objInetBlindCopyTo.ToString().Replace("O=", "");
                                    // Blind copy names lose the CN/OU/O prefixes but get no
                                    // angle-bracket or LDAP handling.
                                    strBlindCopySendTo = strBlindCopySendTo + objInetBlindCopyTo + ";";
                                }
                                objInetBlindCopyTo = null;
                            }
                            if (!string.IsNullOrEmpty(strBlindCopySendTo))
                            {
                                strBlindCopySendTo = strBlindCopySendTo.TrimEnd(';');
                            }
                            else
                            {
                                strBlindCopySendTo = "";
                            }

                        }
                        else
                        {
                            // The first BlindCopyTo value is empty or "." here, so the first
                            // EnterBlindCopyTo value is used instead.
                            strBlindCopySendTo = readAttribute(p_objCurrentDoc, "EnterBlindCopyTo"); ;
                           
                            
                            if (!string.IsNullOrEmpty(objBlindCopyTo as string) && objBlindCopyTo as string != ".")
                            {
                                for (int iIndex = 0; iIndex < (p_objCurrentDoc.GetItemValue("EnterBlindCopyTo") as Array).Length; iIndex++)
                                {
                                    objInetBlindCopyTo = (p_objCurrentDoc.GetItemValue("EnterBlindCopyTo") as Array).GetValue(iIndex) as String;
                                    if (!string.IsNullOrEmpty(objInetBlindCopyTo as string) && objInetBlindCopyTo as string != ".")
                                    {
                                        objInetBlindCopyTo = objInetBlindCopyTo.ToString().Replace("CN=", "");
                                        objInetBlindCopyTo = objInetBlindCopyTo.ToString().Replace("OU=", "");
                                        objInetBlindCopyTo = objInetBlindCopyTo.ToString().Replace("O=", "");
                                        strBlindCopySendTo = strBlindCopySendTo + objInetBlindCopyTo + ";";
                                    }
                                    objInetBlindCopyTo = null;
                                }
                                if (!string.IsNullOrEmpty(strBlindCopySendTo))
                                {
                                    strBlindCopySendTo = strBlindCopySendTo.TrimEnd(';');
                                }
                                else
                                {
                                    strBlindCopySendTo = "";
                                }

                        }
                            }
                        
                    }
                    else
                    {
                        // An empty BlindCopyTo array gives an empty Bcc.
                        strBlindCopySendTo = "";
                    }
                    p_objNsfProp.BlindCopyTo = strBlindCopySendTo;
                    // Both properties get the same value, so createEml's fallback to
                    // EnterBlindCopyTo gives the same text.
                    p_objNsfProp.EnterBlindCopyTo = strBlindCopySendTo;
                    objMail.BCC = strBlindCopySendTo;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + "[BlindCopyTo] :", ex);
                }
                
                //new code for size added.
                try
                {
                    // The document size is shown with a " KB" suffix. The number itself is passed
                    // on unchanged.
                    p_objNsfProp.Size = p_objCurrentDoc.Size + " KB";
                    objMail.Size = (p_objCurrentDoc.Size);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + "[Size] :", ex);
                }
                p_objNsfProp.Subject = readAttribute(p_objCurrentDoc, "Subject");
                strSubject = p_objNsfProp.Subject;
                objMail.Subject = p_objNsfProp.Subject;
                string strEmlbody = string.Empty;
                string strEmlBody = string.Empty;
                ArrayList gaAttachmentlist =null;
                // @IsDocTruncated returns 0 for a complete document. DXL attachment extraction
                // below needs an untruncated document.
                Array isdoctruncated = p_objLotesSession.Evaluate("@IsDocTruncated", p_objCurrentDoc) as Array;
                string dxlAttachment = "";
                try
                {
                    // A missing DXLAttachment setting throws on ToString and is treated as off.
                    dxlAttachment = ConfigurationManager.AppSettings["DXLAttachment"].ToString();
                }
                catch
                {
                    dxlAttachment = "";
                }
                // Plain-text mode extracts attachments itself. HTML mode uses DXL only when it is
                // enabled, and otherwise leaves attachments to the EML produced by the notes
                // reader.
                if ((p_objCurrentDoc.HasItem("$File")))
                {
                    // In plain-text mode, getAttachments extracts the $File attachments to disk,
                    // and createEml later attaches those files to the EML.
                    if (p_bIsHtml != true)
                    {
                        gaAttachmentlist = getAttachments(p_objCurrentDoc, p_strAttachPath, p_objFolderId.m_strFolderID, p_objFolderId.m_objMailboxId.m_strMailboxID, objMailID.m_strMailID, IPMClassType.NOTE);
                    }
                    else if (isdoctruncated.GetValue(0).ToString() == 0.ToString() && dxlAttachment.ToLower().Equals("true"))
                    {
                        ReadDXLClass rdx = new ReadDXLClass();
                        gaAttachmentlist = rdx.SaveAttachment(p_objLotesSession, p_objCurrentDoc, p_strAttachPath, strSubject);

                    }

                }
                // createEml reads this list only in plain-text mode. In HTML mode the list is
                // stored, but createEml does not attach it.
                p_objNsfProp.Attachmentlist = gaAttachmentlist;
                if (p_bIsHtml)
                {
                    string sNoteID = p_objCurrentDoc.NoteID;
                    // NoteID is a hexadecimal string. For example, "8F6" gives 2294, the numeric
                    // id the notes reader expects.
                    int iNoteID = Int32.Parse(sNoteID, System.Globalization.NumberStyles.HexNumber);
                    // Without a notes reader, EmlPath is not set here, so createEml has no file
                    // from the reader to load.
                    if (p_objNotesReader != null)
                    {
                        
                        // The numeric NoteID tells the reader which document to render. Its
                        // EmlPath is read right after this call.
                        p_objNotesReader.AddBodyNAttachments(iNoteID);
                        if (!string.IsNullOrEmpty(p_objNotesReader.ErrorMsg))
                        {
                            m_objLogFile.LogDebug(CONST_ADD_MAIL + p_objNotesReader.ErrorMsg);
                        }
                        // In HTML mode the body and attachments come from the EML written by the
                        // notes reader. createEml loads that file and then deletes it.
                        p_objNsfProp.EmlPath = p_objNotesReader.EmlPath;
                    }

                }
                else
                {
                    string strEmlBodyTemp = string.Empty;
                    strEmlBodyTemp = readAttribute(p_objCurrentDoc, "Body");
                    // Some documents store the text in $Body instead of Body.
                    if (strEmlBodyTemp == "")
                    {
                        strEmlBodyTemp = readAttribute(p_objCurrentDoc, "$Body");
                    }
                    if (strEmlBodyTemp == null)
                        strEmlBody = "";
                    else
                        strEmlBody = strEmlBodyTemp;

                    p_objNsfProp.Body = strEmlBody;
                }

                // createEml uses the first of these dates that is not MinValue, in this order:
                // DeliveredDate, PostedDate, OriginalModTime, ForwardedDate, SentToRepository,
                // DisplayDate, the creation date and $Revisions.
                p_objNsfProp.DeliveredDate = readDates(p_objCurrentDoc, "DeliveredDate");
                p_objNsfProp.PostedDate = readDates(p_objCurrentDoc, "PostedDate");
                p_objNsfProp.ForwardedDate = readDates(p_objCurrentDoc, "ForwardedDate");
                p_objNsfProp.OriginalModTime = readDates(p_objCurrentDoc, "OriginalModTime");
                p_objNsfProp.SentToRepositoryDate = readDates(p_objCurrentDoc, "SentToRepository");
                p_objNsfProp.RevisionsDate = readDates(p_objCurrentDoc, "$Revisions");
                p_objNsfProp.DisplayDate = readDates(p_objCurrentDoc, "DisplayDate");
                // The follow-up dates are stored, but they play no part in choosing the EML date.
                p_objNsfProp.FollowUpDate = readDates(p_objCurrentDoc, "FollowUpDate");
                p_objNsfProp.FollowUpTime = readDates(p_objCurrentDoc, "FollowUpTime");

                try
                {
                    // Created is cast straight to DateTime. A failure is logged, and the property
                    // keeps its default.
                    p_objNsfProp.DocCreatedDate = (DateTime)p_objCurrentDoc.Created;
                }
                catch(Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + " [CreatedDates] :", ex);
                }
                // Received may hold several hops separated by ';'. Only the last segment is used.
                // With '-' present, the piece before the last '-' is kept. Otherwise, the piece
                // after the last '+' is kept.
                string strReceivedDate = readAttribute(p_objCurrentDoc, "Received");

                string dtRecvDateTime = string.Empty;

                if (!string.IsNullOrEmpty(strReceivedDate))
                {
                    string[] strRecvDate = null;
                    string[] strRecvDate2 = (strReceivedDate.Split(';'));
                    string strRecvDateTemp = strRecvDate2[strRecvDate2.Length - 1];
                    if (strRecvDateTemp.Contains("-"))
                    {
                        strRecvDate = strRecvDateTemp.Split('-');
                        // For a segment "X -0700" the pieces are "X " and "0700", and index
                        // Length-2 gives "X ". With two hyphens, "A-B-C" gives "B".
                        dtRecvDateTime = strRecvDate[strRecvDate.Length - 2];
                    }
                    else
                    {
                        strRecvDate = strRecvDateTemp.Split('+');
                        // Without '+', Split returns the whole segment as its only piece, so the
                        // segment is kept unchanged.
                        dtRecvDateTime = strRecvDate[strRecvDate.Length - 1];
                    }
                }
                else
                {
                    dtRecvDateTime = strReceivedDate;
                }
                p_objNsfProp.Received = dtRecvDateTime;

                string iDeliveryPriority = string.Empty;

                iDeliveryPriority = readAttribute(p_objCurrentDoc, "DeliveryPriority");
                // The raw DeliveryPriority text is stored; no numeric mapping is applied here.
                p_objNsfProp.DeliveryPriority = iDeliveryPriority;
                
                //new Code added for Important.
                string iImportance = readAttribute(p_objCurrentDoc, "Importance");
                string iFollowUpStatus = readAttribute(p_objCurrentDoc, "FollowUpStatus");
                // Without a FollowUpStatus or an Importance the importance is 1 (Normal).
                // Otherwise, Notes 1/2/3 map to 2/1/0. Other values leave the default.
                if (string.IsNullOrEmpty(iFollowUpStatus) && string.IsNullOrEmpty(iImportance))
                    p_objNsfProp.Importance = 1;
                else
                {
                    switch (iImportance)
                    {
                        case "1":
                            p_objNsfProp.Importance = Convert.ToInt32(2); //Important
                            break;
                        case "2":
                            p_objNsfProp.Importance = Convert.ToInt32(1); //Normal
                            break;
                        case "3":
                            p_objNsfProp.Importance = Convert.ToInt32(0); //Low
                            break;
                    }
                }

                bool bIsReturnReceiptStatus = false;
                // Only "1" turns the return receipt on; "0", an empty value and anything else
                // leave it off.
                string iReturnReceipt = readAttribute(p_objCurrentDoc, "ReturnReceipt");
                switch (iReturnReceipt)
                {
                    case "0":
                        bIsReturnReceiptStatus = false; break;

                    case "1":
                        bIsReturnReceiptStatus = true; break;

                    default:
                        bIsReturnReceiptStatus = false; break;
                }
                p_objNsfProp.ReturnReceiptStatus = bIsReturnReceiptStatus;

                //For Message Id
                string strMessageId=readAttribute(p_objCurrentDoc,"$MessageID");
                // createEml writes the first $MessageID value as the Message-ID header.
                p_objNsfProp.MessageId = strMessageId;

                //For InetMailHeaders
                string sInetMailHeader = "";

                try
                {
                    string strInternetHeader="";
                    try
                    {
                        // A missing InternetHeader setting is treated as off.
                        strInternetHeader = ConfigurationManager.AppSettings["InternetHeader"].ToString();
                    }
                    catch
                    {
                        strInternetHeader = "";
                    }
                    // Compared case-insensitively with "true"; any other value leaves the header
                    // block empty.
                    if (strInternetHeader.ToLower().Equals("true"))
                    {
                        // Each element of Items is cast to NotesItem. An element of another type
                        // throws, the catch below logs it, and InetHeader is not assigned.
                        foreach (Domino.NotesItem objItemItem in p_objCurrentDoc.Items as Array)
                        {
                            if (!string.IsNullOrEmpty(objItemItem.Name))
                            {
                                // Every item except Body and $File is written as "Name:Text"
                                // lines. This can make the header block large.
                                if (objItemItem.Name.ToLower() != "body" && objItemItem.Name.ToLower() != "$file")
                                {
                                    // Each line is "Name:Text" followed by CRLF, for example
                                    // "Subject:Hello".
                                    sInetMailHeader = sInetMailHeader + "" + objItemItem.Name + ":" + objItemItem.Text + "\r\n";
                                }
                            }
                        }
                    }
                    p_objNsfProp.InetHeader = sInetMailHeader;
                    objMail.TransportMessageHeader = sInetMailHeader;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + " [INetHeader] :", ex);
                }

                //For Linked Email if any 
                objMail.m_objMailID = objMailID;

                if ((p_objCurrentDoc.HasItem("$Links")))
                {
                    // Called only when $Links exists. Otherwise arrNdlList stays null, and
                    // createEml adds no .ndl files.
                    readDocLinkMails(p_objCurrentDoc, p_objNsfProp.Subject, p_strAttachPath, out arrNdlList);
                }

                // Doc links from $Links become .ndl files that are attached to the EML and then
                // deleted from disk.
                filePath = createEml(p_bIsHtml, p_objNsfProp, arrNdlList, p_objFolderId, objMailID.m_strMailID, AttachFilter);

                objConversion = new Conversion();
                int icalSize = objMail.Size;
                // The parsed Mail replaces the one built above, including its id. The size is the
                // only field copied back.
                objMail = objConversion.EMlToMailObject(filePath, objMailID.GetUniqueID(),p_AttachFilter);
                objMail.Size = icalSize;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_ADD_MAIL + " [Main Method] :", ex);
                // strSubject is still empty if the failure came before the subject was read.
                m_objLogFile.LogDebug("Subject Name :: " + strSubject.ToString());
            }

            return objMail;
        }

        /// <summary>
        /// function to create and eml file with helo of nsf properties
        /// </summary>
        /// <param name="p_bIsHtml"></param>
        /// <param name="p_objNsfProp"></param>
        /// <param name="NDLPathList"></param>
        /// <returns></returns>
        private string createEml(bool p_bIsHtml,NSFProperties p_objNsfProp,ArrayList NDLPathList, FolderID p_FolderID, string p_MailId,AttachFilterOptions p_AttachFilterObj)
        {
            const string FUNCTION_NAME = "createEml";
            string filePath = string.Empty;
            string objBccTO = string.Empty;
            string strBodyFromNsf = string.Empty;
            ChilkatEmail2 objChilkatMail = null;
            try
            {
                // A new Chilkat email object is built for every mail.
                objChilkatMail = new ChilkatEmail2Class();
                Mail objMail = new Mail();
                if (p_bIsHtml)
                {
                    // The temporary EML from the notes reader is loaded and then deleted, so a
                    // second call with the same properties finds no file.
                    objChilkatMail.LoadEml(p_objNsfProp.EmlPath);
                    if (File.Exists(p_objNsfProp.EmlPath))
                        File.Delete(p_objNsfProp.EmlPath);
                }
                else
                {
                    strBodyFromNsf = p_objNsfProp.Body;

                    if (p_objNsfProp.Attachmentlist != null)
                    {
                        foreach (Attachment attachment in p_objNsfProp.Attachmentlist as ArrayList)
                        {
                            try
                            {
                                // A file that failed to extract is skipped with a debug message
                                // instead of failing the whole EML.
                                if (File.Exists(attachment.PathName))
                                {
                                    objChilkatMail.AddFileAttachment(attachment.PathName);
                                }
                                else
                                {
                                    m_objLogFile.LogDebug(FUNCTION_NAME + "Attachment name " + Path.GetFileName(attachment.PathName) + " is not exists.");
                                }
                               
                            }
                            catch(Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [For Loop] :", ex);
                            }
                        }
                    }
                }
                if (!p_bIsHtml)
                {
                    // In HTML mode the body comes from the loaded EML and is left untouched.
                    objChilkatMail.Body = strBodyFromNsf;
                }
                objChilkatMail.subject = p_objNsfProp.Subject;


                //Header from
                objChilkatMail.FromAddress = p_objNsfProp.FromAddr.Trim('.');
                objChilkatMail.fromName = p_objNsfProp.From.Trim('.');
                objChilkatMail.From = p_objNsfProp.From.Trim('.');
                objChilkatMail.AddHeaderField("Message-ID", p_objNsfProp.MessageId);
                // The 0, 1 or 2 importance value is written as its digit.
                objChilkatMail.AddHeaderField("Importance", p_objNsfProp.Importance.ToString());

                //Adding Attachments

                if (NDLPathList != null)
                {
                    foreach (Attachment attachment in NDLPathList)
                    {
                        
                        try
                        {
                            if (File.Exists(attachment.FileName))
                            {
                                // createNDLFile puts the full .ndl path in FileName, so FileName
                                // is the field checked and attached here.
                                objChilkatMail.AddFileAttachment(attachment.FileName);
                            }
                            else
                            {
                                m_objLogFile.LogDebug(FUNCTION_NAME + "Attachment name " + Path.GetFileName(attachment.PathName) + " is not exists.");
                            }

                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [For Loop] :", ex);
                        }
                        finally
                        {
                            // NDL files are removed after they are attached, whether attaching
                            // worked or not.
                            if (File.Exists(attachment.PathName))
                            {
                                File.Delete(attachment.PathName);
                            }
                        }
                    }
                }


                //Header To
                objChilkatMail.AddMultipleTo(p_objNsfProp.SendTo.Trim('.'));
                //Header Cc
                objChilkatMail.AddMultipleCC(p_objNsfProp.CopyTo.Trim('.'));
                // AddMailTableData gives BlindCopyTo and EnterBlindCopyTo the same text, so the
                // else branch adds nothing new when the value is empty.
                if (p_objNsfProp.BlindCopyTo != "")
                {
                    objBccTO = p_objNsfProp.BlindCopyTo.Trim('.');
                    objChilkatMail.AddMultipleBcc(p_objNsfProp.BlindCopyTo.Trim('.'));
                }
                else
                {
                    objBccTO = p_objNsfProp.EnterBlindCopyTo.Trim('.');
                    objChilkatMail.AddMultipleBcc(p_objNsfProp.EnterBlindCopyTo.Trim('.'));
                }

                //Header Date
                //If Condition added for setting the corrct emails date.
                if (p_objNsfProp.DeliveredDate != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.DeliveredDate;
                }
                else if (p_objNsfProp.PostedDate != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.PostedDate;
                }
                else if (p_objNsfProp.OriginalModTime != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.OriginalModTime;
                }
                else if(p_objNsfProp.ForwardedDate != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.ForwardedDate;
                }
                else if (p_objNsfProp.SentToRepositoryDate != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.SentToRepositoryDate;
                }
                else if (p_objNsfProp.DisplayDate != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.DisplayDate;
                }
                else if (p_objNsfProp.DocCreatedDate != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.DocCreatedDate;
                }
                else if (p_objNsfProp.RevisionsDate != DateTime.MinValue)
                {
                    objChilkatMail.LocalDate = p_objNsfProp.RevisionsDate;
                }
                else
                {
                    objChilkatMail.LocalDate = p_objNsfProp.DeliveredDate;
                }

                // With m_strEmlFolder "C:\Out" and a random number of 12345, the file is
                // "C:\Out\12345.eml".
                filePath = m_strEmlFolder + "\\" + m_objRandom.Next().ToString() + ".eml";
                // The folder is created only now, just before the save.
                if (!Directory.Exists(m_strEmlFolder))
                {
                    Directory.CreateDirectory(m_strEmlFolder);
                }
                objChilkatMail.SaveEml(filePath);
                //Add the BCC info to the EML manually
                if (!string.IsNullOrEmpty(objBccTO))
                {
                    // The whole saved file is read back as lines so that a Bcc line can be put in
                    // front of the first line.
                    string[] arrayLine = File.ReadAllLines(filePath);
                    // The first element becomes "Bcc : " plus the list, a newline, and then the
                    // original first line, so the file gains one leading header line.
                    arrayLine[0] = "Bcc : " + objBccTO + Environment.NewLine + arrayLine[0];
                    File.WriteAllLines(filePath, arrayLine);
                }
            }
            catch (Exception ex)
            {
                // The returned path is empty if the failure came before the file name was chosen.
                // After that point it names a file that may not have been saved.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
            }
            return filePath;
        }

        /// <summary>
        /// Copies each related (inline) part of the parsed mail into AttachFolder as a hidden
        /// Attachment, reports it, and adds it to p_AttachList. The list is created when it is
        /// null.
        /// </summary>
        private ArrayList getrelateditemlist(ref ArrayList p_AttachList, ChilkatEmail2 f_objChilkatMail, FolderID p_FolderID, string p_MailID , AttachFilterOptions p_AttachFilterObj)
        {
            const string FUNCTION_NAME = "createEml()";
            try
            {
                // NumRelatedItems counts the embedded parts, such as inline images. With zero, the
                // loop is skipped and a null list is returned as null.
                int iTempNoOfRelatedItem = f_objChilkatMail.NumRelatedItems;
            
                AttachFilterOptions objAttachFilter = p_AttachFilterObj;
                for (int j = 0; j < iTempNoOfRelatedItem; j++)
                {
                    try
                    {
                        if (p_AttachList == null)
                        {
                            // The list is created only when the first related item is reached.
                            p_AttachList = new ArrayList();
                        }
                        // The clash counter restarts at 0 for every related item.
                        int iCount = 0;
                        var Att = new Attachment();
                        // The "-j-1" suffix marks related parts. getAttachmentList uses "-i-0", so
                        // the two kinds can be told apart.
                        string attachmentGuid = Guid.NewGuid().ToString() + "-" + j + "-1";
                        AttachmentID objAttachmentID = new AttachmentID(p_FolderID.m_objMailboxId.m_strReaderID, p_FolderID.m_objMailboxId.m_strMailboxID, p_FolderID.m_strFolderID, p_MailID, attachmentGuid);
                        Att.Attachment_ID = objAttachmentID;
                        string _Fname = f_objChilkatMail.GetRelatedFilename(j);
                        Att.DisplayName = _Fname;
                        Att.FileName = _Fname;
                        Att.Extension = Path.GetExtension(_Fname);
                        try
                        {
                            // Related parts are flagged hidden before ContentID is read, so the
                            // flag stays set even if that read fails.
                            Att.Hidden = true;
                            Att.ContentID = f_objChilkatMail.GetRelatedContentID(j);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "Contentid:", ex);
                        }
                        // With ExcludeAll set, the attachment is still listed and reported, but
                        // nothing is written to disk and there are no bytes.
                        if (objAttachFilter == null || !(objAttachFilter.ExcludeAll))
                        {
                            // The part's bytes are read only when they will be written.
                            Byte[] _b = (Byte[])f_objChilkatMail.GetRelatedData(j);
                            // The trailing separator lets the disk name be appended directly.
                            string _fldpath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder" + Path.DirectorySeparatorChar;
                            if (!Directory.Exists(_fldpath))
                            {
                                try
                                {
                                    Directory.CreateDirectory(_fldpath);
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "AttachmentFolder:" + _fldpath, ex);
                                }
                            }
                            string strDiskFileName = getDiskFileName(_Fname);
                            string _pth = _fldpath + strDiskFileName;
                            // Clashing names get "(n)" before the extension: "a.png", then
                            // "a(0).png", "a(1).png".
                            while (File.Exists(_pth))
                            {
                                string Txt1 = Path.GetFileNameWithoutExtension(strDiskFileName);
                                string Txt2 = "(" + iCount + ")";
                                string strNewName = Txt1 + Txt2;
                                strNewName = strNewName + Path.GetExtension(strDiskFileName);
                                _pth = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder" + Path.DirectorySeparatorChar + strNewName;
                                iCount++;
                            }
                            // The loop above ends on a name not yet on disk, so no earlier file is
                            // overwritten.
                            File.WriteAllBytes(_pth, _b);
                            Att.PathName = _pth;
                            Att.AsArray = _b;
                            if (File.Exists(_pth))
                            {
                                // FileSize comes from the written file's length, cast to int.
                                FileInfo fi = new FileInfo(_pth);
                                Att.FileSize = (int)fi.Length;
                            }                                
                        }
                        if (p_AttachList != null)
                        {
                            p_AttachList.Add(Att);
                        }
                        if (OnAttachmentFound != null)
                        {
                            OnAttachmentFound(Att);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure with one part is logged, and the next part is tried.
                        m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "Iterating attachment", ex);
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return p_AttachList;
        }

        // Reduces an attachment name to a plain file name inside the attachment folder.
        private string getDiskFileName(string p_strFileName)
        {
            // A null name is treated as empty and returned as the empty string.
            string strName = p_strFileName ?? string.Empty;
            // Each invalid character becomes '_', so "a/b?.png" becomes "a_b_.png".
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                strName = strName.Replace(invalidChar, '_');
            }
            // A name made only of dots and spaces would not be a usable file name, so its dots
            // become '_': "." becomes "_" and ".." becomes "__".
            if (strName.Length > 0 && strName.Trim('.', ' ').Length == 0)
            {
                strName = strName.Replace('.', '_');
            }
            return strName;
        }

        /// <summary>
        /// Same as getrelateditemlist, but for ordinary attachments. FileSize comes from the mail
        /// part rather than from the written file.
        /// </summary>
        private ArrayList getAttachmentList(ref ArrayList p_List, ChilkatEmail2 f_objChilkatMail, FolderID p_FolderID, string p_MailID, AttachFilterOptions p_ObjAttachFilter)
        {
            const string FUNCTION_NAME = "getAttachmentList()";
            try
            {
                // NumAttachments counts the ordinary attachments of the parsed mail.
                int iTempNoOfAttachment = f_objChilkatMail.NumAttachments;
                AttachFilterOptions objAttachFilter = p_ObjAttachFilter;
                for (int i = 0; i < iTempNoOfAttachment; i++)
                {
                    Attachment Att = new Attachment();
                    string attachmentGuid = Guid.NewGuid().ToString() + "-" + i + "-0";
                    // The id is built before the try, so each attachment gets one even if reading
                    // it fails.
                    AttachmentID objAttachmentID = new AttachmentID(p_FolderID.m_objMailboxId.m_strReaderID, p_FolderID.m_objMailboxId.m_strMailboxID, p_FolderID.m_strFolderID, p_MailID, attachmentGuid);
                    Att.Attachment_ID = objAttachmentID;
                    try
                    {
                        if (p_List == null)
                        {
                            p_List = new ArrayList();
                        }
                        int iCount = 0;
                        string strFileName = f_objChilkatMail.GetAttachmentFilename(i); 
                        Att.DisplayName = strFileName;
                        Att.FileName = strFileName;
                        // The size as the mail part reports it, set even when ExcludeAll keeps the
                        // bytes off disk.
                        Att.FileSize = f_objChilkatMail.GetAttachmentSize(i);
                        Att.Extension = Path.GetExtension(strFileName);
                        if (objAttachFilter == null || !(objAttachFilter.ExcludeAll))
                        {
                            Byte[] _b = (Byte[])f_objChilkatMail.GetAttachmentData(i);
                            string _fldpath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder" + Path.DirectorySeparatorChar;
                            if (!Directory.Exists(_fldpath))
                            {
                                try
                                {
                                    Directory.CreateDirectory(_fldpath);
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "AttachmentFolder:" + _fldpath, ex);
                                }
                            }
                            string strDiskFileName = getDiskFileName(strFileName);
                            string _pth = _fldpath + strDiskFileName;
                            try
                            {
                                // ContentID is read only inside the non-excluded branch, so
                                // excluded attachments carry none.
                                Att.ContentID = f_objChilkatMail.GetAttachmentContentID(i);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "Contentid:", ex);
                            }
                            
                            // Same renaming as for related parts: "a.pdf", then "a(0).pdf", then
                            // "a(1).pdf".
                            while (File.Exists(_pth))
                            {
                                string Txt1 = Path.GetFileNameWithoutExtension(strDiskFileName);
                                string Txt2 = "(" + iCount + ")";
                                string _Fname = Txt1 + Txt2;
                                _Fname = _Fname + Path.GetExtension(strDiskFileName);
                                _pth = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder" + Path.DirectorySeparatorChar + _Fname;
                                iCount++;
                            }
                            File.WriteAllBytes(_pth, _b);
                            Att.PathName = _pth;
                            Att.AsArray = _b;
                        }
                        if (p_List != null)
                        {
                            p_List.Add(Att);
                        }
                        if (OnAttachmentFound != null)
                        {
                            OnAttachmentFound(Att);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "Iterating attachment", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
            return p_List;
        }

        /// <summary>
        /// Maps a Person document onto a ContactItem. The first value of each item is used.
        /// Indexing [0] throws on an item that yields no array, which aborts the rest of the
        /// mapping.
        /// </summary>
        private ContactItem addContactTableData(Domino.NotesDocument p_objContactDoc, string p_strAttachPath, FolderID p_objFolderId, Mode p_objMode)
        {
            const string FUNCTION_NAME = "addContactTableData()";
            ContactItem objContactItme = new ContactItem();
            ContactID objContactId = new ContactID();
            try
            {
                objContactId.m_objFolderID = p_objFolderId;
                // The NoteID serves as the contact id; GetContactFromID later passes it back to
                // GetDocumentByID.
                objContactId.strContactID = p_objContactDoc.NoteID;
                objContactItme.Contact_ID = objContactId;
                objContactItme.m_objIPMClassType = IPMClassType.CONTACT;
                // AltFullName is stored as the nickname.
                objContactItme.NickName = (p_objContactDoc.GetItemValue("AltFullName") as object[])[0] as String;
                objContactItme.FullName = (p_objContactDoc.GetItemValue("FullName") as object[])[0] as String;
                objContactItme.FirstName = (p_objContactDoc.GetItemValue("FirstName") as object[])[0] as String;
                objContactItme.MiddleName = (p_objContactDoc.GetItemValue("MiddleInitial") as object[])[0] as String;
                objContactItme.LastName = (p_objContactDoc.GetItemValue("LastName") as object[])[0] as String;
                objContactItme.Spouse = (p_objContactDoc.GetItemValue("Spouse") as object[])[0] as String;
                // The Comment item becomes the contact body.
                objContactItme.Body = (p_objContactDoc.GetItemValue("Comment") as object[])[0] as String;
                objContactItme.CompanyName = (p_objContactDoc.GetItemValue("CompanyName") as object[])[0] as String;
                objContactItme.WebPage = (p_objContactDoc.GetItemValue("Website") as object[])[0] as String;
                objContactItme.ManagerName = (p_objContactDoc.GetItemValue("Manager") as object[])[0] as String;
                objContactItme.Children = (p_objContactDoc.GetItemValue("Children") as object[])[0] as String;
                objContactItme.Department = (p_objContactDoc.GetItemValue("Department") as object[])[0] as String;
                objContactItme.Suffix = (p_objContactDoc.GetItemValue("Suffix") as object[])[0] as String;
                objContactItme.Title = (p_objContactDoc.GetItemValue("Title") as object[])[0] as String;
                string strJobTitle = (p_objContactDoc.GetItemValue("JobTitle") as object[])[0] as String;
                if (string.IsNullOrEmpty(strJobTitle))
                {
                    // When JobTitle is empty, the DisplyJobTitle item is used instead.
                    strJobTitle = (p_objContactDoc.GetItemValue("DisplyJobTitle") as object[])[0] as String;
                }
                objContactItme.JobTitle = strJobTitle;
                string strIEmailId = string.Empty;
                // InternetAddress is kept as the free/busy address and is also the fallback for
                // Email1 when MailAddress is empty.
                string strInterNetFreeBusyAddress = (p_objContactDoc.GetItemValue("InternetAddress") as object[])[0] as String;
                objContactItme.InternetFreeBusyAddress = strInterNetFreeBusyAddress;
                string strMailId = (p_objContactDoc.GetItemValue("MailAddress") as object[])[0] as String;

                if (!string.IsNullOrEmpty(strMailId))
                {
                    // getFormattedID reduces "Name <user@host>" to "user@host"; a plain address
                    // passes through unchanged.
                    strIEmailId = getFormattedID(strMailId);
                }
                else
                {
                    strIEmailId = getFormattedID(strInterNetFreeBusyAddress);
                }
                objContactItme.Email1Address = strIEmailId;
                // The misc phone items are stored in Email2 and Email3.
                objContactItme.Email2Address = (p_objContactDoc.GetItemValue("miscPhone1") as object[])[0] as String;
                objContactItme.Email3Address = (p_objContactDoc.GetItemValue("miscPhone2") as object[])[0] as String;
                object objPager = (p_objContactDoc.GetItemValue("miscPhone3") as object[])[0] as String;
                object objOtherLabel = (p_objContactDoc.GetItemValue("MiscLabel1") as object[])[0] as String;
                object objBusinessLabel = (p_objContactDoc.GetItemValue("MiscLabel2") as object[])[0] as String;

                object objHomeLabel = (p_objContactDoc.GetItemValue("MiscLabel3") as object[])[0] as String;
                object strIMAddress = (p_objContactDoc.GetItemValue("InternetAddress1") as object[])[0] as String;

                string objAssistantName = (p_objContactDoc.GetItemValue("Assistant") as object[])[0] as String;
                if (string.IsNullOrEmpty(objAssistantName))
                {
                    // dspAssistant is used when Assistant is empty.
                    objAssistantName = (p_objContactDoc.GetItemValue("dspAssistant") as object[])[0] as String;
                }
                objContactItme.AssistantName = objAssistantName;
                DateTime dtAnniversary = DateTime.MinValue;
                // Anniversary is set even when the date is missing, in which case it is MinValue.
                objContactItme.Anniversary = readDates(p_objContactDoc, "Anniversary");
                // Birthday is set only when present, so the ContactItem default remains otherwise.
                dtAnniversary = readDates(p_objContactDoc, "Birthday");

                if (dtAnniversary != DateTime.MinValue)
                {
                    objContactItme.Birthday = dtAnniversary;
                }

                string strCategories = null;
                string strValue = null; ;
                string strCategory = null;
                // A null first Categories value gives an empty string.
                if ((p_objContactDoc.GetItemValue("Categories") as object[])[0] != null)
                {
                    if ((p_objContactDoc.GetItemValue("Categories") as object[])[0].ToString().Length > 0)
                    {
                        strValue = (p_objContactDoc.GetItemValue("Categories") as object[])[0] as String;

                        if (strValue != null)
                        {
                            // Non-empty values are joined with ',', so "A", "" and "B" give "A,B".
                            for (int iSubIndex = 0; iSubIndex < (p_objContactDoc.GetItemValue("Categories") as object[]).Length; iSubIndex++)
                            {
                                strCategory = (p_objContactDoc.GetItemValue("Categories") as object[])[iSubIndex] as String;
                                if (!string.IsNullOrEmpty(strCategory))
                                {
                                    strCategories = strCategories + strCategory + ",";
                                }
                            }
                            if (!string.IsNullOrEmpty(strCategories))
                            {
                                strCategories = strCategories.TrimEnd(',');
                            }
                            else
                            {
                                strCategories = "";
                            }
                        }
                        else
                        {
                            // Reached when the first value is not a string. The same cast gives
                            // null, so Categories ends up null.
                            strCategories = (p_objContactDoc.GetItemValue("Categories") as object[])[0] as String;
                        }
                    }
                    else
                    {
                        strCategories = "";
                    }
                }
                else
                {
                    strCategories = "";
                }
                objContactItme.Categories = strCategories;

                string strMobileTelephoneNumber = (p_objContactDoc.GetItemValue("CellPhoneNumber") as object[])[0] as String;
                string strCellPhone = (p_objContactDoc.GetItemValue("dspCellPhone") as object[])[0] as String;
                // CellPhoneNumber wins; dspCellPhone is used only when it is empty.
                if (!string.IsNullOrEmpty(strMobileTelephoneNumber))
                {
                    objContactItme.MobileTelephoneNumber = strMobileTelephoneNumber;
                }
                else
                {
                    objContactItme.MobileTelephoneNumber = strCellPhone;
                }


                objContactItme.PrimaryTelephoneNumber = (p_objContactDoc.GetItemValue("primaryPhoneNumber") as object[])[0] as String;
                objContactItme.BusinessAddress = (p_objContactDoc.GetItemValue("BusinessAddress") as object[])[0] as String;
                // The Office items fill the business address fields.
                objContactItme.BusinessAddressCity = (p_objContactDoc.GetItemValue("OfficeCity") as object[])[0] as String;
                objContactItme.BusinessAddressState = (p_objContactDoc.GetItemValue("OfficeState") as object[])[0] as String;
                objContactItme.BusinessAddressStreet = (p_objContactDoc.GetItemValue("OfficeStreetAddress") as object[])[0] as String;
                objContactItme.BusinessAddressPostalCode = (p_objContactDoc.GetItemValue("OfficeZip") as object[])[0] as String;
                objContactItme.BusinessAddressCountry = (p_objContactDoc.GetItemValue("OfficeCountry") as object[])[0] as String;
                objContactItme.BusinessFaxNumber = (p_objContactDoc.GetItemValue("OfficeFAXPhoneNumber") as object[])[0] as String;
                string strBusinessTelephoneNumber = (p_objContactDoc.GetItemValue("OfficePhoneNumber") as object[])[0] as String;
                if (string.IsNullOrEmpty(strBusinessTelephoneNumber))
                {
                    // dspPhone is used when OfficePhoneNumber is empty.
                    strBusinessTelephoneNumber = (p_objContactDoc.GetItemValue("dspPhone") as object[])[0] as String;
                }
                objContactItme.BusinessTelephoneNumber = strBusinessTelephoneNumber;

                // Only the second value of these multi-value phone items is used.
                if ((p_objContactDoc.GetItemValue("OfficePhoneNumber2") as Array).Length > 1)
                {
                    objContactItme.Business2TelephoneNumber = (p_objContactDoc.GetItemValue("OfficePhoneNumber2") as object[])[1] as String;
                }


                objContactItme.HomeAddress = (p_objContactDoc.GetItemValue("HomeAddress") as object[])[0] as String;
                objContactItme.HomeAddressStreet = (p_objContactDoc.GetItemValue("StreetAddress") as object[])[0] as String;
                objContactItme.HomeAddressCity = (p_objContactDoc.GetItemValue("City") as object[])[0] as String;
                objContactItme.HomeAddressState = (p_objContactDoc.GetItemValue("State") as object[])[0] as String;
                objContactItme.HomeAddressCountry = (p_objContactDoc.GetItemValue("Country") as object[])[0] as String;
                objContactItme.HomeAddressPostalCode = (p_objContactDoc.GetItemValue("Zip") as object[])[0] as String;
                objContactItme.HomeFaxNumber = (p_objContactDoc.GetItemValue("HomeFaxPhoneNumber") as object[])[0] as String;
                objContactItme.HomeTelephoneNumber = (p_objContactDoc.GetItemValue("PhoneNumber") as object[])[0] as String;
                string strPagerNumber = (p_objContactDoc.GetItemValue("dspPager") as object[])[0] as String;
                if (string.IsNullOrEmpty(strPagerNumber))
                {
                    // PhoneNumber_6 is used when dspPager is empty.
                    strPagerNumber = (p_objContactDoc.GetItemValue("PhoneNumber_6") as object[])[0] as String;
                }
                objContactItme.PagerNumber = strPagerNumber;


                if ((p_objContactDoc.GetItemValue("HomePhoneNumber2") as Array).Length > 1)
                {
                    objContactItme.Home2TelephoneNumber = (p_objContactDoc.GetItemValue("HomePhoneNumber2") as object[])[1] as String;
                }


                objContactItme.OtherAddressStreet = (p_objContactDoc.GetItemValue("OtherStreetAddress") as object[])[0] as String;
                objContactItme.OtherAddressCity = (p_objContactDoc.GetItemValue("OtherCity") as object[])[0] as String;
                objContactItme.OtherAddressState = (p_objContactDoc.GetItemValue("OtherState") as object[])[0] as String;
                objContactItme.OtherAddressCountry = (p_objContactDoc.GetItemValue("OtherCountry") as object[])[0] as String;
                objContactItme.OtherAddressPostalCode = (p_objContactDoc.GetItemValue("OtherZip") as object[])[0] as String;

                //Added for Custom properties
                objContactItme.m_objCustomPropertiesHash = new Hashtable();
                object objCertificate = (p_objContactDoc.GetItemValue("Certificate") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objCertificate as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("Certificate", objCertificate);
                }

                object objShortName = (p_objContactDoc.GetItemValue("ShortName") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objShortName as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("ShortName", objShortName);
                }
                object objMailDomain = (p_objContactDoc.GetItemValue("MailDomain") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objMailDomain as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("MailDomain", objMailDomain);
                }
                object objAltFullNameSort = (p_objContactDoc.GetItemValue("AltFullNameSort") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objAltFullNameSort as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("AltFullNameSort", objAltFullNameSort);
                }
                object objStrblogsite = (p_objContactDoc.GetItemValue("Blogsite") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objStrblogsite as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("Blogsite", objStrblogsite);
                }
                object objBriefcase = (p_objContactDoc.GetItemValue("Briefcase") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objBriefcase as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("Briefcase", objBriefcase);
                }
                object objForm = (p_objContactDoc.GetItemValue("Form") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objForm as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("Form", objForm);
                }
                object objMailSystem = (p_objContactDoc.GetItemValue("MailSystem") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objMailSystem as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("MailSystem", objMailSystem);
                }
                object objLocation = (p_objContactDoc.GetItemValue("Location") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objLocation as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("Location", objLocation);
                }
                object objLogo = (p_objContactDoc.GetItemValue("Logo") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objLogo as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("Logo", objLogo);
                }
                object objPhoto = (p_objContactDoc.GetItemValue("Photo") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objPhoto as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("Photo", objPhoto);
                }
                object objPhotoURL = (p_objContactDoc.GetItemValue("PhotoURL") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objPhotoURL as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("PhotoURL", objPhotoURL);
                }
                object objprimaryAddress = (p_objContactDoc.GetItemValue("primaryAddress") as object[])[0] as String;
                if (!string.IsNullOrEmpty(objprimaryAddress as string))
                {
                    objContactItme.m_objCustomPropertiesHash.Add("primaryAddress", objprimaryAddress);
                }
                // The values read from here on are not copied to the contact.
                object objADMD = (p_objContactDoc.GetItemValue("ADMD") as object[])[0];
                object objAreaCodeFromLoc = (p_objContactDoc.GetItemValue("AreaCodeFromLoc") as object[])[0];
                object objAltFullNameLanguage = (p_objContactDoc.GetItemValue("AltFullNameLanguage") as object[])[0];
                object objAltFullNameLanguageDisplay_1 = (p_objContactDoc.GetItemValue("AltFullNameLanguageDisplay_1") as object[])[0];
                object objAltFullNameSortValue = (p_objContactDoc.GetItemValue("AltFullNameSort") as object[])[0];
                object objC = (p_objContactDoc.GetItemValue("C") as object[])[0];
                object objDocumentAccess = (p_objContactDoc.GetItemValue("DocumentAccess") as object[])[0];
                object objdspAltName = (p_objContactDoc.GetItemValue("dspAltName") as object[])[0];
                object objdspAnniversary = (p_objContactDoc.GetItemValue("dspAnniversary") as object[])[0];
                object objdspBirthday = (p_objContactDoc.GetItemValue("dspBirthday") as object[])[0];
                object objdspBlogsite = (p_objContactDoc.GetItemValue("dspBlogsite") as object[])[0];
                object objdspCategories = (p_objContactDoc.GetItemValue("dspCategories") as object[])[0];
                
                object objdspCertificate = (p_objContactDoc.GetItemValue("dspCertificate") as object[])[0];
                object objdspChildren = (p_objContactDoc.GetItemValue("dspChildren") as object[])[0];
                
                object objdspCompany = (p_objContactDoc.GetItemValue("dspCompany") as object[])[0];
                object objdspCustom1 = (p_objContactDoc.GetItemValue("dspCustom1") as object[])[0];
                object objdspCustom2 = (p_objContactDoc.GetItemValue("dspCustom2") as object[])[0];
                object objdspCustom3 = (p_objContactDoc.GetItemValue("dspCustom3") as object[])[0];
                object objdspDefaultPhone10 = (p_objContactDoc.GetItemValue("dspDefaultPhone10") as object[])[0];
                object objdspDefaultPhone2 = (p_objContactDoc.GetItemValue("dspDefaultPhone2") as object[])[0];
                object objdspDefaultPhone3 = (p_objContactDoc.GetItemValue("dspDefaultPhone3") as object[])[0];
                object objdspDefaultPhone4 = (p_objContactDoc.GetItemValue("dspDefaultPhone4") as object[])[0];
                object objdspDefaultPhone5 = (p_objContactDoc.GetItemValue("dspDefaultPhone5") as object[])[0];
                object objdspDefaultPhone6 = (p_objContactDoc.GetItemValue("dspDefaultPhone6") as object[])[0];
                object objdspDefaultPhone7 = (p_objContactDoc.GetItemValue("dspDefaultPhone7") as object[])[0];
                object objdspDefaultPhone8 = (p_objContactDoc.GetItemValue("dspDefaultPhone8") as object[])[0];
                object objdspDefaultPhone9 = (p_objContactDoc.GetItemValue("dspDefaultPhone9") as object[])[0];
                object objdspDepartment = (p_objContactDoc.GetItemValue("dspDepartment") as object[])[0];
                object objdspEmail1 = (p_objContactDoc.GetItemValue("dspEmail1") as object[])[0];
                object objdspEmail2 = (p_objContactDoc.GetItemValue("dspEmail2") as object[])[0];
                object objdspEmail3 = (p_objContactDoc.GetItemValue("dspEmail3") as object[])[0];
                object objdspEmail4 = (p_objContactDoc.GetItemValue("dspEmail4") as object[])[0] as String;
                object objdspEmail5 = (p_objContactDoc.GetItemValue("dspEmail5") as object[])[0] as String;
                object objemail_1 = (p_objContactDoc.GetItemValue("email_1") as object[])[0];
                object objemail_5 = (p_objContactDoc.GetItemValue("email_5") as object[])[0];
                if (string.IsNullOrEmpty(objdspEmail4 as string))
                {
                    objdspEmail4 = (p_objContactDoc.GetItemValue("dspMisc2") as object[])[0].ToString();
                }
                if (string.IsNullOrEmpty(objdspEmail5 as string))
                {
                    objdspEmail5 = (p_objContactDoc.GetItemValue("dspMisc3") as object[])[0].ToString();
                }
                


                object objdspFullName = (p_objContactDoc.GetItemValue("dspFullName") as object[])[0];
                object objdspFullNameAdv = (p_objContactDoc.GetItemValue("dspFullNameAdv") as object[])[0];
                object objdspLocation = (p_objContactDoc.GetItemValue("dspLocation") as object[])[0];
                object objdspMailDomain = (p_objContactDoc.GetItemValue("dspMailDomain") as object[])[0];
                object objdspManager = (p_objContactDoc.GetItemValue("dspManager") as object[])[0];
                object objdspNameDisplayPref = (p_objContactDoc.GetItemValue("dspNameDisplayPref") as object[])[0];
                object objdspOfficePhone = (p_objContactDoc.GetItemValue("dspOfficePhone") as object[])[0];
                object objdspPublicKey = (p_objContactDoc.GetItemValue("dspPublicKey") as object[])[0];
                object objdspSametimeLogin = (p_objContactDoc.GetItemValue("dspSametimeLogin") as object[])[0];
                object objdspShortName = (p_objContactDoc.GetItemValue("dspShortName") as object[])[0];
                object objdspSpouse = (p_objContactDoc.GetItemValue("dspSpouse") as object[])[0];
                object objdspUserCert = (p_objContactDoc.GetItemValue("dspUserCert") as object[])[0];
                object objdspWebSite = (p_objContactDoc.GetItemValue("dspWebSite") as object[])[0];
                object objdspX509 = (p_objContactDoc.GetItemValue("dspX509") as object[])[0];
                object objFullNameInput = (p_objContactDoc.GetItemValue("FullNameInput") as object[])[0];
                object objNameDisplayPref = (p_objContactDoc.GetItemValue("NameDisplayPref") as object[])[0];
                object objNameHelperInput = (p_objContactDoc.GetItemValue("NameHelperInput") as object[])[0];
                object objO = (p_objContactDoc.GetItemValue("O") as object[])[0];
                object objdspFax = (p_objContactDoc.GetItemValue("dspFax") as object[])[0];
                object objPhonenumber1 = (p_objContactDoc.GetItemValue("phone_1 ") as object[])[0];
                object objPhonenumber2 = (p_objContactDoc.GetItemValue("phone_2 ") as object[])[0];
                object objPhonenumber3 = (p_objContactDoc.GetItemValue("phone_3 ") as object[])[0];
                object objPhonenumber4 = (p_objContactDoc.GetItemValue("phone_4 ") as object[])[0];
                object objPhonenumber5 = (p_objContactDoc.GetItemValue("phone_5 ") as object[])[0];
                object objPhonenumber6a = (p_objContactDoc.GetItemValue("phone_6a ") as object[])[0];
                object objPhonenumber7 = (p_objContactDoc.GetItemValue("phone_7 ") as object[])[0];
                object objPhonenumber8 = (p_objContactDoc.GetItemValue("phone_8 ") as object[])[0];
                object objPhonenumber9 = (p_objContactDoc.GetItemValue("phone_9 ") as object[])[0];            
                object objPhonenumber10 = (p_objContactDoc.GetItemValue("phone_10 ") as object[])[0];
                object objPhonenumber20 = (p_objContactDoc.GetItemValue("PhoneNumber_8") as object[])[0];
                object objPhonenumber30 = (p_objContactDoc.GetItemValue("PhoneNumber_9") as object[])[0];
                object objPhonenumber40 = (p_objContactDoc.GetItemValue("PhoneNumber_10") as object[])[0];
                
                object objPrimaryPick = (p_objContactDoc.GetItemValue("PrimaryPick") as object[])[0];
                object objPRMD = (p_objContactDoc.GetItemValue("PRMD") as object[])[0];
                object objPublicKey = (p_objContactDoc.GetItemValue("PublicKey") as object[])[0];
                object objSametimeLogin = (p_objContactDoc.GetItemValue("SametimeLogin") as object[])[0];
                object objSavedUpdate = (p_objContactDoc.GetItemValue("SavedUpdate") as object[])[0];
                object objsetField = (p_objContactDoc.GetItemValue("setField") as object[])[0];
                object objShimmerFields = (p_objContactDoc.GetItemValue("ShimmerFields") as object[])[0];
                object objType = (p_objContactDoc.GetItemValue("Type") as object[])[0];
                object objUnmappedData = (p_objContactDoc.GetItemValue("UnmappedData") as object[])[0];
                object objuserCertificateDisplay = (p_objContactDoc.GetItemValue("userCertificateDisplay") as object[])[0];
                object objX121 = (p_objContactDoc.GetItemValue("X121") as object[])[0];
                
                object objX509Issuers = (p_objContactDoc.GetItemValue("X509Issuers") as object[])[0];

                // All $FILE attachments of the contact are extracted, whether or not one of them
                // is a photo.
                ArrayList objAttachmentlist = getAttachments(p_objContactDoc, p_strAttachPath, p_objFolderId.m_strFolderID, p_objFolderId.m_objMailboxId.m_strMailboxID, objContactId.strContactID, IPMClassType.CONTACT);
                
                string strProfilePhotoPath= string.Empty;                
                if (objAttachmentlist != null && objAttachmentlist.Count>0)
                {
                    strProfilePhotoPath = objAttachmentlist[0].ToString();
                    if (strProfilePhotoPath.Contains(".png") || strProfilePhotoPath.Contains(".ico") || strProfilePhotoPath.Contains(".bmp") || strProfilePhotoPath.Contains(".gif") || strProfilePhotoPath.Contains(".jpeg") || strProfilePhotoPath.Contains(".tif") || strProfilePhotoPath.Contains(".tiff"))
                    {
                        strProfilePhotoPath = objAttachmentlist[0] as string;
                    }
                    else
                    {
                        strProfilePhotoPath = "";
                    }
                }

               

                // The folder path is the name of the view the document was reached through.
                objContactItme.FoldePath = p_objContactDoc.ParentView.Name;
            }

            
            catch (Exception ex)
            {
                // The contact is returned with whatever was filled in before the failure.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
            }
            return objContactItme;
        }

        /// <summary>
        /// Maps an Appointment or Notice document onto an AppointmentItem. It returns null for
        /// other forms, for cancelled notices (NOTICETYPE "C") and for an ApptUNID already
        /// converted.
        /// </summary>
        private AppointmentItem addCalendarTableData(Domino.NotesDocument p_objCalendarDoc, string p_strAttachPath, FolderID p_objFolderID, Mode p_objMode)
        {
            const string FUNCTION_NAME = "addCalendarTableData()";
            AppointmentItem objAppointmentItem = null;
            AppointmentID objAppoinmentId=null;
            Recurrence objRecurrence = null;
            ICSWriter.ConvertToICS objConversion = null;
            bool IsCustom= false;
            int NoRD = 0;
            try
            {
               
                // Form is compared exactly, so any other capitalisation returns null.
                if (((p_objCalendarDoc.GetItemValue("Form") as Array).GetValue(0)).ToString() == "Appointment" || ((p_objCalendarDoc.GetItemValue("Form") as Array).GetValue(0)).ToString() == "Notice")
                {
                    // Created before the checks below, which return null instead of this item.
                    objAppointmentItem = new AppointmentItem();
                    string strNoticeType = readAttribute(p_objCalendarDoc, "NOTICETYPE");
                    if (strNoticeType.ToUpper() == "C")  // To handle cancelled meetings.
                    {
                        return null;
                    }
                    objAppoinmentId = new AppointmentID();
                    objAppoinmentId.m_objFolderID = p_objFolderID;
                    // This NoteID is the calendar id that GetCalendarFromID later hands to
                    // GetDocumentByID.
                    objAppoinmentId.strCalendarID = p_objCalendarDoc.NoteID;
                    objAppointmentItem.Appointment_ID = objAppoinmentId;
                    objAppointmentItem.m_objIPMClassType = IPMClassType.APPOINTMENT;
                    if (p_objCalendarDoc.ParentView != null)
                        objAppointmentItem.FolderPath = p_objCalendarDoc.ParentView.Name;
                    

                    objAppointmentItem.Subject = readAttribute(p_objCalendarDoc, "Subject");
                    objAppointmentItem.Body = readAttribute(p_objCalendarDoc, "Body");
                    objAppointmentItem.Organizer = readAttribute(p_objCalendarDoc, "Chair");
                    objAppointmentItem.Resources = readAttribute(p_objCalendarDoc, "Resources");
                    objAppointmentItem.Location = readAttribute(p_objCalendarDoc, "Location");

                    string iBusyStatus = readAttribute(p_objCalendarDoc, "$BusyPriority");
                    string iSensitivityStatus = readAttribute(p_objCalendarDoc, "$PublicAccess");
                    // A non-numeric $BusyPriority or $PublicAccess makes Convert.ToInt32 throw,
                    // and the outer catch returns the item filled up to this point.
                    if (!string.IsNullOrEmpty(iBusyStatus))
                    {
                        objAppointmentItem.BusyStatus = Convert.ToInt32(iBusyStatus);
                    }

                    if (!string.IsNullOrEmpty(iSensitivityStatus))
                    {
                        objAppointmentItem.Sensitivity = Convert.ToInt32(iSensitivityStatus);
                    }

                    // Any non-empty value, including "0", counts as an online meeting.
                    string onlieMeeting = readAttribute(p_objCalendarDoc, "OnlineMeeting");
                    if (string.IsNullOrEmpty(onlieMeeting))
                    {
                        objAppointmentItem.IsOnlineMeeting = false;
                    }
                    else
                    {
                        objAppointmentItem.IsOnlineMeeting = true;
                    }

                    // The UNID is recorded only after a successful mapping. Recurring, one-off and
                    // all-day items each add it in their own branch below.
                    string strCurApptUNID = readAttribute(p_objCalendarDoc, "ApptUNID");  //For eliminating duplicacy of the recurring Calendar entry.
                    // Empty ApptUNID values are never added to the list, so documents without one
                    // are never treated as duplicates.
                    if (m_objListOfAppt.Contains(strCurApptUNID))
                    {
                        m_objLogFile.LogDebug("Duplicate Calender ApptUNID:: " + strCurApptUNID + ".  Subject:: " + objAppointmentItem.Subject);
                        return null;
                    }
                    string strValueofcategories = string.Empty;
                    string strValueArry = string.Empty;
                    if (((p_objCalendarDoc.GetItemValue("Categories") as Array).Length > 0))
                    {
                        strValueArry = (p_objCalendarDoc.GetItemValue("Categories") as Array).GetValue(0) as String;
                        if (!string.IsNullOrEmpty(strValueArry))
                        {
                            for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("Categories") as Array).Length; iSubIndex++)
                            {
                                strValueArry = (p_objCalendarDoc.GetItemValue("Categories") as Array).GetValue(iSubIndex) as String;
                                if (!string.IsNullOrEmpty(strValueArry))
                                {
                                    strValueofcategories = strValueofcategories + strValueArry + ",";
                                }
                            }
                            if (!string.IsNullOrEmpty(strValueofcategories))
                            {
                                // Remove drops the trailing ',', so "A,B," becomes "A,B".
                                strValueofcategories = strValueofcategories.Remove(strValueofcategories.Length - 1);
                            }
                            else
                            {
                                strValueofcategories = "";
                            }
                        }
                        else
                        {
                            // Reached when the first value is not a string. The same cast gives
                            // null.
                            strValueofcategories = (p_objCalendarDoc.GetItemValue("Categories") as Array).GetValue(0) as String;
                        }

                    }
                    objAppointmentItem.Categories = strValueofcategories;


                    string strConferenceCallInfo = readAttribute(p_objCalendarDoc, "ConferenceCallInfo");

                    string strDispAlarms = readAttribute(p_objCalendarDoc, "dispAlarms");
                    string strDispAlarmsRd = readAttribute(p_objCalendarDoc, "dispAlarmsRd");
                    
                    string strdispAppointtype = readAttribute(p_objCalendarDoc, "dispAppointmentType");
                    string strDispDuration = readAttribute(p_objCalendarDoc, "dispDuration_1");
                    string strDispRepeatAdjust = readAttribute(p_objCalendarDoc, "dispRepeatAdjust");
                    string strDispRepeatDateLists = readAttribute(p_objCalendarDoc, "dispRepeatDateList");
                    string strDispRepeatDateList = readAttribute(p_objCalendarDoc, "dispRepeateDates");
                    string strDispRepeatText = readAttribute(p_objCalendarDoc, "dispRepeateText");
                    string strDispRestrictAttendees = readAttribute(p_objCalendarDoc, "dispRestrictAttendence");
                    string strEncrypt = readAttribute(p_objCalendarDoc, "Encrypt");
                    string strEnterBlindCopyTo = readAttribute(p_objCalendarDoc, "EnterBlindCopyTo");
                    string strEnterCopyTo = readAttribute(p_objCalendarDoc, "EnterCopyTo");
                    string strEnterSendTo = readAttribute(p_objCalendarDoc, "EnterSendTo");
                    string strForm = readAttribute(p_objCalendarDoc, "Form");
                    string strNotes = readAttribute(p_objCalendarDoc, "Notes");
                    string strOnlineLocachild = readAttribute(p_objCalendarDoc, "OnlineLocation");
                    string strOnlinePlace = readAttribute(p_objCalendarDoc, "OnlinePlace");
                    string strReturnReceipt = readAttribute(p_objCalendarDoc, "ReturnReceipt");
                    string strDeliveryReport = readAttribute(p_objCalendarDoc, "DeliveryReport");
                    string strBlindCopyTo = readAttribute(p_objCalendarDoc, "BlindCopyTo");
                    string strCopyTo = readAttribute(p_objCalendarDoc, "CopyTo");
                    string strDispRepeateDateList = readAttribute(p_objCalendarDoc, "dispRepeateDateList");
                    string strdispNum = readAttribute(p_objCalendarDoc, "dispNum");
                    string strINetBlindCopyTo = readAttribute(p_objCalendarDoc, "INetBlindCopyTo");
                    string strINetCopyTo = readAttribute(p_objCalendarDoc, "INetCopyTo");
                    string strINetSendTo = readAttribute(p_objCalendarDoc, "INetSendTo");
                    string strIsExternal = readAttribute(p_objCalendarDoc, "IsExternal");
                    string strMeetingPassword = readAttribute(p_objCalendarDoc, "MeetingPassword");
                    string strPresenters = readAttribute(p_objCalendarDoc, "Presenters");

                    string strMeetingType = null;

                    try
                    {
                        // Unlike the busy and sensitivity values, a non-numeric MeetingType is
                        // only logged, and the rest of the mapping continues.
                        strMeetingType = readAttribute(p_objCalendarDoc, "MeetingType");

                        if (!string.IsNullOrEmpty(strMeetingType))
                        {
                            objAppointmentItem.NetMeetingType = Convert.ToInt32(strMeetingType);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogDebug("MeetingType : " + ex.Message);
                    }

                    // The first From value is stored as it is, without address formatting.
                    objAppointmentItem.SenderName = readAttribute(p_objCalendarDoc, "From");
                    // Only the first SendTo value is used, while the attendee lists below join
                    // every value.
                    objAppointmentItem.To = readAttribute(p_objCalendarDoc, "SendTo");

                    string strFyiAttendees = string.Empty;
                    string strCurFyiAttendee = string.Empty;
                    string strValue = string.Empty;

                    if (((p_objCalendarDoc.GetItemValue("AltFYINames") as Array).Length > 0))
                    {

                        strValue = (p_objCalendarDoc.GetItemValue("AltFYINames") as Array).GetValue(0) as String;
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("AltFYINames") as Array).Length; iSubIndex++)
                            {
                                strCurFyiAttendee = (p_objCalendarDoc.GetItemValue("AltFYINames") as Array).GetValue(iSubIndex) as String;
                                if (!string.IsNullOrEmpty(strCurFyiAttendee))
                                {
                                    // FYI names are joined with ';' and stored as BCC.
                                    strFyiAttendees = strFyiAttendees + strCurFyiAttendee + ";";
                                }
                            }
                            if (!string.IsNullOrEmpty(strFyiAttendees))
                            {

                                strFyiAttendees = strFyiAttendees.Remove(strFyiAttendees.Length - 1);
                            }
                            else
                            {
                                strFyiAttendees = "";
                            }
                        }
                        else
                        {
                            strFyiAttendees = (p_objCalendarDoc.GetItemValue("AltFYINames") as Array).GetValue(0) as String;
                        }


                    }


                    objAppointmentItem.BCC = strFyiAttendees;

                    string strOptionalAttendees = string.Empty;
                    string strCurOptionalAttendees = string.Empty;
                    string strValueOfOptionalAttendees = string.Empty;

                    if (((p_objCalendarDoc.GetItemValue("AltOptionalNames") as Array).Length > 0))
                    {

                        strValueOfOptionalAttendees = (p_objCalendarDoc.GetItemValue("AltOptionalNames") as Array).GetValue(0) as String;
                        if (!string.IsNullOrEmpty(strValueOfOptionalAttendees))
                        {
                            for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("AltOptionalNames") as Array).Length; iSubIndex++)
                            {
                                strCurOptionalAttendees = (p_objCalendarDoc.GetItemValue("AltOptionalNames") as Array).GetValue(iSubIndex) as String;
                                if (!string.IsNullOrEmpty(strCurOptionalAttendees))
                                {
                                    strOptionalAttendees = strOptionalAttendees + strCurOptionalAttendees + ";";
                                }
                            }
                            if (!string.IsNullOrEmpty(strOptionalAttendees))
                            {

                                strOptionalAttendees = strOptionalAttendees.Remove(strOptionalAttendees.Length - 1);
                            }
                            else
                            {
                                strOptionalAttendees = "";
                            }
                        }
                        else
                        {
                            strOptionalAttendees = (p_objCalendarDoc.GetItemValue("AltOptionalNames") as Array).GetValue(0) as String;
                        }

                    }
                    objAppointmentItem.OptionalAttendees = strOptionalAttendees;

                    string strRequiredAttendees = string.Empty;
                    string strCurRequiredAttendees = string.Empty;
                    string strValueOfRequiredAttendees = string.Empty;

                    if (((p_objCalendarDoc.GetItemValue("AltRequiredNames") as Array).Length > 0))
                    {
                        strValueOfRequiredAttendees = (p_objCalendarDoc.GetItemValue("AltRequiredNames") as Array).GetValue(0) as String;
                        if (!string.IsNullOrEmpty(strValueOfRequiredAttendees))
                        {
                            for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("AltRequiredNames") as Array).Length; iSubIndex++)
                            {
                                strCurRequiredAttendees = (p_objCalendarDoc.GetItemValue("AltRequiredNames") as Array).GetValue(iSubIndex) as String;
                                if (!string.IsNullOrEmpty(strCurRequiredAttendees))
                                {
                                    strRequiredAttendees = strRequiredAttendees + strCurRequiredAttendees + ";";
                                }
                            }
                            if (!string.IsNullOrEmpty(strRequiredAttendees))
                            {

                                strRequiredAttendees = strRequiredAttendees.TrimEnd(';');
                            }
                            else
                            {
                                strRequiredAttendees = "";
                            }
                        }
                        else
                        {
                            strRequiredAttendees = (p_objCalendarDoc.GetItemValue("AltRequiredNames") as Array).GetValue(0) as String;
                        }

                    }
                    // RequiredAttendees is read only when AltRequiredNames gave nothing.
                    if (string.IsNullOrEmpty(strRequiredAttendees) && ((p_objCalendarDoc.GetItemValue("RequiredAttendees") as Array).Length > 0))
                    {
                        strValueOfRequiredAttendees = (p_objCalendarDoc.GetItemValue("RequiredAttendees") as Array).GetValue(0) as String;
                        if (!string.IsNullOrEmpty(strValueOfRequiredAttendees))
                        {
                            for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("RequiredAttendees") as Array).Length; iSubIndex++)
                            {
                                strCurRequiredAttendees = (p_objCalendarDoc.GetItemValue("RequiredAttendees") as Array).GetValue(iSubIndex) as String;
                                if (!string.IsNullOrEmpty(strCurRequiredAttendees))
                                {
                                    strRequiredAttendees = strRequiredAttendees + strCurRequiredAttendees + ";";
                                }
                            }
                            if (!string.IsNullOrEmpty(strRequiredAttendees))
                            {

                                strRequiredAttendees = strRequiredAttendees.TrimEnd(';');
                            }
                            else
                            {
                                strRequiredAttendees = "";
                            }
                        }
                        else
                        {
                            strRequiredAttendees = (p_objCalendarDoc.GetItemValue("RequiredAttendees") as Array).GetValue(0) as String;
                        }

                    }

                    objAppointmentItem.RequiredAttendees = strRequiredAttendees;
                    string iRepeats = readAttribute(p_objCalendarDoc, "Repeats");
                    if (string.IsNullOrEmpty(iRepeats))
                    {
                        // OrgRepeat is the fallback when Repeats is empty.
                        iRepeats = readAttribute(p_objCalendarDoc, "OrgRepeat");
                    }
                    // Repeats "1" (or OrgRepeat "1") marks a recurring entry and creates the
                    // Recurrence object that the later steps fill in.
                    if (iRepeats == "1")
                    {
                        objAppointmentItem.IsRecurring = true;
                        objRecurrence = new Recurrence();
                    }
                    else
                    {
                        objAppointmentItem.IsRecurring = false;
                    }

                    string strStartTimeZone = readAttribute(p_objCalendarDoc, "StartTimeZone");
                    string strEndTimeZone = readAttribute(p_objCalendarDoc, "EndTimeZone").ToString();
                    if (!string.IsNullOrEmpty(strStartTimeZone) && !string.IsNullOrEmpty(strEndTimeZone))
                    {
                        // Both zones must be present, or no time zone is set on the item.
                        GetFormattedTimeZone(strStartTimeZone, strEndTimeZone, ref objAppointmentItem);
                    }


                    DateTime strCalendarDateTime = DateTime.MinValue;
                    // The first CalendarDateTime value. It becomes the recurrence start when
                    // neither RepeatStartDate nor an instance date exists.
                    strCalendarDateTime = readDates(p_objCalendarDoc, "CalendarDateTime");
                    int iDateTimeLong = 0;
                    DateTime strCalDatValue = DateTime.MinValue;
                    // The last CalendarDateTime value is used as the fallback recurrence end, and
                    // the last RepeatInstanceDates value as the recurrence end date.
                    iDateTimeLong = (p_objCalendarDoc.GetItemValue("CalendarDateTime") as Array).Length - 1;
                    // An empty CalendarDateTime array makes the index -1. GetValue(-1) then throws
                    // and ends the mapping through the outer catch.
                    if (!(p_objCalendarDoc.GetItemValue("CalendarDateTime") as Array).GetValue(iDateTimeLong).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("CalendarDateTime") as Array).GetValue(iDateTimeLong).ToString()))
                        {
                            strCalDatValue = (DateTime)((p_objCalendarDoc.GetItemValue("CalendarDateTime") as Array).GetValue(iDateTimeLong));
                        }
                        else
                        {
                            strCalDatValue = DateTime.MinValue;
                        }
                    }
                    DateTime strEndDates = default(DateTime);


                    // The first RepeatInstanceDates value, used as the custom recurrence start
                    // when RepeatStartDate is missing.
                    strEndDates = readDates(p_objCalendarDoc, "RepeatInstanceDates");
                    int iDatesInstanceLong = 0;
                    DateTime strRepeatDatValue = DateTime.MinValue;
                    iDatesInstanceLong = (p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).Length - 1;
                    if (!(p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).GetValue(iDatesInstanceLong).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).GetValue(iDatesInstanceLong).ToString()))
                        {
                            strRepeatDatValue = (DateTime)((p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).GetValue(iDatesInstanceLong));
                        }
                        else
                        {
                            strRepeatDatValue = DateTime.MinValue;
                        }
                    }


                    DateTime strRepeatEndDates = DateTime.MinValue;
                    // lastDate only decides which branch sets the recurrence end below; its own
                    // value is not stored.
                    strRepeatEndDates = readDates(p_objCalendarDoc, "lastDate");

                    DateTime strCustomEndDates = DateTime.MinValue;
                    // RepeatUntil likewise only selects a branch. The end date that is stored is
                    // the last RepeatInstanceDates value.
                    strCustomEndDates = readDates(p_objCalendarDoc, "RepeatUntil"); // Custom End date field has been handlled

                    DateTime strCustomStartDates = default(DateTime);
                    strCustomStartDates = readDates(p_objCalendarDoc, "RepeatStartDate"); // Custom start date field has been handlled

                    DateTime strStartDate = DateTime.MinValue;

                    if (!(p_objCalendarDoc.GetItemValue("StartDate") as Array).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("StartDate") as Array).GetValue(0).ToString()))
                        {
                            try
                            {
                                strStartDate = (DateTime)((p_objCalendarDoc.GetItemValue("StartDate") as Array).GetValue(0));
                            }
                            catch
                            {
                                string sStartDate = (p_objCalendarDoc.GetItemValue("StartDate") as Array).GetValue(0).ToString();
                                string[] arrSdate = sStartDate.Split('-');
                                // If the value is not a DateTime, it is parsed as "year-month-day"
                                // text split on '-'.
                                strStartDate = new DateTime(Convert.ToInt32(arrSdate[0]), Convert.ToInt32(arrSdate[1]), Convert.ToInt32(arrSdate[2]));
                            }
                        }
                        else
                        {
                            strStartDate = DateTime.MinValue;
                        }
                    }
                    DateTime strEndDate = DateTime.MinValue;

                    if (!(p_objCalendarDoc.GetItemValue("EndDate") as Array).GetValue(0).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("EndDate") as Array).GetValue(0).ToString()))
                        {
                            try
                            {
                                strEndDate = (DateTime)((p_objCalendarDoc.GetItemValue("EndDate") as Array).GetValue(0));
                            }
                            catch
                            {
                                string sEndDate = (p_objCalendarDoc.GetItemValue("EndDate") as Array).GetValue(0).ToString();
                                string[] stEndate = sEndDate.Split('-');
                                strEndDate = new DateTime(Convert.ToInt32(stEndate[0]), Convert.ToInt32(stEndate[1]), Convert.ToInt32(stEndate[2]));
                            }
                        }
                        else
                        {
                            strEndDate = DateTime.MinValue;
                        }
                    }

                    DateTime strStartDateTime = DateTime.MinValue;
                    // STARTDATETIME and EndDateTime hold the full start and end; StartTime and
                    // EndTime below supply the time of day.
                    strStartDateTime = readDates(p_objCalendarDoc, "STARTDATETIME");
                    DateTime strEndDateTime = DateTime.MinValue;
                    strEndDateTime = readDates(p_objCalendarDoc, "EndDateTime");
                    DateTime strStartTime = DateTime.MinValue;
                    if (!(p_objCalendarDoc.GetItemValue("StartTime") as Array).GetValue(0).Equals(System.DBNull.Value))
                    {
                        // StartTime is used only when its first value really is a DateTime. Any
                        // other type gives MinValue instead of a cast failure.
                        if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("StartTime") as Array).GetValue(0).ToString())
                            &&
                            ((p_objCalendarDoc.GetItemValue("StartTime") as Array).GetValue(0)).GetType().ToString().Equals(@"System.DateTime"))
                        {
                            strStartTime = (DateTime)((p_objCalendarDoc.GetItemValue("StartTime") as Array).GetValue(0));
                        }
                        else
                        {
                            strStartTime = DateTime.MinValue;
                        }
                    }
                    DateTime strEndTime = DateTime.MinValue;
                    // EndTime goes through readDates, so a non-date value is logged and gives
                    // MinValue.
                    strEndTime = readDates(p_objCalendarDoc, "EndTime");



                    // Recurring entries use STARTDATETIME/EndDateTime as stored. One-off entries
                    // take the date from those items and the time of day from StartTime/EndTime.
                    if (iRepeats == "1")
                    {
                        objAppointmentItem.Start = strStartDateTime;
                        objAppointmentItem.End = strEndDateTime;
                    }
                    else
                    {
                        // Built from the date of STARTDATETIME and the time of StartTime, so a
                        // start on day D at midnight with a StartTime of 09:30 gives D at 09:30.
                        DateTime objStartDateTime = new DateTime(strStartDateTime.Year, strStartDateTime.Month, strStartDateTime.Day, strStartTime.Hour, strStartTime.Minute, strStartTime.Second);
                        DateTime objEndDateTime = new DateTime(strEndDateTime.Year, strEndDateTime.Month, strEndDateTime.Day, strEndTime.Hour, strEndTime.Minute, strEndTime.Second);

                        // The full STARTDATETIME is kept only when day, month and year all differ
                        // from StartTime. Otherwise the combined date and time is used.
                        if((strStartDateTime.Day != strStartTime.Day) 
                            && (strStartDateTime.Month != strStartTime.Month) 
                            && (strStartDateTime.Year != strStartTime.Year))
                        {
                            objAppointmentItem.Start = strStartDateTime;
                        }
                        else
                        {
                            objAppointmentItem.Start = objStartDateTime;
                        }

                        if ((strEndDateTime.Day != strEndTime.Day) 
                            && (strEndDateTime.Month != strEndTime.Month) 
                            && (strEndDateTime.Year != strEndTime.Year))
                        {
                            objAppointmentItem.End = strEndDateTime;
                        }
                        else
                        {
                            objAppointmentItem.End = objEndDateTime;
                        }

                        // One-off entries are recorded here; recurring entries are recorded
                        // further down.
                        if (!string.IsNullOrEmpty(strCurApptUNID))
                        {
                            m_objListOfAppt.Add(strCurApptUNID);
                        }
                    }



                    //Processing for Duration
                    int Duration = 0;
                    // Duration is in minutes. An end before the start wraps within a day, see
                    // calculateTimeDuration.
                    calculateTimeDuration(objAppointmentItem.Start, objAppointmentItem.End, out Duration);
                    objAppointmentItem.Duration = Duration;

                    //Get the reminder set info.

                    string strAlaram = string.Empty;
                    // A numeric Alarms value fails the as-String cast and leaves strAlaram null,
                    // so $Alarm is consulted.
                    if ((p_objCalendarDoc.GetItemValue("Alarms") as Array).GetValue(0) != null && (p_objCalendarDoc.GetItemValue("Alarms") as Array).GetValue(0).ToString() != string.Empty)
                    {
                        strAlaram = (p_objCalendarDoc.GetItemValue("Alarms") as Array).GetValue(0) as String;
                    }
                    if (string.IsNullOrEmpty(strAlaram))
                    {
                        if ((p_objCalendarDoc.GetItemValue("$Alarm") as Array).GetValue(0) != null && (p_objCalendarDoc.GetItemValue("$Alarm") as Array).GetValue(0).ToString() != string.Empty)
                        {
                            // $Alarm goes through ToString, so a number 1 also gives "1".
                            strAlaram = (p_objCalendarDoc.GetItemValue("$Alarm") as Array).GetValue(0).ToString();
                        }
                    }

                    // strAlaram is null when Alarms held a non-string and $Alarm gave nothing.
                    // Equals then throws, and the outer catch returns the item as filled so far.
                    if (strAlaram.Equals("1"))
                    {
                        objAppointmentItem.ReminderSet = true;
                    }
                    else
                    {
                        objAppointmentItem.ReminderSet = false;
                    }


                    //Reminder minute. 
                    string strdispoffset = string.Empty;
                    int iofset = 0;
                    if (!(p_objCalendarDoc.GetItemValue("$AlarmOffset") as Array).GetValue(0).Equals(System.DBNull.Value))
                    {
                        strdispoffset = (p_objCalendarDoc.GetItemValue("$AlarmOffset") as Array).GetValue(0).ToString();
                        if (!string.IsNullOrEmpty(strdispoffset))
                        {
                            strdispoffset = strdispoffset.Trim();
                            // The text is trimmed first. A value that is not an integer throws and
                            // ends the mapping.
                            iofset = Convert.ToInt32(strdispoffset);
                        }
                    }
                    // The offset is stored as a count of minutes; both branches give the absolute
                    // value, so -15 and 15 both become 15.
                    int abs = 0;
                    if (iofset < 0)
                    {
                        abs = System.Math.Abs(iofset);
                    }
                    else
                    {
                        abs = System.Math.Abs(iofset);
                    }
                    objAppointmentItem.ReminderMinutesBeforeStart = abs;

                    //if appointment type is 2 (All day event/ (not recurring) then
                    string strappointmenttype = readAttribute(p_objCalendarDoc, "AppointmentType");
                    // All-day events use the date-only items. The end is moved one day later, so
                    // an event on one day ends at midnight of the next day.
                    if (strappointmenttype == "2")
                    {
                        objAppointmentItem.Start = strStartDate;
                        DateTime tempEndDate = strEndDate;
                        if (tempEndDate != DateTime.MinValue)
                        {
                            tempEndDate = tempEndDate.AddDays(1);
                        }
                        objAppointmentItem.End = tempEndDate;
                        objAppointmentItem.AppoinmentType = AppoinmentType.AllDayEvent;
                        if (!string.IsNullOrEmpty(strCurApptUNID))
                        {
                            m_objListOfAppt.Add(strCurApptUNID);
                        }
                    }

                    // Set the Recurring parts.
                    string strValueofRecurringDates = string.Empty;
                    DateTime objGetValueDate = DateTime.MinValue;
                    DateTime strValue1 = DateTime.MinValue;
                    if (iRepeats.Equals("1"))
                    {
                        // All-day recurring entries skip RepeatInstanceDates, so their list and
                        // count come from RepeatDates below.
                        if (strappointmenttype != "2")
                        {
                            //NoRD = no of enteries in field RD
                            NoRD = (p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).Length;
                            if (((p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).Length > 0))
                            {

                                if (!(p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).GetValue(0).Equals(System.DBNull.Value))
                                {
                                    if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).GetValue(0).ToString()))
                                    {
                                        objGetValueDate = (DateTime)((p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).GetValue(0));
                                        for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).Length; iSubIndex++)
                                        {
                                            // Every value is cast to DateTime. A value of another
                                            // type throws and ends the mapping.
                                            strValue1 = (DateTime)((p_objCalendarDoc.GetItemValue("RepeatInstanceDates") as Array).GetValue(iSubIndex));
                                            if (strValue1 != DateTime.MinValue)
                                            {
                                                // Instance dates are joined as DateTime.ToString()
                                                // text, so the format follows the current culture.
                                                strValueofRecurringDates = strValueofRecurringDates + strValue1.ToString() + ",";
                                            }
                                        }
                                        if (!string.IsNullOrEmpty(strValueofRecurringDates))
                                        {
                                            strValueofRecurringDates = strValueofRecurringDates.TrimEnd(',');
                                        }
                                        else
                                        {
                                            strValueofRecurringDates = "";
                                        }
                                    }
                                }
                                else
                                {
                                    strValueofRecurringDates = "";
                                }
                                
                            }

                        }

                        if (NoRD == 0)
                        {
                            NoRD = (p_objCalendarDoc.GetItemValue("RepeatDates") as Array).Length;
                        }

                        // RepeatDates supplies the list only when RepeatInstanceDates produced
                        // none.
                        if (string.IsNullOrEmpty(strValueofRecurringDates))
                        {
                            if (((p_objCalendarDoc.GetItemValue("RepeatDates") as Array).Length > 0))
                            {
                                if (!(p_objCalendarDoc.GetItemValue("RepeatDates") as Array).GetValue(0).Equals(System.DBNull.Value))
                                {
                                    if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("RepeatDates") as Array).GetValue(0).ToString()))
                                    {
                                        objGetValueDate = (DateTime)((p_objCalendarDoc.GetItemValue("RepeatDates") as Array).GetValue(0));
                                        for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("RepeatDates") as Array).Length; iSubIndex++)
                                        {
                                            strValue1 = (DateTime)((p_objCalendarDoc.GetItemValue("RepeatDates") as Array).GetValue(iSubIndex));
                                            if (strValue1 != DateTime.MinValue)
                                            {
                                                strValueofRecurringDates = strValueofRecurringDates + strValue1.ToString() + ",";
                                            }
                                        }
                                        if (!string.IsNullOrEmpty(strValueofRecurringDates))
                                        {
                                            strValueofRecurringDates = strValueofRecurringDates.Remove(strValueofRecurringDates.Length - 1);
                                        }
                                        else
                                        {
                                            strValueofRecurringDates = "";
                                        }
                                    }
                                }
                                else
                                {
                                    strValueofRecurringDates = "";
                                }                               
                            }
                        }

                        // objRecurrence is never null here, because Repeats "1" created it above.
                        objRecurrence.RepeatDates = strValueofRecurringDates;
                    }

                    string strValueofRecurringEndDates = string.Empty;
                    objGetValueDate = DateTime.MinValue;
                    strValue1 = DateTime.MinValue;
                    // The end-date list is read for every appointment, recurring or not, but only
                    // SetRecurrence uses it, and only for recurring entries.
                    if (((p_objCalendarDoc.GetItemValue("RepeatEndDates") as Array).Length > 0))
                    {
                        if (!(p_objCalendarDoc.GetItemValue("RepeatEndDates") as Array).GetValue(0).Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty((p_objCalendarDoc.GetItemValue("RepeatEndDates") as Array).GetValue(0).ToString()))
                            {
                                objGetValueDate = (DateTime)((p_objCalendarDoc.GetItemValue("RepeatEndDates") as Array).GetValue(0));
                                for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("RepeatEndDates") as Array).Length; iSubIndex++)
                                {
                                    // Values are joined with ',' in the same culture-dependent
                                    // ToString format as the start dates.
                                    strValue1 = (DateTime)((p_objCalendarDoc.GetItemValue("RepeatEndDates") as Array).GetValue(iSubIndex));
                                    if (strValue1 != DateTime.MinValue)
                                    {
                                        strValueofRecurringEndDates = strValueofRecurringEndDates + strValue1.ToString() + ",";
                                    }
                                }
                                // Whether the end-date list is kept depends on
                                // strValueofRecurringDates, not on the end-date list itself.
                                if (!string.IsNullOrEmpty(strValueofRecurringDates))
                                {
                                    strValueofRecurringEndDates = strValueofRecurringEndDates.Remove(strValueofRecurringEndDates.Length - 1);
                                } 
                                else
                                {
                                    strValueofRecurringEndDates = "";
                                }
                            }
                        }
                        else
                        {
                            strValueofRecurringEndDates = "";
                        }
                    }
                    //RepeatAdjust
                    string strValueofRecurringAdjust = string.Empty;
                    string strRepAdjval = string.Empty;
                    if (iRepeats.Equals("1"))
                    {
                        // RepeatAdjust values are joined with ';'. SetRecurrence stores them as
                        // weekdays or month days.
                        for (int iSubIndex = 0; iSubIndex < (p_objCalendarDoc.GetItemValue("RepeatAdjust") as Array).Length; iSubIndex++)
                        {
                            strRepAdjval = (p_objCalendarDoc.GetItemValue("RepeatAdjust") as Array).GetValue(iSubIndex) as String;
                            if (!string.IsNullOrEmpty(strRepAdjval))
                            {
                                strValueofRecurringAdjust = strValueofRecurringAdjust + strRepAdjval + ";";
                            }
                        }
                        if (!string.IsNullOrEmpty(strValueofRecurringAdjust))
                        {
                            strValueofRecurringAdjust = strValueofRecurringAdjust.TrimEnd(';');
                        } 
                    }
                    
                    string iRepeatInterval = string.Empty;
                    string iRepeatForUnit = string.Empty;
                    string strRepeatUnits = string.Empty;
                    string sDuration = string.Empty;

                    string strRepeatHow = string.Empty;

                    int iRepeatIntervals = 0;
                    string strRepeatWeekends = string.Empty;
                    bool bIsNoEndDate = false;
                    if (iRepeats.Equals("1"))
                    {

                        sDuration = readAttribute(p_objCalendarDoc, "DispDuration");
                        if (string.IsNullOrEmpty(sDuration))
                        {
                            sDuration = readAttribute(p_objCalendarDoc, "DispDuration_1");
                        }

                        // RepeatUnit picks the pattern; RepeatHow, RepeatForUnit and
                        // RepeatInterval shape it.
                        strRepeatUnits = readAttribute(p_objCalendarDoc, "RepeatUnit");
                        iRepeatForUnit = readAttribute(p_objCalendarDoc, "RepeatForUnit");
                        strRepeatHow = readAttribute(p_objCalendarDoc, "RepeatHow");
                        iRepeatInterval = readAttribute(p_objCalendarDoc, "RepeatInterval");
                        if (!string.IsNullOrEmpty(iRepeatInterval))
                        {
                            // A non-numeric interval throws and ends the mapping.
                            iRepeatIntervals = Convert.ToInt32(iRepeatInterval);
                        }
                        strRepeatWeekends = readAttribute(p_objCalendarDoc, "RepeatWeekends");
                        // RepeatWeekends D/F/M/N picks how an instance that lands on a weekend is
                        // moved. Other values leave the default.
                        switch (strRepeatWeekends)
                        {
                            case "D": objRecurrence.MoveRecurrence = MoveRecurrence.DO_NOT_MOVE; break;
                            case "F": objRecurrence.MoveRecurrence = MoveRecurrence.PREVIOUS_WEEKDAY; break;
                            case "M": objRecurrence.MoveRecurrence = MoveRecurrence.MONDAY_FOLLOWING_WEEKEND; break;
                            case "N": objRecurrence.MoveRecurrence = MoveRecurrence.NEXT_WEEKDAY; break;
                        }

                        int iOccurrence = 0;
                        // An empty first RepeatFor value means no occurrence count; otherwise the
                        // value must convert to an integer.
                        if (((p_objCalendarDoc.GetItemValue("RepeatFor") as Array).GetValue(0).ToString()) == "")
                        {
                            iOccurrence = 0;
                        }
                        else
                        {
                            iOccurrence = Convert.ToInt32((p_objCalendarDoc.GetItemValue("RepeatFor") as Array).GetValue(0));
                        }

                        if (NoRD == 0)
                        {
                            // The occurrence count thus comes from the instance dates first, then
                            // from RepeatDates, then from RepeatFor.
                            NoRD = iOccurrence;
                        }

                        // Recorded before the pattern and the end dates are worked out, so even if
                        // a later step throws, later documents with the same ApptUNID are still
                        // skipped.
                        if (!string.IsNullOrEmpty(strCurApptUNID))
                        {
                            m_objListOfAppt.Add(strCurApptUNID);
                        }

                        if (strRepeatUnits == "D" || strRepeatUnits == "YD" || strRepeatUnits == "W" || strRepeatUnits == "MD" || strRepeatUnits == "MP" || strRepeatUnits == "Y" || strRepeatUnits == "M")
                        {
                            // IsCustom is set for every recognised unit, so the start and end
                            // block below runs for all of them, not only for custom lists.
                            IsCustom = true;

                        }

                        // A recurring entry without RepeatUnit is treated as a custom list of
                        // dates.
                        if (iRepeats == "1" && strRepeatUnits == "")
                        {
                            IsCustom = true;
                            strRepeatUnits = "C";
                        }

                        // Any other unit leaves RecurrencePattern as the Recurrence constructor
                        // set it.
                        switch (strRepeatUnits)
                        {
                            case "D": objRecurrence.RecurrencePattern = RecType.Daily; break;
                            case "W": objRecurrence.RecurrencePattern = RecType.Weekly; break;
                            case "YD":
                            case "Y": objRecurrence.RecurrencePattern = RecType.Yearly; break;
                            case "M":
                            case "MD":
                            case "MP": objRecurrence.RecurrencePattern = RecType.Monthly; break;
                            case "C": objRecurrence.RecurrencePattern = RecType.Custom; break;
                        }


                        //Implementation of End and NoEnddates along with StartDates
                        if (IsCustom)
                        {
                            DateTime objRecurrenceStart = DateTime.MinValue;
                            DateTime objRecurrenceEnd = DateTime.MinValue;
                            
                            try
                            {

                                // Without RepeatStartDate, the first RepeatInstanceDates value is
                                // used as the start. Failing that, CalendarDateTime is used.
                                if (DateTime.MinValue == strCustomStartDates)
                                {

                                    if (DateTime.MinValue == strEndDates)
                                    {
                                        objRecurrence.RecurrenceStartDate = strCalendarDateTime;

                                    }
                                    else
                                    {
                                        objRecurrence.RecurrenceStartDate = strEndDates;

                                    }
                                }
                                else
                                {
                                    // The date comes from RepeatStartDate. The time of day comes
                                    // from STARTDATETIME, or from StartTime when STARTDATETIME is
                                    // missing.
                                    if ((strCustomStartDates.Hour != strStartDateTime.Hour)
                                        || (strCustomStartDates.Minute != strStartDateTime.Minute)
                                        || (strCustomStartDates.Second != strStartDateTime.Second))
                                    {
                                        if((strStartDateTime == DateTime.MinValue) && (strStartDateTime.Hour == 0) && (strStartDateTime.Minute == 0) && (strStartDateTime.Second == 0))
                                        {
                                            objRecurrenceStart = new DateTime(strCustomStartDates.Year, strCustomStartDates.Month, strCustomStartDates.Day, strStartTime.Hour, strStartTime.Minute, strStartTime.Second);                                           
                                        }
                                        else
                                        {
                                            objRecurrenceStart = new DateTime(strCustomStartDates.Year, strCustomStartDates.Month, strCustomStartDates.Day, strStartDateTime.Hour, strStartDateTime.Minute, strStartDateTime.Second);
                                        }
                                    }
                                    else
                                    {
                                        // RepeatStartDate has the same time of day as
                                        // STARTDATETIME, so it is used whole.
                                        objRecurrenceStart = strCustomStartDates;
                                    }
                                    objRecurrence.RecurrenceStartDate = objRecurrenceStart;
                                }
                            }

                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Set Recurrence] :", ex);
                            }

                            // "U" means repeat until a date. Any other RepeatHow value is recorded
                            // as having no end date.
                            if (strRepeatHow == "U")//Checking the repeat how attribute #
                            {
                                int iduration = 0;
                                bIsNoEndDate = false;
                                try
                                {

                                    // objRecurrenceStart is filled only when RepeatStartDate
                                    // exists; otherwise it is still MinValue here. The end is then
                                    // built on that date, and only its time of day matters for the
                                    // duration.
                                    if (DateTime.MinValue != strCustomEndDates)
                                    {
                                        if ((strEndDateTime == DateTime.MinValue) && (strEndDateTime.Hour == 0) && (strEndDateTime.Minute == 0) && (strEndDateTime.Second == 0))
                                        {
                                            objRecurrenceEnd = new DateTime(objRecurrenceStart.Year, objRecurrenceStart.Month, objRecurrenceStart.Day, strEndTime.Hour, strEndTime.Minute, strEndTime.Second);
                                        }
                                        else
                                        {
                                            objRecurrenceEnd = new DateTime(objRecurrenceStart.Year, objRecurrenceStart.Month, objRecurrenceStart.Day, strEndDateTime.Hour, strEndDateTime.Minute, strEndDateTime.Second);
                                        }
                                        calculateTimeDuration(objRecurrenceStart, objRecurrenceEnd, out iduration);
                                        objRecurrence.Duration = iduration;
                                        // The end date stored is the last RepeatInstanceDates
                                        // value, not RepeatUntil itself.
                                        objRecurrence.RecurrenceEndDate = strRepeatDatValue;

                                    }
                                    else if (DateTime.MinValue == strRepeatEndDates)
                                    {
                                        if (DateTime.MinValue == strRepeatDatValue)
                                        {
                                            // With no lastDate and no instance dates, the last
                                            // CalendarDateTime value becomes the end, and Duration
                                            // is not set.
                                            objRecurrence.RecurrenceEndDate = strCalDatValue;
                                        }
                                        else
                                        {          
                                            if ((strEndDateTime == DateTime.MinValue) && (strEndDateTime.Hour == 0) && (strEndDateTime.Minute == 0) && (strEndDateTime.Second == 0))
                                            {
                                                objRecurrenceEnd = new DateTime(objRecurrenceStart.Year, objRecurrenceStart.Month, objRecurrenceStart.Day, strEndTime.Hour, strEndTime.Minute, strEndTime.Second);
                                            }
                                            else
                                            {
                                                objRecurrenceEnd = new DateTime(objRecurrenceStart.Year, objRecurrenceStart.Month, objRecurrenceStart.Day, strEndDateTime.Hour, strEndDateTime.Minute, strEndDateTime.Second);
                                            }
                                            calculateTimeDuration(objRecurrenceStart, objRecurrenceEnd, out iduration);
                                            objRecurrence.Duration = iduration;
                                            objRecurrence.RecurrenceEndDate = strRepeatDatValue;
                                        }

                                    }
                                    else
                                    {

                                        if ((strEndDateTime == DateTime.MinValue) && (strEndDateTime.Hour == 0) && (strEndDateTime.Minute == 0) && (strEndDateTime.Second == 0))
                                        {
                                            objRecurrenceEnd = new DateTime(objRecurrenceStart.Year, objRecurrenceStart.Month, objRecurrenceStart.Day, strEndTime.Hour, strEndTime.Minute, strEndTime.Second);
                                        }
                                        else
                                        {
                                            objRecurrenceEnd = new DateTime(objRecurrenceStart.Year, objRecurrenceStart.Month, objRecurrenceStart.Day, strEndDateTime.Hour, strEndDateTime.Minute, strEndDateTime.Second);
                                        }
                                        calculateTimeDuration(objRecurrenceStart, objRecurrenceEnd, out iduration);
                                        objRecurrence.Duration = iduration;
                                        objRecurrence.RecurrenceEndDate = strRepeatDatValue;

                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Set Recurrance End Date] :", ex);
                                }
                            }
                            else
                            {
                                // Any RepeatHow other than "U" marks the recurrence as open-ended.
                                // No end date or duration is set.
                                bIsNoEndDate = true;
                                
                            }

                        }

                    }

                    if (objRecurrence != null)
                    {
                        // NoRD is passed as the occurrence count, and the appointment Duration is
                        // passed for custom lists.
                        SetRecurrence(ref objRecurrence, strValueofRecurringAdjust, iRepeatForUnit, iRepeatIntervals, strRepeatUnits, NoRD, bIsNoEndDate, strValueofRecurringDates, strValueofRecurringEndDates, Duration);
                    }

                    objAppointmentItem.RecurrenceObject = objRecurrence;
                   
                    ArrayList objAttachmentlist = null;
                    if ((p_objCalendarDoc.HasItem("$File")) )
                    {
                        // Attachments are extracted only when the document has a $File item;
                        // otherwise the list stays null.
                        objAttachmentlist = getAttachments(p_objCalendarDoc, p_strAttachPath, p_objFolderID.m_strFolderID, p_objFolderID.m_objMailboxId.m_strMailboxID, objAppoinmentId.strCalendarID, IPMClassType.APPOINTMENT);
                    }


                    objAppointmentItem.Attachments = objAttachmentlist;

                    // Importance is always 1 for appointments.
                    objAppointmentItem.Importance = 1;

                    // In conversion mode an .ics file is written under "TORTEZA_Temp" at the root
                    // of the drive holding the executing assembly.
                    if (p_objMode == Mode.CONVERSION)
                    {
                        string strTempDirectory = Path.Combine(System.IO.Path.GetPathRoot(Assembly.GetExecutingAssembly().Location), "TORTEZA_Temp");
                        if (!Directory.Exists(strTempDirectory))
                        {
                            Directory.CreateDirectory(strTempDirectory);
                        }
                        objConversion = new ICSWriter.ConvertToICS(objAppointmentItem);
                        string strCreatedICSFileLocation = objConversion.CreateICSText(strTempDirectory);
                        objAppointmentItem.ICSPath = strCreatedICSFileLocation;
                    }
                }
            }
            catch (Exception ex)
            {
                // The item built so far is returned, so a partly mapped appointment is still
                // raised by the caller.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
            }
            return objAppointmentItem;
        }

        /// <summary>
        /// Turns every doc link in the Body rich text into an .ndl file and returns them as
        /// Attachment entries. Failing to move to the next link ends the walk without losing the
        /// links already found.
        /// </summary>
        private void readDocLinkMails(Domino.NotesDocument CurDocInbox, string Subject,string p_AttachmentPath, out ArrayList NDLPathList)
        {
            Domino.NotesRichTextItem objNotesRichTextItem = null;
            Domino.NotesRichTextNavigator objNotesRichTextNavigator = null;
            Domino.NotesRichTextDoclink objNotesRichTextDoclink = null;
            string strServerHint = null;
            string strDisplayComment = null;
            string strHotSpotText = null;
            string strDBReplicaID = null;
            string strViewUNID = null;
            string strDocUNID = null;
            
            // The list is created before anything can fail, so callers always get a non-null list,
            // possibly an empty one.
            NDLPathList = null;
            NDLPathList = new ArrayList();
            try
            {

                // Body must be a rich-text item. Any other type makes the cast throw, and the
                // catch returns the list while it is still empty.
                objNotesRichTextItem = (Domino.NotesRichTextItem)CurDocInbox.GetFirstItem("Body");
                objNotesRichTextNavigator = objNotesRichTextItem.CreateNavigator();
                bool blnHasItem = objNotesRichTextNavigator.FindFirstElement(Domino.RT_ELEM.RTELEM_TYPE_DOCLINK);
                if (blnHasItem)
                {
                    objNotesRichTextDoclink = (Domino.NotesRichTextDoclink)objNotesRichTextNavigator.GetFirstElement(Domino.RT_ELEM.RTELEM_TYPE_DOCLINK);
                    while (objNotesRichTextDoclink != null)
                    {
                        Attachment objAttachment = null;
                        // An empty server hint is written as "Local".
                        if (objNotesRichTextDoclink.ServerHint == "")
                        {
                            strServerHint = "Local";
                        }
                        else
                        {
                            strServerHint = objNotesRichTextDoclink.ServerHint;
                        }
                        strDisplayComment = objNotesRichTextDoclink.DisplayComment;
                        strHotSpotText = objNotesRichTextDoclink.HotSpotText;
                        strDBReplicaID = objNotesRichTextDoclink.DBReplicaID;
                        strViewUNID = objNotesRichTextDoclink.ViewUNID;
                        strDocUNID = objNotesRichTextDoclink.DocUNID;
                        createNDLFile(strServerHint, strDBReplicaID, strViewUNID, strDocUNID, strDisplayComment, p_AttachmentPath, out objAttachment);

                        // Added even if createNDLFile failed, in which case the entry's FileName
                        // is unset.
                        NDLPathList.Add(objAttachment);
                        try
                        {
                            objNotesRichTextDoclink = (Domino.NotesRichTextDoclink)objNotesRichTextNavigator.GetNextElement(Domino.RT_ELEM.RTELEM_TYPE_DOCLINK, 1);
                        }
                        catch (Exception)
                        {
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("NsfToPstConversion class ->", "readDocLinkMails() : ", ex.Message);
                m_objLogFile.LogDebug("Subject Name :: " + Subject);
            }
        }


        /// <summary>
        /// Writes an .ndl file named after the document UNID. The ids are reformatted with colons
        /// and "-ON". A 16-character replica id becomes "XXXXXXXX:XXXXXXXX". A 32-character UNID
        /// becomes "XXXXXXXX:XXXXXXXX-ONXXXXXXXX:XXXXXXXX".
        /// </summary>
        private void createNDLFile(string ServerHint, string DBReplicaID, string ViewUNID, string DocUNID, string DisplayComment, string p_attachmentPath, out Attachment NDLPath)
        {
            NDLPath = null;
            m_strAttachmentPath = p_attachmentPath;
            string p_strFilename = null;
            // A new Attachment is created up front, so the caller always gets one, even after a
            // failure.
            NDLPath = new Attachment();
            try
            {

                // The file is named after the raw DocUNID, before the separators are inserted.
                p_strFilename = DocUNID + ".ndl";
                // A 16-character replica id "AAAAAAAABBBBBBBB" becomes "AAAAAAAA:BBBBBBBB".
                DBReplicaID = DBReplicaID.Insert(8, ":");
                ViewUNID = ViewUNID.Insert(8, ":");
                // The positions count characters already inserted. After ':' at 8, "-ON" at 17
                // follows the second block of 8, and ':' at 28 follows the third.
                ViewUNID = ViewUNID.Insert(17, "-ON");
                ViewUNID = ViewUNID.Insert(28, ":");
                DocUNID = DocUNID.Insert(8, ":");
                DocUNID = DocUNID.Insert(17, "-ON");
                DocUNID = DocUNID.Insert(28, ":");



                // FileName holds the full path, and createEml relies on this when attaching.
                NDLPath.FileName = System.IO.Path.Combine(m_strAttachmentPath, p_strFilename);

                // An existing file with the same name is overwritten.
                StreamWriter objStreamWriter = new StreamWriter(NDLPath.FileName);
                objStreamWriter.WriteLine("<NDL>");

                // The file holds six lines: <NDL>, the replica, the view, the note, a <REM>
                // comment and </NDL>.
                objStreamWriter.WriteLine("<REPLICA " + DBReplicaID + ">");
                objStreamWriter.WriteLine("<VIEW OF" + ViewUNID + ">");
                objStreamWriter.WriteLine("<NOTE OF" + DocUNID + ">");
                objStreamWriter.WriteLine("<REM>" + DisplayComment + "</REM>");
                objStreamWriter.WriteLine("</NDL>");
                objStreamWriter.Flush();
                objStreamWriter.Close();
            }
            catch (Exception ex)
            {
                // A UNID shorter than the insert positions makes Insert throw. The error is
                // logged, and no file is written.
                m_objLogFile.LogError("NsfToPstConversion class ->", "createNDLFile() :", ex.Message);
            }
        }

        /// <summary>
        /// Function to get all the time zones present in the registry of the system
        /// </summary>
        public void GetAllTimeZones()
        {
            const string CONST_GET_FORMTTED_TIMEZONE = "getAllTimeZones() :";
            try
            {
                int iValueKeyCount = 0;
                // A missing key gives null, and GetSubKeyNames then throws. The catch leaves the
                // cache empty.
                using (RegistryKey objRegistryKeys = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones"))
                {
                    string[] strNameRegValues = objRegistryKeys.GetSubKeyNames();
                    foreach (string strNameRegValue in strNameRegValues)
                    {

                        StructTimeZone objStructTimeZone = new StructTimeZone();
                        using (RegistryKey objTimeZone = objRegistryKeys.OpenSubKey(strNameRegValue))
                        {
                            // The Display value that getoffset parses; null when the zone has
                            // none.
                            var strTimeZoneDisplayName = (string)objTimeZone.GetValue("Display");


                            objStructTimeZone.f_strdisplayname = strTimeZoneDisplayName;
                            objStructTimeZone.f_strstandardname = strNameRegValue;
                            // getoffset must run before Add. The struct is copied into the
                            // Hashtable, so later changes to the local would not reach the cache.
                            objStructTimeZone.getoffset();
                            // Hashtable.Add throws on an existing key, so a second call on the
                            // same reader stops at the first zone and leaves the cache unchanged.
                            m_objHashTimeZone.Add(strNameRegValue, objStructTimeZone);
                        }
                        iValueKeyCount = iValueKeyCount + 1;


                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_GET_FORMTTED_TIMEZONE, ex);
            }
        }

        /// <summary>
        /// Takes the zone name after "ZN=" from the start and end zone items. It appends " Standard
        /// Time" when missing so the name matches a registry key. A name with no match gives an
        /// empty zone with null names.
        /// </summary>
        private void GetFormattedTimeZone(string p_strStartTimeZone, string p_strEndTimeZone, ref AppointmentItem p_objAppointment)
        {
            const string CONST_GET_FORMTTED_TIMEZONE = "GetFormattedTimeZone() :";
            string[] arrSeprator = { "ZN=" };
            StructTimeZone objTimezone;
            string[] strtimeZone = null;
            string strtimeZoneDesplyName = string.Empty;
            string strStrandName = string.Empty;
            string strStartTimeZoneOffSet = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(p_strStartTimeZone) && !string.IsNullOrEmpty(p_strEndTimeZone))
                {
                    // Splitting "abc ZN=Name" on "ZN=" gives "abc " and "Name". A value with no
                    // text before "ZN=" gives a single piece and counts as no zone.
                    strtimeZone = p_strStartTimeZone.Split(arrSeprator, StringSplitOptions.RemoveEmptyEntries);
                    if (strtimeZone.Length > 1)
                    {
                        // The start zone uses the last "ZN=" segment, while the end zone uses the
                        // second one.
                        p_strStartTimeZone = strtimeZone[strtimeZone.Length - 1];
                    }
                    else
                    {
                        p_strStartTimeZone = "";
                    }
                    strtimeZone = null;

                    strtimeZone = p_strEndTimeZone.Split(arrSeprator, StringSplitOptions.RemoveEmptyEntries);
                    if (strtimeZone.Length > 1)
                    {
                        p_strEndTimeZone = strtimeZone[1];
                    }
                    else
                    {
                        p_strEndTimeZone = "";
                    }

                    if (p_strStartTimeZone.Contains("Standard Time"))
                    {
                        objTimezone = TimezoneConversion(p_strStartTimeZone);
                    }
                    else
                    {
                        objTimezone = TimezoneConversion(p_strStartTimeZone + " Standard Time");
                    }
                    // TimeZone takes the start zone's registry name.
                    p_objAppointment.StartTimeZone = objTimezone.f_strstandardname;
                    p_objAppointment.StartTimeZoneOffset = objTimezone.f_strofsetname;
                    p_objAppointment.TimeZone = objTimezone.f_strstandardname;
                    if (p_strEndTimeZone.Contains("Standard Time"))
                    {
                        objTimezone = TimezoneConversion(p_strEndTimeZone);
                    }
                    else
                    {
                        objTimezone = TimezoneConversion(p_strEndTimeZone + " Standard Time");
                    }
                    p_objAppointment.EndTimeZone = objTimezone.f_strstandardname;
                    p_objAppointment.EndTimeZoneOffset = objTimezone.f_strofsetname;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_GET_FORMTTED_TIMEZONE, ex);
            }
        }

        /// <summary>
        /// Returns the cached zone for a registry key name, or a default struct with zero offsets
        /// and null names.
        /// </summary>
        public StructTimeZone TimezoneConversion(string p_strTimeZoneName)
        {
            const string CONST_TIMEZONE_CONVERSION = "TimezoneConversion() :";
            StructTimeZone objStructTimeZone = new StructTimeZone();
            try
            {
                // The stored struct is unboxed, so the caller gets its own copy.
                if (m_objHashTimeZone.ContainsKey(p_strTimeZoneName))
                {

                    return ((StructTimeZone)m_objHashTimeZone[p_strTimeZoneName]);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_TIMEZONE_CONVERSION, ex);
            }
            // A default struct: zero offsets and null names.
            return objStructTimeZone;
        }

        /// <summary>
        /// Fills in the recurrence detail for the chosen pattern. For Monthly, "MP" stores
        /// RepeatAdjust as a weekday and "MD" as a day of the month. Custom stores the joined
        /// instance start and end date lists.
        /// </summary>
        private void SetRecurrence(ref Recurrence p_objRecurrence, string p_strRepeatAdjust, string p_strRepeatForUnit, int p_intRepeatInterval, string p_strRepeatUnit, int p_intOccurrence, bool p_bNoEndDate, string p_strStartDate, string p_strEndDates, int p_intDuration)
        {
            const string FUNCTION_NAME = "SetRecurrence()";
            try
            {
                switch (p_objRecurrence.RecurrencePattern)
                {
                    // The daily, weekly, monthly and yearly patterns all store the interval, the
                    // occurrence count, the no-end flag and the repeat-for unit.
                    case RecType.Daily:
                        Daily objDaily = new Daily();
                        objDaily.Interval = p_intRepeatInterval;
                        objDaily.Occurrence = p_intOccurrence;
                        objDaily.NoEndDate = p_bNoEndDate;
                        objDaily.RepeatforUnit = p_strRepeatForUnit;
                        p_objRecurrence.DailyRecurrence = objDaily;
                        break;

                    case RecType.Weekly:
                        Weekly objWeekly = new Weekly();
                        objWeekly.Interval = p_intRepeatInterval;
                        objWeekly.Occurrence = p_intOccurrence;
                        objWeekly.NoEndDate = p_bNoEndDate;
                        objWeekly.RepeatforUnit = p_strRepeatForUnit;
                        // The ';'-joined RepeatAdjust text is stored as the week days.
                        objWeekly.WeekDays = p_strRepeatAdjust;
                        p_objRecurrence.WeeklyRecurrence = objWeekly;
                        break;

                    case RecType.Monthly:
                        Monthly objMonthly = new Monthly();
                        objMonthly.Interval = p_intRepeatInterval;
                        objMonthly.Occurrence = p_intOccurrence;
                        objMonthly.NoEndDate = p_bNoEndDate;
                        objMonthly.RepeatforUnit = p_strRepeatForUnit;
                        if (p_strRepeatUnit.Equals("MP"))
                        {
                            objMonthly.RecSubType = RecSubType.DayOfMonth;
                            objMonthly.Week_Day = p_strRepeatAdjust;
                        }
                        else if (p_strRepeatUnit.Equals("MD"))
                        {
                            objMonthly.RecSubType = RecSubType.MonthOffset;
                            objMonthly.DayOfMonth = p_strRepeatAdjust;
                        }
                        p_objRecurrence.MonthlyRecurrence = objMonthly;
                        break;

                    case RecType.Yearly:
                        Yearly objYearly = new Yearly();
                        objYearly.Interval = p_intRepeatInterval;
                        objYearly.Occurrence = p_intOccurrence;
                        objYearly.NoEndDate = p_bNoEndDate;
                        objYearly.RepeatforUnit = p_strRepeatForUnit;
                        // Yearly always uses the month-day sub-type.
                        objYearly.RecSubType = RecSubType.MonthDay;
                        p_objRecurrence.YearlyRecurrence = objYearly;
                        break;

                    // Custom keeps the ','-joined instance start and end date text and the
                    // appointment duration.
                    case RecType.Custom:
                        Custom objCustom = new Custom();
                        objCustom.RepeatStartDates = p_strStartDate;
                        objCustom.RepeatEndDates = p_strEndDates;
                        objCustom.Duration = p_intDuration;
                        p_objRecurrence.CustomRecurrence = objCustom;
                        break;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
            }
        }

        /// <summary>
        /// Minutes from start to end, rounded. A negative span wraps within a day: start 23:00 and
        /// end 01:00 on the same date gives -1320, then 1440 - 1320 = 120.
        /// </summary>
        private void calculateTimeDuration(DateTime p_objStartDate, DateTime p_objEndDate, out int Duration)
        {
            Duration = 0;
            const string FUNCTION_NAME = "calculateTimeDuration()";
            try
            {
                TimeSpan objTiemDate = p_objEndDate.Subtract(p_objStartDate);

                // Convert.ToInt32 rounds to the nearest whole minute, with halves going to the
                // even number: 90.5 gives 90 and 91.5 gives 92.
                Duration = Convert.ToInt32(objTiemDate.TotalMinutes);
                if (Duration < 0)
                {
                    Duration = System.Math.Abs(Duration);
                    // Only spans shorter than a day become positive; -1500 gives 1440 - 1500 =
                    // -60.
                    Duration = 1440 - Duration;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
        }


        /// <summary>
        /// Maps a Task or TaskNotice document onto a TaskItem. Other forms return null.
        /// </summary>
        private TaskItem addToDoTableData(Domino.NotesDocument p_objTodoDoc, string p_strAttachPath, FolderID p_objFolderID)
        {
            const string FUNCTION_NAME = "addToDoTableData()";
            TaskItem objTaskItem = null;
            TaskID objTaskID = null;
            try
            {
                // ToString on the first Form value. A null first value throws, and the method
                // returns null.
                string strFormValue = (p_objTodoDoc.GetItemValue("Form") as object[])[0].ToString();
                // Compared case-insensitively, unlike the exact "Task" check in GetFolderItems.
                if ((strFormValue.ToLower() == "task") || (strFormValue.ToLower() == "tasknotice"))
                {
                    //ASSIGN PROPERTIES VALUE
                    objTaskItem = new TaskItem();
                    objTaskItem.m_objCustomPropertiesHash = new Hashtable();
                    objTaskID = new TaskID();
                    objTaskID.m_objFolderID = p_objFolderID;
                    objTaskID.strTaskID = p_objTodoDoc.NoteID;
                    objTaskItem.Task_ID = objTaskID;
                    objTaskItem.m_objIPMClassType = IPMClassType.TASK;
                    // ParentView is read without a null check. If it is null, the catch returns
                    // the task with only its ids set.
                    objTaskItem.FolderPath = p_objTodoDoc.ParentView.Name;

                    // Body uses ToString, so a non-string value still gives text. The address
                    // fields below keep only string values.
                    objTaskItem.Body = (p_objTodoDoc.GetItemValue("Body") as object[])[0].ToString();
                    objTaskItem.Subject = (p_objTodoDoc.GetItemValue("Subject") as object[])[0] as String;
                    objTaskItem.CC = (p_objTodoDoc.GetItemValue("CopyTo") as object[])[0] as String;
                    objTaskItem.To = (p_objTodoDoc.GetItemValue("SendTo") as object[])[0] as String;
                    objTaskItem.SenderName = (p_objTodoDoc.GetItemValue("From") as object[])[0] as String;
                    objTaskItem.BCC = (p_objTodoDoc.GetItemValue("BlindCopyTo") as object[])[0] as String;

                    try
                    {
                        string i_Importance = (p_objTodoDoc.GetItemValue("Importance") as object[])[0] as String;
                        if (!string.IsNullOrEmpty(i_Importance))
                        {
                            // A non-numeric Importance throws. The inner catch logs it, and
                            // Importance keeps its default.
                            objTaskItem.Importance = Convert.ToInt32(i_Importance);
                        }
                        else
                        {
                            objTaskItem.Importance = 1;
                        }

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Importance] :", ex);
                    }

                    string strTaskType = (p_objTodoDoc.GetItemValue("TaskType") as object[])[0] as String;
                    // Stored even when TaskType is missing, in which case the value is null.
                    objTaskItem.m_objCustomPropertiesHash.Add("TaskType", strTaskType);

                    object objChair = (p_objTodoDoc.GetItemValue("Chair") as object[])[0];
                    object objAltChair = (p_objTodoDoc.GetItemValue("AltChair") as object[])[0];
                    object objApptUNID = (p_objTodoDoc.GetItemValue("ApptUNID") as object[])[0];


                    string strValueofcategories = string.Empty;
                    if ((p_objTodoDoc.GetItemValue("Categories") as Array).Length > 0)
                    {
                        string strValue = (p_objTodoDoc.GetItemValue("Categories") as object[])[0] as String;
                        string strValue1 = string.Empty;
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            for (int iSubIndex = 0; iSubIndex < (p_objTodoDoc.GetItemValue("Categories") as object[]).Length; iSubIndex++)
                            {
                                strValue1 = (p_objTodoDoc.GetItemValue("Categories") as object[])[iSubIndex] as String;
                                if (!string.IsNullOrEmpty(strValue1))
                                {
                                    // The single-letter category codes are expanded to names, for
                                    // example "PC" becomes "Phone Calls". Unknown codes are kept
                                    // as they are.
                                    switch (strValue1)
                                    {
                                        case "H":
                                            strValue1 = "Holiday";
                                            break;
                                        case "V":
                                            strValue1 = "Vacation";
                                            break;
                                        case "P":
                                            strValue1 = "Projects";
                                            break;
                                        case "C":
                                            strValue1 = "Clients";
                                            break;
                                        case "PC":
                                            strValue1 = "Phone Calls";
                                            break;
                                        case "T":
                                            strValue1 = "Travel";
                                            break;
                                    }
                                    // Expanded names are joined with ',', so "PC" and "X" give
                                    // "Phone Calls,X".
                                    strValueofcategories = strValueofcategories + strValue1 + ",";
                                }
                            }
                            if (!string.IsNullOrEmpty(strValueofcategories))
                            {
                                strValueofcategories = strValueofcategories.Remove(strValueofcategories.Length - 1);
                            }
                            else
                            {
                                strValueofcategories = "";
                            }
                        }
                        else
                        {
                            strValueofcategories = (p_objTodoDoc.GetItemValue("Categories") as object[])[0] as String;
                        }
                    }
                    objTaskItem.Categories = strValueofcategories;

                    string strReminderSet = (p_objTodoDoc.GetItemValue("Alarms") as object[])[0] as String;
                    // Alarms "1" turns the reminder on. A missing Alarms value makes Equals throw,
                    // and the task is then returned partly filled.
                    if (strReminderSet.Equals("1"))
                    {
                        objTaskItem.ReminderSet = true;
                    }
                    else
                    {
                        objTaskItem.ReminderSet = false;
                    }

                    string strdispOffset = string.Empty;
                    int iRemindBeforeOffset = 0;
                    // The offset is read only when the reminder is on; -30 and 30 both give 30.
                    if (objTaskItem.ReminderSet)
                    {
                        if (!(p_objTodoDoc.GetItemValue("$AlarmOffset") as Array).GetValue(0).Equals(System.DBNull.Value))
                        {
                            strdispOffset = (p_objTodoDoc.GetItemValue("$AlarmOffset") as object[])[0].ToString();
                            if (!string.IsNullOrEmpty(strdispOffset))
                            {
                                strdispOffset = strdispOffset.Trim();
                                iRemindBeforeOffset = Convert.ToInt32(strdispOffset);
                            }
                        }
                        int iReminderOffset = 0;
                        if (iRemindBeforeOffset < 0)
                        {
                            iReminderOffset = System.Math.Abs(iRemindBeforeOffset);

                        }
                        else
                        {
                            iReminderOffset = System.Math.Abs(iRemindBeforeOffset);
                        }
                        objTaskItem.ReminderMinutesBeforeStart = iReminderOffset;
                    }
                    object objClientSupportsAltName = (p_objTodoDoc.GetItemValue("ClientSupportsAltName") as object[])[0];
                    object objDefaultMailSaveOptions = (p_objTodoDoc.GetItemValue("DefaultMailSaveOptions") as object[])[0];
                    object objdispDuplicateEntry = (p_objTodoDoc.GetItemValue("dispDuplicateEntry") as object[])[0];

                    object objdispReadRepeatDateList = (p_objTodoDoc.GetItemValue("dispReadRepeatDateList") as object[])[0];

                    object objdispRepeatAdjust = (p_objTodoDoc.GetItemValue("dispRepeatAdjust") as object[])[0];
                    object objdispRepeatDateList = (p_objTodoDoc.GetItemValue("dispRepeatDateList") as object[])[0];
                    object objdispRepeatText = (p_objTodoDoc.GetItemValue("dispRepeatText") as object[])[0];
                    object objdspAlarmDays = (p_objTodoDoc.GetItemValue("dspAlarmDays") as object[])[0];
                    object objdspGroupOwnership = (p_objTodoDoc.GetItemValue("dspGroupOwnership") as object[])[0];
                    object objdspGroupOwnership_1 = (p_objTodoDoc.GetItemValue("dspGroupOwnership_1") as object[])[0];
                    object objDspHistory = (p_objTodoDoc.GetItemValue("DspHistory") as object[])[0];
                    object objdspOptions = (p_objTodoDoc.GetItemValue("dspOptions") as object[])[0];
                    object objDueDate1 = (p_objTodoDoc.GetItemValue("DueDate1") as object[])[0];
                    object objDueDate_1 = (p_objTodoDoc.GetItemValue("DueDate_1") as object[])[0];
                    object objEncrypt = (p_objTodoDoc.GetItemValue("Encrypt") as object[])[0];
                    object objExcludeFromView = (p_objTodoDoc.GetItemValue("ExcludeFromView") as object[])[0];
                    object objEnterBlindCopyTo = (p_objTodoDoc.GetItemValue("EnterBlindCopyTo") as object[])[0];
                    object objEnterCopyTO = (p_objTodoDoc.GetItemValue("EnterCopyTo") as object[])[0];
                    object objEnterSendTO = (p_objTodoDoc.GetItemValue("EnterSendTo") as object[])[0];
                    object objInetBlindCopyTo = (p_objTodoDoc.GetItemValue("InetBlindCopyTo") as object[])[0];
                    object objInetCopyTO = (p_objTodoDoc.GetItemValue("InetCopyTo") as object[])[0];
                    object objInetSendTO = (p_objTodoDoc.GetItemValue("InetSendTo") as object[])[0];
                    object objLanguagePreference = (p_objTodoDoc.GetItemValue("LanguagePreference") as object[])[0];

                    object objMailOptions = (p_objTodoDoc.GetItemValue("MailOptions") as object[])[0];
                    object objNamePreference = (p_objTodoDoc.GetItemValue("NamePreference") as object[])[0];
                    object objSign = (p_objTodoDoc.GetItemValue("Sign") as object[])[0];
                    object objSMTPKeepNotesItems = (p_objTodoDoc.GetItemValue("SMTPKeepNotesItems") as object[])[0];

                    object objStartDate1 = (p_objTodoDoc.GetItemValue("StartDate1") as object[])[0];
                    object objStartDate_1 = (p_objTodoDoc.GetItemValue("StartDate_1") as object[])[0];
                    object objImportance_1 = (p_objTodoDoc.GetItemValue("Importance_1") as object[])[0];
                    object objdisplaystatus = (p_objTodoDoc.GetItemValue("DisplayStatus") as object[])[0];
                    int iStatus = 0;
                    // A missing or empty DueState leaves iStatus at 0, which maps to begun.
                    if ((p_objTodoDoc.GetItemValue("DueState") as object[])[0] != null && (p_objTodoDoc.GetItemValue("DueState") as object[])[0].ToString() != "")
                    {
                        iStatus = Convert.ToInt32((p_objTodoDoc.GetItemValue("DueState") as object[])[0]);
                    }


                    // DueState 9 means completed and 2 means deferred. Anything else, including a
                    // missing value, means begun.
                    switch (iStatus)
                    {

                        case 0:
                        case 1:
                            objTaskItem.Status = Status.NoteBegun;
                            break;
                        case 9:
                            objTaskItem.Status = Status.NoteCompleted;
                            break;
                        case 2:
                            objTaskItem.Status = Status.NoteDeferred;
                            break;
                        default:
                            objTaskItem.Status = Status.NoteBegun;
                            break;
                    }
                    DateTime dtStartDateTime = DateTime.MinValue;
                    dtStartDateTime = readDates(p_objTodoDoc, "StartDate");
                    objTaskItem.StartDate = dtStartDateTime;

                    DateTime dtStartdatetime = DateTime.MinValue;
                    dtStartdatetime = readDates(p_objTodoDoc, "STARTDATETIME");

                    DateTime dtAppendStartDatetime = DateTime.MinValue;
                    dtAppendStartDatetime = readDates(p_objTodoDoc, "AppendStartTime");

                    DateTime dtEndDatetime = DateTime.MinValue;
                    dtEndDatetime = readDates(p_objTodoDoc, "EndDate");
                    objTaskItem.EndDate = dtEndDatetime;

                    DateTime dtenddateTime = DateTime.MinValue;
                    dtenddateTime = readDates(p_objTodoDoc, "AppendEndTime");

                    DateTime dtDueDate = DateTime.MinValue;
                    dtDueDate = readDates(p_objTodoDoc, "DueDate");
                    objTaskItem.DueDate = dtDueDate;

                    // DueDateTime is used when DueDate is empty.
                    if (dtDueDate == DateTime.MinValue)
                    {
                        DateTime dtduedatetime = DateTime.MinValue;
                        dtduedatetime = readDates(p_objTodoDoc, "DueDateTime");
                        objTaskItem.DueDate = dtduedatetime;
                    }



                    DateTime dtDateCompleted = DateTime.MinValue;
                    dtDateCompleted = readDates(p_objTodoDoc, "COMPLETEDDATETIME");
                    objTaskItem.DateCompleted = dtDateCompleted;

                    ArrayList objAttachmentlist = null;
                    if ((p_objTodoDoc.HasItem("$File")))
                    {
                        // Attachments are extracted only when $File exists; otherwise Attachments
                        // is null.
                        objAttachmentlist = getAttachments(p_objTodoDoc, p_strAttachPath, p_objFolderID.m_strFolderID, p_objFolderID.m_objMailboxId.m_strMailboxID, objTaskID.strTaskID, IPMClassType.TASK);
                    }


                    objTaskItem.Attachments = objAttachmentlist;



                }
            }
            catch (Exception ex)
            {
                // Returns the task built so far, or null if the Form check failed.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
            }

            return objTaskItem;
        }

        /// <summary>
        /// Maps a journal document onto a JournalItem. The creation time falls back from
        /// TimeCreated to TimeModified to DiaryDate, and all attachments are extracted.
        /// </summary>
        private JournalItem addJournalTableData(Domino.NotesDocument p_objJournalDoc, string p_strAttachPath, FolderID p_objFolderID)
        {
            const string FUNCTION_NAME = "addJournalTableData()";
            JournalItem objJournalItem = null;
            JournalID objJournalID = null;

            try
            {
                objJournalItem = new JournalItem();
                objJournalID = new JournalID();
                objJournalID.m_objFolderID = p_objFolderID;
                objJournalID.strJournalID = p_objJournalDoc.NoteID;
                objJournalItem.Journal_ID = objJournalID;
                objJournalItem.m_objIPMClassType = IPMClassType.JOURNAL;
                // ParentView is read early, without a null check. If it is null, the catch returns
                // an item with only its ids set.
                objJournalItem.FolderPath = p_objJournalDoc.ParentView.Name; //Added for using with save in pst/msg/eml.
                string strForm = (p_objJournalDoc.GetItemValue("Form") as object[])[0] as String;

                objJournalItem.Subject = (p_objJournalDoc.GetItemValue("Subject") as object[])[0] as String;
                // Body keeps its first value only when that value is a string.
                objJournalItem.Body = (p_objJournalDoc.GetItemValue("Body") as object[])[0] as String;

                DateTime dtTimeCreated = DateTime.MinValue;
                dtTimeCreated=readDates(p_objJournalDoc, "TimeCreated");

                objJournalItem.CreationTime = dtTimeCreated;
                if (objJournalItem.CreationTime == DateTime.MinValue)
                {
                    dtTimeCreated = readDates(p_objJournalDoc, "TimeModified");
                    objJournalItem.CreationTime = dtTimeCreated;


                }
                if (objJournalItem.CreationTime == DateTime.MinValue)
                {
                    dtTimeCreated = readDates(p_objJournalDoc, "DiaryDate");
                    objJournalItem.CreationTime = dtTimeCreated;
                }

                string strValueofcategories = string.Empty;
                string strvaluecategory = string.Empty;
                if ((p_objJournalDoc.GetItemValue("Categories") as Array).Length > 0)
                {
                    strvaluecategory = (p_objJournalDoc.GetItemValue("Categories") as object[])[0] as String;
                    // Only null is tested, so an empty first value still runs the loop and gives
                    // an empty string.
                    if (strvaluecategory != null)
                    {
                        for (int iSubIndex = 0; iSubIndex < (p_objJournalDoc.GetItemValue("Categories") as object[]).Length; iSubIndex++)
                        {
                            string strValueofcategory = (p_objJournalDoc.GetItemValue("Categories") as object[])[iSubIndex] as String;
                            if (!string.IsNullOrEmpty(strValueofcategory))
                            {
                                strValueofcategories = strValueofcategories + strValueofcategory + ",";
                            }
                        }
                        if (!string.IsNullOrEmpty(strValueofcategories))
                        {
                            strValueofcategories = strValueofcategories.Remove(strValueofcategories.Length - 1);
                        }
                        else
                        {
                            strValueofcategories = "";
                        }

                    }
                    else
                    {
                        strValueofcategories = (p_objJournalDoc.GetItemValue("Categories") as object[])[0] as String;
                    }
                }
                objJournalItem.Categories = strValueofcategories;


                ArrayList objAttachmentlist = new ArrayList();
                // getAttachments runs even without a $File item, and then returns an empty list,
                // never null.
                objAttachmentlist = getAttachments(p_objJournalDoc, p_strAttachPath, p_objFolderID.m_strFolderID, p_objFolderID.m_objMailboxId.m_strMailboxID, objJournalID.strJournalID,IPMClassType.JOURNAL);
                objJournalItem.Attachments = objAttachmentlist;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + " [Main Method] :", ex);
            }

            return objJournalItem;
             
        }
       
        /// <summary>
        /// Raise an event
        /// Fetch the entire  detail of a single mail with the given mail ID
        /// </summary>
        /// <param name="p_objMailId"></param>
        /// <param name="p_bRaiseEvent"></param>
        /// <param name="p_bIsHtml"></param>
        /// <returns></returns>
        internal Mail GetMailFromID(MailID p_objMailId, bool p_bRaiseEvent, bool p_bIsHtml, LotusNotesReader p_objNotesReader)
        {
            const string CONST_MAIL_FRM_ID = "GetMailFromID";
            Mail objMail = null;
            Domino.NotesDocument objNotesDoc = null;
            FolderID objFolderID = null;
            try
            {
                string strMailID = p_objMailId.m_strMailID;
                objFolderID = p_objMailId.m_objFolderID;
                // Attachments go under <EML folder>\AttachFolder, the same place the folder walk
                // uses.
                string strAttachmentpath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder";
                // The id passed here is used as a Notes NoteID for GetDocumentByID.
                objNotesDoc = m_objNotesDB.GetDocumentByID(strMailID);


                // An unknown id leaves objMail null, and the event below is still raised with null
                // when requested.
                if (objNotesDoc != null)
                {
                    // No attachment filter is passed for single-mail lookups.
                    objMail = AddMailTableData(strAttachmentpath, objNotesDoc, m_lotesNotesSession, p_bIsHtml, p_objNotesReader, objFolderID, null);
                }

                if (p_bRaiseEvent)
                {
                    if (this.eEmailFound != null)
                    {
                        eEmailFound(objMail);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_MAIL_FRM_ID, ex);
            }
            return objMail;
        }

        /// <summary>
        /// Raise an event
        /// Fetch the entire  detail of a single Calendar with the given Calendar ID
        /// </summary>
        /// <param name="p_objAppointId"></param>
        /// <param name="p_bRaiseEvent"></param>
        /// <returns></returns>
        internal AppointmentItem GetCalendarFromID(AppointmentID p_objAppointId, bool p_bRaiseEvent,Mode p_objMode)
        {
            const string CONST_GET_CALENDAR_ID = "GetCalendarFromID";
            AppointmentItem objAppointmentItem = null;
            Domino.NotesDocument objNotesDoc = null;
            FolderID objFolderID = null;
            string strAttachmentpath = string.Empty;
            try
            {
                strAttachmentpath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder";
                string strCalendarID = p_objAppointId.strCalendarID;
                objFolderID = p_objAppointId.m_objFolderID;
                objNotesDoc = m_objNotesDB.GetDocumentByID(strCalendarID);
                if (objNotesDoc != null)
                {
                    // m_objListOfAppt is shared with the folder walk, so an appointment already
                    // converted during the scan, or by an earlier call, returns null here.
                    objAppointmentItem = addCalendarTableData(objNotesDoc, strAttachmentpath, objFolderID, p_objMode);
                }

                // The event is raised even when no item was produced.
                if (p_bRaiseEvent)
                {
                    if (this.eCalendarFound != null)
                    {
                        eCalendarFound(objAppointmentItem);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_GET_CALENDAR_ID, ex);
            }
            return objAppointmentItem;
        }

        /// <summary>
        /// Raise an event
        /// Fetch the entire  detail of a single Contact with the given Contact ID
        /// </summary>
        /// <param name="p_objContactId"></param>
        /// <param name="p_bRaiseEvent"></param>
        /// <returns></returns>
        internal ContactItem GetContactFromID(ContactID p_objContactId, bool p_bRaiseEvent, Mode p_objMode)
        {
            const string CONST_GET_CONTACT_ID = " GetContactFromID()";
            ContactItem objContactItem = null;
            Domino.NotesDocument objNotesDoc = null;
            FolderID objFolderID = null;
            string strAttachmentpath = string.Empty;
            try
            {
                strAttachmentpath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder";
                string strContactID = p_objContactId.strContactID;
                objFolderID = p_objContactId.m_objFolderID;

                objNotesDoc = m_objNotesDB.GetDocumentByID(strContactID);
                if (objNotesDoc != null)
                {
                    // addContactTableData reads ParentView.Name as its last step, so if that read
                    // fails, only the folder path is missing.
                    objContactItem = addContactTableData(objNotesDoc, strAttachmentpath, objFolderID, p_objMode);
                }
                if (p_bRaiseEvent)
                {
                    if (this.eContactFound != null)
                    {
                        eContactFound(objContactItem);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_GET_CONTACT_ID, ex);
            }
            return objContactItem;
        }

        /// <summary>
        /// Raise an event
        /// Fetch the entire  detail of a single To Dos with the given To Do ID
        /// </summary>
        /// <param name="p_objTaskId"></param>
        /// <param name="p_bRaiseEvent"></param>
        /// <returns></returns>
        internal TaskItem GetTaskFromID(TaskID p_objTaskId, bool p_bRaiseEvent)
        {
            const string CONST_GET_TASK_ID = "GetTaskFromID()";
            TaskItem objTaskItem = null;
            Domino.NotesDocument objNotesDoc = null;
            FolderID objFolderID = null;
            string strAttachmentpath = string.Empty;
            try
            {
                strAttachmentpath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder";
                string strTaskID = p_objTaskId.strTaskID;
                objFolderID = p_objTaskId.m_objFolderID;
                objNotesDoc = m_objNotesDB.GetDocumentByID(strTaskID);
                if (objNotesDoc != null)
                {
                    // addToDoTableData returns null for a document whose Form is not a task form.
                    objTaskItem = addToDoTableData(objNotesDoc, strAttachmentpath, objFolderID);
                }
                if (p_bRaiseEvent)
                {
                    if (this.eTaskFound != null)
                    {
                        eTaskFound(objTaskItem);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_GET_TASK_ID, ex);
            }
            return objTaskItem;
        }

        /// <summary>
        /// Raise an event
        /// Fetch the entire  detail of a single Journal with the given Journal ID
        /// </summary>
        /// <param name="p_objJournalId"></param>
        /// <param name="p_bRaiseEvent"></param>
        /// <returns></returns>
        internal JournalItem GetJournalFromID(JournalID p_objJournalId, bool p_bRaiseEvent)
        {
            const string CONST_GET_JOURNAL_ID = "GetJournalFromID";
            JournalItem objJournalItem = null;
            Domino.NotesDocument objNotesDoc = null;
            FolderID objFolderID = null;
            string strAttachmentpath = string.Empty;
            try
            {
                strAttachmentpath = m_strEmlFolder + Path.DirectorySeparatorChar + "AttachFolder";
                string strJournalID = p_objJournalId.strJournalID;
                objFolderID = p_objJournalId.m_objFolderID;
                objNotesDoc = m_objNotesDB.GetDocumentByID(strJournalID);
                if (objNotesDoc != null)
                {
                    objJournalItem = addJournalTableData(objNotesDoc, strAttachmentpath, objFolderID);
                }
                if (p_bRaiseEvent)
                {
                    if (this.eJournalFound != null)
                    {
                        eJournalFound(objJournalItem);
                    }
                }
            }
            catch(Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CONST_GET_JOURNAL_ID, ex);
            }
            return objJournalItem;
        }
    }
}
