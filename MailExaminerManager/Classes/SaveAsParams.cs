/*
 * Holds export settings and source paths as plain fields. SaveWithNamingConv adds name, subject,
 * sender, hash and date fields, and its constructor sets them to empty strings and
 * DateTime.MinValue so none is null.
 */
namespace MailExaminerManager.Classes
{
    using System;
    using TORTEZA.MessagingHelper;
    
    
    class SaveAsParams
    {

        internal MailXaminerCommonUtility.ExportArguments ExportArgs;
        internal MessageClass.ItemType ItemType;
        internal string EmlPathSource;
        internal string MailFolder;
        internal string ReaderId;
    }

    class SaveWithNamingConv : SaveAsParams
    {
        internal string FullName;
        internal string Subject;
        internal string From;
        internal string MD5;
        internal DateTime Date;

        public SaveWithNamingConv()
        {
            FullName = String.Empty;
            Subject = String.Empty;
            From = String.Empty;
            MD5 = String.Empty;
            Date = DateTime.MinValue;
        }
    }

}
