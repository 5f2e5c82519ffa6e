/*
 * A serializable reader exception that carries a display message and the reader part that raised
 * it. GetObjectData writes both fields, and the protected constructor reads them back under the
 * same keys, so both survive serialization.
 */
using System;
using System.Runtime.Serialization;

namespace TORTEZA.Exceptions
{
    /// <summary>
    /// The error a reader throws to its caller: the message to show and which part of the reader raised it.
    /// </summary>
    [Serializable]
    public class ExceptionHolder : Exception
    {
        public enum READER_NAME_HOLDER
        {
            Main
        }

        public string ERROR_MESSAGE;
        public READER_NAME_HOLDER READER_NAME;

        public ExceptionHolder()
        {
        }

        protected ExceptionHolder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These key names must match those written in GetObjectData.
            ERROR_MESSAGE = info.GetString("ERROR_MESSAGE");
            READER_NAME = (READER_NAME_HOLDER)info.GetInt32("READER_NAME");
        }

        public override string Message
        {
            // A null or empty ERROR_MESSAGE falls back to the base exception's message.
            get { return string.IsNullOrEmpty(ERROR_MESSAGE) ? base.Message : ERROR_MESSAGE; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ERROR_MESSAGE", ERROR_MESSAGE);
            info.AddValue("READER_NAME", (int)READER_NAME);
        }
    }
}
