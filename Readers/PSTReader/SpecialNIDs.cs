/*
 * Fixed node ids. The low five bits of each value equal a NIDTypes code, for example 0x12D & 0x1F
 * = 0x0D (NID_TYPE_HIERARCHY_TABLE) and 0x692 & 0x1F = 0x12 (NID_TYPE_RECIPIENT_TABLE).
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum SpecialNIDs
    {
        NID_MESSAGE_STORE = 0x21,
        NID_NAME_TO_ID_MAP = 0x61, //97
        NID_NORMAL_FOLDER_TEMPLATE = 0xA1,
        NID_SEARCH_FOLDER_TEMPLATE = 0xC1,
        /// <summary>
        /// Each folder here is followed by its tables at +0xB, +0xC and +0xD: 0x122 leads to 0x12D,
        /// 0x12E and 0x12F.
        /// </summary>
        NID_ROOT_FOLDER = 0x122,
        NID_ROOT_FOLDER_HIERARCHY_TABLE = 0x12D, //301
        NID_ROOT_FOLDER_CONTENTS_TABLE = 0x12E,
        NID_ROOT_FOLDER_ASSOC_CONTENTS_TABLE = 0x12F, //303
        NID_SEARCH_MANAGEMENT_QUEUE = 0x1E1,
        NID_SEARCH_ACTIVITY_LIST = 0x201,
        NID_RESERVED1 = 0x241,
        NID_SEARCH_DOMAIN_OBJECT = 0x261,
        NID_SEARCH_GATHERER_QUEUE = 0x281,
        NID_SEARCH_GATHERER_DESCRIPTOR = 0x2A1,
        NID_RESERVED2 = 0x2E1,
        NID_RESERVED3 = 0x301,
        NID_SEARCH_GATHERER_FOLDER_QUEUE = 0x321,
        /// <summary>
        /// The template values 0x60D to 0x610 end in the hierarchy, contents, associated-contents
        /// and search-contents table codes 0x0D to 0x10.
        /// </summary>
        NID_HIERARCHY_TABLE_TEMPLATE = 0x60D,
        NID_CONTENTS_TABLE_TEMPLATE = 0x60E,
        NID_ASSOC_CONTENTS_TABLE_TEMPLATE = 0x60F,
        NID_SEARCH_CONTENTS_TABLE_TEMP = 0x610,
        NID_RECIPIENT_TABLE = 0x692,
        NID_ATTACHMENT_TABLE = 0x671,
        NID_SPAM_SEARCH_FOLDER = 0x2223,

        /// <summary>
        /// These folders repeat the same +0xB/+0xC/+0xD pattern in the 0x80xx range, for example
        /// 0x8062 leading to 0x806D, 0x806E and 0x806F.
        /// </summary>
        NID_IPM_SUBTREE_FOLDER = 0x8022,
        NID_IPM_SUBTREE_FOLDER_HIERARCHY_TABLE = 0x802D,
        NID_IPM_SUBTREE_FOLDER_CONTENTS_TABLE = 0x802E,
        NID_IPM_SUBTREE_FOLDER_ASSOC_CONTENTS_TABLE = 0x802F,
        NID_SEARCH_FOLDER = 0x8042,
        NID_SEARCH_FOLDER_HIERARCHY_TABLE = 0x804D,
        NID_SEARCH_FOLDER_CONTENTS_TABLE = 0x804E,
        NID_SEARCH_FOLDER_ASSOC_CONTENTS_TABLE = 0x804F,
        NID_DELETED_ITEMS_FOLDER = 0x8062,
        NID_DELETED_ITEMS_FOLDER_HIERARCHY_TABLE = 0x806D,
        NID_DELETED_ITEMS_FOLDER_CONTENTS_TABLE = 0x806E,
        NID_DELETED_ITEMS_FOLDER_ASSOC_CONTENTS_TABLE = 0x806F,
    }
}
