/*
 * Looks up localized captions for contact, journal, task and calendar fields by key and language.
 * ResourceMapper holds the keys as constants, each equal to its own name, plus one process-wide
 * selected language. ResourceFetcher builds a single shared LocalManager in its static constructor
 * and passes every key together with ResourceMapper.SelectedLanguage to it. The nested property
 * classes give one static getter per key, and each getter calls GetString on every read, so a
 * change of SelectedLanguage shows up in later reads. GetStringValue instead takes a constant's
 * name, resolves it through reflection, and falls back to the name it was given when nothing comes
 * back.
 */
using System;
using SYSLocalLibrary;
using System.Reflection;

namespace ValvoLio
{
    /// <summary>
    /// Holds only key strings and the selected language; the shown code creates an instance only
    /// inside tryGetFieldValue, as the target object for reflection.
    /// </summary>
    internal class ResourceMapper
    {
        // Properties Common to Contact, Calendar,Journal And Tasks
         internal const string CONTACT_NAME = "CONTACT_NAME";
         /// <summary>
         /// Every key's value equals its identifier, and GetStringValue depends on that: it is
         /// called with a field name and passes the field's value on as the key. For example,
         /// "CONTACT_NICKNAME" resolves to "CONTACT_NICKNAME".
         /// </summary>
         internal const string CONTACT_NICKNAME = "CONTACT_NICKNAME";
         internal const string CONTACT_BIRTH = "CONTACT_BIRTH";
         internal const string CONTACT_SPOUSE = "CONTACT_SPOUSE";
         internal const string CONTACT_ANNIVERSARY = "CONTACT_ANNIVERSARY";

         internal const string CONTACT_PRIMARY_PHONE = "CONTACT_PRIMARY_PHONE";
         internal const string CONTACT_CELL_PHONE = "CONTACT_CELL_PHONE";
         internal const string CONTACT_PAGER_PHONE = "CONTACT_PAGER_PHONE";
         internal const string CONTACT_HOME_PHONE = "CONTACT_HOME_PHONE";
         internal const string CONTACT_BUSINESSS_PHONE = "CONTACT_BUSINESSS_PHONE";

         internal const string CONTACT_HOME_ADDR = "CONTACT_HOME_ADDR";

         internal const string CONTACT_BUSINESS_ADDR = "CONTACT_BUSINESS_ADDR";

         internal const string CONTACT_OTHER = "CONTACT_OTHER";

         internal const string CONTACT_NOTE_LABLE = "CONTACT_NOTE_LABLE";

         internal const string CONTACT_ADDRESS_LABLE = "CONTACT_ADDRESS_LABLE";

         internal const string CONTACT_EMAILS_LABLE = "CONTACT_EMAILS_LABLE";

         internal const string CONTACT_PERSONAL_LABLE = "CONTACT_PERSONAL_LABLE";

         internal const string CONTACT_CONTACT_LABLE = "CONTACT_CONTACT_LABLE";

        //For Journal
         internal const string JOURNAL_HEADER_SUBJECT = "JOURNAL_HEADER_SUBJECT";
         /// <summary>
         /// Journal header keys; JOURNAL_LABEL below belongs to the same group and is read through
         /// JournalOtherProperty.
         /// </summary>
         internal const string JOURNAL_HEADER_CATEGORY = "JOURNAL_HEADER_CATEGORY";
         internal const string JOURNAL_HEADER_ENTRY = "JOURNAL_HEADER_ENTRY";
         internal const string JOURNAL_HEADER_START = "JOURNAL_HEADER_START";
         internal const string JOURNAL_HEADER_CONTACT = "JOURNAL_HEADER_CONTACT";
         internal const string JOURNAL_HEADER_ATTACH = "JOURNAL_HEADER_ATTACH";
         internal const string JOURNAL_HEADER_COMPANY = "JOURNAL_HEADER_COMPANY";
         internal const string JOURNAL_HEADER_DURATION = "JOURNAL_HEADER_DURATION";
        //For Journal
        
         internal const string JOURNAL_LABEL = "JOURNAL_LABEL";

