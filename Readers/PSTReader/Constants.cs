using System;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Item kinds returned by PSTReaderManager.recoverItem. The numbers are the ones the attachment
    /// mapper uses for EmbeddedMessageType (1 contact, 2 appointment, 4 mail, 5 note, 6 task,
    /// 13 journal).
    /// </summary>
    internal class Constants
    {
        internal const int ITEM_INVALID = 0;
        internal const int ITEM_CONTACT = 1;
        internal const int ITEM_APPOINTMENT = 2;
        internal const int ITEM_DISTLIST = 3;
        internal const int ITEM_MAIL = 4;
        internal const int ITEM_NOTE = 5;
        internal const int ITEM_TASK = 6;
        internal const int ITEM_JOURNAL = 13;
    }

    /// <summary>
    /// Bits of PidTagMessageFlags (0x0E07).
    /// </summary>
    [Serializable]
    enum MessageFlag
    {
        mail_Read = 0x0001,
        mail_Unmodified = 0x0002,
        mail_Submit = 0x0004,
        mail_Unsent = 0x0008,
        mail_HasAttach = 0x0010
    }

    /// <summary>
    /// Values of the task status property.
    /// </summary>
    [Serializable]
    enum TASKSTATUS
    {
        TT_DELEGSTATUS_NONE = 0,
        TT_DELEGSTATUS_INPROGRESS = 1,
        TT_DELEGSTATUS_COMPLETED = 2,
        TT_DELEGSTATUS_WAITING = 3,
        TT_DELEGSTATUS_ACCEPTED = 4,
        TT_DELEGSTATUS_DECLINED = 5
    }

    /// <summary>
    /// Values of PidTagSensitivity (0x0036).
    /// </summary>
    [Serializable]
    enum SENSITIVITY
    {
        SENSITIVITY_NONE = 0,
        SENSITIVITY_PERSONAL = 1,
        SENSITIVITY_PRIVATE = 2,
        SENSITIVITY_COMPANY_CONFIDENTIAL = 3
    }

    /// <summary>
    /// Values of PidTagImportance (0x0017).
    /// </summary>
    [Serializable]
    enum IMPORTANCE
    {
        IMP_LOW = 0,
        IMP_NORMAL = 1,
        IMP_HIGH = 2
    }

    [Serializable]
    enum MSGFlagImportance
    {
        eLow = 0,
        eNormal = 1,
        eHigh = 2
    }

    [Serializable]
    enum MSGFlagSensitivity
    {
        eNormal = 0,
        ePersonal = 1,
        ePrivate = 2,
        eCompanyConfidential = 3
    }
}
