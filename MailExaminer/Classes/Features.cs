/*
 * Static boolean switches shared across the whole process. They are plain mutable fields, so any
 * code can change them at runtime.
 */
namespace MailExaminer.Classes
{
    static internal class Features
    {
        static internal bool IsLogsView = false;
        static internal bool IsBookmarksView = false;
        static internal bool IsPrivilagesView = false;
        static internal bool IsClientServerView = false;
        static internal bool IsMailSettingView = false;
        static internal bool IsDashBoardView = false;
        /// <summary>
        /// Of all the flags here, only this one and IsMailConversionMode start enabled.
        /// </summary>
        static internal bool IsCaseCreation = true;

        static internal bool IsAttachmentsTabView = false;
        static internal bool IsKeywordTabView = false;
        static internal bool IsBookmarkTabView = false;
        static internal bool IsMetroCountView = false;
        static internal bool IsMailConversionMode = true;
        static internal bool IsMultipleLanguageSupport = false;
    }
}
