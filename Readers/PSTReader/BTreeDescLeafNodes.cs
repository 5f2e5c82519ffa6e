/*
 * Two serializable classes hold a descriptor leaf entry. The base class has a descriptor ID, a
 * list ID and a child list, and the derived class adds Id and ParentID. Each class has a
 * constructor that copies the three shared fields from the other, so both objects end up sharing
 * the same ChildNodes list.
 */
using System;
using System.Collections;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    class BTreeDescLeafNodeBase
    {
        internal long DescID;
        internal long ListID;
        internal ArrayList ChildNodes;
        internal BTreeDescLeafNodeBase()
        {
            DescID = ListID = 0;
            ChildNodes = null;
        }
        internal BTreeDescLeafNodeBase(BTreeDescLeafNode descNode)
        {
            DescID = descNode.DescID;
            ListID = descNode.ListID;
            ChildNodes = descNode.ChildNodes;
        }
    }
    [Serializable]
    class BTreeDescLeafNode: BTreeDescLeafNodeBase
    {
        internal long Id;
        internal int ParentID;

        internal BTreeDescLeafNode()
        {
        }
        /// <summary>
        /// Only the shared fields are copied, so Id and ParentID stay at zero.
        /// </summary>
        internal BTreeDescLeafNode(BTreeDescLeafNodeBase descNodeBase)
        {
            DescID = descNodeBase.DescID;
            ListID = descNodeBase.ListID;
            ChildNodes = descNodeBase.ChildNodes;
        }
    }
}