        // FOR TASK
         internal const string TASK_HEADER_SUBJECT = "TASK_HEADER_SUBJECT";
         /// <summary>
         /// Task header keys, read through TaskOtherProperty.
         /// </summary>
         internal const string TASK_HEADER_START_DATE = "TASK_HEADER_START_DATE";
         internal const string TASK_HEADER_STATUS = "TASK_HEADER_STATUS"; 
         internal const string TASK_HEADER_DUE_DATE = "TASK_HEADER_DUE_DATE";
         internal const string TASK_HEADER_PRIORITY = "TASK_HEADER_PRIORITY";
         internal const string TASK_HEADER_PERCENT_COMPLETE = "TASK_HEADER_PERCENT_COMPLETE";
         internal const string TASK_HEADER_REMINDER = "TASK_HEADER_REMINDER"; 
         internal const string TASK_HEADER_OWNER = "TASK_HEADER_OWNER";
         internal const string TASK_HEADER_RECURRENCE = "TASK_HEADER_RECURRENCE";
         internal const string TASK_HEADER_ATTACHMENTS = "TASK_HEADER_ATTACHMENTS";

//FOR CALENDAR
         internal const string CALENDAR_HEADER_SUBJECT = "CALENDAR_HEADER_SUBJECT";
         /// <summary>
         /// Calendar header keys, read through CalendarOtherProperty.
         /// </summary>
         internal const string CALENDAR_HEADER_LOCATION = "CALENDAR_HEADER_LOCATION";
         internal const string CALENDAR_HEADER_START_TIME = "CALENDAR_HEADER_START_TIME"; 
         internal const string CALENDAR_HEADER_END_TIME = "CALENDAR_HEADER_END_TIME";
         internal const string CALENDAR_HEADER_RECURRENCE = "CALENDAR_HEADER_RECURRENCE";
         internal const string CALENDAR_HEADER_ATTACHMENT = "CALENDAR_HEADER_ATTACHMENT";
         internal const string CALENDAR_HEADER_ALLDAYEVENT = "CALENDAR_HEADER_ALLDAYEVENT";

        /// <summary>
        /// Selected Language in the MainForm.
        /// </summary>
        private static string str_SelectedLanguage = "en-US";
        /// <summary>
        /// Static and shared by every lookup in the process, with "en-US" as the default. The
        /// setter stores any string, null included, without checking it. The new value applies from
        /// the next GetString call, since no caption is cached.
        /// </summary>
        public static string SelectedLanguage
        {
            get { return ResourceMapper.str_SelectedLanguage; }
            set { ResourceMapper.str_SelectedLanguage = value; }
        }

        /// <summary>
        /// Empty constructor; the keys and the language are all static, so an instance carries no
        /// state of its own.
        /// </summary>
        public ResourceMapper()
        {
        }
    }


    /// <summary>
    /// Entry point for string lookups; everything used from outside is static. The nested classes
    /// call GetString without qualification because nested types can use their enclosing type's
    /// static members.
    /// </summary>
    public class ResourceFetcher
    {
        private string CLASS_NAME = "ResourceFetcher";
        /// <summary>
        /// Public and assignable, so any code can replace the manager that every lookup below goes
        /// through. The runtime runs the static constructor before first use of ResourceFetcher's
        /// statics, so it is set by then.
        /// </summary>
        public static ClassResourceManager LocalManager;

        /// <summary>
        /// Static getters for calendar header captions; nothing is cached, so each read does a
        /// fresh lookup with the current language.
        /// </summary>
        internal class CalendarOtherProperty
        {
            internal static string CALENDAR_HEADER_SUBJECT
            {
                get { return GetString(ResourceMapper.TASK_HEADER_SUBJECT); }
            }

            internal static string CALENDAR_HEADER_LOCATION
            {
                get { return GetString(ResourceMapper.CALENDAR_HEADER_LOCATION); }
            }

            internal static string CALENDAR_HEADER_START_TIME
            {
                get { return GetString(ResourceMapper.CALENDAR_HEADER_START_TIME); }
            }

            internal static string CALENDAR_HEADER_END_TIME
            {
                get { return GetString(ResourceMapper.CALENDAR_HEADER_END_TIME); }
            }

            internal static string CALENDAR_HEADER_RECURRENCE
            {
                get { return GetString(ResourceMapper.CALENDAR_HEADER_RECURRENCE); }
            }

            internal static string CALENDAR_HEADER_ATTACHMENT
            {
                get { return GetString(ResourceMapper.CALENDAR_HEADER_ATTACHMENT); }
            }
            internal static string CALENDAR_HEADER_ALLDAYEVENT
            {
                get { return GetString(ResourceMapper.CALENDAR_HEADER_ALLDAYEVENT); }
            }
            public CalendarOtherProperty()
            { }
        }

