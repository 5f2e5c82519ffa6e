/*
 * Enumerations for the EDB recovery code: folder-hash categories, how a message is recovered,
 * recovery progress, folder kinds and error codes. Members without explicit values count up from
 * the member before, so enmHashMap runs from MAIL = 0 to ALTERNATE = 6.
 */
namespace PrinoVex.Recovery.Edb
{
    enum enmHashMap
    {
        MAIL = 0,
        JOURNAL,
        TASK,
        CALENDAR,
        CONTACT,
        NOTE,
        ALTERNATE
    }

    enum enmMessageRecoveryAs
    {
        RECOVER_AS_EML = 0,
        RECOVER_AS_EDB_MESSAGE_OBJ
    }

    enum enmMessageRecoveryStatus
    {
        UNINTIALIZED = 0,
        INITIALIZING,
        COMPLETE
    }

    enum FolderTypeDef
    {
        FOLDER_ROOT = 0,
        FOLDER_GENERIC,
        FOLDER_SEARCH,
    }

    /// <summary>
    /// The codes need a uint base because 0xE0000001 is above int.MaxValue. They fall into groups
    /// starting at 0xE0000001, 0xE0000033, 0xE0000065 and 0xE0000097, which are offsets 1, 51, 101
    /// and 151, a stride of 50.
    /// </summary>
    enum EdbErrorCodes : uint
    {
        /// <summary>
        /// FILE_COULD_NOT_OPEN
        /// </summary>
        FILE_COULD_NOT_OPEN = 0xE0000001,
        COPY_OF_HEAD_NOT_FOUND = 0xE0000002,
        ERROR_READING_FILE_HEAD = 0xE0000003,
        INVALID_KEYSIZE_IN_REC = 0xE0000004,
        BRANCH_RECORD_READ_ERROR = 0xE0000005,
        ERROR_READING_COMMON_PAGE = 0xE0000006,
        ERROR_COMPARING_KEYS = 0xE0000007,
        TABLE_NOT_FOUND = 0xE0000008,
        SEARCH_KEY_RECORD_NOT_FOUND = 0xE0000009,
        UNKNOWN_FORMAT = 0xE000000A,
        MAILBOX_TABLE_NOT_FOUND = 0xE0000033,
        FOLDER_TABLE_NOT_FOUND = 0xE0000065,
        FOLDER_ID_NOT_FOUND = 0xE0000066,
        PARENT_FOLDER_ID_NOT_FOUND = 0xE0000067,
        FOLDER_ID_SIZE_NOT_16 = 0xE0000068,
        FOLDER_VIEW_TABLE_NOT_FOUND = 0xE0000069,
        /// <summary>
        /// MESSAGE_TABLE_NOT_FOUND
        /// </summary>
        MESSAGE_TABLE_NOT_FOUND = 0xE0000097,

    }

}
