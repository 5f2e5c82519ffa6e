/*
 * Serializable container for one parsed message. It holds position and type numbers, a table
 * header with column and row lists, a b5 header, page and node lists, embedded message nodes keyed
 * by a long ID, and tables for recipients, attachments and attachment objects. Nested types give
 * the shapes of headers, column descriptors, data elements and list entries. The class has no
 * logic, and its only constructor sets nothing, so every list, dictionary and table starts null
 * until other code fills it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using TORTEZA.MailExaminerCommon;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    class MessageItem
    {
        internal int IndexOffset;
        internal int Type;
        internal int RefValue;
        internal long FileOffset;
        internal int Size;
        internal int EnryptionType;
        internal int MapRecordNo;
        internal int MapPageNo;
        internal long MessageID;

        /// <summary>
        /// This is a class, so the field is null until assigned. By contrast, b5HeaderObj is a
        /// struct and always holds a value with zeroed fields.
        /// </summary>
        internal _7CHeader_Or_TCINFO _7CHeader;
        internal ArrayList _7CColumns;
        internal ArrayList _7CRows; 
        internal b5Header b5HeaderObj;
        internal ArrayList ByteArrPages;
        internal ArrayList PDataPages;
        
        internal ArrayList DataItems;
        internal ArrayList DescIDNodes;
        internal ArrayList SLNodes;
        internal ArrayList SINodes;
        internal Dictionary<long, BTreeDescLeafNode> m_dictEmbeddedMessagesNodes;

        internal System.Data.DataTable attachmentTable;
        internal System.Data.DataTable recipientTable;
        internal System.Data.DataTable attachmentObjectTable;

        internal LeafNodeDictionary<long, ListDNodeItem> ListDNodesItemsData;

        internal AttachFilterOptions AttachmentFilter;

        [Serializable]
        internal struct PageData
        {
            internal short PageNo;
            internal short PageSize;
            internal short IndexOffset;
            internal short IndexCount;
            /// <summary>
            /// A default PageData has no index list, because this reference in the struct starts
            /// null.
            /// </summary>
            internal ArrayList IndexArray;
        }

        [Serializable]
        internal class _7CHeader_Or_TCINFO
        {
            internal byte Signature;
            internal byte ColsCount;
            internal Int16[] rgib;
            internal int b5Offset_Or_HidRowIndex;
            internal int Index2Offset_Or_HnidRows;
            internal int unknown_Or_HidIndex;
        }

        [Serializable]
        internal struct _7CCol_Or_TCOLDESC
        {
            internal short RefType;
            internal short ItemType;
            internal short DataOffset;
            internal byte Size;
            internal byte CEB;
        }

        [Serializable]
        internal struct _7CDataElement
        {
            internal short RefType;
            internal short ItemType;
            internal byte[] Data;
        }

        /// <summary>
        /// Marked [Serializable] so that a MessageItem holding it can be serialized with the rest
        /// of its fields.
        /// </summary>
        [Serializable]
        internal struct b5Header
        {
            internal byte Type;
            internal byte IdentifierSize;
            internal byte ValueSize;
            internal byte Level;
            internal int RefValue;
        }

        [Serializable]
        internal struct listdata
        {
            internal short ItemNo;
            internal short ItemType;
            internal short RefType;
            internal int RefValue;
            internal short PageNo;
            internal long BeginOffset;
            internal Int32 ItemSize;
            /// <summary>
            /// Because it is typed as object, any value can be stored here, with value types boxed.
            /// Serializing a listdata also requires that the stored value's runtime type is
            /// serializable.
            /// </summary>
            internal object Data;
        }

        [Serializable]
        internal struct ListDNodeItem
        {
            /// <summary>
            /// A whole MessageItem sits inside this struct, so items can nest. Serializing a
            /// ListDNodeItem therefore serializes the nested item's full object graph as well.
            /// </summary>
            internal MessageItem ContDNode;
            internal byte[] RawData;
        }

        /// <summary>
        /// Leaves every field at its default: numbers are zero and references are null.
        /// </summary>
        public MessageItem()
        {
        }
    }
}
