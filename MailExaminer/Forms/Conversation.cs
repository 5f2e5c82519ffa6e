/*
 * Holds a user string, a comment string and a timestamp as internal fields, with no logic.
 */
using System;

namespace MailExaminer.Forms
{
    internal class Conversation
    {
        internal string User;
        internal string comment;
        internal DateTime date;
    }
}