        /// <summary>
        /// Same pattern for journal captions, including the JOURNAL_LABEL key.
        /// </summary>
        internal class JournalOtherProperty
        {
            internal static string JOURNAL_LABEL
            {
                get { return GetString(ResourceMapper.JOURNAL_LABEL); }
            }
            internal static string JOURNAL_HEADER_SUBJECT
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_SUBJECT); }
            }
            internal static string JOURNAL_HEADER_CATEGORY
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_CATEGORY); }
            }
            internal static string JOURNAL_HEADER_ENTRY
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_ENTRY); }
            }
            internal static string JOURNAL_HEADER_START
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_START); }
            }
            internal static string JOURNAL_HEADER_CONTACT
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_CONTACT); }
            }
            internal static string JOURNAL_HEADER_ATTACH
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_ATTACH); }
            }
            internal static string JOURNAL_HEADER_COMPANY
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_COMPANY); }
            }
            internal static string JOURNAL_HEADER_DURATION
            {
                get { return GetString(ResourceMapper.JOURNAL_HEADER_DURATION); }
            }
            public JournalOtherProperty()
            { }
        }

        /// <summary>
        /// Same pattern for task header captions.
        /// </summary>
        internal class TaskOtherProperty
        {
            internal static string TASK_HEADER_SUBJECT
            {
                get { return GetString(ResourceMapper.TASK_HEADER_SUBJECT); }
            }
            internal static string TASK_HEADER_START_DATE
            {
                get { return GetString(ResourceMapper.TASK_HEADER_START_DATE); }
            }
            internal static string TASK_HEADER_STATUS
            {
                get { return GetString(ResourceMapper.TASK_HEADER_STATUS); }
            }
            internal static string TASK_HEADER_DUE_DATE
            {
                get { return GetString(ResourceMapper.TASK_HEADER_DUE_DATE); }
            }
            internal static string TASK_HEADER_PRIORITY
            {
                get { return GetString(ResourceMapper.TASK_HEADER_PRIORITY); }
            }
            internal static string TASK_HEADER_PERCENT_COMPLETE
            {
                get { return GetString(ResourceMapper.TASK_HEADER_PERCENT_COMPLETE); }
            }
            internal static string TASK_HEADER_REMINDER
            {
                get { return GetString(ResourceMapper.TASK_HEADER_REMINDER); }
            }
            internal static string TASK_HEADER_OWNER
            {
                get { return GetString(ResourceMapper.TASK_HEADER_OWNER); }
            }
            internal static string TASK_HEADER_RECURRENCE
            {
                get { return GetString(ResourceMapper.TASK_HEADER_RECURRENCE); }
            }
            internal static string TASK_HEADER_ATTACHMENTS
            {
                get { return GetString(ResourceMapper.TASK_HEADER_ATTACHMENTS); }
            }
            public TaskOtherProperty()
            { }
        }

        /// <summary>
        /// Same pattern for contact field captions and section labels.
        /// </summary>
        internal class ContactProperty
        {
            internal static string CONTACT_NAME
            {
                get { return GetString(ResourceMapper.CONTACT_NAME); }
            }

            internal static string CONTACT_NICKNAME
            {
                get { return GetString(ResourceMapper.CONTACT_NICKNAME); }
            }

            internal static string CONTACT_BIRTH
            {
                get { return GetString(ResourceMapper.CONTACT_BIRTH); }
            }

            internal static string CONTACT_SPOUSE
            {
                get { return GetString(ResourceMapper.CONTACT_SPOUSE); }
            }

            internal static string CONTACT_ANNIVERSARY
            {
                get { return GetString(ResourceMapper.CONTACT_ANNIVERSARY); }
            }

            internal static string CONTACT_PRIMARY_PHONE
            {
                get { return GetString(ResourceMapper.CONTACT_PRIMARY_PHONE); }
            }

            internal static string CONTACT_CELL_PHONE
            {
                get { return GetString(ResourceMapper.CONTACT_CELL_PHONE); }
            }

            internal static string CONTACT_PAGER_PHONE
            {
                get { return GetString(ResourceMapper.CONTACT_PAGER_PHONE); }
            }

            internal static string CONTACT_HOME_PHONE
            {
                get { return GetString(ResourceMapper.CONTACT_HOME_PHONE); }
            }

            internal static string CONTACT_BUSINESSS_PHONE
            {
                get { return GetString(ResourceMapper.CONTACT_BUSINESSS_PHONE); }
            }

            internal static string CONTACT_HOME_ADDR
            {
                get { return GetString(ResourceMapper.CONTACT_HOME_ADDR); }
            }

            internal static string CONTACT_BUSINESS_ADDR
            {
                get { return GetString(ResourceMapper.CONTACT_BUSINESS_ADDR); }
            }

            internal static string CONTACT_OTHER
            {
                get { return GetString(ResourceMapper.CONTACT_OTHER); }
            }

            internal static string CONTACT_NOTE_LABLE
            {
                get { return GetString(ResourceMapper.CONTACT_NOTE_LABLE); }
            }

            internal static string CONTACT_ADDRESS_LABLE
            {
                get { return GetString(ResourceMapper.CONTACT_ADDRESS_LABLE); }
            }

            internal static string CONTACT_EMAILS_LABLE
            {
                get { return GetString(ResourceMapper.CONTACT_EMAILS_LABLE); }
            }

            internal static string CONTACT_PERSONAL_LABLE
            {
                get { return GetString(ResourceMapper.CONTACT_PERSONAL_LABLE); }
            }

            internal static string CONTACT_CONTACT_LABLE
            {
                get { return GetString(ResourceMapper.CONTACT_CONTACT_LABLE); }
            }

            public ContactProperty()
            { }
        }

        /// <summary>
        /// Runs once, before the first access to any static member of ResourceFetcher, so
        /// LocalManager is set before any GetString call.
        /// </summary>
        static ResourceFetcher()
        {
            // The base name joins the namespace with itself, giving "ValvoLio.ValvoLio" for
            // namespace ValvoLio, and the assembly passed is the one that contains
            // ResourceFetcher. Moving the class to another namespace changes this name.
            LocalManager = new ClassResourceManager(typeof(ResourceFetcher).Namespace + "." + typeof(ResourceFetcher).Namespace, typeof(ResourceFetcher).Assembly);
        }

        public static string GetString(string p_name)
        {
            // Returns whatever the manager gives for the key and SelectedLanguage, with no
            // fallback. The nested getters therefore hand that result straight to their callers,
            // even when it is null or empty.
            string strText = LocalManager.GetString(p_name, ResourceMapper.SelectedLanguage);
            return strText;
        }

        /// <summary>
        /// Takes a ResourceMapper field name rather than a key. For example, "TASK_HEADER_OWNER"
        /// resolves to the value "TASK_HEADER_OWNER", which is then looked up. If the result is
        /// null or empty, the input name itself is returned, so the caller shows the raw name
        /// instead of a blank.
        /// </summary>
        public static string GetStringValue(string p_name)
        {
            // If p_name names no field, tryGetFieldValue yields string.Empty and that is what gets
            // looked up.
            string strText = LocalManager.GetString(tryGetFieldValue(p_name), ResourceMapper.SelectedLanguage);
            if (string.IsNullOrEmpty(strText))
            {
                return p_name;
            }
            return strText;
        }

        /// <summary>
        /// Resolves a ResourceMapper field by name through reflection and returns its value as
        /// text. It returns string.Empty when no field matches or any step throws, since every
        /// exception is swallowed.
        /// </summary>
        protected static string tryGetFieldValue(string p_fieldName)
        {
            ResourceMapper objMapper = null;
            string strValue = string.Empty;
            try
            {
                objMapper = new ResourceMapper();
                // Without BindingFlags.IgnoreCase, GetField matches the name case-sensitively. The
                // Static flag covers the const fields and also the private str_SelectedLanguage,
                // so passing "str_SelectedLanguage" returns the current language. A null name
                // makes GetField throw inside the try, and the method then returns string.Empty.
                FieldInfo objInfo = objMapper.GetType().GetField(p_fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
                if (objInfo != null && string.Equals(p_fieldName, objInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // For a const or static field the instance argument is ignored;
                    // Convert.ToString turns a null value into string.Empty.
                    strValue = Convert.ToString(objInfo.GetValue(objMapper));
                }
            }
            catch (Exception)
            {
            }
            finally
            { objMapper = null; }
            return strValue;
        }
     }
}
