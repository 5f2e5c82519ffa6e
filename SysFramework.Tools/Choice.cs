namespace SysFramework.Tools
{
    /// <summary>
    /// Buttons an alert offers. The callers spell the same choice several ways; each spelling
    /// names the same value.
    /// </summary>
    public enum Choice
    {
        OK = 0,
        Ok = OK,
        E_OK = OK,
        OkCancel = 1,
        YesNo = 2,
        YESNO = YesNo,
        YES_NO = YesNo,
        YesOrNo = YesNo
    }

    /// <summary>
    /// Icon an alert shows: information, warning, error or question; the callers' other
    /// spellings name one of these four.
    /// </summary>
    public enum IconType
    {
        Information = 0,
        Info = Information,
        INFORMATION = Information,
        I = Information,
        Warning = 1,
        WARNING = Warning,
        W = Warning,
        Caution = Warning,
        Exclamation = Warning,
        EM_ALERT = Warning,
        IMPORTANT = Warning,
        Error = 2,
        ERROR = Error,
        E_Error = Error,
        STOP = Error,
        Question = 3,
        QUESTION = Question,
        QuestionMark = Question,
        Questionaire = Question
    }
}
