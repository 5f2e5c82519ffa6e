/*
 * These are serializable records for index leaf entries and generic items, each holding a file
 * offset, a size and an optional child list. The derived index leaf adds an Id, and GenericItem
 * also carries a block type.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    class BTreeIndexLeafNodeBase
    {
        internal long Offset;
        internal ushort Size;
        internal System.Collections.ArrayList ChildNodes;
        internal BTreeIndexLeafNodeBase()
        {

        }
        /// <summary>
        /// Copies only Offset and Size, so the new base object's ChildNodes stays null.
        /// </summary>
        internal BTreeIndexLeafNodeBase(BTreeIndexLeafNode objDerived)
        {
            Offset = objDerived.Offset;
            Size = objDerived.Size;
        }
    }

    [Serializable]
    class BTreeIndexLeafNode : BTreeIndexLeafNodeBase
    {
        internal long Id; 
        internal BTreeIndexLeafNode()
        {

        }
        /// <summary>
        /// The base has no Id, so the caller supplies it through the argument.
        /// </summary>
        internal BTreeIndexLeafNode(BTreeIndexLeafNodeBase objBase, long p_Id)
        {
            Id = p_Id;
            Offset = objBase.Offset;
            Size = objBase.Size;
        }
    }

    [Serializable]
    class GenericItem
    {
        internal long Id;
        internal long FileOffset;
        internal Int32 size;
        internal BlockType itemType;
        internal System.Collections.ArrayList ChildNodes;
        public GenericItem()
        {
        }
    }

}
