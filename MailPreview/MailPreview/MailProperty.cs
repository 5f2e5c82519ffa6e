/*
 * Holds one mail message's header and body text as public strings for the preview.
 */
namespace MailPreview {
    class MailProperty {
        #region ---------- VARIABLES ----------
        public string StrSubject;
        public string StrTo;
        public string StrCc;
        public string StrFrom;
        public string StrDate;
        public string StrAttachment;
        public string StrBody;

        #endregion ---------- VARIABLES ----------
        #region ---------- CONSTRUCTOR ----------
        /// <summary>
        /// Sets every field to an empty string, so code that reads a field before it is filled gets
        /// empty text rather than null.
        /// </summary>
        public MailProperty() {
            StrSubject = string.Empty;
            StrTo = string.Empty;
            StrCc = string.Empty;
            StrFrom = string.Empty;
            StrDate = string.Empty;
            StrAttachment = string.Empty;
            StrBody = string.Empty;
        }
        #endregion ---------- CONSTRUCTOR ----------
    }
}
