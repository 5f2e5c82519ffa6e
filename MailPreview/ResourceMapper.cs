/*
 * Maps resource keys to localized text for the mail preview. ResourceMapper holds the chosen
 * culture and constants whose values equal their own names. ResourceFetcher builds a shared
 * ClassResourceManager and looks strings up for that culture. GetString looks up a key directly.
 * GetStringValue first turns a ResourceMapper field name into its value by reflection. Both return
 * the given name when the lookup comes back empty.
 */
using SYSLocalLibrary;

namespace SelriVel.UI.MailPreview {
    class ResourceMapper {

        #region ---------- STATIC VARIABLES ----------
        /// <summary>
        /// Culture passed to every lookup. It starts as en-US, and because it is static a change
        /// applies to all fetchers at once.
        /// </summary>
        public static string SelectedLanguage { get; set; }
        #endregion ---------- STATIC VARIABLES ----------

        #region ---------- CONSTANTS ----------
        /// <summary>
        /// Each value equals its constant's name, so the field name and the resource key are the
        /// same text.
        /// </summary>
        public const string MAILCONTROL_LBLHEADER_FROM = "MAILCONTROL_LBLHEADER_FROM";
        public const string MAILCONTROL_LBLHEADER_TO = "MAILCONTROL_LBLHEADER_TO";
        public const string MAILCONTROL_LBLHEADER_CC = "MAILCONTROL_LBLHEADER_CC";
        public const string MAILCONTROL_LBLHEADER_BCC = "MAILCONTROL_LBLHEADER_BCC";
        public const string MAILCONTROL_LBLHEADER_SUBJECT = "MAILCONTROL_LBLHEADER_SUBJECT";
        public const string MAILCONTROL_LBLHEADER_ATTACHMENT = "MAILCONTROL_LBLHEADER_ATTACHMENT";
        public const string MAILCONTROL_LBLHEADER_DATETIME = "MAILCONTROL_LBLHEADER_DATETIME";
        public const string SYSPDFPREVIEW_UTIL_MSG_PDFEXCEPTION = "SYSPDFPREVIEW_UTIL_MSG_PDFEXCEPTION";
        #endregion ---------- CONSTANTS ----------

        static ResourceMapper() {
            SelectedLanguage = "en-US";
        }
    }
    class ResourceFetcher
    {

        #region ---------- VARIABLES ----------
        string CLASS_NAME;
        #endregion ---------- VARIABLES ----------

        #region ---------- STATIC VARIABLES ----------
        /// <summary>
        /// Shared by all instances, so lookups use whichever manager the latest constructor
        /// created.
        /// </summary>
        public static ClassResourceManager LocalManager;

        #endregion ---------- STATIC VARIABLES ----------

        #region ---------- CONSTRUCTOR ----------
        public ResourceFetcher() {
            CLASS_NAME = "ResourceFetcher";
            LocalManager = null;
            // Base name is the namespace repeated twice, for example
            // SelriVel.UI.MailPreview.SelriVel.UI.MailPreview. Each new instance replaces the
            // shared static manager.
            LocalManager = new ClassResourceManager(
                                        GetType().Namespace + "." + GetType().Namespace,
                                        GetType().Assembly);
        }
        #endregion ---------- CONSTRUCTOR ----------

        #region ---------- PUBLIC METHODS ----------
        /// <summary>
        /// Falls back to the key itself, so a missing entry shows as MAILCONTROL_LBLHEADER_TO
        /// rather than as blank text.
        /// </summary>
        public string GetString(string p_name) {
            string local_name = LocalManager.GetString(p_name, ResourceMapper.SelectedLanguage);
            if (string.IsNullOrEmpty(local_name)) return p_name;
            return local_name;
        }

        /// <summary>
        /// Example: MAILCONTROL_LBLHEADER_CC resolves through its field to its value, and that
        /// value is looked up for SelectedLanguage.
        /// </summary>
        public string GetStringValue(string p_name) {
            string local_name = LocalManager.GetString(tryGetFieldValue(p_name), ResourceMapper.SelectedLanguage);
            if (string.IsNullOrEmpty(local_name)) return p_name;
            return local_name;
        }

        protected virtual string tryGetFieldValue(string p_fieldName) {
            ResourceMapper local_resourceMapper = null;
            string local_value = string.Empty;
            try {
                 local_resourceMapper = new ResourceMapper();
                 // GetField called with only a name finds public fields, constants included, and
                 // matches case-sensitively. An unknown name gives null and leaves the value
                 // empty.
                 System.Reflection.FieldInfo local_fieldInfo = local_resourceMapper.GetType().GetField(p_fieldName);
                if (local_fieldInfo != null && string.Equals(p_fieldName, local_fieldInfo.Name, System.StringComparison.OrdinalIgnoreCase))
                {
                    local_value = System.Convert.ToString(local_fieldInfo.GetValue(local_resourceMapper));
                }
            }
            catch (System.Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "tryGetFieldValue", ex); }
            finally { local_resourceMapper = null; }
            // Empty when the field is unknown or when reflection threw, in which case the error
            // was logged.
            return local_value;
        }
        #endregion ---------- PUBLIC METHODS ----------
    }
}
