namespace EdbEngine
{
    /// <summary>
    /// Internal error codes the folder code throws with EdbException, in a group of their own
    /// after the EdbErrorCodes groups (0x01, 0x33, 0x65, 0x97).
    /// </summary>
    enum Errors : uint
    {
        INTERNAL_ERROR_TABLE_NOT_FOUND = 0xE00000C9,
        INTERNAL_ERROR_COULD_NOT_FIND_COLUMN_ID = 0xE00000CA,
        INTERNAL_ERROR_FOLDER_ID_STRING_LENGTH_IS_NOT_CORRECT = 0xE00000CB,
        INTERNAL_ERROR_COULD_NOT_FIND_PARENT_IN_HIERARCHY = 0xE00000CC
    }
}
