namespace SysFramework.Tools.SysAlertMessage
{
    /// <summary>
    /// What an alert dialog shows: titles, message, an optional link, its buttons and icon.
    /// </summary>
    public class AlertParams
    {
        public string CompanyName;
        public string ProductName;
        public string Message;
        public string LinkText;
        public string LinkValue;
        public Choice ChoiceButton = Choice.OK;
        public IconType ObjIconType = IconType.Information;
    }
}
